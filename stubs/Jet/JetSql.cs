// Stand-in for the Jet OLEDB 4.0 provider (stubs/Jet): turns the Jet SQL the programs send into SQLite SQL,
// maps Jet column types, and gives SQLite the Jet functions the SQL calls (Len, Mid, Left, CStr, CLng, Format).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	internal enum JetKind { Plain, SelectInto, Rebuild }

	/// <summary>One Jet statement as SQLite runs it.</summary>
	internal sealed class JetStatement
	{
		public JetKind Kind;
		public string Sql;			// Plain: the statement; SelectInto: the SELECT without INTO
		public string Target;		// SelectInto: the new table; Rebuild: the table
		public string Column;		// Rebuild: ALTER COLUMN name ...
		public string Type;			// ... and its new type
		public List<string> Key;	// Rebuild: ADD CONSTRAINT .. PRIMARY KEY (columns)
		public int ParamCount;		// the ? placeholders, named @p1.. in Sql
	}

	internal static class JetSql
	{
		static readonly string[] Keywords = { "AND", "OR", "NOT", "IN", "WHERE", "SELECT", "VALUES", "ON", "SET", "WHEN", "THEN", "ELSE", "BY", "AS", "IS", "LIKE", "EXISTS", "FROM", "JOIN", "HAVING" };

		/// <summary>Translates one Jet statement; attach gives the schema name of another database file; excel: a
		/// workbook through Jet's Excel driver, whose sheet [name$] is the table name.</summary>
		public static JetStatement Translate(string sql, Func<string, string> attach, bool excel)
		{
			List<string> t = Tokenize(sql);
			while (t.Count > 0 && t[t.Count - 1] == ";")
				t.RemoveAt(t.Count - 1);
			JetStatement st = new JetStatement();
			for (int i = 0; i < t.Count; i++)
			{
				string s = t[i];
				string next = i + 1 < t.Count ? t[i + 1] : "";
				if (s == "?")
					t[i] = "@p" + (++st.ParamCount);
				else if (excel && s.StartsWith("[") && s.EndsWith("$]"))
					t[i] = s.Remove(s.Length - 2, 1);
				else if ((Is(s, "TRUE") || Is(s, "FALSE")) && (i == 0 || t[i - 1] != "."))
					t[i] = Is(s, "TRUE") ? "-1" : "0";		// Jet's True is -1
				else if (Is(s, "MEMO") && (Is(t[0], "CREATE") || Is(t[0], "ALTER")))
					t[i] = "LONGTEXT";		// MEMO would give SQLite numeric affinity
				else if ((Is(s, "YESNO") || Is(s, "BIT")) && (Is(t[0], "CREATE") || Is(t[0], "ALTER")) && (next == "" || next == "," || next == ")"))
					t.InsertRange(i + 1, new[] { "NOT", "NULL", "DEFAULT", "0" });	// a Jet Yes/No is never Null
				else if (Is(s, "LEFT") && next == "(")
					t[i] = "JETLEFT";
				else if (s.StartsWith("[") && next == "." && IsPath(Unquote(s)))
					t[i] = attach(DbPath(Unquote(s)));		// [;DATABASE=path].[table]
				else if (Is(s, "IN") && next.StartsWith("'"))
				{
					// FROM table [AS x] IN 'path': the table lives in another database
					string alias = attach(next.Substring(1, next.Length - 2).Replace("''", "'"));
					t.RemoveRange(i, 2);
					int f = i - 1, depth = 0;
					while (f >= 0 && !(depth == 0 && Is(t[f], "FROM")))
					{
						if (t[f] == ")") depth++;
						else if (t[f] == "(") depth--;
						f--;
					}
					t.InsertRange(f + 1, new[] { alias, "." });
					i++;
				}
			}
			// FROM (SELECT .. FROM t AS b ..) with no name of its own: Jet reaches its columns by the inner alias (b.x)
			for (int i = 1; i + 1 < t.Count; i++)
				if (t[i] == "(" && Is(t[i + 1], "SELECT") && (Is(t[i - 1], "FROM") || t[i - 1] == "," || Is(t[i - 1], "JOIN")))
				{
					int close = i + 1, from = -1;
					for (int depth = 1; close < t.Count; close++)
					{
						if (t[close] == "(") depth++;
						else if (t[close] == ")" && --depth == 0) break;
						else if (depth == 1 && from < 0 && Is(t[close], "FROM")) from = close;
					}
					if (close >= t.Count || from < 0 || IsAlias(close + 1 < t.Count ? t[close + 1] : ""))
						continue;
					int a = from + 2 < close && t[from + 2] == "." ? from + 4 : from + 2;
					if (a < close && Is(t[a], "AS")) a++;
					if (a < close && IsAlias(t[a]))
						t.InsertRange(close + 1, new[] { "AS", t[a] });
				}
			// Jet's + joins two strings and adds numbers: JETADD decides by the values
			for (int i = 1; i + 1 < t.Count; i++)
				if (t[i] == "+")
					i = JetAdd(t, i);

			if (t.Count > 1 && Is(t[0], "SELECT"))
			{
				int k = Is(t[1], "DISTINCT") ? 2 : 1;
				// TOP n becomes LIMIT n at the end, which stops at exactly n rows. Jet's TOP also
				// returns every row that ties with the last one in the ORDER BY, so where rows tie
				// this can give fewer rows than Jet.
				if (k + 1 < t.Count && Is(t[k], "TOP"))
				{
					string n = t[k + 1];
					t.RemoveRange(k, 2);
					t.Add("LIMIT");
					t.Add(n);
				}
				int into = FindTop(t, 1, "INTO");
				if (into > 0)
				{
					int from = FindTop(t, into, "FROM");
					if (from < 0) from = t.Count;
					st.Kind = JetKind.SelectInto;
					st.Target = Join(t, into + 1, from);
					t.RemoveRange(into, from - into);
				}
			}
			else if (t.Count > 2 && Is(t[0], "DELETE") && !Is(t[1], "FROM"))
			{
				// DELETE * FROM t, DELETE t.col FROM t, DELETE t.* FROM t INNER JOIN ..
				string target = t[2] == "." ? t[1] : null;
				int from = FindTop(t, 1, "FROM");
				t.RemoveRange(1, from - 1);
				int where = FindTop(t, 2, "WHERE");
				if (HasTop(t, 2, where < 0 ? t.Count : where, "JOIN"))
				{
					if (target == null) target = FirstTable(t, 2);
					List<string> r = new List<string> { "DELETE", "FROM", target, "WHERE", "rowid", "IN", "(", "SELECT", target, ".", "rowid", "FROM" };
					r.AddRange(t.GetRange(2, t.Count - 2));
					r.Add(")");
					t = r;
				}
			}
			else if (t.Count > 2 && Is(t[0], "UPDATE"))
			{
				int set = FindTop(t, 1, "SET");
				string qual = set > 0 && set + 2 < t.Count && t[set + 2] == "." ? t[set + 1] : null;
				for (int p = set + 1, depth = 0; set > 0 && p + 1 < t.Count; p++)
				{
					if (depth == 0 && (t[p - 1] == "," || p == set + 1))
					{
						// SET t.col = ..: SQLite takes the bare column; SET 01=?: a column named with digits
						if (t[p + 1] == "." && p + 2 < t.Count)
							t.RemoveRange(p, 2);
						if (IsNumber(t[p]) && t[p + 1] == "=")
							t[p] = "[" + t[p] + "]";
					}
					if (t[p] == "(") depth++;
					else if (t[p] == ")") depth--;
					else if (depth == 0 && Is(t[p], "WHERE")) break;
				}
				if (set > 0 && HasTop(t, 1, set, "JOIN"))
				{
					// UPDATE a INNER JOIN b ON c SET b.x = .. WHERE w -> UPDATE b SET x = .. FROM a WHERE c AND w
					int where = FindTop(t, set, "WHERE");
					int end = where < 0 ? t.Count : where;
					List<string> asg = t.GetRange(set + 1, end - set - 1);
					List<List<string>> tables = new List<List<string>>(), conds = new List<List<string>>();
					int pos = 1;
					JoinTree(t, ref pos, tables, conds);
					string target = Unquote(qual ?? tables[0][0]);
					List<string> own = tables.Find(x => string.Equals(Unquote(x[x.Count - 1]), target, StringComparison.OrdinalIgnoreCase)) ?? tables[0];
					tables.Remove(own);
					List<string> r = new List<string> { "UPDATE" };
					r.AddRange(own);
					r.Add("SET");
					r.AddRange(asg);
					for (int k = 0; k < tables.Count; k++)
					{
						r.Add(k == 0 ? "FROM" : ",");
						r.AddRange(tables[k]);
					}
					if (where > 0)
						conds.Add(t.GetRange(where + 1, t.Count - where - 1));
					for (int k = 0; k < conds.Count; k++)
					{
						r.Add(k == 0 ? "WHERE" : "AND");
						r.Add("(");
						r.AddRange(conds[k]);
						r.Add(")");
					}
					t = r;
				}
			}
			else if (t.Count >= 5 && Is(t[0], "DROP") && Is(t[1], "INDEX") && Is(t[3], "ON"))
			{
				t = new List<string> { "DROP", "INDEX", IndexName(t[4], t[2]) };
			}
			else if (t.Count > 4 && Is(t[0], "CREATE"))
			{
				// Jet names an index per table, SQLite per file: the SQLite name is <table>_<index>
				int k = Is(t[1], "UNIQUE") ? 2 : 1;
				for (int p = 3, depth = 0; Is(t[1], "TABLE") && p + 1 < t.Count; p++)
				{
					if (t[p] == "(") depth++;
					else if (t[p] == ")") depth--;
					else if (depth == 1 && IsNumber(t[p]) && (t[p - 1] == "(" || t[p - 1] == ","))
						t[p] = "[" + t[p] + "]";	// a column named 01
				}
				if (Is(t[k], "INDEX") && k + 3 < t.Count && Is(t[k + 2], "ON"))
					t[k + 1] = IndexName(t[k + 3], t[k + 1]);
			}
			else if (t.Count > 5 && Is(t[0], "ALTER") && Is(t[1], "TABLE"))
			{
				if (Is(t[3], "ALTER"))
				{
					int c = Is(t[4], "COLUMN") ? 5 : 4;
					st.Kind = JetKind.Rebuild;
					st.Target = Unquote(t[2]);
					st.Column = Unquote(t[c]);
					st.Type = Join(t, c + 1, t.Count);
				}
				else if (Is(t[3], "ADD") && Is(t[4], "CONSTRAINT") && t.Count > 7 && Is(t[6], "PRIMARY"))
				{
					st.Kind = JetKind.Rebuild;
					st.Target = Unquote(t[2]);
					st.Key = new List<string>();
					for (int p = 8; p < t.Count; p++)
						if (t[p] != "(" && t[p] != ")" && t[p] != ",")
							st.Key.Add(Unquote(t[p]));
				}
			}
			st.Sql = Join(t, 0, t.Count);
			return st;
		}

		public static string IndexName(string table, string index)
		{
			return "[" + Unquote(table) + "_" + Unquote(index) + "]";
		}

		static List<string> Tokenize(string s)
		{
			List<string> t = new List<string>();
			int i = 0, n = s.Length;
			while (i < n)
			{
				char c = s[i];
				if (char.IsWhiteSpace(c)) { i++; continue; }
				int j = i + 1;
				if (c == '\'' || c == '"')
				{
					// Jet takes "..." as a string too
					StringBuilder sb = new StringBuilder("'");
					while (j < n)
					{
						if (s[j] == c)
						{
							if (j + 1 < n && s[j + 1] == c) { sb.Append(c == '\'' ? "''" : "\""); j += 2; continue; }
							j++;
							break;
						}
						sb.Append(s[j] == '\'' ? "''" : s[j].ToString());
						j++;
					}
					t.Add(sb.Append('\'').ToString());
					i = j;
					continue;
				}
				if (c == '[' || c == '`')
				{
					j = s.IndexOf(c == '[' ? ']' : '`', i + 1);
					j = j < 0 ? n : j + 1;
				}
				else if (char.IsDigit(c))
				{
					while (j < n && (char.IsDigit(s[j]) || s[j] == '.')) j++;
					if (j < n && IsWord(s[j]))
					{
						// an identifier that starts with digits (001要因数値)
						while (j < n && (IsWord(s[j]) || char.IsDigit(s[j]))) j++;
						t.Add("[" + s.Substring(i, j - i) + "]");
						i = j;
						continue;
					}
				}
				else if (IsWord(c))
				{
					while (j < n && (IsWord(s[j]) || char.IsDigit(s[j]))) j++;
				}
				else if (j < n && Array.IndexOf(new[] { "<>", "<=", ">=", "!=", "||", "==" }, s.Substring(i, 2)) >= 0)
					j++;
				t.Add(s.Substring(i, j - i));
				i = j;
			}
			return t;
		}

		/// <summary>a + b (simple operands) becomes JETADD(a, b); returns where to go on.</summary>
		static int JetAdd(List<string> t, int i)
		{
			int l = i - 1, r = i + 1;
			if (t[l] == ")")
			{
				for (int depth = 0; l >= 0; l--)
				{
					if (t[l] == ")") depth++;
					else if (t[l] == "(" && --depth == 0) break;
				}
				if (l > 0 && IsWord(t[l - 1][0]) && Array.IndexOf(Keywords, t[l - 1].ToUpperInvariant()) < 0)
					l--;
			}
			else if (!(IsWord(t[l][0]) || IsNumber(t[l]) || t[l][0] == '[' || t[l][0] == '\'' || t[l][0] == '@')
				|| Array.IndexOf(Keywords, t[l].ToUpperInvariant()) >= 0)
				return i;		// a unary +
			while (l >= 2 && t[l - 1] == ".")
				l -= 2;
			if ((t[r] == "-" || t[r] == "+") && r + 1 < t.Count)
				r++;		// a + -2
			while (r + 2 < t.Count && t[r + 1] == ".")
				r += 2;
			if (r + 1 < t.Count && t[r + 1] == "(" && IsWord(t[r][0]))
				r++;
			if (t[r] == "(")
				for (int depth = 0; r < t.Count; r++)
				{
					if (t[r] == "(") depth++;
					else if (t[r] == ")" && --depth == 0) break;
				}
			if (r >= t.Count || (l > 0 && Array.IndexOf(new[] { "*", "/", "%", "-", "||" }, t[l - 1]) >= 0)
				|| (r + 1 < t.Count && Array.IndexOf(new[] { "*", "/", "%" }, t[r + 1]) >= 0))
				return i;
			List<string> call = new List<string> { "JETADD", "(" };
			call.AddRange(t.GetRange(l, i - l));
			call.Add(",");
			call.AddRange(t.GetRange(i + 1, r - i));
			call.Add(")");
			t.RemoveRange(l, r - l + 1);
			t.InsertRange(l, call);
			return l + call.Count - 1;
		}

		/// <summary>A name given to a table in FROM (no keyword).</summary>
		static bool IsAlias(string s)
		{
			return s.StartsWith("[") || (s.Length > 0 && IsWord(s[0]) && Array.IndexOf(Keywords, s.ToUpperInvariant()) < 0
				&& Array.IndexOf(new[] { "INNER", "LEFT", "RIGHT", "ORDER", "GROUP", "UNION" }, s.ToUpperInvariant()) < 0);
		}

		static bool IsNumber(string s)
		{
			return s.Length > 0 && char.IsDigit(s[0]);
		}

		/// <summary>The tables and ON conditions of an INNER JOIN tree: (a INNER JOIN b ON ..) INNER JOIN c ON ..</summary>
		static void JoinTree(List<string> t, ref int p, List<List<string>> tables, List<List<string>> conds)
		{
			JoinItem(t, ref p, tables, conds);
			while (p + 1 < t.Count && Is(t[p], "INNER") && Is(t[p + 1], "JOIN"))
			{
				p += 2;
				JoinItem(t, ref p, tables, conds);
				if (p >= t.Count || !Is(t[p], "ON"))
					continue;
				List<string> c = new List<string>();
				for (p++; p < t.Count && !Is(t[p], "INNER") && !Is(t[p], "SET"); p++)
				{
					int depth = 0;
					foreach (string x in c)
						depth += x == "(" ? 1 : x == ")" ? -1 : 0;
					if (t[p] == ")" && depth == 0) break;
					c.Add(t[p]);
				}
				conds.Add(c);
			}
		}

		static void JoinItem(List<string> t, ref int p, List<List<string>> tables, List<List<string>> conds)
		{
			if (t[p] == "(")
			{
				p++;
				JoinTree(t, ref p, tables, conds);
				p++;
				return;
			}
			List<string> r = new List<string> { t[p++] };
			while (p + 1 < t.Count && t[p] == ".")
			{
				r.Add(t[p++]);
				r.Add(t[p++]);
			}
			if (p + 1 < t.Count && Is(t[p], "AS"))
			{
				r.Add(t[p++]);
				r.Add(t[p++]);
			}
			tables.Add(r);
		}

		static bool IsWord(char c)
		{
			return char.IsLetter(c) || c == '_' || c == '$' || c == '#' || c > 127;
		}

		static bool Is(string tok, string word)
		{
			return string.Equals(tok, word, StringComparison.OrdinalIgnoreCase);
		}

		public static string Unquote(string s)
		{
			if (s.Length > 1 && (s[0] == '[' || s[0] == '`' || s[0] == '"'))
				return s.Substring(1, s.Length - 2);
			return s;
		}

		static bool IsPath(string s)
		{
			return s.StartsWith(";") || s.IndexOf('\\') >= 0 || s.IndexOf('/') >= 0
				|| s.EndsWith(".mdb", StringComparison.OrdinalIgnoreCase);
		}

		static string DbPath(string s)
		{
			if (!s.StartsWith(";"))
				return s;
			int p = s.IndexOf("DATABASE=", StringComparison.OrdinalIgnoreCase);
			string v = s.Substring(p + 9);
			int e = v.IndexOf(';');
			return e < 0 ? v : v.Substring(0, e);
		}

		static int FindTop(List<string> t, int start, string word)
		{
			for (int i = start, depth = 0; i < t.Count; i++)
			{
				if (t[i] == "(") depth++;
				else if (t[i] == ")") depth--;
				else if (depth == 0 && Is(t[i], word)) return i;
			}
			return -1;
		}

		static bool HasTop(List<string> t, int start, int end, string word)
		{
			int i = FindTop(t, start, word);
			return i >= 0 && i < end;
		}

		static string FirstTable(List<string> t, int start)
		{
			while (t[start] == "(") start++;
			return t[start];
		}

		static string Join(List<string> t, int a, int b)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = a; i < b; i++)
			{
				string s = t[i];
				if (i > a && !(t[i - 1] == "(" || t[i - 1] == "." || s == ")" || s == "," || s == "."
					|| (s == "(" && IsWord(t[i - 1][0]))))
					sb.Append(' ');
				sb.Append(s);
			}
			return sb.ToString();
		}

		/// <summary>The file a Jet path names: backslashes become slashes, and a name that differs only in
		/// case from an existing file or folder is taken as that one (as on Windows).</summary>
		public static string FilePath(string path)
		{
			path = path.Trim().Replace('\\', '/');
			if (path.Length == 0 || File.Exists(path) || Directory.Exists(path))
				return path;
			string dir = Path.GetDirectoryName(path);
			if (string.IsNullOrEmpty(dir))
				dir = ".";
			else
				dir = FilePath(dir);
			string name = Path.GetFileName(path);
			if (Directory.Exists(dir))
				foreach (string e in Directory.GetFileSystemEntries(dir))
					if (string.Equals(Path.GetFileName(e), name, StringComparison.OrdinalIgnoreCase))
						return e;
			return dir == "." && !path.StartsWith("./") ? path : Path.Combine(dir, name);
		}

		/// <summary>Jet's type of a column from its declared SQL type; size gets Jet's column size.</summary>
		public static OleDbType TypeOf(string decl, out int size)
		{
			string d = (decl ?? "").ToUpperInvariant().Trim();
			size = 0;
			int p = d.IndexOf('(');
			if (p >= 0)
			{
				int.TryParse(d.Substring(p + 1).TrimEnd(')', ' ').Split(',')[0], out size);
				d = d.Substring(0, p).Trim();
			}
			switch (d)
			{
				case "": size = 0; return OleDbType.Empty;
				case "YESNO": case "BIT": case "BOOL": case "BOOLEAN": case "LOGICAL": size = 2; return OleDbType.Boolean;
				case "BYTE": case "TINYINT": case "INTEGER1": size = 1; return OleDbType.UnsignedTinyInt;
				case "SMALLINT": case "SHORT": case "INTEGER2": size = 2; return OleDbType.SmallInt;
				case "REAL": case "SINGLE": case "FLOAT4": case "IEEESINGLE": size = 4; return OleDbType.Single;
				case "FLOAT": case "DOUBLE": case "FLOAT8": case "NUMBER": case "IEEEDOUBLE": size = 8; return OleDbType.Double;
				case "CURRENCY": case "MONEY": size = 8; return OleDbType.Currency;
				case "DECIMAL": case "NUMERIC": case "DEC": size = 16; return OleDbType.Numeric;
				case "DATE": case "TIME": case "DATETIME": case "TIMESTAMP": size = 8; return OleDbType.Date;
				case "MEMO": case "LONGTEXT": case "LONGCHAR": case "NOTE": case "NTEXT": size = 536870910; return OleDbType.LongVarWChar;
				case "CHAR": case "NCHAR": case "CHARACTER": case "ALPHANUMERIC": if (size == 0) size = 255; return OleDbType.WChar;
				case "BINARY": case "VARBINARY": if (size == 0) size = 510; return OleDbType.Binary;
				case "IMAGE": case "LONGBINARY": case "OLEOBJECT": case "GENERAL": case "BLOB": size = 1073741823; return OleDbType.LongVarBinary;
			}
			if (d.Contains("INT") || d == "LONG" || d == "COUNTER" || d == "AUTOINCREMENT") { size = 4; return OleDbType.Integer; }
			if (d.Contains("REAL") || d.Contains("FLOA") || d.Contains("DOUB")) { size = 8; return OleDbType.Double; }
			if (size == 0) size = 255;
			return OleDbType.VarWChar;
		}

		public static Type ClrType(OleDbType t)
		{
			switch (t)
			{
				case OleDbType.Boolean: return typeof(bool);
				case OleDbType.UnsignedTinyInt: return typeof(byte);
				case OleDbType.TinyInt: return typeof(sbyte);
				case OleDbType.SmallInt: return typeof(short);
				case OleDbType.Integer: return typeof(int);
				case OleDbType.Single: return typeof(float);
				case OleDbType.Double: return typeof(double);
				case OleDbType.Currency: case OleDbType.Numeric: return typeof(decimal);
				case OleDbType.Date: return typeof(DateTime);
				case OleDbType.Binary: case OleDbType.LongVarBinary: return typeof(byte[]);
				default: return typeof(string);
			}
		}

		/// <summary>The OLE DB type name (DBTYPE_*) that Jet's reader gives.</summary>
		public static string TypeName(OleDbType t)
		{
			switch (t)
			{
				case OleDbType.Boolean: return "DBTYPE_BOOL";
				case OleDbType.UnsignedTinyInt: return "DBTYPE_UI1";
				case OleDbType.TinyInt: return "DBTYPE_I1";
				case OleDbType.SmallInt: return "DBTYPE_I2";
				case OleDbType.Integer: return "DBTYPE_I4";
				case OleDbType.Single: return "DBTYPE_R4";
				case OleDbType.Double: return "DBTYPE_R8";
				case OleDbType.Currency: return "DBTYPE_CY";
				case OleDbType.Numeric: return "DBTYPE_NUMERIC";
				case OleDbType.Date: return "DBTYPE_DATE";
				case OleDbType.WChar: return "DBTYPE_WCHAR";
				case OleDbType.LongVarWChar: return "DBTYPE_WLONGVARCHAR";
				case OleDbType.Binary: return "DBTYPE_BINARY";
				case OleDbType.LongVarBinary: return "DBTYPE_LONGVARBINARY";
				default: return "DBTYPE_WVARCHAR";
			}
		}

		/// <summary>A value as Jet gives it for a column of type t.</summary>
		public static object ToJet(object v, OleDbType t)
		{
			if (v == null || v is DBNull)
				return DBNull.Value;
			Type c = ClrType(t);
			if (v.GetType() == c)
				return v;
			if (c == typeof(bool))
			{
				string s = v as string;
				if (s != null)
				{
					bool b;
					if (bool.TryParse(s, out b)) return b;
				}
				return Convert.ToDouble(v, CultureInfo.InvariantCulture) != 0;
			}
			if (c == typeof(string) && v is byte[])
				return v;
			if (c == typeof(DateTime) && v is string)
				return DateTime.Parse((string)v, CultureInfo.InvariantCulture);
			return Convert.ChangeType(v, c, CultureInfo.InvariantCulture);
		}

		/// <summary>A parameter value as SQLite stores it (Jet's True is -1).</summary>
		public static object ToSqlite(object v)
		{
			if (v == null) return DBNull.Value;
			if (v is bool) return (bool)v ? -1L : 0L;
			if (v is Enum) return Convert.ToInt64(v);
			if (v is char) return v.ToString();
			if (v is decimal) return (double)(decimal)v;
			return v;
		}

		static bool registered;

		public static void RegisterFunctions()
		{
			if (registered) return;
			registered = true;
			SqliteFunction.RegisterFunction(typeof(JetLen));
			SqliteFunction.RegisterFunction(typeof(JetMid));
			SqliteFunction.RegisterFunction(typeof(JetLeft));
			SqliteFunction.RegisterFunction(typeof(JetCStr));
			SqliteFunction.RegisterFunction(typeof(JetCLng));
			SqliteFunction.RegisterFunction(typeof(JetFormat));
			SqliteFunction.RegisterFunction(typeof(JetCInt));
			SqliteFunction.RegisterFunction(typeof(JetAddF));
		}

		internal static bool IsNull(object v)
		{
			return v == null || v is DBNull;
		}

		internal static string Str(object v)
		{
			// Whole doubles print with no decimal part (3.0 gives '3'). Every number is written
			// with the invariant culture's point, whereas Jet's CStr and Len follow the system's
			// regional decimal separator.
			if (v is double && (double)v == Math.Floor((double)v) && Math.Abs((double)v) < 1e15)
				return ((long)(double)v).ToString(CultureInfo.InvariantCulture);
			return Convert.ToString(v, CultureInfo.InvariantCulture);
		}
	}

	/// <summary>A Jet function in SQLite; a value it cannot take gives Null (no exception crosses into SQLite).</summary>
	internal abstract class JetFunction : SqliteFunction
	{
		protected abstract object Call(object[] a);

		/// <summary>
		/// Any exception from Call becomes Null here, for example a bad conversion, an overflow or
		/// a negative Substring argument. For the same argument Jet stops the query with an error.
		/// </summary>
		public override object Invoke(object[] a)
		{
			try
			{
				return Call(a);
			}
			catch (Exception)
			{
				return DBNull.Value;
			}
		}
	}

	[SqliteFunction(Name = "LEN", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal sealed class JetLen : JetFunction
	{
		protected override object Call(object[] a) { return JetSql.IsNull(a[0]) ? (object)DBNull.Value : (long)JetSql.Str(a[0]).Length; }
	}

	[SqliteFunction(Name = "MID", Arguments = -1, FuncType = FunctionType.Scalar)]
	internal sealed class JetMid : JetFunction
	{
		protected override object Call(object[] a)
		{
			if (JetSql.IsNull(a[0])) return DBNull.Value;
			string s = JetSql.Str(a[0]);
			// A start below 1 makes Substring throw, and so does a negative length, so MID gives
			// Null here where Jet raises an invalid-call error. A start past the end gives an
			// empty string, as in Jet. For example, MID('abcdef', 3, 2) gives start 2 and len 2,
			// which is 'cd'.
			int start = Math.Min(Convert.ToInt32(a[1]) - 1, s.Length);
			int len = a.Length > 2 ? Math.Min(Convert.ToInt32(a[2]), s.Length - start) : s.Length - start;
			return s.Substring(start, len);
		}
	}

	[SqliteFunction(Name = "JETLEFT", Arguments = 2, FuncType = FunctionType.Scalar)]
	internal sealed class JetLeft : JetFunction
	{
		protected override object Call(object[] a)
		{
			if (JetSql.IsNull(a[0])) return DBNull.Value;
			string s = JetSql.Str(a[0]);
			// A negative count makes Substring throw and gives Null, where Jet raises an error. A
			// count past the end gives the whole string, as in Jet.
			return s.Substring(0, Math.Min(Convert.ToInt32(a[1]), s.Length));
		}
	}

	[SqliteFunction(Name = "CSTR", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal sealed class JetCStr : JetFunction
	{
		protected override object Call(object[] a) { return JetSql.IsNull(a[0]) ? (object)DBNull.Value : JetSql.Str(a[0]); }
	}

	[SqliteFunction(Name = "CLNG", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal sealed class JetCLng : JetFunction
	{
		protected override object Call(object[] a)
		{
			if (JetSql.IsNull(a[0])) return DBNull.Value;
			// Convert.ToInt32 rounds halves to even as Jet's CLng does (2.5 gives 2, 3.5 gives 4).
			// A value outside the Int32 range gives Null here instead of Jet's overflow error.
			return (long)Convert.ToInt32(Convert.ToDouble(a[0], CultureInfo.InvariantCulture));
		}
	}

	[SqliteFunction(Name = "FORMAT", Arguments = -1, FuncType = FunctionType.Scalar)]
	internal sealed class JetFormat : JetFunction
	{
		protected override object Call(object[] a)
		{
			if (JetSql.IsNull(a[0])) return DBNull.Value;
			if (a.Length < 2 || JetSql.IsNull(a[1])) return JetSql.Str(a[0]);
			// The format string is read as a .NET numeric format under the invariant culture, and
			// the value must convert to a double. Jet's Format reads VBA format expressions (named
			// ones such as 'Percent', date parts such as 'yyyy/mm/dd') and also formats dates and
			// text. Here those give Null or other text.
			return Convert.ToDouble(a[0], CultureInfo.InvariantCulture).ToString(Convert.ToString(a[1]), CultureInfo.InvariantCulture);
		}
	}

	[SqliteFunction(Name = "CINT", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal sealed class JetCInt : JetFunction
	{
		protected override object Call(object[] a)
		{
			if (JetSql.IsNull(a[0])) return DBNull.Value;
			// Halves round to even, as in CLng. A value outside -32768..32767 gives Null here
			// instead of Jet's overflow error.
			return (long)Convert.ToInt16(Convert.ToDouble(a[0], CultureInfo.InvariantCulture));
		}
	}

	/// <summary>Jet's +: two strings are joined, otherwise the values are added.</summary>
	[SqliteFunction(Name = "JETADD", Arguments = 2, FuncType = FunctionType.Scalar)]
	internal sealed class JetAddF : JetFunction
	{
		protected override object Call(object[] a)
		{
			if (JetSql.IsNull(a[0]) || JetSql.IsNull(a[1])) return DBNull.Value;
			if (a[0] is string && a[1] is string) return (string)a[0] + (string)a[1];
			double d;
			// A string that does not parse as a number is joined to the other value, so 'a' + 1
			// gives 'a1'. Jet raises a type-mismatch error for that sum instead. A numeric string
			// with a number is added, as in Jet.
			if ((a[0] is string && !double.TryParse((string)a[0], NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				|| (a[1] is string && !double.TryParse((string)a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out d)))
				return JetSql.Str(a[0]) + JetSql.Str(a[1]);
			if (!(a[0] is string) && !(a[1] is string) && a[0] is long && a[1] is long)
				return (long)a[0] + (long)a[1];
			double x = Convert.ToDouble(a[0], CultureInfo.InvariantCulture) + Convert.ToDouble(a[1], CultureInfo.InvariantCulture);
			return x == Math.Floor(x) && Math.Abs(x) < 9e15 ? (object)(long)x : x;
		}
	}
}
