// Stand-in for the App42 cloud's data: storage documents, pull-queue messages and push device
// tokens, kept in <Application.persistentDataPath>/app42.json (loaded lazily, saved on each
// change). The public static methods let the server stand-in read and write the same storage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.shephertz.app42.paas.sdk.csharp
{
    public static class App42Store
    {
        public const string FileName = "app42.json";

        internal class Doc
        {
            public string Id;
            public DateTime CreatedAt, UpdatedAt;
            public long Seq;          // raised on insert and update: orders equal times
            public string Json;
        }

        internal class Msg
        {
            public string CorrelationId, MessageId, PayLoad;
            public DateTime SentOn;
            public long Expiration;   // milliseconds
        }

        internal class Data
        {
            public long Seq;
            public Dictionary<string, Dictionary<string, List<Doc>>> Storage = new Dictionary<string, Dictionary<string, List<Doc>>>();
            public Dictionary<string, List<Msg>> Queues = new Dictionary<string, List<Msg>>();
            public Dictionary<string, List<string>> DeviceTokens = new Dictionary<string, List<string>>();
        }

        static Data data;
        static string loadedPath;

        static string FilePath { get { return Path.Combine(UnityEngine.Application.persistentDataPath, FileName); } }

        /// <summary>The data of the current persistentDataPath (reloaded when that folder changes).</summary>
        internal static Data D
        {
            get
            {
                string path = FilePath;
                if (data == null || path != loadedPath)
                {
                    data = File.Exists(path) ? JsonConvert.DeserializeObject<Data>(File.ReadAllText(path)) ?? new Data() : new Data();
                    loadedPath = path;
                }
                return data;
            }
        }

        internal static void Save()
        {
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(D, Formatting.Indented));
        }

        internal static List<Doc> Collection(string db, string collection, bool create)
        {
            Dictionary<string, List<Doc>> d;
            if (!D.Storage.TryGetValue(db ?? "", out d))
            {
                if (!create) return null;
                D.Storage[db ?? ""] = d = new Dictionary<string, List<Doc>>();
            }
            List<Doc> docs;
            if (!d.TryGetValue(collection ?? "", out docs) && create) d[collection ?? ""] = docs = new List<Doc>();
            return docs;
        }

        internal static JObject ParseObject(string json)
        {
            try
            {
                using (var r = new JsonTextReader(new StringReader(json ?? "")) { DateParseHandling = DateParseHandling.None })
                    return JToken.ReadFrom(r) as JObject;
            }
            catch (JsonException) { return null; }
        }

        /// <summary>True when the document's field key equals value (compared as text for plain values).</summary>
        internal static bool FieldEquals(Doc doc, string key, object value)
        {
            var o = ParseObject(doc.Json);
            JToken f = o == null ? null : o[key];
            if (f == null) return false;
            if (f is JValue v)
            {
                if (v.Value == null || value == null) return v.Value == null && value == null;
                return Text(v.Value) == Text(value);
            }
            return f.ToString(Formatting.None) == JToken.FromObject(value).ToString(Formatting.None);
        }

        static string Text(object o)
        {
            return o is bool b ? (b ? "true" : "false") : Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static Doc NewDoc(string json)
        {
            var now = DateTime.UtcNow;
            return new Doc { Id = Guid.NewGuid().ToString("N").Substring(0, 24), CreatedAt = now, UpdatedAt = now, Seq = ++D.Seq, Json = json };
        }

        // ---- for the server stand-in ----

        /// <summary>Inserts a JSON object document; returns its id.</summary>
        public static string Insert(string db, string collection, string json)
        {
            var doc = NewDoc(json);
            Collection(db, collection, true).Add(doc);
            Save();
            return doc.Id;
        }

        /// <summary>The JSON documents whose field key equals value, in insertion order.</summary>
        public static List<string> FindByKeyValue(string db, string collection, string key, string value)
        {
            var docs = Collection(db, collection, false);
            return docs == null ? new List<string>() : docs.Where(d => FieldEquals(d, key, value)).Select(d => d.Json).ToList();
        }

        /// <summary>Replaces the documents whose field key equals value; returns how many.</summary>
        public static int UpdateByKeyValue(string db, string collection, string key, string value, string json)
        {
            var docs = Collection(db, collection, false);
            if (docs == null) return 0;
            int n = 0;
            foreach (var d in docs.Where(d => FieldEquals(d, key, value)))
            {
                d.Json = json;
                d.UpdatedAt = DateTime.UtcNow;
                d.Seq = ++D.Seq;
                n++;
            }
            if (n > 0) Save();
            return n;
        }
    }
}
