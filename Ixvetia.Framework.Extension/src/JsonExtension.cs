using Newtonsoft.Json;

namespace Ixvetia.Framework.Extension
{
    /// <summary>
    /// JSON text of an object, and the object read back from JSON text.
    /// </summary>
    public static class JsonExtension
    {
        public static string ToJson(this object source)
        {
            return JsonConvert.SerializeObject(source);
        }

        public static T FromJson<T>(this string source)
        {
            return JsonConvert.DeserializeObject<T>(source);
        }
    }
}
