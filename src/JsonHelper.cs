using LitJson;

namespace Bim
{
    /// <summary>
    /// Safe reads from a LitJson object: a missing key gives null instead of an exception.
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// The value under key, or null when jd is null, not an object, or has no such key.
        /// </summary>
        public static JsonData GetValue(JsonData jd, string key)
        {
            if (jd == null || !jd.IsObject || !jd.ContainsKey(key))
                return null;
            return jd[key];
        }

        /// <summary>
        /// The value under key as text, or null when the key is missing or its value is JSON null.
        /// Numbers and booleans come back in their JSON spelling, e.g. 12.5 gives "12.5".
        /// </summary>
        public static string GetValueString(JsonData jd, string key)
        {
            JsonData value = GetValue(jd, key);
            if (value == null)
                return null;
            if (value.IsString)
                return (string)value;
            if (value.IsBoolean)
                return ((bool)value) ? "true" : "false";
            if (value.IsArray || value.IsObject)
                return value.ToJson();
            return value.ToString();
        }
    }
}
