// Replaces part of the maker's shared framework: an object as Base64 of its UTF-8 JSON text.
using System;
using System.Text;
using Newtonsoft.Json;

namespace Common.Tools
{
    public static class ObjectToBase64EncodedJsonSerializator
    {
        public static string Serialize(object value)
        {
            var json = JsonConvert.SerializeObject(value);
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
        }
    }
}
