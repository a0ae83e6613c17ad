// Stand-in for LitJson (NuGet serves none): JsonMapper.ToJson hands on to System.Text.Json.
namespace LitJson
{
    public static class JsonMapper
    {
        public static string ToJson(object obj)
        {
            return System.Text.Json.JsonSerializer.Serialize(obj);
        }
    }
}
