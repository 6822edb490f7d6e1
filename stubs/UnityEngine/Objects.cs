// Stand-in for the Unity engine's object model and player loop (Unity 4 API): objects,
// components, messages, Invoke, coroutines, Instantiate and Destroy. No physics, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string mName;
		internal bool mDead;
		public virtual string name { get => mName; set => mName = value; }
		public static implicit operator bool (Object _o) => _o is not null && !_o.mDead;
		public static void Destroy (Object _o, float _t = 0) => Engine.mDestroys.Add ((_o, Time.timeSinceLevelLoad + _t));
		/// <summary>
		/// Only GameObjects can be cloned in this stub, and a component throws on the cast. Unity
		/// clones the component's whole object and returns the copied component.
		/// </summary>
		public static Object Instantiate (Object _o) => Engine.Clone ((GameObject)_o, null);
		/// <summary>
		/// The rotation is ignored in this stub, unlike Unity, which gives the clone that rotation.
		/// </summary>
		public static Object Instantiate (Object _o, Vector3 _pos, Quaternion _rot) => Engine.Clone ((GameObject)_o, _pos);
		/// <summary>
		/// Does nothing in this stub, which has no scene loading; Unity keeps the object across
		/// loads.
		/// </summary>
		public static void DontDestroyOnLoad (Object _o) { }
		internal object Copy () => MemberwiseClone ();
	}

	public class GameObject : Object
	{
		internal List<Component> mComps = new ();
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject (string _name)
		{
			name = _name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		/// <summary>
		/// Deactivating calls no OnDisable in this stub, unlike Unity; only activation wakes
		/// behaviours.
		/// </summary>
		public void SetActive (bool _on)
		{
			if (activeSelf == _on) return;
			activeSelf = _on;
			if (_on) Engine.Wake (this);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			var tComp = new T { gameObject = this };
			mComps.Add (tComp);
			if (tComp is MonoBehaviour tMono && activeInHierarchy) Engine.Wake (tMono);
			return tComp;
		}

		public T GetComponent<T> () => mComps.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => mComps.OfType<T> ().ToArray ();
		public void SendMessage (string _name, SendMessageOptions _options) => SendMessage (_name, null, _options);

		/// <summary>
		/// The options are ignored in this stub. Unity reports an error for RequireReceiver when no
		/// method receives the message.
		/// </summary>
		public void SendMessage (string _name, object _arg = null, SendMessageOptions _options = SendMessageOptions.RequireReceiver)
		{
			foreach (var tMono in GetComponents<MonoBehaviour> ()) Engine.Call (tMono, _name, _arg);
		}

		public static GameObject Find (string _name) => Engine.objects.FirstOrDefault (g => g.name == _name && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T[] GetComponents<T> () => gameObject.GetComponents<T> ();
		public Renderer renderer => GetComponent<Renderer> ();
		public Rigidbody rigidbody => GetComponent<Rigidbody> ();
		public AudioSource audio => GetComponent<AudioSource> ();
		public Collider collider => GetComponent<Collider> ();
		public Animation animation => GetComponent<Animation> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken, mStarted;
		public void Invoke (string _name, float _t) => Engine.mInvokes.Add ((this, _name, Time.timeSinceLevelLoad + _t));
		public void StartCoroutine (IEnumerator _routine) => Engine.Run (this, _routine);
		public void StartCoroutine (string _name) => Engine.Call (this, _name);
	}

	public class Transform : Component
	{
		internal Transform mParent;
		internal List<Transform> mKids = new ();
		public Vector3 localPosition, localScale = new (1, 1, 1), eulerAngles;

		public Vector3 position {
			// Position adds parent offsets only and ignores parent rotation and scale, unlike
			// Unity, where both apply.
			get => mParent == null ? localPosition : mParent.position + localPosition;
			set => localPosition = mParent == null ? value : value - mParent.position;
		}

		public Transform parent {
			get => mParent;
			set {
				var tPos = position;
				mParent?.mKids.Remove (this);
				mParent = value;
				value?.mKids.Add (this);
				position = tPos;
			}
		}

		public Vector3 forward {
			get {
				double tX = eulerAngles.x * Math.PI / 180, tY = eulerAngles.y * Math.PI / 180;
				return new Vector3 ((float)(Math.Sin (tY) * Math.Cos (tX)), (float)-Math.Sin (tX), (float)(Math.Cos (tY) * Math.Cos (tX)));
			}
		}

		/// <summary>
		/// Rotate and Translate here add to the Euler angles and local position directly, unlike
		/// Unity, which rotates and moves in the object's own space by default.
		/// </summary>
		public void Rotate (float _x, float _y, float _z) => eulerAngles += new Vector3 (_x, _y, _z);
		public void Translate (float _x, float _y, float _z) => localPosition += new Vector3 (_x, _y, _z);
	}

	/// <summary>The player loop, for the host: Step runs one frame, Reset starts an empty scene.</summary>
	public static class Engine
	{
		class Routine { public MonoBehaviour mOwner; public IEnumerator mRoutine; public float mDue; public bool mAtEnd; }

		public static List<GameObject> objects = new ();
		internal static List<(Object o, float t)> mDestroys = new ();
		internal static List<(MonoBehaviour b, string name, float t)> mInvokes = new ();
		static List<Routine> mRoutines = new ();
		static Dictionary<(Type, string), MethodInfo> mMethods = new ();

		public static void Reset ()
		{
			objects.Clear (); mDestroys.Clear (); mInvokes.Clear (); mRoutines.Clear ();
			Time.timeScale = 1; Time.deltaTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = Time.timeSinceLevelLoad = 0;
			Screen.width = 480; Screen.height = 800;
			PlayerPrefs.all.Clear ();
			Input.keysDown.Clear (); Input.keysUp.Clear ();
			Random.mRandom = new System.Random (1);
		}

		/// <summary>
		/// Unlike Unity's player loop, a frame here has no FixedUpdate, physics or OnDisable step.
		/// </summary>
		public static void Step (float _dt)
		{
			Time.unscaledDeltaTime = _dt;
			Time.deltaTime = _dt * Time.timeScale;
			Time.realtimeSinceStartup += _dt;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (var tMono in Live ().Where (b => !b.mStarted)) {
				if (!Runs (tMono)) continue;
				tMono.mStarted = true;
				Call (tMono, "Start");
			}
			Each ("Update");
			foreach (var tInvoke in mInvokes.Where (i => i.t <= Time.timeSinceLevelLoad).ToList ()) {
				mInvokes.Remove (tInvoke);
				if (tInvoke.b) Call (tInvoke.b, tInvoke.name);
			}
			Resume (false);
			Each ("LateUpdate");
			Resume (true);
			foreach (var tDestroy in mDestroys.Where (d => d.t <= Time.timeSinceLevelLoad).ToList ()) {
				mDestroys.Remove (tDestroy);
				Kill (tDestroy.o);
			}
			Input.keysDown.Clear ();
			Input.keysUp.Clear ();
		}

		static List<MonoBehaviour> Live () => objects.Where (g => g.activeInHierarchy).SelectMany (g => g.GetComponents<MonoBehaviour> ()).ToList ();
		static bool Runs (MonoBehaviour _b) => _b && _b.enabled && _b.gameObject.activeInHierarchy;

		static void Each (string _name)
		{
			foreach (var tMono in Live ()) if (tMono.mStarted && Runs (tMono)) Call (tMono, _name);
		}

		/// <summary>Calls a method by name on a behaviour, private and inherited ones too; one that returns IEnumerator runs as a coroutine.</summary>
		public static void Call (MonoBehaviour _b, string _name, object _arg = null)
		{
			var tKey = (_b.GetType (), _name);
			if (!mMethods.TryGetValue (tKey, out var tMethod)) {
				for (var t = tKey.Item1; tMethod == null && t != typeof (MonoBehaviour); t = t.BaseType)
					tMethod = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault (m => m.Name == _name);
				mMethods[tKey] = tMethod;
			}
			if (tMethod == null) return;
			var tArgs = tMethod.GetParameters ().Length == 1 ? new[] { _arg } : null;
			if (tMethod.Invoke (_b, BindingFlags.DoNotWrapExceptions, null, tArgs, null) is IEnumerator tRoutine) Run (_b, tRoutine);
		}

		internal static void Run (MonoBehaviour _b, IEnumerator _routine)
		{
			var tRoutine = new Routine { mOwner = _b, mRoutine = _routine };
			mRoutines.Add (tRoutine);
			Next (tRoutine);
		}

		static void Next (Routine _r)
		{
			if (!_r.mRoutine.MoveNext ()) {
				mRoutines.Remove (_r);
				return;
			}
			_r.mAtEnd = _r.mRoutine.Current is WaitForEndOfFrame;
			_r.mDue = Time.timeSinceLevelLoad + (_r.mRoutine.Current is WaitForSeconds tWait ? tWait.mSeconds : 0);
		}

		static void Resume (bool _atEnd)
		{
			foreach (var tRoutine in mRoutines.ToList ()) {
				if (!tRoutine.mOwner || !tRoutine.mOwner.gameObject.activeInHierarchy) mRoutines.Remove (tRoutine);
				else if (tRoutine.mAtEnd == _atEnd && tRoutine.mDue <= Time.timeSinceLevelLoad) Next (tRoutine);
			}
		}

		internal static void Wake (MonoBehaviour _b)
		{
			if (!_b.mAwoken) {
				_b.mAwoken = true;
				Call (_b, "Awake");
			}
			if (_b.enabled) Call (_b, "OnEnable");
		}

		internal static void Wake (GameObject _g)
		{
			if (!_g.activeInHierarchy) return;
			foreach (var tMono in _g.GetComponents<MonoBehaviour> ()) Wake (tMono);
			foreach (var tKid in _g.transform.mKids.ToList ()) Wake (tKid.gameObject);
		}

		static void Kill (Object _o)
		{
			if (!_o) return;
			_o.mDead = true;
			if (_o is Component tComp) {
				tComp.gameObject.mComps.Remove (tComp);
				return;
			}
			var tObj = (GameObject)_o;
			objects.Remove (tObj);
			tObj.transform.mParent?.mKids.Remove (tObj.transform);
			tObj.mComps.ForEach (c => c.mDead = true);
			tObj.transform.mKids.ToList ().ForEach (k => Kill (k.gameObject));
		}

		/// <summary>Copies an object with its children and components; fields that point inside the original point at the copies, arrays are copied.</summary>
		internal static GameObject Clone (GameObject _original, Vector3? _position)
		{
			var tMap = new Dictionary<object, object> ();
			var tRoot = Copy (_original, null, tMap);
			tRoot.name = _original.name + "(Clone)";
			if (_position.HasValue) tRoot.transform.position = _position.Value;
			foreach (var tComp in tMap.Values.OfType<Component> ())
				for (var t = tComp.GetType (); t != typeof (Object); t = t.BaseType)
					foreach (var tField in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						var tValue = tField.GetValue (tComp);
						if (tValue is Array tArray) {
							tArray = (Array)tArray.Clone ();
							for (int i = 0; i < tArray.Length; i++)
								if (tArray.GetValue (i) is Object tItem && tMap.TryGetValue (tItem, out var tCopy)) tArray.SetValue (tCopy, i);
							tField.SetValue (tComp, tArray);
						} else if (tValue is Object && tMap.TryGetValue (tValue, out var tCopy)) tField.SetValue (tComp, tCopy);
					}
			Wake (tRoot);
			return tRoot;
		}

		static GameObject Copy (GameObject _g, Transform _parent, Dictionary<object, object> _map)
		{
			var tObj = (GameObject)_g.Copy ();
			_map[_g] = tObj;
			tObj.mComps = new ();
			foreach (var tComp in _g.mComps) {
				var tNew = (Component)tComp.Copy ();
				tNew.gameObject = tObj;
				if (tNew is MonoBehaviour tMono) tMono.mAwoken = tMono.mStarted = false;
				tObj.mComps.Add (tNew);
				_map[tComp] = tNew;
			}
			tObj.transform = (Transform)_map[_g.transform];
			tObj.transform.mParent = _parent;
			tObj.transform.mKids = new ();
			_parent?.mKids.Add (tObj.transform);
			objects.Add (tObj);
			foreach (var tKid in _g.transform.mKids) Copy (tKid.gameObject, tObj.transform, _map);
			return tObj;
		}
	}
}
