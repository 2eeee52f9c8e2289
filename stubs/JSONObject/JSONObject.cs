// Stand-in for the JSONObject reader: a parsed JSON value, read the way RankingController reads server replies.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject {
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	public List<string> keys = new List<string>();
	public List<JSONObject> list = new List<JSONObject>();	// values, in the order of keys for an object
	public string str;
	public double n;
	public bool b;

	// Text that is empty or not JSON gives a NULL object; dates stay strings.
	public JSONObject(string text) {
		JToken token = null;
		try {
			if (!string.IsNullOrEmpty(text)) token = JToken.Load(new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None });
		} catch (JsonException) {
		}
		if (token != null) Read(token);
	}

	JSONObject(JToken token) {
		Read(token);
	}

	void Read(JToken token) {
		switch (token.Type) {
		case JTokenType.Object:
			type = Type.OBJECT;
			foreach (JProperty p in ((JObject)token).Properties()) {
				keys.Add(p.Name);
				list.Add(new JSONObject(p.Value));
			}
			break;
		case JTokenType.Array:
			type = Type.ARRAY;
			foreach (JToken t in (JArray)token) list.Add(new JSONObject(t));
			break;
		case JTokenType.String:
			type = Type.STRING;
			str = (string)token;
			break;
		case JTokenType.Integer:
		case JTokenType.Float:
			type = Type.NUMBER;
			n = (double)token;
			break;
		case JTokenType.Boolean:
			type = Type.BOOL;
			b = (bool)token;
			break;
		}
	}

	// The value under that key of an object, or null when absent.
	public JSONObject GetField(string name) {
		int i = keys.IndexOf(name);
		return i < 0 ? null : list[i];
	}
}
