// Stand-in for SimpleJSON, the one-file JSON parser for Unity: the members the game reads, with the parsing
// itself handed to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonElement element;

		internal JSONNode(JsonElement element)
		{
			this.element = element;
		}

		public JSONNode this[string aKey] => new JSONNode(element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out var value) ? value : default);

		public bool AsBool => element.ValueKind == JsonValueKind.True;
	}

	public static class JSON
	{
		public static JSONNode Parse(string aJSON) => new JSONNode(JsonDocument.Parse(aJSON).RootElement);
	}
}
