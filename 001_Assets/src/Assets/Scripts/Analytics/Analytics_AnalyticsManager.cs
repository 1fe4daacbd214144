/*
 * A persistent singleton that starts the analytics services once and gathers per-level and
 * per-session key/value data and counters in static dictionaries. Bucketed counters are turned
 * into range labels by Analytics.Bucketize, using a per-key array from counterBuckets or else
 * defaultBuckets; NoBuckets counters are sent as plain numbers. ReportLevel converts the level
 * counters, sends levelData as one event and clears every level-scoped map, leaving session maps
 * untouched. Combined helpers write one value into several scopes, and Analytics.HandleLog feeds
 * log events in through LevelAndSessionEvent.
 */
using SharedGameData;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnalyticsManager : MonoBehaviour
{

    const int sessionIdleTimeLimit = 300; // 5 minutes
    /// <summary>
    /// Set only at the end of Start on the surviving instance and read by OnApplicationPause.
    /// </summary>
    bool initted = false;

    /// <summary>
    /// Pairs a category name with a short abbreviation, as used in categoryBuckets.
    /// </summary>
    public class CategoryBucketData
    {
        public string Name;
        public string Abbreviation;
        public CategoryBucketData(string NameIn, string AbbreviationIn)
        {
            Name = NameIn;
            Abbreviation = AbbreviationIn;

        }
    }

    // overall stats
    static Dictionary<string, int> sessionCounterData = new Dictionary<string, int>();
    /// <summary>
    /// Values are summed per key until ReportLevel turns them into bucket labels and clears the
    /// map.
    /// </summary>
    static Dictionary<string, int> levelCounterData = new Dictionary<string, int>();

    /// <summary>
    /// These counters are reported as raw numbers rather than range labels.
    /// </summary>
    static Dictionary<string, int> sessionCounterDataNoBuckets = new Dictionary<string, int>();
    static Dictionary<string, int> levelCounterDataNoBuckets = new Dictionary<string, int>();

    /// <summary>
    /// Empty here; adding a key with an ascending array replaces defaultBuckets for that counter.
    /// </summary>
    public static Dictionary<string, int[]> counterBuckets = new Dictionary<string, int[]>()
    {
    };

    /// <summary>
    /// The last value written wins for each key; ReportLevel never clears the session maps.
    /// </summary>
    static Dictionary<string, object> sessionData = new Dictionary<string, object>();
    static Dictionary<string, object> levelData = new Dictionary<string, object>();

    public static CategoryBucketData[] categoryBuckets = new CategoryBucketData[] { new CategoryBucketData("Sessions", "P"), new CategoryBucketData("InGameCurrencyPurchase", "IG"), new CategoryBucketData("RealCurrenyPurchase", "$") };
    
    /// <summary>
    /// With Bucketize these give labels such as "&lt; 0", "0", "1", "2", "3-4", "5-8", up to
    /// "513-1024" and "1024+".
    /// </summary>
    public static int[] defaultBuckets = new int[] { 0, 1, 2, 4, 8, 16, 32, 64, 128, 256, 512, 1024 };
    

    public static AnalyticsManager instance
    {
        get 
        {
            // Start compares this against itself to find and destroy duplicate instances.
            return Singleton<AnalyticsManager>.instance;
        }
    }

    /// <summary>
    /// A duplicate destroys its whole GameObject and returns before any service starts, so the
    /// startup steps run once for the surviving instance.
    /// </summary>
    public void Start()
    {
        if (instance != this)
        {
            Destroy(this.gameObject);
            return;
        }


        DontDestroyOnLoad(this);

        // start our analytics as soon as possible!
        Analytics.StartLocalytics();
        Analytics.StartGoogle();
        Analytics.StartFuse();
        Analytics.StartFlurry();

        // Device event
        AnalyticsManager.GlobalEvent("Application.Start");


        Analytics.Screen("Startup");

        initted = true;

        // see how long we've played
        if (PlayerPrefs.GetInt("AnalyticsManager.FirstLaunch", -1) == -1)
        {
            // The first run sets FirstLaunch; the next run finds it and sets SecondLaunch instead;
            // from the third run on neither flag changes.
            PlayerPrefs.SetInt("AnalyticsManager.FirstLaunch", 1);
        }
        else if (PlayerPrefs.GetInt("AnalyticsManager.SecondLaunch", -1) == -1)
        {
            PlayerPrefs.SetInt("AnalyticsManager.SecondLaunch", 1);
        }


        Analytics.DetectCrash();
    }

    // this gets called each time we start trying to play a level! log everything!
    public static void LevelStart()
    {
        // Stores the device model in level data under "Device", so it travels with the next
        // ReportLevel event.
        AnalyticsManager.LevelEvent("Device", SystemInfo.deviceModel);

    }

    public static void GlobalAndSessionEvent(string key, string value)
    {
        // The value is sent at once as its own event and also kept for the session.
        GlobalEvent(key, value);
        SessionEvent(key, value);
    }

    public static void LevelAndSessionEvent(string key, string value)
    {
        LevelEvent(key, value);
        SessionEvent(key, value);
    }

    public static void LevelAndSessionCounter(string key)
    {
        LevelAndSessionCounter(key, 1);
    }
    
    public static void LevelAndSessionCounter(string key, int value)
    {
        // Adds value to the same key in both the level and the session bucketed counters.
        LevelCounter(key, value);
        SessionCounter(key, value);
    }

    public static void LevelAndSessionCounterNoBuckets(string key)
    {
        LevelAndSessionCounterNoBuckets(key, 1);
    }

    public static void LevelAndSessionCounterNoBuckets(string key, int value)
    {
        LevelCounterNoBuckets(key, value);
        SessionCounterNoBuckets(key, value);
    }


    public static void GlobalEvent(string key)
    {
        Analytics.Event(key);
    }
    public static void GlobalEvent(string key, string value)
    {
        Analytics.Event(key, value);
    }
    public static void GlobalEvent(string key, Dictionary<string, object> value)
    {
        Analytics.Event(key, value);
    }
    

    public static void LevelCounter(string key)
    {
        LevelCounter(key, 1);
    }

    public static void LevelCounter(string key, int value)
    {
        // The first use of a key stores value; later uses add to it.
        if (levelCounterData.ContainsKey(key))
        {
            levelCounterData[key] += value;
        }
        else
        {
            levelCounterData.Add(key, value);
        }

    }

    public static void SessionCounter(string key)
    {
        SessionCounter(key, 1);
    }

    public static void SessionCounter(string key, int value)
    {
        if (sessionCounterData.ContainsKey(key))
        {
            sessionCounterData[key] += value;
        }
        else
        {
            sessionCounterData.Add(key, value);
        }

    }

    public static void LevelCounterNoBuckets(string key)
    {
        LevelCounterNoBuckets(key, 1);
    }

    public static void LevelCounterNoBuckets(string key, int value)
    {
        if (levelCounterDataNoBuckets.ContainsKey(key))
        {
            levelCounterDataNoBuckets[key] += value;
        }
        else
        {
            levelCounterDataNoBuckets.Add(key, value);
        }
    }
    public static void SessionCounterNoBuckets(string key)
    {
        SessionCounterNoBuckets(key, 1);
    }

    public static void SessionCounterNoBuckets(string key, int value)
    {
        if (sessionCounterDataNoBuckets.ContainsKey(key))
        {
            sessionCounterDataNoBuckets[key] += value;
        }
        else
        {
            sessionCounterDataNoBuckets.Add(key, value);
        }

    }

    public static void LevelEvent(string key, string value)
    {
        // Stores the string as the latest value for the key, replacing any earlier one.
        if (levelData.ContainsKey(key))
        {
            levelData[key] = value;
        }
        else
        {
            levelData.Add(key, value);
        }
    }

    public static void SessionEvent(string key, string value)
    {
        if (sessionData.ContainsKey(key))
        {
            sessionData[key] = value;
        }
        else
        {
            sessionData.Add(key, value);
        }
    }

    public static void ReportSession()
    {
    }

    public static string GetSessionString()
    {
        return string.Empty;
    }


    public static void ReportLevelDelayed(string suffix)
    {        
        // Runs on the singleton, so an instance must exist; the coroutine yields one frame first,
        // so values recorded later in the same frame are included.
        instance.StartCoroutine(instance.ReportLevelCoroutine(suffix));
    }
    private IEnumerator ReportLevelCoroutine(string suffix)
    {
        yield return 0;
        ReportLevel(suffix);
    }

    public static void ReportLevel()
    {
        ReportLevel(string.Empty);
    }

    public static void ReportLevel(string suffix)
    {
        // bucketing methods defined here
        // each key has a key:[int array], where the int array can
        // be any size, and describes buckets for each int.
        // for example, 
        //
        // [0,5,10] = 0, 1-5, 6-10, 11+ buckets
        
        foreach (KeyValuePair<string, int> entry in levelCounterData)
        {
            if (counterBuckets.ContainsKey(entry.Key) == false)
            {
                // A counter with no entry in counterBuckets uses defaultBuckets; a count of 6
                // becomes "5-8".
                LevelEvent(entry.Key.ToString(), Analytics.Bucketize(entry.Value, defaultBuckets));
            }
            else
            {
                int[] buckets = counterBuckets[entry.Key];
                LevelEvent(entry.Key.ToString(), Analytics.Bucketize(entry.Value, buckets));
            }

        }

        // send non-bucketed info
        foreach (KeyValuePair<string, int> entry in levelCounterDataNoBuckets)
        {
            // Written after the bucketed pass, so a key present in both counter maps ends up with
            // the raw number.
            LevelEvent(entry.Key.ToString(), entry.Value.ToString());
        }


        if (levelData.ContainsKey("Run"))
        {
            // A "Run" value becomes the event name and is removed from the parameters; otherwise
            // the name is "Level:" plus suffix, which is just "Level:" for an empty suffix.
            string runString = levelData["Run"].ToString();
            levelData.Remove("Run");
            Analytics.Event(runString, levelData);
        }
        else
        {
            Analytics.Event("Level:" + suffix, levelData);
        }

        // Clearing after the send makes every level report start from empty maps.
        levelCounterData.Clear();
        levelCounterDataNoBuckets.Clear();
        levelData.Clear();

    }

    void OnApplicationPause(bool paused)
    {
        if (initted)
        {
        }

    }

    #region Public static function replacements

    public static void SendSocialEvent(SocialEventType t, string key, string val)
    {
        
        // Except for AskForReview, an event "Social" carrying the type name is sent first.
        if (t != SocialEventType.AskForReview)
            SendSocialEvent(string.Empty, t.ToString());

        // For key "x" and val "y", the next call records "Social.x" = "y".
        key = "." + key;
        SendSocialEvent(key, val);
    }

    static void SendSocialEvent(string key, string val)
    {

        // Each social entry goes out immediately and is also stored in both session and level
        // data.
        AnalyticsManager.GlobalEvent("Social" + key, val);
        AnalyticsManager.SessionEvent("Social" + key, val);
        AnalyticsManager.LevelEvent("Social" + key, val);
    }

    #endregion

    public void ShowFuseAd()
    {

    }

}
