using UnityEngine;

/// <summary>
/// A tap on the button's collider sends the message to the target, or to this object when no
/// target is set.
/// </summary>
public class DRARIRAButton : MonoBehaviour
{
	[SerializeField] GameObject mTarget;
	[SerializeField] string mMessage;

	void OnMouseUpAsButton ()
	{
		if ( mTarget == null )
			mTarget = gameObject;
		mTarget.SendMessage( mMessage );
	}
}
