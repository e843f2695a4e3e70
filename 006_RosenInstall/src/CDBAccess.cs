/*
 * Copies and maintains data between Jet (.mdb) databases over OLE DB, with one CDBAccess instance
 * per database file. The constructor or SetDB builds a Jet 4.0 connection string, DBConnect opens
 * it and sets the open flag that most methods check before using m_Con, and DBClose releases the
 * connection again. Rows travel as CDictionary objects keyed by column name: the *Read methods
 * fill them according to each column's OLE DB type, and the *Write methods turn them back into
 * INSERT or UPDATE text. The copy methods without a Read or Write suffix run on a source instance
 * and hand each row to the matching Write method of a target instance, which inserts it when a
 * lookup on the key columns finds nothing and otherwise either updates the row or leaves it alone.
 * The R_ methods keep the year-suffixed MAP_VIEW tables, MAP_VIEW_RESTORE, MAP_INSTALL, S_合併市区町村,
 * AttMdb, MAP_PATH and TOWNⅡ consistent when codes are installed, merged or unmerged.
 */
namespace RosenInstall
{
	using System;
	using System.Windows.Forms;
	using System.Collections;
	using System.Data;
	using System.Data.OleDb;
	using System.IO;

	/// <summary>
	/// CDBAccess の概要の説明をします。
	/// </summary>
	public class CDBAccess
	{
		/// <summary>
		/// Connection opened by DBConnect and released by DBClose; it is null before the first
		/// successful open and after closing. Every command in this class is built on it, so
		/// DBConnect must have succeeded before any read or write runs. Read methods close their
		/// reader in finally because the writer that follows needs the connection free for its own
		/// command.
		/// </summary>
		protected OleDbConnection m_Con;
		/// <summary>
		/// Jet 4.0 OLE DB connection string, rebuilt by the constructor and by each SetDB overload
		/// and read by DBConnect and StrCon. Changing it has no effect on a connection that is
		/// already open.
		/// </summary>
		private string m_DBConnect;
		/// <summary>
		/// Folder of the database file, kept without a trailing backslash by the constructor and
		/// the two-argument SetDB. Besides locating the file in DBConnect, source instances read it
		/// through targetDB.TargetPath to rewrite ファイルパス fields and Data Source items so that they
		/// point into this folder.
		/// </summary>
		private string m_TargetPath;
		/// <summary>
		/// File name part of the database path, combined with m_TargetPath in DBConnect and
		/// TargetFullPath.
		/// </summary>
		private string m_TargetFile;
		/// <summary>
		/// True only between a successful DBConnect and DBClose. Most public methods return false
		/// at once while it is false, without running SQL; the AttMdb, MAP_PATH, TOWNⅡ, CREATE
		/// TABLE and counting helpers use m_Con without this check and fail with an exception on a
		/// null connection instead.
		/// </summary>
		private bool m_DBOpenFlg;
		/// <summary>
		/// One message dialog reused by every error path that reports instead of throwing.
		/// ShowDialog is modal, so processing stops until the user closes the message.
		/// </summary>
		private frmMessage m_frmMessage;
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CDBAccess()
			: this("", "")
		{
		}
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="TargetPath"></param>
		/// <param name="TargetFile"></param>
		public CDBAccess(string TargetPath, string TargetFile)
		{
			// Separator trimmed from both sides of the join below.
			string StripChars = "\\";
			m_DBOpenFlg = false;
			// Trailing backslashes are trimmed from the folder and leading ones from the file
			// name, so exactly one separator joins them: D:\x\ and \a.mdb become D:\x and a.mdb,
			// giving Data Source=D:\x\a.mdb.
			m_TargetPath = TargetPath.TrimEnd(StripChars.ToCharArray());
			m_TargetFile = TargetFile.TrimStart(StripChars.ToCharArray());
			m_DBConnect = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + m_TargetPath + "\\" + m_TargetFile;
			// The dialog is created once per instance and shared by all error messages.
			m_frmMessage = new frmMessage();
		}
		/// <summary>
		/// DB Setup
		/// </summary>
		/// <param name="TargetPath"></param>
		/// <param name="TargetFile"></param>
		public void SetDB(string TargetPath, string TargetFile)
		{
			string StripChars = "\\"; ;
			// Same normalisation as the constructor. Only the stored parts and the connection
			// string change, so an already open connection keeps using the old file until DBClose
			// and DBConnect are called again.
			m_TargetPath = TargetPath.TrimEnd(StripChars.ToCharArray());
			m_TargetFile = TargetFile.TrimStart(StripChars.ToCharArray());
			m_DBConnect = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + m_TargetPath + "\\" + m_TargetFile;
		}
		/// <summary>
		/// Takes one full file path instead of folder and name. The connection string uses the path
		/// unchanged, while Path.GetDirectoryName and Path.GetFileName split it for the existence
		/// check in DBConnect and for the properties.
		/// </summary>
		public void SetDB(string TargetFile)
		{
			m_TargetPath = Path.GetDirectoryName(TargetFile);
			m_TargetFile = Path.GetFileName(TargetFile);
			m_DBConnect = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + TargetFile;
		}

