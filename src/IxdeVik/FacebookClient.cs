using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IxdeVik
{
    /// <summary>
    /// This is a simple wrapper for the FacebookCombo class that adapts it to the ixdevik API.
    /// It is not a singleton, so it can be used in the place where we need it more comfortably. 
    /// Althought it has been tested, there are no garantee that it will work well in different 
    /// situations and we do not have all facebook permissions yet.
    /// </summary>
    public class FacebookClient 
    {

        public FacebookClient()
        {
        }

        /// <summary>
        /// Success is reported with an empty JObject right after FacebookCombo.logout() returns.
        /// </summary>
        public void Logout(Action<Newtonsoft.Json.Linq.JObject> successAction = null, Action<int, string> errorAction = null)
        {
            FacebookCombo.logout();
            if(successAction != null)
            {
                successAction(new Newtonsoft.Json.Linq.JObject());
            }
        }

        /// <summary>
        /// Only non-null arguments become dialog parameters, so an omitted field is not sent at all
        /// rather than sent empty.
        /// </summary>
        public void ShareDialogTo(string link, string name, string caption, string description, object picture, string[] friends , Action<Newtonsoft.Json.Linq.JObject> successAction = null, Action<int, string> errorAction = null)
        {
            Dictionary<string,object> parameters = new Dictionary<string, object>();
            if(link != null)
            {
                parameters.Add("link", link);
            }
            if(name != null)
            {
                parameters.Add("name", name);
            }
            if(caption != null)
            {
                parameters.Add("caption", caption);
            }
            if(description != null)
            {
                parameters.Add("description", description);
            }
            if(picture != null)
            {
                parameters.Add("picture", picture);
            }
            if(friends != null)
            {
                parameters.Add("friends", friends);
            }
            // successAction runs as soon as this call returns, with an empty JObject and no result
            // data from the dialog.
            FacebookCombo.showFacebookShareDialog(parameters);
            if(successAction != null)
            {
                successAction(new JObject());
            }
        }

        /// <summary>
        /// ids must not be null, because string.Join throws ArgumentNullException on a null array.
        /// The recipients are sent as one "to" value, e.g. "12, 34".
        /// </summary>
        public void SendRequestTo(string title, string message, string data, string[] ids , Action<Newtonsoft.Json.Linq.JObject> successAction = null, Action<int, string> errorAction = null)
        {
            var parameters = new Dictionary<string, string>()
            {
                {"title", title},
                {"message", message},
                {"to", string.Join(", ", ids)},
                {"data", data}
            };
            FacebookCombo.showDialog("apprequests", parameters);
            if(successAction != null)
            {
                successAction(new JObject());
            }
        }
    }
}
