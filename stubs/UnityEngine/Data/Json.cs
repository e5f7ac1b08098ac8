// Stand-in for UnityEngine.JsonUtility (Unity engine), over System.Text.Json; the field rules are shared with Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) =>
            obj == null ? "" : Ser.Write(obj, obj.GetType(), 0, true).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint, IndentSize = 4, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            return Ser.Read(JsonNode.Parse(json), type, null, null);
        }
    }

    // Shared serializer: Unity's field rules. ctx (a Resources load) resolves UnityEngine.Object references from strings.
    internal static class Ser
    {
        internal interface IRefs { Object Resolve(string s, Type t); }
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Type[] s_Prims = { typeof(int), typeof(long), typeof(float), typeof(double), typeof(bool), typeof(string) };
        static readonly HashSet<Type> s_Bases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(object), typeof(ValueType) };

        static bool IsPrim(Type t) => t.IsPrimitive || t == typeof(string) || t == typeof(decimal) || t.IsEnum;
        static Type ElemType(Type t) => t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        static MethodInfo ToPrim(Type t) => IsPrim(t) ? null : t.GetMethods(BindingFlags.Public | BindingFlags.Static)
            .Where(m => m.Name == "op_Implicit" && m.GetParameters()[0].ParameterType == t && s_Prims.Contains(m.ReturnType)).OrderBy(m => Array.IndexOf(s_Prims, m.ReturnType)).FirstOrDefault();
        static MethodInfo FromPrim(Type t, Type p) => t.GetMethods(BindingFlags.Public | BindingFlags.Static)
            .FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == t && m.GetParameters()[0].ParameterType == p);

        internal static bool Serializable(Type t)
        {
            if (IsPrim(t) || typeof(Object).IsAssignableFrom(t) || ToPrim(t) != null) return true;
            var e = ElemType(t);
            if (e != null) return ElemType(e) == null && Serializable(e);
            if (t.IsInterface || t.IsAbstract || t.IsPointer || t.ContainsGenericParameters || typeof(Delegate).IsAssignableFrom(t) || typeof(IDictionary).IsAssignableFrom(t)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Namespace?.StartsWith("System") != true;
        }

        internal static FieldInfo[] Fields(Type t)
        {
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(t, out var r)) return r;
                var chain = new List<Type>();
                for (var b = t; b != null && !s_Bases.Contains(b); b = b.BaseType) chain.Insert(0, b);
                r = chain.SelectMany(c => c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    .Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType)).ToArray();
                return s_Fields[t] = r;
            }
        }

        internal static JsonNode Write(object v, Type t, int depth, bool root = false)
        {
            if (t == typeof(string)) return JsonValue.Create((string)v ?? "");
            if (t.IsEnum) return JsonValue.Create(Convert.ToInt64(v));
            if (t == typeof(bool)) return JsonValue.Create((bool)v);
            if (t == typeof(char)) return JsonValue.Create(v.ToString());
            if (t == typeof(float)) return JsonValue.Create((float)v);
            if (t.IsPrimitive || t == typeof(decimal)) return JsonNode.Parse(Convert.ToString(v, CultureInfo.InvariantCulture));
            // A non-root UnityEngine.Object field is written as its Resources path string, or null
            // when it is missing or destroyed. Unity's JsonUtility writes such a reference as an
            // object holding an instance ID.
            if (!root && typeof(Object).IsAssignableFrom(t)) return v is Object o && o ? JsonValue.Create(Resources.PathOf(o)) : null;
            var e = ElemType(t);
            if (e != null)
            {
                var a = new JsonArray();
                if (v != null && depth < 10) foreach (var x in (IEnumerable)v) a.Add(Write(x, e, depth + 1));
                return a;
            }
            // A type with a public implicit conversion to int, long, float, double, bool or string
            // is written as that primitive. The earliest of these in s_Prims wins. Unity's
            // serializer does not use conversion operators.
            var conv = ToPrim(t);
            if (conv != null) return Write(v == null ? null : conv.Invoke(null, new[] { v }), conv.ReturnType, depth);
            var obj = new JsonObject();
            if (v == null) { if (depth >= 10 || t.GetConstructor(Type.EmptyTypes) == null) return obj; v = Activator.CreateInstance(t); }
            foreach (var f in Fields(v.GetType())) obj[f.Name] = Write(f.GetValue(v), f.FieldType, depth + 1);
            return obj;
        }

        internal static object Read(JsonNode n, Type t, object cur, IRefs ctx)
        {
            if (n == null) return typeof(Object).IsAssignableFrom(t) || !t.IsValueType && t != typeof(string) ? null : cur;
            if (IsPrim(t) || t == typeof(char))
            {
                var kind = n.GetValueKind();
                string s = kind == JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString();
                if (t == typeof(string)) return s;
                if (t == typeof(bool)) return kind == JsonValueKind.True || kind == JsonValueKind.String && bool.TryParse(s, out var b) && b || kind == JsonValueKind.Number && s != "0";
                if (t == typeof(char)) return s.Length > 0 ? s[0] : '\0';
                if (t.IsEnum) return kind == JsonValueKind.String && !char.IsDigit(s[0]) && s[0] != '-' ? Enum.Parse(t, s, true) : Enum.ToObject(t, long.Parse(s, CultureInfo.InvariantCulture));
                if (t == typeof(float) || t == typeof(double)) return Convert.ChangeType(double.Parse(s, CultureInfo.InvariantCulture), t);
                return Convert.ChangeType(decimal.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
            }
            // A string value is resolved as a Resources path through ctx, or Resources.Load when
            // ctx is null; any other JSON value gives null. Unity resolves object references from
            // an instance ID instead.
            if (typeof(Object).IsAssignableFrom(t)) return n is JsonValue && n.GetValueKind() == JsonValueKind.String ? (ctx != null ? ctx.Resolve(n.GetValue<string>(), t) : Resources.Load(n.GetValue<string>(), t)) : null;
            var e = ElemType(t);
            if (e != null)
            {
                var items = (n as JsonArray ?? new JsonArray()).Select(x => Read(x, e, e.IsValueType ? Activator.CreateInstance(e) : null, ctx)).ToList();
                if (t.IsArray) { var arr = Array.CreateInstance(e, items.Count); for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i); return arr; }
                var list = (IList)Activator.CreateInstance(t); foreach (var x in items) list.Add(x); return list;
            }
            if (n is JsonValue)
            {
                var conv = ToPrim(t);
                var from = conv == null ? null : FromPrim(t, conv.ReturnType);
                return from == null ? cur : from.Invoke(null, new[] { Read(n, conv.ReturnType, null, ctx) });
            }
            if (!(n is JsonObject o)) return cur;
            cur ??= Activator.CreateInstance(t, true);
            Fill(o, cur, ctx);
            return cur;
        }

        internal static void Fill(JsonObject o, object target, IRefs ctx)
        {
            if (o == null) return;
            var fields = Fields(target.GetType());
            foreach (var kv in o)
            {
                if (kv.Key == "$type") continue;
                var f = fields.FirstOrDefault(x => x.Name == kv.Key);
                if (f != null) { f.SetValue(target, Read(kv.Value, f.FieldType, f.GetValue(target), ctx)); continue; }
                if (ctx == null) continue;
                var p = target.GetType().GetProperty(kv.Key, BindingFlags.Instance | BindingFlags.Public);
                if (p != null && p.CanWrite) p.SetValue(target, Read(kv.Value, p.PropertyType, p.CanRead && p.PropertyType.IsValueType ? p.GetValue(target) : null, ctx));
            }
        }
    }
}
