/*
 * Removes, for one area, the map records marked with a given city code and records which layers
 * lost data so that their cache can be rebuilt. CacheCheck opens the per-city database, counts
 * rows in each layer table whose FLGDRAW equals the city code, and for each layer with matches
 * calls one of the private Delete methods and sets that layer's flag. The grouped delete methods
 * first copy the city code into FLGDRAW of the linked GROUPn_EL and GROUPn rows, then delete
 * shapes, points, texts and bitmaps, and finally delete every group row carrying the mark. The
 * flags persist across CacheCheck calls, so IsNeedCache and GetMakeCaheInfo, called afterwards,
 * report every layer touched since construction.
 */
using System;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;
using System.Data.OleDb;
using System.Data;

namespace UnInstallAttr {
	public class UnInstAriaItem{
		/// <summary>
		/// Layer numbers serve both as table-name suffixes (ROSENKA_LAYER gives LINE14 and
		/// GROUP14_EL) and as the values GetMakeCaheInfo puts in the cache list; layer 10 has no
		/// constant and is written as a literal.
		/// </summary>
		private const int ROSENKA_LAYER = 14;			// 路線価
		private const int HYOTAKU_LAYER = 15;			// 標準宅地
		private const int JKYORIJ_LAYER = 16;			// 状況類似地域
		private const int SOUZOKU_LAYER = 30;			// 相続税評価画地式図形
		private const int BAIRITU_LAYER = 31;			// 倍率
		private const int TIKASYO_LYAER = 17;			// 地価調査
		private const int TIKAKOU1_LYAER = 18;			// 地価公示1
		private const int TIKAKOU2_LYAER = 19;			// 地価公示2
		private const int TIKAKOU3_LYAER = 20;			// 地価公示3

		/// <summary>
		/// Static and used without a null check by CacheCheck and GetMakeCaheInfo, so it must be
		/// assigned before either is called.
		/// </summary>
		public static CErrLogFileIO	InstLogFile;		// ログファイル

		public int m_AriaCode;						// 圏域コード
		public string m_AriaName;					// 圏域名

		/// <summary>
		/// Each flag turns true in CacheCheck when its layer had rows marked with the city code,
		/// and it is never reset except by the constructor, so flags accumulate over several
		/// CacheCheck calls for different cities.
		/// </summary>
		public bool m_MapLyerNo10Flg;				// ONならば実行
		public bool m_RsnLyerNo14Flg;
		public bool m_HjnLyerNo15Flg;
		public bool m_RijLyerNo16Flg;
		public bool m_TikLyerNo17Flg;
		public bool m_KujLyerNo18Flg;
		public bool m_KujLyerNo19Flg;
		public bool m_KujLyerNo20Flg;
		public bool m_SzkLyerNo30Flg;
		public bool m_BaiLyerNo31Flg;

		/// <summary>
		/// Supplies connection strings and paths: per city code in CacheCheck, and per area code
		/// times 1000 in GetMakeCaheInfo.
		/// </summary>
		private DBCommon m_DB;							// DB

		public UnInstAriaItem(int AriaCode, DBCommon DB, string ariaName) {
			m_MapLyerNo10Flg = false;
			m_RsnLyerNo14Flg = false;
			m_HjnLyerNo15Flg = false;
			m_RijLyerNo16Flg = false;
			m_TikLyerNo17Flg = false;
			m_KujLyerNo18Flg = false;
			m_KujLyerNo19Flg = false;
			m_KujLyerNo20Flg = false;
			m_SzkLyerNo30Flg = false;
			m_BaiLyerNo31Flg = false;

			m_AriaName = ariaName;
			m_AriaCode = AriaCode;
			m_DB = DB;

		}

