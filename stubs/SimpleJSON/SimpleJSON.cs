// Replacement for the SimpleJSON library: the members that MultiLanguage calls, over System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		private readonly JsonElement? m_Element;

		internal JSONNode(JsonElement? element) { m_Element = element; }

		// A key that is not there gives a node that reads as null, and so do its own keys.
		public JSONNode this[string key]
		{
			get
			{
				JsonElement child = default;
				bool found = m_Element.HasValue && m_Element.Value.ValueKind == JsonValueKind.Object && m_Element.Value.TryGetProperty(key, out child);
				return new JSONNode(found ? child : (JsonElement?)null);
			}
		}

		public static implicit operator string(JSONNode node)
		{
			return node.m_Element.HasValue && node.m_Element.Value.ValueKind == JsonValueKind.String ? node.m_Element.Value.GetString() : null;
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json))
				return new JSONNode(document.RootElement.Clone());
		}
	}
}
