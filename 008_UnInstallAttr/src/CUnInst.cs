/*
 * Removes installed city attribute data from database tables and deletes the related files and
 * folders. Callers can uninstall everything, a list of selected cities, or a whole area. Deletion
 * SQL is gathered in a list and run as one batch through DBCommon. File paths are read from
 * AttMdbView before the rows holding them are deleted. A Hashtable keyed by area code records
 * which areas had cities removed. Through UnInstAriaItem, it supplies the cache check and the
 * progress total.
 */
using System;
using System.IO;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
namespace UnInstallAttr
{
	/// <summary>
	/// CUnInst の概要の説明です。
	/// </summary>
	public class CUnInst
	{
		DBCommon m_DB;
		/// <summary>
		/// Maps an int area code, which is the city code divided by 1000, to one UnInstAriaItem.
		/// Keys are unique, so each area appears once.
		/// </summary>
		Hashtable m_DelCityList;
		public Hashtable DelCityList{get{return m_DelCityList;}}
		public CUnInst()
		{
			m_DB = new DBCommon();
			m_DelCityList=new Hashtable();
		}
		/// <summary>
		/// SQL文字列リテラル用エスケープ
		/// </summary>
		private static string Esc(string s)
		{
			return s==null?s:s.Replace("'","''");
		}
		#region   アンインストール（地域内）
		/// <summary>
		/// アンインインストール地域内キャッシュ判定
		/// </summary>
		/// <returns>あり：true なし:false</returns>
		public bool IsNeedCache()
		{
			bool NeedCache=false;
			// An empty table returns false without asking any item. Otherwise the result is true
			// if any item reports a positive count.
			if(m_DelCityList.Count==0)
			{
				return false;
			}
			foreach (UnInstAriaItem item in m_DelCityList.Values)
			{
				if(0<item.IsNeedCache())
				{
					NeedCache=true;
				}
			}
			return NeedCache;
		}
		/// <summary>
		/// プログレス最大件数取得
		/// </summary>
		/// <returns>プログレス最大件数</returns>
		public int GetProgressMaxCunt()
		{
			int MaxCount=0;
			// The progress maximum is the sum of every area item's IsNeedCache count; an empty
			// table gives 0.
			foreach (UnInstAriaItem item in m_DelCityList.Values)
			{
				MaxCount=MaxCount+item.IsNeedCache();;
			}
			return MaxCount;
		}
		/// <summary>
		/// 市区町村削除リストへ地域データを追加
		/// </summary>
		/// <param name="CityCode">市区町村コード 4桁または5桁</param>
		/// <param name="AriaName">地域名</param>
		public void AddDellCityCode(int CityCode,string AriaName)
		{
			UnInstAriaItem Item;
			//地域コード
			int AriaCode=CityCode/1000;
			Item=(UnInstAriaItem)m_DelCityList[AriaCode];//地域リストに存在するか
			if(Item!=null)//既存データがあるか
			{
				Item.CacheCheck(CityCode);
				return;
			}
			Item=new UnInstAriaItem(AriaCode,m_DB,AriaName);//アイテム追加
			Item.CacheCheck(CityCode);//地域に市区町村コードを追加
			m_DelCityList.Add(AriaCode,Item);//リストに追加
		}
		/// <summary>
		/// 地域削除
		/// </summary>
		/// <param name="CityCode">市区町村コード 4桁または5桁</param>
		public void DellAria(int CityCode)
		{
			// Removes the whole area entry, not one city, so every city code in that area yields
			// the same key.
			int AriaCode=CityCode/1000;
			m_DelCityList.Remove(AriaCode);
		}
		/// <summary>
		/// 削除リストクリア
		/// </summary>
		public void DellCityListClear()
		{
			m_DelCityList.Clear();
		}
		#endregion
		/// <summary>
		/// 全アンインストール
		/// </summary>
		/// <returns>成功:true 失敗:false</returns>
		public bool AllUnInstall(bool flg)
		{
			string strSQL;
			ArrayList dellist=new ArrayList();
			// The area list is cleared first, so a full uninstall leaves nothing for the later
			// cache check or progress count.
			m_DelCityList.Clear();
			// True drops the map view table, while false keeps the table and deletes only its
			// rows.
			if(flg)
			{
				strSQL="DROP TABLE "+DBCommon.MapViewTBL;
			}
			else
			{
				strSQL="DELETE FROM "+DBCommon.MapViewTBL;
			}
			dellist.Add(strSQL);
			strSQL="DELETE FROM S_合併市区町村 WHERE Identity = '"+Esc(DBCommon.MapViewIdentity)+"'";
			dellist.Add(strSQL);
			strSQL="DELETE FROM AttMdb WHERE Identity = '"+Esc(DBCommon.MapViewIdentity)+"'";;
			dellist.Add(strSQL);
			m_DB.CommdExecuteNonQuery(dellist,m_DB.GetRsnKConStr());
			// The paths are read only after the first batch, but before the AttMdbView rows are
			// deleted, because those rows are the only source of the file paths.
			strSQL="SELECT パス FROM AttMdbView WHERE 年度 = '"+Esc(DBCommon.MapViewIdentity)+"'";
			DataTable DT=m_DB.GetDataTable(strSQL,m_DB.GetRsnKConStr());
			string path;
			if(DT!=null)
			foreach (DataRow row in DT.Rows)
			{
				path=row["パス"].ToString();
				if(System.IO.File.Exists(path))
				{
					System.IO.File.Delete(path);
				}
			}
			dellist.Clear();
			strSQL="DELETE FROM AttMdbView WHERE 年度 = '"+Esc(DBCommon.MapViewIdentity)+"'";
			dellist.Add(strSQL);
			m_DB.CommdExecuteNonQuery(dellist,m_DB.GetRsnKConStr());
			// Errors from the recursive folder delete are ignored, and the method still returns
			// true.
			try
			{
				System.IO.Directory.Delete(DBCommon.AttMdbPath,true);
			}
			catch
			{

			}
			return true;
		}
		/// <summary>
		/// 選択市区町村アンインストール
		/// </summary>
		/// <returns>成功:true 失敗:false</returns>
		public bool SelectUnInstall(ArrayList list)
		{
			ArrayList dellist=new ArrayList();
			string sqlMapView,sqlAssign,sqlAttMdb;
			int citycode;
			ListItem item;
			// Each city adds three deletes to the batch, and each ListItem's value must be a
			// numeric city code because it goes through int.Parse.
			foreach (object obj in list)
			{
				item=obj as ListItem;
				sqlMapView="DELETE FROM "+DBCommon.MapViewTBL+ " WHERE CODE = '" + Esc(item.ValueMember) + "'" ;
				dellist.Add(sqlMapView);
				sqlAssign="DELETE FROM S_合併市区町村 WHERE Identity = '"+Esc(DBCommon.MapViewIdentity)+"' AND 新市区町村コード = '"+Esc(item.ValueMember)+"'";
				dellist.Add(sqlAssign);
				// SubValueMember holds the prefecture name loaded by SetCityListBox; it becomes
				// the area name when this area is first added.
				AddDellCityCode(int.Parse(item.ValueMember),item.SubValueMember);
				citycode=int.Parse(item.ValueMember);
				m_DB.DeleteCityData(citycode);
				// The code is zero-padded to five digits, so 1202 matches the stored value
				// "01202".
				sqlAttMdb="DELETE FROM AttMdbView WHERE 年度 = '"+Esc(DBCommon.MapViewIdentity)+"' AND 市区町村コード = '"+citycode.ToString("00000")+"'";
				dellist.Add(sqlAttMdb);
				// Files are deleted right away, while the batch runs only after the loop. The
				// AttMdbView rows this query reads are therefore still present.
				DeleteMapViewMdb(citycode);
			}
			m_DB.CommdExecuteNonQuery(dellist,m_DB.GetRsnKConStr());
			return true;
		}

