// Stand-in for the JsonFx library (JsonFx.Json.JsonReader/JsonWriter), handing on to System.Text.Json:
// public fields included, numbers may come as strings, enums as numbers.
using System.Text.Json;
using System.Text.Json.Serialization;

namespace JsonFx.Json {
	public static class JsonReader {
		internal static readonly JsonSerializerOptions options = new JsonSerializerOptions {
			IncludeFields = true,
			NumberHandling = JsonNumberHandling.AllowReadingFromString,
		};

		// Empty text reads as nothing.
		public static T Deserialize<T>(string value) {
			if(string.IsNullOrWhiteSpace(value)) return default(T);
			return JsonSerializer.Deserialize<T>(value, options);
		}
	}

	public static class JsonWriter {
		public static string Serialize(object data) {
			return JsonSerializer.Serialize(data, data == null ? typeof(object) : data.GetType(), JsonReader.options);
		}
	}
}
