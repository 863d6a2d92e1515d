// Stand-in for the Flurry analytics plug-in (FlurryAndroid): writes each session and event it is sent
// to the log.
using System.Collections.Generic;

public static class FlurryAndroid
{
	static void Record(string what)
	{
		UnityEngine.Debug.Log("Flurry: " + what);
	}

	/// <summary>
	/// Only logs the API key and sends nothing to Flurry's service. The in-app purchase and
	/// test-ads flags are ignored.
	/// </summary>
	public static void onStartSession(string apiKey, bool initializeIap, bool enableTestAds) { Record("session started " + apiKey); }

	public static void onEndSession() { Record("session ended"); }

	public static void logEvent(string eventName, bool isTimed) { Record((isTimed ? "timed event " : "event ") + eventName); }

	public static void logEvent(string eventName, Dictionary<string, string> parameters) { logEvent(eventName, parameters, false); }

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		List<string> p = new List<string>();
		if (parameters != null) foreach (KeyValuePair<string, string> kv in parameters) p.Add(kv.Key + "=" + kv.Value);
		Record((isTimed ? "timed event " : "event ") + eventName + " {" + string.Join(", ", p) + "}");
	}

	public static void endTimedEvent(string eventName) { Record("timed event ended " + eventName); }

	public static void onError(string errorId, string message, string errorClass) { Record("error " + errorId + ": " + message + " (" + errorClass + ")"); }
}
