/*
 * Persistent service object that owns the share helper, ads, leaderboards and purchases across
 * scenes. It decides when to show an ad on replay. A static timer spaces solo-mode ads at least
 * 300 seconds of real time apart, and the first such ad can only come after 300 seconds since
 * startup. Ads exist only if the no-ads flag was unset at Start, and they are reloaded after each
 * scene load.
 */
using UnityEngine;

public class MyPluginsManager : MonoBehaviour
{
    public static MyPluginsManager Instance;

    private const float adsTimeInterval = 300;
    private static float adsTimer = adsTimeInterval;

    public BoloShare boloShare;
    private Ads ads;
    public BoloLeaderboardAndAchievement leaderboardAndAchievement;

    public void OnReplayGame(bool _isSoloMode)
    {
        if(PlayerPrefs.GetInt("KeyIAP_NoAds",0)==0)
        {
            if (_isSoloMode)
            {
                // In solo mode an ad is tried only once the timer has passed. The timer moves
                // forward only when ShowAD reports that an ad was shown.
                if (Time.realtimeSinceStartup > adsTimer)
                {
                    if(ads != null && ads.ShowAD())
                    {
                        adsTimer = Time.realtimeSinceStartup + adsTimeInterval;
                    }
                }
            }
            else
            {
                // Outside solo mode an ad is tried on every replay, and a shown ad still resets
                // the solo timer.
                if (ads != null && ads.ShowAD())
                {
                    adsTimer = Time.realtimeSinceStartup + adsTimeInterval;
                }
            }
        }
        else
        {
            // A purchase made during play turns ads off at the next replay.
            DisableAds();
        }
    }

    private void Awake()
    {
        Instance = this;
        // Keeps this object, and the share component added to it, alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        boloShare = gameObject.AddComponent<BoloShare>();

        if (PlayerPrefs.GetInt("KeyIAP_NoAds", 0) == 0)
        {
            ads = new Ads();
            ads.Initialize_OnStart();
        }

        leaderboardAndAchievement = new BoloLeaderboardAndAchievement();
        leaderboardAndAchievement.Initialize();
        BoloIAP.Initialize();
    }

    private void OnLevelWasLoaded(int _level)
    {
        if (ads != null)
        {
            ads.LoadAds();
        }
    }

    private void DisableAds()
    {
        if(ads!=null)
        {
            ads.Disable();
            ads = null;
        }
    }
}
