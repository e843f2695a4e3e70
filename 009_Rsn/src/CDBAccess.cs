/*
 * Wraps one OLE DB connection and runs SQL text, table fills and schema lookups against it. The
 * connection comes either from a Jet .mdb path (DBConnect) or from a full connection string
 * (DBConnectMT). Both open methods close any earlier connection, open the new one and only then
 * set the open flag. The execute, fill and lookup methods check that flag, directly or through the
 * overload they call, and return -1, null or false while it is off. Overloads taking an
 * OleDbTransaction attach it to their command so they can run inside a transaction begun on Con.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;

namespace Rsn {
	/// <summary>
	/// DBアクセスのクラス
	/// </summary>
	public class CDBAccess : IDisposable
	{

		#region フィールド

		/// <summary>
		/// Accessコネクトクトオブジェクト
		/// </summary>
		private OleDbConnection m_Con;

		/// <summary>
		/// コネクト情報
		/// </summary>
		private string m_DBConnect;

		/// <summary>
		/// DBをオープンしたかどうかのフラグ
		/// </summary>
		private bool m_DBOpenFlg;

		/// <summary>
		/// テーブル名が格納されたList
		/// </summary>
		private IDictionary m_TblNames;

		#endregion

		#region プロパティ

		/// <summary>
		/// OleDbConnection
		/// </summary>
		public OleDbConnection Con
		{
			// Null before the first successful open and after DBClose; a transaction passed to the
			// trans overloads has to be begun on this connection.
			get { return m_Con; }
		}

		/// <summary>
		/// DBをオープンしたかどうか
		/// </summary>
		/// <returns>True:オープンしている,False:オープンしていない</returns>
		/// <remarks></remarks>
		public bool IsDBOpen
		{
			// Mirrors the flag set by the open methods and cleared by DBClose, not the
			// connection's own State.
			get { return m_DBOpenFlg; }
		}

		/// <summary>
		/// コネクトパスを取得する
		/// </summary>
		/// <value>コネクトパス</value>
		/// <remarks></remarks>
		public string Connect
		{
			// Holds the last connection string built or passed by an open call, even when that
			// open then threw.
			get { return m_DBConnect; }
		}

		#endregion

		#region コンストラクタ

		/// <summary>
		///  コンストラクタ
		/// </summary>
		public CDBAccess()
		{
			m_DBOpenFlg = false;
			m_TblNames = new System.Collections.Hashtable();
		}
		#endregion

		#region プライベート メソッド

		/// <summary>
		///  MDBの接続文字列を返す
		/// </summary>
		private string GetMDBConnect(string fName)
		{
			// The path is appended as given: "a.mdb" becomes
			// "Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=a.mdb".
			return "Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=" + fName;
		}
		#endregion

		#region パブリック メソッド

		/// <summary>
		/// 再接続オープンを行う
		/// </summary>
		public bool DBConnect(string mdbPath)
		{
			//スタックされたテーブル名リストを削除しておく
			m_TblNames.Clear();

			// MDBファイルのパスをチェックする
			if (mdbPath == null)
			{
				// A null or empty path returns false before the current connection or flag is
				// touched, so an earlier connection stays open.
				return false;
			}
			else if (mdbPath.Length == 0)
			{
				return false;
			}

			// Cleared before the old connection closes, so a failed open leaves the object
			// reporting closed.
			m_DBOpenFlg = false;

			// MDB用SQLコネクト文字列
			m_DBConnect = GetMDBConnect(mdbPath);

			//既存の接続をクローズする
			this.DBClose();
			try
			{
				//オープントライ
				m_Con = new OleDbConnection(m_DBConnect);
				// Open runs only after DBClose, so the previous connection is released even when
				// this open fails.
				m_Con.Open();
			}
			catch (Exception ex)
			{
				//リソース開放
				if (m_Con != null)
				{
					// On failure the half-built connection is disposed and nulled before the
					// exception is rethrown, leaving Con null and IsDBOpen false.
					m_Con.Dispose();
				}
				m_Con = null;

				m_DBOpenFlg = false;
				throw ex;
			}

			//オープンのフラグをオンにする
			m_DBOpenFlg = true;
			// Failures never return false past the argument check; they throw.
			return true;
		}

		/// <summary>
		/// 再接続オープンを行う(マルチスレッド用)
		/// </summary>
		public bool DBConnectMT(string DataSource)
		{
			//スタックされたテーブル名リストを削除しておく
			m_TblNames.Clear();

			// 接続文字列をチェックする
			if (DataSource == null)
			{
				return false;
			}
			else if (DataSource.Length == 0)
			{
				return false;
			}

			m_DBOpenFlg = false;

			// Used as the complete connection string; no provider prefix is added, unlike
			// DBConnect.
			m_DBConnect = DataSource;

			//既存の接続をクローズする
			this.DBClose();
			try
			{
				//オープントライ
				m_Con = new OleDbConnection(m_DBConnect);
				m_Con.Open();
			}
			catch (Exception ex)
			{
				//リソース開放
				if (m_Con != null)
				{
					m_Con.Dispose();
				}
				m_Con = null;

				m_DBOpenFlg = false;
				throw ex;
			}

			//オープンのフラグをオンにする
			m_DBOpenFlg = true;
			return true;
		}

		/// <summary>
		/// DBクローズを行う
		/// </summary>
		public void DBClose()
		{
			try
			{
				// Does nothing when no connection exists, so repeated calls are harmless.
				if (!(m_Con == null))
				{
					m_Con.Close();
					m_Con.Dispose();
					m_Con = null;
					m_DBOpenFlg = false;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// データベースに対してSQLを実行する(1件挿入用)
		/// </summary>
		/// <param name="sSQL">SQL</param>
		/// <returns>Exec:件数, False:-1=返却</returns>
		public int ExecuteSQL(string sSQL)
		{
			int functionReturnValue = 0;
			// The provider's ExecuteNonQuery also returns -1 for statements other than UPDATE,
			// INSERT and DELETE, so -1 alone does not mean the connection was closed.
			if (!m_DBOpenFlg)
				return -1;
			OleDbCommand objCmd = null;
			try
			{
				objCmd = m_Con.CreateCommand();
				objCmd.CommandText = sSQL;
				functionReturnValue = objCmd.ExecuteNonQuery();
			}
			catch (Exception exx)
			{
				objCmd.Dispose();
				throw exx;
			}

			objCmd.Dispose();
			return functionReturnValue;
		}

		/// <summary>
		/// データベースに対してSQLを実行する
		/// </summary>
		/// <param name="sSQL">SQL</param>
		/// <param name="trans">トランザクションオブジェクト</param>
		/// <returns>int 件数</returns>
		public int ExecuteSQL(string sSQL, OleDbTransaction trans)
		{
			int functionReturnValue = 0;

			OleDbCommand objCmd = null;

			if (!m_DBOpenFlg)
				return -1;
			try
			{
				objCmd = m_Con.CreateCommand();
				// A timeout of 0 waits without limit; the other execute methods keep the provider
				// default.
				objCmd.CommandTimeout = 0;
				objCmd.CommandText = sSQL;
				// While a local transaction is pending on Con, ADO.NET rejects a command that does
				// not carry it, so trans must be that transaction.
				objCmd.Transaction = trans;
				functionReturnValue = objCmd.ExecuteNonQuery();
			}
			catch (Exception exx)
			{
				objCmd.Dispose();
				throw exx;
			}
			return functionReturnValue;
		}

		/// <summary>
		/// データベースに対してSQLを実行する
		/// </summary>
		/// <param name="sSQLs">SQLのList</param>
		/// <returns>Exec:件数, False:-1=返却</returns>
		public int ExecuteSQL(System.Collections.ArrayList sSQLs)
		{
			int result = 0;
			try
			{
				// Counts are summed in list order; while closed each statement adds -1, so three
				// statements give -3. The first exception stops the loop after earlier statements
				// have already run.
				foreach (string sSQL in sSQLs)
					result += ExecuteSQL(sSQL);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return result;
		}


		/// <summary>
		/// データベースに対してSQLを実行する
		/// </summary>
		/// <param name="sSQLs">SQLのList</param>
		/// <returns>Exec:件数, False:-1=返却</returns>
		public int ExecuteSQL(System.Collections.ArrayList sSQLs, System.Data.OleDb.OleDbTransaction trans)
		{
			int result = 0;
			try
			{
				// Same summing as the list overload, with every statement under trans.
				foreach (string sSQL in sSQLs)
					result += ExecuteSQL(sSQL, trans);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return result;
		}

		/// <summary>
		/// データベースに対してSQLを実行する
		/// </summary>
		/// <param name="sSQL">SQL</param>
		/// <returns>int 影響を受けた行数</returns>
		public int ExecuteNonQuery(string sSQL)
		{
			int functionReturnValue = 0;

			// DBがオープンしているかチェックする
			if (!m_DBOpenFlg)
				return -1;

			OleDbCommand objCmd = null;

			try
			{
				//Commandを作成してSQLをセット
				objCmd = m_Con.CreateCommand();
				objCmd.CommandText = sSQL;

				//実行
				functionReturnValue = objCmd.ExecuteNonQuery();
			}
			catch (Exception exx)
			{
				objCmd.Dispose();
				throw exx;
			}
			objCmd.Dispose();
			return functionReturnValue;
		}

		/// <summary>
		/// データベースに対してSQLを実行する
		/// </summary>
		/// <param name="sSQL">SQL</param>
		/// <param name="trans">トランザクションオブジェクト</param>
		/// <returns>int 影響を受けた行数</returns>
		public int ExecuteNonQuery(string sSQL, OleDbTransaction trans)
		{
			int functionReturnValue = 0;

			// DBがオープンしているかチェックする
			if (!m_DBOpenFlg)
				return -1;

			OleDbCommand objCmd = null;

			try
			{
				//Commandを作成してSQLをセット
				objCmd = m_Con.CreateCommand();
				objCmd.CommandText = sSQL;
				objCmd.Transaction = trans;

				//実行
				functionReturnValue = objCmd.ExecuteNonQuery();
			}
			catch (Exception exx)
			{
				objCmd.Dispose();
				throw exx;
			}

			objCmd.Dispose();

			return functionReturnValue;
		}

		/// <summary>
		/// データベースに対してSQLを実行する
		/// </summary>
		/// <param name="sSQL">SQL</param>
		/// <returns>int 件数</returns>
		public int ExecuteScalar(string sSQL)
		{
			int functionReturnValue = 0;

			// DBがオープンしているかチェックする
			if (!m_DBOpenFlg)
				return -1;

			OleDbCommand objCmd = null;

			try
			{
				//Commandを作成してSQLをセット
				objCmd = m_Con.CreateCommand();
				// The scalar is unboxed straight to int, so a null result or a non-Int32 value
				// throws; the command is disposed before the exception reaches the caller.
				objCmd.CommandText = sSQL;

				//実行
				functionReturnValue = (int)objCmd.ExecuteScalar();
			}
			catch (Exception exx)
			{
				objCmd.Dispose();
				throw exx;
			}
			objCmd.Dispose();
			return functionReturnValue;
		}

		/// <summary>
		/// データベースに対してSQLを実行する
		/// </summary>
		/// <param name="sSQL">SQL</param>
		/// <param name="trans">トランザクションオブジェクト</param>
		/// <returns>int 件数</returns>
		public int ExecuteScalar(string sSQL, OleDbTransaction trans)
		{
			int functionReturnValue = 0;

			// DBがオープンしているかチェックする
			if (!m_DBOpenFlg)
				return -1;

			OleDbCommand objCmd = null;

			try
			{
				//Commandを作成してSQLをセット
				objCmd = m_Con.CreateCommand();
				objCmd.CommandText = sSQL;
				objCmd.Transaction = trans;

				//実行
				functionReturnValue = (int)objCmd.ExecuteScalar();
			}
			catch (Exception exx)
			{
				objCmd.Dispose();
				throw exx;
			}

			objCmd.Dispose();

			return functionReturnValue;
		}

		/// <summary>
		/// Returns null while closed; otherwise fills a table named "table" from sSQL using Con.
		/// </summary>
		public DataTable GetDataTable(string sSQL)
		{
			if (!m_DBOpenFlg)
				return null;

			OleDbDataAdapter objDataAdapter = null;
			DataSet objDataSet = new DataSet();
			DataTable objDataTable = null;

			try
			{
				objDataAdapter = new OleDbDataAdapter(sSQL, m_Con);
				objDataAdapter.Fill(objDataSet, "table");
				// The table is taken out before the adapter and dataset are disposed, and that
				// table is what is returned.
				objDataTable = objDataSet.Tables["table"];
				objDataAdapter.Dispose();
				objDataSet.Dispose();

				return objDataTable;
			}
			catch (Exception exx)
			{
				if (objDataAdapter != null)
				{
					objDataAdapter.Dispose();
				}
				if (objDataSet != null)
				{
					objDataSet.Dispose();
				}
				if (objDataTable != null)
				{
					objDataTable.Dispose();
				}
				throw exx;
			}
		}

		/// <summary>
		/// Fills a new DataTable named by tabelName, so the caller chooses the TableName of the
		/// result.
		/// </summary>
		public DataTable GetDataTable(string sSQL, string tabelName)
		{
			if (!m_DBOpenFlg)
				return null;

			OleDbDataAdapter objDataAdapter = null;
			DataSet objDataSet = new DataSet();
			DataTable objDataTable = new DataTable(tabelName);

			try
			{
				objDataAdapter = new OleDbDataAdapter(sSQL, m_Con);
				objDataAdapter.Fill(objDataTable);
				objDataAdapter.Dispose();
				objDataSet.Dispose();

				return objDataTable;
			}
			catch (Exception exx)
			{
				if (objDataAdapter != null)
				{
					objDataAdapter.Dispose();
				}
				if (objDataSet != null)
				{
					objDataSet.Dispose();
				}
				if (objDataTable != null)
				{
					objDataTable.Dispose();
				}
				throw exx;
			}
		}

		/// <summary>
		/// データベースに対してSQLを実行する
		/// </summary>
		/// <param name="sSQL">SQL</param>
		/// <param name="trans">トランザクションオブジェクト</param>
		/// <returns>DataTable 取得結果</returns>
		public DataTable GetDataTable(string sSQL, OleDbTransaction trans)
		{
			// The select command is built by hand so that Transaction can be set before Fill; the
			// result is always named "table".
			DataTable objDataTable = new DataTable("table");
			try
			{
				if (!m_DBOpenFlg)
					return null;
				OleDbCommand objCommand = m_Con.CreateCommand();
				OleDbDataAdapter objDataAdapter = new OleDbDataAdapter();

				objCommand.CommandType = CommandType.Text;
				objCommand.CommandText = sSQL;
				objCommand.Transaction = trans;

				objDataAdapter.SelectCommand = objCommand;
				objDataAdapter.Fill(objDataTable);

				objDataAdapter.Dispose();
			}
			catch (Exception exx)
			{
				throw exx;
			}

			return objDataTable;
		}

		/// <summary>
		/// 指定したテーブル、インデックスの行を返す
		/// </summary>
		/// <param name="tableName">テーブル名</param>
		/// <param name="indexName">インデックス名</param>
		/// <returns></returns>
		/// <remarks></remarks>
		public DataRow[] GetIndexData(string tableName, string indexName)
		{
			DataTable indexTable = null;
			DataRow[] functionReturnValue = null;

			// DBがオープンしているかチェックする
			if (!m_DBOpenFlg)
				return null;

			try
			{
				// All-null restrictions fetch index rows for every table, and DataTable.Select
				// then filters them in memory; with no match it returns an empty array, not null.
				indexTable = m_Con.GetOleDbSchemaTable(OleDbSchemaGuid.Indexes, new object[] { null, null, null });
				functionReturnValue = indexTable.Select("TABLE_NAME = '" + tableName + "' AND INDEX_NAME = '" + indexName + "'");
			}
			catch (Exception exx)
			{
				throw exx;
			}
			return functionReturnValue;
		}

		/// <summary>
		/// テーブルが存在するかどうかを調べる
		/// </summary>
		/// <param name="strTable">テーブル</param>
		/// <returns>True:存在する，False:存在しない</returns>
		/// <remarks></remarks>
		public bool CheckTableExist(string strTable)
		{
			bool functionReturnValue = false;

			DataTable objDataTable = null;

			// DBがオープンしているかチェックする
			if (!m_DBOpenFlg)
				return false;

			try
			{
				// Restrictions follow the OLE DB Tables order (catalog, schema, name, type);
				// "TABLE" limits the rows to ordinary tables, so views and system tables are not
				// found.
				objDataTable = m_Con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

				foreach (DataRow objRow in objDataTable.Rows)
				{
					// Case-insensitive: "Users" matches a table named "USERS".
					if (objRow["TABLE_NAME"].ToString().ToLower() == strTable.ToLower())
					{
						functionReturnValue = true;
						break;
					}
				}

				objDataTable.Dispose();
			}
			catch (Exception exx)
			{
				functionReturnValue = false;
				throw exx;
			}

			return functionReturnValue;
		}

		/// <summary>
		/// Access用:指定したテーブルに指定したフィールドがあるかどうかを調べる
		/// </summary>
		/// <param name="tableName">テーブル名</param>
		/// <param name="fieldName">フィールド名</param>
		/// <returns>True:ある,False:ない</returns>
		public bool CheckFieldExist(string tableName, string fieldName)
		{
			bool functionReturnValue = false;
			DataTable objDataTable = null;

			// DBがオープンしているかチェックする
			if (!m_DBOpenFlg)
				return false;

			try
			{
				try
				{
					// Judged from the columns of a SELECT * result, which also loads every row; an
					// unknown table makes the query throw instead of returning false.
					objDataTable = this.GetDataTable("Select * From " + tableName + ";");
					foreach (DataColumn column in objDataTable.Columns)
					{
						if (fieldName.ToLower() == column.ColumnName.ToLower())
						{
							functionReturnValue = true;
							break;
						}
					}
				}
				catch (Exception exx)
				{
					throw exx;
				}
			}
			finally
			{
				// The filled table is disposed on both the success and the exception path.
				if (objDataTable != null)
				{
					objDataTable.Dispose();
				}
			}

			return functionReturnValue;
		}

		/// <summary>
		/// 指定したテーブルに指定したフィールドがあるかどうかを調べる
		/// </summary>
		/// <param name="tableName">テーブル名</param>
		/// <param name="fieldName">フィールド名</param>
		/// <returns>True:ある,False:ない</returns>
		public bool CheckFieldExist(string tableName, string fieldName, OleDbTransaction trans)
		{
			bool functionReturnValue = false;
			DataTable objDataTable = null;

			// DBがオープンしているかチェックする
			if (!m_DBOpenFlg)
				return false;

			try
			{
				try
				{
					// Same check as the two-argument overload, with the SELECT run under trans.
					objDataTable = this.GetDataTable("Select * From " + tableName + ";", trans);
					foreach (DataColumn column in objDataTable.Columns)
					{
						if (fieldName.ToLower() == column.ColumnName.ToLower())
						{
							functionReturnValue = true;
							break;
						}
					}
				}
				catch (Exception exx)
				{
					throw exx;
				}
			}
			finally
			{
				if (objDataTable != null)
				{
					objDataTable.Dispose();
				}
			}

			return functionReturnValue;
		}

		#endregion

		#region IDisposableメンバ

		/// <summary>
		/// リソースを解放する
		/// </summary>
		public void Dispose()
		{
			// Calls DBClose only when a connection exists, so Dispose after DBClose, or twice,
			// does nothing more.
			if (!(m_Con == null))
			{
				this.DBClose();
			}
		}

		#endregion

	}

}
