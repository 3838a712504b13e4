// Stand-in for the JSONObject library (not served by any registry): a small replacement that hands the
// parsing to System.Text.Json and keeps the members AdsController reads.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public class JSONObject {
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    public Type type = Type.NULL;
    public List<string> keys = new List<string>();
    public List<JSONObject> list = new List<JSONObject>();
    public string str;
    public float n;
    public bool b;

    public JSONObject(string json) : this(JsonDocument.Parse(json).RootElement) { }

    JSONObject() { }

    JSONObject(JsonElement e) {
        switch (e.ValueKind) {
        case JsonValueKind.Object:
            type = Type.OBJECT;
            foreach (JsonProperty p in e.EnumerateObject()) {
                keys.Add(p.Name);
                list.Add(new JSONObject(p.Value));
            }
            break;
        case JsonValueKind.Array:
            type = Type.ARRAY;
            list.AddRange(e.EnumerateArray().Select(v => new JSONObject(v)));
            break;
        case JsonValueKind.String:
            type = Type.STRING;
            str = e.GetString();
            break;
        case JsonValueKind.Number:
            type = Type.NUMBER;
            n = e.GetSingle();
            break;
        case JsonValueKind.True:
        case JsonValueKind.False:
            type = Type.BOOL;
            b = e.GetBoolean();
            break;
        }
    }

    public bool IsNull { get { return type == Type.NULL; } }

    public bool HasField(string name) { return type == Type.OBJECT && keys.Contains(name); }

    /// <summary>The field's value; a missing field gives a NULL object.</summary>
    public JSONObject GetField(string name) { return HasField(name) ? list[keys.IndexOf(name)] : new JSONObject(); }
}
