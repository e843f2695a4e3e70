/*
 * Lists, adds and deletes rows of the AttMdbView table, where each row records a title, a file
 * path, a kind, a five-digit city code and a year, and copies a master MDB for new entries.
 * GetLookData builds a kind-specific adapter, connection and command builder and fills m_Dataset.
 * InsertData, SaveUpdate and Delete then write changes back through that same adapter, so
 * GetLookData must run first. NewDataTable copies the master MDB to a timestamped file, and
 * CheckDBViewFile drops rows whose file is gone. Dispose releases whatever objects are still held.
 */
using System;
using System.Data.OleDb;
using System.IO; 
using System.Data;
using System.Windows.Forms;

namespace Rsn
{
	/// <summary>
	/// CViewDataCfg の概要の説明。
	/// 表データの処理クラス
	/// </summary>
	public class CViewDataCfg
	{ 
		private CRsnCommon	m_RsnCommon;
		private DataKind	m_Kind;
		
		// ＯＬＥＤＢデータアダプター
		private OleDbDataAdapter	m_Da;
		private OleDbConnection		m_Com;
		private OleDbCommandBuilder m_Builder;
    	private DataSet				m_Dataset;

		/// <summary>
		/// Kind code 1, 2 or 3, set by GetDataAdapter from m_Kind and written into the 種類 column of
		/// rows added by InsertData.
		/// </summary>
		private	int					m_KindNo;

		/// <summary>
		/// Full path of the last MDB copy made by NewDataTable.
		/// </summary>
		public	string				m_CopyFilename;

		public CViewDataCfg(CRsnCommon RsnCommon,DataKind kind)
		{
			m_RsnCommon = RsnCommon;
			m_Kind		= kind;
		}

		public void Dispose()
		{
			if (m_Dataset != null) m_Dataset.Dispose();
			if (m_Da != null) m_Da.Dispose();
			if (m_Builder != null) m_Builder.Dispose();
			if (m_Com != null)
			{
				m_Com.Close();
				m_Com.Dispose();
			}
		}

		public void CheckDBViewFile()
        {
			bool	NonExistfile = false;

			OleDbConnection Conn = null;
			OleDbDataAdapter OleDbAdapter = null;
            try
            {
				Conn = new OleDbConnection(CRsnCommon.GetRsnConStr());
				Conn.Open();

				OleDbAdapter = new OleDbDataAdapter("SELECT * FROM AttMdbView", Conn);
				// The builder gives the adapter the DELETE command that Update needs below.
				OleDbCommandBuilder CommandBuilder = new OleDbCommandBuilder(OleDbAdapter);

				DataTable		TempDataset = new DataTable("AttMdbView");
				OleDbAdapter.Fill(TempDataset);
				foreach (DataRow dr in TempDataset.Rows)
				{
					// A row whose パス file is missing is marked deleted, and Update runs only if at
					// least one row was marked.
					if (File.Exists(dr["パス"].ToString()) == false)
                    {
						dr.Delete();
						NonExistfile = true;		// 無いファイルがあった
                    }
				}
				if (NonExistfile) OleDbAdapter.Update(TempDataset);

				Conn.Close();
				OleDbAdapter.Dispose();
				Conn.Dispose();
            }
			catch
            {
				if (Conn != null) Conn.Dispose();
				if (OleDbAdapter != null) OleDbAdapter.Dispose();
			}
        }

		public DataTable GetLookData(int CityCode)
		{
			DataTable	DataTableNew = null;

			try
			{
				if (m_Da == null)
                {
					m_Da = GetDataAdapter(CityCode);

					m_Dataset = new DataSet();
					// GetLookData rebuilds the adapter and connection on each later call, so the
					// current CityCode and year are always queried.
					m_Da.Fill(m_Dataset, "AttMdbView");	// ここで定義したデータを取得して入れる。
					DataTableNew = m_Dataset.Tables[0];
					// Auto-increment gives rows added locally by InsertData an ID value before
					// they are saved.
					DataTableNew.Columns["ID"].AutoIncrement = true;
				}
				else
                {
					// The previous dataset, builder, adapter and connection are released before
					// GetDataAdapter replaces them.
					m_Dataset.Dispose();
					if (m_Builder != null) m_Builder.Dispose();
					m_Da.Dispose();
					if (m_Com != null)
					{
						m_Com.Close();
						m_Com.Dispose();
					}
					m_Da = GetDataAdapter(CityCode);
					m_Dataset = new DataSet();
					m_Da.Fill(m_Dataset, "AttMdbView");	// ここで定義したデータを取得して入れる。
					DataTableNew = m_Dataset.Tables[0];
					DataTableNew.Columns["ID"].AutoIncrement = true;
				}
			}
			catch(Exception ex)
			{
				// On failure the message is shown and null is returned.
				CRsnCommon.ShowErrMessage(ex);
			}
			return DataTableNew;
		}

