// Stand-in for the Jet OLEDB 4.0 provider (stubs/Jet): OleDbConnection opens the Jet database file, which is
// an SQLite file here, through Mono.Data.Sqlite; other database files named in the SQL are ATTACHed.
// Also OleDbTransaction (nested Begin as SAVEPOINT), OleDbException and OleDbSchemaGuid (Tables, Indexes).
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbConnection : DbConnection
	{
		string connectionString = "";
		string dataSource = "";
		SqliteConnection inner;
		readonly Dictionary<string, string> attached = new Dictionary<string, string>();
		internal OleDbTransaction Txn;
		/// <summary>BEGIN/SAVEPOINTs not yet run: as Jet takes no read locks, the transaction starts at its first write.</summary>
		internal readonly List<string> Pending = new List<string>();
		internal bool Excel;
		internal readonly List<OleDbDataReader> Readers = new List<OleDbDataReader>();

		public OleDbConnection() { }

		public OleDbConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public override string ConnectionString
		{
			get { return connectionString; }
			set
			{
				connectionString = value ?? "";
				dataSource = "";
				foreach (string part in connectionString.Split(';'))
				{
					int eq = part.IndexOf('=');
					if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
						dataSource = part.Substring(eq + 1).Trim().Trim('"');
				}
			}
		}

		public override string DataSource { get { return dataSource; } }
		public override string Database { get { return ""; } }
		/// <summary>
		/// Gives a fixed version even while the connection is closed, whereas .NET's
		/// OleDbConnection throws InvalidOperationException there.
		/// </summary>
		public override string ServerVersion { get { return "04.00.0000"; } }
		public override ConnectionState State { get { return inner == null ? ConnectionState.Closed : ConnectionState.Open; } }

		internal SqliteConnection Inner
		{
			get
			{
				if (inner == null) throw new InvalidOperationException("接続が開いていません。");
				return inner;
			}
		}

		public override void Open()
		{
			if (inner != null) throw new InvalidOperationException("接続は既に開いています。");
			JetSql.RegisterFunctions();
			string path = JetSql.FilePath(dataSource);
			Excel = connectionString.IndexOf("Excel", StringComparison.OrdinalIgnoreCase) >= 0;
			if (!Excel && !File.Exists(path))
				throw new OleDbException("ファイル '" + dataSource + "' が見つかりませんでした。", null);
			SqliteConnection c = new SqliteConnection("Data Source=" + path + ";Version=3;Default Timeout=5");
			try
			{
				c.Open();
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message, e);
			}
			inner = c;
			OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
		}

		public override void Close()
		{
			if (inner == null) return;
			// as with Jet, closing the connection ends its readers (SQLite would keep their locks)
			foreach (OleDbDataReader r in Readers.ToArray())
				r.Close();
			Readers.Clear();
			if (inner == null) return;
			inner.Close();
			inner.Dispose();
			inner = null;
			Txn = null;
			Pending.Clear();
			attached.Clear();
			OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) Close();
			base.Dispose(disposing);
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException();
		}

		public new OleDbTransaction BeginTransaction()
		{
			return BeginTransaction(IsolationLevel.ReadCommitted);
		}

		public new OleDbTransaction BeginTransaction(IsolationLevel isolationLevel)
		{
			// There is no check that the connection is open or that no transaction is running yet,
			// so a second call just replaces Txn. .NET's OleDbConnection throws
			// InvalidOperationException in both cases, since it has no parallel transactions.
			Pending.Add("BEGIN");
			Txn = new OleDbTransaction(this, null, isolationLevel);
			return Txn;
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return BeginTransaction(isolationLevel);
		}

		public new OleDbCommand CreateCommand()
		{
			// The command takes the connection's running transaction. .NET's CreateCommand sets no
			// Transaction, so there a command run during a local transaction fails until one is
			// assigned to it.
			return new OleDbCommand("", this, Txn);
		}

		protected override DbCommand CreateDbCommand()
		{
			return CreateCommand();
		}

		internal void Start()
		{
			foreach (string s in Pending)
				Exec(s);
			Pending.Clear();
		}

		internal void Exec(string sql)
		{
			using (SqliteCommand c = new SqliteCommand(sql, Inner))
			{
				try
				{
					c.ExecuteNonQuery();
				}
				catch (SqliteException e)
				{
					throw new OleDbException(e.Message, e);
				}
			}
		}

		/// <summary>The schema name under which another database file is reached in SQL (ATTACH).</summary>
		internal string Attach(string path)
		{
			string file = JetSql.FilePath(path);
			string full = Path.GetFullPath(file);
			if (full == Path.GetFullPath(JetSql.FilePath(dataSource)))
				return "main";
			string alias;
			if (attached.TryGetValue(full, out alias))
				return alias;
			if (!File.Exists(full))
				throw new OleDbException("ファイル '" + path + "' が見つかりませんでした。", null);
			alias = "jet" + (attached.Count + 1);
			using (SqliteCommand c = new SqliteCommand("ATTACH DATABASE @f AS " + alias, Inner))
			{
				c.Parameters.Add(new SqliteParameter("@f", full));
				try
				{
					c.ExecuteNonQuery();
				}
				catch (SqliteException e)
				{
					throw new OleDbException(e.Message, e);
				}
			}
			attached[full] = alias;
			return alias;
		}

		public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
		{
			object[] r = restrictions ?? new object[0];
			Func<int, string> R = i => i < r.Length && r[i] != null && !(r[i] is DBNull) ? r[i].ToString() : null;
			DataTable dt = new DataTable("SchemaTable");
			// Only the Tables and Indexes rowsets are answered, and any other GUID throws
			// NotSupportedException. Each table has only a subset of the columns .NET gives:
			// Tables lacks TABLE_GUID, TABLE_PROPID, DATE_CREATED and DATE_MODIFIED.
			if (schema == OleDbSchemaGuid.Tables)
			{
				foreach (string c in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE", "DESCRIPTION" })
					dt.Columns.Add(c, typeof(string));
				foreach (string[] t in Tables())
				{
					string type = t[1] == "view" ? "VIEW" : "TABLE";
					if ((R(2) == null || string.Equals(R(2), t[0], StringComparison.OrdinalIgnoreCase)) && (R(3) == null || R(3) == type))
						dt.Rows.Add(null, null, t[0], type, null);
				}
				return dt;
			}
			if (schema == OleDbSchemaGuid.Indexes)
			{
				dt.Columns.Add("TABLE_CATALOG", typeof(string));
				dt.Columns.Add("TABLE_SCHEMA", typeof(string));
				dt.Columns.Add("TABLE_NAME", typeof(string));
				dt.Columns.Add("INDEX_NAME", typeof(string));
				dt.Columns.Add("PRIMARY_KEY", typeof(bool));
				dt.Columns.Add("UNIQUE", typeof(bool));
				dt.Columns.Add("ORDINAL_POSITION", typeof(long));
				dt.Columns.Add("COLUMN_NAME", typeof(string));
				foreach (string[] t in Tables())
				{
					if (t[1] != "table" || (R(4) != null && !string.Equals(R(4), t[0], StringComparison.OrdinalIgnoreCase)))
						continue;
					foreach (object[] ix in Indexes(t[0]))
						if (R(2) == null || R(2) == (string)ix[1])
							dt.Rows.Add(null, null, t[0], ix[1], ix[2], ix[3], ix[4], ix[5]);
				}
				return dt;
			}
			throw new NotSupportedException("OleDbSchemaGuid " + schema);
		}

		List<string[]> Tables()
		{
			List<string[]> l = new List<string[]>();
			using (SqliteCommand c = new SqliteCommand("SELECT name, type FROM sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite%' ORDER BY name", Inner))
			using (SqliteDataReader rd = c.ExecuteReader())
				while (rd.Read())
					l.Add(new[] { rd.GetString(0), rd.GetString(1) });
			return l;
		}

		/// <summary>Rows of (table, INDEX_NAME, PRIMARY_KEY, UNIQUE, ORDINAL_POSITION, COLUMN_NAME).</summary>
		internal List<object[]> Indexes(string table)
		{
			List<object[]> l = new List<object[]>();
			List<object[]> list = Query("PRAGMA index_list([" + table + "])");
			bool pkIndex = false;
			foreach (object[] ix in list)
			{
				string name = (string)ix[1];
				bool pk = ix.Length > 3 && "pk".Equals(ix[3]);
				pkIndex |= pk;
				string shown = pk ? "PrimaryKey" : name.StartsWith(table + "_") ? name.Substring(table.Length + 1) : name;
				foreach (object[] col in Query("PRAGMA index_info([" + name + "])"))
					l.Add(new object[] { table, shown, pk, Convert.ToInt64(ix[2]) != 0, Convert.ToInt64(col[0]) + 1, col[2] });
			}
			if (!pkIndex)
			{
				// an INTEGER PRIMARY KEY column has no index of its own in SQLite
				foreach (object[] col in Query("PRAGMA table_info([" + table + "])"))
					if (Convert.ToInt64(col[5]) > 0)
						l.Add(new object[] { table, "PrimaryKey", true, true, Convert.ToInt64(col[5]), col[1] });
			}
			return l;
		}

		internal List<object[]> Query(string sql)
		{
			List<object[]> l = new List<object[]>();
			using (SqliteCommand c = new SqliteCommand(sql, Inner))
			using (SqliteDataReader rd = c.ExecuteReader())
				while (rd.Read())
				{
					object[] v = new object[rd.FieldCount];
					rd.GetValues(v);
					l.Add(v);
				}
			return l;
		}

		/// <summary>ALTER COLUMN and ADD CONSTRAINT .. PRIMARY KEY: SQLite builds the table anew.</summary>
		internal void Rebuild(JetStatement st)
		{
			string t = st.Target;
			List<object[]> cols = Query("PRAGMA table_info([" + t + "])");
			if (cols.Count == 0)
				throw new OleDbException("テーブル '" + t + "' が見つかりません。", null);
			List<object[]> idx = Query("SELECT sql FROM sqlite_master WHERE type = 'index' AND tbl_name = '" + t.Replace("'", "''") + "' AND sql IS NOT NULL");
			List<string> defs = new List<string>();
			SortedDictionary<long, string> key = new SortedDictionary<long, string>();
			foreach (object[] c in cols)
			{
				string name = (string)c[1];
				string type = st.Column != null && string.Equals(name, st.Column, StringComparison.OrdinalIgnoreCase) ? st.Type : (string)c[2];
				string def = "[" + name + "] " + type;
				if (Convert.ToInt64(c[3]) != 0) def += " NOT NULL";
				if (!(c[4] is DBNull)) def += " DEFAULT " + c[4];
				defs.Add(def);
				if (Convert.ToInt64(c[5]) > 0) key[Convert.ToInt64(c[5])] = "[" + name + "]";
			}
			List<string> k = st.Key != null ? st.Key.ConvertAll(x => "[" + x + "]") : new List<string>(key.Values);
			if (k.Count > 0)
				defs.Add("PRIMARY KEY (" + string.Join(", ", k.ToArray()) + ")");
			Exec("CREATE TABLE [" + t + "__jet] (" + string.Join(", ", defs.ToArray()) + ")");
			Exec("INSERT INTO [" + t + "__jet] SELECT * FROM [" + t + "]");
			Exec("DROP TABLE [" + t + "]");
			Exec("ALTER TABLE [" + t + "__jet] RENAME TO [" + t + "]");
			foreach (object[] i in idx)
				Exec((string)i[0]);
		}
	}

	public sealed class OleDbTransaction : DbTransaction
	{
		static int savepoints;
		readonly OleDbConnection connection;
		readonly OleDbTransaction parent;
		readonly IsolationLevel level;
		readonly string savepoint;
		bool done;

		internal OleDbTransaction(OleDbConnection connection, OleDbTransaction parent, IsolationLevel level)
		{
			this.connection = connection;
			this.parent = parent;
			this.level = level;
			if (parent != null)
			{
				savepoint = "jet_sp" + (++savepoints);
				connection.Pending.Add("SAVEPOINT " + savepoint);
			}
		}

		public new OleDbConnection Connection { get { return done ? null : connection; } }
		protected override DbConnection DbConnection { get { return Connection; } }
		public override IsolationLevel IsolationLevel { get { return level; } }

		/// <summary>A nested transaction (Jet); SQLite keeps it as a SAVEPOINT.</summary>
		public OleDbTransaction Begin()
		{
			return new OleDbTransaction(connection, this, level);
		}

		public OleDbTransaction Begin(IsolationLevel isolevel)
		{
			return new OleDbTransaction(connection, this, isolevel);
		}

		public override void Commit()
		{
			if (done) throw new InvalidOperationException("トランザクションは既に終了しています。");
			done = true;
			if (!NotStarted())
				connection.Exec(savepoint == null ? "COMMIT" : "RELEASE " + savepoint);
			if (parent == null) connection.Txn = null;
		}

		public override void Rollback()
		{
			if (done) throw new InvalidOperationException("トランザクションは既に終了しています。");
			done = true;
			if (NotStarted()) return;
			if (savepoint == null)
			{
				connection.Exec("ROLLBACK");
				connection.Txn = null;
			}
			else
				connection.Exec("ROLLBACK TO " + savepoint + "; RELEASE " + savepoint);
		}

		/// <summary>Drops the transaction's start if no write has run it (nothing to commit or roll back).</summary>
		bool NotStarted()
		{
			if (!connection.Pending.Remove(savepoint == null ? "BEGIN" : "SAVEPOINT " + savepoint)) return false;
			if (parent == null) connection.Txn = null;
			return true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && !done && connection.State == ConnectionState.Open)
				Rollback();
			base.Dispose(disposing);
		}
	}

	public sealed class OleDbException : DbException
	{
		/// <summary>
		/// Carries only a message and the inner exception. The Errors collection of .NET's
		/// OleDbException is not there.
		/// </summary>
		internal OleDbException(string message, Exception inner) : base(message, inner) { }
	}

	public sealed class OleDbSchemaGuid
	{
		/// <summary>
		/// Only two of the rowset GUIDs that .NET's OleDbSchemaGuid defines are here; Columns,
		/// Procedures and the rest are missing.
		/// </summary>
		public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
		public static readonly Guid Indexes = new Guid("c8b5221e-5cf3-11ce-ade5-00aa0044773d");
	}
}
