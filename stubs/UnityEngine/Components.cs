// Stand-in for the Unity engine's built-in components and yield instructions (Unity 4 API):
// plain data, no physics, no sound output, no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class SerializeField : Attribute { }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public class WaitForEndOfFrame { }

	public class WaitForSeconds
	{
		internal float mSeconds;
		public WaitForSeconds (float _seconds) { mSeconds = _seconds; }
	}

	public class Sprite : Object { }
	public class Camera : Behaviour { }
	public class Collider : Behaviour { }
	public class TextMesh : Component { public string text; }

	public class Material : Object
	{
		public Color color = new (1, 1, 1, 1);
		Dictionary<string, Vector2> mOffsets = new ();
		public void SetTextureOffset (string _name, Vector2 _offset) => mOffsets[_name] = _offset;
		public Vector2 GetTextureOffset (string _name) => mOffsets.GetValueOrDefault (_name);
	}

	public class Renderer : Behaviour
	{
		public Material material = new ();
		public Material[] materials => new[] { material };
	}

	public class SpriteRenderer : Renderer { public Sprite sprite; }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public bool isKinematic, useGravity = true;
		public Vector3 velocity;
		/// <summary>
		/// A force here changes velocity at once by force/mass, unlike Unity's default mode, which
		/// scales it by the physics step.
		/// </summary>
		public void AddForce (Vector3 _force) => velocity += _force / mass;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject;
		public Transform transform;
		public Collision (GameObject _other) { gameObject = _other; transform = _other.transform; collider = _other.GetComponent<Collider> (); }
	}

	public class AudioClip : Object { public float length; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float time, volume = 1;
		public bool loop, playOnAwake = true, isPlaying;
		public void Play () => isPlaying = true;
		public void Stop () { isPlaying = false; time = 0; }
	}

	public class AnimationState { public float speed = 1; }

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> mStates = new ();
		/// <summary>
		/// An unknown clip name gives a new state here, unlike Unity, which returns null.
		/// </summary>
		public AnimationState this[string _name] => mStates.TryGetValue (_name, out var tState) ? tState : mStates[_name] = new ();
	}
}
