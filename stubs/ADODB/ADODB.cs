// Stand-in for ADODB, the ActiveX Data Objects COM library (stubs/ADODB), as the code uses it for bulk inserts:
// a Connection on a Jet database, a Recordset opened on "SELECT * FROM t WHERE 1=2" to learn the fields,
// AddNew(names, values) and UpdateBatch, which INSERTs the added rows into t through the Jet stand-in.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace ADODB
{
	public enum CursorTypeEnum { adOpenKeyset = 1 }
	public enum LockTypeEnum { adLockBatchOptimistic = 4 }
	public enum AffectEnum { adAffectAll = 3 }

	public class Connection
	{
		internal OleDbConnection Jet;

		/// <summary>
		/// This stub ignores UserID, Password and Options and opens an OleDbConnection with the
		/// connection string alone, whereas ADODB's Connection.Open passes UserID and Password to
		/// the provider.
		/// </summary>
		public void Open(string ConnectionString, string UserID, string Password, int Options)
		{
			Jet = new OleDbConnection(ConnectionString);
			Jet.Open();
		}

		public void Close()
		{
			Jet.Close();
		}
	}

	public class ConnectionClass : Connection { }

	public class Field
	{
		internal Field(string name) { Name = name; }

		public string Name { get; private set; }
	}

	public class Fields
	{
		internal readonly List<Field> List = new List<Field>();

		public int Count { get { return List.Count; } }
		/// <summary>
		/// Only a numeric index works here, because a field name makes Convert.ToInt32 throw;
		/// ADODB's Fields accepts either a name or an index.
		/// </summary>
		public Field this[object Index] { get { return List[Convert.ToInt32(Index)]; } }
	}

	public class Recordset
	{
		Connection connection;
		string table;
		readonly Fields fields = new Fields();
		readonly List<KeyValuePair<object[], object[]>> added = new List<KeyValuePair<object[], object[]>>();

		public Fields Fields { get { return fields; } }

		public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options)
		{
			connection = (Connection)ActiveConnection;
			OleDbCommand cmd = connection.Jet.CreateCommand();
			cmd.CommandText = (string)Source;
			using (OleDbDataReader rd = cmd.ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo))
			{
				DataTable schema = rd.GetSchemaTable();
				for (int i = 0; i < rd.FieldCount; i++)
					fields.List.Add(new Field(rd.GetName(i)));
				table = (string)schema.Rows[0]["BaseTableName"];
			}
		}

		public void AddNew(object FieldList, object Values)
		{
			added.Add(new KeyValuePair<object[], object[]>((object[])((object[])FieldList).Clone(), (object[])((object[])Values).Clone()));
		}

		public void UpdateBatch(AffectEnum AffectRecords)
		{
			foreach (KeyValuePair<object[], object[]> row in added)
			{
				OleDbCommand cmd = connection.Jet.CreateCommand();
				List<string> names = new List<string>(), marks = new List<string>();
				for (int i = 0; i < row.Key.Length; i++)
				{
					names.Add("[" + row.Key[i] + "]");
					marks.Add("?");
					cmd.Parameters.AddWithValue((string)row.Key[i], row.Value[i]);
				}
				cmd.CommandText = "INSERT INTO [" + table + "] (" + string.Join(", ", names.ToArray()) + ") VALUES (" + string.Join(", ", marks.ToArray()) + ")";
				cmd.ExecuteNonQuery();
			}
			added.Clear();
		}

		public void Close()
		{
			added.Clear();
		}
	}

	public class RecordsetClass : Recordset { }
}
