using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

/// <summary>
/// Builds an object from a parsed JSON tree (dictionaries, lists and plain values) by matching keys
/// to public fields. Absent keys leave a field as it is, and a field whose value cannot be built is
/// skipped.
/// </summary>
public static class Deserializer
{
    private static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
    {
        ContractResolver = new FieldsResolver(),
        Error = (sender, args) => args.ErrorContext.Handled = true
    });

    public static T Deserialize<T>(object tree)
    {
        return JToken.FromObject(tree).ToObject<T>(serializer);
    }

    /// <summary>
    /// Public fields only, inherited ones too; properties are left alone.
    /// </summary>
    private class FieldsResolver : DefaultContractResolver
    {
        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            return base.GetSerializableMembers(objectType).Where(member => member is FieldInfo).ToList();
        }
    }
}
