/*
 * Thin static wrappers over Newtonsoft.Json for serializing, deserializing and reading one
 * top-level value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZalvoTec.Helper
{
    /// <summary>
    /// JSON 序列化与取值（Newtonsoft.Json）
    /// </summary>
    public class JsonHepler
    {
        public static string stringify(object o)
        {
            return JsonConvert.SerializeObject(o);
        }

        public static T parse<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// 顶层属性 key 的值转为字符串；没有该属性时为 null。
        /// </summary>
        public static string getJsonValue(string json, string key)
        {
            // JObject.Parse throws unless json is an object; e.g. {"a":1} with key "a" gives "1",
            // while an object-valued key gives its JSON text.
            return JObject.Parse(json)[key]?.ToString();
        }
    }
}
