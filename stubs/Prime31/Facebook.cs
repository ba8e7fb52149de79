// Stands in for the Prime31 Facebook plugin (FacebookCombo, FacebookManager, Prime31.P31Error):
// a sign-in stand-in. The Facebook identity to sign in as comes from FacebookCombo.Identity, else
// the setting GAME_FACEBOOK_USER; with none the login fails. A sign-in gets, on a later frame, a
// token the server stand-in knows (Server.GameServer.IssueFacebookToken: Facebook id = the
// identity). Dialogs and shares only print what was asked.
using System;
using System.Collections.Generic;
using System.Linq;

public static class FacebookCombo
{
    /// <summary>The Facebook identity to sign in as; null: the setting GAME_FACEBOOK_USER.</summary>
    public static string Identity;

    static string accessToken;

    static string CurrentIdentity
    {
        get { return !string.IsNullOrEmpty(Identity) ? Identity : Environment.GetEnvironmentVariable("GAME_FACEBOOK_USER"); }
    }

    public static void loginWithReadPermissions(string[] permissions)
    {
        string identity = CurrentIdentity;
        Console.WriteLine("[facebook] login as " + (string.IsNullOrEmpty(identity) ? "(nobody)" : identity)
            + ", permissions: " + string.Join(",", permissions ?? new string[0]));
        UnityEngine.Engine.Later(() =>
        {
            if (string.IsNullOrEmpty(identity))
            {
                FacebookManager.RaiseLoginFailed(new Prime31.P31Error("No Facebook identity to sign in as (GAME_FACEBOOK_USER)"));
                return;
            }
            accessToken = Server.GameServer.IssueFacebookToken(identity);
            FacebookManager.RaiseSessionOpened();
        });
    }

    public static string getAccessToken() { return accessToken ?? string.Empty; }

    public static bool isSessionValid() { return accessToken != null; }

    public static void logout()
    {
        accessToken = null;
        Console.WriteLine("[facebook] logout");
    }

    public static void showDialog(string dialogType, Dictionary<string, string> options)
    {
        Console.WriteLine("[facebook] dialog " + dialogType + ": " + Show(options?.Select(p => new KeyValuePair<string, object>(p.Key, p.Value))));
    }

    public static void showFacebookShareDialog(Dictionary<string, object> parameters)
    {
        Console.WriteLine("[facebook] share: " + Show(parameters));
    }

    static string Show(IEnumerable<KeyValuePair<string, object>> options)
    {
        if (options == null) return "";
        return string.Join(", ", options.Select(p => p.Key + "=" + (p.Value is System.Collections.IEnumerable e && !(p.Value is string)
            ? "[" + string.Join(",", e.Cast<object>()) + "]" : p.Value)));
    }
}

public static class FacebookManager
{
    public static event Action sessionOpenedEvent;
    public static event Action<Prime31.P31Error> loginFailedEvent;

    internal static void RaiseSessionOpened() { sessionOpenedEvent?.Invoke(); }
    internal static void RaiseLoginFailed(Prime31.P31Error e) { loginFailedEvent?.Invoke(e); }
}

namespace Prime31
{
    public class P31Error
    {
        public string message;
        public P31Error(string message) { this.message = message; }
        public override string ToString() { return message; }
    }
}

