// JSON library stand-in: the members of the JSON node that the scripts use, handing on to
// System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		private JsonElement element;

		private JSONNode(JsonElement element)
		{
			this.element = element;
		}

		public static JSONNode Parse(string text)
		{
			return new JSONNode(JsonDocument.Parse(text).RootElement);
		}

		public JSONNode this[int index] { get { return new JSONNode(element[index]); } }
		public JSONNode this[string key] { get { return new JSONNode(element.GetProperty(key)); } }
		public int Count { get { return element.GetArrayLength(); } }
		public int AsInt { get { return element.GetInt32(); } }

		public static implicit operator string(JSONNode node)
		{
			return node.element.GetString();
		}
	}
}
