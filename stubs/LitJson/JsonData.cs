// Replaces LitJson's JsonMapper and JsonData (namespace LitJson): the parsing is handed on to System.Text.Json;
// JsonData is a node read by index (array) or key (object), with Count and its value as text.
using System.Linq;
using System.Text.Json;

namespace LitJson
{
    public static class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return new JsonData(doc.RootElement.Clone());
            }
        }
    }

    public class JsonData
    {
        private readonly JsonElement mElement;

        internal JsonData(JsonElement element)
        {
            mElement = element;
        }

        // the number of items of an array or of keys of an object
        public int Count
        {
            get
            {
                return mElement.ValueKind == JsonValueKind.Object ? mElement.EnumerateObject().Count() : mElement.GetArrayLength();
            }
        }

        public JsonData this[int index]
        {
            get { return new JsonData(mElement[index]); }
        }

        public JsonData this[string key]
        {
            get { return new JsonData(mElement.GetProperty(key)); }
        }

        // a string gives its text, any other value its JSON
        public override string ToString()
        {
            return mElement.ValueKind == JsonValueKind.String ? mElement.GetString() : mElement.GetRawText();
        }
    }
}