		/// <summary>
		/// DB Connect
		/// </summary>
		public bool DBConnect()
		{
			// The file is checked first so that a missing database yields false instead of an
			// exception; the check uses the stored folder and file parts rather than the
			// connection string.
			string sPath = System.IO.Path.Combine(m_TargetPath, m_TargetFile);
			if(File.Exists(sPath) == false)
			{
				return false;
			}
			m_Con = new OleDbConnection(m_DBConnect);
			try
			{
				m_Con.Open();
			}
			catch
			{
				// When Open fails, the half-built connection is disposed and cleared so that
				// DBClose and the flag checks see no connection, then the original exception is
				// rethrown to the caller.
				m_Con.Dispose();
				m_Con = null;
				m_DBOpenFlg = false;
				throw;
			}
			// Reached only after Open succeeded; this flag is what the other methods test.
			m_DBOpenFlg = true;
			return true;
		}
		/// <summary>
		/// DB Close
		/// </summary>
		public void DBClose()
		{
			// Does nothing when no connection exists, so it may follow a failed or skipped
			// DBConnect. The flag is cleared only here and in the failure path of DBConnect.
			if(m_Con != null)
			{
				m_Con.Close();
				m_Con.Dispose();
				m_Con = null;
				m_DBOpenFlg = false;
			}
		}
		/// <summary>
		/// 文字列パラメータを追加する(nullは空文字)
		/// </summary>
		private static void AddTextParam(OleDbCommand com, string value)
		{
			// OLE DB binds ? placeholders by position, so the generated names @p0, @p1 and so on
			// only need to differ, and the calls must come in the same order as the placeholders
			// in the SQL. A null value is replaced by an empty string so every placeholder
			// receives a value.
			com.Parameters.AddWithValue("@p" + com.Parameters.Count.ToString(), value == null ? "" : value);
		}
		/// <summary>
		/// Appends one ArrayList per 接続情報 row to coninfos, holding 種類 as Int16, 名称 and 接続文字 in that
		/// order. Returns true when at least one row was added and false when the database is
		/// closed or nothing matched. Entries already in coninfos are kept, so callers pass a fresh
		/// list when they use the count as an existence test.
		/// </summary>
		public bool M_ConnectInfRead(ArrayList coninfos, string kind)
		{
			bool retflg = false;
			ArrayList arrConinf = null;
			if(m_DBOpenFlg == false)
				return retflg;

			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			ssql.Append("SELECT * From 接続情報");
			// kind is pasted into the SQL without quotes, so it must be the numeric text of a 種類
			// value; null reads every row, and ORDER BY is added only in the filtered case.
			if(kind != null)
			{
				ssql.Append(" WHERE 種類=");
				ssql.Append(kind);
				ssql.Append(" ORDER BY 種類");
			}
			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				odr = com.ExecuteReader();
			}
			catch
			{
				// If the query itself fails, the command is disposed here before the exception is
				// rethrown; once a reader exists, the finally below takes over cleanup.
				com.Dispose();
				throw;
			}
			try
			{
				while(odr.Read())
				{
					// Rows whose first or second column is null are skipped. The check goes by
					// column position while the values are read by name, so it relies on the
					// table's column order.
					if(!odr.IsDBNull(0) && !odr.IsDBNull(1))
					{
						arrConinf = new ArrayList();
						// 種類 passes through its text form into Int16; a value outside -32768 to
						// 32767 throws OverflowException and ends the read.
						arrConinf.Add(Convert.ToInt16(odr["種類"].ToString()));
						arrConinf.Add((string)odr["名称"]);
						arrConinf.Add((string)odr["接続文字"]);
						coninfos.Add(arrConinf);
						retflg = true;
					}
				}
			}
			finally
			{
				// The reader is closed before the command is disposed so the connection is free
				// again for the INSERT or UPDATE that callers such as M_ConnectInfWrite run next.
				odr.Close();
				com.Dispose();
			}
			return retflg;
		}
		/// <summary>
		/// Upserts one connection entry given as the three-element list that M_ConnectInfRead
		/// produces. An existing row with the same 種類 only gets its 接続文字 replaced; 名称 is written
		/// only when the row is inserted.
		/// </summary>
		public bool M_ConnectInfWrite(ArrayList coninf)
		{
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			bool retflg = false;
			ArrayList coninfos = new ArrayList();

			if(m_DBOpenFlg == false)
				return retflg;
			// The existence check reuses M_ConnectInfRead, so coninf[0] must be numeric text as
			// described there; any match selects the UPDATE.
			M_ConnectInfRead(coninfos, coninf[0].ToString());
			if(coninfos.Count == 0)
			{
				ssql.Append("INSERT INTO 接続情報(");
				ssql.Append(" 種類");
				ssql.Append(",名称");
				ssql.Append(",接続文字");
				ssql.Append(")VALUES(");
				// 種類 is written bare as a number, while 名称 and 接続文字 are wrapped in single quotes
				// as they are.
				ssql.Append(coninf[0].ToString());
				ssql.Append(",'");
				ssql.Append(coninf[1].ToString());
				ssql.Append("'");
				ssql.Append(",'");
				ssql.Append(coninf[2].ToString());
				ssql.Append("'");
				ssql.Append(")");
			}
			else
			{
				ssql.Append("UPDATE 接続情報 SET ");
				ssql.Append(" 接続文字 = '");
				ssql.Append(coninf[2].ToString());
				ssql.Append("'");
				ssql.Append(" WHERE 種類 = ");
				ssql.Append(coninf[0].ToString());
			}
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				// ExecuteScalar runs the INSERT or UPDATE and its result is ignored. retflg is set
				// in finally, so the method returns true whenever the statement ran, and an
				// exception still propagates after the command is disposed.
				com.ExecuteScalar();
			}
			finally
			{
				retflg = true;
				com.Dispose();
			}
			return retflg;
		}
		/// <summary>
		/// Copies every 接続情報 row of this database into targetDB, rewriting the Data Source item of
		/// each connection string so that it names the same file inside targetDB's folder. Each row
		/// is upserted by 種類 through targetDB.M_ConnectInfWrite, which replaces only 接続文字 when the
		/// row exists there.
		/// </summary>
		public bool M_ConnectInfPath(CDBAccess targetDB)
		{
			bool retflg = false;
			string Connect = ";";
			string ds = "Data Source=";
			string strip = "\\";
			ArrayList coninfos = new ArrayList(); ;

			if(m_DBOpenFlg == false)
				return retflg;
			M_ConnectInfRead(coninfos, null);
			foreach(ArrayList coninfo in coninfos)
			{
				string Str = coninfo[2].ToString();
				// Splitting on ';' yields the items of the connection string; the Data Source item
				// is recognised after leading spaces are trimmed.
				string[] Table = Str.Split(Connect.ToCharArray());
				for(int Down=0; Down < Table.Length;Down++)
				{
					string Buff = Table[Down].TrimStart(null);
					if(Buff.StartsWith(ds))
					{
						// Everything up to and including the last backslash is dropped, leaving
						// the file name. Example: Data Source=D:\old\a.mdb gives a.mdb, and the
						// item becomes Data Source= followed by Path.Combine(targetDB.TargetPath,
						// "a.mdb").
						int index = Buff.LastIndexOf(strip);
						string targetfil = Buff.Remove(0,index + 1);
						Table[Down] = ds + Path.Combine(targetDB.TargetPath, targetfil);
					}
				}
				string DataSource = null;
				// Rejoins the items with ';' in their original order. Items that were not replaced
				// keep their original text, including leading spaces, because only the trimmed
				// copy Buff was tested.
				for(int Down=0; Down < Table.Length;Down++)
				{
					if(Down != 0)
					{
						DataSource += Connect;
					}
					DataSource += Table[Down];
				}
				if(DataSource != null)
				{
					// The list element is changed in place before being written, so coninfos holds
					// the rewritten connection strings afterwards.
					coninfo[2] = DataSource;
					targetDB.M_ConnectInfWrite(coninfo);
				}
			}
			return retflg;
		}
		//****************
		//市区町村範囲
		//****************
		public bool M_MapAreaInfRead(ref ArrayList coninfos, string kind)
		{
			// Reads 市区町村範囲 rows into CDictionary objects keyed by column name and appends them to
			// coninfos. Unlike most readers it returns true even when no row matched, with false
			// only for a closed database, so callers such as R_MapInstall test coninfos.Count
			// instead.
			bool retflg = false;
			if(m_DBOpenFlg == false)
				return retflg;

			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			ssql.Append("SELECT * From 市区町村範囲");
			if(kind != null)
			{
				// kind is inserted unquoted and compared with 都道府県市区町村コード; null lists the whole
				// table. C_MapAreaInfRead is the variant that quotes the code.
				ssql.Append(" WHERE 都道府県市区町村コード =");
				ssql.Append(kind);
				ssql.Append(" ORDER BY 都道府県市区町村コード");
			}
			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				odr = com.ExecuteReader();
			}
			catch
			{
				com.Dispose();
				throw;
			}
			try
			{
				while(odr.Read())
				{
					CDictionary coninf = new CDictionary();
					for(int i=0;i < odr.FieldCount;i++)
					{
						// Each column is converted by its OLE DB type name: UI1 to Byte, BOOL to
						// Boolean, I4 and I2 to Int32, R4 and R8 to Double, WVARCHAR to String,
						// and a DBNull of any of these to a null entry. Columns of any other type
						// get no key at all, so the write methods never see them and they are left
						// out of every INSERT or UPDATE built from this dictionary.
						switch(odr.GetDataTypeName(i))
						{
							case "DBTYPE_UI1":
								if(!odr.IsDBNull(i))
								{
									// Values go through their text form before conversion, so
									// Convert applies the current culture's number and boolean
									// parsing.
									coninf.Add(odr.GetName(i), Convert.ToByte(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_BOOL":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToBoolean(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I4":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I2":
								if(!odr.IsDBNull(i))
								{
									// I2 columns are widened to Int32 here; M_MapAreaInfWrite
									// writes Int32 values but has no case for Int16, so this
									// widening is what keeps such columns in the written row.
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_R4":
							case "DBTYPE_R8":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToDouble(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_WVARCHAR":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), odr[odr.GetName(i)].ToString());
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
						}	//switch(odr.GetDataTypeName(i))

					}	//for(int i=0;i < odr.FieldCount;i++)
					// The dictionary is added after all its columns are filled, so every entry
					// holds one complete row.
					coninfos.Add(coninf);
					retflg = true;
				}	//while(odr.Read())
			}	//try
			finally
			{
				odr.Close();
				com.Dispose();
			}
			return true;
		}	//public bool M_MapAreaInfRead(ref ArrayList coninfos, string kind)
		/// <summary>
		/// Upserts one 市区町村範囲 row keyed by 都道府県市区町村コード. The column lists are built from the
		/// dictionary's keys, so the statement's shape follows whatever reader produced the
		/// dictionary.
		/// </summary>
		public bool M_MapAreaInfWrite(CDictionary coninf)
		{
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			bool retflg = false;
			ArrayList coninfos = new ArrayList();
			bool DataSet = false;
			if(m_DBOpenFlg == false)
				return retflg;
			// The existence test is an exact lookup on the code; coninf must contain that key with
			// a non-null value, because ToString on null throws.
			M_MapAreaInfRead(ref coninfos, coninf["都道府県市区町村コード"].ToString());
			if(coninfos.Count == 0)
			{
				// sparam collects the VALUES list in step with the column list in ssql, so the
				// n-th column name always meets the n-th value.
				System.Text.StringBuilder sparam = new System.Text.StringBuilder();
				ssql.Append("INSERT INTO 市区町村範囲(");
				foreach(string s in coninf.Keys)
				{
					// Null entries are left out of both lists, so the column takes its table
					// default on insert and keeps its stored value on update.
					if(coninf[s] != null)
					{
						switch(coninf[s].GetType().ToString())
						{
							case "System.Byte":
							case "System.Boolean":
							case "System.Int32":
							case "System.Double":
								// DataSet records whether a column has been written yet: the first
								// item is preceded by a space and each later one by a comma.
								// Example: entries A=1 and B="x" give INSERT INTO 市区町村範囲(
								// A,B)VALUES( 1,'x').
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" ");
									sparam.Append(coninf[s].ToString());
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",");
									sparam.Append(coninf[s].ToString());
								}
								break;
							// String values are wrapped in single quotes and inserted as they are;
							// numbers, booleans and bytes are written as their ToString text.
							case "System.String":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" '");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",'");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
								}
								break;
						}	//switch(coninf[s].GetType().ToString())
					}
				}	//foreach(string s in coninf.Keys)
				ssql.Append(")VALUES(");
				ssql.Append(sparam.ToString());
				ssql.Append(")");
			}
			else
			{
				// The UPDATE rewrites every non-null column with the same type handling, including
				// the key column itself, which is set to the value it is matched by.
				ssql.Append("UPDATE 市区町村範囲 SET ");
				foreach(string s in coninf.Keys)
				{
					if(coninf[s] != null)
					{
						switch(coninf[s].GetType().ToString())
						{
							case "System.Byte":
							case "System.Boolean":
							case "System.Int32":
							case "System.Double":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									ssql.Append("=");
									ssql.Append(coninf[s].ToString());
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									ssql.Append("=");
									ssql.Append(coninf[s].ToString());
								}
								break;
							case "System.String":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									ssql.Append("='");
									ssql.Append(coninf[s].ToString());
									ssql.Append("'");
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									ssql.Append("='");
									ssql.Append(coninf[s].ToString());
									ssql.Append("'");
								}
								break;
						}	//switch(coninf[s].GetType().ToString())
					}
				}	//foreach(string s in coninf.Keys)
				// The WHERE clause is appended only when at least one column was set.
				if(DataSet == true)
				{
					ssql.Append(" WHERE 都道府県市区町村コード = ");
					ssql.Append(coninf["都道府県市区町村コード"].ToString());
				}
			}	//if(coninfos.Count == 0)
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				com.ExecuteScalar();
			}
			finally
			{
				// retflg is set in finally, so the method returns true once the statement has run;
				// an exception still reaches the caller after the command is disposed.
				retflg = true;
				com.Dispose();
			}
			return retflg;
		}	//public bool M_MapAreaInfWrite(CDictionary coninf)
		/// <summary>
		/// Copies every 市区町村範囲 row of this database into targetDB, where each row is inserted or
		/// updated by its code through M_MapAreaInfWrite.
		/// </summary>
		public bool M_MapArea(CDBAccess targetDB)
		{
			bool retflg = false;
			ArrayList coninfos = new ArrayList();
			if(m_DBOpenFlg == false)
				return retflg;
			M_MapAreaInfRead(ref coninfos, null);
			foreach(CDictionary coninfo in coninfos)
			{
				targetDB.M_MapAreaInfWrite(coninfo);
			}
			return retflg;
		}
		//****************
		//図
		//****************
		public bool M_MapFigureRead(ArrayList coninfos, string kind)
		{
			// Reads 図 rows into CDictionary objects appended to coninfos; a non-null kind is
			// matched as a quoted ファイル名. Only I4 and I2 columns, both as Int32, and WVARCHAR
			// columns are kept, so a column of any other type is absent from the dictionaries.
			// Returns true when a row was added.
			bool retflg = false;
			CDictionary coninf = null;
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();

			if(m_DBOpenFlg == false)
				return retflg;

			ssql.Append("SELECT * From 図");
			if(kind != null)
			{
				ssql.Append(" WHERE ファイル名 ='");
				ssql.Append(kind.ToString());
				ssql.Append("' ORDER BY ファイル名");
			}
			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				odr = com.ExecuteReader();
			}
			catch
			{
				com.Dispose();
				throw;
			}
			try
			{
				while(odr.Read())
				{
					coninf = new CDictionary();
					for(int i=0;i < odr.FieldCount;i++)
					{
						switch(odr.GetDataTypeName(i))
						{
							case "DBTYPE_I4":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I2":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_WVARCHAR":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), odr[odr.GetName(i)].ToString());
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
						}	//switch(odr.GetDataTypeName(i))
					}	//for(int i=0;i < odr.FieldCount;i++)
					coninfos.Add(coninf);
					retflg = true;
				}	//while(odr.Read())
			}	//try
			finally
			{
				odr.Close();
				com.Dispose();
			}
			return retflg;
		}	//public bool M_MapFigureRead(ArrayList coninfos, string kind)
		/// <summary>
		/// 図の数
		/// </summary>
		/// <param name="nMap"></param>
		/// <param name="CityCode"></param>
		/// <returns></returns>
		private int GetMapFigureCount(Int16 nMap, string CityCode)
		{
			// Counts 図 rows whose 住所区分1 equals CityCode, quoted, and whose 種類 equals nMap, written
			// bare. It uses m_Con directly without the open-flag check; the cast below expects
			// COUNT(*) to come back as Int32.
			int n = 0;
			OleDbCommand oracom = m_Con.CreateCommand();
			oracom.CommandText = "SELECT COUNT(*) FROM 図 WHERE 住所区分1='" + CityCode + "'"
				+ " AND 種類=" + nMap.ToString();
			OleDbDataReader odr = oracom.ExecuteReader();
			try
			{
				if(odr.Read())
				{
					n = (int)odr[0];
				}

			}
			finally
			{
				// Closing the reader in finally frees the connection even when reading fails; the
				// command is disposed only after a normal read.
				odr.Close();
			}
			oracom.Dispose();
			return n;
		}
		private void CreateInstallFiles(CDictionary InstallFiles, CDictionary InstallInfo)
		{
			// For each 図 row, records ファイル名 to 図番号 in the dictionary stored under
			// InstallInfo["登録"] and ファイル名 to a small dictionary of 図番号 and 座標系 in InstallFiles.
			// InstallInfo must already hold a CDictionary under 登録; the connection is used without
			// the open-flag check.
			OleDbCommand oracom = m_Con.CreateCommand();
			oracom.CommandText = "SELECT ファイル名,図番号,座標系 FROM 図";
			OleDbDataReader odr = oracom.ExecuteReader();
			try
			{
				CDictionary coninf;
				CDictionary items;
				while(odr.Read())
				{
					coninf = (CDictionary)InstallInfo["登録"];
					// 図番号 and 座標系 are parsed from their text form, so a null column becomes an
					// empty string and Convert.ToInt32 throws FormatException.
					coninf.Add(odr["ファイル名"].ToString(), Convert.ToInt32(odr["図番号"].ToString()));

					items = new CDictionary();
					items.Add("図番号", Convert.ToInt32(odr["図番号"].ToString()));
					items.Add("座標系", Convert.ToInt32(odr["座標系"].ToString()));
					InstallFiles.Add(odr["ファイル名"].ToString(), items);
				}	//while(odr.Read())
			}	//try
			finally
			{
				odr.Close();
			}
			oracom.Dispose();
		}	//private void CreateInstallFiles(CDictionary InstallFiles, CDictionary InstallInfo)

		/// <summary>
		/// Writes one 図 row with the caller choosing the statement: dbflg false builds an INSERT
		/// and true an UPDATE keyed by ファイル名. It skips the existence lookup of M_MapFigureWrite,
		/// which M_MapFigure relies on because it has already read the target rows itself.
		/// </summary>
		public bool M_MapFigureWriteEx(CDictionary coninf, bool dbflg)
		{
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			bool DataSet = false;
			ArrayList coninfos = new ArrayList();

			if(m_DBOpenFlg == false)
				return false;

			#region 図情報が無い場合、新規追加

			if(dbflg == false)
			{
				System.Text.StringBuilder sparam = new System.Text.StringBuilder();
				ssql.Append("INSERT INTO 図(");
				foreach(string s in coninf.Keys)
				{
					if(coninf[s] != null)
					{
						// Only Int32 and String values are written; values of any other type are
						// dropped from the statement in the same way as nulls.
						switch(coninf[s].GetType().ToString())
						{
							case "System.Int32":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" ");
									sparam.Append(coninf[s].ToString());
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",");
									sparam.Append(coninf[s].ToString());
								}
								break;
							case "System.String":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" '");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",'");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
								}
								break;
						}	//switch(coninf[s].GetType().ToString())
					}
				}	//foreach(string s in coninf.Keys)
				ssql.Append(")VALUES(");
				ssql.Append(sparam.ToString());
				ssql.Append(")");
			}
			#endregion
			else
			{
				ssql.Append("UPDATE 図 SET ");
				foreach(string s in coninf.Keys)
				{
					if(coninf[s] != null)
					{
						switch(coninf[s].GetType().ToString())
						{
							case "System.Int32":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									ssql.Append("=");
									ssql.Append(coninf[s].ToString());
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									ssql.Append("=");
									ssql.Append(coninf[s].ToString());
								}
								break;
							case "System.String":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									ssql.Append("='");
									ssql.Append(coninf[s].ToString());
									ssql.Append("'");
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									ssql.Append("='");
									ssql.Append(coninf[s].ToString());
									ssql.Append("'");
								}
								break;
						}	//switch(coninf[s].GetType().ToString())
					}
				}	//foreach(string s in coninf.Keys)
				if(DataSet)
				{
					// The key is quoted because ファイル名 is text; the row to change is found by this
					// value, which the SET list above also rewrites to itself.
					ssql.Append(" WHERE ファイル名 = '");
					ssql.Append(coninf["ファイル名"].ToString());
					ssql.Append("'");
				}
			}	//if(dbflg == false)
			// using disposes the command on success and on exception; true is returned only after
			// the statement ran, and any error reaches the caller.
			using(OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con))
			{
				com.ExecuteNonQuery();
				return true;

			}	//using(OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con))
		}	//public bool M_MapFigureWriteEx(CDictionary coninf, bool dbflg)
		/// <summary>
		/// Upserts one 図 row keyed by ファイル名: M_MapFigureRead decides between INSERT and UPDATE, and
		/// the statement is then built the same way as in M_MapFigureWriteEx.
		/// </summary>
		public bool M_MapFigureWrite(CDictionary coninf)
		{
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			bool DataSet = false;
			ArrayList coninfos = new ArrayList();

			if(m_DBOpenFlg == false)
				return false;
			// coninf must hold a non-null ファイル名. Every row with that name is returned, and any
			// match selects the UPDATE branch.
			M_MapFigureRead(coninfos, coninf["ファイル名"].ToString());

			#region 図情報が無い場合、新規追加

			if(coninfos.Count == 0)
			{
				System.Text.StringBuilder sparam = new System.Text.StringBuilder();
				ssql.Append("INSERT INTO 図(");
				foreach(string s in coninf.Keys)
				{
					if(coninf[s] != null)
					{
						switch(coninf[s].GetType().ToString())
						{
							case "System.Int32":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" ");
									sparam.Append(coninf[s].ToString());
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",");
									sparam.Append(coninf[s].ToString());
								}
								break;
							case "System.String":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" '");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",'");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
								}
								break;
						}	//switch(coninf[s].GetType().ToString())
					}
				}	//foreach(string s in coninf.Keys)
				ssql.Append(")VALUES(");
				ssql.Append(sparam.ToString());
				ssql.Append(")");
			}
			#endregion
			else
			{
				ssql.Append("UPDATE 図 SET ");
				foreach(string s in coninf.Keys)
				{
					if(coninf[s] != null)
					{
						switch(coninf[s].GetType().ToString())
						{
							case "System.Int32":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									ssql.Append("=");
									ssql.Append(coninf[s].ToString());
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									ssql.Append("=");
									ssql.Append(coninf[s].ToString());
								}
								break;
							case "System.String":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									ssql.Append("='");
									ssql.Append(coninf[s].ToString());
									ssql.Append("'");
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									ssql.Append("='");
									ssql.Append(coninf[s].ToString());
									ssql.Append("'");
								}
								break;
						}	//switch(coninf[s].GetType().ToString())
					}
				}	//foreach(string s in coninf.Keys)
				if(DataSet)
				{
					ssql.Append(" WHERE ファイル名 = '");
					ssql.Append(coninf["ファイル名"].ToString());
					ssql.Append("'");
				}
			}	//if(coninfos.Count == 0)
			using(OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con))
			{
				com.ExecuteNonQuery();
				return true;

			}	//using(OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con))
		}	//public bool M_MapFigureWrite(CDictionary coninf)
		/// <summary>
		/// 図情報のファイルパスをこのDBのパスに置き換えて登録する。
		/// </summary>
		/// <param name="targetDB"></param>
		/// <param name="InstallFiles"></param>
		/// <returns></returns>
		public bool M_MapFigurePath(CDBAccess targetDB, ref CDictionary InstallFiles)
		{
			// Copies all 図 rows of this database into targetDB with ファイルパス set to this database's
			// own folder, adding the TOPOGRA subfolder for 種類 15, and records each row under its
			// ファイル名 in InstallFiles.
			ArrayList coninfos = new ArrayList();
			if(m_DBOpenFlg == false)
				return false;
			M_MapFigureRead(coninfos, null);

			foreach(CDictionary coninfo in coninfos)
			{
				// The folder overwrites whatever path the source row held. The same dictionary is
				// then written to targetDB and stored in InstallFiles, so both see the rewritten
				// path.
				coninfo["ファイルパス"] = m_TargetPath;
				// Convert.ToInt32 turns a null 種類 into 0, so such rows keep the plain folder.
				if(Convert.ToInt32(coninfo["種類"]) == 15)
				{
					coninfo["ファイルパス"] = Path.Combine(coninfo["ファイルパス"].ToString(), "TOPOGRA");
				}
				targetDB.M_MapFigureWrite(coninfo);
				// InstallFiles receives the full row dictionary here, whereas M_MapFigure stores
				// only 図番号 and 座標系 for each file.
				InstallFiles.Add(coninfo["ファイル名"].ToString(), coninfo);
			}	//foreach(CDictionary coninfo in coninfos)
			return true;
		}	//public bool M_MapFigurePath(CDBAccess targetDB, ref CDictionary InstallFiles)
		/// <summary>
		/// 図更新
		/// </summary>
		/// <param name="SetUpInfo">新インストールの図情報</param>
		/// <param name="targetDB">現図情報</param>
		/// <param name="InstallFiles">鮮度が変わっていない除外する図</param>
		/// <param name="InstallInfo">上記以外に登録・削除する図</param>
		/// <returns></returns>
		public bool M_MapFigure(CSetUpInfo SetUpInfo, CDBAccess targetDB, CDictionary InstallFiles, CDictionary InstallInfo)
		{
			// Merges this database's 図 rows into targetDB and sorts every file name into the lists
			// inside InstallInfo: 登録 for files to install, 削除 for files whose earlier InstallFiles
			// entry is being replaced, and 除外 for files whose target copy exists and is not older.
			// InstallInfo must contain CDictionary objects under all three keys. SetUpInfo is not
			// read.
			ArrayList coninfos = new ArrayList();
			if(m_DBOpenFlg == false)
				return false;
			M_MapFigureRead(coninfos, null);
			foreach(CDictionary coninfo in coninfos)
			{
				ArrayList coninfosx = new ArrayList();
				// Target rows with the same ファイル名 decide below whether the source row updates them
				// or is inserted.
				targetDB.M_MapFigureRead(coninfosx, coninfo["ファイル名"].ToString());
				CDictionary items = new CDictionary();
				try
				{
					// items carries only 図番号 and 座標系. If either is null or not a number, the
					// conversion throws and the row is skipped entirely, without touching the
					// target or any list.
					items.Add("図番号", Convert.ToInt32(coninfo["図番号"].ToString()));
					items.Add("座標系", Convert.ToInt32(coninfo["座標系"].ToString()));
				}
				catch
				{
					continue;
				}

				//新規の図情報が現図情報にある場合
				if(coninfosx.Count != 0)
				{
					//日付が違う場合、現図情報を消し、登録
					foreach(CDictionary coninfox in coninfosx)
					{
						//現図情報にある（ファイルが）を情報を登録するにあたり、すでにファイルがあるか否かチェックし、ない場合のみ登録する。
						string FullPath = Path.Combine(coninfox["ファイルパス"].ToString(), coninfox["ファイル名"].ToString()); 
						// The target row's own folder and file name locate its file on disk; a
						// null ファイルパス or ファイル名 throws on ToString. The check runs once per
						// matching target row, so several matches can write and list the same
						// source row more than once.
						bool bExistFile = File.Exists(FullPath);

						// The target copy counts as stale when its file is missing or its 作成年月日 is
						// smaller than the source's, compared as integers: 5 in the target against
						// 7 in the source replaces it, while equal values lead to the 除外 branch.
						if((bExistFile == false || Convert.ToInt32(coninfox["作成年月日"].ToString()) < Convert.ToInt32(coninfo["作成年月日"].ToString())))
						{
							// The source row is re-pointed at targetDB's folder, plus TOPOGRA for
							// 種類 15, before the UPDATE, so the stored path is the install
							// destination rather than the source location.
							coninfo["ファイルパス"] = targetDB.TargetPath;
							if(Convert.ToInt32(coninfo["種類"]) == 15)
							{
								coninfo["ファイルパス"] = Path.Combine(coninfo["ファイルパス"].ToString(), "TOPOGRA");
							}
							targetDB.M_MapFigureWriteEx(coninfo, true);
							CDictionary coninf = (CDictionary)InstallInfo["登録"];
							// When InstallFiles already lists the file, it is recorded in 削除 and
							// removed from 登録 and InstallFiles first, so the two Add calls below
							// start from a state without that key.
							if(InstallFiles.Contains(coninfo["ファイル名"].ToString()))
							{
								CDictionary coninf4 = (CDictionary)InstallInfo["削除"];
								coninf4.Add(coninfo["ファイル名"].ToString(), Convert.ToInt32(coninfo["図番号"].ToString()));
								coninf.Remove(coninfo["ファイル名"].ToString());
								InstallFiles.Remove(coninfo["ファイル名"].ToString());
							}
							coninf.Add(coninfo["ファイル名"].ToString(), Convert.ToInt32(coninfo["図番号"].ToString()));
							InstallFiles.Add(coninfo["ファイル名"].ToString(), items);
						}
						else	//日付が同じ場合、除外
						{
							// Up-to-date files go to 除外 with their 図番号 and 座標系 and are not written
							// to the target.
							CDictionary coninf2 = (CDictionary)InstallInfo["除外"];
							coninf2.Add(coninfo["ファイル名"].ToString(), items);
						}
					}
				}
				//現図情報にない場合
				else
				{
					// No target row: the source row is inserted with its path rewritten in the
					// same way, and the file is added to 登録 and InstallFiles.
					coninfo["ファイルパス"] = targetDB.TargetPath;
					if(Convert.ToInt32(coninfo["種類"]) == 15)
					{
						coninfo["ファイルパス"] = Path.Combine(coninfo["ファイルパス"].ToString(), "TOPOGRA");
					}
					targetDB.M_MapFigureWriteEx(coninfo, false);
					CDictionary coninf3 = (CDictionary)InstallInfo["登録"];
					coninf3.Add(coninfo["ファイル名"].ToString(), Convert.ToInt32(coninfo["図番号"].ToString()));
					InstallFiles.Add(coninfo["ファイル名"].ToString(), items);
				}
			}	//foreach(CDictionary coninfo in coninfos)
			return true;
		}
		/// <summary>
		/// Builds one 地図種類 record per 種類 from aggregates over 図: the number of sheets, the outer
		/// frame coordinates, and fixed defaults for the display settings. 種類 and the TOPOGRA
		/// choice come from kind rather than from the row, and Convert.ToInt32 turns a null kind
		/// into 0.
		/// </summary>
		public bool M_MapFigureCalc(ref ArrayList coninfos, string kind)
		{
			bool retflg = false;
			CDictionary coninfo = null;

			if(m_DBOpenFlg == false)
				return retflg;

			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			ssql.Append("SELECT ");
			ssql.Append("種類");
			ssql.Append(",COUNT(*) AS 図数");
			ssql.Append(",MIN(左上図郭座標X) AS LT_X");
			ssql.Append(",MIN(左下図郭座標X) AS LB_X");
			ssql.Append(",MAX(右上図郭座標X) AS RT_X");
			ssql.Append(",MAX(右下図郭座標X) AS RB_X");
			ssql.Append(",MIN(左上図郭座標Y) AS LT_Y");
			ssql.Append(",MIN(右上図郭座標Y) AS RT_Y");
			ssql.Append(",MAX(左下図郭座標Y) AS LB_Y");
			ssql.Append(",MAX(右下図郭座標Y) AS RB_Y");
			// With kind given, HAVING keeps only that group, so at most one record comes back.
			ssql.Append(" FROM 図 GROUP BY 種類");
			if(kind != null)
			{
				ssql.Append(" HAVING 種類 = ");
				ssql.Append(kind.ToString());
			}
			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			odr = com.ExecuteReader();
			try
			{
				while(odr.Read())
				{
					coninfo = new CDictionary();
					string RegistDate;
					// Today's date as yyyyMMdd text with zero-padded month and day; M_MapKindWrite
					// may move it forward by a day when it equals the stored value.
					RegistDate = System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString("00") + System.DateTime.Now.Day.ToString("00");
					string LocalPath = null;
					coninfo.Add("登録日", RegistDate);
					coninfo.Add("種類", Convert.ToInt32(kind));
					LocalPath = m_TargetPath;
					if(Convert.ToInt32(kind) == 15)
						LocalPath = Path.Combine(LocalPath, "TOPOGRA");
					coninfo.Add("ローカルパス", LocalPath);
					coninfo.Add("図数", Convert.ToInt32(odr["図数"].ToString()));
					// These defaults are strings, so M_MapKindWrite writes them quoted.
					coninfo.Add("デフォルト文字サイズ", "1");
					coninfo.Add("線レイヤ数", "0");
					coninfo.Add("ポリゴンレイヤ数", "0");
					coninfo.Add("シンボルレイヤ数", "0");
					coninfo.Add("文字レイヤ数", "0");
					coninfo.Add("イメージレイヤ数", "1");
					coninfo.Add("表示範囲MIN", "0.05");
					coninfo.Add("表示範囲MAX", "10");
					coninfo.Add("座標型", "1");
					// Each edge takes the outer of two corner aggregates: LEFT is the smaller of
					// the minimum top-left and bottom-left X, TOP the smaller of the minimum
					// top-left and top-right Y, and RIGHT and BOTTOM the larger of the matching
					// maxima. Example: LT_X 100 and LB_X 90 give LEFT 90, and LB_Y 400 with RB_Y
					// 420 give BOTTOM 420.
					if(Convert.ToInt32(odr["LT_X"].ToString()) < Convert.ToInt32(odr["LB_X"].ToString()))
					{
						coninfo.Add("登録地図範囲LEFT", Convert.ToInt32(odr["LT_X"].ToString()));
					}
					else
					{
						coninfo.Add("登録地図範囲LEFT", Convert.ToInt32(odr["LB_X"].ToString()));
					}
					if(Convert.ToInt32(odr["LT_Y"].ToString()) < Convert.ToInt32(odr["RT_Y"].ToString()))
					{
						coninfo.Add("登録地図範囲TOP", Convert.ToInt32(odr["LT_Y"].ToString()));
					}
					else
					{
						coninfo.Add("登録地図範囲TOP", Convert.ToInt32(odr["RT_Y"].ToString()));
					}
					if(Convert.ToInt32(odr["RT_X"].ToString()) > Convert.ToInt32(odr["RB_X"].ToString()))
					{
						coninfo.Add("登録地図範囲RIGHT", Convert.ToInt32(odr["RT_X"].ToString()));
					}
					else
					{
						coninfo.Add("登録地図範囲RIGHT", Convert.ToInt32(odr["RB_X"].ToString()));
					}
					if(Convert.ToInt32(odr["LB_Y"].ToString()) > Convert.ToInt32(odr["RB_Y"].ToString()))
					{
						coninfo.Add("登録地図範囲BOTTOM", Convert.ToInt32(odr["LB_Y"].ToString()));
					}
					else
					{
						coninfo.Add("登録地図範囲BOTTOM", Convert.ToInt32(odr["RB_Y"].ToString()));
					}
					coninfos.Add(coninfo);
					retflg = true;
				}	//while(odr.Read())
			}
			catch
			{
				// The catch only rethrows; finally still closes the reader and disposes the
				// command.
				throw;
			}
			finally
			{
				odr.Close();
				com.Dispose();
			}
			return retflg;
		}
		//****************
		//地図種類
		//****************
		public bool M_MapKindRead(ref ArrayList coninfos, string kind)
		{
			// Reads 地図種類 rows. With kind it returns the full rows for that 種類; without it, one
			// dictionary per distinct 種類 holding only that column, which is the list that
			// M_MapKind_Refresh and M_MapKind loop over.
			bool retflg = false;
			if(m_DBOpenFlg == false)
				return retflg;

			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			if(kind != null)
			{
				ssql.Append("SELECT * From 地図種類");
				ssql.Append(" WHERE 種類 = ");
				ssql.Append(kind);
				ssql.Append(" ORDER BY 種類");
			}
			else
			{
				ssql.Append("SELECT 種類 From 地図種類");
				ssql.Append(" GROUP BY 種類");
			}
			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			odr = com.ExecuteReader();
			try
			{
				while(odr.Read())
				{
					CDictionary coninf = new CDictionary();
					for(int i=0;i < odr.FieldCount;i++)
					{
						// Same type mapping as the area reader, except that UI1 columns are not
						// read and so get no key.
						switch(odr.GetDataTypeName(i))
						{
							case "DBTYPE_BOOL":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToBoolean(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I4":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I2":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_R4":
							case "DBTYPE_R8":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToDouble(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_WVARCHAR":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), odr[odr.GetName(i)].ToString());
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
						}	//switch(odr.GetDataTypeName(i))
					}	//for(int i=0;i < odr.FieldCount;i++)
					coninfos.Add(coninf);
					retflg = true;
				}	//while(odr.Read())
			}
			catch
			{
				throw;
			}
			finally
			{
				odr.Close();
				com.Dispose();
			}
			return retflg;
		}	//public bool M_MapKindRead(ref ArrayList coninfos, string kind)

		/// <summary>
		/// Upserts one 地図種類 row keyed by 種類 and then sets fixed 地図名 values for 種類 1, 14 and 15
		/// after every write.
		/// </summary>
		public bool M_MapKindWrite(CDictionary coninf)
		{
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			bool retflg = false;
			bool DataSet = false;
			ArrayList coninfos = new ArrayList();

			if(m_DBOpenFlg == false)
				return retflg;
			// coninf must hold a non-null 種類; its text is used unquoted in the lookup.
			M_MapKindRead(ref coninfos, coninf["種類"].ToString());

			#region 地図種類がない場合、新規追加
			if(coninfos.Count == 0)
			{
				System.Text.StringBuilder sparam = new System.Text.StringBuilder();
				ssql.Append("INSERT INTO 地図種類(");
				foreach(string s in coninf.Keys)
				{
					if(coninf[s] != null)
					{
						switch(coninf[s].GetType().ToString())
						{
							// The INSERT accepts Boolean, Int32 and Double, but the UPDATE branch
							// below accepts only Int32 and String, so Boolean and Double values
							// are written on insert and left unchanged on update.
							case "System.Boolean":
							case "System.Int32":
							case "System.Double":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" ");
									sparam.Append(coninf[s].ToString());
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",");
									sparam.Append(coninf[s].ToString());
								}
								break;
							case "System.String":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" '");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",'");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
								}
								break;
						}	//switch(coninf[s].GetType().ToString())
					}
				}	//foreach(string s in coninf.Keys)
				ssql.Append(")VALUES(");
				ssql.Append(sparam.ToString());
				ssql.Append(")");
			}
			#endregion
			#region 地図種類がある場合
			else
			{
				ssql.Append("UPDATE 地図種類 SET ");
				// Only the first existing row is compared with the new 登録日.
				CDictionary col = coninfos[0] as CDictionary;
				string p = (string)col["登録日"];
				string q = (string)coninf["登録日"];
				// When the stored and the new 登録日 are equal, the new one is moved forward one day
				// before the UPDATE, so the stored value changes even when the new one repeats it.
				// The text must be eight digits in yyyyMMdd order: n / 10000 keeps the first four,
				// the next line the middle two, the last the final two, and AddDays carries across
				// month and year ends.
				if(p != null && q != null && p == q)
				{
					int n = int.Parse(q);
					int a = 0, b = 0, c = 0;
					a = n / 10000;
					b = (n - a * 10000) / 100;
					c = n - a * 10000 - b * 100;
					DateTime time = new DateTime(a, b, c);
					time = time.AddDays(1);
					// coninf is the caller's dictionary, so the caller sees the shifted 登録日 after
					// the call.
					coninf["登録日"] = time.ToString("yyyyMMdd");
				}
				foreach(string s in coninf.Keys)
				{
					if(coninf[s] != null)
					{
						switch(coninf[s].GetType().ToString())
						{
							case "System.Int32":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									ssql.Append("=");
									ssql.Append(coninf[s].ToString());
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									ssql.Append("=");
									ssql.Append(coninf[s].ToString());
								}
								break;
							case "System.String":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									ssql.Append("='");
									ssql.Append(coninf[s].ToString());
									ssql.Append("'");
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									ssql.Append("='");
									ssql.Append(coninf[s].ToString());
									ssql.Append("'");
								}
								break;
						}	//switch(coninf[s].GetType().ToString())
					}
				}	//foreach(string s in coninf.Keys)

				if(DataSet == true)
				{
					// 種類 is written unquoted, matching the numeric lookup above.
					ssql.Append(" WHERE 種類 = ");
					ssql.Append(coninf["種類"].ToString());
				}
			}	//if(coninfos.Count == 0)
			#endregion

			using(OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con))
				try
				{
					// The statement is run with ExecuteScalar and its result ignored; the two
					// fixed UPDATEs then run on the same command after every write, whichever row
					// was written.
					com.ExecuteScalar();
					//地図名を別名で登録
					com.CommandText = "UPDATE 地図種類 SET 地図名='詳細地図' WHERE 種類=1";
					com.ExecuteNonQuery();
					com.CommandText = "UPDATE 地図種類 SET 地図名='広域地図' WHERE 種類=14 OR 種類=15";
					com.ExecuteNonQuery();
				}
				finally
				{
					// retflg is set in finally, so success returns true while an exception still
					// propagates to the caller.
					retflg = true;
					com.Dispose();
				}
			return retflg;
		}	//public bool M_MapKindWrite(CDictionary coninf)
		/// <summary>
		/// 地図種類(図からデータ収集し更新)
		/// </summary>
		/// <returns></returns>
		public bool M_MapKind_Refresh()
		{
			// Recomputes every 地図種類 row of this database from its own 図 table: for each distinct
			// 種類 it runs M_MapFigureCalc and writes the result back through M_MapKindWrite.
			bool retflg = false;
			ArrayList coninfs = new ArrayList();
			if(m_DBOpenFlg == false)
				return retflg;

			try
			{
				M_MapKindRead(ref coninfs, null);
				foreach(CDictionary nsthDatas in coninfs)
				{
					ArrayList coninfo3 = new ArrayList();
					// Only the 種類 column is available from the distinct list, and its text selects
					// the group in M_MapFigureCalc.
					M_MapFigureCalc(ref coninfo3, nsthDatas["種類"].ToString());
					foreach(CDictionary coninfo2 in coninfo3)
					{
						M_MapKindWrite(coninfo2);
						//最終に種類が14の項目を無理やり追加
						if(Convert.ToInt32(coninfo2["種類"].ToString()) == 15)
						{
							// A 種類 15 result is written a second time as 種類 14. The same
							// dictionary is reused, so the 14 record carries 15's counts, frame
							// and TOPOGRA path, and any 登録日 shift made by the first write.
							coninfo2["種類"] = 14;
							M_MapKindWrite(coninfo2);
						}
					}
				}
			}
			finally
			{
				// retflg is true once the loop ends; there is no catch, so an exception from any
				// read or write still reaches the caller.
				retflg = true;
			}
			return retflg;
		}	//public bool M_MapKind_Refresh()
		/// <summary>
		/// Copies 地図種類 rows from this database into targetDB, but only for 種類 values the target
		/// does not have yet; existing target rows are left unchanged.
		/// </summary>
		public bool M_MapKind(CDBAccess targetDB)
		{
			bool retflg = false;
			ArrayList coninfs = new ArrayList();
			if(m_DBOpenFlg == false)
				return retflg;

			try
			{
				M_MapKindRead(ref coninfs, null);
				foreach(CDictionary coninf in coninfs)
				{
					ArrayList coninfos = new ArrayList();
					targetDB.M_MapKindRead(ref coninfos, coninf["種類"].ToString());
					if(coninfos.Count == 0)
					{
						ArrayList coninfo3 = new ArrayList();
						// The full rows are fetched again for this 種類, since the distinct list
						// read above holds only the 種類 column.
						M_MapKindRead(ref coninfo3, coninf["種類"].ToString());
						foreach(CDictionary coninfo2 in coninfo3)
						{
							targetDB.M_MapKindWrite(coninfo2);
							//最終に種類が14の項目を無理やり追加
							if(Convert.ToInt32(coninfo2["種類"].ToString()) == 15)
							{
								// As in M_MapKind_Refresh, 種類 15 also produces a 種類 14 row, here
								// with 地図名 set as well; that write is an upsert, so an existing 14
								// row in the target is updated.
								coninfo2["種類"] = 14;
								coninfo2["地図名"] = "広域地図";
								targetDB.M_MapKindWrite(coninfo2);
							}
						}
					}
				}
			}
			finally
			{
				retflg = true;
			}
			return retflg;
		}	//public bool M_MapKind(CDBAccess targetDB)
		//****************
		//地図レイヤ
		//****************
		public bool M_MapLayerRead(ref ArrayList coninfos, CDictionary coninf)
		{
			// Reads 地図レイヤ rows. A non-null coninf selects rows by 種類, 図形, コード番号 and TemplateID,
			// which must all be present and non-null, because each is turned into text and pasted
			// unquoted.
			bool retflg = false;
			if(m_DBOpenFlg == false)
				return retflg;

			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			if(coninf != null)
			{
				ssql.Append("SELECT * From 地図レイヤ");
				ssql.Append(" WHERE");
				ssql.Append("     種類 = ");
				ssql.Append(coninf["種類"].ToString());
				ssql.Append(" AND 図形 = ");
				ssql.Append(coninf["図形"].ToString());
				ssql.Append(" AND コード番号 = ");
				ssql.Append(coninf["コード番号"].ToString());
				ssql.Append(" AND TemplateID = ");
				ssql.Append(coninf["TemplateID"].ToString());
				ssql.Append(" ORDER BY 種類 ");
			}
			else
			{
				ssql.Append("SELECT * From 地図レイヤ");
			}
			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			odr = com.ExecuteReader();
			try
			{
				while(odr.Read())
				{
					CDictionary coninff = new CDictionary();
					for(int i=0;i < odr.FieldCount;i++)
					{
						switch(odr.GetDataTypeName(i))
						{
							// Same type mapping as the map-kind reader: UI1 columns are not read.
							case "DBTYPE_BOOL":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToBoolean(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I4":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I2":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_R4":
							case "DBTYPE_R8":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToDouble(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_WVARCHAR":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), odr[odr.GetName(i)].ToString());
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
						}	//switch(odr.GetDataTypeName(i))
					}	//for(int i=0;i < odr.FieldCount;i++)
					coninfos.Add(coninff);
					retflg = true;
				}	//while(odr.Read())
			}
			catch
			{
				throw;
			}
			finally
			{
				odr.Close();
				com.Dispose();
			}
			return retflg;
		}	//public bool M_MapLayerRead(ref ArrayList coninfos, CDictionary coninf)

		/// <summary>
		/// Inserts a 地図レイヤ row only when no row with the same four key values exists. An existing
		/// row is left as is and the method returns true without running SQL.
		/// </summary>
		public bool M_MapLayerWrite(CDictionary coninf)
		{
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			bool retflg = false;
			bool DataSet = false;
			ArrayList coninfos = new ArrayList();

			if(m_DBOpenFlg == false)
				return retflg;
			M_MapLayerRead(ref coninfos, coninf);

			#region 地図レイヤがない場合、新規追加
			if(coninfos.Count == 0)
			{
				System.Text.StringBuilder sparam = new System.Text.StringBuilder();
				ssql.Append("INSERT INTO 地図レイヤ(");
				foreach(string s in coninf.Keys)
				{
					if(coninf[s] != null)
					{
						switch(coninf[s].GetType().ToString())
						{
							// Boolean, Int32 and Double values are written bare and strings
							// quoted; any other type is left out of the INSERT.
							case "System.Boolean":
							case "System.Int32":
							case "System.Double":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" ");
									sparam.Append(coninf[s].ToString());
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",");
									sparam.Append(coninf[s].ToString());
								}
								break;
							case "System.String":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" '");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",'");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
								}
								break;
						}	//switch(coninf[s].GetType().ToString())
					}
				}	//foreach(string s in coninf.Keys)
				ssql.Append(")VALUES(");
				ssql.Append(sparam.ToString());
				ssql.Append(")");
			}
			#endregion
			#region 地図レイヤがある場合、無視
			else
			{
				retflg = true;	//情報があるならばスルーする
				return retflg;
			}	//if(coninfos.Count == 0)
			#endregion

			using(OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con))
				try
				{
					com.ExecuteScalar();
					//無理やり補正
					com.CommandText = "UPDATE 地図レイヤ SET FillColor=-2130706456 WHERE 種類=1 AND コード番号=82 AND TemplateID=-1";
					com.ExecuteNonQuery();
				}
				finally
				{
					// retflg is set in finally; an error in either statement still propagates
					// after the command is disposed.
					retflg = true;
					com.Dispose();
				}
			return retflg;
		}	//public bool M_MapLayerWrite(CDictionary coninf)
		public bool M_MapLayer(CDBAccess targetDB)
		{
			// Copies all 地図レイヤ rows of this database into targetDB, adding only those whose four
			// key values are missing there.
			bool retflg = false;
			ArrayList coninfos = new ArrayList();
			if(m_DBOpenFlg == false)
				return retflg;

			try
			{
				M_MapLayerRead(ref coninfos, null);
				foreach(CDictionary coninfo in coninfos)
				{
					targetDB.M_MapLayerWrite(coninfo);
				}
			}
			finally
			{
				retflg = true;
			}
			return retflg;
		}	//public bool M_MapLayer(CDBAccess targetDB)
		//****************
		//行政界管理
		//****************
		public bool T_AdminAreaRead(ref ArrayList coninfos, string kind)
		{
			// Reads 行政界管理 rows, optionally filtered by an unquoted グループ図番号. Only I4, I2 and
			// WVARCHAR columns are kept, the first two as Int32.
			bool retflg = false;
			CDictionary coninf = null;
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();

			if(m_DBOpenFlg == false)
				return retflg;

			ssql.Append("SELECT * From 行政界管理");
			if(kind != null)
			{
				ssql.Append(" WHERE グループ図番号 = ");
				ssql.Append(kind.ToString());
				ssql.Append(" ORDER BY グループ図番号");
			}
			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			odr = com.ExecuteReader();
			try
			{
				while(odr.Read())
				{
					coninf = new CDictionary();
					for(int i=0;i < odr.FieldCount;i++)
					{
						switch(odr.GetDataTypeName(i))
						{
							case "DBTYPE_I4":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I2":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_WVARCHAR":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), odr[odr.GetName(i)].ToString());
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
						}	//switch(odr.GetDataTypeName(i))
					}	//for(int i=0;i < odr.FieldCount;i++)
					coninfos.Add(coninf);
					retflg = true;
				}	//while(odr.Read())
			}
			catch
			{
				throw;
			}
			finally
			{
				odr.Close();
				com.Dispose();
			}
			return retflg;
		}	//public bool T_AdminAreaRead(ref ArrayList coninfos, string kind)

		/// <summary>
		/// Looks up 行政界管理 rows matching all five key columns of argInfo: 座標系, 代表図番号, 代表属性番号,
		/// グループ図番号 and グループ属性番号. T_AdminAreaWrite uses it as its existence test; a null argInfo
		/// reads the whole table.
		/// </summary>
		public bool T_AdminAreaRead2(ArrayList coninfos, CDictionary argInfo)
		{
			bool retflg = false;
			CDictionary coninf = null;
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();

			if(m_DBOpenFlg == false)
				return retflg;

			ssql.Append("SELECT * From 行政界管理");
			if(argInfo != null)
			{
				ssql.Append(" WHERE ");
				ssql.Append(" 座標系 = ");
				ssql.Append(argInfo["座標系"].ToString());
				ssql.Append(" AND 代表図番号 = ");
				ssql.Append(argInfo["代表図番号"].ToString());
				ssql.Append(" AND 代表属性番号 = ");
				ssql.Append(argInfo["代表属性番号"].ToString());
				ssql.Append(" AND グループ図番号 = ");
				ssql.Append(argInfo["グループ図番号"].ToString());
				ssql.Append(" AND グループ属性番号 = ");
				ssql.Append(argInfo["グループ属性番号"].ToString());
			}

			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			odr = com.ExecuteReader();
			try
			{
				while(odr.Read())
				{
					coninf = new CDictionary();
					for(int i=0;i < odr.FieldCount;i++)
					{
						switch(odr.GetDataTypeName(i))
						{
							case "DBTYPE_I4":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I2":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_WVARCHAR":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), odr[odr.GetName(i)].ToString());
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
						}	//switch(odr.GetDataTypeName(i))
					}	//for(int i=0;i < odr.FieldCount;i++)
					coninfos.Add(coninf);
					retflg = true;
				}	//while(odr.Read())
			}
			catch
			{
				throw;
			}
			finally
			{
				odr.Close();
				com.Dispose();
			}
			return retflg;
		}	//public bool T_AdminAreaRead2(ArrayList coninfos, CDictionary argInfo)
		/// <summary>
		/// Deletes all 行政界管理 rows of one グループ図番号. A null kind or a closed database returns false
		/// without SQL.
		/// </summary>
		public bool T_AdminAreaDelete(string kind)
		{
			bool retflg = false;
			if(m_DBOpenFlg == false || kind == null)
				return retflg;

			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			ssql.Append("DELETE From 行政界管理");
			ssql.Append(" WHERE グループ図番号 = ");
			ssql.Append(kind);
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				com.ExecuteScalar();
			}
			finally
			{
				retflg = true;
				com.Dispose();
			}
			return retflg;
		}	//public bool T_AdminAreaDelete(string kind)
		/// <summary>
		/// Inserts one 行政界管理 row when no row with its five key values exists. Only Int32 and String
		/// values are written, which covers everything T_AdminAreaRead produces.
		/// </summary>
		public bool T_AdminAreaWrite(CDictionary coninf)
		{
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			bool retflg = false;
			bool DataSet = false;
			ArrayList coninfos = new ArrayList();

			if(m_DBOpenFlg == false)
				return retflg;
			T_AdminAreaRead2(coninfos, coninf);

			#region 行政界管理がない場合、新規追加
			if(coninfos.Count == 0)
			{
				System.Text.StringBuilder sparam = new System.Text.StringBuilder();
				ssql.Append("INSERT INTO 行政界管理(");
				foreach(string s in coninf.Keys)
				{
					if(coninf[s] != null)
					{
						switch(coninf[s].GetType().ToString())
						{
							case "System.Int32":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" ");
									sparam.Append(coninf[s].ToString());
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",");
									sparam.Append(coninf[s].ToString());
								}
								break;
							case "System.String":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" '");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",'");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
								}
								break;
						}	//switch(coninf[s].GetType().ToString())
					}
				}	//foreach(string s in coninf.Keys)
				ssql.Append(")VALUES(");
				ssql.Append(sparam.ToString());
				ssql.Append(")");
			}
			#endregion
			#region 行政界管理がある場合、無視
			else
			{
				// An existing row ends the method with true and no write, so rows already in the
				// target keep their values.
				retflg = true;	//情報があるならばスルーする
				return retflg;
			}	//if(coninfos.Count == 0)
			#endregion
			using(OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con))
				try
				{
					com.ExecuteScalar();
				}
				finally
				{
					retflg = true;
					com.Dispose();
				}
			return retflg;
		}	//public bool T_AdminAreaWrite(CDictionary coninf)
		/// <summary>
		/// Copies all 行政界管理 rows of this database into targetDB, skipping rows whose five key
		/// values already exist there. The value under 削除 is cast to CDictionary, which throws if
		/// it is of some other type.
		/// </summary>
		public bool T_AdminArea(CDBAccess targetDB, CDictionary InstallInfo)
		{
			bool retflg = false;
			ArrayList coninfos = new ArrayList();
			if(m_DBOpenFlg == false)
				return retflg;

			try
			{
				CDictionary coninf = (CDictionary)InstallInfo["削除"];
				T_AdminAreaRead(ref coninfos, null);
				foreach(CDictionary coninfo in coninfos)
				{
					targetDB.T_AdminAreaWrite(coninfo);
				}
			}
			finally
			{
				retflg = true;
			}
			return retflg;
		}	//public bool T_AdminArea(CDBAccess targetDB, CDictionary InstallInfo)

		//****************
		//街区
		//****************
		public bool T_BlockRead(ref ArrayList coninfos, CDictionary coninf)
		{
			// Reads 街区 rows, optionally matching the six codes from 都道府県コード to 街区コード. In the T_
			// readers I2 columns stay Int16, R4 columns are not read, and the matching writers
			// accept Int16, so small integers are written back with their original type.
			bool retflg = false;
			CDictionary coninff = null;
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();

			if(m_DBOpenFlg == false)
				return retflg;

			ssql.Append("SELECT * From 街区");
			if(coninf != null)
			{
				ssql.Append(" WHERE ");
				ssql.Append(" 都道府県コード = ");
				ssql.Append(coninf["都道府県コード"].ToString());
				ssql.Append(" AND 特別行政界コード = ");
				ssql.Append(coninf["特別行政界コード"].ToString());
				ssql.Append(" AND 市区町村コード = ");
				ssql.Append(coninf["市区町村コード"].ToString());
				ssql.Append(" AND 大字コード = ");
				ssql.Append(coninf["大字コード"].ToString());
				ssql.Append(" AND 字丁目コード = ");
				ssql.Append(coninf["字丁目コード"].ToString());
				ssql.Append(" AND 街区コード = ");
				ssql.Append(coninf["街区コード"].ToString());
			}

			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			odr = com.ExecuteReader();
			try
			{
				while(odr.Read())
				{
					coninff = new CDictionary();
					for(int i=0;i < odr.FieldCount;i++)
					{
						switch(odr.GetDataTypeName(i))
						{
							case "DBTYPE_UI1":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToByte(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_BOOL":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToBoolean(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I4":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I2":
								if(!odr.IsDBNull(i))
								{
									// Int16 here, unlike the M_ and A_ readers, which widen I2 to
									// Int32.
									coninff.Add(odr.GetName(i), Convert.ToInt16(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_R8":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToDouble(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_WVARCHAR":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), odr[odr.GetName(i)].ToString());
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
						}	//switch(odr.GetDataTypeName(i))
					}	//for(int i=0;i < odr.FieldCount;i++)
					coninfos.Add(coninff);
					retflg = true;
				}	//while(odr.Read())
			}
			catch
			{
				throw;
			}
			finally
			{
				odr.Close();
				com.Dispose();
			}
			return retflg;
		}	//public bool T_BlockRead(ref ArrayList coninfos, CDictionary coninf)
		/// <summary>
		/// Deletes every 街区 row with the given 図番号; a null kind or closed database returns false.
		/// </summary>
		public bool T_BlockDelete(string kind)
		{
			bool retflg = false;
			if(m_DBOpenFlg == false || kind == null)
				return retflg;

			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			ssql.Append("DELETE From 街区");
			ssql.Append(" WHERE 図番号 = ");
			ssql.Append(kind);
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				com.ExecuteScalar();
			}
			finally
			{
				retflg = true;
				com.Dispose();
			}
			return retflg;
		}	//public bool T_BlockDelete(string kind)

		/// <summary>
		/// Inserts a 街区 row when no row with the same six codes exists. Boolean, Byte, Int16 and
		/// Int32 values are written bare and strings quoted, while Double values, which the reader
		/// produces for R8 columns, are left out.
		/// </summary>
		public bool T_BlockWrite(CDictionary coninf)
		{
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			bool retflg = false;
			bool DataSet = false;
			ArrayList coninfos = new ArrayList();

			if(m_DBOpenFlg == false)
				return retflg;
			T_BlockRead(ref coninfos, coninf);
			if(coninfos.Count == 0)
			{
				System.Text.StringBuilder sparam = new System.Text.StringBuilder();
				ssql.Append("INSERT INTO 街区(");
				foreach(string s in coninf.Keys)
				{
					if(coninf[s] != null)
					{
						switch(coninf[s].GetType().ToString())
						{
							case "System.Boolean":
							case "System.Byte":
							case "System.Int16":
							case "System.Int32":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" ");
									sparam.Append(coninf[s].ToString());
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",");
									sparam.Append(coninf[s].ToString());
								}
								break;
							case "System.String":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" '");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",'");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
								}
								break;
						}	//switch(coninf[s].GetType().ToString())
					}
				}	//foreach(string s in coninf.Keys)
				ssql.Append(")VALUES(");
				ssql.Append(sparam.ToString());
				ssql.Append(")");
			}
			else
			{
				// Existing rows are not updated; the method reports true without SQL.
				retflg = true;	//情報があるならばスルーする
				return retflg;
			}	//if(coninfos.Count == 0)
			using(OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con))
				try
				{
					com.ExecuteScalar();
				}
				finally
				{
					retflg = true;
					com.Dispose();
				}
			return retflg;
		}	//public bool T_BlockWrite(CDictionary coninf)
		/// <summary>
		/// Copies all 街区 rows into targetDB, inserting only keys that are missing there. The value
		/// under 登録 is cast to CDictionary, which throws if it is of another type.
		/// </summary>
		public bool T_Block(CDBAccess targetDB, CDictionary InstallInfo)
		{
			bool retflg = false;
			ArrayList coninfos = new ArrayList();
			if(m_DBOpenFlg == false)
				return retflg;

			try
			{
				CDictionary coninf = (CDictionary)InstallInfo["登録"];
				T_BlockRead(ref coninfos, null);
				foreach(CDictionary coninfo in coninfos)
				{
					targetDB.T_BlockWrite(coninfo);
				}
			}	//try
			finally
			{
				retflg = true;
			}	//finally
			return retflg;
		}	//public bool T_Block(CDBAccess targetDB, CDictionary InstallInfo)
		//****************
		//字丁目
		//****************
		public bool T_AzaChoMokuRead(ref ArrayList coninfos, CDictionary coninf)
		{
			// Reads 字丁目 rows, optionally matching the five codes from 都道府県コード to 字丁目コード.
			bool retflg = false;
			CDictionary coninff = null;
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();

			if(m_DBOpenFlg == false)
				return retflg;

			ssql.Append("SELECT * From 字丁目");
			if(coninf != null)
			{
				ssql.Append(" WHERE ");
				ssql.Append(" 都道府県コード = ");
				ssql.Append(coninf["都道府県コード"].ToString());
				ssql.Append(" AND 特別行政界コード = ");
				ssql.Append(coninf["特別行政界コード"].ToString());
				ssql.Append(" AND 市区町村コード = ");
				ssql.Append(coninf["市区町村コード"].ToString());
				ssql.Append(" AND 大字コード = ");
				ssql.Append(coninf["大字コード"].ToString());
				ssql.Append(" AND 字丁目コード = ");
				ssql.Append(coninf["字丁目コード"].ToString());
			}

			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			odr = com.ExecuteReader();
			try
			{
				while(odr.Read())
				{
					coninff = new CDictionary();
					for(int i=0;i < odr.FieldCount;i++)
					{
						switch(odr.GetDataTypeName(i))
						{
							case "DBTYPE_UI1":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToByte(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_BOOL":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToBoolean(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I4":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I2":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToInt16(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_R8":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToDouble(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_WVARCHAR":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), odr[odr.GetName(i)].ToString());
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
						}	//switch(odr.GetDataTypeName(i))
					}	//for(int i=0;i < odr.FieldCount;i++)
					coninfos.Add(coninff);
					retflg = true;
				}	//while(odr.Read())
			}
			catch
			{
				throw;
			}
			finally
			{
				odr.Close();
				com.Dispose();
			}
			return retflg;
		}	//public bool T_AzaChoMokuRead(ref ArrayList coninfos, CDictionary coninf)

		/// <summary>
		/// Deletes every 字丁目 row with the given 図番号.
		/// </summary>
		public bool T_AzaChoMokuDelete(string kind)
		{
			bool retflg = false;
			if(m_DBOpenFlg == false || kind == null)
				return retflg;

			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			ssql.Append("DELETE From 字丁目");
			ssql.Append(" WHERE 図番号 = ");
			ssql.Append(kind);
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				com.ExecuteScalar();
			}
			finally
			{
				retflg = true;
				com.Dispose();
			}
			return retflg;
		}	//public bool T_AzaChoMokuDelete(string kind)

		/// <summary>
		/// Inserts a 字丁目 row when no row with the same five codes exists, with the same type
		/// handling as T_BlockWrite. Unlike the other T_ writers, a failing INSERT is reported in
		/// the message dialog and returns false instead of throwing.
		/// </summary>
		public bool T_AzaChoMokuWrite(CDictionary coninf)
		{
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			bool retflg = false;
			bool DataSet = false;
			ArrayList coninfos = new ArrayList();

			if(m_DBOpenFlg == false)
				return retflg;
			T_AzaChoMokuRead(ref coninfos, coninf);
			if(coninfos.Count == 0)
			{
				System.Text.StringBuilder sparam = new System.Text.StringBuilder();
				ssql.Append("INSERT INTO 字丁目(");
				foreach(string s in coninf.Keys)
				{
					if(coninf[s] != null)
					{
						switch(coninf[s].GetType().ToString())
						{
							case "System.Boolean":
							case "System.Byte":
							case "System.Int16":
							case "System.Int32":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" ");
									sparam.Append(coninf[s].ToString());
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",");
									sparam.Append(coninf[s].ToString());
								}
								break;
							case "System.String":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" '");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",'");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
								}
								break;
						}	//switch(coninf[s].GetType().ToString())
					}
				}	//foreach(string s in coninf.Keys)
				ssql.Append(")VALUES(");
				ssql.Append(sparam.ToString());
				ssql.Append(")");
			}
			else
			{
				retflg = true;	//情報があるならばスルーする
				return retflg;
			}	//if(coninfos.Count == 0)
			using(OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con))
				try
				{
					com.ExecuteScalar();
				}
				catch(Exception e)
				{
					string strMsg = "Townﾃﾞｰﾀﾍﾞｰｽにアクセス中にエラーが発生しました。\n<T_AzaChoMokuWrite>";
					strMsg += "\n" + e.Message;
					m_frmMessage.SetMessege("CDBAccessクラス", strMsg);
					m_frmMessage.ShowDialog();
					com.Dispose();
					// The catch's return value is captured before finally runs, so setting retflg
					// there does not turn the false into true after an error.
					return retflg;
				}
				finally
				{
					retflg = true;
					com.Dispose();
				}
			return retflg;
		}	//public bool T_AzaChoMokuWrite(CDictionary coninf)
		/// <summary>
		/// Copies all 字丁目 rows into targetDB, inserting only missing keys; write errors are shown
		/// per row by T_AzaChoMokuWrite and the loop goes on.
		/// </summary>
		public bool T_AzaChoMoku(CDBAccess targetDB, CDictionary InstallInfo)
		{
			bool retflg = false;
			ArrayList coninfos = new ArrayList();
			if(m_DBOpenFlg == false)
				return retflg;

			try
			{
				CDictionary coninf = (CDictionary)InstallInfo["登録"];
				T_AzaChoMokuRead(ref coninfos, null);
				foreach(CDictionary coninfo in coninfos)
				{
					targetDB.T_AzaChoMokuWrite(coninfo);
				}
			}	//try
			finally
			{
				retflg = true;
			}	//finally
			return retflg;
		}	//public bool T_AzaChoMoku(CDBAccess targetDB, CDictionary InstallInfo)
		//****************
		//大字
		//****************
		public bool T_OoAzaRead(ref ArrayList coninfos, CDictionary coninf)
		{
			// Reads 大字 rows, optionally matching the four codes from 都道府県コード to 大字コード.
			bool retflg = false;
			CDictionary coninff = null;
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();

			if(m_DBOpenFlg == false)
				return retflg;

			ssql.Append("SELECT * From 大字");
			if(coninf != null)
			{
				ssql.Append(" WHERE ");
				ssql.Append(" 都道府県コード = ");
				ssql.Append(coninf["都道府県コード"].ToString());
				ssql.Append(" AND 特別行政界コード = ");
				ssql.Append(coninf["特別行政界コード"].ToString());
				ssql.Append(" AND 市区町村コード = ");
				ssql.Append(coninf["市区町村コード"].ToString());
				ssql.Append(" AND 大字コード = ");
				ssql.Append(coninf["大字コード"].ToString());
			}

			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			odr = com.ExecuteReader();
			try
			{
				while(odr.Read())
				{
					coninff = new CDictionary();
					for(int i=0;i < odr.FieldCount;i++)
					{
						switch(odr.GetDataTypeName(i))
						{
							case "DBTYPE_UI1":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToByte(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_BOOL":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToBoolean(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I4":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I2":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToInt16(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_R8":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToDouble(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_WVARCHAR":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), odr[odr.GetName(i)].ToString());
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
						}	//switch(odr.GetDataTypeName(i))
					}	//for(int i=0;i < odr.FieldCount;i++){
					coninfos.Add(coninff);
					retflg = true;
				}	//while(odr.Read())
			}
			catch
			{
				throw;
			}
			finally
			{
				odr.Close();
				com.Dispose();
			}
			return retflg;
		}	//public bool T_OoAzaRead(ref ArrayList coninfos, CDictionary coninf)

		/// <summary>
		/// Deletes every 大字 row with the given 図番号.
		/// </summary>
		public bool T_OoAzaDelete(string kind)
		{
			bool retflg = false;
			if(m_DBOpenFlg == false || kind == null)
				return retflg;

			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			ssql.Append("DELETE From 大字");
			ssql.Append(" WHERE 図番号 = ");
			ssql.Append(kind);
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				com.ExecuteScalar();
			}
			finally
			{
				retflg = true;
				com.Dispose();
			}
			return retflg;
		}	//public bool T_OoAzaDelete(string kind)
		/// <summary>
		/// Inserts a 大字 row when no row with the same four codes exists, with the same type
		/// handling as T_BlockWrite; errors propagate.
		/// </summary>
		public bool T_OoAzaWrite(CDictionary coninf)
		{
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			bool retflg = false;
			bool DataSet = false;
			ArrayList coninfos = new ArrayList();

			if(m_DBOpenFlg == false)
				return retflg;
			T_OoAzaRead(ref coninfos, coninf);
			if(coninfos.Count == 0)
			{
				System.Text.StringBuilder sparam = new System.Text.StringBuilder();
				ssql.Append("INSERT INTO 大字(");
				foreach(string s in coninf.Keys)
				{
					if(coninf[s] != null)
					{
						switch(coninf[s].GetType().ToString())
						{
							case "System.Boolean":
							case "System.Byte":
							case "System.Int16":
							case "System.Int32":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" ");
									sparam.Append(coninf[s].ToString());
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",");
									sparam.Append(coninf[s].ToString());
								}
								break;
							case "System.String":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" '");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",'");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
								}
								break;
						}	//switch(coninf[s].GetType().ToString())
					}
				}	//foreach(string s in coninf.Keys)
				ssql.Append(")VALUES(");
				ssql.Append(sparam.ToString());
				ssql.Append(")");
			}
			else
			{
				retflg = true;	//情報があるならばスルーする
				return retflg;
			}	//if(coninfos.Count == 0)
			using(OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con))
				try
				{
					com.ExecuteScalar();
				}
				finally
				{
					retflg = true;
					com.Dispose();
				}
			return retflg;
		}	//public bool T_OoAzaWrite(CDictionary coninf)
		/// <summary>
		/// Copies all 大字 rows into targetDB, inserting only keys missing there.
		/// </summary>
		public bool T_OoAza(CDBAccess targetDB, CDictionary InstallInfo)
		{
			bool retflg = false;
			ArrayList coninfos = new ArrayList();
			if(m_DBOpenFlg == false)
				return retflg;

			try
			{
				CDictionary coninf = (CDictionary)InstallInfo["登録"];
				T_OoAzaRead(ref coninfos, null);
				foreach(CDictionary coninfo in coninfos)
				{
					targetDB.T_OoAzaWrite(coninfo);
				}
			}	//try
			finally
			{
				retflg = true;
			}	//finally
			return retflg;
		}	//public bool T_OoAza(CDBAccess targetDB, CDictionary InstallInfo)

		//****************
		//目標物
		//****************
		public bool T_ObjectRead(ref ArrayList coninfos, CDictionary coninf)
		{
			// Reads 目標物 rows, optionally matching 座標系, 図番号, 図内属性番号 and 別記内属性番号.
			bool retflg = false;
			CDictionary coninff = null;
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();

			if(m_DBOpenFlg == false)
				return retflg;

			ssql.Append("SELECT * From 目標物");
			if(coninf != null)
			{
				ssql.Append(" WHERE ");
				ssql.Append(" 座標系 = ");
				ssql.Append(coninf["座標系"].ToString());
				ssql.Append(" AND 図番号 = ");
				ssql.Append(coninf["図番号"].ToString());
				ssql.Append(" AND 図内属性番号 = ");
				ssql.Append(coninf["図内属性番号"].ToString());
				ssql.Append(" AND 別記内属性番号 = ");
				ssql.Append(coninf["別記内属性番号"].ToString());
			}

			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			odr = com.ExecuteReader();
			try
			{
				while(odr.Read())
				{
					coninff = new CDictionary();
					for(int i=0;i < odr.FieldCount;i++)
					{
						switch(odr.GetDataTypeName(i))
						{
							case "DBTYPE_UI1":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToByte(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_BOOL":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToBoolean(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I4":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I2":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToInt16(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_R8":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToDouble(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_WVARCHAR":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), odr[odr.GetName(i)].ToString());
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
						}	//switch(odr.GetDataTypeName(i))
					}	//for(int i=0;i < odr.FieldCount;i++){
					coninfos.Add(coninff);
					retflg = true;
				}	//while(odr.Read())
			}
			catch
			{
				throw;
			}
			finally
			{
				odr.Close();
				com.Dispose();
			}
			return retflg;
		}	//public bool T_ObjectRead(ref ArrayList coninfos, CDictionary coninf)

		/// <summary>
		/// Deletes every 目標物 row with the given 図番号.
		/// </summary>
		public bool T_ObjectDelete(string kind)
		{
			bool retflg = false;
			if(m_DBOpenFlg == false || kind == null)
				return retflg;

			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			ssql.Append("DELETE From 目標物");
			ssql.Append(" WHERE 図番号 = ");
			ssql.Append(kind);
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				com.ExecuteScalar();
			}
			finally
			{
				retflg = true;
				com.Dispose();
			}
			return retflg;
		}	//public bool T_ObjectDelete(string kind)

		/// <summary>
		/// Inserts a 目標物 row when no row with the same four key values exists, with the same type
		/// handling as T_BlockWrite.
		/// </summary>
		public bool T_ObjectWrite(CDictionary coninf)
		{
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			bool retflg = false;
			bool DataSet = false;
			ArrayList coninfos = new ArrayList();

			if(m_DBOpenFlg == false)
				return retflg;
			T_ObjectRead(ref coninfos, coninf);
			if(coninfos.Count == 0)
			{
				System.Text.StringBuilder sparam = new System.Text.StringBuilder();
				ssql.Append("INSERT INTO 目標物(");
				foreach(string s in coninf.Keys)
				{
					if(coninf[s] != null)
					{
						switch(coninf[s].GetType().ToString())
						{
							case "System.Boolean":
							case "System.Byte":
							case "System.Int16":
							case "System.Int32":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" ");
									// Append(object) writes the value's ToString text, the same
									// text the other writers get by calling ToString first.
									sparam.Append(coninf[s]);
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",");
									sparam.Append(coninf[s]);
								}
								break;
							case "System.String":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" '");
									sparam.Append(coninf[s]);
									sparam.Append("'");
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",'");
									sparam.Append(coninf[s]);
									sparam.Append("'");
								}
								break;
						}	//switch(coninf[s].GetType().ToString())
					}
				}	//foreach(string s in coninf.Keys)
				ssql.Append(")VALUES(");
				ssql.Append(sparam.ToString());
				ssql.Append(")");
			}
			else
			{
				retflg = true;	//情報があるならばスルーする
				return retflg;
			}	//if(coninfos.Count == 0)
			using(OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con))
				try
				{
					com.ExecuteScalar();
				}
				finally
				{
					retflg = true;
					com.Dispose();
				}
			return retflg;
		}	//public bool T_ObjectWrite(CDictionary coninf)
		/// <summary>
		/// Copies all 目標物 rows into targetDB, inserting only keys missing there.
		/// </summary>
		public bool T_Object(CDBAccess targetDB, CDictionary InstallInfo)
		{
			bool retflg = false;
			ArrayList coninfos = new ArrayList();
			if(m_DBOpenFlg == false)
				return retflg;

			try
			{
				CDictionary coninf = (CDictionary)InstallInfo["登録"];
				T_ObjectRead(ref coninfos, null);
				foreach(CDictionary coninfo in coninfos)
				{
					targetDB.T_ObjectWrite(coninfo);
				}
			}	//try
			finally
			{
				retflg = true;
			}	//finally
			return retflg;
		}	//public bool T_Object(CDBAccess targetDB, CDictionary InstallInfo)
		//****************
		//市区町村
		//****************
		public bool T_CityRead(ref ArrayList coninfos, CDictionary coninf)
		{
			// Reads 市区町村 rows, optionally matching 都道府県コード, 特別行政界コード and 市区町村コード.
			bool retflg = false;
			CDictionary coninff = null;
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();

			if(m_DBOpenFlg == false)
				return retflg;

			ssql.Append("SELECT * From 市区町村");
			if(coninf != null)
			{
				ssql.Append(" WHERE ");
				ssql.Append(" 都道府県コード = ");
				ssql.Append(coninf["都道府県コード"].ToString());
				ssql.Append(" AND 特別行政界コード = ");
				ssql.Append(coninf["特別行政界コード"].ToString());
				ssql.Append(" AND 市区町村コード = ");
				ssql.Append(coninf["市区町村コード"].ToString());
			}

			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			odr = com.ExecuteReader();
			try
			{
				while(odr.Read())
				{
					coninff = new CDictionary();
					for(int i=0;i < odr.FieldCount;i++)
					{
						switch(odr.GetDataTypeName(i))
						{
							case "DBTYPE_UI1":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToByte(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_BOOL":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToBoolean(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I4":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I2":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToInt16(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_R8":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToDouble(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_WVARCHAR":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), odr[odr.GetName(i)].ToString());
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
						}	//switch(odr.GetDataTypeName(i))
					}	//for(int i=0;i < odr.FieldCount;i++){
					coninfos.Add(coninff);
					retflg = true;
				}	//while(odr.Read())
			}
			catch
			{
				throw;
			}
			finally
			{
				odr.Close();
				com.Dispose();
			}
			return retflg;
		}	//public bool T_CityRead(ref ArrayList coninfos, CDictionary coninf)

		/// <summary>
		/// Inserts a 市区町村 row when no row with the same three codes exists; existing rows stay
		/// unchanged.
		/// </summary>
		public bool T_CityWrite(CDictionary coninf)
		{
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			bool retflg = false;
			bool DataSet = false;
			ArrayList coninfos = new ArrayList();

			if(m_DBOpenFlg == false)
				return retflg;
			T_CityRead(ref coninfos, coninf);
			if(coninfos.Count == 0)
			{
				System.Text.StringBuilder sparam = new System.Text.StringBuilder();
				ssql.Append("INSERT INTO 市区町村(");
				foreach(string s in coninf.Keys)
				{
					if(coninf[s] != null)
					{
						switch(coninf[s].GetType().ToString())
						{
							case "System.Boolean":
							case "System.Byte":
							case "System.Int16":
							case "System.Int32":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" ");
									sparam.Append(coninf[s].ToString());
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",");
									sparam.Append(coninf[s].ToString());
								}
								break;
							case "System.String":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" '");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",'");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
								}
								break;
						}	//switch(coninf[s].GetType().ToString())
					}
				}	//foreach(string s in coninf.Keys)
				ssql.Append(")VALUES(");
				ssql.Append(sparam.ToString());
				ssql.Append(")");
			}
			else
			{
				retflg = true;	//情報があるならばスルーする
				return retflg;
			}	//if(coninfos.Count == 0)

			using(OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con))
				try
				{
					com.ExecuteScalar();
				}
				finally
				{
					retflg = true;
					com.Dispose();
				}
			return retflg;
		}	//public bool T_CityWrite(CDictionary coninf)

		/// <summary>
		/// Copies all 市区町村 rows into targetDB, inserting only keys missing there.
		/// </summary>
		public bool T_City(CDBAccess targetDB)
		{
			bool retflg = false;
			ArrayList coninfos = new ArrayList();
			if(m_DBOpenFlg == false)
				return retflg;

			try
			{
				T_CityRead(ref coninfos, null);
				foreach(CDictionary coninfo in coninfos)
				{
					targetDB.T_CityWrite(coninfo);
				}
			}	//try
			finally
			{
				retflg = true;
			}	//finally
			return retflg;

		}	//public bool T_City(CDBAccess targetDB)
		//****************
		//都道府県
		//****************
		public bool T_MetropolisRead(ref ArrayList coninfos, CDictionary coninf)
		{
			// Reads 都道府県 rows, optionally matching one 都道府県コード, keeping I2 columns as Int16.
			bool retflg = false;
			CDictionary coninff = null;
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();

			if(m_DBOpenFlg == false)
				return retflg;

			ssql.Append("SELECT * From 都道府県");
			if(coninf != null)
			{
				ssql.Append(" WHERE ");
				ssql.Append(" 都道府県コード = ");
				ssql.Append(coninf["都道府県コード"].ToString());
			}

			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			odr = com.ExecuteReader();
			try
			{
				while(odr.Read())
				{
					coninff = new CDictionary();
					for(int i=0;i < odr.FieldCount;i++)
					{
						switch(odr.GetDataTypeName(i))
						{
							case "DBTYPE_UI1":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToByte(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_BOOL":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToBoolean(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I4":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I2":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToInt16(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_R8":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToDouble(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_WVARCHAR":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), odr[odr.GetName(i)].ToString());
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
						}	//switch(odr.GetDataTypeName(i))
					}	//for(int i=0;i < odr.FieldCount;i++){
					coninfos.Add(coninff);
					retflg = true;
				}	//while(odr.Read())
			}
			catch
			{
				throw;
			}
			finally
			{
				odr.Close();
				com.Dispose();
			}
			return retflg;
		}	//public bool T_MetropolisRead(ref ArrayList coninfos, CDictionary coninf)

		/// <summary>
		/// Inserts a 都道府県 row when its code is missing, without updating existing rows;
		/// A_MetropolisWrite is the upserting variant.
		/// </summary>
		public bool T_MetropolisWrite(CDictionary coninf)
		{
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			bool retflg = false;
			bool DataSet = false;
			ArrayList coninfos = new ArrayList();

			if(m_DBOpenFlg == false)
				return retflg;
			T_MetropolisRead(ref coninfos, coninf);
			if(coninfos.Count == 0)
			{
				System.Text.StringBuilder sparam = new System.Text.StringBuilder();
				ssql.Append("INSERT INTO 都道府県(");
				foreach(string s in coninf.Keys)
				{
					if(coninf[s] != null)
					{
						switch(coninf[s].GetType().ToString())
						{
							case "System.Boolean":
							case "System.Byte":
							case "System.Int16":
							case "System.Int32":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" ");
									sparam.Append(coninf[s].ToString());
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",");
									sparam.Append(coninf[s].ToString());
								}
								break;
							case "System.String":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" '");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",'");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
								}
								break;
						}	//switch(coninf[s].GetType().ToString())
					}
				}	//foreach(string s in coninf.Keys)
				ssql.Append(")VALUES(");
				ssql.Append(sparam.ToString());
				ssql.Append(")");
			}
			else
			{
				retflg = true;	//情報があるならばスルーする
				return retflg;
			}	//if(coninfos.Count == 0)

			using(OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con))
				try
				{
					com.ExecuteScalar();
				}
				finally
				{
					retflg = true;
					com.Dispose();
				}
			return retflg;
		}	//public bool T_MetropolisWrite(CDictionary coninf)

		/// <summary>
		/// Copies all 都道府県 rows into targetDB, inserting only codes missing there.
		/// </summary>
		public bool T_Metropolis(CDBAccess targetDB)
		{
			bool retflg = false;
			ArrayList coninfos = new ArrayList();
			if(m_DBOpenFlg == false)
				return retflg;

			try
			{
				T_MetropolisRead(ref coninfos, null);
				foreach(CDictionary coninfo in coninfos)
				{
					targetDB.T_MetropolisWrite(coninfo);
				}
			}	//try
			finally
			{
				retflg = true;
			}	//finally
			return retflg;

		}	//public bool T_Metropolis(CDBAccess targetDB)
		//****************
		//特別行政界
		//****************
		public bool T_SpecialAreaRead(ref ArrayList coninfos, CDictionary coninf)
		{
			// Reads 特別行政界 rows, optionally matching 都道府県コード and 特別行政界コード.
			bool retflg = false;
			CDictionary coninff = null;
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();

			if(m_DBOpenFlg == false)
				return retflg;

			ssql.Append("SELECT * From 特別行政界");
			if(coninf != null)
			{
				ssql.Append(" WHERE ");
				ssql.Append(" 都道府県コード = ");
				ssql.Append(coninf["都道府県コード"].ToString());
				ssql.Append(" AND 特別行政界コード = ");
				ssql.Append(coninf["特別行政界コード"].ToString());
			}

			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			odr = com.ExecuteReader();
			try
			{
				while(odr.Read())
				{
					coninff = new CDictionary();
					for(int i=0;i < odr.FieldCount;i++)
					{
						switch(odr.GetDataTypeName(i))
						{
							case "DBTYPE_UI1":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToByte(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_BOOL":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToBoolean(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I4":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I2":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToInt16(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_R8":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), Convert.ToDouble(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_WVARCHAR":
								if(!odr.IsDBNull(i))
								{
									coninff.Add(odr.GetName(i), odr[odr.GetName(i)].ToString());
								}
								else
								{
									coninff.Add(odr.GetName(i), null);
								}
								break;
						}	//switch(odr.GetDataTypeName(i))
					}	//for(int i=0;i < odr.FieldCount;i++){
					coninfos.Add(coninff);
					retflg = true;
				}	//while(odr.Read())
			}
			catch
			{
				throw;
			}
			finally
			{
				odr.Close();
				com.Dispose();
			}
			return retflg;
		}	//public bool T_SpecialAreaRead(ref ArrayList coninfos, CDictionary coninf)

		/// <summary>
		/// Inserts a 特別行政界 row when no row with the same two codes exists.
		/// </summary>
		public bool T_SpecialAreaWrite(CDictionary coninf)
		{
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			bool retflg = false;
			bool DataSet = false;
			ArrayList coninfos = new ArrayList();

			if(m_DBOpenFlg == false)
				return retflg;
			T_SpecialAreaRead(ref coninfos, coninf);
			if(coninfos.Count == 0)
			{
				System.Text.StringBuilder sparam = new System.Text.StringBuilder();
				ssql.Append("INSERT INTO 特別行政界(");
				foreach(string s in coninf.Keys)
				{
					if(coninf[s] != null)
					{
						switch(coninf[s].GetType().ToString())
						{
							case "System.Boolean":
							case "System.Byte":
							case "System.Int16":
							case "System.Int32":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" ");
									sparam.Append(coninf[s].ToString());
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",");
									sparam.Append(coninf[s].ToString());
								}
								break;
							case "System.String":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" '");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",'");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
								}
								break;
						}	//switch(coninf[s].GetType().ToString())
					}
				}	//foreach(string s in coninf.Keys)
				ssql.Append(")VALUES(");
				ssql.Append(sparam.ToString());
				ssql.Append(")");
			}
			else
			{
				retflg = true;	//情報があるならばスルーする
				return retflg;
			}	//if(coninfos.Count == 0)

			using(OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con))
				try
				{
					com.ExecuteScalar();
				}
				finally
				{
					retflg = true;
					com.Dispose();
				}
			return retflg;
		}	//public bool T_SpecialAreaWrite(CDictionary coninf)

		/// <summary>
		/// Copies all 特別行政界 rows into targetDB, inserting only keys missing there.
		/// </summary>
		public bool T_SpecialArea(CDBAccess targetDB)
		{
			bool retflg = false;
			ArrayList coninfos = new ArrayList();
			if(m_DBOpenFlg == false)
				return retflg;

			try
			{
				T_SpecialAreaRead(ref coninfos, null);
				foreach(CDictionary coninfo in coninfos)
				{
					targetDB.T_SpecialAreaWrite(coninfo);
				}
			}	//try
			finally
			{
				retflg = true;
			}	//finally
			return retflg;
		}	//public bool T_SpecialArea(CDBAccess targetDB)
		//****************
		//属性管理
		//****************
		public bool T_AttriMgrDelete()
		{
			// Empties the 属性管理 table of this database.
			bool retflg = false;
			if(m_DBOpenFlg == false)
				return retflg;
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			ssql.Append("DELETE From 属性管理");
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				com.ExecuteScalar();
			}
			finally
			{
				retflg = true;
				com.Dispose();
			}
			return retflg;
		}	//public bool T_AttriMgrDelete()

		/// <summary>
		/// Empties targetDB's 属性管理. This database's open flag gates the call, but nothing is read
		/// from it.
		/// </summary>
		public bool T_AttriMgr(CDBAccess targetDB)
		{
			bool retflg = false;
			if(m_DBOpenFlg == false)
				return retflg;

			try
			{
				targetDB.T_AttriMgrDelete();
			}
			finally
			{
				retflg = true;
			}
			return retflg;
		}	//public bool T_AttriMgr(CDBAccess targetDB)
		//****************
		//属性情報データ
		//****************
		public bool T_AttriInfoDelete()
		{
			// Empties the 属性情報データ table of this database.
			bool retflg = false;
			if(m_DBOpenFlg == false)
				return retflg;
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			ssql.Append("DELETE From 属性情報データ");
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				com.ExecuteScalar();
			}
			finally
			{
				retflg = true;
				com.Dispose();
			}
			return retflg;
		}	//public bool T_AttriInfoDelete()

		/// <summary>
		/// Empties targetDB's 属性情報データ; nothing is copied from this database.
		/// </summary>
		public bool T_AttriInfo(CDBAccess targetDB)
		{
			bool retflg = false;
			if(m_DBOpenFlg == false)
				return retflg;

			try
			{
				targetDB.T_AttriInfoDelete();
			}
			finally
			{
				retflg = true;
			}
			return retflg;
		}	//public bool T_AttriInfo(CDBAccess targetDB)
		//****************
		//grp部品図
		//****************
		public bool T_PartsCreate()
		{
			// Leaves the 部品図 table present and empty: it is created when missing, or emptied
			// through T_PartsDelete when it already exists.
			bool retflg = false;
			bool bExistParts = false;

			if(m_DBOpenFlg == false)
				return retflg;
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			ssql.Append("CREATE TABLE 部品図( ");
			ssql.Append(" 市区町村コード  CHAR(5)");
			ssql.Append(",座標系         SMALLINT");
			ssql.Append(",親図番号       INTEGER");
			ssql.Append(",部品図番号     INTEGER");
			ssql.Append(",部品図名称     CHAR(64)");
			ssql.Append(",親図内属性番号 INTEGER");
			ssql.Append(")");

			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				DataTable tb = new DataTable();
				// The restriction array filters catalog, schema, name and type, and "TABLE" in the
				// fourth slot lists user tables only; the name is compared exactly.
				tb = m_Con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[]{null, null, null, "TABLE"});
				foreach(DataRow dr in tb.Rows)
				{
					string TblNm = (string)dr["TABLE_NAME"];
					if(TblNm == "部品図")
						bExistParts = true;
				}
				if(bExistParts == false)
				{
					com.ExecuteScalar();
				}
				else
				{
					// T_PartsDelete repeats the schema query before its DELETE, so an existing
					// table is emptied here.
					T_PartsDelete();
				}
			}
			finally
			{
				retflg = true;
				com.Dispose();
			}
			return retflg;
		}	//public bool T_PartsCreate()
		public bool T_PartsDelete()
		{
			// Runs DELETE on 部品図 only when the schema lists that table, so a database without it
			// is left untouched.
			bool retflg = false;
			if(m_DBOpenFlg == false)
				return retflg;
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			ssql.Append("DELETE From 部品図");
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				DataTable tb = new DataTable();
				tb = m_Con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[]{null, null, null, "TABLE"});
				foreach(DataRow dr in tb.Rows)
				{
					string TblNm = (string)dr["TABLE_NAME"];
					if(TblNm == "部品図")
					{
						com.ExecuteScalar();
					}
				}
			}
			finally
			{
				retflg = true;
				com.Dispose();
			}
			return retflg;
		}	//public bool T_PartsDelete()

		public bool T_Parts(CDBAccess targetDB)
		{
			// Makes targetDB's 部品図 table exist and be empty; this database only supplies the
			// open-flag check.
			bool retflg = false;
			if(m_DBOpenFlg == false)
				return retflg;

			try
			{
				targetDB.T_PartsCreate();
			}
			finally
			{
				retflg = true;
			}
			return retflg;
		}	//public bool T_Parts(CDBAccess targetDB)

		//****************
		//都道府県
		//****************
		public bool A_MetropolisRead(ref ArrayList coninfos, string kind)
		{
			// Reads 都道府県 rows for one unquoted 都道府県コード, or with null the whole table in code
			// order. I2 columns become Int32 here, unlike T_MetropolisRead.
			bool retflg = false;
			if(m_DBOpenFlg == false)
				return retflg;

			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			if(kind != null)
			{
				ssql.Append("SELECT * From 都道府県");
				ssql.Append(" WHERE 都道府県コード = ");
				ssql.Append(kind.ToString());
			}
			else
			{
				ssql.Append("SELECT * From 都道府県");
				ssql.Append(" ORDER BY 都道府県コード");
			}
			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			odr = com.ExecuteReader();
			try
			{
				while(odr.Read())
				{
					CDictionary coninf = new CDictionary();
					for(int i=0;i < odr.FieldCount;i++)
					{
						switch(odr.GetDataTypeName(i))
						{
							case "DBTYPE_UI1":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToByte(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_BOOL":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToBoolean(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I4":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I2":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_R4":
							case "DBTYPE_R8":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToDouble(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_WVARCHAR":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), odr[odr.GetName(i)].ToString());
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
						}	//switch(odr.GetDataTypeName(i))
					}	//for(int i=0;i < odr.FieldCount;i++)
					coninfos.Add(coninf);
					retflg = true;
				}	//while(odr.Read())
			}
			catch
			{
				throw;
			}
			finally
			{
				odr.Close();
				com.Dispose();
			}
			return retflg;
		}	//public bool A_MetropolisRead(ref ArrayList coninfos, string kind)
		/// <summary>
		/// Upserts one 都道府県 row keyed by 都道府県コード. Byte, Boolean, Int32 and Double values are
		/// written bare and strings quoted, while Int16 and other types are dropped; errors are
		/// shown in the dialog and give false.
		/// </summary>
		public bool A_MetropolisWrite(CDictionary coninf)
		{
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			bool retflg = false;
			bool DataSet = false;
			ArrayList coninfos = new ArrayList();
			if(m_DBOpenFlg == false)
				return retflg;
			// The code's text goes unquoted into the lookup, so it must be numeric.
			A_MetropolisRead(ref coninfos, coninf["都道府県コード"].ToString());
			if(coninfos.Count == 0)
			{
				System.Text.StringBuilder sparam = new System.Text.StringBuilder();
				ssql.Append("INSERT INTO 都道府県(");
				foreach(string s in coninf.Keys)
				{
					if(coninf[s] != null)
					{
						switch(coninf[s].GetType().ToString())
						{
							case "System.Byte":
							case "System.Boolean":
							case "System.Int32":
							case "System.Double":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" ");
									sparam.Append(coninf[s].ToString());
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",");
									sparam.Append(coninf[s].ToString());
								}
								break;
							case "System.String":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									sparam.Append(" '");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									sparam.Append(",'");
									sparam.Append(coninf[s].ToString());
									sparam.Append("'");
								}
								break;
						}	//switch(coninf[s].GetType().ToString())
					}
				}	//foreach(string s in coninf.Keys)
				ssql.Append(")VALUES(");
				ssql.Append(sparam.ToString());
				ssql.Append(")");
			}
			else
			{
				ssql.Append("UPDATE 都道府県 SET ");
				foreach(string s in coninf.Keys)
				{
					if(coninf[s] != null)
					{
						switch(coninf[s].GetType().ToString())
						{
							case "System.Byte":
							case "System.Boolean":
							case "System.Int32":
							case "System.Double":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									ssql.Append("=");
									ssql.Append(coninf[s].ToString());
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									ssql.Append("=");
									ssql.Append(coninf[s].ToString());
								}
								break;
							case "System.String":
								if(DataSet == false)
								{
									ssql.Append(" ");
									ssql.Append(s.ToString());
									ssql.Append("='");
									ssql.Append(coninf[s].ToString());
									ssql.Append("'");
									DataSet = true;
								}
								else
								{
									ssql.Append(",");
									ssql.Append(s.ToString());
									ssql.Append("='");
									ssql.Append(coninf[s]);
									ssql.Append("'");
								}
								break;
						}	//switch(coninf[s].GetType().ToString())
					}
				}	//foreach(string s in coninf.Keys)
				if(DataSet == true)
				{
					ssql.Append(" WHERE 都道府県コード = ");
					ssql.Append(coninf["都道府県コード"].ToString());
				}
			}	//if(coninfos.Count == 0)
			using(OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con))
				try
				{
					com.ExecuteScalar();
				}
				catch(Exception e)
				{
					string strMsg = "Area2ﾃﾞｰﾀﾍﾞｰｽにアクセス中にエラーが発生しました。\n<A_MetropolisWrite>";
					strMsg += "\n" + e.Message;
					m_frmMessage.SetMessege("CDBAccessクラス", strMsg);
					m_frmMessage.ShowDialog();
					com.Dispose();
					// The false captured here is returned even though finally sets retflg
					// afterwards.
					return retflg;
				}
				finally
				{
					retflg = true;
					com.Dispose();
				}
			return retflg;
		}	//public bool A_MetropolisWrite(CDictionary coninf)
		/// <summary>
		/// Upserts every 都道府県 row of this database into targetDB. A read failure is shown in the
		/// dialog and gives false; failed writes are reported by A_MetropolisWrite itself and the
		/// loop continues.
		/// </summary>
		public bool A_Metropolis(CDBAccess targetDB)
		{
			bool retflg = false;
			ArrayList coninfos = new ArrayList();
			if(m_DBOpenFlg == false)
				return retflg;

			try
			{
				A_MetropolisRead(ref coninfos, null);
				foreach(CDictionary coninfo in coninfos)
				{
					targetDB.A_MetropolisWrite(coninfo);
				}
			}
			catch(Exception e)
			{
				string strMsg = "Area2ﾃﾞｰﾀﾍﾞｰｽにアクセス中にエラーが発生しました。\n<A_Metropolis>";
				strMsg += "\n" + e.Message;
				m_frmMessage.SetMessege("CDBAccessクラス", strMsg);
				m_frmMessage.ShowDialog();
				return retflg;
			}
			finally
			{
				retflg = true;
			}
			return retflg;
		}	//public bool A_Metropolis(CDBAccess targetDB)

		//****************
		//属性情報データ
		//****************
		public bool A_AttriLayerRead(ref ArrayList coninfos, string kind)
		{
			// Reads 属性情報データ rows, optionally by an unquoted 都道府県市区町村コード. A failing query is shown
			// in the dialog and returns false, while conversion errors during the row loop still
			// propagate.
			bool retflg = false;
			if(m_DBOpenFlg == false)
				return retflg;

			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			ssql.Append("SELECT * From 属性情報データ");
			if(kind != null)
			{
				ssql.Append(" WHERE 都道府県市区町村コード =");
				ssql.Append(kind);
				ssql.Append(" ORDER BY 都道府県市区町村コード");
			}
			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				odr = com.ExecuteReader();
			}
			catch(Exception e)
			{
				string strMsg = "MapInfoRﾃﾞｰﾀﾍﾞｰｽにアクセス中にエラーが発生しました。<A_AttriLayerRead>";
				strMsg += "\n" + e.Message;
				m_frmMessage.SetMessege("CDBAccessクラス", strMsg);
				m_frmMessage.ShowDialog();
				com.Dispose();
				return retflg;
			}
			try
			{
				while(odr.Read())
				{
					CDictionary coninf = new CDictionary();
					for(int i=0;i < odr.FieldCount;i++)
					{
						switch(odr.GetDataTypeName(i))
						{
							case "DBTYPE_UI1":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToByte(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_BOOL":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToBoolean(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I4":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I2":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_R4":
							case "DBTYPE_R8":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToDouble(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_WVARCHAR":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), odr[odr.GetName(i)].ToString());
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
						}	//switch(odr.GetDataTypeName(i))
					}	//for(int i=0;i < odr.FieldCount;i++)
					coninfos.Add(coninf);
					retflg = true;
				}	//while(odr.Read())
			}
			catch
			{
				throw;
			}
			finally
			{
				odr.Close();
				com.Dispose();
			}
			return retflg;
		}	//public bool A_AttriLayerRead(ref ArrayList coninfos, string kind)
		/// <summary>
		/// Deletes every row of 属性情報データ in this database. coninf is not read, and the open flag is
		/// not checked.
		/// </summary>
		public bool A_AttriLayerWrite(CDictionary coninf)
		{
			OleDbCommand com = m_Con.CreateCommand();
			com.CommandText = "DELETE FROM 属性情報データ";
			com.ExecuteNonQuery();
			com.Dispose();
			return true;
		}	//public bool A_AttriLayerWrite(CDictionary coninf)
		/// <summary>
		/// For each 属性情報データ row of this database, rewrites the Data Source item of its データファイル text
		/// toward targetDB's folder and then calls targetDB.A_AttriLayerWrite, which empties the
		/// target's 属性情報データ table.
		/// </summary>
		public bool A_AttriLayerPath(CDBAccess targetDB)
		{
			bool retflg = false;
			string Connect = ";";
			string ds = "Data Source=";
			string strip = "\\";
			ArrayList coninfos = new ArrayList(); ;

			if(m_DBOpenFlg == false)
				return retflg;
			try
			{
				A_AttriLayerRead(ref coninfos, null);
				foreach(CDictionary coninfo in coninfos)
				{
					string Str = coninfo["データファイル"].ToString();
					string[] Table = Str.Split(Connect.ToCharArray());
					for(int Down=0; Down < Table.Length;Down++)
					{
						string Buff = Table[Down].TrimStart(null);
						if(Buff.StartsWith(ds))
						{
							// Unlike M_ConnectInfPath, the last backslash is kept and TargetPath
							// is concatenated directly: Data Source=D:\old\b.mdb with TargetPath
							// D:\new gives Data Source=D:\new\b.mdb.
							int index = Buff.LastIndexOf(strip);
							string targetfil = Buff.Remove(0,index);
							Table[Down] = ds + targetDB.TargetPath + targetfil;
						}
					}
					string DataSource = null;
					for(int Down=0; Down < Table.Length;Down++)
					{
						if(Down != 0)
						{
							DataSource += Connect;
						}
						DataSource += Table[Down];
					}
					if(DataSource != null)
					{
						coninfo["データファイル"] = DataSource;
						targetDB.A_AttriLayerWrite(coninfo);
					}
				}
			}
			catch(Exception e)
			{
				// Any error in the loop is shown in the dialog and returns false; rows already
				// handled stay handled.
				string strMsg = "Areaﾃﾞｰﾀﾍﾞｰｽにアクセス中にエラーが発生しました。\n<A_AttriLayerPath>";
				strMsg += "\n" + e.Message;
				m_frmMessage.SetMessege("CDBAccessクラス", strMsg);
				m_frmMessage.ShowDialog();
				return retflg;
			}
			finally
			{
				retflg = true;
			}
			return retflg;
		}	//public bool A_AttriLayerPath(CDBAccess targetDB)
		//********************
		//Map_View
		//********************
		public bool R_Map_ViewRead(ref ArrayList coninfos, string kind, string Year)
		{
			// Reads rows of MAP_VIEW<Year> whose CODE equals kind, quoted. With a null kind it
			// reads the table named plain MAP_VIEW in CODE order, and Year is not used.
			bool retflg = false;
			if(m_DBOpenFlg == false)
				return retflg;
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			if(kind != null)
			{
				ssql.Append("SELECT * From ");
				ssql.Append(GetMapViewTableName(Year));
				ssql.Append(" WHERE CODE = '");
				ssql.Append(kind);
				ssql.Append("'");
			}
			else
			{
				ssql.Append("SELECT * From MAP_VIEW");
				ssql.Append(" ORDER BY CODE");
			}
			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				odr = com.ExecuteReader();
			}
			catch
			{
				// The catch only rethrows; a failing query propagates to the caller.
				throw;
			}
			try
			{
				while(odr.Read())
				{
					CDictionary coninf = new CDictionary();
					for(int i=0;i < odr.FieldCount;i++)
					{
						switch(odr.GetDataTypeName(i))
						{
							case "DBTYPE_UI1":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToByte(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_BOOL":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToBoolean(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I4":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I2":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_R4":
							case "DBTYPE_R8":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToDouble(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_WVARCHAR":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), odr[odr.GetName(i)].ToString());
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
						}	//switch(odr.GetDataTypeName(i))
					}	//for(int i=0;i < odr.FieldCount;i++){
					coninfos.Add(coninf);
					retflg = true;
				}	//while(odr.Read())
			}
			catch
			{
				throw;
			}
			finally
			{
				odr.Close();
				com.Dispose();
			}
			return retflg;
		}	//public bool R_Map_ViewRead(ref ArrayList coninfos, string kind, string Year)
		/// <summary>
		/// Deletes the row with the given CODE from MAP_VIEW&lt;Year&gt;; errors are shown in the
		/// dialog and give false.
		/// </summary>
		public bool R_Map_ViewDelete(string kind, string Year)
		{
			bool retflg = false;
			if(m_DBOpenFlg == false || kind == null)
				return retflg;

			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			ssql.Append("DELETE From ");
			ssql.Append(GetMapViewTableName(Year));
			ssql.Append(" WHERE CODE = '");
			ssql.Append(kind);
			ssql.Append("'");

			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				com.ExecuteScalar();
			}
			catch(Exception e)
			{
				string strMsg = "RsnKﾃﾞｰﾀﾍﾞｰｽにアクセス中にエラーが発生しました。<R_Map_ViewDelete>";
				strMsg += "\n" + e.Message;
				m_frmMessage.SetMessege("CDBAccessクラス", strMsg);
				m_frmMessage.ShowDialog();
				com.Dispose();
				return retflg;
			}
			finally
			{
				retflg = true;
				com.Dispose();
			}
			return retflg;
		}	//public bool R_Map_ViewDelete(string kind, string Year)

		/// <summary>
		/// Upserts the MAP_VIEW&lt;Year&gt; row for InstallInfo.strNewCode from the install info's
		/// codes, names and 座標系 and the four 登録地図範囲 values of coninf. Errors are shown in the
		/// dialog and give false.
		/// </summary>
		public bool R_Map_ViewWrite(CSetUpInfo InstallInfo, string Year, string UnionCode, CDictionary coninf)
		{
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			bool retflg = false;
			ArrayList coninfos = new ArrayList();

			if(m_DBOpenFlg == false)
				return retflg;
			R_Map_ViewRead(ref coninfos, InstallInfo.strNewCode.ToString(), Year);

			// The UnionCode argument is replaced by InstallInfo.UnionCodeSort, so the value that
			// reaches 統廃合CODE always comes from InstallInfo; a null there writes SQL null.
			UnionCode = InstallInfo.UnionCodeSort;

			#region リストがない場合、追加
			if(coninfos.Count == 0)
			{
				ssql.Append("INSERT INTO ");
				ssql.Append(GetMapViewTableName(Year));
				ssql.Append(" (CODE");
				ssql.Append(",都道府県コード");
				ssql.Append(",市区町村コード");
				ssql.Append(",都道府県名");
				ssql.Append(",市区町村名");
				ssql.Append(",座標系");
				ssql.Append(",統廃合CODE");
				ssql.Append(",登録範囲LEFT");
				ssql.Append(",登録範囲TOP");
				ssql.Append(",登録範囲RIGHT");
				ssql.Append(",登録範囲BOTTOM");
				ssql.Append(")VALUES(");
				ssql.Append(" '");
				ssql.Append(InstallInfo.strNewCode);
				ssql.Append("'");
				ssql.Append(",'");
				ssql.Append(InstallInfo.strTopoCode);
				ssql.Append("'");
				ssql.Append(",'");
				ssql.Append(InstallInfo.strCityCode);
				ssql.Append("'");
				ssql.Append(",'");
				ssql.Append(InstallInfo.strTopoName);
				ssql.Append("'");
				ssql.Append(",'");
				ssql.Append(InstallInfo.strCityName);
				ssql.Append("'");
				ssql.Append(",");
				ssql.Append(InstallInfo.nZahyokei.ToString());
				ssql.Append(",");
				if(UnionCode != null)
				{
					ssql.Append("'");
					ssql.Append(UnionCode);
					ssql.Append("'");
				}
				else
				{
					ssql.Append("null");
				}
				ssql.Append(", ");
				// StringBuilder.Append(object) writes a boxed number through its ToString; a null
				// entry appends nothing.
				ssql.Append(coninf["登録地図範囲LEFT"]);
				ssql.Append(", ");
				ssql.Append(coninf["登録地図範囲TOP"]);
				ssql.Append(", ");
				ssql.Append(coninf["登録地図範囲RIGHT"]);
				ssql.Append(", ");
				ssql.Append(coninf["登録地図範囲BOTTOM"]);
				ssql.Append(")");
			}
			#endregion
			#region リストがある場合、更新
			else
			{
				// The UPDATE rewrites every column, CODE included, of the row found by strNewCode.
				ssql.Append("UPDATE " + GetMapViewTableName(Year) + " SET ");
				ssql.Append(" CODE = '");
				ssql.Append(InstallInfo.strNewCode);
				ssql.Append("'");
				ssql.Append(",都道府県コード = '");
				ssql.Append(InstallInfo.strTopoCode);
				ssql.Append("'");
				ssql.Append(",市区町村コード = '");
				ssql.Append(InstallInfo.strCityCode);
				ssql.Append("'");
				ssql.Append(",都道府県名 = '");
				ssql.Append(InstallInfo.strTopoName);
				ssql.Append("'");
				ssql.Append(",市区町村名 = '");
				ssql.Append(InstallInfo.strCityName);
				ssql.Append("'");
				ssql.Append(",座標系 = ");
				ssql.Append(InstallInfo.nZahyokei.ToString());
				ssql.Append(",登録範囲LEFT = ");
				ssql.Append(coninf["登録地図範囲LEFT"]);
				ssql.Append(",登録範囲TOP = ");
				ssql.Append(coninf["登録地図範囲TOP"]);
				ssql.Append(",登録範囲RIGHT = ");
				ssql.Append(coninf["登録地図範囲RIGHT"]);
				ssql.Append(",登録範囲BOTTOM = ");
				ssql.Append(coninf["登録地図範囲BOTTOM"]);
				if(UnionCode != null)
				{
					ssql.Append(",統廃合CODE = '" + UnionCode + "'");
				}
				else
				{
					ssql.Append(",統廃合CODE = null");
				}
				ssql.Append(" WHERE CODE = '");
				ssql.Append(InstallInfo.strNewCode);
				ssql.Append("'");
			}
			#endregion
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				com.ExecuteScalar();
			}
			catch(Exception e)
			{
				string strMsg = "RsnKﾃﾞｰﾀﾍﾞｰｽにアクセス中にエラーが発生しました。\n<R_Map_ViewWrite>";
				strMsg += "\n" + e.Message;
				m_frmMessage.SetMessege("CDBAccessクラス", strMsg);
				m_frmMessage.ShowDialog();
				com.Dispose();
				return retflg;
			}
			finally
			{
				retflg = true;
				com.Dispose();
			}
			return retflg;
		}	//public bool R_Map_ViewWrite(CSetUpInfo InstallInfo, string Year, string UnionCode, CDictionary coninf)

		/// <summary>
		/// Creates MAP_VIEW&lt;Year&gt; with the column layout that the readers and writers above
		/// expect. It uses m_Con directly and throws when the table already exists.
		/// </summary>
		public void R_Map_View_Create(string Year)
		{
			OleDbCommand oracom = m_Con.CreateCommand();
			oracom.CommandText = "CREATE TABLE " + GetMapViewTableName(Year) + "("
				+ "CODE VARCHAR(5),"
				+ "都道府県コード VARCHAR(2),"
				+ "市区町村コード VARCHAR(3),"
				+ "都道府県名 VARCHAR(8),"
				+ "市区町村名 VARCHAR(24),"
				+ "編集地区 YESNO,"
				+ "表示地区 YESNO,"
				+ "統廃合CODE VARCHAR(5),"
				+ "座標系 SMALLINT,"
				+ "登録範囲LEFT INTEGER,"
				+ "登録範囲TOP INTEGER,"
				+ "登録範囲RIGHT INTEGER,"
				+ "登録範囲BOTTOM INTEGER"
				+ ")";
			oracom.ExecuteNonQuery();
			oracom.Dispose();
		}	//public void R_Map_View_Create(string Year)

		private string GetMapViewTableName(string Year)
		{
			// Year is appended unchanged, so "ABC" gives MAP_VIEWABC; every year-specific method
			// builds its table name here.
			return "MAP_VIEW" + Year;
		}

		/// <summary>
		/// 既にMap_VIEW(年度付き)内に地区インストール済みか
		/// </summary>
		/// <param name="CityCodes">市区町村コード</param>
		/// <param name="Year">年度</param>
		/// <returns></returns>
		public bool R_Map_View_CheckInstalled(ICollection CityCodes, string Year)
		{
			// Returns true when any of CityCodes already appears as a CODE in MAP_VIEW<Year>, and
			// false when none does or when CMapFunc.CheckTableExist reports the table missing.
			bool bRep = false;
			string sTableName = GetMapViewTableName(Year);
			System.Collections.IDictionary hash = new System.Collections.Hashtable();
			if(!ActiveMap.Map.MapObject.CMapFunc.CheckTableExist(m_Con, sTableName))
			{
				return false;
			}
			OleDbCommand con = m_Con.CreateCommand();
			con.CommandText = "SELECT CODE FROM " + sTableName;
			OleDbDataReader odr = con.ExecuteReader();
			try
			{
				while(odr.Read())
				{
					// All CODE values are loaded into a Hashtable first so each city code needs
					// one lookup; a duplicate CODE makes Hashtable.Add throw, and a null CODE
					// fails the string cast.
					hash.Add(((string)odr[0]), (string)odr[0]);
				}	//while(odr.Read())
			}	//try
			finally
			{
				odr.Close();
			}	//finally
			// Example: codes X1 and X2 in the table and CityCodes X2 and X3 give true at X2, and
			// the loop stops at the first hit.
			foreach(string CityCode in CityCodes)
			{
				if(hash[CityCode] != null)
				{
					bRep = true;
					break;
				}	//if(hash[CityCode] != null)
			}	//foreach(string CityCode in CityCodes)
			return bRep;
		}	//public bool R_Map_View_CheckInstalled(ICollection CityCodes, string Year)

		public bool R_Map_View_RestoreRead(ref ArrayList coninfos, string kind)
		{
			// Reads MAP_VIEW_RESTORE rows by quoted CODE, or all of them in CODE order. A failing
			// query is shown in the dialog and yields false with coninfos unchanged, which callers
			// read as no row.
			bool retflg = false;
			if(m_DBOpenFlg == false)
				return retflg;

			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			if(kind != null)
			{
				ssql.Append("SELECT * From MAP_VIEW_RESTORE");
				ssql.Append(" WHERE CODE = '");
				ssql.Append(kind);
				ssql.Append("'");
			}
			else
			{
				ssql.Append("SELECT * From MAP_VIEW_RESTORE");
				ssql.Append(" ORDER BY CODE");
			}

			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				odr = com.ExecuteReader();
			}
			catch(Exception e)
			{
				string strMsg = "RsnKﾃﾞｰﾀﾍﾞｰｽにアクセス中にエラーが発生しました。\n<R_Map_View_RestoreRead>";
				strMsg += "\n" + e.Message;
				m_frmMessage.SetMessege("CDBAccessクラス", strMsg);
				m_frmMessage.ShowDialog();
				com.Dispose();
				return retflg;
			}
			try
			{
				while(odr.Read())
				{
					CDictionary coninf = new CDictionary();
					for(int i=0;i < odr.FieldCount;i++)
					{
						switch(odr.GetDataTypeName(i))
						{
							case "DBTYPE_UI1":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToByte(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_BOOL":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToBoolean(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I4":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I2":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_R4":
							case "DBTYPE_R8":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToDouble(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_WVARCHAR":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), odr[odr.GetName(i)].ToString());
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
						}	//switch(odr.GetDataTypeName(i))
					}	//for(int i=0;i < odr.FieldCount;i++){
					coninfos.Add(coninf);
					retflg = true;
				}	//while(odr.Read())
			}
			catch
			{
				throw;
			}
			finally
			{
				odr.Close();
				com.Dispose();
			}
			return retflg;
		}	//public bool R_Map_View_RestoreRead(ref ArrayList coninfos, string kind)
		/// <summary>
		/// Deletes the MAP_VIEW_RESTORE row with the given CODE; errors are shown in the dialog and
		/// give false.
		/// </summary>
		public bool R_Map_View_RestoreDelete(string kind)
		{
			bool retflg = false;
			if(m_DBOpenFlg == false || kind == null)
				return retflg;

			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			ssql.Append("DELETE From Map_View_Restore");
			ssql.Append(" WHERE CODE = '");
			ssql.Append(kind);
			ssql.Append("'");

			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				com.ExecuteScalar();
			}
			catch(Exception e)
			{
				string strMsg = "RsnKﾃﾞｰﾀﾍﾞｰｽにアクセス中にエラーが発生しました。<R_Map_View_RestoreDelete>";
				strMsg += "\n" + e.Message;
				m_frmMessage.SetMessege("CDBAccessクラス", strMsg);
				m_frmMessage.ShowDialog();
				com.Dispose();
				return retflg;
			}
			finally
			{
				retflg = true;
				com.Dispose();
			}
			return retflg;
		}	//public bool R_Map_View_RestoreDelete(string kind)

		/// <summary>
		/// Updates an existing MAP_VIEW_RESTORE row with the install info's codes and names. The
		/// row is looked up by strNewCode, while the UPDATE targets CODE equal to strTopoCityCode;
		/// a non-null UnionCode sets 統廃合CODE to null, a null one leaves it unchanged.
		/// </summary>
		public bool R_Map_View_RestoreWrite(CSetUpInfo InstallInfo, string UnionCode)
		{
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			bool retflg = false;
			ArrayList coninfos = new ArrayList();
			if(m_DBOpenFlg == false)
				return retflg;
			R_Map_View_RestoreRead(ref coninfos, InstallInfo.strNewCode.ToString());

			#region リストがある場合、更新
			// SQL is built only when a row was found; R_MapInstall calls this method only after
			// finding one.
			if(coninfos.Count != 0)
			{
				ssql.Append("UPDATE MAP_VIEW_RESTORE SET ");
				ssql.Append(" CODE = '");
				ssql.Append(InstallInfo.strNewCode);
				ssql.Append("'");
				ssql.Append(",都道府県コード = '");
				ssql.Append(InstallInfo.strTopoCode);
				ssql.Append("'");
				ssql.Append(",市区町村コード = '");
				ssql.Append(InstallInfo.strCityCode);
				ssql.Append("'");
				ssql.Append(",都道府県名 = '");
				ssql.Append(InstallInfo.strTopoName);
				ssql.Append("'");
				ssql.Append(",市区町村名 = '");
				ssql.Append(InstallInfo.strCityName);
				ssql.Append("'");
				if(UnionCode != null)
				{
					ssql.Append(",統廃合CODE = null");
				}
				ssql.Append(" WHERE CODE = '");
				ssql.Append(InstallInfo.strTopoCityCode);
				ssql.Append("'");
			}	//if(coninfos.Count != 0)
			#endregion
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				com.ExecuteScalar();
			}
			catch(Exception e)
			{
				string strMsg = "RsnKﾃﾞｰﾀﾍﾞｰｽにアクセス中にエラーが発生しました。\n<R_Map_View_RestoreWrite>";
				strMsg += "\n" + e.Message;
				m_frmMessage.SetMessege("CDBAccessクラス", strMsg);
				m_frmMessage.ShowDialog();
				com.Dispose();
				return retflg;
			}
			finally
			{
				retflg = true;
				com.Dispose();
			}
			return retflg;
		}	//public bool R_Map_View_RestoreWrite(CSetUpInfo InstallInfo, string UnionCode)
		//********************
		//MAP_INSTALL
		//********************
		public bool R_Map_InstallRead(ref ArrayList coninfos, string kind)
		{
			// Reads MAP_INSTALL rows by quoted CODE, or all in CODE order; a failing query is
			// shown in the dialog and returns false.
			bool retflg = false;
			if(m_DBOpenFlg == false)
				return retflg;
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			if(kind != null)
			{
				ssql.Append("SELECT * From MAP_INSTALL");
				ssql.Append(" WHERE CODE = '");
				ssql.Append(kind);
				ssql.Append("'");
			}
			else
			{
				ssql.Append("SELECT * From MAP_INSTALL");
				ssql.Append(" ORDER BY CODE");
			}
			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				odr = com.ExecuteReader();
			}
			catch(Exception e)
			{
				string strMsg = "RsnKﾃﾞｰﾀﾍﾞｰｽにアクセス中にエラーが発生しました。\n<R_Map_InstallRead>";
				strMsg += "\n" + e.Message;
				m_frmMessage.SetMessege("CDBAccessクラス", strMsg);
				m_frmMessage.ShowDialog();
				com.Dispose();
				return retflg;
			}
			try
			{
				while(odr.Read())
				{
					CDictionary coninf = new CDictionary();
					for(int i=0;i < odr.FieldCount;i++)
					{
						switch(odr.GetDataTypeName(i))
						{
							case "DBTYPE_UI1":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToByte(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_BOOL":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToBoolean(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I4":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I2":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_R4":
							case "DBTYPE_R8":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToDouble(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_WVARCHAR":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), odr[odr.GetName(i)].ToString());
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
						}	//switch(odr.GetDataTypeName(i))
					}	//for(int i=0;i < odr.FieldCount;i++){
					coninfos.Add(coninf);
					retflg = true;
				}	//while(odr.Read())
			}
			catch
			{
				throw;
			}
			finally
			{
				odr.Close();
				com.Dispose();
			}
			return retflg;
		}	//public bool R_Map_InstallRead(ref ArrayList coninfos, string kind)

		/// <summary>
		/// Deletes the MAP_INSTALL row with the given CODE; errors are shown in the dialog and give
		/// false.
		/// </summary>
		public bool R_MapInstallDelete(string kind)
		{
			bool retflg = false;
			if(m_DBOpenFlg == false || kind == null)
				return retflg;

			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			ssql.Append("DELETE From Map_Install");
			ssql.Append(" WHERE CODE = '");
			ssql.Append(kind);
			ssql.Append("'");
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				com.ExecuteScalar();
			}
			catch(Exception e)
			{
				string strMsg = "RsnKﾃﾞｰﾀﾍﾞｰｽにアクセス中にエラーが発生しました。<R_MapInstallDelete>";
				strMsg += "\n" + e.Message;
				m_frmMessage.SetMessege("CDBAccessクラス", strMsg);
				m_frmMessage.ShowDialog();
				com.Dispose();
				return retflg;
			}
			finally
			{
				retflg = true;
				com.Dispose();
			}
			return retflg;
		}	//public bool R_MapInstallDelete(string kind)

		/// <summary>
		/// Inserts a MAP_INSTALL row for strNewCode when none exists, and otherwise updates the row
		/// whose CODE is strTopoCityCode, setting CODE to that same value. Errors propagate, unlike
		/// the other R_ writers.
		/// </summary>
		public bool R_MapInstallWrite(CDictionary coninf, CSetUpInfo InstallInfo)
		{
			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			bool retflg = false;
			ArrayList coninfos = new ArrayList();

			if(m_DBOpenFlg == false)
				return retflg;
			R_Map_InstallRead(ref coninfos, InstallInfo.strNewCode.ToString());

			if(coninfos.Count == 0)
			{
				//追加
				ssql.Append("INSERT INTO MAP_INSTALL(");
				ssql.Append(" CODE");
				ssql.Append(",都道府県コード");
				ssql.Append(",市区町村コード");
				ssql.Append(",都道府県名");
				ssql.Append(",市区町村名");
				ssql.Append(",座標系");
				ssql.Append(",登録範囲LEFT");
				ssql.Append(",登録範囲TOP");
				ssql.Append(",登録範囲RIGHT");
				ssql.Append(",登録範囲BOTTOM");
				ssql.Append(")VALUES(");
				ssql.Append(" '");
				ssql.Append(InstallInfo.strNewCode);
				ssql.Append("'");
				ssql.Append(",'");
				ssql.Append(InstallInfo.strTopoCode);
				ssql.Append("'");
				ssql.Append(",'");
				ssql.Append(InstallInfo.strCityCode);
				ssql.Append("'");
				ssql.Append(",'");
				ssql.Append(InstallInfo.strTopoName);
				ssql.Append("'");
				ssql.Append(",'");
				ssql.Append(InstallInfo.strCityName);
				ssql.Append("'");
				ssql.Append(", ");
				// nZahyokei goes through Append(object), so its numeric text is written bare.
				ssql.Append(InstallInfo.nZahyokei);
				ssql.Append(", ");
				ssql.Append(coninf["登録地図範囲LEFT"]);
				ssql.Append(", ");
				ssql.Append(coninf["登録地図範囲TOP"]);
				ssql.Append(", ");
				ssql.Append(coninf["登録地図範囲RIGHT"]);
				ssql.Append(", ");
				ssql.Append(coninf["登録地図範囲BOTTOM"]);
				ssql.Append(")");
			}	//if(coninfos.Count == 0)
			else
			{
				ssql.Append("UPDATE MAP_INSTALL SET ");
				ssql.Append(" CODE = '");
				ssql.Append(InstallInfo.strTopoCityCode);
				ssql.Append("'");
				ssql.Append(",都道府県コード = '");
				ssql.Append(InstallInfo.strTopoCode);
				ssql.Append("'");
				ssql.Append(",市区町村コード = '");
				ssql.Append(InstallInfo.strCityCode);
				ssql.Append("'");
				ssql.Append(",都道府県名 = '");
				ssql.Append(InstallInfo.strTopoName);
				ssql.Append("'");
				ssql.Append(",市区町村名 = '");
				ssql.Append(InstallInfo.strCityName);
				ssql.Append("'");
				ssql.Append(",座標系 = ");
				ssql.Append(InstallInfo.nZahyokei);
				ssql.Append(",登録範囲LEFT = ");
				ssql.Append(coninf["登録地図範囲LEFT"]);
				ssql.Append(",登録範囲TOP = ");
				ssql.Append(coninf["登録地図範囲TOP"]);
				ssql.Append(",登録範囲RIGHT = ");
				ssql.Append(coninf["登録地図範囲RIGHT"]);
				ssql.Append(",登録範囲BOTTOM = ");
				ssql.Append(coninf["登録地図範囲BOTTOM"]);
				ssql.Append(" WHERE CODE = '");
				ssql.Append(InstallInfo.strTopoCityCode);
				ssql.Append("'");
			}
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				com.ExecuteScalar();
			}
			finally
			{
				retflg = true;
				com.Dispose();
			}
			return retflg;
		}	//public bool R_MapInstallWrite(CDictionary coninf, CSetUpInfo InstallInfo)
		//********************
		//S_合併市区町村
		//********************
		public bool R_S_UNIONDelete(string kind)
		{
			// Deletes the S_合併市区町村 rows whose 新市区町村コード equals kind; errors are shown in the dialog
			// and give false.
			bool retflg = false;

			if(m_DBOpenFlg == false || kind == null)
				return retflg;

			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			ssql.Append("DELETE From S_合併市区町村");
			ssql.Append(" WHERE 新市区町村コード = '");
			ssql.Append(kind);
			ssql.Append("'");

			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				com.ExecuteScalar();
			}
			catch(Exception e)
			{
				string strMsg = "RsnKﾃﾞｰﾀﾍﾞｰｽにアクセス中にエラーが発生しました。<R_S_UNIONDelete>";
				strMsg += "\n" + e.Message;
				m_frmMessage.SetMessege("CDBAccessクラス", strMsg);
				m_frmMessage.ShowDialog();
				com.Dispose();
				return retflg;
			}
			finally
			{
				retflg = true;
				com.Dispose();
			}
			return retflg;
		}	//public bool R_S_UNIONDelete(string kind)
		//****************
		//統合パーミッション([統合ツール]内にのみ使用)
		//****************
		public bool R_InstallPermission(string TopoCityCode, string Year)
		{
			// Returns false when MAP_VIEW<Year> or MAP_VIEW_RESTORE holds a row for TopoCityCode
			// with a non-null 統廃合CODE, and true otherwise, including when neither table has the
			// row. Only the first matching row of each table is checked.
			bool retflg = false;
			ArrayList coninfos = new ArrayList();
			CDictionary coninf;

			if(m_DBOpenFlg == false)
				return retflg;
			try
			{
				R_Map_ViewRead(ref coninfos, TopoCityCode, Year);
				if(coninfos.Count != 0)
				{
					coninf = (CDictionary)coninfos[0];
					if(coninf["統廃合CODE"] != null)
					{
						return retflg;
					}
				}
				coninfos.Clear();
				// A failing restore query shows its own dialog and leaves coninfos empty, so it
				// counts as no row here.
				R_Map_View_RestoreRead(ref coninfos, TopoCityCode);
				if(coninfos.Count != 0)
				{
					coninf = (CDictionary)coninfos[0];
					if(coninf["統廃合CODE"] != null)
					{
						return retflg;
					}
				}
			}
			catch
			{
				throw;
			}

			retflg = true;

			return retflg;
		}	//public bool R_InstallPermission(string TopoCityCode, string Year)
		//****************
		//統合キャンセル
		//****************

		public bool R_UnionDelete(string TopoCityCode, string Year)
		{
			// Undoes a merge recorded against TopoCityCode: it looks for the union code in
			// MAP_VIEW<Year> first and then in MAP_VIEW_RESTORE, deletes the rows stored under
			// that code, and writes the TopoCityCode row back through the matching writer.
			bool retflg = false;
			ArrayList coninfos = new ArrayList();
			CDictionary coninf;

			if(m_DBOpenFlg == false)
				return retflg;


			try
			{
				// Only the code and name fields are filled from the stored row below; every other
				// field keeps what the constructor sets.
				CSetUpInfo InstallInfo = new CSetUpInfo(1);
				R_Map_ViewRead(ref coninfos, TopoCityCode, Year);
				if(coninfos.Count != 0)
				{
					coninf = (CDictionary)coninfos[0];
					if(coninf["統廃合CODE"] != null)
					{
						string UnionCode = coninf["統廃合CODE"].ToString();
						// Deletion order is MAP_INSTALL, MAP_VIEW<Year>, S_合併市区町村, then
						// MAP_VIEW<Year> again. Each helper reports its own errors in the dialog
						// and returns instead of throwing, so the later deletions still run.
						R_MapInstallDelete(UnionCode);
						R_Map_ViewDelete(UnionCode, Year);
						R_S_UNIONDelete(UnionCode);
						R_Map_ViewDelete(UnionCode, Year);

						InstallInfo.strTopoCityCode = coninf["CODE"].ToString();
						InstallInfo.strTopoCode = coninf["都道府県コード"].ToString();
						InstallInfo.strCityCode = coninf["市区町村コード"].ToString();
						InstallInfo.strTopoName = coninf["都道府県名"].ToString();
						InstallInfo.strCityName = coninf["市区町村名"].ToString();
						// coninf, the row just read, also supplies the 登録地図範囲 values for the
						// rewritten row.
						R_Map_ViewWrite(InstallInfo, Year, UnionCode, coninf);
						// This return yields false: the value is captured before finally sets
						// retflg. The method therefore returns false after undoing a merge or
						// after an error, and true when neither table held a union code.
						return retflg;
					}
				}
				coninfos.Clear();
				R_Map_View_RestoreRead(ref coninfos, TopoCityCode);
				if(coninfos.Count != 0)
				{
					coninf = (CDictionary)coninfos[0];
					if(coninf["統廃合CODE"] != null)
					{
						string UnionCode = coninf["統廃合CODE"].ToString();
						R_MapInstallDelete(UnionCode);
						R_S_UNIONDelete(UnionCode);
						// The restore path deletes the MAP_VIEW_RESTORE row under the union code
						// instead of the year table entry.
						R_Map_View_RestoreDelete(UnionCode);

						InstallInfo.strTopoCityCode = coninf["CODE"].ToString();
						InstallInfo.strTopoCode = coninf["都道府県コード"].ToString();
						InstallInfo.strCityCode = coninf["市区町村コード"].ToString();
						InstallInfo.strTopoName = coninf["都道府県名"].ToString();
						InstallInfo.strCityName = coninf["市区町村名"].ToString();
						R_Map_View_RestoreWrite(InstallInfo, UnionCode);
						return retflg;
					}
				}
			}
			catch(Exception e)
			{
				string strMsg = "RsnKﾃﾞｰﾀﾍﾞｰｽにアクセス中にエラーが発生しました。\n<R_UnionDelete>";
				strMsg += "\n" + e.Message;
				m_frmMessage.SetMessege("CDBAccessクラス", strMsg);
				m_frmMessage.ShowDialog();
				return retflg;
			}
			finally
			{
				retflg = true;
			}
			return retflg;
		}	//public bool R_UnionDelete(string TopoCityCode, string Year)
		//****************
		//MapInstall
		//****************
		public bool R_MapInstall(CDBAccess targetDB, CDBAccess CityRectDB, CDBAccess AdjustmentDB, CSetUpInfo InstallInfo, string Year)
		{
			// Registers InstallInfo's new code with a frame enclosing the frames of all its old
			// codes, then writes it to targetDB: into MAP_VIEW_RESTORE when a restore row for the
			// new code exists there, otherwise into MAP_VIEW<Year>.
			ArrayList coninfos = new ArrayList();
			CDictionary coninf2 = null;
			CDictionary coninf = null;

			if(m_DBOpenFlg == false)
				return false;

			foreach(CSetUpInfo SetUpInfo in InstallInfo.OldInfos)
			{
				coninfos.Clear();
				coninf = null;
				// Each old code's 市区町村範囲 row is looked up in this database, then in CityRectDB,
				// then in AdjustmentDB, stopping at the first that returns a row; only the first
				// row found is used.
				M_MapAreaInfRead(ref coninfos, SetUpInfo.strTopoCityCode);
				if(coninfos.Count < 1)
				{
					CityRectDB.C_MapAreaInfRead(coninfos, SetUpInfo.strTopoCityCode);
				}
				if(coninfos.Count < 1)
				{
					AdjustmentDB.C_MapAreaInfRead(coninfos, SetUpInfo.strTopoCityCode);
				}
				foreach(CDictionary coninfo in coninfos)
				{
					coninf = coninfo;
					break;
				}
				if(coninf == null)
				{
					// When an old code has no frame in any of the three databases, nothing is
					// written and the method returns false.
					return false;
				}
				if(coninf2 == null)
				{
					// The first frame's dictionary becomes the accumulator and is changed in place
					// by the later iterations.
					coninf2 = coninf;
				}
				else
				{
					// The union keeps the smallest LEFT and TOP and the largest RIGHT and BOTTOM.
					// Example: frames (10,20,50,60) and (5,25,40,70) as LEFT, TOP, RIGHT, BOTTOM
					// give (5,20,50,70).
					coninf2["登録地図範囲LEFT"] = Math.Min(Convert.ToInt32(coninf2["登録地図範囲LEFT"]), Convert.ToInt32(coninf["登録地図範囲LEFT"]));
					coninf2["登録地図範囲TOP"] = Math.Min(Convert.ToInt32(coninf2["登録地図範囲TOP"]), Convert.ToInt32(coninf["登録地図範囲TOP"]));
					coninf2["登録地図範囲RIGHT"] = Math.Max(Convert.ToInt32(coninf2["登録地図範囲RIGHT"]), Convert.ToInt32(coninf["登録地図範囲RIGHT"]));
					coninf2["登録地図範囲BOTTOM"] = Math.Max(Convert.ToInt32(coninf2["登録地図範囲BOTTOM"]), Convert.ToInt32(coninf["登録地図範囲BOTTOM"]));
				}
		
			}	//foreach(CSetUpInfo SetUpInfo in InstallInfo.OldInfos)
			coninfos.Clear();
			targetDB.R_Map_View_RestoreRead(ref coninfos, InstallInfo.strNewCode);
			if(coninfos.Count != 0)
			{
				// The restore path passes no frame, so the merged frame is not written there.
				targetDB.R_Map_View_RestoreWrite(InstallInfo, null);
			}
			else
			{
				// The year table gets the merged frame; a null UnionCode is passed, and
				// R_Map_ViewWrite takes 統廃合CODE from InstallInfo anyway.
				targetDB.R_Map_ViewWrite(InstallInfo, Year, null, coninf2);
			}

			return true;

		}	//public bool R_MapInstall(CDBAccess targetDB, CDBAccess CityRectDB, CDBAccess AdjustmentDB, CSetUpInfo InstallInfo, string Year)

		public void R_UnionWrite(CSetUpInfo InstallInfo, string Year)
		{
			// Records which old codes form the new code for the given Year in S_合併市区町村, replacing
			// any earlier record for that pair; fewer than two old codes means no merge and
			// nothing is written.
			if(InstallInfo.OldInfos.Count < 2)	//合併でなければ意味がない。
				return;

			string CodeStr = "";
			// Old codes are joined with commas in OldInfos order, so X1 and X2 give "X1,X2".
			foreach(CSetUpInfo o in InstallInfo.OldInfos)
			{
				if(CodeStr.Length>0)
				{
					CodeStr += ",";
				}
				CodeStr += o.strTopoCityCode;
			}
			OleDbCommand oracom = m_Con.CreateCommand();
			// The DELETE and the INSERT replace the row for this new code and Year. The INSERT
			// lists no columns, so its three values fill the table's first three columns in order.
			oracom.CommandText = "DELETE FROM S_合併市区町村 WHERE 新市区町村コード=?"
				+ " AND Identity=?";
			AddTextParam(oracom, InstallInfo.strNewCode);
			AddTextParam(oracom, Year);
			oracom.ExecuteNonQuery();
			// Parameters are cleared before the INSERT because OLE DB binds by position, and the
			// DELETE's two values would otherwise take the first placeholders.
			oracom.Parameters.Clear();
			oracom.CommandText = "INSERT INTO S_合併市区町村 VALUES(?,?,?)";
			AddTextParam(oracom, InstallInfo.strNewCode);
			AddTextParam(oracom, CodeStr);
			AddTextParam(oracom, Year);
			oracom.ExecuteNonQuery();
		}

		public bool R_AttMdb_IsExistYear(string Year)
		{
			// True when AttMdb holds at least one row whose Identity equals Year; the COUNT(*)
			// result is cast straight to int.
			OleDbCommand oracom = m_Con.CreateCommand();
			oracom.CommandText = "SELECT COUNT(*) FROM AttMdb WHERE Identity=?";
			AddTextParam(oracom, Year);
			int iRet = (int)oracom.ExecuteScalar();
			oracom.Dispose();
			return iRet > 0;
		}

		/// <summary>属性mdb パス(Identity)を読み込む
		/// ねんど（年度）から、パスcolumn の文字を特定し返す
		/// </summary>
		/// <param name="Year">ねんど（年度）string</param>
		/// <returns></returns>
		public string R_AttMdb_PathRead(string Year)
		{
			OleDbCommand oracom = m_Con.CreateCommand();
			oracom.CommandText = "SELECT RootPath FROM AttMdb WHERE Identity=?";
			AddTextParam(oracom, Year);
			// ExecuteScalar returns null when no row matches, so the method returns null then;
			// with several matches the first row's RootPath is returned.
			string strValue = (string)oracom.ExecuteScalar();
			oracom.Dispose();
			return strValue;
		}

		public void R_AttMdb_Write(string Year, string Title, string Path, string DBVer, string Map)
		{
			// Appends an AttMdb row with no existence check: Date is today's yyyyMMdd, and
			// BaseIdentity receives the same Year value as Identity.
			OleDbCommand com = null;
			DateTime t = System.DateTime.Now;
			string sGroup = t.ToString("yyyyMMdd");
			com = m_Con.CreateCommand();
			// The seven parameters are added in the order of the column list, which positional ?
			// binding requires.
			com.CommandText = "INSERT INTO AttMdb([Title],[RootPath],[Identity],[Date],[BaseIdentity],[DBVer],[Map]) VALUES(?,?,?,?,?,?,?)";
			AddTextParam(com, Title);
			AddTextParam(com, Path);
			AddTextParam(com, Year);
			AddTextParam(com, sGroup);
			AddTextParam(com, Year);
			AddTextParam(com, DBVer);
			AddTextParam(com, Map);
			com.ExecuteNonQuery();
			com.Dispose();
		}

		/// <summary>
		/// テーブル名を探す 
		/// </summary>
		/// <param name="con">対象 な、OleDbConnectionクラス</param>
		/// <param name="tbname">探したいテーブル名</param>
		/// <returns>あれば true、無ければ false</returns>
		private bool GetTableName(OleDbConnection con,string tbname)
		{						
			Hashtable List=new Hashtable();
			DataTable dt=null;
			// Checks the user-table list of con for an exact name match. A schema query failure is
			// shown in a message box and then rethrown.
			bool ret = false;            
			try
			{
				dt=con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,new object[]{null ,null ,null ,"TABLE"} );
				foreach(DataRow dr in dt.Rows)
				{
					if(dr["TABLE_NAME"].ToString() == tbname)
					{
						ret = true;
						break;
					}
				}
				dt.Dispose();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				throw;
			}
			return ret;
		}

		/// <summary>
		/// 更新処理
		/// </summary>
		public bool R_AttMdb_AttMdbVerUp()
		{
			// Brings an AttMdb database up to the layout the other AttMdb, MAP_PATH and TOWNⅡ
			// methods use. Each step checks for its own column or table first, so the method can
			// run repeatedly and completes whatever a partly upgraded file lacks. Any failure is
			// shown in a message box and returns false, while steps already run stay applied.
			bool ret = true;
			OleDbCommand cmd = null;
			OleDbDataAdapter da = null;
			try
			{
				cmd = m_Con.CreateCommand();
				da = new  OleDbDataAdapter("SELECT * FROM AttMdb" ,  m_Con);
				DataTable dt = new DataTable("AttMdb");
				// The whole table is loaded only to read its column names.
				da.Fill(dt);
				if(! dt.Columns.Contains("BaseIdentity"))
				{
					cmd.CommandText = "ALTER TABLE AttMdb ADD BaseIdentity CHAR(255)";
					cmd.ExecuteNonQuery();
					// After BaseIdentity is added, each listed Identity gets itself as
					// BaseIdentity; rows with other Identity values keep a null BaseIdentity.
					cmd.CommandText = "UPDATE AttMdb SET BaseIdentity = '2004' WHERE Identity = '2004'";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "UPDATE AttMdb SET BaseIdentity = '2005' WHERE Identity = '2005'";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "UPDATE AttMdb SET BaseIdentity = '0052' WHERE Identity = '0052'";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "UPDATE AttMdb SET BaseIdentity = '2601' WHERE Identity = '2601'";	
					cmd.ExecuteNonQuery();
					cmd.CommandText = "UPDATE AttMdb SET BaseIdentity = '2602' WHERE Identity = '2602'";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "UPDATE AttMdb SET BaseIdentity = '2603' WHERE Identity = '2603'";	
					cmd.ExecuteNonQuery();
				}
				if(! dt.Columns.Contains("DBVer"))
				{
					cmd.CommandText = "ALTER TABLE AttMdb ADD DBVer CHAR(255)";
					cmd.ExecuteNonQuery();
				}
				if(! dt.Columns.Contains("Map"))
				{
					cmd.CommandText = "ALTER TABLE AttMdb ADD Map CHAR(4)";
					cmd.ExecuteNonQuery();
					// A freshly added Map column is filled with one fixed value for every existing
					// row.
					cmd.CommandText = "UPDATE AttMdb SET Map = '2003'";	
					cmd.ExecuteNonQuery();
				}
				if(!GetTableName(this.m_Con,"MAP_PATH"))
				{
					// The map folder comes from the SET section's Path entry of ROSENMAP.INI
					// through CReadIniFile; a row is seeded only when that folder is non-empty and
					// contains MAPINFOR.MDB.
					string sMapPath = CReadIniFile.GetIniData("SET","Path", "ROSENMAP.INI");
					cmd.CommandText = "CREATE TABLE MAP_PATH ( [Identity] VARCHAR(4), [Name] VARCHAR(32),[Path] VARCHAR(255) )";
					cmd.ExecuteNonQuery();
					if(0 < sMapPath.Length && System.IO.File.Exists(Path.Combine(sMapPath, "MAPINFOR.MDB")))
					{
						cmd.CommandText = "INSERT INTO MAP_PATH([Identity],[Name],[Path]) VALUES('2003','平成16年8月配布背景地図',?)";	
						AddTextParam(cmd, sMapPath);
						cmd.ExecuteNonQuery();
						cmd.Parameters.Clear();
					}
				}
				if(!GetTableName(this.m_Con,"TOWNⅡ"))
				{
					cmd.CommandText = "CREATE TABLE TOWNⅡ ( [Identity] VARCHAR(4), [市区町村コード] VARCHAR(5),[DSPサイズ] INTEGER,[サイズ] INTEGER)";
					cmd.ExecuteNonQuery();
					// The index on 市区町村コード is created together with the table, so it exists
					// exactly when the table was created here.
					cmd.CommandText = "CREATE INDEX idx ON TOWNⅡ( 市区町村コード )";	
					cmd.ExecuteNonQuery();
				}
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show("【AttMdb更新に失敗】" + ex.Message);
				ret = false;
			}
			finally
			{
				da.Dispose();
				cmd.Dispose();
			}
			return ret;
		}

		/// <summary>
		/// TOWNⅡレコード数を取得
		/// </summary>
		private int GetCount_TOWNⅡ(string mapsizemdb, string identity)
		{
			// Counts the TOWNⅡ rows for identity in another .mdb over its own short-lived
			// connection; any failure, such as a missing file or table, counts as 0.
			OleDbCommand cmd = null;
			OleDbConnection MapInfoMDB = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + mapsizemdb);
			int ret = 0;
			try
			{
				MapInfoMDB.Open();
				cmd = MapInfoMDB.CreateCommand();
				cmd.CommandText = "SELECT COUNT(*) FROM TOWNⅡ  WHERE Identity = ?";
				AddTextParam(cmd, identity);
				ret = Convert.ToInt32(cmd.ExecuteScalar());
			}
			catch
			{
				ret = 0;
			}
			finally
			{
				if(cmd != null)
					cmd.Dispose();
				MapInfoMDB.Close();
				MapInfoMDB.Dispose();
			}
			return ret;
		}

		/// <summary>
		/// T_TOWNⅡの更新　
		/// </summary>
		public void R_TOWNⅡ(string mapsizemdb, string identity)
		{
			// Refreshes this database's TOWNⅡ rows for identity from the file mapsizemdb when that
			// file holds more rows for it; nothing happens when the file is missing.
			if(System.IO.File.Exists(mapsizemdb))
			{
				int iRecordCount = GetCount_TOWNⅡ(mapsizemdb, identity);
				int iCount = 0;
				OleDbCommand cmd = null;
				cmd = m_Con.CreateCommand();
				cmd.CommandText = "SELECT COUNT(*) FROM TOWNⅡ WHERE Identity = ?";
				AddTextParam(cmd, identity);
				iCount = Convert.ToInt32(cmd.ExecuteScalar());
				// Replacement happens only when the local count is smaller. Example: 3 local rows
				// against 5 in the file are deleted and the 5 copied, while equal counts, or a
				// file that could not be counted and so gives 0, leave the table unchanged.
				if(iCount < iRecordCount)
				{
					// The DELETE reuses the identity parameter added for the count, which is
					// cleared only afterwards.
					cmd.CommandText = "DELETE FROM TOWNⅡ WHERE Identity = ?";
					cmd.ExecuteNonQuery();
					cmd.Parameters.Clear();
					// Jet's [;DATABASE=path].[table] form reads the other file's table inside this
					// connection's INSERT ... SELECT, so no second connection is needed for the
					// copy.
					cmd.CommandText = "INSERT INTO TOWNⅡ([Identity], [市区町村コード],[DSPサイズ],[サイズ]) SELECT [Identity],[市区町村コード],[DSPサイズ],[サイズ] FROM [;DATABASE=" + mapsizemdb + "].[TOWNⅡ] WHERE Identity = ?";
					AddTextParam(cmd, identity);
					cmd.ExecuteNonQuery();
				}
				cmd.Dispose();
			}
		}

		public void R_MAP_PATH_Write(string identity,string Title, string Path)
		{
			// Adds a MAP_PATH row for identity only when none exists; an existing row keeps its
			// name and path.
			OleDbCommand com = null;
			com = m_Con.CreateCommand();
			com.CommandText = "SELECT COUNT(*) FROM MAP_PATH WHERE Identity = ?";
			AddTextParam(com, identity);
			int count = Convert.ToInt32(com.ExecuteScalar());
			if(count == 0)
			{
				com.Parameters.Clear();
				com.CommandText = "INSERT INTO MAP_PATH([Identity],[Name],[Path]) VALUES(?,?,?)";
				AddTextParam(com, identity);
				AddTextParam(com, Title);
				AddTextParam(com, Path);
				com.ExecuteNonQuery();
			}
			com.Dispose();
		}

		public string R_MAP_PATH_Read(string MapIdentity)
		{
			// Returns the Path stored for MapIdentity, or an empty string when no row matches.
			OleDbCommand oracom = m_Con.CreateCommand();
			oracom.CommandText = "SELECT Path FROM MAP_PATH WHERE Identity=?";
			AddTextParam(oracom, MapIdentity);
			string strValue = (string)oracom.ExecuteScalar();
			oracom.Dispose();
			if(strValue == null)
				strValue = "";

			return strValue;
		}

		public int GetGroupCount()
		{
			// Number of AttMdb rows, or 0 when the query fails, for example when the table does
			// not exist.
			int count = 0;
			using(OleDbCommand com = m_Con.CreateCommand())
			{
				try
				{
					com.CommandText = "SELECT COUNT(*) FROM AttMdb";
					count = Convert.ToInt32(com.ExecuteScalar());
				}
				catch
				{
					count = 0;
				}
			}
			return count;
		}
		//****************
		//市区町村範囲
		//****************
		public bool C_MapAreaInfRead(ArrayList coninfos, string kind)
		{
			// Reads 市区町村範囲 like M_MapAreaInfRead, but matches the code as quoted text and always
			// returns true while the database is open. R_MapInstall uses it on CityRectDB and
			// AdjustmentDB.
			bool retflg = false;
			if(m_DBOpenFlg == false)
				return retflg;

			System.Text.StringBuilder ssql = new System.Text.StringBuilder();
			ssql.Append("SELECT * From 市区町村範囲");
			if(kind != null)
			{
				ssql.Append(" WHERE 都道府県市区町村コード='");
				ssql.Append(kind);
				ssql.Append("'");
			}
			OleDbDataReader odr = null;
			OleDbCommand com = new OleDbCommand(ssql.ToString(), m_Con);
			try
			{
				odr = com.ExecuteReader();
			}
			catch
			{
				com.Dispose();
				throw;
			}
			try
			{
				while(odr.Read())
				{
					CDictionary coninf = new CDictionary();
					for(int i=0;i < odr.FieldCount;i++)
					{
						switch(odr.GetDataTypeName(i))
						{
							case "DBTYPE_UI1":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToByte(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_BOOL":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToBoolean(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I4":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_I2":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToInt32(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_R4":
							case "DBTYPE_R8":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), Convert.ToDouble(odr[odr.GetName(i)].ToString()));
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
							case "DBTYPE_WVARCHAR":
								if(!odr.IsDBNull(i))
								{
									coninf.Add(odr.GetName(i), odr[odr.GetName(i)].ToString());
								}
								else
								{
									coninf.Add(odr.GetName(i), null);
								}
								break;
						}	//switch(odr.GetDataTypeName(i))
					}	//for(int i=0;i < odr.FieldCount;i++)
					// The four frame values are forced to Int32 after the generic conversion.
					// Convert.ToInt32 maps a null to 0 and rounds a Double to the nearest integer
					// with ties to even, so 10.5 becomes 10 and 11.5 becomes 12.
					coninf["登録地図範囲LEFT"] = Convert.ToInt32(coninf["登録地図範囲LEFT"]);
					coninf["登録地図範囲TOP"] = Convert.ToInt32(coninf["登録地図範囲TOP"]);
					coninf["登録地図範囲RIGHT"] = Convert.ToInt32(coninf["登録地図範囲RIGHT"]);
					coninf["登録地図範囲BOTTOM"] = Convert.ToInt32(coninf["登録地図範囲BOTTOM"]);
					coninfos.Add(coninf);
					retflg = true;
				}	//while(odr.Read())
			}
			finally
			{
				odr.Close();
				com.Dispose();
			}
			return true;
		}	//public bool C_MapAreaInfRead(ArrayList coninfos, string kind)

		#region プロパティ

		/// <summary>
		/// Folder of this database; source instances read it to rewrite paths toward this database.
		/// </summary>
		public string TargetPath
		{
			get{ return m_TargetPath; }
		}

		public string TargetFile
		{
			get{ return m_TargetFile; }
		}

		public string TargetFullPath
		{
			// The same path DBConnect checks for existence before opening.
			get{ return Path.Combine(m_TargetPath, m_TargetFile); }
		}


		public string StrCon
		{
			// Connection string as last built by the constructor or SetDB.
			get{ return m_DBConnect;}
		}

		#endregion
	} //public class CDBAccess
}	//namespace RosenInstall
