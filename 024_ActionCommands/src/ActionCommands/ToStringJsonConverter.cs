/*
 * Writes any value as its ToString text, while reading and CanConvert come from
 * EntityJsonConverter.
 */
namespace ActionCommands
{

    public class ToStringJsonConverter : EntityJsonConverter
    {
        public ToStringJsonConverter()
        {
        }
        public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
        {
            serializer.Serialize(writer, value.ToString());
        }
    }
}
