/*
 * Removes installed map data for a list of city codes, or all of it, from the map-info, town and
 * area databases, the map shape files they list, and the temp folder. UnInstall is the only public
 * entry. It turns each code into a CCityItem in m_CityList, which every later step reads. It then
 * clears town data, and in All mode it also clears area maps, the map-info file and the MAP_PATH
 * row. Each step opens its own OleDb connection and reports through the Progress event, and the
 * MapTemp folder beside MapInfoPath is removed even when a step throws.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
namespace RosenInstall{
	/// <summary> CMapUnInstall の概要の説明です。 </summary>
	public class CMapUnInstall{
		/// <summary>
		/// Source of every connection string, the MapInfoPath and the Identity used below; it is
		/// set once in the constructor.
		/// </summary>
		private DBCommon m_DBCommon;
		/// <summary>
		/// Chooses whole removal (All) or per-city removal (Select); it has to be set before
		/// UnInstall, because both UnInstall and UnInstTown2MapInfo branch on it.
		/// </summary>
		private UnInstallMode m_Mode;
		/// <summary>
		/// CCityItem list rebuilt by each UnInstall call and read by the per-city delete steps.
		/// </summary>
		private ArrayList m_CityList;

		/// <summary>進捗イベント</summary>
		public event ProgressEventHandler Progress;

		/// <summary>DBCommonを引数とするコンストラクタ</summary>
		public CMapUnInstall(DBCommon DBObj){
			this.m_DBCommon = DBObj;
			this.m_CityList = new ArrayList();
		}
		/// <summary>アンインストールモード</summary>
		public UnInstallMode Mode{
			get{return m_Mode;}
			set{m_Mode=value;}
		}
		/// <summary>
		/// The clamp writes back into the caller's ProgressEventArgs, and it runs only when a
		/// handler is attached; with none, nothing is raised and e is left as it is.
		/// </summary>
		protected virtual void OnProgress(ProgressEventArgs e){
			if(Progress != null){
				if(e.MaxCount < e.Progress){
					e.Progress = e.MaxCount;
				}
				Progress(this, e);
			}
		}
		/// <summary>アンインストールを実行(モードあり)</summary>
		public void UnInstall(ArrayList citycodes){
			try{
				this.m_CityList.Clear();
				foreach(string citycode in citycodes){
					CCityItem cityItem = new CCityItem();
					// Codes are read as prefecture*1000+city, so "13101" gives PrefCode 13 and
					// CityCode 101; a code that is not an integer throws here, before anything is
					// deleted.
					cityItem.PrefCode = System.Convert.ToInt32(citycode) / 1000;
					cityItem.CityCode = System.Convert.ToInt32(citycode) % 1000;
					this.m_CityList.Add(cityItem);
				}
				// Town data goes first in both modes; in All mode the map-info file is deleted
				// only after the steps that still open connections with MapInfoConStr.
				this.UnInstTown2();
				if(this.m_Mode == UnInstallMode.All){
					this.UnInstArea2MapInfo();
					this.DeleteMapInfo();
					this.UnInstRsnK();
				}
			}
			finally{
				// Runs on success and on failure, deleting MapTemp and everything inside it.
				string pathTemp = System.IO.Path.GetDirectoryName(this.m_DBCommon.MapInfoPath);
				pathTemp = System.IO.Path.Combine(pathTemp, "MapTemp");
				if(System.IO.Directory.Exists(pathTemp)){
					System.IO.Directory.Delete(pathTemp, true);
				}
			}
		}
		private void UnInstTown2(){
			int iCnt = 0;			
			/// 行政界管理情報を消す
			iCnt = this.UnInstTown2MapInfo();
			// A positive count means no town data is to be kept: All mode, or Select mode where no
			// 市区町村範囲 rows are left. The whole town database file is then deleted; otherwise only
			// the selected cities' rows are.
			if(iCnt > 0){
				this.UnInstTownAll();
			}
			else{
				this.UnInstTownSelect();		
			}
		}
		/// <summary> 行政界管理情報の削除 </summary>
		private int UnInstTown2MapInfo(){
			int iRet = 0;
			// Open is called before the try, so if it fails nothing is disposed and the exception
			// reaches UnInstall.
			OleDbConnection cnDB = new OleDbConnection(this.m_DBCommon.MapInfoConStr);
			OleDbCommand cmDB = null;
			cnDB.Open();
			cmDB = cnDB.CreateCommand();
			try{
				// A mode other than All or Select leaves iRet at 0, which makes UnInstTown2 do a
				// per-city delete.
				switch(this.m_Mode){
					case UnInstallMode.All:
						iRet = UnInstTown2MapInfoAll(cmDB);
						break;
					case UnInstallMode.Select:
						iRet = UnInstTown2MapInfoSelectEx(cmDB);
						break;
				}
			}
			finally{
				cmDB.Dispose();
				cnDB.Close();
				cnDB.Dispose();
			}
			return iRet;
		}
		//全部削除
		private int UnInstTown2MapInfoAll(OleDbCommand cmd){
			OleDbDataReader dr = null;
			IDictionary dicFile = new Hashtable();
			string pathFile = null;
			ProgressEventArgs e = new ProgressEventArgs();
			e.Mode = ProgressMode.MapInfo_Town2;
			e.MaxCount = 3;
			e.Progress = 0;
			e.Msg = "市区町村範囲情報を削除しています...";
			this.OnProgress(e);
			cmd.CommandText = "DELETE FROM 市区町村範囲";
			cmd.ExecuteNonQuery();
			e.Progress = 1;
			e.Msg = "地図形状ファイルを削除しています...";
			this.OnProgress(e);
			cmd.CommandText = "SELECT ファイル名,ファイルパス FROM 図 WHERE 種類=1";
			dr = cmd.ExecuteReader();
			try{
				while(dr.Read()){
					if(!dr.IsDBNull(0) && !dr.IsDBNull(1)){
						pathFile = System.IO.Path.Combine(dr[1].ToString(), dr[0].ToString());
						if(System.IO.File.Exists(pathFile)){
							System.IO.File.Delete(pathFile);
						}
						pathFile = System.IO.Path.GetDirectoryName(pathFile);
						// The map collects each distinct folder once, so each is checked for
						// emptiness only once below.
						if(dicFile[pathFile] == null){
							dicFile.Add(pathFile, pathFile);
						}
					}
				}
			}
			finally{
				dr.Close();
			}
			foreach(string pathDir in dicFile.Keys){
				// Only empty folders are removed; a folder that still holds other files or
				// subfolders stays.
				if(System.IO.Directory.Exists(pathDir)
					&& 0 == System.IO.Directory.GetFiles(pathDir).Length
					&& 0 == System.IO.Directory.GetDirectories(pathDir).Length)
				{
					System.IO.Directory.Delete(pathDir);
				}
			}
			e.Progress = 2;
			e.Msg = "地図登録情報を削除しています...";
			this.OnProgress(e);
			cmd.CommandText = "DELETE FROM 図 WHERE 種類=1";
			cmd.ExecuteNonQuery();
			cmd.CommandText = "DELETE FROM 地図種類 WHERE 種類=1";
			cmd.ExecuteNonQuery();
			cmd.CommandText = "DELETE FROM 接続情報 WHERE 種類=1";
			cmd.ExecuteNonQuery();
			e.Progress = 3;
			e.Msg = "地図登録情報を削除しました。";
			this.OnProgress(e);
			return 1;
		}
		//選択削除()
		private int UnInstTown2MapInfoSelectEx(OleDbCommand cmd){
			OleDbDataReader dr = null;
			ArrayList tmpArrayList = new ArrayList();
			string jyuTmp1,jyuTmp2,jyuTmp3,jyuTmp4;
			Hashtable dicTargets = new Hashtable();
			ArrayList pathList = new ArrayList();
			bool DelTrg;
			string fileNameTmp,filePathTmp;
			IDictionary dicFile = new Hashtable();
			string pathFile = null;
			int iCnt;
			int LTx = 0,LTy = 0,RTx = 0,RTy = 0,RBx = 0,RBy = 0,LBx = 0,LBy = 0;
			int x_min = 0,y_min = 0,x_max = 0,y_max = 0;
			int j;

			ProgressEventArgs e = new ProgressEventArgs();
			e.Progress = 0;
			e.Mode = ProgressMode.MapInfo_Town2;
			// 1000 is only an upper bound for the first message; MaxCount is reset at 252 once the
			// number of files is known.
			e.MaxCount = 1000;
			e.Msg = "旧住宅地図登録情報取得中";
			e.MsgSub = "";
			this.OnProgress(e);

			foreach(CCityItem item in this.m_CityList){
				cmd.CommandText = "DELETE FROM 市区町村範囲 WHERE 都道府県市区町村コード=" + item.nPrefCityCode.ToString();
				cmd.ExecuteNonQuery();
			}
			//市区町村範囲に1ﾚｺｰﾄﾞも無い場合は、 件数は0であるため「某月版」と判定して古いものを削除する。 
			iCnt = 0;
			cmd.CommandText = "SELECT COUNT(*) FROM 市区町村範囲";
			dr = cmd.ExecuteReader();
			try{
				if(dr.Read()){
					iCnt = System.Convert.ToInt32(dr[0]);
				}
			}
			finally{
				dr.Close();
			}
			// With no city left, everything of 種類=1 is removed through UnInstTown2MapInfoAll,
			// which sends its own progress with MaxCount 3.
			if(iCnt < 1){
				UnInstTown2MapInfoAll(cmd);
				return 1;
			}

			/// 市区町村コードリストにないものを削除する

			#region ◆◆◆◆市区町村範囲にあるものを保留
			try{
				cmd.CommandText = "SELECT 都道府県市区町村コード FROM 市区町村範囲";
				dr = cmd.ExecuteReader();
				while(dr.Read()){
					// Hashtable.Add throws on a repeated key, so each code is expected to appear
					// once in 市区町村範囲.
					dicTargets.Add(dr[0].ToString(), dr[0].ToString());
				}
			}
			finally{
				dr.Close();
			}
			#endregion

			#region ◆◆◆◆[3を使用] 市区町村範囲に無い図のファイルを削除
			try{
				cmd.CommandText = "SELECT ファイル名,ファイルパス,住所区分1,住所区分2,住所区分3,住所区分4 "
									+ "FROM 図 WHERE 種類 = 1";
				dr = cmd.ExecuteReader();
				while(dr.Read()){
					DelTrg = true;

					jyuTmp1 = dr["住所区分1"].ToString().Trim();
					jyuTmp2 = dr["住所区分2"].ToString().Trim();
					jyuTmp3 = dr["住所区分3"].ToString().Trim();
					jyuTmp4 = dr["住所区分4"].ToString().Trim();
					// A row is kept if any non-empty field among the four matches a remaining code
					// as a string. For example, 住所区分1="13101" with 13101 still listed keeps the
					// file; four blank fields leave DelTrg true, so the file is deleted.
					if(0 < jyuTmp1.Length && dicTargets.ContainsKey(jyuTmp1)){
						DelTrg = false;
					}
					if(0 < jyuTmp2.Length && dicTargets.ContainsKey(jyuTmp2)){
						DelTrg = false;
					}
					if(0 < jyuTmp3.Length && dicTargets.ContainsKey(jyuTmp3)){
						DelTrg = false;
					}
					if(0 < jyuTmp4.Length && dicTargets.ContainsKey(jyuTmp4)){
						DelTrg = false;
					}

					if(DelTrg){
						filePathTmp = dr["ファイルパス"].ToString();
						fileNameTmp = dr["ファイル名"].ToString();

						// pathList and tmpArrayList stay parallel by index, and the loop at 257
						// pairs them.
						pathList.Add(filePathTmp);
						tmpArrayList.Add(fileNameTmp);

					}
				}
			}
			finally{
				dr.Close();
			}
			#endregion

			// Each file is counted twice (file delete, then row delete) plus one step between
			// them, so 3 files give MaxCount 7.
			e.MaxCount = tmpArrayList.Count * 2 + 1;
			e.Msg = "旧住宅地図ファイル削除";
			e.MsgSub = "";
			#region ◆◆◆◆2回使用(ﾌｧｲﾙ削除用&編集対象ﾌｫﾙﾀﾞの抽出)
			try{
				for(j=0; j<tmpArrayList.Count; j++){
					e.Progress += 1;
					pathFile = System.IO.Path.Combine(pathList[j] as string, tmpArrayList[j] as string);
					e.MsgSub = pathFile;
					this.OnProgress(e);
					if(System.IO.File.Exists(pathFile)){
						System.IO.File.Delete(pathFile);
					}
					pathFile = System.IO.Path.GetDirectoryName(pathFile);
					if(dicFile[pathFile] == null){
						dicFile.Add(pathFile, pathFile);
					}
				}
			}
			catch{}//どうせ削除だし、処理止めても困るし・・。
			#endregion
			#region ◆◆◆◆空になったﾌｫﾙﾀﾞの削除
			foreach(String pathDel in dicFile.Keys){
				if(System.IO.Directory.Exists(pathDel) 
					&& 0 == System.IO.Directory.GetFiles(pathDel).Length
					&& 0 == System.IO.Directory.GetDirectories(pathDel).Length)
				{
					System.IO.Directory.Delete(pathDel);	
				}
			}
			#endregion
			#region◆◆◆◆DB値の削除
			e.Progress += 1;
			e.Msg = "旧住宅地図登録情報削除";
			e.MsgSub = "";
			this.OnProgress(e);
			foreach(string fineDelID in tmpArrayList){
				// OleDb binds ? by position, so the parameter name is ignored; clearing after each
				// run keeps exactly one value bound.
				cmd.CommandText = "DELETE FROM 図 WHERE 種類=1 AND ファイル名=?";
				cmd.Parameters.AddWithValue("@ファイル名", fineDelID);
				cmd.ExecuteNonQuery();
				cmd.Parameters.Clear();
				e.Progress += 1;
				e.MsgSub = fineDelID;
				this.OnProgress(e);
			}
			#endregion

			#region◆◆◆◆地図範囲再設定
			iCnt = 0;
			cmd.CommandText = "SELECT COUNT(*) FROM 地図種類 WHERE 種類=1";
			dr = cmd.ExecuteReader();
			try{
				if(dr.Read()){
					iCnt = System.Convert.ToInt32(dr[0]);
				}
			}
			finally{
				dr.Close();
			}
			// The shared range is recomputed only when a 地図種類 row for 種類=1 exists to update.
			if(iCnt > 0){
				cmd.CommandText = "SELECT MIN(左上図郭座標X) AS LT_X,MIN(左下図郭座標X) AS LB_X"
					+ ",MAX(右上図郭座標X) AS RT_X,MAX(右下図郭座標X) AS RB_X"
					+ ",MIN(左上図郭座標Y) AS LT_Y,MIN(右上図郭座標Y) AS RT_Y"
					+ ",MAX(左下図郭座標Y) AS LB_Y,MAX(右下図郭座標Y) AS RB_Y" 
					+ " FROM 図 GROUP BY 種類 HAVING 種類=1";
				dr = cmd.ExecuteReader();
				try{
					// If no 図 rows of 種類=1 remain, the grouped query returns no row and all eight
					// values stay 0, so the range is written as 0,0,0,0.
					if(dr.Read()){
						LTx = System.Convert.ToInt32(dr["LT_X"]);
						LTy = System.Convert.ToInt32(dr["LT_Y"]);
						RTx = System.Convert.ToInt32(dr["RT_X"]);
						RTy = System.Convert.ToInt32(dr["RT_Y"]);
						RBx = System.Convert.ToInt32(dr["RB_X"]);
						RBy = System.Convert.ToInt32(dr["RB_Y"]);
						LBx = System.Convert.ToInt32(dr["LB_X"]);
						LBy = System.Convert.ToInt32(dr["LB_Y"]);
					}
				}
				finally{
					dr.Close();
				}
				// Left is the smaller of the two left-edge X minima, and top is the smaller Y.
				// With LTx=100 and LBx=90, x_min is 90; with LBy=500 and RBy=520, y_max is 520.
				x_min = Math.Min(LTx, LBx);				
				y_min = Math.Min(LTy, RTy);			
				x_max = Math.Max(RTx, RBx);			
				y_max = Math.Max(LBy, RBy);		
				cmd.CommandText = "UPDATE 地図種類 SET 登録地図範囲LEFT=" + x_min.ToString()
											+ ",登録地図範囲TOP=" + y_min.ToString()
											+ ",登録地図範囲RIGHT=" + x_max.ToString()
											+ ",登録地図範囲BOTTOM=" + y_max.ToString()
											+ "  WHERE 種類=1";
				cmd.ExecuteNonQuery();
			}
			#endregion

			e.Progress = e.MaxCount;
			e.Msg = "旧住宅地図削除完了";
			this.OnProgress(e);
			return 0;
		}
		//選択削除
		private int UnInstTown2MapInfoSelect(OleDbCommand cmd){
			OleDbDataReader dr = null;
			ArrayList tmpArrayList = new ArrayList();
			IDictionary dicFile = new Hashtable();
			string pathFile = null;
			int iCnt;
			int LTx = 0,LTy = 0,RTx = 0,RTy = 0,RBx = 0,RBy = 0,LBx = 0,LBy = 0;
			int x_min = 0,y_min = 0,x_max = 0,y_max = 0;

			ProgressEventArgs e = new ProgressEventArgs();
			e.Progress = 0;
			e.Mode = ProgressMode.MapInfo_Town2;
			e.MaxCount = 1000;
			e.Msg = "旧住宅地図登録情報取得中";
			e.MsgSub = "";
			this.OnProgress(e);

			foreach(CCityItem item in this.m_CityList){
				cmd.CommandText = "DELETE FROM 市区町村範囲 WHERE 都道府県市区町村コード=" + item.nPrefCityCode.ToString();
				cmd.ExecuteNonQuery();
			}
			//市区町村範囲に1ﾚｺｰﾄﾞも無い場合は、
			//件数は0であるため「某月版」と判定して古いものを削除する。 
			iCnt = 0;
			cmd.CommandText = "SELECT COUNT(*) FROM 市区町村範囲";
			dr = cmd.ExecuteReader();
			try{
				if(dr.Read()){
					iCnt = System.Convert.ToInt32(dr[0]);
				}
			}
			finally{
				dr.Close();
			}
			if(iCnt < 1){
				UnInstTown2MapInfoAll(cmd);
				return 1;
			}

			/// 市区町村コードリストにないものを削除する

			cmd.CommandText = "SELECT COUNT(*) FROM 図 WHERE "
				+"種類=1"
				+" AND (住所区分1 IS NULL OR (NOT 住所区分1 IS NULL AND NOT 住所区分1 IN(SELECT CSTR(都道府県市区町村コード) FROM 市区町村範囲)))"
				+" AND (住所区分2 IS NULL OR (NOT 住所区分2 IS NULL AND NOT 住所区分2 IN(SELECT CSTR(都道府県市区町村コード) FROM 市区町村範囲)))"
				+" AND (住所区分3 IS NULL OR (NOT 住所区分3 IS NULL AND NOT 住所区分3 IN(SELECT CSTR(都道府県市区町村コード) FROM 市区町村範囲)))"
				+" AND (住所区分4 IS NULL OR (NOT 住所区分4 IS NULL AND NOT 住所区分4 IN(SELECT CSTR(都道府県市区町村コード) FROM 市区町村範囲)))";
			// Progress counts one step per matching row plus one for the row-deletion phase.
			e.MaxCount = System.Convert.ToInt32(cmd.ExecuteScalar()) + 1;
			e.Msg = "旧住宅地図ファイル削除";
			e.MsgSub = "";

			cmd.CommandText = "SELECT ファイル名,ファイルパス FROM 図 WHERE "
				+ "種類=1"
				+" AND (住所区分1 IS NULL OR (NOT 住所区分1 IS NULL AND NOT 住所区分1 IN(SELECT CSTR(都道府県市区町村コード) FROM 市区町村範囲)))"
				+" AND (住所区分2 IS NULL OR (NOT 住所区分2 IS NULL AND NOT 住所区分2 IN(SELECT CSTR(都道府県市区町村コード) FROM 市区町村範囲)))"
				+" AND (住所区分3 IS NULL OR (NOT 住所区分3 IS NULL AND NOT 住所区分3 IN(SELECT CSTR(都道府県市区町村コード) FROM 市区町村範囲)))"
				+" AND (住所区分4 IS NULL OR (NOT 住所区分4 IS NULL AND NOT 住所区分4 IN(SELECT CSTR(都道府県市区町村コード) FROM 市区町村範囲)))";
			dr = cmd.ExecuteReader();
			try{
				while(dr.Read()){
					// Rows with a null file name or path still advance Progress but report nothing
					// and are not deleted.
					e.Progress += 1;
					if(!dr.IsDBNull(0) && !dr.IsDBNull(1)){
						tmpArrayList.Add(dr[0].ToString());
						pathFile = System.IO.Path.Combine(dr[1].ToString(), dr[0].ToString());
						e.MsgSub = pathFile;
						this.OnProgress(e);
						if(System.IO.File.Exists(pathFile)){
							System.IO.File.Delete(pathFile);
						}
						pathFile = System.IO.Path.GetDirectoryName(pathFile);
						if(dicFile[pathFile] == null){
							dicFile.Add(pathFile, pathFile);
						}
					}
				}
			}
			finally{
				dr.Close();
			}
			foreach(String path in dicFile.Keys){
				if(System.IO.Directory.Exists(path)
					&& 0 == System.IO.Directory.GetFiles(path).Length
					&& 0 == System.IO.Directory.GetDirectories(path).Length)
				{
					System.IO.Directory.Delete(path);
				}
			}
			e.Progress += 1;
			e.Msg = "旧住宅地図登録情報削除";
			e.MsgSub = "";
			this.OnProgress(e);
			foreach(string id in tmpArrayList){
				cmd.CommandText = "DELETE FROM 図 WHERE 種類=1 AND ファイル名=?";
				cmd.Parameters.AddWithValue("@ファイル名", id);
				cmd.ExecuteNonQuery();
				cmd.Parameters.Clear();
			}
			iCnt = 0;
			cmd.CommandText = "SELECT COUNT(*) FROM 地図種類 WHERE 種類=1";
			dr = cmd.ExecuteReader();
			try{
				if(dr.Read()){
					iCnt = System.Convert.ToInt32(dr[0]);
				}
			}
			finally{
				dr.Close();
			}
			if(iCnt > 0){
				cmd.CommandText = "SELECT MIN(左上図郭座標X) AS LT_X,MIN(左下図郭座標X) AS LB_X"
					+ ",MAX(右上図郭座標X) AS RT_X,MAX(右下図郭座標X) AS RB_X"
					+ ",MIN(左上図郭座標Y) AS LT_Y,MIN(右上図郭座標Y) AS RT_Y"
					+ ",MAX(左下図郭座標Y) AS LB_Y,MAX(右下図郭座標Y) AS RB_Y" 
					+ " FROM 図 GROUP BY 種類 HAVING 種類=1";
				dr = cmd.ExecuteReader();
				try{
					if(dr.Read()){
						LTx = System.Convert.ToInt32(dr["LT_X"]);
						LTy = System.Convert.ToInt32(dr["LT_Y"]);
						RTx = System.Convert.ToInt32(dr["RT_X"]);
						RTy = System.Convert.ToInt32(dr["RT_Y"]);
						RBx = System.Convert.ToInt32(dr["RB_X"]);
						RBy = System.Convert.ToInt32(dr["RB_Y"]);
						LBx = System.Convert.ToInt32(dr["LB_X"]);
						LBy = System.Convert.ToInt32(dr["LB_Y"]);
					}
				}
				finally{
					dr.Close();
				}
				x_min = Math.Min(LTx, LBx);				
				y_min = Math.Min(LTy, RTy);			
				x_max = Math.Max(RTx, RBx);			
				y_max = Math.Max(LBy, RBy);		
				cmd.CommandText = "UPDATE 地図種類 SET 登録地図範囲LEFT=" + x_min.ToString()
					+ ",登録地図範囲TOP=" + y_min.ToString()
					+ ",登録地図範囲RIGHT=" + x_max.ToString()
					+ ",登録地図範囲BOTTOM=" + y_max.ToString()
					+ "  WHERE 種類=1";
				cmd.ExecuteNonQuery();
			}
			e.Progress = e.MaxCount;
			e.Msg = "旧住宅地図削除完了";
			this.OnProgress(e);
			return 0;
		}
		
		/// <summary>町の情報を削除する</summary>
		private void UnInstTownAll(){
			string pathDB = null;
			using(OleDbConnection cnDB = new OleDbConnection(this.m_DBCommon.TownConStr)){
				pathDB = cnDB.DataSource;
			}
			if(System.IO.File.Exists(pathDB)){
				System.IO.File.Delete(pathDB);
			}
		}
		/// <summary>町の情報を削除する(選択削除)</summary>
		private void UnInstTownSelect(){
			OleDbConnection cnDB = new OleDbConnection(this.m_DBCommon.TownConStr);
			OleDbCommand cmDB = null;
			cnDB.Open();
			cmDB = cnDB.CreateCommand();
			try{
				UnInstTownSelect(cmDB);
			}
			finally{
				cmDB.Dispose();
				cnDB.Close();
				cnDB.Dispose();
			}
		}
		/// <summary>
		/// Progress starts at -1 so the first city is reported as 0; n cities report 0 to n-1 and
		/// then n at the end.
		/// </summary>
		private void UnInstTownSelect(OleDbCommand cmd){
			ProgressEventArgs e = new ProgressEventArgs();
			e.Mode = ProgressMode.MapInfo_Town2;
			e.MaxCount = this.m_CityList.Count;
			e.Progress = -1;
			foreach(CCityItem item in this.m_CityList){
				e.Progress += 1;
				e.Msg ="地図属性情報を削除しています...";
				this.OnProgress(e);
				//行政界管理
				cmd.CommandText = "DELETE 行政界管理.* FROM 行政界管理"
					+ " INNER JOIN 市区町村 ON (行政界管理.代表属性番号 = 市区町村.図内属性番号)"
					+ " AND (行政界管理.代表図番号 = 市区町村.図番号) AND (行政界管理.座標系 = 市区町村.座標系)"
					+ " WHERE 市区町村.都道府県コード=" + item.PrefCode.ToString()
					+ " AND 市区町村.市区町村コード=" + item.CityCode.ToString();
				cmd.ExecuteNonQuery();
				cmd.CommandText = "DELETE 行政界管理.* FROM 行政界管理"
					+ " INNER JOIN 大字 ON (行政界管理.代表属性番号 = 大字.図内属性番号)"
					+ " AND (行政界管理.代表図番号 = 大字.図番号) AND (行政界管理.座標系 = 大字.座標系)"
					+ " WHERE 大字.都道府県コード=" + item.PrefCode.ToString()
					+ " AND 大字.市区町村コード=" + item.CityCode.ToString();
				cmd.ExecuteNonQuery();
				cmd.CommandText = "DELETE 行政界管理.* FROM 行政界管理"
					+ " INNER JOIN 字丁目 ON (行政界管理.代表属性番号 = 字丁目.図内属性番号)"
					+ " AND (行政界管理.代表図番号 = 字丁目.図番号) AND (行政界管理.座標系 = 字丁目.座標系)"
					+ " WHERE 字丁目.都道府県コード=" + item.PrefCode.ToString()
					+ " AND 字丁目.市区町村コード=" + item.CityCode.ToString();
				cmd.ExecuteNonQuery();
				cmd.CommandText = "DELETE 行政界管理.* FROM 行政界管理"
					+ " INNER JOIN 街区 ON (行政界管理.代表属性番号 = 街区.図内属性番号)"
					+ " AND (行政界管理.代表図番号 = 街区.図番号) AND (行政界管理.座標系 = 街区.座標系)"
					+ " WHERE 街区.都道府県コード=" + item.PrefCode.ToString()
					+ " AND 街区.市区町村コード=" + item.CityCode.ToString();
				cmd.ExecuteNonQuery();
				cmd.CommandText = "DELETE FROM 目標物" 
					+ " WHERE 拡張市区町村コード=" + item.nPrefCityCode.ToString();
				cmd.ExecuteNonQuery();
				//街区
				cmd.CommandText = "DELETE FROM 街区"
					+ " WHERE 都道府県コード=" + item.PrefCode.ToString()
					+ " AND 市区町村コード=" + item.CityCode.ToString();
				cmd.ExecuteNonQuery();
				//字丁目
				cmd.CommandText = "DELETE FROM 字丁目"
					+ " WHERE 都道府県コード=" + item.PrefCode.ToString()
					+ " AND 市区町村コード=" + item.CityCode.ToString();
				cmd.ExecuteNonQuery();
				//大字
				cmd.CommandText = "DELETE FROM 大字"
					+ " WHERE 都道府県コード=" + item.PrefCode.ToString()
					+ " AND 市区町村コード=" + item.CityCode.ToString();
				cmd.ExecuteNonQuery();
				//市区町村
				cmd.CommandText = "DELETE FROM 市区町村"
					+ " WHERE 都道府県コード=" + item.PrefCode.ToString()
					+ " AND 市区町村コード=" + item.CityCode.ToString();
				cmd.ExecuteNonQuery();
				// Removes this prefecture's 特別行政界 rows that no remaining 市区町村 row still refers to.
				cmd.CommandText = "DELETE FROM 特別行政界"
					+ " WHERE 都道府県コード=" + item.PrefCode.ToString()
					+ " AND NOT 特別行政界コード IN("
					+"SELECT 特別行政界コード FROM 市区町村 WHERE 都道府県コード=" + item.PrefCode.ToString()
					+")";
				cmd.ExecuteNonQuery();
				/// 都道府県から紐付く市区町村が無いものを削除
				cmd.CommandText = "DELETE FROM 都道府県"
					+" WHERE NOT 都道府県コード IN(SELECT DISTINCT(都道府県コード) FROM 市区町村)";
				cmd.ExecuteNonQuery();
			}
			e.Progress = e.MaxCount;
			e.Msg = "地図属性情報を削除しました。";
			this.OnProgress(e);
		}

		/// <summary>図の情報をバッファにすくう</summary>
		private void GetZuCode(OleDbCommand cmd, ArrayList KeiList, ArrayList ZuNoList, ArrayList AttrList){
			OleDbDataReader dr = null;
			dr = cmd.ExecuteReader();
			try{
				while(dr.Read()){
					KeiList.Add(System.Convert.ToInt32(dr[0]));
					ZuNoList.Add(System.Convert.ToInt32(dr[1]));
					AttrList.Add(System.Convert.ToInt32(dr[2])); 
				}
			}
			finally{
				dr.Close();
			}
		}
		/// <summary>格子状地図を削除する</summary>
		private void UnInstArea2MapInfo(){
			OleDbConnection cnDB = new OleDbConnection(this.m_DBCommon.MapInfoConStr);
			OleDbCommand cmDB = null;
			cnDB.Open();
			cmDB = cnDB.CreateCommand();
			try{
				UnInstArea2MapInfoAll(cmDB);
			}
			finally{
				cmDB.Dispose();
				cnDB.Close();
				cnDB.Dispose();
			}
		}
		/// <summary> 格子状他の情報を削除 </summary>
		private void UnInstArea2MapInfoAll(OleDbCommand cmd){
			OleDbDataReader dr = null;
			IDictionary dicFile = new Hashtable();
			IDictionary dicIniFile = new Hashtable();
			string pathFile = null;
			ProgressEventArgs e = new ProgressEventArgs();
			e.Mode = ProgressMode.MapInfo_Area2;
			e.MaxCount = 3;
			e.Progress = 0;
			e.Msg = "地図形状ファイルを削除しています...";
			this.OnProgress(e);
			cmd.CommandText = "SELECT ファイル名,ファイルパス FROM 図 WHERE 種類=14 OR 種類=15";
			dr = cmd.ExecuteReader();
			try{
				while(dr.Read()){
					if(!dr.IsDBNull(0) && !dr.IsDBNull(1)){
						// Keeps the registered folder as well as each file's own folder, which can
						// be deeper when ファイル名 holds a subpath; the deeper folders are emptied
						// first, so a parent can then be removed.
						pathFile = dr[1].ToString();
						if(dicIniFile[pathFile] == null){
							dicIniFile.Add(pathFile, pathFile);
						}
						pathFile = System.IO.Path.Combine(dr[1].ToString(), dr[0].ToString());
						if(System.IO.File.Exists(pathFile)){
							System.IO.File.Delete(pathFile);
						}
						pathFile = System.IO.Path.GetDirectoryName(pathFile);
						if(dicFile[pathFile] == null){
							dicFile.Add(pathFile, pathFile);
						}
					}
				}
			}
			finally{
				dr.Close();
			}
			foreach(String path in dicFile.Keys){
				if(System.IO.Directory.Exists(path)
					&& 0 == System.IO.Directory.GetFiles(path).Length
					&& 0 == System.IO.Directory.GetDirectories(path).Length)
				{
					System.IO.Directory.Delete(path);
				}
			}
			foreach(String path in dicIniFile.Keys){
				if(System.IO.Directory.Exists(path)
					&& 0 == System.IO.Directory.GetFiles(path).Length
					&& 0 == System.IO.Directory.GetDirectories(path).Length)
				{
					System.IO.Directory.Delete(path);
				}
			}
			e.Progress = 1;
			e.Msg = "地図登録情報を削除しています...";
			this.OnProgress(e);
			cmd.CommandText = "DELETE FROM 図 WHERE 種類=14 OR 種類=15";
			cmd.ExecuteNonQuery();
			cmd.CommandText = "DELETE FROM 地図種類 WHERE 種類=14 OR 種類=15";
			cmd.ExecuteNonQuery();
			cmd.CommandText = "DELETE FROM 接続情報 WHERE 種類=14 OR 種類=15";
			cmd.ExecuteNonQuery();
			e.Progress = 2;
			e.Msg = "地図属性情報を削除しています...";
			this.OnProgress(e);
			using(OleDbConnection cnDB = new OleDbConnection(this.m_DBCommon.Area2ConStr)){
				pathFile = cnDB.DataSource;
			}
			if(System.IO.File.Exists(pathFile)){
				System.IO.File.Delete(pathFile);
			}
			e.Progress = 3;
			e.Msg = "地図登録情報を削除しました。";
			this.OnProgress(e);
		}

		/// <summary>住宅地図に関する情報を削除(アンインストール)</summary>
		private void UnInstRsnK(){
			// Deletes the MAP_PATH rows for this installation's Identity; a null Identity is
			// matched as an empty string.
			OleDbConnection cnDB = new OleDbConnection(this.m_DBCommon.GetRsnKConStr());
			OleDbCommand cmDB = null;
			cnDB.Open();
			cmDB = cnDB.CreateCommand();
			try{
				cmDB.CommandText = "DELETE FROM " 
									+ "MAP_PATH"
									+ " WHERE " + "Identity" 
									+ "=?";
				cmDB.Parameters.AddWithValue("@Identity", this.m_DBCommon.Identity ?? "");
				cmDB.ExecuteNonQuery();
			}
			finally{
				cmDB.Dispose();
				cnDB.Close();
				cnDB.Dispose();
			}
		}
		/// <summary>行政界の情報をアンインストールする</summary>
		private void DeleteMapInfo(){
			string pathLast = null;
			if(System.IO.File.Exists(this.m_DBCommon.MapInfoPath))
				System.IO.File.Delete(this.m_DBCommon.MapInfoPath);
			// Only this Identity value also clears the map path stored by CReadIniFile.
			if(this.m_DBCommon.Identity == "2003"){
				CReadIniFile iniFile = new CReadIniFile();
				iniFile.MapPath = "";
				iniFile.WriteMapPath();
			}
			// The folder of MapInfoPath is removed only if the file delete left it empty; a
			// failure here is ignored, so the uninstall still completes.
			pathLast = System.IO.Path.GetDirectoryName(this.m_DBCommon.MapInfoPath);
			if(System.IO.Directory.Exists(pathLast)
				&& 0 == System.IO.Directory.GetFiles(pathLast).Length
				&& 0 == System.IO.Directory.GetDirectories(pathLast).Length)
			{
				try{
					System.IO.Directory.Delete(pathLast);
				}
				catch{}
			}
		}
	}
}
