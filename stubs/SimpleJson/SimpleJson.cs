// Stand-in for SimpleJson: JSON text to JsonObject / List<object> / long / double / string / bool, parsed by System.Text.Json.
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJson
{
    public class JsonObject : Dictionary<string, object>
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public override string ToString()
        {
            return JsonSerializer.Serialize<Dictionary<string, object>>(this, Options);
        }
    }

    public static class SimpleJson
    {
        // Objects become JsonObject, arrays List<object>, numbers long (whole) or double.
        public static object DeserializeObject(string json)
        {
            // Malformed text throws System.Text.Json's JsonException here, where SimpleJson throws
            // a SerializationException.
            using (JsonDocument doc = JsonDocument.Parse(json))
                return Read(doc.RootElement);
        }

        private static object Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonObject obj = new JsonObject();
                    foreach (JsonProperty p in e.EnumerateObject()) obj[p.Name] = Read(p.Value);
                    return obj;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray()) list.Add(Read(item));
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
