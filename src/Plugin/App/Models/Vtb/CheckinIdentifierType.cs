/*
 * Newtonsoft serializes these as the strings card and phone, because StringEnumConverter uses the
 * EnumMember values.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Plugin.App.Models.Vtb
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum CheckinIdentifierType
    {
        [EnumMember(Value = "card")]
        Card,
        [EnumMember(Value = "phone")]
        Phone
    }
}
