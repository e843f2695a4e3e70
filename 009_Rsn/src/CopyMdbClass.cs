/*
 * Copies table data between Jet MDB files and reads the user-table list of an MDB. CopyMdbTable
 * opens the destination and appends the source table's rows through a Jet external-database
 * reference, reporting failure as false rather than as an exception.
 */
using System.Data;
using System.Data.OleDb;

namespace Rsn
{
	/// <summary>
	/// 標準搭載MDBの印刷用ページ作成時に既存MDBから必要なものをコピーする
	/// </summary>
	public class CopyMdbClass
	{
		/// <summary>
		/// MDB OLE PROVIDER
		/// </summary>
		public const string MDB_PROVIDER	= "Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=";
		
		public CopyMdbClass()
		{
			
		}

		/// <summary>
		/// コピーMDB
		/// </summary>
		/// <param name="srcmdb">コピー元MDB</param>
		/// <param name="destmdb">コピー先MDB</param>
		/// <param name="tblname">テーブル名</param>
		/// <returns></returns>
		public bool CopyMdbTable(string srcmdb, string destmdb, string tblname)
		{
			OleDbConnection conn = null;
			string conndest = null;

			conndest = MDB_PROVIDER + destmdb;

			conn = new OleDbConnection(conndest);

			try
			{
				conn.Open();
			}
			catch
			{
				conn.Dispose();
				return false;
			}

			OleDbCommand cmd = conn.CreateCommand();

 			string attachDbConnect = "[;DATABASE=" + srcmdb + "]";

			try
			{
				// Jet resolves [;DATABASE=path].[table] as a table in another MDB, so the
				// destination table must already exist with matching columns; rows are appended,
				// not replaced.
				cmd.CommandText = "INSERT INTO " + tblname + " SELECT * FROM " + attachDbConnect + ".[" + tblname + "]";

				cmd.ExecuteNonQuery();
			}
			catch
			{
				// A failure such as a missing table becomes false after the command and connection
				// are released.
				cmd.Dispose();
				conn.Close();
				conn.Dispose();

				return false;
			}

			cmd.Dispose();
			conn.Close();
			conn.Dispose();

			return true;
		}

		/// <summary>
		/// MDBのスキーマテーブル情報を取得
		/// </summary>
		///<param name="strPath">MDBのパス</param>
		/// <returns>スキーマと思われるテーブル情報の入ったDataTable</returns>
		private DataTable GetSchemaTable(string strPath)
		{
			DataTable schematable = null;
			string conn = MDB_PROVIDER + strPath;
			OleDbConnection OleCon = new OleDbConnection(conn);
			try
			{
				OleCon.Open();
			}
			catch
			{
				OleCon.Dispose();
				// Unlike CopyMdbTable, an open failure is rethrown, after the connection is
				// disposed.
				throw;
			}

			try
			{
				schematable = GetSchemaTable(OleCon);
			}
			finally
			{
				OleCon.Close();
				OleCon.Dispose();				
			}

			return schematable;
		}

		/// <summary>
		/// スキーマ取得
		/// </summary>
		/// <param name="con">Open済みのConnection</param>
		/// <returns></returns>
		static DataTable GetSchemaTable(OleDbConnection con)
		{
			// The fourth restriction is TABLE_TYPE, so only user tables are listed, not views or
			// system tables.
			return con.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables,
				new object[]{null, null, null, "TABLE"});
		}
	}
}
