/*
 * On click, waits for the end of the frame and shows an indicator one unit in front of mCam. It
 * then signs in to GameManager, or refreshes if already signed in.
 */
using System.Collections;
using UnityEngine;

public class BTNRank : DRARIRAButton
{
	[SerializeField] Camera mCam;
	void ClickRank()
	{
		StartCoroutine(GoGoogleGameCenter());				
	}
	
	private IEnumerator GoGoogleGameCenter()
	{
		yield return new WaitForEndOfFrame();
		
		Vector3 cam_pos = mCam.transform.position;
		++cam_pos.z;
		DRARIRAUtil.StartIndicator(cam_pos);
		
		if(!GameManager.Instance.Authenticated)	GameManager.Instance.Authenticate();
		else GameManager.Instance.Refresh();		
	}
}
