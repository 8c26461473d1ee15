// Stands in for the Unity engine: JsonUtility, real, over the fields Unity would serialize (public or [SerializeField], not static,
// const, readonly or [NonSerialized]; primitives, strings, enums, [Serializable] classes and structs, engine structs, arrays and List<T>).
// The JSON text is read and written by System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const int MaxDepth = 10;

        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            Type t = obj.GetType();
            if (IsLeaf(t) || t.IsArray || IsList(t)) return "{}";
            var stream = new MemoryStream();
            using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions
                { Indented = prettyPrint, IndentSize = 4, NewLine = "\n", Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                WriteObject(w, obj, t, 0);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        static object FromJson(string json, Type type)
        {
            // Text of only white space also gives null here, where Unity returns null only for
            // null or empty text.
            if (string.IsNullOrWhiteSpace(json)) return null;
            if (type == null) throw new ArgumentNullException(nameof(type));
            // Only Object types are rejected here; Unity also rejects abstract types at this point
            // with the same ArgumentException.
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            JsonDocument doc;
            try { doc = JsonDocument.Parse(WithoutNamedNumbers(json)); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                return ReadObject(doc.RootElement, New(type), type, 0);
            }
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
                    // Fields whose names hold angle brackets, such as auto-property backing
                    // fields, are skipped even under [field: SerializeField], unlike Unity, which
                    // serializes such a backing field under that name.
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
        static void WriteObject(Utf8JsonWriter w, object obj, Type t, int level)
        {
            w.WriteStartObject();
            if (level < MaxDepth)
                foreach (FieldInfo f in Fields(t))
                {
                    w.WritePropertyName(f.Name);
                    WriteValue(w, obj == null ? null : f.GetValue(obj), f.FieldType, level + 1, false);
                }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type t, int level, bool inArray)
        {
            if (t == typeof(string)) { w.WriteStringValue((string)v ?? ""); return; }
            if (t == typeof(bool)) { w.WriteBooleanValue((bool)v); return; }
            string number = t == typeof(char) ? ((int)(char)v).ToString(CultureInfo.InvariantCulture)
                : t.IsEnum ? System.Convert.ToInt64(v, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)
                : t == typeof(float) || t == typeof(double) ? Number(((IFormattable)v).ToString("R", CultureInfo.InvariantCulture))
                : t.IsPrimitive || t == typeof(decimal) ? System.Convert.ToString(v, CultureInfo.InvariantCulture) : null;
            if (number != null)
            {   // a raw value gets no line of its own from the writer: give it one in a pretty array
                w.WriteRawValue(inArray && w.Options.Indented ? "\n" + new string(' ', w.CurrentDepth * 4) + number : number, true);
                return;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                var o = v as Object;
                w.WriteStartObject(); w.WriteNumber("instanceID", o == null ? 0 : o.GetInstanceID()); w.WriteEndObject();
                return;
            }
            Type e = ElementType(t);
            if (e != null)
            {
                w.WriteStartArray();
                if (v is IList items) foreach (object item in items) WriteValue(w, item, e, level + 1, true);
                w.WriteEndArray();
                return;
            }
            // a null nested object is written as a fresh one, as Unity does
            if (v == null && level < MaxDepth) v = New(t);
            WriteObject(w, v, t, level);
        }

        // Unity writes 2.0, not 2; NaN, Infinity and -Infinity as such
        static string Number(string s) { return char.IsDigit(s[s.Length - 1]) && s.IndexOfAny(new[] { '.', 'E' }) < 0 ? s + ".0" : s; }

        // ---- reading ----
        // System.Text.Json reads no NaN/Infinity, which Unity takes: outside strings, Infinity becomes 1e999
        // (read as Infinity) and NaN a number text no one writes, read back as NaN.
        const string NaNText = "-0E-00000";
        static readonly Regex NamedNumbers = new Regex(@"""(?:[^""\\]|\\.)*""|-?Infinity|NaN");
        static string WithoutNamedNumbers(string json) => NamedNumbers.Replace(json, m =>
            m.Value[0] == '"' ? m.Value : " " + (m.Value == "NaN" ? NaNText : m.Value.Replace("Infinity", "1e999")) + " ");
        static double ReadNumber(JsonElement n) { string s = n.GetRawText(); return s == NaNText ? double.NaN : double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture); }

        static object ReadObject(JsonElement d, object target, Type t, int level)
        {
            if (level >= MaxDepth) return target;
            foreach (FieldInfo f in Fields(t))
            {
                if (!d.TryGetProperty(f.Name, out JsonElement jv)) continue; // the last of repeated names
                object val = ConvertValue(jv, f.FieldType, f.GetValue(target), level + 1, out bool ok);
                if (ok) f.SetValue(target, val);
            }
            return target;
        }

        static object ConvertValue(JsonElement jv, Type t, object current, int level, out bool ok)
        {
            ok = true;
            JsonValueKind kind = jv.ValueKind;
            bool isNumber = kind == JsonValueKind.Number, isBool = kind == JsonValueKind.True || kind == JsonValueKind.False;
            try
            {
                if (t == typeof(string)) { if (kind == JsonValueKind.String) return jv.GetString(); if (kind == JsonValueKind.Null) return ""; ok = false; return null; }
                if (t == typeof(bool)) { if (isBool) return kind == JsonValueKind.True; if (isNumber) return ReadNumber(jv) != 0; ok = false; return null; }
                if (t.IsEnum)
                {
                    if (isNumber) return Enum.ToObject(t, (long)ReadNumber(jv));
                    if (kind == JsonValueKind.String) return Enum.Parse(t, jv.GetString(), true);
                    ok = false; return null;
                }
                if (t.IsPrimitive || t == typeof(decimal))
                {
                    if (isNumber)
                    {
                        double n = ReadNumber(jv);
                        if (t == typeof(float)) return (float)n;
                        if (t == typeof(double)) return n;
                        if (t == typeof(long)) return long.TryParse(jv.GetRawText(), NumberStyles.Integer, CultureInfo.InvariantCulture, out long l) ? l : (long)n;
                        if (t == typeof(ulong)) return ulong.TryParse(jv.GetRawText(), NumberStyles.Integer, CultureInfo.InvariantCulture, out ulong ul) ? ul : (ulong)n;
                        if (t == typeof(char)) return (char)(int)n;
                        return System.Convert.ChangeType(Math.Truncate(n), t, CultureInfo.InvariantCulture);
                    }
                    if (isBool) return System.Convert.ChangeType(kind == JsonValueKind.True ? 1 : 0, t, CultureInfo.InvariantCulture);
                    if (kind == JsonValueKind.String && (t == typeof(float) || t == typeof(double)))
                    {
                        string ns = jv.GetString();
                        double dv = ns == "NaN" ? double.NaN : ns == "Infinity" ? double.PositiveInfinity : ns == "-Infinity" ? double.NegativeInfinity : double.Parse(ns, CultureInfo.InvariantCulture);
                        return t == typeof(float) ? (object)(float)dv : dv;
                    }
                    ok = false; return null;
                }
                if (typeof(Object).IsAssignableFrom(t)) { ok = false; return null; }
                Type e = ElementType(t);
                if (e != null)
                {
                    if (kind != JsonValueKind.Array) { ok = false; return null; }
                    var items = new List<object>();
                    foreach (JsonElement item in jv.EnumerateArray()) { bool iok; object iv = ConvertValue(item, e, null, level, out iok); items.Add(iok ? iv : (e.IsValueType ? Activator.CreateInstance(e) : e == typeof(string) ? "" : null)); }
                    if (t.IsArray) { Array a = Array.CreateInstance(e, items.Count); for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i); return a; }
                    var list = (IList)Activator.CreateInstance(t);
                    foreach (object iv in items) list.Add(iv);
                    return list;
                }
                if (kind != JsonValueKind.Object) { ok = false; return null; }
                return ReadObject(jv, current ?? New(t), t, level);
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is InvalidCastException || ex is ArgumentException
                || ex is InvalidOperationException) // a string with a lone surrogate
            {
                ok = false; return null;
            }
        }
    }
}
