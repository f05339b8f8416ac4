// Stand-in for the SimpleJSON library (namespace SimpleJSON), which no registry serves: built on System.Text.Json.
// A missing key or index gives an empty node (Count 0, ToString() "", string null); a text that is not JSON gives null.
using System;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			try
			{
				return new JSONNode(JsonDocument.Parse(aJSON).RootElement);
			}
			catch (Exception e) when (e is JsonException || e is ArgumentException)
			{
				return null;
			}
		}
	}

	public class JSONNode
	{
		readonly JsonElement? element;

		internal JSONNode(JsonElement? element)
		{
			this.element = element;
		}

		JsonElement[] Items()
		{
			if (element?.ValueKind == JsonValueKind.Array)
				return element.Value.EnumerateArray().ToArray();
			if (element?.ValueKind == JsonValueKind.Object)
				return element.Value.EnumerateObject().Select(p => p.Value).ToArray();
			return new JsonElement[0];
		}

		public JSONNode this[string aKey] => element?.ValueKind == JsonValueKind.Object && element.Value.TryGetProperty(aKey, out var v) ? new JSONNode(v) : new JSONNode(null);

		// The i-th element of an array, or the i-th value of an object.
		public JSONNode this[int aIndex] => aIndex >= 0 && aIndex < Count ? new JSONNode(Items()[aIndex]) : new JSONNode(null);

		public int Count => Items().Length;

		// The node's JSON: strings in quotes.
		public override string ToString() => element?.GetRawText() ?? "";

		public static explicit operator string(JSONNode d)
		{
			if (d.element == null)
				return null;
			return d.element.Value.ValueKind == JsonValueKind.String ? d.element.Value.GetString() : d.element.Value.GetRawText();
		}
	}
}
