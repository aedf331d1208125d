// Stand-in for the MiniJSON2 decoder: hands on to System.Text.Json. Arrays become ArrayList, objects
// Hashtable, numbers double; strings, bools and null stay; bad text gives null.
using System.Collections;
using System.Text.Json;

public static class MiniJSON2
{
    public static object jsonDecode(string json)
    {
        try
        {
            using (var doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    private static object Convert(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Array:
                var list = new ArrayList();
                foreach (var item in e.EnumerateArray()) list.Add(Convert(item));
                return list;
            case JsonValueKind.Object:
                var table = new Hashtable();
                foreach (var p in e.EnumerateObject()) table[p.Name] = Convert(p.Value);
                return table;
            case JsonValueKind.Number: return e.GetDouble();
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }
}