		// データアダプターと接続オブジェクトの作成とオープン
		private OleDbDataAdapter GetDataAdapter(int CityCode)
		{
			string CommandText;

			switch(m_Kind)
			{
				case DataKind.Rsn:
					m_KindNo = 1;
					// Each kind selects rows of type 0 plus its own type; the city code is
					// zero-padded, so 1234 becomes '01234', and the year is bound to the ?
					// parameter.
					CommandText = "SELECT * FROM AttMdbView WHERE 種類 IN (0,1) AND 市区町村コード = '" + CityCode.ToString("00000") + "' AND 年度 = ?";
					break;
				case DataKind.Hjn:
					m_KindNo = 2;
					CommandText = "SELECT * FROM AttMdbView WHERE 種類 IN (0,2) AND 市区町村コード = '" + CityCode.ToString("00000") + "' AND 年度 = ?";
					break;
				case DataKind.Szk:
					m_KindNo = 3;
					CommandText = "SELECT * FROM AttMdbView WHERE 種類 IN (0,3) AND 市区町村コード = '" + CityCode.ToString("00000") + "' AND 年度 = ?";
					break;
				default:
					// An unknown kind returns null without opening a connection.
					return null;
			}
			// 接続オブジェクト作成
			m_Com = new OleDbConnection(CRsnCommon.GetRsnConStr());
			m_Com.Open();

			// アダプタ作成
			m_Da = new OleDbDataAdapter(CommandText,m_Com);
			// OLE DB parameters are positional, so this single value binds the year; a null year
			// becomes an empty string.
			m_Da.SelectCommand.Parameters.AddWithValue("?", CRsnCommon.MapViewTblIdentity ?? string.Empty);
			// The builder supplies the insert, update and delete commands used by m_Da.Update in
			// InsertData, SaveUpdate and Delete.
			m_Builder = new OleDbCommandBuilder(m_Da);

			return m_Da;
		}

		public string NewDataTable(int CityCode)
		{
			// チェック用MDBのコピー先を決める
			string FileName;
			// City 1234 gives "01234_" plus the two-digit year, month, day, hour, minute and
			// second; two calls in the same second reuse the name, and the copy overwrites.
			string NewFile = CityCode.ToString("00000") + DateTime.Now.ToString("_yyMMddHHmmss") + ".mdb";
			FileName = CRsnCommon.GetUserLookPath(CityCode) + Path.DirectorySeparatorChar + NewFile;

			// チェック用MDBのコピー元を決める
			String MasterMdb = CRsnCommon.GetUserMasterMdbPath();

			// ファイルコピー
			System.IO.File.Copy(MasterMdb, FileName, true);
			m_CopyFilename = FileName;

			// 相続

			if (m_Kind == DataKind.Szk)
			{
				OleDbConnection oleCon;
				// Only Szk copies are opened, to widen LINKNO in M_SOUZOKU and M_SOUZOKU1 to text
				// of length 10.
				oleCon = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=" + FileName);

				try
				{
					oleCon.Open();
				}
				catch
				{
					// If the copy cannot be opened, its path is still returned without the column
					// change.
					return FileName;
				}

				OleDbCommand oleCmd;
				oleCmd = oleCon.CreateCommand();

				try
				{
					oleCmd.CommandText = "ALTER TABLE M_SOUZOKU ALTER COLUMN LINKNO TEXT(10)";
					oleCmd.ExecuteNonQuery();

					oleCmd.CommandText = "ALTER TABLE M_SOUZOKU1 ALTER COLUMN LINKNO TEXT(10)";
					oleCmd.ExecuteNonQuery();
				}
				finally
				{
					oleCmd.Dispose();
					oleCon.Close();
					oleCon.Dispose();
				}
			}
			return FileName;
		}

		public bool InsertData(DataTable tb,string title,string filepath)
		{
			if (m_Da == null) return false;

			// データの追加
			try
			{
				DataRow dr = tb.NewRow();

				// 各列の値を設定
				dr["タイトル"] = title;
				dr["パス"] = filepath;
				// The city code comes from m_RsnCommon.EditCityCode, not from the CityCode given
				// to GetLookData.
				dr["種類"] = m_KindNo;
				dr["市区町村コード"] = m_RsnCommon.EditCityCode.ToString("00000");
				dr["年度"] = CRsnCommon.MapViewTblIdentity;
				dr["FLG"] = false;
				
				// tb must be the table returned by GetLookData, because only m_Dataset's
				// AttMdbView table is sent to the database.
				tb.Rows.Add(dr);
				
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
			m_Da.Update(m_Dataset, "AttMdbView"); // 更新を反映
		}
		public bool Delete(DataTable tb2,int no)
		{
			if (m_Da == null) return false;

			// no is an index into tb2.Rows; the path is read first because a deleted row's current
			// values can no longer be read.
			DataRow dr = tb2.Rows[no];
			string filepath = dr["パス"].ToString();

			// テーブルから削除
			try
			{
				tb2.Rows[no].Delete();
				m_Da.Update(m_Dataset, "AttMdbView"); // 更新を反映
			}
			catch
			{
				throw;
			}

			// ファイルも削除
			try
			{
				// The file is removed only after the row deletion has reached the database.
				File.Delete(filepath);
			}
			catch
			{
				throw;
			}
			return true;
		}
	}
}
