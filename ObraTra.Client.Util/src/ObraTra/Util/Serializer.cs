using Newtonsoft.Json;

namespace ObraTra.Util
{
    /// <summary>
    /// JSON text to and from objects. Types marked [DataContract] are read and written under
    /// their [DataMember] names.
    /// </summary>
    public static class Serializer
    {
        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string Serialize<T>(T obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
