/*
 * Drives screen flow as a singleton. Awake sets the frame rate, the resolution and a bottom banner
 * ad, then calls SetState. SetState destroys the current window, instantiates the title or play
 * prefab, and on returning to the title steps the interstitial ad cycle. Any state change may also
 * refresh the banner once 300 seconds have passed.
 */
using UnityEngine;

public class App : MonoBehaviour
{
    public enum eSTATE
    {
        TITLE,
        PLAY,
    }

    /// <summary>
    /// Set in Awake so buttons such as BTNRetry can reach SetState without holding a reference.
    /// </summary>
    public static App mInst = null;
    eSTATE mState;
    bool mIsBackKeyPress;

	void Awake ()
    {
        mInst = this;
     
        Application.targetFrameRate = 60;
        Screen.SetResolution( 480, 800, true );

        mIsBackKeyPress = false;

        mPlayCnt = 0;
        mIsReadyFullAD = false;

        mRefreshTime = Time.realtimeSinceStartup;

        AdMobAndroid.init( GetBannerID( 0 ) );
        AdMobAndroid.createBanner( AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter );
        AdMobAndroid.hideBanner( false );

        SetState( eSTATE.TITLE );
    }

    [SerializeField] GameObject mWNDTitle;
    [SerializeField] GameObject mWNDPlay;
    GameObject mWND;

    public void SetState( eSTATE _state )
    {
        if ( mWND != null )
        {
            GameObject.Destroy( mWND );
        }

        if ( _state == eSTATE.TITLE )
        {
            // Skips all interstitial work until PLAY has been entered once, so the first title
            // screen after Awake shows no full-screen ad.
            if ( mPlayCnt > 0 )
            {
            // Two-step cycle: one return to title requests an interstitial, and later returns show
            // it once it is loaded and mPlayCnt is a multiple of 3. Example: 1 requests, 2 waits,
            // 3 displays if ready and clears the flag, then 4 requests again.
            if ( mIsReadyFullAD == false )
            {
                mIsReadyFullAD = true;
                AdMobAndroid.requestInterstital( GetBannerID( 1 ) );
              
            } else {
                if ( AdMobAndroid.isInterstitalReady() == true && mPlayCnt % 3 == 0 )
                {
                    mIsReadyFullAD = false;
                    AdMobAndroid.displayInterstital();
                }
            }

            }
            mWND = (GameObject)Instantiate( mWNDTitle, Vector3.zero, Quaternion.identity );

        } else if ( _state == eSTATE.PLAY )
        {
            mWND = (GameObject)Instantiate( mWNDPlay, Vector3.zero, Quaternion.identity );
            // Incremented on entering PLAY, so the TITLE branch sees how many plays have started.
            mPlayCnt++;
        }

        mState = _state;

        // Checked only on state changes, so a player who stays on one screen delays the refresh
        // past 300 seconds.
        if ( Time.realtimeSinceStartup - mRefreshTime >= 300f ) // 5 min
        {
            mRefreshTime = Time.realtimeSinceStartup;
            AdMobAndroid.refreshAd();
        }
    }

    private string GetBannerID( int _type )
    {
        if ( _type == 1 )
            return "ca-app-pub-XXXXXXXXXXXXXXXX/FULL_AD_UNIT_ID"; 
        else
            return "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID";
    }

    int mPlayCnt;

    bool mIsReadyFullAD;

	// Refresh
    float mRefreshTime;

}
