using UnityEngine;

public class slowAnimationSpeed : MonoBehaviour {

	public string animName;
	public float speed;
	// Use this for initialization
	void Start () {
	// The animation clip named animName must exist on this object's Animation component.
	animation[animName].speed = speed;
	}
}
