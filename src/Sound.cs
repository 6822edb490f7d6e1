/*
 * Plays sound effects through static methods, so callers need no reference to this component. Each
 * eSND value is used as an index into the AudioSources on this object. The order of those
 * components must therefore match the enum order. Awake has to run before any call.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
	public enum eSND
	{
		BOMB,
		BOUNCE1,
		BOUNCE2,
		CUP,
		POWER_BALL,
		GET_EXTBALL,
		GET_POWERBALL,
		KICK_NORMAL,
		KICK_POWER,
		POLE1,
		POLE2
	}

	/// <summary>
	/// Shared by every static method. A later Sound instance's Awake replaces it.
	/// </summary>
	private static AudioSource[] arrSnd = null;

	void Awake ()
	{
		arrSnd = GetComponents<AudioSource> ();
	}
	
	public static void Play (eSND _idx)
	{
		Play (_idx, 1.0f);
	}

	/// <summary>
	/// Plays from the given offset in seconds. The volume is set just after the call to Play.
	/// </summary>
	public static void Play (eSND _idx, float _time, float _volume)
	{
		int _inx = (int)_idx;
		arrSnd [_inx].time = _time;
		arrSnd [_inx].Play ();
		arrSnd [_inx].volume = _volume;
	}
	
	public static void Play (eSND _idx, float _volume)
	{
		int _inx = (int)_idx;
		arrSnd [_inx].Play ();
		arrSnd [_inx].volume = _volume;
	}

	/// <summary>
	/// Goes over every collected source. That count can differ from the number of enum values.
	/// </summary>
	public static void StopAll ()
	{
		for (int i = 0; i < arrSnd.Length; i++) {
			Stop ((eSND)i);
		}
	}
	
	public static void Stop (eSND _idx)
	{
		arrSnd [(int)_idx].Stop ();
	}
	
	public static bool IsPlaying (eSND _idx)
	{
		return arrSnd [(int)_idx].isPlaying;
	}
			
	public static void SetVolume (eSND _idx, float _volume)
	{
		arrSnd [(int)_idx].volume = _volume;
	}
			
	public static float GetVolume (eSND _idx)
	{
		return arrSnd [(int)_idx].volume;
	}
			
	public static float GetCurrTime (eSND _idx)
	{
		return arrSnd [(int)_idx].time;
	}
			
	public static float GetLength (eSND _idx)
	{
		return arrSnd [(int)_idx].clip.length;
	}
}
