namespace Prinelix.Serialization.Json
{
	/// <summary>
	/// The JSerializer calls written as extensions: <c>value.Serialize()</c>,
	/// <c>data.Deserialize&lt;T&gt;()</c> and <c>data.DeserializeInto(instance)</c>.
	/// </summary>
	public static class JSerializerExtensions
	{
		public static JObject Serialize(this object value)
		{
			return JSerializer.Serialize(value);
		}

		public static T Deserialize<T>(this JObject data)
		{
			return JSerializer.Deserialize<T>(data);
		}

		public static void DeserializeInto(this JObject data, object instance)
		{
			JSerializer.DeserializeInto(data, instance);
		}
	}
}
