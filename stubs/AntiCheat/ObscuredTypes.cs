// Stand-in for the Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes): ObscuredPrefs stores
// plainly through UnityEngine.PlayerPrefs under the same key; ObscuredInt is a plain int.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static bool GetBool(string key) { return UnityEngine.PlayerPrefs.GetInt(key, 0) == 1; }
        public static void SetBool(string key, bool value) { UnityEngine.PlayerPrefs.SetInt(key, value ? 1 : 0); }
        public static string GetString(string key, string defaultValue) { return UnityEngine.PlayerPrefs.GetString(key, defaultValue); }
        public static void SetString(string key, string value) { UnityEngine.PlayerPrefs.SetString(key, value); }
        /// <summary>Deletes the key as stored, also one written with plain PlayerPrefs.</summary>
        public static void DeleteKey(string key) { UnityEngine.PlayerPrefs.DeleteKey(key); }
    }

    public struct ObscuredInt
    {
        readonly int value;

        ObscuredInt(int value) { this.value = value; }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.value; }
        public override string ToString() { return value.ToString(); }
    }
}
