/*
 * Sends named analytics events and turns Unity error, assert and exception logs into compact
 * events. HandleLog drops plain logs, warnings and three known messages. It shortens the stack
 * trace to each frame's method text plus the last path segment, and sends each distinct message
 * once per session, up to 1000 of them. The result goes out as an event named after the
 * upper-cased log type and is also written into AnalyticsManager's level and session data.
 * FiveBucketRange and Bucketize turn numbers into range labels. The shared data and LogParams
 * dictionaries are cleared and refilled on each call.
 */
using UnityEngine;
using System.Collections.Generic;

public class Analytics
{
    const string SuccessfullyClosed = "SuccessfullyClosed";

    const string crashCount = "CrashCount";

    /// <summary>
    /// Keyed by the exact message text only, so a repeat with a different stack trace is still
    /// dropped; created on first use in HandleLog and never cleared here.
    /// </summary>
    static Dictionary<string, int> LogThrottler;

    public static void SetClosed()
    {
    }

    public static void SetOpen()
    {
    }

    public static void DetectCrash()
    {
    }

    public static void StartLocalytics()
    {

    }
    public static void StartFlurry()
    {

    }

    public static void StartGoogle()
    {
    }

    public static void StartFuse()
    {
    }

    public static void PauseOrExit()
    {
        // set state to closed, because 
        // when we get our callback that we crashed,
        // we might already have closed
        SetClosed();
    }

    public static void Resume()
    {
        // when we reopen, mark that as a potential time
        // we could have closed/crashed
        SetOpen();

        // start analytics for our session
        StartLocalytics();
    }

    public static void Event(string eventName)
    {
        
    }


    
    public static void Event(string eventName, Dictionary<string, object> parameters)
    {

    }

    /// <summary>
    /// One dictionary is reused by every call, so what is handed to Event holds only the latest
    /// value.
    /// </summary>
    static Dictionary<string, object> data = new Dictionary<string, object>();
    /// <summary>
    /// A null or empty dataStuff sends the bare event; otherwise the text is sent under the single
    /// key "data".
    /// </summary>
    public static void Event(string eventName, string dataStuff)
    {
        if (string.IsNullOrEmpty(dataStuff))
        {
            Event(eventName);
        }
        else
        {
            data.Clear();
            data.Add("data", dataStuff);

            Event(eventName, data);
        }
    }

    public static void Screen(string screenName)
    {
        // For example, "Startup" is sent as the event "Screen:Startup".
        Analytics.Event("Screen:" + screenName);
    }


    /// <summary>
    /// Counts the messages that got past the throttle.
    /// </summary>
    static int logCount = 0;
    static Dictionary<string, object> LogParams = new Dictionary<string, object>();

    static bool Squelch = false;

