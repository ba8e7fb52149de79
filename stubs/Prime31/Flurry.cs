// Stands in for the Prime31 Flurry analytics plugin (FlurryAndroid): events are printed.
using System;
using System.Collections.Generic;
using System.Linq;

public static class FlurryAndroid
{
    public static void onStartSession(string apiKey, bool enableLogging = false, bool captureUncaughtExceptions = false)
    {
        Console.WriteLine("[flurry] session started");
    }

    public static void logEvent(string eventName)
    {
        Console.WriteLine("[flurry] " + eventName);
    }

    public static void logEvent(string eventName, Dictionary<string, string> parameters)
    {
        Console.WriteLine("[flurry] " + eventName + (parameters == null ? "" : " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value))));
    }
}
