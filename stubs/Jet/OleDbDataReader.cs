// Stand-in for the Jet OLEDB 4.0 provider (stubs/Jet): OleDbDataReader reads SQLite rows as Jet gives them:
// the .NET types of Jet's columns (Long = Int32, YesNo = Boolean, ...), DBTYPE_* type names, and a schema
// table with Jet's ProviderType and ColumnSize, and with KeyInfo the key as Jet gives it.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbDataReader : DbDataReader
	{
		readonly SqliteCommand command;
		readonly SqliteDataReader rd;
		readonly CommandBehavior behavior;
		readonly OleDbConnection connection;
		readonly OleDbType[] types;
		readonly int[] sizes;
		bool closed;

		internal OleDbDataReader(SqliteCommand command, SqliteDataReader rd, CommandBehavior behavior, OleDbConnection connection)
		{
			this.command = command;
			this.rd = rd;
			this.behavior = behavior;
			this.connection = connection;
			connection.Readers.Add(this);
			types = new OleDbType[rd.FieldCount];
			sizes = new int[rd.FieldCount];
			for (int i = 0; i < types.Length; i++)
			{
				types[i] = JetSql.TypeOf(rd.GetDataTypeName(i), out sizes[i]);
				if (types[i] == OleDbType.Empty)
				{
					// an expression: the type of the value SQLite gives
					Type t = rd.GetFieldType(i);
					types[i] = t == typeof(long) || t == typeof(int) ? OleDbType.Integer
						: t == typeof(double) ? OleDbType.Double
						: t == typeof(byte[]) ? OleDbType.LongVarBinary : OleDbType.VarWChar;
					sizes[i] = types[i] == OleDbType.VarWChar ? 255 : types[i] == OleDbType.Double ? 8 : 4;
				}
			}
		}

		public override int Depth { get { return 0; } }
		public override int FieldCount { get { return types.Length; } }
		public override bool HasRows { get { return rd.HasRows; } }
		public override bool IsClosed { get { return closed; } }
		public override int RecordsAffected { get { return rd.RecordsAffected; } }
		public override object this[int ordinal] { get { return GetValue(ordinal); } }
		public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

		public override void Close()
		{
			if (closed) return;
			closed = true;
			connection.Readers.Remove(this);
			rd.Close();
			command.Dispose();
			if ((behavior & CommandBehavior.CloseConnection) != 0)
				connection.Close();
		}

		public override bool Read() { return rd.Read(); }
		/// <summary>
		/// Always false and never moves on, whereas .NET's reader moves to the provider's next
		/// result set when there is one.
		/// </summary>
		public override bool NextResult() { return false; }
		public override string GetName(int ordinal) { return rd.GetName(ordinal); }
		public override string GetDataTypeName(int ordinal) { return JetSql.TypeName(types[ordinal]); }
		public override Type GetFieldType(int ordinal) { return JetSql.ClrType(types[ordinal]); }
		public override bool IsDBNull(int ordinal) { return types[ordinal] != OleDbType.Boolean && rd.IsDBNull(ordinal); }

		public override int GetOrdinal(string name)
		{
			for (int i = 0; i < types.Length; i++)
				if (rd.GetName(i) == name) return i;
			for (int i = 0; i < types.Length; i++)
				if (string.Equals(rd.GetName(i), name, StringComparison.OrdinalIgnoreCase)) return i;
			throw new IndexOutOfRangeException(name);
		}

		public override object GetValue(int ordinal)
		{
			object v = rd.GetValue(ordinal);
			if (v is DBNull && types[ordinal] == OleDbType.Boolean)
				return false;		// a Jet Yes/No is never Null
			try
			{
				return JetSql.ToJet(v, types[ordinal]);
			}
			catch (OverflowException)
			{
				return v;
			}
		}

		public override int GetValues(object[] values)
		{
			int n = Math.Min(values.Length, types.Length);
			for (int i = 0; i < n; i++)
				values[i] = GetValue(i);
			return n;
		}

		public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal)); }
		public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
		public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal)); }
		public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal)); }
		public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
		public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
		public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
		public override Guid GetGuid(int ordinal) { return rd.GetGuid(ordinal); }
		public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
		public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
		public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
		public override string GetString(int ordinal) { return (string)GetValue(ordinal); }
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return rd.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return rd.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

		public override DataTable GetSchemaTable()
		{
			DataTable s = rd.GetSchemaTable();
			for (int i = 0; i < s.Rows.Count && i < types.Length; i++)
			{
				DataRow r = s.Rows[i];
				r["DataType"] = JetSql.ClrType(types[i]);
				r["ProviderType"] = (int)types[i];
				r["ColumnSize"] = sizes[i];
				r["IsLong"] = types[i] == OleDbType.LongVarWChar || types[i] == OleDbType.LongVarBinary;
			}
			if ((behavior & CommandBehavior.KeyInfo) != 0)
				UniqueIndexKey(s);
			foreach (DataRow r in s.Rows)
				if ("main".Equals(r["BaseCatalogName"]))
					r["BaseCatalogName"] = DBNull.Value;
			s.AcceptChanges();
			return s;
		}

		/// <summary>Jet gives the columns of a unique index as the key of a table that has no primary key (the
		/// installer keys EL so), as OleDbCommandBuilder needs for its update and delete commands.</summary>
		void UniqueIndexKey(DataTable s)
		{
			Dictionary<string, List<DataRow>> tables = new Dictionary<string, List<DataRow>>();
			foreach (DataRow r in s.Rows)
			{
				string t = r["BaseTableName"] as string;
				if (t == null || !"main".Equals(r["BaseCatalogName"])) continue;
				if (!tables.ContainsKey(t)) tables[t] = new List<DataRow>();
				tables[t].Add(r);
			}
			foreach (KeyValuePair<string, List<DataRow>> t in tables)
			{
				if (t.Value.Exists(r => true.Equals(r["IsKey"]))) continue;
				Dictionary<string, List<string>> unique = new Dictionary<string, List<string>>();
				foreach (object[] ix in connection.Indexes(t.Key))
					if ((bool)ix[3])
					{
						if (!unique.ContainsKey((string)ix[1])) unique[(string)ix[1]] = new List<string>();
						unique[(string)ix[1]].Add((string)ix[5]);
					}
				foreach (List<string> cols in unique.Values)
				{
					List<DataRow> key = t.Value.FindAll(r => cols.Exists(c => string.Equals(c, r["BaseColumnName"] as string, StringComparison.OrdinalIgnoreCase)));
					if (key.Count != cols.Count) continue;
					foreach (DataRow r in key)
					{
						r["IsKey"] = true;
						r["IsUnique"] = cols.Count == 1;
					}
					break;
				}
			}
		}
	}
}
