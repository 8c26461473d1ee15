// Stands in for the JSONObject Unity asset (global namespace), which is not part of the source and
// which no registry serves. Own code written from the callers in src/: a JSON value tree read
// (new JSONObject(text)) and printed (ToString()) with System.Text.Json, and the members the code uses:
// GetField/SetField/AddField/HasField, Add, Count, the int and string indexers, keys/list,
// str/n/f/i/b, type and the bool conversion (a reference tests true when it is not null).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;

public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    /// <summary>What this value is. A new JSONObject() is NULL until a field or item is added.</summary>
    public Type type = Type.NULL;

    /// <summary>Values of an ARRAY, or of an OBJECT in the order of <see cref="keys"/>; null otherwise.</summary>
    public List<JSONObject> list;

    /// <summary>Field names of an OBJECT, in insertion order; null otherwise.</summary>
    public List<string> keys;

    /// <summary>Text of a STRING (unescaped).</summary>
    public string str;

    /// <summary>Value of a NUMBER.</summary>
    public double n;

    /// <summary>True when the NUMBER was given or read as an integer (then <see cref="i"/> holds it exactly).</summary>
    public bool useInt;

    /// <summary>Integer value of a NUMBER (a fractional number is truncated).</summary>
    public long i;

    /// <summary>Value of a BOOL.</summary>
    public bool b;

    public JSONObject() { }

    /// <summary>Parses JSON text. Text that is not JSON gives a NULL object and a warning on stderr.</summary>
    public JSONObject(string json)
    {
        if (json == null) return;
        if (json.Length > 0 && json[0] == '\uFEFF') json = json.Substring(1); // a byte-order mark may lead a text read from a file
        try
        {
            using (var doc = JsonDocument.Parse(WithoutNamedNumbers(json)))
                CopyFrom(From(doc.RootElement));
        }
        catch (Exception e) when (e is JsonException || e is InvalidOperationException) // the latter: a lone surrogate
        {
            Console.Error.WriteLine("JSONObject: improper JSON formatting: " + e.Message);
        }
    }

    public JSONObject(bool value) { type = Type.BOOL; b = value; }

    public JSONObject(int value) : this((long)value) { }

    public JSONObject(long value) { type = Type.NUMBER; useInt = true; i = value; n = value; }

    public JSONObject(float value)
    {
        type = Type.NUMBER;
        // Through the float's shortest text, so 0.1f is kept (and printed) as 0.1, not 0.100000001...
        n = float.IsNaN(value) || float.IsInfinity(value)
            ? value
            : double.Parse(value.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        i = ToLong(n);
    }

    public JSONObject(double value) { type = Type.NUMBER; n = value; i = ToLong(value); }

    private static JSONObject StringValue(string value)
    {
        if (value == null) return new JSONObject();
        return new JSONObject { type = Type.STRING, str = value };
    }

    /// <summary>A NUMBER as float.</summary>
    public float f => (float)n;

    /// <summary>Number of items of an ARRAY or fields of an OBJECT; -1 when there are none to count
    /// (a NULL, STRING, NUMBER or BOOL value).</summary>
    public int Count => list == null ? -1 : list.Count;

    public bool IsNull => type == Type.NULL;
    public bool IsString => type == Type.STRING;
    public bool IsNumber => type == Type.NUMBER;
    public bool IsBool => type == Type.BOOL;
    public bool IsArray => type == Type.ARRAY;
    public bool IsObject => type == Type.OBJECT;

    /// <summary>A reference tests true when it is not null.</summary>
    public static implicit operator bool(JSONObject o) => !ReferenceEquals(o, null);

    /// <summary>Item at a position of an ARRAY or OBJECT; null when out of range.</summary>
    public JSONObject this[int index]
    {
        get => list != null && index >= 0 && index < list.Count ? list[index] : null;
        set { if (list != null && index >= 0 && index < list.Count) list[index] = value ?? new JSONObject(); }
    }

    /// <summary>Field of an OBJECT by name; null when absent.</summary>
    public JSONObject this[string name]
    {
        get => GetField(name);
        set => SetField(name, value);
    }

    // ---- arrays ----

    /// <summary>Appends an item; this becomes an ARRAY if it was not one. A null item is ignored.</summary>
    public void Add(JSONObject obj)
    {
        if (obj == null) return;
        if (type != Type.ARRAY)
        {
            type = Type.ARRAY;
            keys = null;
            if (list == null) list = new List<JSONObject>();
        }
        list.Add(obj);
    }

    public void Add(string value) => Add(StringValue(value));
    public void Add(bool value) => Add(new JSONObject(value));
    public void Add(int value) => Add(new JSONObject(value));
    public void Add(long value) => Add(new JSONObject(value));
    public void Add(float value) => Add(new JSONObject(value));

    // ---- objects ----

    /// <summary>Appends a field; this becomes an OBJECT if it was not one (the items of an ARRAY get
    /// their positions as names). A null value is stored as JSON null.</summary>
    public void AddField(string name, JSONObject obj)
    {
        if (obj == null) obj = new JSONObject();
        if (type != Type.OBJECT)
        {
            keys = new List<string>();
            if (type == Type.ARRAY)
            {
                for (int k = 0; k < list.Count; k++) keys.Add(k.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                list = new List<JSONObject>();
            }
            type = Type.OBJECT;
            str = null;
        }
        keys.Add(name);
        list.Add(obj);
    }

    public void AddField(string name, string value) => AddField(name, StringValue(value));
    public void AddField(string name, bool value) => AddField(name, new JSONObject(value));
    public void AddField(string name, int value) => AddField(name, new JSONObject(value));
    public void AddField(string name, long value) => AddField(name, new JSONObject(value));
    public void AddField(string name, float value) => AddField(name, new JSONObject(value));

    /// <summary>Replaces the field's value, or adds the field when it is absent.</summary>
    public void SetField(string name, JSONObject obj)
    {
        int at = IndexOfField(name);
        if (at >= 0) list[at] = obj ?? new JSONObject();
        else AddField(name, obj);
    }

    public void SetField(string name, string value) => SetField(name, StringValue(value));
    public void SetField(string name, bool value) => SetField(name, new JSONObject(value));
    public void SetField(string name, int value) => SetField(name, new JSONObject(value));
    public void SetField(string name, long value) => SetField(name, new JSONObject(value));
    public void SetField(string name, float value) => SetField(name, new JSONObject(value));

    /// <summary>The field's value, or null when this is not an OBJECT or has no such field.</summary>
    public JSONObject GetField(string name)
    {
        int at = IndexOfField(name);
        return at >= 0 ? list[at] : null;
    }

    public bool HasField(string name) => IndexOfField(name) >= 0;

    private int IndexOfField(string name)
    {
        if (type != Type.OBJECT || keys == null) return -1;
        for (int k = 0; k < keys.Count; k++)
            if (keys[k] == name) return k;
        return -1;
    }

    private void CopyFrom(JSONObject o)
    {
        type = o.type; list = o.list; keys = o.keys; str = o.str; n = o.n; useInt = o.useInt; i = o.i; b = o.b;
    }

    private static long ToLong(double d)
    {
        if (double.IsNaN(d)) return 0;
        if (d >= long.MaxValue) return long.MaxValue;
        if (d <= long.MinValue) return long.MinValue;
        return (long)d;
    }

    // ---- printing ----

    /// <summary>Compact JSON text.</summary>
    public override string ToString() => Print(false);

    /// <summary>JSON text; pretty puts one item per line, indented by tabs.</summary>
    public string Print(bool pretty = false)
    {
        var stream = new MemoryStream();
        using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions
            { Indented = pretty, IndentCharacter = '\t', IndentSize = 1, NewLine = "\n", Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            Write(w);
        return Encoding.UTF8.GetString(stream.ToArray());
    }

    private void Write(Utf8JsonWriter w, bool inArray = false)
    {
        switch (type)
        {
            case Type.BOOL: w.WriteBooleanValue(b); break;
            case Type.STRING: w.WriteStringValue(str ?? ""); break;
            case Type.NUMBER: // raw, to print NaN and ±Infinity; in a pretty array the writer gives a raw value no line of its own
                string text = useInt ? i.ToString(CultureInfo.InvariantCulture) : n.ToString("R", CultureInfo.InvariantCulture);
                w.WriteRawValue(w.Options.Indented && inArray ? "\n" + new string('\t', w.CurrentDepth) + text : text, true);
                break;
            case Type.ARRAY:
            case Type.OBJECT:
                if (type == Type.OBJECT) w.WriteStartObject(); else w.WriteStartArray();
                for (int k = 0; list != null && k < list.Count; k++)
                {
                    if (type == Type.OBJECT) w.WritePropertyName(keys[k] ?? "");
                    (list[k] ?? new JSONObject()).Write(w, type == Type.ARRAY);
                }
                if (type == Type.OBJECT) w.WriteEndObject(); else w.WriteEndArray();
                break;
            default: w.WriteNullValue(); break;
        }
    }

    // ---- parsing ----

    // System.Text.Json reads no NaN/Infinity, which the asset takes: outside strings, Infinity becomes 1e999
    // (read as Infinity) and NaN a number text no one writes, read back as NaN.
    private const string NaNText = "-0E-00000";
    private static readonly Regex NamedNumbers = new Regex(@"""(?:[^""\\]|\\.)*""|-?Infinity|NaN");
    private static string WithoutNamedNumbers(string json) => NamedNumbers.Replace(json, m =>
        m.Value[0] == '"' ? m.Value : " " + (m.Value == "NaN" ? NaNText : m.Value.Replace("Infinity", "1e999")) + " ");

    private static JSONObject From(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                var o = new JSONObject { type = Type.OBJECT, keys = new List<string>(), list = new List<JSONObject>() };
                foreach (JsonProperty p in e.EnumerateObject()) { o.keys.Add(p.Name); o.list.Add(From(p.Value)); }
                return o;
            case JsonValueKind.Array:
                var a = new JSONObject { type = Type.ARRAY, list = new List<JSONObject>() };
                foreach (JsonElement v in e.EnumerateArray()) a.list.Add(From(v));
                return a;
            case JsonValueKind.String: return StringValue(e.GetString());
            case JsonValueKind.True: return new JSONObject(true);
            case JsonValueKind.False: return new JSONObject(false);
            case JsonValueKind.Number:
                string text = e.GetRawText();
                if (text == NaNText) return new JSONObject(double.NaN);
                if (text.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out long l))
                    return new JSONObject(l);
                return new JSONObject(double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture));
            default: return new JSONObject();
        }
    }
}
