// Web page stand-in (not Unity API) for Application.ExternalEval: runs the small jQuery-cookie scripts the game sends against Cookies and answers through SendMessage('object', 'method', value).
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	/// <summary>
	/// Runs a script by splitting it into tokens and parsing them recursively in one pass, with no
	/// syntax tree. Statements in an untaken branch are still parsed with run false, so the
	/// position moves past them but they set no variables, write no cookies and send no messages.
	/// Each Eval starts with fresh tokens and variables, while Cookies lasts across calls.
	/// </summary>
	public static class WebPage
	{
		// The page's cookies, by name.
		public static readonly Dictionary<string, string> Cookies = new Dictionary<string, string>();

		static readonly object jQuery = new object();
		static List<string> tokens;
		static int at;
		static Dictionary<string, object> variables;

		// Understands var, if/else, blocks, single-quoted strings, +, ===, ||, null/undefined, $.cookie(name[, value]), x.toString() and SendMessage.
		internal static void Eval(string script)
		{
			tokens = new List<string>();
			foreach (Match match in Regex.Matches(script, @"'[^']*'|===|\|\||[\w$]+|\S"))
			{
				tokens.Add(match.Value);
			}
			at = 0;
			variables = new Dictionary<string, object>();
			while (at < tokens.Count)
			{
				Statement(true);
			}
		}

		static bool Take(string token)
		{
			if (at < tokens.Count && tokens[at] == token)
			{
				at++;
				return true;
			}
			return false;
		}

		static string Next()
		{
			return at < tokens.Count ? tokens[at++] : "";
		}

		static void Statement(bool run)
		{
			if (Take("{"))
			{
				while (at < tokens.Count && !Take("}"))
				{
					Statement(run);
				}
			}
			else if (Take("if"))
			{
				Take("(");
				bool condition = Truthy(Expression(run));
				Take(")");
				Statement(run && condition);
				if (Take("else"))
				{
					Statement(run && !condition);
				}
			}
			else if (Take("var"))
			{
				string name = Next();
				Take("=");
				object value = Expression(run);
				if (run)
				{
					variables[name] = value;
				}
				Take(";");
			}
			else
			{
				Expression(run);
				Take(";");
			}
		}

		static object Expression(bool run)
		{
			object left = Comparison(run);
			while (Take("||"))
			{
				bool right = Truthy(Comparison(run));
				// This gives a bool, unlike JavaScript, whose || yields one of the operands
				// itself.
				left = Truthy(left) || right;
			}
			return left;
		}

		static object Comparison(bool run)
		{
			object left = Sum(run);
			while (Take("==="))
			{
				left = Equals(left, Sum(run));
			}
			return left;
		}

		static object Sum(bool run)
		{
			object left = Postfix(run);
			while (Take("+"))
			{
				left = Text(left) + Text(Postfix(run));
			}
			return left;
		}

		static object Postfix(bool run)
		{
			object value = Primary(run);
			while (Take("."))
			{
				string member = Next();
				List<object> arguments = Take("(") ? Arguments(run) : new List<object>();
				if (value == jQuery && member == "cookie")
				{
					value = Cookie(arguments, run);
				}
				else
				{
					value = member == "toString" ? Text(value) : null;
				}
			}
			return value;
		}

		static object Primary(bool run)
		{
			string token = Next();
			if (token.Length > 1 && token[0] == '\'' )
			{
				return token.Substring(1, token.Length - 2);
			}
			if (token == "$")
			{
				return jQuery;
			}
			if (Take("("))
			{
				List<object> arguments = Arguments(run);
				if (run && token == "SendMessage" && arguments.Count >= 2)
				{
					GameObject target = GameObject.Find(Text(arguments[0]));
					if (target != null)
					{
						target.SendMessage(Text(arguments[1]), arguments.Count > 2 ? Text(arguments[2]) : null);
					}
				}
				return null;
			}
			return variables.TryGetValue(token, out object variable) ? variable : null;
		}

		static List<object> Arguments(bool run)
		{
			List<object> arguments = new List<object>();
			while (at < tokens.Count && !Take(")"))
			{
				arguments.Add(Expression(run));
				Take(",");
			}
			return arguments;
		}

		// $.cookie(name) reads (undefined when missing); $.cookie(name, value) writes, and a null value removes the cookie.
		static object Cookie(List<object> arguments, bool run)
		{
			string name = Text(arguments.Count > 0 ? arguments[0] : null);
			if (arguments.Count == 1)
			{
				return Cookies.TryGetValue(name, out string value) ? value : null;
			}
			if (run && arguments.Count > 1)
			{
				Cookies[name] = Text(arguments[1]);
			}
			return null;
		}

		static bool Truthy(object value)
		{
			return value != null && !(value is bool b && !b) && !(value is string s && s.Length == 0);
		}

		static string Text(object value)
		{
			return value == null ? "null" : value is bool b ? (b ? "true" : "false") : value.ToString();
		}
	}
}
