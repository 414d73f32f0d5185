// Replacement for LitJson, written from the game's callers: JsonMapper.ToObject<T> onto public fields, handed on to System.Text.Json.
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace LitJson
{
	public static class JsonMapper
	{
		static readonly JsonSerializerOptions opts = new JsonSerializerOptions
		{
			IncludeFields = true,
			PropertyNameCaseInsensitive = true,
			AllowTrailingCommas = true,
			ReadCommentHandling = JsonCommentHandling.Skip,
			NumberHandling = JsonNumberHandling.AllowReadingFromString,
			Converters = { new Text() }
		};

		public static T ToObject<T>(string json) => JsonSerializer.Deserialize<T>(json, opts);

		// a string field also takes a number or a boolean, as written in the data
		class Text : JsonConverter<string>
		{
			public override string Read(ref Utf8JsonReader r, Type t, JsonSerializerOptions o) =>
				r.TokenType switch
				{
					JsonTokenType.String => r.GetString(),
					JsonTokenType.Null => null,
					JsonTokenType.True or JsonTokenType.False => r.GetBoolean().ToString(),
					_ => System.Text.Encoding.UTF8.GetString(r.ValueSpan)
				};

			public override void Write(Utf8JsonWriter w, string v, JsonSerializerOptions o) => w.WriteStringValue(v);
		}
	}
}
