/*
 * Copies table data between Jet MDB files over OLE DB. CopyMdbTable opens the destination file and
 * runs one INSERT ... SELECT that reads the source table through Jet's [;DATABASE=path] syntax.
 * Rows therefore move directly from one file to the other, and the method returns false if the
 * open or the insert fails. The two GetSchemaTable methods open a file and read its table list
 * from the OLE DB schema rowset.
 */
using System.Data;
using System.Data.OleDb;

namespace Rsn
{
	public class CopyMdbClass
	{
		// OLEDBで必要な定数
		// 接続文字列
		public const string MDB_PROVIDER = "Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=";

		public CopyMdbClass()
		{
		}

		/*=========================================================
			テーブル単位のコピー
			引数	srcmdb		:	コピー元mdb(パス)
					destmdb		:	出力先mdb(パス)
					tblname		:	コピー対象となるテーブル名
		========================================================*/
		public bool CopyMdbTable(string srcmdb,string destmdb, string tblname)
		{
			OleDbConnection oleCon = null;
			string connectionString = null;

			// OleDB接続文字列
			connectionString = MDB_PROVIDER + destmdb;
			oleCon = new OleDbConnection(connectionString);
			try
			{
				oleCon.Open();
			}
			catch
			{
				oleCon.Dispose();
				return false;
			}

			//SQLを作成しinsert文を実行
			OleDbCommand oleCmd = oleCon.CreateCommand();
			//リレーションテーブルが壊れていてもインサートさせる
			string sDATABASE = "[;DATABASE=" + srcmdb + "]";

			try
			{
				// The destination table must already exist; with srcmdb "src.mdb" and tblname "T"
				// the text is INSERT INTO T SELECT * FROM [;DATABASE=src.mdb].[T].
				oleCmd.CommandText = "INSERT INTO "
						+ tblname + " SELECT * FROM "
						+ sDATABASE +".[" + tblname + "]";
				oleCmd.ExecuteNonQuery();
			}
			catch
			{
				oleCmd.Dispose();
				oleCon.Close();
				oleCon.Dispose();

				return false;
			}
			oleCmd.Dispose();

			oleCon.Close();
			oleCon.Dispose();
			return true;
		}


		/*=========================================================
			ＩＤのテーブル構造を取る
			引数		：	strPath		MDB名
			戻り値	：	MDBのテーブル構造情報
		========================================================*/
		private DataTable GetSchemaTable(string strPath)
		{
			DataTable tbl = null;

			//OleDB接続文字列
			string connectionString = MDB_PROVIDER + strPath;
			//	OLEDBオブジェクトを作る
			OleDbConnection oleCon = new OleDbConnection(connectionString);
			try
			{
				oleCon.Open();
			}
			catch
			{
				oleCon.Dispose();
				// This method rethrows when the open fails, whereas CopyMdbTable returns false.
				throw;
			}
					
			try
			{
				//	OLEDBスキーマを探す
				tbl = GetSchemaTable(oleCon);
			}
			finally
			{
				oleCon.Close();
				oleCon.Dispose();
			}
			return tbl;
		}

		/*=========================================================
			ＯＬＥＤＢスキーマを取る
			引数		：	con		OleDbConnectionオブジェクト
			戻り値	：	ＯＬＥＤＢスキーマ情報
		========================================================*/
		private static DataTable GetSchemaTable(OleDbConnection con)
		{
			DataTable tbl;
			// The restrictions are catalog, schema, table name and type; only the type is set, so
			// every object of type TABLE is listed and views and system tables are not.
			tbl = con.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables,new object[]{null,null,null,"TABLE"});
			return tbl;
		}
	}
}
