/*
 * Holds the push-service settings used during registration, including the callback method name and
 * the target object name.
 */
using UnityEngine;

public class Constants
{
    public string  apiKey = "<APP42_API_KEY>";
    public string  secretKey = "<APP42_SECRET_KEY>";
    public string  projectNo = "<GCM_PROJECT_NUMBER>";
    public string  userId = "<YOUR USER ID>";
    public string  callBackMethod = "Success";
    public string  gameObjectName = "Funbers";
}
