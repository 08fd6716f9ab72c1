// Stand-in for the JSONObject plug-in (global class JSONObject): a JSON tree that parses JSON text
// and prints it back. Objects keep their fields in order (keys + list); numbers are doubles.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public class JSONObject
{
	public enum Type
	{
		NULL,
		STRING,
		NUMBER,
		OBJECT,
		ARRAY,
		BOOL,
		BAKED
	}

	public delegate void FieldNotFound(string name);

	Type type = Type.NULL;
	/// <summary>The elements of an array, or the values of an object (in step with keys).</summary>
	public List<JSONObject> list;
	List<string> keys;
	/// <summary>The text of a string (or the raw text of a BAKED value).</summary>
	public string str;
	public double n;
	public bool b;

	public static JSONObject obj
	{
		get { return new JSONObject(Type.OBJECT); }
	}

	public static JSONObject arr
	{
		get { return new JSONObject(Type.ARRAY); }
	}

	public JSONObject()
	{
	}

	public JSONObject(Type t)
	{
		type = t;
		if (t == Type.ARRAY || t == Type.OBJECT)
			list = new List<JSONObject>();
		if (t == Type.OBJECT)
			keys = new List<string>();
	}

	/// <summary>Parses JSON text. maxDepth -2 (or any negative) means no limit; containers nested deeper
	/// are kept as raw text (BAKED) when storeExcessLevels, else left null. strict: the text must be an
	/// object or an array. Text that is no JSON logs a warning and gives a NULL object.</summary>
	public JSONObject(string str, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
	{
		if (str == null)
			return;
		Parser p = new Parser(str, maxDepth, storeExcessLevels);
		try
		{
			p.SkipSpace();
			if (strict && (p.pos >= str.Length || (str[p.pos] != '{' && str[p.pos] != '[')))
				throw new FormatException("the first character must be [ or {");
			JSONObject root = p.ParseValue(0);
			p.SkipSpace();
			if (p.pos < str.Length)
				throw new FormatException("unexpected text after the value");
			type = root.type;
			list = root.list;
			keys = root.keys;
			this.str = root.str;
			n = root.n;
			b = root.b;
		}
		catch (FormatException e)
		{
			UnityEngine.Debug.LogWarning("JSONObject: improper JSON at " + p.pos + " (" + e.Message + "): " + str);
		}
	}

	public static JSONObject Create(string val, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
	{
		return new JSONObject(val, maxDepth, storeExcessLevels, strict);
	}

	static JSONObject StringValue(string s)
	{
		if (s == null)
			return new JSONObject();
		return new JSONObject { type = Type.STRING, str = s };
	}

	static JSONObject NumberValue(double d)
	{
		return new JSONObject { type = Type.NUMBER, n = d };
	}

	static JSONObject BoolValue(bool v)
	{
		return new JSONObject { type = Type.BOOL, b = v };
	}

	public int Count
	{
		get { return list == null ? -1 : list.Count; }
	}

	public JSONObject this[int index]
	{
		get { return list != null && index >= 0 && index < list.Count ? list[index] : null; }
	}

	public JSONObject this[string name]
	{
		get { return GetField(name); }
	}

	// ---- arrays ----

	public void Add(JSONObject value)
	{
		if (type != Type.ARRAY)
		{
			type = Type.ARRAY;
			// Turning a non-array into an array starts a new, empty list in this stub, dropping an
			// object's values; the JSONObject plug-in keeps the existing list.
			list = new List<JSONObject>();
			keys = null;
		}
		// A null value is stored as a NULL element in this stub, whereas the plug-in ignores a
		// null argument and adds nothing.
		list.Add(value ?? new JSONObject());
	}

	public void Add(string value)
	{
		Add(StringValue(value));
	}

	public void Add(int value)
	{
		Add(NumberValue(value));
	}

	// ---- objects ----

	/// <summary>Appends a field; a NULL or ARRAY value becomes an object first (array elements
	/// are keyed by their index).</summary>
	public void AddField(string name, JSONObject value)
	{
		if (type != Type.OBJECT)
		{
			keys = new List<string>();
			if (type == Type.ARRAY)
			{
				for (int i = 0; i < list.Count; i++)
					keys.Add(i.ToString(CultureInfo.InvariantCulture));
			}
			else
			{
				list = new List<JSONObject>();
			}
			type = Type.OBJECT;
		}
		keys.Add(name);
		// A null value becomes a NULL field in this stub; the plug-in adds no field at all for a
		// null value.
		list.Add(value ?? new JSONObject());
	}

	public void AddField(string name, string value)
	{
		AddField(name, StringValue(value));
	}

	public void AddField(string name, int value)
	{
		AddField(name, NumberValue(value));
	}

	public void AddField(string name, bool value)
	{
		AddField(name, BoolValue(value));
	}

	/// <summary>Replaces the value of an existing field in place, or adds the field.</summary>
	public void SetField(string name, JSONObject value)
	{
		// An existing field keeps its place in this stub; the plug-in removes it and appends it
		// again, so it moves to the end of the field order.
		int i = IndexOf(name);
		if (i < 0)
			AddField(name, value);
		else
			list[i] = value ?? new JSONObject();
	}

	public void SetField(string name, string value)
	{
		SetField(name, StringValue(value));
	}

	public void SetField(string name, int value)
	{
		SetField(name, NumberValue(value));
	}

	int IndexOf(string name)
	{
		return type == Type.OBJECT ? keys.IndexOf(name) : -1;
	}

	public bool HasField(string name)
	{
		return IndexOf(name) >= 0;
	}

	/// <summary>The value of the field, or null when this is no object or has no such field.</summary>
	public JSONObject GetField(string name)
	{
		int i = IndexOf(name);
		return i < 0 ? null : list[i];
	}

	/// <summary>Reads an int field into field; when it is missing, field stays as it is, fail is
	/// told the name, and the answer is false.</summary>
	public bool GetField(ref int field, string name, FieldNotFound fail = null)
	{
		int i = IndexOf(name);
		if (i >= 0)
		{
			field = (int)list[i].n;
			return true;
		}
		if (fail != null)
			fail(name);
		return false;
	}

	public JSONObject Copy()
	{
		JSONObject c = new JSONObject { type = type, str = str, n = n, b = b };
		if (list != null)
		{
			c.list = new List<JSONObject>(list.Count);
			foreach (JSONObject v in list)
				c.list.Add(v.Copy());
		}
		if (keys != null)
			c.keys = new List<string>(keys);
		return c;
	}

	// ---- printing ----

	public override string ToString()
	{
		return ToString(false);
	}

	public string ToString(bool pretty)
	{
		StringBuilder sb = new StringBuilder();
		Print(sb, pretty, 0);
		return sb.ToString();
	}

	void Print(StringBuilder sb, bool pretty, int depth)
	{
		switch (type)
		{
			case Type.STRING:
				Quote(sb, str);
				break;
			case Type.NUMBER:
				sb.Append(n.ToString("R", CultureInfo.InvariantCulture));
				break;
			case Type.BOOL:
				sb.Append(b ? "true" : "false");
				break;
			case Type.BAKED:
				sb.Append(str);
				break;
			case Type.OBJECT:
			case Type.ARRAY:
				bool isObject = type == Type.OBJECT;
				sb.Append(isObject ? '{' : '[');
				for (int i = 0; i < list.Count; i++)
				{
					if (i > 0)
						sb.Append(',');
					if (pretty)
						NewLine(sb, depth + 1);
					if (isObject)
					{
						Quote(sb, keys[i]);
						sb.Append(pretty ? ": " : ":");
					}
					list[i].Print(sb, pretty, depth + 1);
				}
				if (pretty && list.Count > 0)
					NewLine(sb, depth);
				sb.Append(isObject ? '}' : ']');
				break;
			default:
				sb.Append("null");
				break;
		}
	}

	static void NewLine(StringBuilder sb, int depth)
	{
		sb.Append('\n').Append('\t', depth);
	}

	static void Quote(StringBuilder sb, string s)
	{
		sb.Append('"');
		foreach (char c in s)
		{
			switch (c)
			{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				default:
					if (c < ' ')
						sb.Append("\\u").Append(((int)c).ToString("x4"));
					else
						sb.Append(c);
					break;
			}
		}
		sb.Append('"');
	}

	// ---- parsing ----

	class Parser
	{
		readonly string s;
		readonly int maxDepth;
		readonly bool storeExcessLevels;
		public int pos;

		public Parser(string s, int maxDepth, bool storeExcessLevels)
		{
			this.s = s;
			this.maxDepth = maxDepth;
			this.storeExcessLevels = storeExcessLevels;
		}

		public void SkipSpace()
		{
			while (pos < s.Length && char.IsWhiteSpace(s[pos]))
				pos++;
		}

		char Peek()
		{
			SkipSpace();
			if (pos >= s.Length)
				throw new FormatException("unexpected end");
			return s[pos];
		}

		void Expect(char c)
		{
			if (Peek() != c)
				throw new FormatException("'" + c + "' expected");
			pos++;
		}

		bool Word(string w)
		{
			if (string.CompareOrdinal(s, pos, w, 0, w.Length) != 0)
				return false;
			pos += w.Length;
			return true;
		}

		public JSONObject ParseValue(int depth)
		{
			char c = Peek();
			if ((c == '{' || c == '[') && maxDepth >= 0 && depth > maxDepth)
			{
				int start = pos;
				ParseContainer(c, depth);
				return storeExcessLevels ? new JSONObject { type = Type.BAKED, str = s.Substring(start, pos - start) } : new JSONObject();
			}
			if (c == '{' || c == '[')
				return ParseContainer(c, depth);
			if (c == '"')
				return StringValue(ParseString());
			if (Word("true"))
				return BoolValue(true);
			if (Word("false"))
				return BoolValue(false);
			if (Word("null"))
				return new JSONObject();
			return NumberValue(ParseNumber());
		}

		JSONObject ParseContainer(char open, int depth)
		{
			bool isObject = open == '{';
			JSONObject result = new JSONObject(isObject ? Type.OBJECT : Type.ARRAY);
			pos++;
			char close = isObject ? '}' : ']';
			if (Peek() == close)
			{
				pos++;
				return result;
			}
			while (true)
			{
				string key = null;
				if (isObject)
				{
					if (Peek() != '"')
						throw new FormatException("field name expected");
					key = ParseString();
					Expect(':');
				}
				JSONObject value = ParseValue(depth + 1);
				if (isObject)
					result.AddField(key, value);
				else
					result.Add(value);
				char c = Peek();
				pos++;
				if (c == close)
					return result;
				if (c != ',')
					throw new FormatException("',' or '" + close + "' expected");
			}
		}

		string ParseString()
		{
			pos++;
			StringBuilder sb = new StringBuilder();
			while (true)
			{
				if (pos >= s.Length)
					throw new FormatException("unterminated string");
				char c = s[pos++];
				if (c == '"')
					return sb.ToString();
				if (c != '\\')
				{
					sb.Append(c);
					continue;
				}
				if (pos >= s.Length)
					throw new FormatException("unterminated string");
				char e = s[pos++];
				switch (e)
				{
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'u':
						if (pos + 4 > s.Length || !int.TryParse(s.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int code))
							throw new FormatException("bad \\u escape");
						sb.Append((char)code);
						pos += 4;
						break;
					default: sb.Append(e); break;
				}
			}
		}

		double ParseNumber()
		{
			if (Word("NaN"))
				return double.NaN;
			if (Word("Infinity"))
				return double.PositiveInfinity;
			if (Word("-Infinity"))
				return double.NegativeInfinity;
			int start = pos;
			while (pos < s.Length && "+-0123456789.eE".IndexOf(s[pos]) >= 0)
				pos++;
			if (!double.TryParse(s.Substring(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
			{
				pos = start;
				throw new FormatException("value expected");
			}
			return d;
		}
	}
}
