/*
 * Stand-in for the engine's JsonUtility: public fields only, as Unity writes them; references to
 * engine objects and delegates are left out.
 */
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        /// <summary>
        /// Enums are written and read by name through the string converter, where Unity's
        /// JsonUtility writes their integer values.
        /// </summary>
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { PublicFieldsOnly } },
            Converters = { new JsonStringEnumConverter() },
        };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }

        /// <summary>Sets the fields that the text names and keeps the others.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                foreach (JsonProperty property in document.RootElement.EnumerateObject())
                {
                    FieldInfo field = objectToOverwrite.GetType().GetField(property.Name);
                    if (field != null && Serialized(field.FieldType))
                        field.SetValue(objectToOverwrite, property.Value.Deserialize(field.FieldType, options));
                }
            }
        }

        private static bool Serialized(Type type)
        {
            Type element = type.IsArray ? type.GetElementType() : type;
            return !typeof(Object).IsAssignableFrom(element) && !typeof(Delegate).IsAssignableFrom(element);
        }

        private static void PublicFieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
                return;
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                JsonPropertyInfo property = info.Properties[i];
                if (!(property.AttributeProvider is FieldInfo) || !Serialized(property.PropertyType))
                    info.Properties.RemoveAt(i);
            }
        }
    }
}
