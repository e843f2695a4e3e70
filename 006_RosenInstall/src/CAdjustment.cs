/*
 * Reads adjustment.mdb from the given folder for two purposes: to split merged municipalities back
 * into their former ones, and to supply map extents for municipalities the map lacks. GetUniteList
 * groups the merge rows of one title by new code into CSetUpInfo lists. CopySetUpInfo carries a
 * setup-file entry's settings onto such an entry. UpdateCityPoint writes the stored extents into
 * every existing MAP_VIEW table of the local DB. When adjustment.mdb is absent, GetUniteList
 * returns an empty table and UpdateCityPoint does nothing.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace RosenInstall
{
	/// <summary>
	/// 統合情報（adjustment.mdb）による登録リストの調整
	/// </summary>
	/// <remarks>
	/// 統合情報(Title, 新市区町村コード, 市区町村コード, 市区町村名)：
	///   タイトルごとに、合併後の市区町村をどの市区町村に分けて登録するか
	/// 市区町村範囲(都道府県市区町村コード, 登録地図範囲LEFT/TOP/RIGHT/BOTTOM)：
	///   地図にない市区町村の範囲
	/// </remarks>
	public class CAdjustment
	{
		private const string ADJUSTMENT_MDB = "adjustment.mdb";
		private const string PROVIDER = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";

		private string m_FileName;

		public CAdjustment(string RosenPath)
		{
			// The path is only built here; each method checks File.Exists itself, so a missing
			// adjustment.mdb is not an error.
			m_FileName = Path.Combine(RosenPath, ADJUSTMENT_MDB);
		}

		/// <summary>
		/// 統合情報リストを取得する
		/// </summary>
		/// <param name="Title">タイトル</param>
		/// <returns>新市区町村コード → 分けて登録する市区町村（CSetUpInfo）のリスト</returns>
		public IDictionary GetUniteList(string Title)
		{
			IDictionary list = new Hashtable();
			if (!File.Exists(m_FileName))
			{
				return list;
			}
			DataTable tbl = new DataTable("統合情報");
			using (OleDbConnection con = new OleDbConnection(PROVIDER + m_FileName))
			using (OleDbDataAdapter da = new OleDbDataAdapter("SELECT 新市区町村コード,市区町村コード,市区町村名 FROM 統合情報 WHERE Title = ? ORDER BY 市区町村コード", con))
			{
				// OleDb binds ? markers by position, so the parameter name is ignored and this
				// single value fills the Title marker.
				da.SelectCommand.Parameters.AddWithValue("@Title", Title);
				da.Fill(tbl);
			}
			// nCount runs across all groups, so sort codes follow 市区町村コード order over the whole
			// result, not within each group.
			int nCount = 0;
			foreach (DataRow dr in tbl.Rows)
			{
				string strNewCode = dr["新市区町村コード"].ToString();
				ArrayList arOld = list[strNewCode] as ArrayList;
				if (arOld == null)
				{
					arOld = new ArrayList();
					list.Add(strNewCode, arOld);
				}
				string strCode = dr["市区町村コード"].ToString();
				// Each entry takes its own old code as both code and new code. For example, rows
				// (13999, 13101) and (13999, 13102) give list["13999"] holding entries for 13101
				// and 13102 with sort codes 0 and 1.
				CSetUpInfo pInfo = new CSetUpInfo(nCount++, strCode, strCode);
				pInfo.strCityName = dr["市区町村名"].ToString();
				arOld.Add(pInfo);
			}
			return list;
		}

		/// <summary>
		/// 設定ファイルの情報を統合情報の市区町村にコピーする
		/// </summary>
		public void CopySetUpInfo(CSetUpInfo From, CSetUpInfo To)
		{
			To.strTopoName = From.strTopoName;
			// The new city name comes from To's own 市区町村名, so each split entry keeps its former
			// name rather than taking From's.
			To.strNewCityName = To.strCityName;
			To.nZahyokei = From.nZahyokei;
			To.DataCDNo = From.DataCDNo;
			To.ULayCDNo = From.ULayCDNo;
			To.InstallFlg = From.InstallFlg;
			To.ULayInstallFlg = From.ULayInstallFlg;
			To.ListViewFlg = From.ListViewFlg;
		}

		/// <summary>
		/// 統合情報の市区町村範囲で、ローカルDBの地図表示範囲を更新する
		/// </summary>
		/// <param name="RsnkMdb">ローカルDB</param>
		public void UpdateCityPoint(string RsnkMdb)
		{
			if (!File.Exists(m_FileName) || !File.Exists(RsnkMdb))
			{
				return;
			}
			DataTable rects = new DataTable("市区町村範囲");
			using (OleDbConnection con = new OleDbConnection(PROVIDER + m_FileName))
			using (OleDbDataAdapter da = new OleDbDataAdapter("SELECT * FROM 市区町村範囲", con))
			{
				da.Fill(rects);
			}
			using (OleDbConnection con = new OleDbConnection(PROVIDER + RsnkMdb))
			{
				// Opened explicitly because ExecuteNonQuery needs an open connection; the Fill
				// calls above open and close their own.
				con.Open();
				DataTable groups = new DataTable("AttMdb");
				using (OleDbDataAdapter da = new OleDbDataAdapter("SELECT Identity FROM AttMdb WHERE Map = '2003'", con))
				{
					da.Fill(groups);
				}
				foreach (DataRow group in groups.Rows)
				{
					string strTable = "MAP_VIEW" + group["Identity"].ToString().Trim();
					// Data groups whose MAP_VIEW table does not exist are skipped.
					if (!ActiveMap.Map.MapObject.CMapFunc.CheckTableExist(con, strTable))
					{
						continue;
					}
					foreach (DataRow rect in rects.Rows)
					{
						using (OleDbCommand cmd = con.CreateCommand())
						{
							cmd.CommandText = "UPDATE " + strTable + " SET 登録範囲LEFT = ?, 登録範囲TOP = ?, 登録範囲RIGHT = ?, 登録範囲BOTTOM = ? WHERE CODE = ?";
							cmd.Parameters.AddWithValue("@LEFT", Convert.ToInt32(rect["登録地図範囲LEFT"]));
							cmd.Parameters.AddWithValue("@TOP", Convert.ToInt32(rect["登録地図範囲TOP"]));
							cmd.Parameters.AddWithValue("@RIGHT", Convert.ToInt32(rect["登録地図範囲RIGHT"]));
							cmd.Parameters.AddWithValue("@BOTTOM", Convert.ToInt32(rect["登録地図範囲BOTTOM"]));
							// The code is padded to five digits to match CODE; for example, 1101
							// becomes "01101". A code with no matching row updates nothing.
							cmd.Parameters.AddWithValue("@CODE", Convert.ToInt32(rect["都道府県市区町村コード"]).ToString("00000"));
							cmd.ExecuteNonQuery();
						}
					}
				}
			}
		}
	}
}
