// Stand-in for the App42 push-notification service (com.shephertz.app42.paas.sdk.csharp.pushNotification):
// device tokens per user, kept by App42Store. Nothing is ever delivered.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace com.shephertz.app42.paas.sdk.csharp.pushNotification
{
    public class PushNotification
    {
        public string userName, deviceToken, type;

        public string GetUserName() { return userName; }
        public string GetDeviceToken() { return deviceToken; }
        public override string ToString() { return JsonConvert.SerializeObject(this); }
    }

    public class PushNotificationService : App42Service
    {
        public PushNotificationService(string apiKey, string secretKey) : base(apiKey, secretKey) { }

        public void StoreDeviceToken(string userName, string deviceToken, string deviceType, App42CallBack callBack)
        {
            Answer(callBack, () =>
            {
                List<string> tokens;
                if (!App42Store.D.DeviceTokens.TryGetValue(userName ?? "", out tokens))
                    App42Store.D.DeviceTokens[userName ?? ""] = tokens = new List<string>();
                if (!tokens.Contains(deviceToken)) tokens.Add(deviceToken);
                App42Store.Save();
                return new PushNotification { userName = userName, deviceToken = deviceToken, type = deviceType };
            });
        }

        public void DeleteAllDevices(string userName, App42CallBack callBack)
        {
            Answer(callBack, () =>
            {
                if (App42Store.D.DeviceTokens.Remove(userName ?? "")) App42Store.Save();
                return new PushNotification { userName = userName };
            });
        }
    }
}
