using Newtonsoft.Json;

namespace Ixvetia.Framework.Extension
{
    /// <summary>
    /// JSON text of an object.
    /// </summary>
    public static class JsonExtension
    {
        public static string ToJson(this object source)
        {
            return JsonConvert.SerializeObject(source);
        }
    }
}