    /// <summary>
    /// Takes the message, stack trace and LogType of one Unity log entry; the filters run before
    /// the throttle, so dropped messages never take one of the 1000 slots.
    /// </summary>
    internal static void HandleLog(string logString, string stackTrace, LogType type)
    {
        if (LogThrottler == null)
        {
            LogThrottler = new Dictionary<string, int>();
        }

        // do not count plain logs or warnings
        if (type == LogType.Log || type == LogType.Warning)
        {
            return;
        }

        // technically these are errors, but they end up happening because 
        // of multi threaded race conditions when loading asset bundles with science director
        // so we don't really need to track them
        if (logString.Contains("Cannot change GameObject hierarchy while activating or deactivating the parent."))
        {
            return;
        }

        if (logString.Contains("Trying to reload asset from disk that is not stored on disk"))
        {
            return;
        }

        if (logString.Contains("!go.IsActive() || !go.GetTag() != 0"))
        {
            return;
        }

        string[] sepArr = new string[1];
        sepArr[0] = "\n";
        // Each frame line is reduced to its method text plus file name; for "Foo.Bar () (at
        // Assets/Scripts/Foo.cs:12)" it appends "Foo.Bar ()" and then "Foo.cs:12 ", giving
        // "Foo.Bar ()Foo.cs:12 ".
        string[] stackLines = stackTrace.Split(sepArr, System.StringSplitOptions.RemoveEmptyEntries);
        string shortStackTrace = string.Empty;

        bool parseFail = false;

        foreach (string line in stackLines)
        {
            // Lines without " (at" add nothing to the short trace.
            if (line.Contains(" (at"))
            {
                sepArr[0] = " (at ";
                string[] splitLine = line.Split(sepArr, System.StringSplitOptions.RemoveEmptyEntries);
                // A line with nothing after " (at " leaves only one piece, so parsing stops here.
                if (splitLine.Length < 2)
                {
                    parseFail = true;
                    break;
                }
                shortStackTrace += splitLine[0];

                sepArr[0] = "/";
                splitLine = splitLine[1].Split(sepArr, System.StringSplitOptions.RemoveEmptyEntries);
                if (splitLine.Length == 0)
                {
                    parseFail = true;
                    break;
                }
                string className = splitLine[splitLine.Length - 1];
                // Removes the closing parenthesis left from the frame's location, so "Foo.cs:12)"
                // becomes "Foo.cs:12".
                className = className.Replace("(", string.Empty);
                className = className.Replace(")", string.Empty);
                shortStackTrace += className + " ";
            }
        }

        if (parseFail)
        {
            // On any parse failure the full raw trace is sent, marked with a "PFAIL " prefix.
            shortStackTrace = "PFAIL " + stackTrace;
        }

        // throttle messages to one type per play session
        if (LogThrottler.ContainsKey(logString) || LogThrottler.Count >= 1000)
        {
            return;
        }

        // The message is recorded only once it has passed the throttle check, so it counts toward
        // the 1000-entry limit.
        LogThrottler[logString] = 1;
        logCount++;

        // only do this outside the editor (or for exceptions) on these build types
        if (DialogManager.instance != null && GeneratedBuildData.instance.type != BuildMode.GAME_CENTER)
        {
            if ((Application.platform != RuntimePlatform.OSXEditor &&
                Application.platform != RuntimePlatform.WindowsEditor) ||
                type == LogType.Exception)
            {
                if (!Squelch)
                {
                }
            }
        }

        // Keys with an empty value are left out. The event name is the upper-cased type, so
        // LogType.Exception is sent as "EXCEPTION".
        LogParams.Clear();
        if (!string.IsNullOrEmpty(logString))
        {
            LogParams["logString"] = logString;
        }
        if (!string.IsNullOrEmpty(shortStackTrace))
        {
            LogParams["stackTrace"] = shortStackTrace;
        }

        Event(type.ToString().ToUpper(), LogParams);

        // The level and session value prefers the short trace, then the message, and falls back to
        // "None" when both are empty.
        string levelEventStackTrace = "None";
        if (!string.IsNullOrEmpty(shortStackTrace))
        {
            levelEventStackTrace = shortStackTrace;
        }
        else if (!string.IsNullOrEmpty(logString))
        {
            levelEventStackTrace = logString;
        }
        AnalyticsManager.LevelAndSessionEvent(type.ToString().ToUpper(), levelEventStackTrace);
    }


    /// <summary>
    /// Splits 0 to max into five equal bands; for inVal 3 and max 10, buckInt is (int)(15/10) = 1,
    /// so the label is "2.0 to 4.0". Exactly 0 has its own label, while values just above it fall
    /// in "0.0 to 2.0".
    /// </summary>
    public static string FiveBucketRange(float inVal, float max)
    {
        if (inVal < 0)
        {
            return "less than 0";
        }
        if (inVal == 0)
        {
            return "0";
        }
        if (inVal >= max)
        {
            return "greater or equal to " + max.ToString("0.0");
        }

        int buckInt = (int)((inVal * 5f) / max);

        float bucket = buckInt / 5f * max;

        return bucket.ToString("0.0") + " to " + ((buckInt + 1) / 5f * max).ToString("0.0");
    }

    /// <summary>
    /// buckets must be non-empty, since buckets[0] is read first, and sorted ascending. With
    /// {0,1,2,4,8}, a value of 3 passes 0, 1 and 2, then meets 4 with low = 3, giving "3-4". A
    /// value of 2 gives "2", and 9 gives "8+".
    /// </summary>
    public static string Bucketize(int inVal, int[] buckets)
    {
        if (inVal < buckets[0])
        {
            return "< " + buckets[0];
        }

        for (int i = 0; i < buckets.Length; i++)
        {

            int prev = buckets[i];
            // The first band starts at the bound itself; every later band starts one above the
            // previous bound.
            int low = prev;
            if (i > 0)
            {
                prev = buckets[i - 1];
                low = prev + 1;
            }

            if (inVal <= buckets[i])
            {

                int div = buckets[i] - low;
                // A band holding just one value is labelled with that number alone.
                if (div == 0)
                {
                    return buckets[i].ToString();
                }

                return low + "-" + buckets[i];
            }
        }

        return buckets[buckets.Length - 1] + "+";
    }
}
