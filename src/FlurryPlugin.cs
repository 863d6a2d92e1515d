/*
 * Wraps Flurry analytics for a Unity game on Android. Static flags set at initialize (free or
 * premium, tablet or phone, test or live) pick one app key, and FlurryAndroid receives the session
 * start, events and errors. Callers run initialize first, then the player-action methods. These
 * build event names that carry their values inside the name string, such as
 * "restart_level(level_id=3)", and pass them to the logEvent overloads. currentLevel holds the
 * level between calls, so each action reports the level most recently passed to
 * playerEntersInLevel, and restart runs finalize then initialize with new settings.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every member is static, so callers use the class directly rather than through an instance.
/// </summary>
public class FlurryPlugin : MonoBehaviour
{
    //App keys
    public const string ANDROID_TABLET_FREE_TEST_KEY = "YOUR_FLURRY_ANDROID_TEST_KEY";
    public const string ANDROID_PHONE_FREE_TEST_KEY = "YOUR_FLURRY_ANDROID_TEST_KEY";
    public const string ANDROID_TABLET_PREMIUM_TEST_KEY = "YOUR_FLURRY_ANDROID_TEST_KEY";
    public const string ANDROID_PHONE_PREMIUM_TEST_KEY = "YOUR_FLURRY_ANDROID_TEST_KEY";
    
    public const string IPHONE_TABLET_FREE_TEST_KEY = "YOUR_FLURRY_IPHONE_TEST_KEY"; 
    public const string IPHONE_PHONE_FREE_TEST_KEY = "YOUR_FLURRY_IPHONE_TEST_KEY"; 
    public const string IPHONE_TABLET_PREMIUM_TEST_KEY = "YOUR_FLURRY_IPHONE_TEST_KEY";
    public const string IPHONE_PHONE_PREMIUM_TEST_KEY = "YOUR_FLURRY_IPHONE_TEST_KEY";
    
    /// <summary>
    /// Live Android keys, one per free/premium and tablet/phone pair, chosen by getAppKey outside
    /// test mode.
    /// </summary>
    public const string ANDROID_TABLET_FREE_KEY = "YOUR_FLURRY_ANDROID_FREE_KEY";
    public const string ANDROID_PHONE_FREE_KEY = "YOUR_FLURRY_ANDROID_FREE_KEY";
    public const string ANDROID_TABLET_PREMIUM_KEY = "YOUR_FLURRY_ANDROID_PREMIUM_KEY";
    public const string ANDROID_PHONE_PREMIUM_KEY = "YOUR_FLURRY_ANDROID_PREMIUM_KEY";
    
    public const string IPHONE_TABLET_FREE_KEY = "YOUR_FLURRY_IPHONE_TABLET_FREE_KEY";
	public const string IPHONE_PHONE_FREE_KEY = "YOUR_FLURRY_IPHONE_PHONE_FREE_KEY";
	public const string IPHONE_TABLET_PREMIUM_KEY = "YOUR_FLURRY_IPHONE_TABLET_PREMIUM_KEY";
	public const string IPHONE_PHONE_PREMIUM_KEY = "YOUR_FLURRY_IPHONE_PHONE_PREMIUM_KEY";

    // Welretec keys
    public const string WELRETEC_ANDROID_TABLET_FREE_KEY = "YOUR_FLURRY_WELRETEC_ANDROID_TABLET_FREE_KEY";
    public const string WELRETEC_ANDROID_PHONE_FREE_KEY = "YOUR_FLURRY_ANDROID_FREE_KEY";
    public const string WELRETEC_ANDROID_TABLET_PREMIUM_KEY = "YOUR_FLURRY_WELRETEC_ANDROID_TABLET_PREMIUM_KEY";
    public const string WELRETEC_ANDROID_PHONE_PREMIUM_KEY = "YOUR_FLURRY_WELRETEC_ANDROID_PHONE_PREMIUM_KEY";

    public const string WELRETEC_IPHONE_TABLET_FREE_KEY = "YOUR_FLURRY_WELRETEC_IPHONE_FREE_KEY";
    public const string WELRETEC_IPHONE_PHONE_FREE_KEY = "YOUR_FLURRY_WELRETEC_IPHONE_FREE_KEY";
    public const string WELRETEC_IPHONE_TABLET_PREMIUM_KEY = "YOUR_FLURRY_IPHONE_TABLET_PREMIUM_KEY";
    public const string WELRETEC_IPHONE_PHONE_PREMIUM_KEY = "YOUR_FLURRY_WELRETEC_IPHONE_PHONE_PREMIUM_KEY";

    public const bool LOG_ENABLED = true;

    public const bool USE_HTTPS = false; 


    /// <summary>
    /// Read by getAppKey and getWelretecAppKey through isTablet and isFree. tablet defaults to
    /// false since it has no initializer, and free defaults to true.
    /// </summary>
    public static bool tablet;
    public static bool isWelretecApp = false;
    public static bool free = true;
    
    // Events for Levels
    public const string EVENT_LEVEL_STAY = "level_stay";
    public const string EVENT_ITEM_USE = "item_use";
    public const string EVENT_ACHIEVEMENT_REACHED = "achievement_reached";
    public const string EVENT_LEVEL_COMPLETED = "level_completed";
    public const string EVENT_PURCHASE = "purchase";
    public const string EVENT_ABANDON_LEVEL = "abandon_level";
    public const string EVENT_RESTART_LEVEL = "restart_level";
    public const string EVENT_ERROR = "error";
    public const string EVENT_SKIP_LEVEL = "skip";
    public const string EVENT_FAIL_LEVEL = "fail";
    
    // Event parameters
    public const string PARAMETER_LEVEL_ID = "level_id";
    public const string PARAMETER_ITEM_ID = "item_id";
    public const string PARAMETER_GOOD_ID = "good_id";
    public const string PARAMETER_ACHIEVEMENT_ID = "achievement_id";
    public const string PARAMETER_AMOUNT_OF_GAME_MONEY = "amount_of_game_money";
    public const string PARAMETER_AMOUNT_OF_REAL_MONEY = "amount_of_real_money";
    public const string PARAMETER_MEDAL_ID = "medal_id";
    public const string PARAMETER_TOTAL_SECONDS = "total_seconds";
    public const string PARAMETER_ERROR_ID = "error_id";
    public const string PARAMETER_ERROR_MESSAGE = "error_message";
    public const string PARAMETER_ERROR_CLASS = "error_class";

    /// <summary>
    /// Null until the first playerEntersInLevel. Until then the action methods concatenate null as
    /// an empty value, so the event names come out as, for example, "fail(level_id=)".
    /// </summary>
    public static string currentLevel;

    /// <summary>
    /// isConnected keeps initialize from starting a second session and finalize from ending one
    /// twice. isTest is set only by initialize or setIsTest, and restart reuses the stored value.
    /// </summary>
    private static bool isConnected = false;
    private static bool isTest;

    /// <summary>
    /// A second call while connected returns at once and leaves the flags unchanged, even with
    /// different arguments. The flags are set before androidInitialize because it reads them
    /// through getAppKey to choose the key.
    /// </summary>
    public static void initialize (bool isPremium, bool isTablet, bool isTest, bool isWelretecApplication) {
        if (isConnected) return;
        isConnected = true;
        
        setIsFree(!isPremium);
        setIsTablet(isTablet);
        setIsTest(isTest);
        isWelretecApp = isWelretecApplication;
            
        androidInitialize();
    }
    
    /// <summary>
    /// Clears isConnected before ending the session so a later initialize can start a new one.
    /// Calling it when not connected does nothing.
    /// </summary>
    public static void finalize() {
        if (!isConnected) return;
        isConnected = false;
        
        androidFinalize();
    }
    
    /// <summary>
    /// Does nothing when no session is open. finalize has to run first, since initialize would
    /// otherwise return early on isConnected. The stored isTest is passed back unchanged, so
    /// restart cannot switch between test and live keys.
    /// </summary>
    public static void restart (bool isPremium, bool isTablet, bool isWelretecApplication) {
        if (!isConnected) return;
        
        finalize();
        initialize(isPremium, isTablet, isTest, isWelretecApplication);
    }
    
    /// <summary>
    /// Ends the previous stay, under the name it was started with, before starting a new timed one.
    /// On the very first call currentLevel is null, so nothing is ended.
    /// </summary>
    public static void playerEntersInLevel (string levelName) {
        // The end call must use the exact name the timed event was started with, which is why the
        // old currentLevel is read before it is overwritten.
        if (currentLevel != null)
            endTimedEvent("level_stay(level_id="+currentLevel+")");
        currentLevel = levelName;

        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add(PARAMETER_LEVEL_ID, currentLevel);
        // Logged as timed, so the stay lasts until the next playerEntersInLevel ends it. For
        // example, entering "2" after "1" ends "level_stay(level_id=1)" and starts
        // "level_stay(level_id=2)".
        logEvent("level_stay(level_id="+currentLevel+")", true);
    }
    
    public static void playerUseItem (int itemID) {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add(PARAMETER_LEVEL_ID, currentLevel);
        parameters.Add(PARAMETER_ITEM_ID, itemID.ToString());
        logEvent("item_use(item_id="+itemID.ToString()+", level_id="+currentLevel+")");
    }
    
    public static void playerReachsAchievement (int achievementID) {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add(PARAMETER_LEVEL_ID, currentLevel);
        parameters.Add(PARAMETER_ACHIEVEMENT_ID, achievementID.ToString());
        logEvent("achievement_reached(achievement_id="+achievementID.ToString()+", level_id="+currentLevel+")");
    }
    
    public static void playerCompletesLevel (int medalID, float seconds) {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add(PARAMETER_LEVEL_ID, currentLevel);
        parameters.Add(PARAMETER_MEDAL_ID, medalID.ToString());
        parameters.Add(PARAMETER_TOTAL_SECONDS, seconds.ToString());
        // Medal and time are logged as two separate event names. For example, medal 2 and 41.5
        // seconds in level 3 give "level_completed_medal(medal_id=2, level_id=3)" and
        // "level_completed_time(total_seconds=41.5, level_id=3)". float.ToString uses the current
        // culture, so the decimal separator can differ by device.
        logEvent("level_completed_medal(medal_id="+medalID.ToString()+", level_id="+currentLevel+")");
        logEvent("level_completed_time(total_seconds="+seconds.ToString()+", level_id="+currentLevel+")");
    }
    
    public static void playerRestartsLevel () {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add(PARAMETER_LEVEL_ID, currentLevel);
        logEvent("restart_level(level_id="+currentLevel+")");
    }
    
    public static void playerAbandonsLevel () {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add(PARAMETER_LEVEL_ID, currentLevel);
        logEvent("abandon_level(level_id="+currentLevel+")");
    }

    public static void playerSkipsLevel () {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add(PARAMETER_LEVEL_ID, currentLevel);
        logEvent("skip(level_id="+currentLevel+")");
    }
    
    public static void playerFailsLevel () {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add(PARAMETER_LEVEL_ID, currentLevel);
        logEvent("fail(level_id="+currentLevel+")");
    }

    public static void playerBuyWithRealMoney (string good) {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add(PARAMETER_LEVEL_ID, currentLevel);
        parameters.Add(PARAMETER_GOOD_ID, good);

        // Two events are logged so purchases can be counted per good and per level as separate
        // names.
        logEvent("purchase(good_id="+good+", level_id="+currentLevel+")");
        logEvent("purchase(level_id="+currentLevel+")");
    }
    
    public static void playerBuyWithGameMoney (float price, string good) {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add(PARAMETER_LEVEL_ID, currentLevel);
        parameters.Add(PARAMETER_GOOD_ID, good);
        parameters.Add(PARAMETER_AMOUNT_OF_GAME_MONEY, price.ToString());
        logEvent("purchase(good_id="+good+", level_id="+currentLevel+")");
        // As in playerBuyWithRealMoney, the good and the price each go into their own event, with
        // price formatted by the current culture.
        logEvent("purchase(amount_of_game_money="+price.ToString()+", level_id="+currentLevel+")");
    }
    
    public static void onError (string errorId, string message, string errorClass) {
        // Errors skip the logEvent path and go straight to FlurryAndroid.onError through
        // androidOnError.
        androidOnError(errorId, message, errorClass);
    }

    #region Log Generic events
    /// <summary>
    /// These overloads only forward to the Android wrappers of the same shape. The one-argument
    /// form becomes a non-timed event.
    /// </summary>
    public static void logEvent (string e) {
        androidLogEvent(e);
    }
    
    public static void logEvent (string e, bool timed) {
        androidLogEvent(e, timed);
    }
    
    public static void logEvent (string e, Dictionary<string, string> parameters) {
        androidLogEvent(e, parameters);
    }
    
    public static void logEvent (string e, Dictionary<string, string> parameters, bool timed) {
        androidLogEvent(e, parameters, timed);
    }
    
    /// <summary>
    /// The name must match, character for character, one earlier logged with timed set to true.
    /// </summary>
    public static void endTimedEvent (string e) {
        androidEndTimedEvent(e);
    }
    
    #endregion Log Generic events
    
    /// <summary>
    /// Picks among eight Android keys by checking three flags in order: test, then free, then
    /// tablet. For example, live, premium and phone returns ANDROID_PHONE_PREMIUM_KEY.
    /// </summary>
    public static string getAppKey() {
        if (!isTest) {
            if (isFree()) {
                if (isTablet())
                    return ANDROID_TABLET_FREE_KEY;
                return ANDROID_PHONE_FREE_KEY;
            } else {
                if (isTablet())
                    return ANDROID_TABLET_PREMIUM_KEY;
                return ANDROID_PHONE_PREMIUM_KEY;
            }
        } else {
            if (isFree()) {
                if (isTablet())
                    return ANDROID_TABLET_FREE_TEST_KEY;
                return ANDROID_PHONE_FREE_TEST_KEY;
            } else {
                if (isTablet())
                    return ANDROID_TABLET_PREMIUM_TEST_KEY;
                return ANDROID_PHONE_PREMIUM_TEST_KEY;
            }
        }
    }

    /// <summary>
    /// Makes the same choice as getAppKey, except that live mode returns the WELRETEC keys. Test
    /// mode returns exactly the keys getAppKey would.
    /// </summary>
    public static string getWelretecAppKey() {
        if (!isTest) {
            if (isFree()) {
                if (isTablet())
                    return WELRETEC_ANDROID_TABLET_FREE_KEY;
                return WELRETEC_ANDROID_PHONE_FREE_KEY;
            } else {
                if (isTablet())
                    return WELRETEC_ANDROID_TABLET_PREMIUM_KEY;
                return WELRETEC_ANDROID_PHONE_PREMIUM_KEY;
            }
        } else {
            if (isFree()) {
                if (isTablet())
                    return ANDROID_TABLET_FREE_TEST_KEY;
                return ANDROID_PHONE_FREE_TEST_KEY;
            } else {
                if (isTablet())
                    return ANDROID_TABLET_PREMIUM_TEST_KEY;
                return ANDROID_PHONE_PREMIUM_TEST_KEY;
            }
        }
    }

    /// <summary>
    /// Writes through the class name because the parameter hides the static field of the same name.
    /// The same applies to setIsTablet and setIsTest.
    /// </summary>
    public static void setIsFree(bool free) {
        FlurryPlugin.free = free;
    }
    
    public static bool isFree() {
        return free;
    }

    public static void setIsTablet(bool tablet) {
        FlurryPlugin.tablet = tablet;
    }

    public static void setIsTest(bool isTest) {
        FlurryPlugin.isTest = isTest;
    }

    public static bool isTablet() {
        return tablet;
    }
    
    #region Android
    public static void androidInitialize() {
        // Reads getAppKey at call time, so the free, tablet and test flags must already be set, as
        // initialize does before calling this.
        FlurryAndroid.onStartSession(getAppKey(), false, false);
    }
    
    public static void androidFinalize() {
        // Called only after finalize has cleared isConnected, so a repeated finalize never reaches
        // here twice in a row.
        FlurryAndroid.onEndSession();
    }
    
    public static void androidLogEvent (string e) {
        FlurryAndroid.logEvent(e, false);
    }
    
    public static void androidLogEvent (string e, bool timed) {
        FlurryAndroid.logEvent(e, timed);
    }
    
    public static void androidLogEvent (string e, Dictionary<string, string> parameters) {
        FlurryAndroid.logEvent(e, parameters);
    }
    
    public static void androidLogEvent (string e, Dictionary<string, string> parameters, bool timed) {
        FlurryAndroid.logEvent(e, parameters, timed);
    }
    
    public static void androidEndTimedEvent (string e) {
        FlurryAndroid.endTimedEvent(e);
    }
    #endregion Android
    
    #region Android errors
    public static void androidOnError (string errorId, string message, string errorClass) {
        FlurryAndroid.onError(errorId, message, errorClass);
    }
    #endregion Android errors
}
