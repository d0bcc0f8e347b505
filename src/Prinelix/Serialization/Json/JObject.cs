/*
 * Holds a JSON value as a tree and converts it to and from text. The text constructor runs the
 * nested Parser, which builds the tree by recursive descent, and then takes over the parsed root's
 * state. Trees are also built in code: AddField and Add turn a fresh null value into an object or
 * an array on first use. ToString walks the tree recursively, and GetValue hands typed reading to
 * JSerializer. Numbers remember whether they were integers, so integers are written back without a
 * fraction or exponent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Prinelix.Serialization.Json
{
	/// <summary>
	/// A JSON value: null, bool, number, string, array or object. Objects keep their fields in the
	/// order they were added, so saves are written in a fixed order.
	/// </summary>
	public class JObject
	{
		/// <summary>
		/// NUMBER covers both integers and doubles; _isInteger tells them apart.
		/// </summary>
		public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

		private Type _type = Type.NULL;
		/// <summary>
		/// For objects, _keys runs parallel to _children, so index i pairs a name with its value;
		/// arrays leave _keys null, and scalar values leave both null.
		/// </summary>
		private List<JObject> _children;
		private List<string> _keys;
		private string _string;
		private double _number;
		/// <summary>
		/// _integer only counts when _isInteger is set; _number is filled for integers too, so
		/// NumberValue works for every number.
		/// </summary>
		private long _integer;
		private bool _isInteger;
		private bool _bool;

		/// <summary>
		/// A null value that becomes an object or an array once a field or an element is added.
		/// </summary>
		public JObject()
		{
		}

		/// <summary>
		/// Parses JSON text. Empty text gives a null value; malformed text throws
		/// <see cref="JSerializerException"/>.
		/// </summary>
		public JObject(string text)
		{
			// Text of only white space also gives a null value.
			if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
			{
				return;
			}

			var parser = new Parser(text);
			var value = parser.ParseDocument();
			// The parsed root's lists are taken over by reference, not copied; the root itself is
			// dropped, so nothing else holds them.
			CopyFrom(value);
		}

		public Type type { get { return _type; } }

		/// <summary>
		/// The elements of an array, or the values of an object's fields in order.
		/// </summary>
		public List<JObject> Children { get { return _children; } }

		/// <summary>
		/// The field names of an object, in the order of <see cref="Children"/>.
		/// </summary>
		public List<string> Keys { get { return _keys; } }

		/// <summary>
		/// Null, string, number and bool values have no _children, so their Count is 0.
		/// </summary>
		public int Count { get { return _children == null ? 0 : _children.Count; } }

		/// <summary>
		/// On a value with no children this throws NullReferenceException rather than returning
		/// null.
		/// </summary>
		public JObject this[int index] { get { return _children[index]; } }

		public bool IsNull()
		{
			return _type == Type.NULL;
		}

		/// <summary>
		/// True when there is a value object at all (a field that was found), even a JSON null.
		/// </summary>
		public static implicit operator bool(JObject obj)
		{
			// A field stored as JSON null still counts as true here, so callers that need a real
			// value must also check IsNull.
			return obj != null;
		}

		public static JObject CreateString(string value)
		{
			var obj = new JObject();
			// A null string gives a JSON null, not an empty string.
			if (value != null)
			{
				obj._type = Type.STRING;
				obj._string = value;
			}
			return obj;
		}

		public static JObject CreateNumber(double value)
		{
			var obj = new JObject();
			obj._type = Type.NUMBER;
			obj._number = value;
			return obj;
		}

		public static JObject CreateInteger(long value)
		{
			var obj = new JObject();
			obj._type = Type.NUMBER;
			obj._integer = value;
			obj._number = value;
			obj._isInteger = true;
			return obj;
		}

		public static JObject CreateBool(bool value)
		{
			var obj = new JObject();
			obj._type = Type.BOOL;
			obj._bool = value;
			return obj;
		}

		public static JObject CreateArray()
		{
			var obj = new JObject();
			obj._type = Type.ARRAY;
			obj._children = new List<JObject>();
			return obj;
		}

		/// <summary>
		/// Adds a field to an object; a null value turns into an object first. A null field value is
		/// stored as JSON null.
		/// </summary>
		public void AddField(string name, JObject value)
		{
			// A value built by new JObject() becomes an object on its first AddField.
			if (_type == Type.NULL)
			{
				_type = Type.OBJECT;
				_children = new List<JObject>();
				_keys = new List<string>();
			}
			// Adding a field to an array, a scalar or a value that has already become an array
			// throws.
			if (_type != Type.OBJECT)
			{
				throw new JSerializerException("AddField on a JSON " + _type + " [" + name + "]");
			}
			// Names are not checked for duplicates; both entries are kept and written, and
			// GetField finds the first.
			_keys.Add(name);
			// A null value is stored as a JSON null object, so _children never holds null, which
			// Write relies on.
			_children.Add(value ?? new JObject());
		}

		public void AddField(string name, string value) { AddField(name, CreateString(value)); }
		public void AddField(string name, bool value) { AddField(name, CreateBool(value)); }
		public void AddField(string name, int value) { AddField(name, CreateInteger(value)); }
		public void AddField(string name, long value) { AddField(name, CreateInteger(value)); }
		/// <summary>
		/// The float is widened to double, so 0.6f is written as a number near, but not exactly,
		/// 0.6.
		/// </summary>
		public void AddField(string name, float value) { AddField(name, CreateNumber(value)); }
		public void AddField(string name, double value) { AddField(name, CreateNumber(value)); }

		/// <summary>
		/// Appends an element to an array; a null value turns into an array first.
		/// </summary>
		public void Add(JObject value)
		{
			if (_type == Type.NULL)
			{
				_type = Type.ARRAY;
				_children = new List<JObject>();
			}
			// Add on an object or a scalar throws, just as AddField does on an array.
			if (_type != Type.ARRAY)
			{
				throw new JSerializerException("Add on a JSON " + _type);
			}
			_children.Add(value ?? new JObject());
		}

		public void Add(string value) { Add(CreateString(value)); }
		public void Add(bool value) { Add(CreateBool(value)); }
		public void Add(int value) { Add(CreateInteger(value)); }
		public void Add(long value) { Add(CreateInteger(value)); }
		public void Add(float value) { Add(CreateNumber(value)); }
		public void Add(double value) { Add(CreateNumber(value)); }

		/// <summary>
		/// The value of the first field with that name, or null when there is none (or this is not
		/// an object).
		/// </summary>
		public JObject GetField(string name)
		{
			// A JSON null node also returns null here instead of throwing.
			if (_type != Type.OBJECT)
			{
				return null;
			}
			// The lookup is a linear, case-sensitive scan of the keys.
			int index = _keys.IndexOf(name);
			return index < 0 ? null : _children[index];
		}

		/// <summary>
		/// Reads this value as T (a primitive, string, enum or any type that JSerializer reads).
		/// </summary>
		public T GetValue<T>()
		{
			// JSerializer decides all conversion rules, including what happens on a type mismatch.
			return JSerializer.Deserialize<T>(this);
		}

		internal bool IsInteger { get { return _isInteger; } }
		/// <summary>
		/// For a non-integer number the cast truncates toward zero: 2.7 gives 2 and -2.7 gives -2.
		/// </summary>
		internal long IntegerValue { get { return _isInteger ? _integer : (long)_number; } }
		internal double NumberValue { get { return _number; } }
		internal string StringValue { get { return _string; } }
		internal bool BoolValue { get { return _bool; } }

		public override string ToString()
		{
			return ToString(false);
		}

		/// <summary>
		/// JSON text; compact (no white space) unless pretty, which indents with tabs and writes
		/// <c>"name": value</c>.
		/// </summary>
		public string ToString(bool pretty)
		{
			var builder = new StringBuilder();
			Write(builder, pretty, 0);
			return builder.ToString();
		}

		/// <summary>
		/// depth is the nesting level and sets the number of indent tabs in pretty output.
		/// </summary>
		private void Write(StringBuilder builder, bool pretty, int depth)
		{
			switch (_type)
			{
				case Type.NULL:
					builder.Append("null");
					break;
				case Type.BOOL:
					builder.Append(_bool ? "true" : "false");
					break;
				case Type.NUMBER:
					builder.Append(FormatNumber());
					break;
				case Type.STRING:
					WriteString(builder, _string);
					break;
				case Type.ARRAY:
				case Type.OBJECT:
					bool isObject = _type == Type.OBJECT;
					builder.Append(isObject ? '{' : '[');
					for (int i = 0; i < _children.Count; i++)
					{
						if (i > 0)
						{
							builder.Append(',');
						}
						if (pretty)
						{
							// In pretty mode each entry goes on its own line, with the comma
							// before the line break; {"a":1} at depth 0 becomes "{", a line with a
							// tab and "a": 1, then "}".
							builder.Append('\n').Append('\t', depth + 1);
						}
						if (isObject)
						{
							WriteString(builder, _keys[i]);
							builder.Append(pretty ? ": " : ":");
						}
						_children[i].Write(builder, pretty, depth + 1);
					}
					// Empty containers stay "{}" or "[]" in pretty mode too.
					if (pretty && _children.Count > 0)
					{
						builder.Append('\n').Append('\t', depth);
					}
					builder.Append(isObject ? '}' : ']');
					break;
			}
		}

		private string FormatNumber()
		{
			if (_isInteger)
			{
				return _integer.ToString(CultureInfo.InvariantCulture);
			}
			// When the value is loaded again, it reads back as 0.
			if (double.IsNaN(_number) || double.IsInfinity(_number))
			{
				// JSON has no NaN or infinity.
				return "0";
			}
			// "R" gives text that parses back to the same double, and the invariant culture keeps
			// '.' as the decimal mark whatever the system locale.
			return _number.ToString("R", CultureInfo.InvariantCulture);
		}

		private static void WriteString(StringBuilder builder, string value)
		{
			builder.Append('"');
			foreach (char c in value)
			{
				switch (c)
				{
					case '"': builder.Append("\\\""); break;
					case '\\': builder.Append("\\\\"); break;
					case '\n': builder.Append("\\n"); break;
					case '\r': builder.Append("\\r"); break;
					case '\t': builder.Append("\\t"); break;
					case '\b': builder.Append("\\b"); break;
					case '\f': builder.Append("\\f"); break;
					default:
						if (c < 0x20)
						{
							builder.Append("\\u").Append(((int)c).ToString("x4"));
						}
						else
						{
							builder.Append(c);
						}
						break;
				}
			}
			builder.Append('"');
		}

		/// <summary>
		/// The lists are shared with other, not copied.
		/// </summary>
		private void CopyFrom(JObject other)
		{
			_type = other._type;
			_children = other._children;
			_keys = other._keys;
			_string = other._string;
			_number = other._number;
			_integer = other._integer;
			_isInteger = other._isInteger;
			_bool = other._bool;
		}

		/// <summary>
		/// A recursive-descent reader of one JSON document.
		/// </summary>
		private class Parser
		{
			private readonly string _text;
			/// <summary>
			/// _position is the index of the next unread character; every parse method leaves it
			/// just past what it consumed.
			/// </summary>
			private int _position;

			public Parser(string text)
			{
				_text = text;
			}

			public JObject ParseDocument()
			{
				var value = ParseValue();
				SkipWhiteSpace();
				// Text after the root value fails: "1 2" throws once the 1 is read.
				if (_position < _text.Length)
				{
					throw Error("Unexpected text after the value");
				}
				return value;
			}

			private JObject ParseValue()
			{
				SkipWhiteSpace();
				if (_position >= _text.Length)
				{
					throw Error("Unexpected end of text");
				}
				char c = _text[_position];
				switch (c)
				{
					case '{': return ParseObject();
					case '[': return ParseArray();
					case '"': return CreateString(ParseString());
					case 't': Expect("true"); return CreateBool(true);
					case 'f': Expect("false"); return CreateBool(false);
					case 'n': Expect("null"); return new JObject();
					default:
						// A number must start with '-' or a digit, so "+1" and ".5" are rejected.
						if (c == '-' || (c >= '0' && c <= '9'))
						{
							return ParseNumber();
						}
						throw Error("Unexpected character '" + c + "'");
				}
			}

			private JObject ParseObject()
			{
				// Steps over the '{' that ParseValue has already seen.
				_position++;
				var obj = new JObject();
				obj._type = Type.OBJECT;
				obj._children = new List<JObject>();
				obj._keys = new List<string>();
				SkipWhiteSpace();
				if (Peek() == '}')
				{
					_position++;
					return obj;
				}
				while (true)
				{
					SkipWhiteSpace();
					// A trailing comma, as in {"a":1,}, fails here because the next character is
					// '}'.
					if (Peek() != '"')
					{
						throw Error("Expected a field name");
					}
					string name = ParseString();
					SkipWhiteSpace();
					if (Peek() != ':')
					{
						throw Error("Expected ':'");
					}
					_position++;
					obj._keys.Add(name);
					obj._children.Add(ParseValue());
					SkipWhiteSpace();
					// Peek throws at the end of the text, so an unclosed object reports
					// "Unexpected end of text".
					char c = Peek();
					// The separator is consumed before it is checked, so a returned object has
					// already used up its '}'.
					_position++;
					if (c == '}')
					{
						return obj;
					}
					if (c != ',')
					{
						throw Error("Expected ',' or '}'");
					}
				}
			}

			private JObject ParseArray()
			{
				_position++;
				var array = CreateArray();
				SkipWhiteSpace();
				if (Peek() == ']')
				{
					_position++;
					return array;
				}
				while (true)
				{
					// A trailing comma, as in [1,], reaches ParseValue with ']' and throws
					// "Unexpected character".
					array._children.Add(ParseValue());
					SkipWhiteSpace();
					char c = Peek();
					_position++;
					if (c == ']')
					{
						return array;
					}
					if (c != ',')
					{
						throw Error("Expected ',' or ']'");
					}
				}
			}

			private string ParseString()
			{
				_position++;
				var builder = new StringBuilder();
				while (true)
				{
					if (_position >= _text.Length)
					{
						throw Error("Unterminated string");
					}
					char c = _text[_position++];
					if (c == '"')
					{
						return builder.ToString();
					}
					if (c != '\\')
					{
						// Raw control characters inside a string are taken as they are; only the
						// closing quote and backslash are special.
						builder.Append(c);
						continue;
					}
					if (_position >= _text.Length)
					{
						throw Error("Unterminated escape");
					}
					char e = _text[_position++];
					switch (e)
					{
						case '"': builder.Append('"'); break;
						case '\\': builder.Append('\\'); break;
						case '/': builder.Append('/'); break;
						case 'b': builder.Append('\b'); break;
						case 'f': builder.Append('\f'); break;
						case 'n': builder.Append('\n'); break;
						case 'r': builder.Append('\r'); break;
						case 't': builder.Append('\t'); break;
						case 'u':
							int code;
							if (_position + 4 > _text.Length ||
								!int.TryParse(_text.Substring(_position, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
							{
								throw Error("Bad \\u escape");
							}
							builder.Append((char)code);
							_position += 4;
							break;
						default:
							throw Error("Bad escape '\\" + e + "'");
					}
				}
			}

			private JObject ParseNumber()
			{
				// The scan is loose: it collects digits and any of . e E + - in any order and lets
				// TryParse decide, so "1-2" is read as one token and throws "Bad number".
				int start = _position;
				if (Peek() == '-')
				{
					_position++;
				}
				bool isInteger = true;
				while (_position < _text.Length)
				{
					char c = _text[_position];
					if (c >= '0' && c <= '9')
					{
						_position++;
					}
					else if (c == '.' || c == 'e' || c == 'E' || c == '+' || c == '-')
					{
						// Any of these marks make the number a double: "1.0" is stored as a double
						// and written back as "1".
						isInteger = false;
						_position++;
					}
					else
					{
						break;
					}
				}
				string token = _text.Substring(start, _position - start);
				long integer;
				// A whole number too large for long fails here and falls through to double:
				// 9223372036854775808 is stored as a double.
				if (isInteger && long.TryParse(token, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out integer))
				{
					return CreateInteger(integer);
				}
				double number;
				if (!double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
				{
					throw Error("Bad number '" + token + "'");
				}
				return CreateNumber(number);
			}

			private void Expect(string word)
			{
				// A word cut off at the end of the text, such as "tru", does not match and throws.
				if (string.CompareOrdinal(_text, _position, word, 0, word.Length) != 0)
				{
					throw Error("Expected '" + word + "'");
				}
				_position += word.Length;
			}

			private char Peek()
			{
				if (_position >= _text.Length)
				{
					throw Error("Unexpected end of text");
				}
				return _text[_position];
			}

			private void SkipWhiteSpace()
			{
				while (_position < _text.Length && char.IsWhiteSpace(_text[_position]))
				{
					_position++;
				}
			}

			/// <summary>
			/// The message carries the character offset where parsing stopped; the exception is
			/// returned rather than thrown, so callers write throw Error(...).
			/// </summary>
			private JSerializerException Error(string message)
			{
				return new JSerializerException(message + " at " + _position);
			}
		}
	}
}
