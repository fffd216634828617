// Stand-in for the YiJie (1SDK) channel SDK's C# classes the game names: SFJSONObject, the JSON object its native
// callbacks (LoginResult / PayResult / ExitResult) carry, read with get(key).
using System.Collections.Generic;
using System.Text.Json;

public class SFJSONObject
{
    readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public SFJSONObject(string json)
    {
        using (JsonDocument doc = JsonDocument.Parse(json))
            Fill(doc.RootElement);
    }

    SFJSONObject(JsonElement element)
    {
        Fill(element);
    }

    void Fill(JsonElement element)
    {
        if (element.ValueKind != JsonValueKind.Object)
            throw new JsonException("not a JSON object: " + element.ValueKind);
        foreach (JsonProperty p in element.EnumerateObject())
            values[p.Name] = Convert(p.Value);
    }

    static object Convert(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Object: return new SFJSONObject(e);
            case JsonValueKind.Array:
                var list = new List<object>();
                foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
                return list;
            case JsonValueKind.Number:
                long l;
                if (e.TryGetInt64(out l)) return l;
                return e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }

    /// <summary>The value under key: string, SFJSONObject, List&lt;object&gt;, long, double, bool; null when absent.</summary>
    public object get(string key)
    {
        object v;
        return values.TryGetValue(key, out v) ? v : null;
    }
}