		public void DeleteMapViewMdb(int citycode)
		{
			string path,strSQL;
			DataTable m_DT;
			strSQL="SELECT パス FROM AttMdbView WHERE 年度 = '"+Esc(DBCommon.MapViewIdentity)+"' AND 市区町村コード = '"+citycode.ToString("00000")+"'";
			m_DT=m_DB.GetDataTable(strSQL,m_DB.GetRsnKConStr());
			// A null result is treated as a missing table, and the method returns without deleting
			// anything.
			if(m_DT==null)//テーブルが存在しない
			{
				return;
			}
			// The first failed file delete ends the loop quietly, so later files for that city
			// stay on disk.
			try
			{
				foreach (DataRow row in m_DT.Rows)
				{
					path=row["パス"].ToString();
					if(System.IO.File.Exists(path))
					{
						System.IO.File.Delete(path);
					}
				}
			}
			catch
			{

			}
		}
		/// <summary>
		/// 選択地域アンインストール
		/// </summary>
		/// <returns>成功:true 失敗:false</returns>
		public bool AriaUnInstall(ArrayList list)
		{
			ArrayList dellist=new ArrayList();
			string sqlMapView,sqlAssign,sqlAttMdb;
			ListItem item;
			foreach (object obj in list)
			{
				item=obj as ListItem;
				sqlMapView="DELETE FROM "+DBCommon.MapViewTBL+ " WHERE CODE = '" + Esc(item.ValueMember) + "'" ;
				dellist.Add(sqlMapView);
				sqlAssign="DELETE FROM S_合併市区町村 WHERE Identity = '"+Esc(DBCommon.MapViewIdentity)+"' AND 新市区町村コード = '"+Esc(item.ValueMember)+"'";
				dellist.Add(sqlAssign);
				sqlAttMdb="DELETE FROM AttMdbView WHERE 年度 = '"+Esc(DBCommon.MapViewIdentity)+"' AND 市区町村コード = '"+int.Parse(item.ValueMember).ToString("00000")+"'";
				dellist.Add(sqlAttMdb);
				DeleteMapViewMdb(int.Parse(item.ValueMember));
			}
			// The list must hold at least one item. Only the first item's code chooses the
			// attribute folder and the area entry, so every item is taken to share one area.
			item=list[0] as ListItem;
			string DellPath=m_DB.GetAttrPath(int.Parse(item.ValueMember));
			DellAria(int.Parse(item.ValueMember));
			try
			{
				// The area folder is deleted before the SQL batch runs, and a failed folder delete
				// is ignored.
				System.IO.Directory.Delete(DellPath,true);
			}
			catch
			{

			}
			m_DB.CommdExecuteNonQuery(dellist,m_DB.GetRsnKConStr());
			return true;
		}
	}
}
