// Stands in for the JSONObject Unity asset (global namespace), which is not part of the source and
// which no registry serves. Own code written from the callers in src/: a JSON value tree with a real
// parser (new JSONObject(text)) and printer (ToString()), and the members the code uses:
// GetField/SetField/AddField/HasField, Add, Count, the int and string indexers, keys/list,
// str/n/f/i/b, type and the bool conversion (a reference tests true when it is not null).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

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
        JSONObject parsed;
        try
        {
            var p = new Parser(json);
            parsed = p.ParseDocument();
        }
        catch (FormatException e)
        {
            Console.Error.WriteLine("JSONObject: improper JSON formatting: " + e.Message);
            return;
        }
        CopyFrom(parsed);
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
        var sb = new StringBuilder();
        Write(sb, pretty, 0);
        return sb.ToString();
    }

    private void Write(StringBuilder sb, bool pretty, int depth)
    {
        switch (type)
        {
            case Type.NULL:
                sb.Append("null");
                break;
            case Type.BOOL:
                sb.Append(b ? "true" : "false");
                break;
            case Type.STRING:
                WriteString(sb, str ?? "");
                break;
            case Type.NUMBER:
                if (useInt) sb.Append(i.ToString(CultureInfo.InvariantCulture));
                else if (double.IsNaN(n)) sb.Append("NaN");
                else if (double.IsPositiveInfinity(n)) sb.Append("Infinity");
                else if (double.IsNegativeInfinity(n)) sb.Append("-Infinity");
                else sb.Append(n.ToString("R", CultureInfo.InvariantCulture));
                break;
            case Type.ARRAY:
            case Type.OBJECT:
                bool obj = type == Type.OBJECT;
                sb.Append(obj ? '{' : '[');
                int count = list == null ? 0 : list.Count;
                for (int k = 0; k < count; k++)
                {
                    if (k > 0) sb.Append(',');
                    if (pretty) { sb.Append('\n'); sb.Append('\t', depth + 1); }
                    if (obj)
                    {
                        WriteString(sb, keys[k] ?? "");
                        sb.Append(pretty ? ": " : ":");
                    }
                    (list[k] ?? new JSONObject()).Write(sb, pretty, depth + 1);
                }
                if (pretty && count > 0) { sb.Append('\n'); sb.Append('\t', depth); }
                sb.Append(obj ? '}' : ']');
                break;
        }
    }

    private static void WriteString(StringBuilder sb, string s)
    {
        sb.Append('"');
        foreach (char c in s)
        {
            switch (c)
            {
                case '"': sb.Append("\\\""); break;
                case '\\': sb.Append("\\\\"); break;
                case '\b': sb.Append("\\b"); break;
                case '\f': sb.Append("\\f"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                default:
                    if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                    else sb.Append(c);
                    break;
            }
        }
        sb.Append('"');
    }

    // ---- parsing ----

    private sealed class Parser
    {
        private readonly string s;
        private int pos;

        public Parser(string text) { s = text; }

        public JSONObject ParseDocument()
        {
            // A byte-order mark may lead a text read from a file.
            if (pos < s.Length && s[pos] == '\uFEFF') pos++;
            SkipWhite();
            JSONObject v = ParseValue();
            SkipWhite();
            if (pos != s.Length) throw Error("unexpected text after the value");
            return v;
        }

        private FormatException Error(string what) => new FormatException(what + " at " + pos);

        private void SkipWhite()
        {
            while (pos < s.Length && (s[pos] == ' ' || s[pos] == '\t' || s[pos] == '\n' || s[pos] == '\r')) pos++;
        }

        private JSONObject ParseValue()
        {
            if (pos >= s.Length) throw Error("unexpected end");
            char c = s[pos];
            switch (c)
            {
                case '{': return ParseObject();
                case '[': return ParseArray();
                case '"': return StringValue(ParseString());
                case 't': Expect("true"); return new JSONObject(true);
                case 'f': Expect("false"); return new JSONObject(false);
                case 'n': Expect("null"); return new JSONObject();
                case 'N': Expect("NaN"); return new JSONObject(double.NaN);
                case 'I': Expect("Infinity"); return new JSONObject(double.PositiveInfinity);
                default:
                    if (c == '-' || (c >= '0' && c <= '9')) return ParseNumber();
                    throw Error("unexpected character '" + c + "'");
            }
        }

        private void Expect(string word)
        {
            if (string.CompareOrdinal(s, pos, word, 0, word.Length) != 0) throw Error("expected " + word);
            pos += word.Length;
        }

        private JSONObject ParseObject()
        {
            var o = new JSONObject { type = Type.OBJECT, keys = new List<string>(), list = new List<JSONObject>() };
            pos++; // {
            SkipWhite();
            if (pos < s.Length && s[pos] == '}') { pos++; return o; }
            while (true)
            {
                SkipWhite();
                if (pos >= s.Length || s[pos] != '"') throw Error("expected a field name");
                string name = ParseString();
                SkipWhite();
                if (pos >= s.Length || s[pos] != ':') throw Error("expected ':'");
                pos++;
                SkipWhite();
                JSONObject v = ParseValue();
                o.keys.Add(name);
                o.list.Add(v);
                SkipWhite();
                if (pos >= s.Length) throw Error("unexpected end in an object");
                if (s[pos] == ',') { pos++; continue; }
                if (s[pos] == '}') { pos++; return o; }
                throw Error("expected ',' or '}'");
            }
        }

        private JSONObject ParseArray()
        {
            var a = new JSONObject { type = Type.ARRAY, list = new List<JSONObject>() };
            pos++; // [
            SkipWhite();
            if (pos < s.Length && s[pos] == ']') { pos++; return a; }
            while (true)
            {
                SkipWhite();
                a.list.Add(ParseValue());
                SkipWhite();
                if (pos >= s.Length) throw Error("unexpected end in an array");
                if (s[pos] == ',') { pos++; continue; }
                if (s[pos] == ']') { pos++; return a; }
                throw Error("expected ',' or ']'");
            }
        }

        private string ParseString()
        {
            pos++; // opening quote
            var sb = new StringBuilder();
            while (true)
            {
                if (pos >= s.Length) throw Error("unterminated string");
                char c = s[pos++];
                if (c == '"') return sb.ToString();
                if (c != '\\') { sb.Append(c); continue; }
                if (pos >= s.Length) throw Error("unterminated escape");
                char e = s[pos++];
                switch (e)
                {
                    case '"': sb.Append('"'); break;
                    case '\\': sb.Append('\\'); break;
                    case '/': sb.Append('/'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'u':
                        if (pos + 4 > s.Length ||
                            !int.TryParse(s.Substring(pos, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out int code))
                            throw Error("bad \\u escape");
                        sb.Append((char)code);
                        pos += 4;
                        break;
                    default: throw Error("bad escape '\\" + e + "'");
                }
            }
        }

        private JSONObject ParseNumber()
        {
            int start = pos;
            if (s[pos] == '-')
            {
                pos++;
                if (pos < s.Length && s[pos] == 'I') { Expect("Infinity"); return new JSONObject(double.NegativeInfinity); }
            }
            bool integral = true;
            while (pos < s.Length)
            {
                char c = s[pos];
                if (c >= '0' && c <= '9') { pos++; continue; }
                if (c == '.' || c == 'e' || c == 'E' || c == '+' || c == '-') { integral = false; pos++; continue; }
                break;
            }
            string text = s.Substring(start, pos - start);
            if (integral && long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out long l))
                return new JSONObject(l);
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
                throw Error("bad number '" + text + "'");
            return new JSONObject(d);
        }
    }
}
