// Stand-in for the App42 message (queue) service (com.shephertz.app42.paas.sdk.csharp.message):
// pull queues kept by App42Store. A missing queue, no pending message or an unknown correlation id
// answers OnException with Message {"httpErrorCode":"404","appErrorCode":2501|2502,"message":..,"details":..}.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace com.shephertz.app42.paas.sdk.csharp.message
{
    public class Queue
    {
        public string queueName, queueType, description;
        public IList<Message> messageList = new List<Message>();

        public class Message
        {
            public string correlationId, messageId, payLoad;
            public long expiration;

            public override string ToString() { return JsonConvert.SerializeObject(this); }
        }

        public override string ToString() { return JsonConvert.SerializeObject(this); }
    }

    public class QueueService : App42Service
    {
        public QueueService(string apiKey, string secretKey) : base(apiKey, secretKey) { }

        /// <summary>Creates the pull queue (an existing one is kept as it is).</summary>
        public void CreatePullQueue(string queueName, string description, App42CallBack callBack)
        {
            Answer(callBack, () =>
            {
                if (!App42Store.D.Queues.ContainsKey(queueName))
                {
                    App42Store.D.Queues[queueName] = new List<App42Store.Msg>();
                    App42Store.Save();
                }
                return new Queue { queueName = queueName, queueType = "PULL", description = description };
            });
        }

        /// <summary>Appends a message (expiration in milliseconds); answers the Message with its correlationId.</summary>
        public void SendMessage(string queueName, string msg, long exp, App42CallBack callBack)
        {
            Answer(callBack, () =>
            {
                var m = new App42Store.Msg
                {
                    CorrelationId = Guid.NewGuid().ToString("N"),
                    MessageId = Guid.NewGuid().ToString("N"),
                    PayLoad = msg,
                    SentOn = DateTime.UtcNow,
                    Expiration = exp
                };
                Messages(queueName).Add(m);
                App42Store.Save();
                return ToMessage(m);
            });
        }

        /// <summary>The queue with every pending message (none are removed); none: 404.</summary>
        public void PendingMessages(string queueName, App42CallBack callBack)
        {
            Answer(callBack, () =>
            {
                var list = Messages(queueName);
                if (list.Count == 0) throw Error(404, 2502, "Not Found", "Messages not found in queue '" + queueName + "'.");
                var q = new Queue { queueName = queueName, queueType = "PULL" };
                foreach (var m in list) q.messageList.Add(ToMessage(m));
                return q;
            });
        }

        /// <summary>Removes and answers the message with that correlation id; unknown: 404.</summary>
        public void ReceiveMessageByCorrelationId(string queueName, long receiveTimeOut, string correlationId, App42CallBack callBack)
        {
            Answer(callBack, () =>
            {
                var list = Messages(queueName);
                var m = list.FirstOrDefault(x => x.CorrelationId == correlationId);
                if (m == null) throw Error(404, 2502, "Not Found", "Message with correlation id '" + correlationId + "' not found in queue '" + queueName + "'.");
                list.Remove(m);
                App42Store.Save();
                return ToMessage(m);
            });
        }

        /// <summary>The live messages of a queue (expired ones dropped); a missing queue: 404.</summary>
        static List<App42Store.Msg> Messages(string queueName)
        {
            List<App42Store.Msg> list;
            if (!App42Store.D.Queues.TryGetValue(queueName ?? "", out list))
                throw Error(404, 2501, "Not Found", "Queue with the name '" + queueName + "' not found.");
            var now = DateTime.UtcNow;
            if (list.RemoveAll(m => (now - m.SentOn).TotalMilliseconds > m.Expiration) > 0) App42Store.Save();
            return list;
        }

        static Queue.Message ToMessage(App42Store.Msg m)
        {
            return new Queue.Message { correlationId = m.CorrelationId, messageId = m.MessageId, payLoad = m.PayLoad, expiration = m.Expiration };
        }
    }
}
