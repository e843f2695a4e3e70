// Stand-in for the Jet OLEDB 4.0 provider (stubs/Jet): OleDbCommand runs Jet SQL (translated by JetSql) on
// SQLite, binding the positional ? parameters in order; also OleDbParameter, its collection and OleDbType.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public enum OleDbType
	{
		Empty = 0, SmallInt = 2, Integer = 3, Single = 4, Double = 5, Currency = 6, Date = 7, Boolean = 11,
		Variant = 12, TinyInt = 16, UnsignedTinyInt = 17, BigInt = 20, Binary = 128, Char = 129, WChar = 130,
		Numeric = 131, VarChar = 200, LongVarChar = 201, VarWChar = 202, LongVarWChar = 203, LongVarBinary = 205
	}

	public sealed class OleDbCommand : DbCommand, ICloneable
	{
		OleDbConnection connection;
		OleDbTransaction transaction;
		readonly OleDbParameterCollection parameters = new OleDbParameterCollection();
		string commandText = "";

		public OleDbCommand() { }
		public OleDbCommand(string cmdText) { CommandText = cmdText; }
		public OleDbCommand(string cmdText, OleDbConnection connection) { CommandText = cmdText; this.connection = connection; }
		public OleDbCommand(string cmdText, OleDbConnection connection, OleDbTransaction transaction)
			: this(cmdText, connection)
		{
			this.transaction = transaction;
		}

		public override string CommandText { get { return commandText; } set { commandText = value ?? ""; } }
		/// <summary>
		/// The timeout is stored and cloned but never applied to the SQLite command, whereas OleDb
		/// passes it to the provider.
		/// </summary>
		public override int CommandTimeout { get; set; } = 30;
		public override CommandType CommandType { get; set; } = CommandType.Text;
		public override bool DesignTimeVisible { get; set; } = true;
		public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.Both;
		public new OleDbConnection Connection { get { return connection; } set { connection = value; } }
		public new OleDbTransaction Transaction { get { return transaction; } set { transaction = value; } }
		public new OleDbParameterCollection Parameters { get { return parameters; } }
		protected override DbConnection DbConnection { get { return connection; } set { connection = (OleDbConnection)value; } }
		protected override DbTransaction DbTransaction { get { return transaction; } set { transaction = (OleDbTransaction)value; } }
		protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

		/// <summary>
		/// Does nothing here, whereas OleDb asks the provider to cancel the running command.
		/// </summary>
		public override void Cancel() { }
		public override void Prepare() { }

		public new OleDbParameter CreateParameter() { return new OleDbParameter(); }
		protected override DbParameter CreateDbParameter() { return CreateParameter(); }

		public object Clone()
		{
			OleDbCommand c = new OleDbCommand(commandText, connection, transaction);
			c.CommandType = CommandType;
			c.CommandTimeout = CommandTimeout;
			c.UpdatedRowSource = UpdatedRowSource;
			foreach (OleDbParameter p in parameters)
				c.Parameters.Add((OleDbParameter)p.Clone());
			return c;
		}

		JetStatement Statement()
		{
			if (connection == null || connection.State != ConnectionState.Open)
				throw new InvalidOperationException("ExecuteReader: Connection プロパティが開いていません。");
			string sql = CommandType == CommandType.TableDirect ? "SELECT * FROM [" + JetSql.Unquote(commandText) + "]" : commandText;
			return JetSql.Translate(sql, connection.Attach, connection.Excel);
		}

		SqliteCommand Sqlite(string sql, int paramCount)
		{
			SqliteCommand c = new SqliteCommand(sql, connection.Inner);
			if (paramCount > parameters.Count)
				throw new OleDbException("1 つ以上の必要なパラメータの値が設定されていません。", null);
			for (int i = 0; i < paramCount; i++)
				c.Parameters.Add(new SqliteParameter("@p" + (i + 1), JetSql.ToSqlite(parameters[i].Value)));
			return c;
		}

		int Run(JetStatement st)
		{
			connection.Start();
			if (st.Kind == JetKind.Rebuild)
			{
				connection.Rebuild(st);
				return 0;
			}
			if (st.Kind == JetKind.SelectInto)
			{
				// make-table: the new table takes the declared types of the columns selected
				List<string> cols = new List<string>();
				using (SqliteCommand c = Sqlite(st.Sql, st.ParamCount))
				using (SqliteDataReader rd = c.ExecuteReader(CommandBehavior.SchemaOnly))
					for (int i = 0; i < rd.FieldCount; i++)
						cols.Add("[" + rd.GetName(i) + "] " + rd.GetDataTypeName(i));
				connection.Exec("CREATE TABLE " + st.Target + " (" + string.Join(", ", cols.ToArray()) + ")");
				using (SqliteCommand c = Sqlite("INSERT INTO " + st.Target + " " + st.Sql, st.ParamCount))
					return c.ExecuteNonQuery();
			}
			using (SqliteCommand c = Sqlite(st.Sql, st.ParamCount))
				return c.ExecuteNonQuery();
		}

		public override int ExecuteNonQuery()
		{
			try
			{
				return Run(Statement());
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message, e);
			}
		}

		public override object ExecuteScalar()
		{
			using (OleDbDataReader rd = ExecuteReader())
				return rd.Read() ? rd.GetValue(0) : null;
		}

		public new OleDbDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
		{
			SqliteCommand c = null;
			try
			{
				JetStatement st = Statement();
				string sql = st.Sql;
				if (!sql.TrimStart().StartsWith("SELECT", StringComparison.OrdinalIgnoreCase))
					connection.Start();
				if (st.Kind != JetKind.Plain)
				{
					Run(st);
					sql = "SELECT NULL WHERE 0";
				}
				c = Sqlite(sql, st.Kind == JetKind.Plain ? st.ParamCount : 0);
				return new OleDbDataReader(c, c.ExecuteReader(behavior & ~CommandBehavior.CloseConnection), behavior, connection);
			}
			catch (SqliteException e)
			{
				if (c != null) c.Dispose();
				throw new OleDbException(e.Message, e);
			}
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			return ExecuteReader(behavior);
		}
	}

	public sealed class OleDbParameter : DbParameter, ICloneable
	{
		OleDbType type = OleDbType.VarWChar;
		object value;

		public OleDbParameter() { }
		public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }
		public OleDbParameter(string name, OleDbType dataType) { ParameterName = name; OleDbType = dataType; }
		public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType) { Size = size; }
		public OleDbParameter(string name, OleDbType dataType, int size, string srcColumn) : this(name, dataType, size) { SourceColumn = srcColumn; }
		public OleDbParameter(string parameterName, OleDbType dbType, int size, ParameterDirection direction, bool isNullable,
			byte precision, byte scale, string srcColumn, DataRowVersion srcVersion, object value)
			: this(parameterName, dbType, size, srcColumn)
		{
			Direction = direction;
			IsNullable = isNullable;
			Precision = precision;
			Scale = scale;
			SourceVersion = srcVersion;
			Value = value;
		}

		public OleDbType OleDbType { get { return type; } set { type = value; } }

		public override DbType DbType
		{
			get
			{
				// Types not listed, such as Currency or BigInt, read back as String here, whereas
				// OleDb gives their matching DbType.
				switch (type)
				{
					case OleDbType.Boolean: return DbType.Boolean;
					case OleDbType.SmallInt: return DbType.Int16;
					case OleDbType.Integer: return DbType.Int32;
					case OleDbType.Double: return DbType.Double;
					case OleDbType.Single: return DbType.Single;
					case OleDbType.Date: return DbType.DateTime;
					default: return DbType.String;
				}
			}
			set
			{
				switch (value)
				{
					case DbType.Boolean: type = OleDbType.Boolean; break;
					case DbType.Int16: type = OleDbType.SmallInt; break;
					// Int64 becomes Integer here, whereas OleDb maps it to BigInt; any type not
					// listed, such as Decimal or Currency, falls to VarWChar.
					case DbType.Int32: case DbType.Int64: type = OleDbType.Integer; break;
					case DbType.Double: type = OleDbType.Double; break;
					case DbType.Single: type = OleDbType.Single; break;
					case DbType.DateTime: case DbType.Date: type = OleDbType.Date; break;
					default: type = OleDbType.VarWChar; break;
				}
			}
		}

		public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
		public override bool IsNullable { get; set; }
		public override string ParameterName { get; set; } = "";
		public override byte Precision { get; set; }
		public override byte Scale { get; set; }
		public override int Size { get; set; }
		public override string SourceColumn { get; set; } = "";
		public override bool SourceColumnNullMapping { get; set; }
		public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
		/// <summary>
		/// Setting Value leaves OleDbType unchanged (VarWChar by default) in this stub, whereas
		/// OleDb infers the type from the value unless one was set explicitly.
		/// </summary>
		public override object Value { get { return value; } set { this.value = value; } }
		public override void ResetDbType() { type = OleDbType.VarWChar; }
		public override string ToString() { return ParameterName; }

		public object Clone()
		{
			return new OleDbParameter(ParameterName, type, Size, Direction, IsNullable, Precision, Scale, SourceColumn, SourceVersion, value)
			{ SourceColumnNullMapping = SourceColumnNullMapping };
		}
	}

	public sealed class OleDbParameterCollection : DbParameterCollection
	{
		readonly List<OleDbParameter> items = new List<OleDbParameter>();

		public new OleDbParameter this[int index] { get { return items[index]; } set { items[index] = value; } }
		public new OleDbParameter this[string name] { get { return items[IndexOf(name)]; } set { items[IndexOf(name)] = value; } }
		public override int Count { get { return items.Count; } }
		public override object SyncRoot { get { return items; } }

		public OleDbParameter Add(OleDbParameter value) { items.Add(value); return value; }
		public override int Add(object value) { items.Add((OleDbParameter)value); return items.Count - 1; }
		public OleDbParameter Add(string name, OleDbType type) { return Add(new OleDbParameter(name, type)); }
		public OleDbParameter Add(string name, OleDbType type, int size, string sourceColumn) { return Add(new OleDbParameter(name, type, size, sourceColumn)); }
		public OleDbParameter AddWithValue(string name, object value) { return Add(new OleDbParameter(name, value)); }
		public void AddRange(OleDbParameter[] values) { items.AddRange(values); }
		public override void AddRange(Array values) { foreach (object v in values) Add(v); }
		public override void Clear() { items.Clear(); }
		public override bool Contains(object value) { return items.Contains(value as OleDbParameter); }
		public override bool Contains(string value) { return IndexOf(value) >= 0; }
		public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
		public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
		public override int IndexOf(object value) { return items.IndexOf(value as OleDbParameter); }
		public override int IndexOf(string parameterName) { return items.FindIndex(p => p.ParameterName == parameterName); }
		public override void Insert(int index, object value) { items.Insert(index, (OleDbParameter)value); }
		public override void Remove(object value) { items.Remove(value as OleDbParameter); }
		public override void RemoveAt(int index) { items.RemoveAt(index); }
		public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }
		protected override DbParameter GetParameter(int index) { return items[index]; }
		protected override DbParameter GetParameter(string parameterName) { return items[IndexOf(parameterName)]; }
		protected override void SetParameter(int index, DbParameter value) { items[index] = (OleDbParameter)value; }
		protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = (OleDbParameter)value; }
	}
}
