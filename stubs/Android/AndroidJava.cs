// Stand-in for Unity's Android Java bridge (AndroidJavaClass/AndroidJavaObject) and for the Java
// side it reaches: the UnityPlayer activity and the game's push plugin
// (<...>.android.pushservice.App42PushService). registerForNotification answers as the plugin does:
// on a later frame it calls the named method on the named GameObject with a device token. Any
// other class or member gives default values.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>The device token the push plugin hands to the game.</summary>
        public const string DeviceToken = "stand-in-android-device-token";

        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        bool IsPushPlugin { get { return className != null && className.EndsWith(".android.pushservice.App42PushService"); } }

        public void Call(string methodName, params object[] args)
        {
            if (IsPushPlugin && methodName == "registerForNotification" && args != null && args.Length >= 3)
            {
                // args: { message callback method, GameObject name, device-id callback method }
                string objectName = (string)args[1], deviceIdMethod = (string)args[2];
                Engine.Later(() => SendToObject(objectName, deviceIdMethod, DeviceToken));
            }
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            if (IsPushPlugin && methodName == "instance" && typeof(ReturnType) == typeof(AndroidJavaObject))
                return (ReturnType)(object)new AndroidJavaObject(className);
            return default(ReturnType);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(FieldType) == typeof(AndroidJavaObject))
                return (FieldType)(object)new AndroidJavaObject("android.app.Activity");
            return default(FieldType);
        }

        public void Dispose() { }

        /// <summary>Like UnitySendMessage from Java: the method of that name on the object's MonoBehaviours.</summary>
        static void SendToObject(string objectName, string methodName, string value)
        {
            GameObject go = GameObject.Find(objectName);
            if (go == null)
            {
                Debug.Log("[Android] no GameObject named " + objectName + " for " + methodName);
                return;
            }
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = mb.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, new[] { typeof(string) }, null);
                if (m != null) m.Invoke(mb, new object[] { value });
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