		/// <summary>
		/// FLGDRAW works as a marker holding the city code. With LeyerNo 16 and CityCode 1234, the
		/// first statement sets GROUP16_EL.FLGDRAW to 1234 for element rows of TYPE 2 that are
		/// linked to POLY16 rows already marked 1234, and the second copies that mark onto the
		/// owning GROUP16 rows through LINKCODE. These marks must be in place before the delete
		/// statements below, which select rows only by FLGDRAW.
		/// </summary>
		private bool DeleteGropPoly(OleDbCommand cmd, int LeyerNo, int CityCode) {
			string	strSQL;
			// グループポリゴンのDELETE

			try {
				// POLY・ ① ELTYPE=2
				strSQL = string.Format("UPDATE POLY{0} INNER JOIN GROUP{1}_EL ON POLY{2}.LINKCODE = GROUP{3}_EL.CODE SET GROUP{4}_EL.FLGDRAW = {5} WHERE (((POLY{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = {9}));",LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,CityCode,LeyerNo,CityCode,LeyerNo,2);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// POLY・ ② MASTERを更新
				strSQL = string.Format("UPDATE GROUP{0}_EL INNER JOIN GROUP{1} ON GROUP{2}_EL.LINKCODE = GROUP{3}.LINKCODE SET GROUP{4}.FLGDRAW = {5} WHERE (((GROUP{6}_EL.FLGDRAW)={7}));",LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,CityCode,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();

				// メインの図形座標のDELETE
				strSQL = string.Format("DELETE POLY{0}_PT.*, POLY{1}.FLGDRAW FROM POLY{2}_PT INNER JOIN POLY{3} ON POLY{4}_PT.CODE = POLY{5}.LINKCODE WHERE (((POLY{6}.FLGDRAW)={7}));",LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// メインのメタ情報DELETE
				strSQL = string.Format("DELETE POLY{0}.FLGDRAW FROM POLY{1} WHERE (((POLY{2}.FLGDRAW)={3}));",LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// TEXT　① ELTYPE=5
				strSQL = string.Format("UPDATE TEXT{0} INNER JOIN GROUP{1}_EL ON TEXT{2}.LINKCODE = GROUP{3}_EL.CODE SET GROUP{4}_EL.FLGDRAW = {5} WHERE (((TEXT{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = 5));",LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,CityCode,LeyerNo,CityCode,LeyerNo);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// メインのDELETE
				strSQL = string.Format("DELETE TEXT{0}.FLGDRAW FROM TEXT{1} WHERE (((TEXT{2}.FLGDRAW)={3}));",LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();

				// GROUP　① + ② GROUP 
				strSQL = string.Format("DELETE GROUP{0}_EL.FLGDRAW FROM GROUP{1}_EL WHERE (((GROUP{2}_EL.FLGDRAW)={3}));",LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// メインのDELETE
				strSQL = string.Format("DELETE GROUP{0}.FLGDRAW FROM GROUP{1} WHERE (((GROUP{2}.FLGDRAW)={3}));",LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();

			}
			catch(Exception ex) {
				MessageBox.Show(ex.Message);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Uses the same mark-then-delete pattern as DeleteGropPoly, applied to SYMBOL tables with
		/// element TYPE 8. No point table is touched for symbols, only SYMBOLn, TEXTn and the two
		/// group tables.
		/// </summary>
		private bool DeleteGropSybol(OleDbCommand cmd, int LeyerNo, int CityCode) {
			string strSQL;

			// グループシンボルのDELETE
			try {
				// SYBOL　① ELTYPE=8
				strSQL = string.Format("UPDATE SYMBOL{0} INNER JOIN GROUP{1}_EL ON SYMBOL{2}.LINKCODE = GROUP{3}_EL.CODE SET GROUP{4}_EL.FLGDRAW = {5} WHERE (((SYMBOL{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = {9}));",LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,CityCode,LeyerNo,CityCode,LeyerNo,8);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// SYBOL　② MASTERを更新
				strSQL = string.Format("UPDATE GROUP{0}_EL INNER JOIN GROUP{1} ON GROUP{2}_EL.LINKCODE = GROUP{3}.LINKCODE SET GROUP{4}.FLGDRAW = {5} WHERE (((GROUP{6}_EL.FLGDRAW)={7}));",LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,CityCode,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// メインのDELETE
				strSQL = string.Format("DELETE SYMBOL{0}.FLGDRAW FROM SYMBOL{1} WHERE (((SYMBOL{2}.FLGDRAW)={3}));",LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();

				// TEXT　① ELTYPE=5
				strSQL = string.Format("UPDATE TEXT{0} INNER JOIN GROUP{1}_EL ON TEXT{2}.LINKCODE = GROUP{3}_EL.CODE SET GROUP{4}_EL.FLGDRAW = {5} WHERE (((TEXT{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = 5));",LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,CityCode,LeyerNo,CityCode,LeyerNo);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// メインのDELETE
				strSQL = string.Format("DELETE TEXT{0}.FLGDRAW FROM TEXT{1} WHERE (((TEXT{2}.FLGDRAW)={3}));",LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();

				// GROUP　① + ② GROUP 
				strSQL = string.Format("DELETE GROUP{0}_EL.FLGDRAW FROM GROUP{1}_EL WHERE (((GROUP{2}_EL.FLGDRAW)={3}));",LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// メインのDELETE
				strSQL = string.Format("DELETE GROUP{0}.FLGDRAW FROM GROUP{1} WHERE (((GROUP{2}.FLGDRAW)={3}));",LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();

			}
			catch(Exception ex) {
				MessageBox.Show(ex.Message);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Handles ungrouped line layers: it deletes the point rows joined to marked LINE rows
		/// first, while the join can still find them, and then deletes the marked LINE rows.
		/// </summary>
		private bool DeleteLine(OleDbCommand cmd, int LeyerNo, int CityCode) {
			string	strSQL;

			try {
				// メインの図形座標のDELETE
				strSQL = string.Format("DELETE LINE{0}_PT.*, LINE{1}.FLGDRAW FROM LINE{2}_PT INNER JOIN LINE{3} ON LINE{4}_PT.CODE = LINE{5}.LINKCODE WHERE (((LINE{6}.FLGDRAW)={7}));",LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// メインのメタ情報DELETE
				strSQL = string.Format("DELETE LINE{0}.FLGDRAW FROM LINE{1} WHERE (((LINE{2}.FLGDRAW)={3}));",LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
			}
			catch(Exception ex) {
				MessageBox.Show(ex.Message);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Deletes the TEXT rows of the layer whose FLGDRAW equals the city code, in a single
		/// statement.
		/// </summary>
		private bool DeleteText(OleDbCommand cmd, int LeyerNo, int CityCode) {
			string	strSQL;

			try {
				// メインのDELETE
				strSQL = string.Format("DELETE TEXT{0}.FLGDRAW FROM TEXT{1} WHERE (((TEXT{2}.FLGDRAW)={3}));",LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
			}
			catch(Exception ex) {
				MessageBox.Show(ex.Message);
				return false;
			}
			return true;
		}
		/// <summary>
		/// This is the ungrouped counterpart of DeleteGropPoly: it removes marked POLY rows and
		/// their POLYn_PT points without touching group tables.
		/// </summary>
		private bool DeletePoly(OleDbCommand cmd, int LeyerNo, int CityCode) {
			string	strSQL;

			try {
				// メインの図形座標のDELETE
				strSQL = string.Format("DELETE POLY{0}_PT.*, POLY{1}.FLGDRAW FROM POLY{2}_PT INNER JOIN POLY{3} ON POLY{4}_PT.CODE = POLY{5}.LINKCODE WHERE (((POLY{6}.FLGDRAW)={7}));",LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// メインのDELETE
				strSQL = string.Format("DELETE POLY{0}.FLGDRAW FROM POLY{1} WHERE (((POLY{2}.FLGDRAW)={3}));",LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
			}
			catch(Exception ex) {
				MessageBox.Show(ex.Message);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Grouped line delete for the layer that also holds bitmaps. It marks group elements of
		/// TYPE 1 for lines and propagates the mark to GROUP rows, deletes line points and lines,
		/// then marks and deletes TYPE 5 texts and TYPE 7 bitmaps. Finally it deletes the marked
		/// group elements and groups.
		/// </summary>
		private bool DeleteGropSouzokuLine(OleDbCommand cmd, int LeyerNo, int CityCode) {
			string	strSQL;

			try {
				// LINE・ ① ELTYPE=1
				strSQL = string.Format("UPDATE LINE{0} INNER JOIN GROUP{1}_EL ON LINE{2}.LINKCODE = GROUP{3}_EL.CODE SET GROUP{4}_EL.FLGDRAW = {5} WHERE (((LINE{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = {9}));",LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,CityCode,LeyerNo,CityCode,LeyerNo,1);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// LINE・ ② MASTERを更新
				strSQL = string.Format("UPDATE GROUP{0}_EL INNER JOIN GROUP{1} ON GROUP{2}_EL.LINKCODE = GROUP{3}.LINKCODE SET GROUP{4}.FLGDRAW = {5} WHERE (((GROUP{6}_EL.FLGDRAW)={7}));",LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,CityCode,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();

				// メインの図形座標のDELETE
				strSQL = string.Format("DELETE LINE{0}_PT.*, LINE{1}.FLGDRAW FROM LINE{2}_PT INNER JOIN LINE{3} ON LINE{4}_PT.CODE = LINE{5}.LINKCODE WHERE (((LINE{6}.FLGDRAW)={7}));",LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// メインのメタ情報DELETE
				strSQL = string.Format("DELETE LINE{0}.FLGDRAW FROM LINE{1} WHERE (((LINE{2}.FLGDRAW)={3}));",LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// TEXT　① ELTYPE=5
				strSQL = string.Format("UPDATE TEXT{0} INNER JOIN GROUP{1}_EL ON TEXT{2}.LINKCODE = GROUP{3}_EL.CODE SET GROUP{4}_EL.FLGDRAW = {5} WHERE (((TEXT{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = 5));",LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,CityCode,LeyerNo,CityCode,LeyerNo);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// メインのDELETE
				strSQL = string.Format("DELETE TEXT{0}.FLGDRAW FROM TEXT{1} WHERE (((TEXT{2}.FLGDRAW)={3}));",LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// BITMAP　① ELTYPE=7
				strSQL = string.Format("UPDATE BITMAP{0} INNER JOIN GROUP{1}_EL ON BITMAP{2}.LINKCODE = GROUP{3}_EL.CODE SET GROUP{4}_EL.FLGDRAW = {5} WHERE (((BITMAP{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = {9}));",LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,CityCode,LeyerNo,CityCode,LeyerNo,7);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// メインのDELETE
				strSQL = string.Format("DELETE BITMAP{0}.FLGDRAW FROM BITMAP{1} WHERE (((BITMAP{2}.FLGDRAW)={3}));",LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();

				// GROUP　① + ② GROUP 
				strSQL = string.Format("DELETE GROUP{0}_EL.FLGDRAW FROM GROUP{1}_EL WHERE (((GROUP{2}_EL.FLGDRAW)={3}));",LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// メインのDELETE
				strSQL = string.Format("DELETE GROUP{0}.FLGDRAW FROM GROUP{1} WHERE (((GROUP{2}.FLGDRAW)={3}));",LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();

			}
			catch(Exception ex) {
				MessageBox.Show(ex.Message);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Follows the same sequence as DeleteGropSouzokuLine but without the BITMAP step;
		/// CacheCheck uses it for the ROSENKA_LAYER line table.
		/// </summary>
		private bool DeleteGropKoteiLine(OleDbCommand cmd, int LeyerNo, int CityCode) {
			string strSQL;

			// グループ・FUDEのDELETE
			try {
				// FUDE　① ELTYPE=1
				strSQL = string.Format("UPDATE LINE{0} INNER JOIN GROUP{1}_EL ON LINE{2}.LINKCODE = GROUP{3}_EL.CODE SET GROUP{4}_EL.FLGDRAW = {5} WHERE (((LINE{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = {9}));",LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,CityCode,LeyerNo,CityCode,LeyerNo,1);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// FUDE　② MASTERを更新
				strSQL = string.Format("UPDATE GROUP{0}_EL INNER JOIN GROUP{1} ON GROUP{2}_EL.LINKCODE = GROUP{3}.LINKCODE SET GROUP{4}.FLGDRAW = {5} WHERE (((GROUP{6}_EL.FLGDRAW)={7}));",LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,CityCode,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// メインのDELETE
				strSQL = string.Format("DELETE LINE{0}_PT.*, LINE{1}.FLGDRAW FROM LINE{2}_PT INNER JOIN LINE{3} ON LINE{4}_PT.CODE = LINE{5}.LINKCODE WHERE (((LINE{6}.FLGDRAW)={7}));",LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// メインのDELETE
				strSQL = string.Format("DELETE LINE{0}.FLGDRAW FROM LINE{1} WHERE (((LINE{2}.FLGDRAW)={3}));",LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// TEXT　① ELTYPE=5
				strSQL = string.Format("UPDATE TEXT{0} INNER JOIN GROUP{1}_EL ON TEXT{2}.LINKCODE = GROUP{3}_EL.CODE SET GROUP{4}_EL.FLGDRAW = {5} WHERE (((TEXT{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = 5));",LeyerNo,LeyerNo,LeyerNo,LeyerNo,LeyerNo,CityCode,LeyerNo,CityCode,LeyerNo);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// メインのDELETE
				strSQL = string.Format("DELETE TEXT{0}.FLGDRAW FROM TEXT{1} WHERE (((TEXT{2}.FLGDRAW)={3}));",LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// GROUP　① + ② GROUP 
				strSQL = string.Format("DELETE GROUP{0}_EL.FLGDRAW FROM GROUP{1}_EL WHERE (((GROUP{2}_EL.FLGDRAW)={3}));",LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
				// メインのDELETE
				strSQL = string.Format("DELETE GROUP{0}.FLGDRAW FROM GROUP{1} WHERE (((GROUP{2}.FLGDRAW)={3}));",LeyerNo,LeyerNo,LeyerNo,CityCode);
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
			}
			catch(Exception ex) {
				MessageBox.Show(ex.Message);
				return false;
			}
			return true;
		}

		// ********************************************** 
		// 概　要	: キャッシュ作成情報の取得
		// 機　能	: 削除のあったレイヤ番号とパスを返す
		// ********************************************** 
		public bool GetMakeCaheInfo(out string MapTmpPath, out string ULayerPath, CMapIntList list) {
			// Paths are looked up by area code times 1000 (area 3 gives 3000), not by a city code.
			// They are assigned to the out parameters before the empty check, so they hold values
			// even when the method returns false.
			MapTmpPath =m_DB.GetULayerMapTmpPath(m_AriaCode * 1000);
			ULayerPath =m_DB.GetULayerConStr(m_AriaCode * 1000);
			// Clearing first makes the list reflect only the current flags, in the fixed order 10,
			// 14, 15, 16, 17, 18, 19, 20, 30, 31. For example, with only the 14 and 31 flags set
			// the list becomes {14, 31}.
			list.Clear();
			if(m_MapLyerNo10Flg == true) {
				list.Add(10);
			}
			if(m_RsnLyerNo14Flg == true) {
				list.Add(ROSENKA_LAYER);
			}	
			if(m_HjnLyerNo15Flg == true) {
				list.Add(HYOTAKU_LAYER);
			}
			if(m_RijLyerNo16Flg == true) {
				list.Add(JKYORIJ_LAYER);
			}
			if(m_TikLyerNo17Flg == true) {
				list.Add(TIKASYO_LYAER);
			}
			if(m_KujLyerNo18Flg == true) {
				list.Add(TIKAKOU1_LYAER);
			}
			if(m_KujLyerNo19Flg == true) {
				list.Add(TIKAKOU2_LYAER);
			}
			if(m_KujLyerNo20Flg == true) {
				list.Add(TIKAKOU3_LYAER);
			}
			if(m_SzkLyerNo30Flg == true) {
				list.Add(SOUZOKU_LAYER);
			}	 
			if(m_BaiLyerNo31Flg == true) {
				list.Add(BAIRITU_LAYER);
			}
	


			// With no flag set, nothing is logged and false tells the caller there is no cache to
			// request.
			if(list.Count == 0) {
				return false;
			}
			InstLogFile.Write("***********【" + m_AriaName + "キャッシュリクエスト情報】**************");
			InstLogFile.Write(MapTmpPath);
			InstLogFile.Write(ULayerPath);
			foreach(int layerNo in list.IntArrayList) {
				InstLogFile.Write("LayerNo" + layerNo);
			}
			return true;

		}
		/// <summary>
		/// Returns how many of the ten layer flags are set, from 0 to 10. This is the same set of
		/// flags GetMakeCaheInfo turns into layer numbers, so a result of 0 matches a false from
		/// that method.
		/// </summary>
		public  int IsNeedCache() {
			int flgCnt = 0;

			if(m_MapLyerNo10Flg == true) {
				flgCnt++;
			}
			if(m_RsnLyerNo14Flg == true) {
				flgCnt++;
			}
			if(m_HjnLyerNo15Flg == true) {
				flgCnt++;
			}
			if(m_RijLyerNo16Flg == true) {
				flgCnt++;
			}
			if(m_TikLyerNo17Flg == true) {
				flgCnt++;
			}
			if(m_KujLyerNo18Flg == true) {
				flgCnt++;
			}
			if(m_KujLyerNo19Flg == true) {
				flgCnt++;
			}
			if(m_KujLyerNo20Flg == true) {
				flgCnt++;
			}
			if(m_SzkLyerNo30Flg == true) {
				flgCnt++;
			}
			if(m_BaiLyerNo31Flg == true) {
				flgCnt++;
			}

			return flgCnt;

		}
		#region CacheCheck(削除対象の確認）
		/// <summary>
		/// 削除対象の確認と削除
		/// </summary>
		/// <param name="CityCode"></param>
		public void CacheCheck(int CityCode) {
			// Checks each layer in a fixed order and deletes the rows marked with the city code. A
			// layer's flag is set from the row count alone, whatever bool the delete method
			// returns.
			string strUliyerConstr;
			OleDbConnection objConUlayer = null;
			OleDbCommand cmd = null;

			// Each city code gets its own connection string, so the counts and deletes affect only
			// that city's database.
			strUliyerConstr = m_DB.GetULayerConStr(CityCode);
			objConUlayer = new OleDbConnection(strUliyerConstr);
			try {
				objConUlayer.Open();
			}
			catch {
				objConUlayer.Dispose();
				return;
			}


			try {
				InstLogFile.Write("【" + m_AriaName + "】" + CityCode);
				cmd = objConUlayer.CreateCommand();
				cmd.CommandType = System.Data.CommandType.Text;

				// 地図
				cmd.CommandText = "SELECT COUNT(*) FROM LINE10 WHERE FLGDRAW = " + CityCode;
				// The cast assumes COUNT(*) comes back as an Int32. A count of 0 skips both the
				// delete and the flag for that table.
				int nCnt = (int)cmd.ExecuteScalar();
				if(0 < nCnt) {
					// Layer 10 is checked in three tables, LINE, TEXT and POLY, and each uses the
					// plain ungrouped delete. Any one of them with matches sets the single
					// m_MapLyerNo10Flg.
					DeleteLine(cmd, 10, CityCode);
					m_MapLyerNo10Flg = true;
					InstLogFile.Write("地図LINE10:" + nCnt);
				}
				cmd.CommandText = "SELECT COUNT(*) FROM TEXT10 WHERE FLGDRAW = " + CityCode;
				nCnt = (int)cmd.ExecuteScalar();
				if(0 < nCnt) {
					DeleteText(cmd, 10, CityCode);
					m_MapLyerNo10Flg = true;
					InstLogFile.Write("地図TEXT10:" + nCnt);
				}
				cmd.CommandText = "SELECT COUNT(*) FROM POLY10 WHERE FLGDRAW = " + CityCode;
				nCnt = (int)cmd.ExecuteScalar();
				if(0 < nCnt) {
					DeletePoly(cmd, 10, CityCode);
					m_MapLyerNo10Flg = true;
					InstLogFile.Write("地図POLY10:" + nCnt);
				}
				// 路線価
				cmd.CommandText = "SELECT COUNT(*) FROM LINE" + ROSENKA_LAYER + " WHERE FLGDRAW = " + CityCode;
				nCnt = (int)cmd.ExecuteScalar();
				if(0 < nCnt) {
					// Whether a layer is handled is decided by counting only its primary table,
					// here LINE14. Rows marked only in that layer's other tables are not deleted
					// unless this count is above zero.
					DeleteGropKoteiLine(cmd, ROSENKA_LAYER, CityCode);
					m_RsnLyerNo14Flg = true;
					InstLogFile.Write("路線価LINE" + ROSENKA_LAYER + ":" + nCnt);
				}
				// 標準宅地
				cmd.CommandText = "SELECT COUNT(*) FROM SYMBOL" + HYOTAKU_LAYER + " WHERE FLGDRAW = " + CityCode;
				nCnt = (int)cmd.ExecuteScalar();
				if(0 < nCnt) {
					// Four symbol layers (15, 17, 18, 19 and 20 below) share DeleteGropSybol and
					// differ only in table suffix and flag.
					DeleteGropSybol(cmd, HYOTAKU_LAYER, CityCode);
					m_HjnLyerNo15Flg = true;
					InstLogFile.Write("標準宅地SYMBOL" + HYOTAKU_LAYER + ":" + nCnt);
				}
				// 状況類似地域
				cmd.CommandText = "SELECT COUNT(*) FROM POLY" + JKYORIJ_LAYER + " WHERE FLGDRAW = " + CityCode;
				nCnt = (int)cmd.ExecuteScalar();
				if(0 < nCnt) {
					DeleteGropPoly(cmd, JKYORIJ_LAYER, CityCode);
					m_RijLyerNo16Flg = true;
					InstLogFile.Write("状況類似POLY" + JKYORIJ_LAYER + ":" + nCnt);
				}
				// 地価調査
				cmd.CommandText = "SELECT COUNT(*) FROM SYMBOL" + TIKASYO_LYAER + " WHERE FLGDRAW = " + CityCode;
				nCnt = (int)cmd.ExecuteScalar();
				if(0 < nCnt) {
					DeleteGropSybol(cmd, TIKASYO_LYAER, CityCode);
					m_TikLyerNo17Flg = true;
					InstLogFile.Write("地価調査SYMBOL" + TIKASYO_LYAER + ":" + nCnt);
				}
				// 地価公示1
				cmd.CommandText = "SELECT COUNT(*) FROM SYMBOL" + TIKAKOU1_LYAER + " WHERE FLGDRAW = " + CityCode;
				nCnt = (int)cmd.ExecuteScalar();
				if(0 < nCnt) {
					DeleteGropSybol(cmd, TIKAKOU1_LYAER, CityCode);
					m_KujLyerNo18Flg = true;
					InstLogFile.Write("地価公示1SYMBOL" + TIKAKOU1_LYAER + ":" + nCnt);
				}
				// 地価公示2
				cmd.CommandText = "SELECT COUNT(*) FROM SYMBOL" + TIKAKOU2_LYAER + " WHERE FLGDRAW = " + CityCode;
				nCnt = (int)cmd.ExecuteScalar();
				if(0 < nCnt) {
					DeleteGropSybol(cmd, TIKAKOU2_LYAER, CityCode);
					m_KujLyerNo19Flg = true;
					InstLogFile.Write("地価公示2SYMBOL" + TIKAKOU2_LYAER + ":" + nCnt);
				}
				// 地価公示3
				cmd.CommandText = "SELECT COUNT(*) FROM SYMBOL" + TIKAKOU3_LYAER + " WHERE FLGDRAW = " + CityCode;
				nCnt = (int)cmd.ExecuteScalar();
				if(0 < nCnt) {
					DeleteGropSybol(cmd, TIKAKOU3_LYAER, CityCode);
					m_KujLyerNo20Flg = true;
					InstLogFile.Write("地価公示3SYMBOL" + TIKAKOU3_LYAER + ":" + nCnt);
				}
				// 相続税
				cmd.CommandText = "SELECT COUNT(*) FROM LINE" + SOUZOKU_LAYER + " WHERE FLGDRAW = " + CityCode;
				nCnt = (int)cmd.ExecuteScalar();
				if(0 < nCnt) {
					// Layer 30 is the only layer handled with the bitmap-aware group delete.
					DeleteGropSouzokuLine(cmd, SOUZOKU_LAYER, CityCode);
					m_SzkLyerNo30Flg = true;
					InstLogFile.Write("相続税LINE" + SOUZOKU_LAYER + ":" + nCnt);
				}
				// 倍率
				cmd.CommandText = "SELECT COUNT(*) FROM TEXT" + BAIRITU_LAYER + " WHERE FLGDRAW = " + CityCode;
				nCnt = (int)cmd.ExecuteScalar();
				if(0 < nCnt) {
					// Layer 31 is handled with the plain text delete, and its flag depends on
					// TEXT31 alone.
					DeleteText(cmd, BAIRITU_LAYER, CityCode);
					m_BaiLyerNo31Flg = true;
					InstLogFile.Write("倍率TEXT" + BAIRITU_LAYER + ":" + nCnt);
				}
			}
			catch(Exception ex) {
				MessageBox.Show(ex.Message);
			}
			finally {
				// The command and connection are released whether or not an exception occurred.
				cmd.Dispose();
				objConUlayer.Close();
				objConUlayer.Dispose();
			}
		}
		#endregion
	}
}
