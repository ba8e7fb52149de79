// Stand-in for the SimpleJSON variant bundled in the App42 SDK (base node JObject, JSONClass,
// JArray, JSONData). Each node wraps a Newtonsoft.Json.Linq token.
using System;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using NJ = Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public class JObject
    {
        internal NJ.JToken Token;

        internal JObject(NJ.JToken token) { Token = token; }

        internal static JObject Wrap(NJ.JToken t)
        {
            if (t == null) return null;
            if (t is NJ.JObject) return new JSONClass(t);
            if (t is NJ.JArray) return new JArray(t);
            return new JSONData(t);
        }

        /// <summary>Parses JSON text; throws JsonReaderException when the text is not JSON.</summary>
        public static JObject Parse(string aJSON)
        {
            using (var reader = new JsonTextReader(new StringReader(aJSON)) { DateParseHandling = DateParseHandling.None })
            {
                var t = NJ.JToken.ReadFrom(reader);
                if (reader.Read()) throw new JsonReaderException("Unexpected text after the JSON value");
                return Wrap(t);
            }
        }

        /// <summary>A missing key or a non-object gives null.</summary>
        public virtual JObject this[string aKey]
        {
            get { var o = Token as NJ.JObject; return o == null ? null : Wrap(o[aKey]); }
            set { Add(aKey, value); }
        }

        public virtual JObject this[int aIndex]
        {
            get { var a = Token as NJ.JArray; return a == null || aIndex < 0 || aIndex >= a.Count ? null : Wrap(a[aIndex]); }
        }

        public virtual void Add(string aKey, JObject aItem)
        {
            var o = Token as NJ.JObject;
            if (o == null) throw new InvalidOperationException("Add(key, item) on a JSON " + Token.Type);
            o[string.IsNullOrEmpty(aKey) ? Guid.NewGuid().ToString() : aKey] = aItem == null ? NJ.JValue.CreateNull() : aItem.Token;
        }

        public virtual void Add(JObject aItem)
        {
            var a = Token as NJ.JArray;
            if (a != null) a.Add(aItem == null ? NJ.JValue.CreateNull() : aItem.Token);
            else Add(null, aItem);
        }

        /// <summary>The text of a value node (strings unquoted); JSON text for objects and arrays.</summary>
        public virtual string Value
        {
            get
            {
                var v = Token as NJ.JValue;
                // Objects and arrays give their JSON text here; SimpleJSON's own base Value gives
                // an empty string for them.
                if (v == null) return ToString();
                return v.Value == null ? null : Convert.ToString(v.Value, CultureInfo.InvariantCulture);
            }
        }

        public virtual int AsInt
        {
            get { int i; return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0; }
        }

        public virtual JSONClass AsObject { get { return this as JSONClass; } }

        public override string ToString() { return Token.ToString(Formatting.None); }

        public static implicit operator JObject(string s)
        {
            return new JSONData(s == null ? NJ.JValue.CreateNull() : new NJ.JValue(s));
        }

        public static explicit operator string(JObject d) { return d == null ? null : d.Value; }
    }

    /// <summary>A JSON object.</summary>
    public class JSONClass : JObject
    {
        public JSONClass() : base(new NJ.JObject()) { }
        internal JSONClass(NJ.JToken t) : base(t) { }
    }

    /// <summary>A JSON array.</summary>
    public class JArray : JObject
    {
        public JArray() : base(new NJ.JArray()) { }
        internal JArray(NJ.JToken t) : base(t) { }
    }

    /// <summary>A JSON value (string, number, bool, null).</summary>
    public class JSONData : JObject
    {
        public JSONData(string aData) : base(new NJ.JValue(aData)) { }
        internal JSONData(NJ.JToken t) : base(t) { }
    }
}
