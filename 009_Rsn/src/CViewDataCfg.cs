/*
 * Manages the AttMdbView rows that record per-city copies of a master MDB, for one DataKind.
 * GetLookData must run first: through GetDataAdapter it opens a connection kept in m_Com, builds a
 * filtered adapter with a command builder, and fills m_Dataset. InsertData, SaveUpdate and Delete
 * then send changes in that same DataSet back through the adapter. NewDataTable copies the master
 * MDB to a timestamped file that a caller can then register with InsertData. CheckDBViewFile uses
 * its own connection, and Dispose releases the shared objects.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;

namespace Rsn
{
	public class CViewDataCfg
	{
		// ---------------------------------------------------
		// メンバ変数
		// ---------------------------------------------------

		private CRsnCommon m_RsnCommon;

		/// <summary>
		/// Chooses both the query filter and the 種類 number in GetDataAdapter.
		/// </summary>
		private DataKind m_Kind;

		private OleDbDataAdapter m_Da = null;
		private OleDbConnection m_Com = null;
		private OleDbCommandBuilder m_Builder = null;

		private DataSet m_Dataset = null;

		/// <summary>
		/// Set by GetDataAdapter to 1, 2 or 3 and written to 種類 by InsertData, so it only has
		/// meaning after GetLookData has run.
		/// </summary>
		private int m_KindNo;

		public string m_CopyFilename;


		// ---------------------------------------------------
		// コンストラクタ
		// ---------------------------------------------------
		public CViewDataCfg(CRsnCommon RsnCommon, DataKind kind)
		{
			m_RsnCommon = RsnCommon;
			m_Kind = kind;
		}

		// ---------------------------------------------------
		// パブリックメソッド
		// ---------------------------------------------------
		public void Dispose()
		{
			// Each object is checked for null because Dispose may run before any load has created
			// them.
			if ( m_Dataset != null )
			{
				m_Dataset.Dispose();
			}
			if ( m_Da != null )
			{
				m_Da.Dispose();
			}
			if ( m_Builder != null )
			{
				m_Builder.Dispose();
			}
			if ( m_Com != null )
			{
				// Closed here because GetDataAdapter leaves the connection open for the object's
				// lifetime.
				m_Com.Close();
				m_Com.Dispose();
			}
		}

		// ---------------------------------------------------
		//FLGが立っていて実際のファイルが存在しないなら
		// ---------------------------------------------------
		public void CheckDBViewFile()
		{
			// Removes every AttMdbView row, of any kind or city, whose パス file is gone from disk;
			// any exception is swallowed after disposing.
			bool bUpFlg = false;

			OleDbConnection aConnection = null;
			OleDbDataAdapter aDa = null;

			try
			{
				aConnection = new OleDbConnection(CRsnCommon.GetRsnConStr());
				
				aConnection.Open();

				aDa = new OleDbDataAdapter( "SELECT * FROM AttMdbView" , aConnection );

				OleDbCommandBuilder builder;

				// The builder supplies the DELETE command that aDa.Update needs.
				builder = new OleDbCommandBuilder(aDa);

				DataTable tb = new DataTable("AttMdbView");
				aDa.Fill( tb );

				foreach ( DataRow dw in tb.Rows )
				{
					if ( ! System.IO.File.Exists( dw["パス"].ToString() ) )
					{
						// Rows are only marked Deleted, so they stay in Rows and the foreach is
						// not disturbed.
						dw.Delete();
						bUpFlg = true;
					}
				}
				if ( bUpFlg )
				{
					// Runs only when at least one row was deleted.
					aDa.Update(tb);
				}

				aConnection.Close();

				aDa.Dispose();
				aConnection.Dispose();
			}
			catch
			{
				if ( aConnection != null ) aConnection.Dispose();
				if ( aDa != null ) aDa.Dispose();
			}
		}

		/// <summary>
		/// Returns null if loading fails, after the error has been shown.
		/// </summary>
		public DataTable GetLookData(int CityCode)
		{
			DataTable tb = null;

			try
			{
				if ( m_Da == null )
				{
					m_Da = GetDataAdapter(CityCode);
					
					m_Dataset = new DataSet();
					m_Da.Fill( m_Dataset ,"AttMdbView");

					tb = m_Dataset.Tables[0];

					// Lets NewRow in InsertData give the new row an ID locally before the insert.
					tb.Columns["ID"].AutoIncrement = true;

				}
				else
				{
					// The adapter and open connection are reused; only the city code parameter is
					// reset and the DataSet is rebuilt, which is why InsertData and SaveUpdate work
					// on the table this method returns.
					m_Da.SelectCommand.Parameters["@CityCode"].Value = CityCode.ToString("00000");
					m_Dataset.Dispose();
					m_Dataset = new DataSet();
					m_Da.Fill(m_Dataset, "AttMdbView");

					tb = m_Dataset.Tables[0];
					tb.Columns["ID"].AutoIncrement = true;
				}

			}
			catch ( Exception ex )
			{
				CRsnCommon.ShowErrMessage(ex);
			}
			return tb;
		}


		// ---------------------------------------------------
		// プライベートメソッド
		// ---------------------------------------------------

		private OleDbDataAdapter GetDataAdapter(int CityCode)
		{
			string strSQL;

			// Each kind reads the shared rows (種類 0) plus its own number; for example Hjn reads 種類
			// 0 or 2 and InsertData later writes 2.
			switch ( m_Kind )
			{
				case DataKind.Rsn:
					m_KindNo = 1;
					strSQL = "SELECT * FROM AttMdbView" 
						+ " WHERE 種類 IN (0,1)"
						+ " AND 市区町村コード = ?"
						+ " AND 年度 = ?";
					break;
				case DataKind.Hjn:
					m_KindNo = 2;
					strSQL = "SELECT * FROM AttMdbView" 
						+ " WHERE 種類 IN (0,2)"
						+ " AND 市区町村コード = ?"
						+ " AND 年度 = ?";
					break;
				case DataKind.Szk:
					m_KindNo = 3;
					strSQL = "SELECT * FROM AttMdbView" 
						+ " WHERE 種類 IN (0,3)"
						+ " AND 市区町村コード = ?"
						+ " AND 年度 = ?";
					break;
				default:
					return null;
			}

			// The connection stays open in m_Com so later Fill and Update calls reuse it.
			m_Com = new OleDbConnection(CRsnCommon.GetRsnConStr());
			m_Com.Open();

			m_Da = new OleDbDataAdapter( strSQL, m_Com );
			// OleDb binds ? placeholders by position, so these must be added in the order 市区町村コード
			// then 年度; the name @CityCode is only used to reset the value in GetLookData. The
			// padding turns 1234 into "01234".
			m_Da.SelectCommand.Parameters.AddWithValue("@CityCode", CityCode.ToString("00000"));
			m_Da.SelectCommand.Parameters.AddWithValue("@Nendo", CRsnCommon.MapViewTblIdentity + "");
			m_Builder = new OleDbCommandBuilder(m_Da);

			return m_Da;
		}

		public string NewDataTable(int CityCode)
		{
			string newmdb;

			// The file name is the padded city code plus a _yyMMddHHmmss timestamp, and File.Copy
			// below replaces any file of the same name.
			string aNew = CityCode.ToString("00000") + DateTime.Now.ToString("_yyMMddHHmmss") + ".mdb";

			newmdb = CRsnCommon.GetUserLookPath(CityCode) + Path.DirectorySeparatorChar + aNew;

			string srcmdb = CRsnCommon.GetUserMasterMdbPath();

			System.IO.File.Copy( srcmdb, newmdb, true );

			// Recorded before the Szk step, so it is set even when that step returns early.
			m_CopyFilename = newmdb;

			// Only for Szk, LINKNO in M_SOUZOKU and M_SOUZOKU1 of the new copy becomes TEXT(10);
			// if the copy cannot be opened the path is returned as is.
			if ( m_Kind == DataKind.Szk )
			{
				string AddColumnSql;
				System.Data.OleDb.OleDbConnection OleCon = new OleDbConnection( "Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=" + newmdb );
				try
				{
					OleCon.Open();
				}
				catch
				{
					return newmdb;
				}

				System.Data.OleDb.OleDbCommand Command = OleCon.CreateCommand();

				try
				{
					AddColumnSql = "ALTER TABLE " + "M_SOUZOKU" + " ALTER COLUMN LINKNO TEXT(10)";
					Command.CommandText = AddColumnSql;
					Command.ExecuteNonQuery();

					AddColumnSql = "ALTER TABLE " + "M_SOUZOKU1" + " ALTER COLUMN LINKNO TEXT(10)";
					Command.CommandText = AddColumnSql;
					Command.ExecuteNonQuery();
				}
				finally
				{
					Command.Dispose();
					OleCon.Close();
					OleCon.Dispose();
				}
			}
			return newmdb;
		}

		/// <summary>
		/// tb must be the table returned by GetLookData, because Update writes the AttMdbView table
		/// of m_Dataset; returns false when nothing has been loaded and rethrows database errors.
		/// </summary>
		public bool InsertData( DataTable tb, string title, string filepath )
		{
            if (m_Da == null)
            {
                return false;
            }
            try
            {
				DataRow dw = tb.NewRow();

				dw["タイトル"] = title;
				dw["パス"] = filepath;

				dw["種類"] = m_KindNo;
				// The city code comes from m_RsnCommon.EditCityCode, not from the code the table
				// was loaded with.
				dw["市区町村コード"] = m_RsnCommon.EditCityCode.ToString("00000");
				dw["年度"] = CRsnCommon.MapViewTblIdentity;
				dw["FLG"] = false;

				tb.Rows.Add(dw);

				m_Da.Update(m_Dataset, "AttMdbView");
			}
			catch
			{
				throw;
			}

			return true;
		}

		public void SaveUpdate()
		{
			// Needs GetLookData to have run first, since m_Da is null until then.
			m_Da.Update(m_Dataset, "AttMdbView");
		}

		/// <summary>
		/// no indexes the current Rows of tb2, which should be the table from GetLookData.
		/// </summary>
		public bool Delete(DataTable tb2, int no)
		{
			if ( m_Da == null )
			{
				return false;
			}

			DataRow d = tb2.Rows[no];

			string path;

			// Read before Delete, because a deleted row's current values can no longer be read.
			path = d["パス"].ToString();

			int nCnt;

			nCnt = tb2.Rows.Count;


			try
			{
				tb2.Rows[no].Delete();
			
				m_Da.Update(m_Dataset, "AttMdbView");
			}
			catch
			{
				throw;
			}

			try
			{

				// The file is removed only after the database update succeeds; if removal fails
				// the exception propagates while the row is already gone.
				System.IO.File.Delete( path );
			}
			catch
			{
				throw;
			}

			return true;
		}

	}
}
