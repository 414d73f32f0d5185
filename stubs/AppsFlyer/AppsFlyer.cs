// Stand-in for the AppsFlyer analytics plugin, written from the game's callers: each call prints.
using System;
using System.Collections.Generic;
using System.Linq;

public static class AppsFlyer
{
	static void Log(string s) => Console.WriteLine("AppsFlyer: " + s);

	public static void setAppsFlyerKey(string key) => Log("key " + key);

	public static void setAppID(string id) => Log("app id " + id);

	public static void init(string key, string callbackObject) => Log("init " + key + " " + callbackObject);

	public static void trackRichEvent(string name, Dictionary<string, string> values) =>
		Log("event " + name + " " + string.Join(", ", values.Select(v => v.Key + "=" + v.Value)));
}
