// Replacement for JSONObject (small working JSON): parses, reads, edits and prints the game's PlayerPrefs data and server answers; keys keep their order.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public class JSONObject {
	enum Kind { Null, String, Number, Bool, Object, Array }

	Kind kind;
	string str;	// the text of a string, number or bool
	List<string> keys = new List<string>();
	public List<JSONObject> list = new List<JSONObject>();

	JSONObject(Kind kind, string str) {
		this.kind = kind;
		this.str = str;
	}

	// Empty or broken text gives an empty value whose indexers return null.
	public JSONObject(string text, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false) {
		if (string.IsNullOrEmpty(text)) return;
		try {
			int p = 0;
			JSONObject v = Parse(text, ref p);
			Skip(text, ref p);
			if (p < text.Length) return;
			kind = v.kind;
			str = v.str;
			keys = v.keys;
			list = v.list;
		} catch (System.Exception) {
		}
	}

	public JSONObject this[string name] {
		get {
			int i = keys.IndexOf(name);
			return i < 0 ? null : list[i];
		}
	}

	public JSONObject this[int index] {
		get { return index >= 0 && index < list.Count ? list[index] : null; }
	}

	public bool HasField(string name) {
		return keys.Contains(name);
	}

	// A value that is not an object (a string, an empty value) becomes an empty object first.
	public void AddField(string name, string val) {
		if (kind != Kind.Object) {
			kind = Kind.Object;
			str = null;
			keys.Clear();
			list.Clear();
		}
		keys.Add(name);
		list.Add(new JSONObject(Kind.String, val));
	}

	public void SetField(string name, string val) {
		int i = keys.IndexOf(name);
		if (i < 0) AddField(name, val);
		else list[i] = new JSONObject(Kind.String, val);
	}

	public string Print(bool pretty = true) {
		StringBuilder sb = new StringBuilder();
		Write(sb, pretty, 0);
		return sb.ToString();
	}

	// A string value prints quoted with its quotes and backslashes escaped, its line breaks kept as they are (text the game shows);
	// an empty value prints nothing; anything else prints as compact JSON.
	public override string ToString() {
		if (kind == Kind.String) return "\"" + str.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
		return kind == Kind.Null ? "" : Print(false);
	}

	void Write(StringBuilder sb, bool pretty, int depth) {
		switch (kind) {
			case Kind.Null: sb.Append("null"); break;
			case Kind.String: Quote(sb, str); break;
			case Kind.Number:
			case Kind.Bool: sb.Append(str); break;
			default:
				bool obj = kind == Kind.Object;
				sb.Append(obj ? '{' : '[');
				for (int i = 0; i < list.Count; i++) {
					if (i > 0) sb.Append(',');
					if (pretty) sb.Append('\n').Append('\t', depth + 1);
					if (obj) {
						Quote(sb, keys[i]);
						sb.Append(pretty ? ": " : ":");
					}
					list[i].Write(sb, pretty, depth + 1);
				}
				if (pretty && list.Count > 0) sb.Append('\n').Append('\t', depth);
				sb.Append(obj ? '}' : ']');
				break;
		}
	}

	// Non-ASCII text is kept as it is.
	static void Quote(StringBuilder sb, string s) {
		sb.Append('"');
		foreach (char c in s) {
			switch (c) {
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				default:
					if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
					else sb.Append(c);
					break;
			}
		}
		sb.Append('"');
	}

	static void Skip(string s, ref int p) {
		while (p < s.Length && (char.IsWhiteSpace(s[p]) || s[p] == '\uFEFF')) p++;
	}

	static void Expect(string s, ref int p, char c) {
		Skip(s, ref p);
		if (s[p] != c) throw new System.FormatException("expected " + c + " at " + p);
		p++;
	}

	static JSONObject Parse(string s, ref int p) {
		Skip(s, ref p);
		char c = s[p];
		if (c == '"') return new JSONObject(Kind.String, ReadString(s, ref p));
		if (c == '{' || c == '[') {
			JSONObject o = new JSONObject(c == '{' ? Kind.Object : Kind.Array, null);
			char end = c == '{' ? '}' : ']';
			p++;
			Skip(s, ref p);
			if (s[p] == end) {
				p++;
				return o;
			}
			while (true) {
				if (o.kind == Kind.Object) {
					Skip(s, ref p);
					if (s[p] != '"') throw new System.FormatException("expected a key at " + p);
					o.keys.Add(ReadString(s, ref p));
					Expect(s, ref p, ':');
				}
				o.list.Add(Parse(s, ref p));
				Skip(s, ref p);
				if (s[p] != ',') break;
				p++;
			}
			Expect(s, ref p, end);
			return o;
		}
		int start = p;
		while (p < s.Length && (char.IsLetterOrDigit(s[p]) || s[p] == '-' || s[p] == '+' || s[p] == '.')) p++;
		string word = s.Substring(start, p - start);
		if (word == "true" || word == "false") return new JSONObject(Kind.Bool, word);
		if (word == "null") return new JSONObject(Kind.Null, null);
		double d;
		if (word.Length > 0 && (char.IsDigit(word[0]) || word[0] == '-') && double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return new JSONObject(Kind.Number, word);
		throw new System.FormatException("unexpected text at " + start);
	}

	// Line breaks written raw inside a string (MainMenu turns "\n" into them before parsing) are accepted.
	static string ReadString(string s, ref int p) {
		StringBuilder sb = new StringBuilder();
		p++;
		while (s[p] != '"') {
			char c = s[p++];
			if (c == '\\') {
				c = s[p++];
				switch (c) {
					case 'n': c = '\n'; break;
					case 'r': c = '\r'; break;
					case 't': c = '\t'; break;
					case 'b': c = '\b'; break;
					case 'f': c = '\f'; break;
					case 'u':
						c = (char)int.Parse(s.Substring(p, 4), NumberStyles.HexNumber);
						p += 4;
						break;
				}
			}
			sb.Append(c);
		}
		p++;
		return sb.ToString();
	}
}
