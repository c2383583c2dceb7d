// Stand-in for LitJson (not served by NuGet): JsonMapper.ToObject hands on to System.Text.Json.
namespace LitJson
{
	public static class JsonMapper
	{
		static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
		public static T ToObject<T>(string json) { return System.Text.Json.JsonSerializer.Deserialize<T>(json, options); }
	}
}
