/*
 * Thin wrapper over JsonConvert.SerializeObject with default settings, so property names are
 * written as declared.
 */
using Newtonsoft.Json;

namespace JGeneral
{
    /// <summary>
    /// JSON 序列化
    /// </summary>
    public static class JsonHelper
    {
        public static string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
