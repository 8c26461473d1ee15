// Stands in for the Unity engine: JsonUtility, real, over the fields Unity would serialize (public or [SerializeField], not static,
// const, readonly or [NonSerialized]; primitives, strings, enums, [Serializable] classes and structs, engine structs, arrays and List<T>).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const int MaxDepth = 10;

        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var sb = new StringBuilder();
            Type t = obj.GetType();
            if (IsLeaf(t) || t.IsArray || IsList(t)) return "{}";
            WriteObject(sb, obj, t, prettyPrint, 0);
            return sb.ToString();
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        static object FromJson(string json, Type type)
        {
            if (string.IsNullOrWhiteSpace(json)) return null;
            if (type == null) throw new ArgumentNullException(nameof(type));
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            object parsed = new Parser(json).ParseDocument();
            var dict = parsed as Dictionary<string, object>;
            if (dict == null) throw new ArgumentException("JSON must represent an object type.");
            object target = New(type);
            return ReadObject(dict, target, type, 0);
        }

        // ---- which fields ----
        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
        static bool IsLeaf(Type t) { return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal); }
        static Type ElementType(Type t) { return t.IsArray ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null; }
        static bool IsEngineType(Type t) { return t.Assembly == typeof(JsonUtility).Assembly; }

        static bool IsSerializableType(Type t, bool allowCollection)
        {
            if (t == null || t.IsPointer || t == typeof(object) || t.IsInterface || t.IsAbstract && !typeof(Object).IsAssignableFrom(t)) return false;
            if (IsLeaf(t)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            Type e = ElementType(t);
            if (e != null) return allowCollection && (!t.IsArray || t.GetArrayRank() == 1) && IsSerializableType(e, false);
            if (t.IsGenericTypeDefinition || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (IsEngineType(t)) return t.IsValueType;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static List<FieldInfo> Fields(Type t)
        {
            var chain = new List<Type>();
            for (Type c = t; c != null && c != typeof(object) && c != typeof(ValueType); c = c.BaseType)
            {
                if (IsEngineType(c) && !c.IsValueType) break;
                chain.Insert(0, c);
            }
            var list = new List<FieldInfo>();
            foreach (Type c in chain)
                foreach (FieldInfo f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (f.Name.Contains("<") && f.Name.Contains(">")) continue;
                    bool engineStruct = IsEngineType(c);
                    if (engineStruct ? !f.IsPublic : !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
                    if (!IsSerializableType(f.FieldType, true)) continue;
                    list.Add(f);
                }
            return list;
        }

        static object New(Type t)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
        }

        // ---- writing ----
        static void Indent(StringBuilder sb, bool pretty, int level) { if (pretty) { sb.Append('\n'); sb.Append(' ', level * 4); } }

        static void WriteObject(StringBuilder sb, object obj, Type t, bool pretty, int level)
        {
            sb.Append('{');
            bool first = true;
            if (level < MaxDepth)
                foreach (FieldInfo f in Fields(t))
                {
                    if (!first) sb.Append(',');
                    first = false;
                    Indent(sb, pretty, level + 1);
                    WriteString(sb, f.Name);
                    sb.Append(pretty ? ": " : ":");
                    WriteValue(sb, obj == null ? null : f.GetValue(obj), f.FieldType, pretty, level + 1);
                }
            if (!first) Indent(sb, pretty, level);
            sb.Append('}');
        }

        static void WriteValue(StringBuilder sb, object v, Type t, bool pretty, int level)
        {
            if (t == typeof(string)) { WriteString(sb, (string)v ?? ""); return; }
            if (t == typeof(bool)) { sb.Append((bool)v ? "true" : "false"); return; }
            if (t == typeof(char)) { sb.Append((int)(char)v); return; }
            if (t.IsEnum) { sb.Append(System.Convert.ToInt64(v, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)); return; }
            if (t == typeof(float)) { sb.Append(Number((float)v, ((float)v).ToString("R", CultureInfo.InvariantCulture))); return; }
            if (t == typeof(double)) { sb.Append(Number((double)v, ((double)v).ToString("R", CultureInfo.InvariantCulture))); return; }
            if (t.IsPrimitive || t == typeof(decimal)) { sb.Append(System.Convert.ToString(v, CultureInfo.InvariantCulture)); return; }
            if (typeof(Object).IsAssignableFrom(t))
            {
                var o = v as Object;
                sb.Append('{'); Indent(sb, pretty, level + 1); WriteString(sb, "instanceID"); sb.Append(pretty ? ": " : ":");
                sb.Append(o == null ? 0 : o.GetInstanceID()); Indent(sb, pretty, level); sb.Append('}');
                return;
            }
            Type e = ElementType(t);
            if (e != null)
            {
                sb.Append('[');
                var items = v as IList;
                int n = items == null ? 0 : items.Count;
                for (int i = 0; i < n; i++)
                {
                    if (i > 0) sb.Append(',');
                    Indent(sb, pretty, level + 1);
                    WriteValue(sb, items[i], e, pretty, level + 1);
                }
                if (n > 0) Indent(sb, pretty, level);
                sb.Append(']');
                return;
            }
            // a null nested object is written as a fresh one, as Unity does
            if (v == null && level < MaxDepth) v = New(t);
            WriteObject(sb, v, t, pretty, level);
        }

        static string Number(double d, string s)
        {
            if (double.IsNaN(d)) return "NaN";
            if (double.IsPositiveInfinity(d)) return "Infinity";
            if (double.IsNegativeInfinity(d)) return "-Infinity";
            return s.IndexOfAny(new[] { '.', 'E', 'e' }) < 0 ? s + ".0" : s;   // Unity writes 2.0, not 2
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default: if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("X4")); else sb.Append(c); break;
                }
            sb.Append('"');
        }

        // ---- reading ----
        static object ReadObject(Dictionary<string, object> d, object target, Type t, int level)
        {
            if (level >= MaxDepth) return target;
            foreach (FieldInfo f in Fields(t))
            {
                object jv;
                if (!d.TryGetValue(f.Name, out jv)) continue;
                object cur = f.GetValue(target);
                bool ok;
                object val = ConvertValue(jv, f.FieldType, cur, level + 1, out ok);
                if (ok) f.SetValue(target, val);
            }
            return target;
        }

        static object ConvertValue(object jv, Type t, object current, int level, out bool ok)
        {
            ok = true;
            try
            {
                if (t == typeof(string)) { if (jv is string s) return s; if (jv == null) return ""; ok = false; return null; }
                if (t == typeof(bool)) { if (jv is bool b) return b; if (jv is JNumber bn) return bn.Value != 0; ok = false; return null; }
                if (t.IsEnum)
                {
                    if (jv is JNumber en) return Enum.ToObject(t, (long)en.Value);
                    if (jv is string es) return Enum.Parse(t, es, true);
                    ok = false; return null;
                }
                if (t.IsPrimitive || t == typeof(decimal))
                {
                    if (jv is JNumber n)
                    {
                        if (t == typeof(float)) return (float)n.Value;
                        if (t == typeof(double)) return n.Value;
                        if (t == typeof(long)) return long.TryParse(n.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long l) ? l : (long)n.Value;
                        if (t == typeof(ulong)) return ulong.TryParse(n.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out ulong ul) ? ul : (ulong)n.Value;
                        if (t == typeof(char)) return (char)(int)n.Value;
                        return System.Convert.ChangeType(Math.Truncate(n.Value), t, CultureInfo.InvariantCulture);
                    }
                    if (jv is bool bb) return System.Convert.ChangeType(bb ? 1 : 0, t, CultureInfo.InvariantCulture);
                    if (jv is string ns && (t == typeof(float) || t == typeof(double)))
                    {
                        double dv = ns == "NaN" ? double.NaN : ns == "Infinity" ? double.PositiveInfinity : ns == "-Infinity" ? double.NegativeInfinity : double.Parse(ns, CultureInfo.InvariantCulture);
                        return t == typeof(float) ? (object)(float)dv : dv;
                    }
                    ok = false; return null;
                }
                if (typeof(Object).IsAssignableFrom(t)) { ok = false; return null; }
                Type e = ElementType(t);
                if (e != null)
                {
                    var arr = jv as List<object>;
                    if (arr == null) { ok = false; return null; }
                    var items = new List<object>();
                    foreach (object item in arr) { bool iok; object iv = ConvertValue(item, e, null, level, out iok); items.Add(iok ? iv : (e.IsValueType ? Activator.CreateInstance(e) : e == typeof(string) ? "" : null)); }
                    if (t.IsArray) { Array a = Array.CreateInstance(e, items.Count); for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i); return a; }
                    var list = (IList)Activator.CreateInstance(t);
                    foreach (object iv in items) list.Add(iv);
                    return list;
                }
                var d = jv as Dictionary<string, object>;
                if (d == null) { ok = false; return null; }
                object target = current ?? New(t);
                return ReadObject(d, target, t, level);
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is InvalidCastException || ex is ArgumentException)
            {
                ok = false; return null;
            }
        }

        sealed class JNumber { public double Value; public string Text; }

        sealed class Parser
        {
            readonly string m_S; int m_P;
            public Parser(string s) { m_S = s; }
            Exception Error(string what) { return new ArgumentException("JSON parse error: " + what + " (at " + m_P + ")"); }
            void Ws() { while (m_P < m_S.Length && char.IsWhiteSpace(m_S[m_P])) m_P++; }

            public object ParseDocument()
            {
                Ws();
                if (m_P >= m_S.Length) throw Error("The document is empty.");
                object v = Value();
                Ws();
                if (m_P < m_S.Length) throw Error("The document root must not follow by other values.");
                return v;
            }

            object Value()
            {
                Ws();
                if (m_P >= m_S.Length) throw Error("Invalid value.");
                char c = m_S[m_P];
                if (c == '{')
                {
                    m_P++; var d = new Dictionary<string, object>();
                    Ws();
                    if (m_P < m_S.Length && m_S[m_P] == '}') { m_P++; return d; }
                    while (true)
                    {
                        Ws();
                        if (m_P >= m_S.Length || m_S[m_P] != '"') throw Error("Missing a name for object member.");
                        string k = Str();
                        Ws();
                        if (m_P >= m_S.Length || m_S[m_P] != ':') throw Error("Missing a colon after a name of object member.");
                        m_P++;
                        d[k] = Value();
                        Ws();
                        if (m_P < m_S.Length && m_S[m_P] == ',') { m_P++; continue; }
                        if (m_P < m_S.Length && m_S[m_P] == '}') { m_P++; return d; }
                        throw Error("Missing a comma or '}' after an object member.");
                    }
                }
                if (c == '[')
                {
                    m_P++; var l = new List<object>();
                    Ws();
                    if (m_P < m_S.Length && m_S[m_P] == ']') { m_P++; return l; }
                    while (true)
                    {
                        l.Add(Value());
                        Ws();
                        if (m_P < m_S.Length && m_S[m_P] == ',') { m_P++; continue; }
                        if (m_P < m_S.Length && m_S[m_P] == ']') { m_P++; return l; }
                        throw Error("Missing a comma or ']' after an array element.");
                    }
                }
                if (c == '"') return Str();
                if (Word("true")) return true;
                if (Word("false")) return false;
                if (Word("null")) return null;
                if (Word("NaN")) return new JNumber { Value = double.NaN, Text = "NaN" };
                if (Word("Infinity")) return new JNumber { Value = double.PositiveInfinity, Text = "Infinity" };
                if (Word("-Infinity")) return new JNumber { Value = double.NegativeInfinity, Text = "-Infinity" };
                int start = m_P;
                if (m_S[m_P] == '-') m_P++;
                while (m_P < m_S.Length && (char.IsDigit(m_S[m_P]) || m_S[m_P] == '.' || m_S[m_P] == 'e' || m_S[m_P] == 'E' || m_S[m_P] == '+' || m_S[m_P] == '-')) m_P++;
                string text = m_S.Substring(start, m_P - start);
                double dv;
                if (text.Length == 0 || !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out dv)) { m_P = start; throw Error("Invalid value."); }
                return new JNumber { Value = dv, Text = text };
            }

            bool Word(string w)
            {
                if (string.CompareOrdinal(m_S, m_P, w, 0, w.Length) != 0) return false;
                m_P += w.Length; return true;
            }

            string Str()
            {
                m_P++;
                var sb = new StringBuilder();
                while (true)
                {
                    if (m_P >= m_S.Length) throw Error("Missing a closing quotation mark in string.");
                    char c = m_S[m_P++];
                    if (c == '"') return sb.ToString();
                    if (c != '\\') { sb.Append(c); continue; }
                    if (m_P >= m_S.Length) throw Error("Invalid escape character in string.");
                    char e = m_S[m_P++];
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
                            if (m_P + 4 > m_S.Length) throw Error("Incorrect hex digit after \\u escape in string.");
                            sb.Append((char)int.Parse(m_S.Substring(m_P, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture)); m_P += 4; break;
                        default: throw Error("Invalid escape character in string.");
                    }
                }
            }
        }
    }
}
