/*
 * Keeps two lists of city entries for one chosen prefecture: candidates in m_AffterCityList and
 * chosen ones in m_AddCityList. ListItem objects move between the lists, and two ListBoxes are
 * rebound after each move. SetCityListBox has to run first, because it fills the candidate list
 * from the map-view table and empties the chosen list. CityAdd and CityDell move the selected
 * items, and ResetListBox sorts each list by numeric code and binds a copy of it. GetCmbinList
 * turns the chosen entries into CombinItem objects, and CheckNewCityCode rates a typed code
 * against both lists and the database.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace AppCity
{
	/// <summary>
	/// CSelectCity の概要の説明です。
	/// </summary>
	public class CSelectCity: System.Collections.IComparer
	{
		#region 定義


		/// <summary>
		/// Entries not yet chosen; SetCityListBox rebuilds this list and CityAdd takes items out of
		/// it.
		/// </summary>
		public ArrayList m_AffterCityList;
		/// <summary>
		/// Entries the user has chosen; SetCityListBox empties this list, so choices last only
		/// until the prefecture changes.
		/// </summary>
		public ArrayList m_AddCityList;
		private DBCommon m_DBCommon; //共通データアクセスDB 2008/11/18

		

		
		#endregion

		#region コンストラクタ
		public CSelectCity()
		{			
			this.m_DBCommon = new DBCommon();//共通データアクセスDB 2008/11/18
			m_AffterCityList = new ArrayList();
			m_AddCityList=new ArrayList();
		
		}
		#endregion

		#region Icompare デフォルトのインターフェース2008/12/15
		public int Compare(object obj1, object obj2)
		{
			// Codes are compared as integers, so "1200" sorts after "201", which is not the string
			// order; a code that is not numeric throws FormatException here.
			int a=Int32.Parse(((ListItem)obj1).ValueMember);
			int b=Int32.Parse(((ListItem)obj2).ValueMember);
			return a-b;
		}
		#endregion

		#region 制度のアップのリストボックス作成 2010/01/30。順番どおり 640
		/// <summary>
		/// 制度のアップのリストボックス作成
		/// </summary>
		public ArrayList GetCmbinList()
		{

			ArrayList rlist=new ArrayList();
			foreach(ListItem item in m_AddCityList)
			{
				// CombinItem copies the code into m_addCode and sets m_Kai to 0; the second loop
				// below overwrites m_Kai.
				rlist.Add(new CombinItem(item.ValueMember,
					m_DBCommon.GetCityMdbPath(item.ValueMember),item.m_CityName
					));				
			}
			foreach(CombinItem item in  rlist)
			{
				// One query is run for each chosen city; if a code has no row, Rows[0] throws and
				// no list is returned.
				string sql = "SELECT 座標系 FROM " + DBCommon.MapViewTBL + " WHERE CODE = '"+EscapeSql(item.m_Code)+"'";
				DataTable dt = m_DBCommon.GetDataTable(sql, m_DBCommon.GetRsnKConStr());
				item.m_Kai=Convert.ToInt32(dt.Rows[0]["座標系"]);

			}
			return rlist;
		}

		/// <summary>
		/// Builds the same items from the candidate list but does not look up the coordinate
		/// system, so m_Kai stays 0.
		/// </summary>
		public ArrayList GetAffterCityList()
		{
			ArrayList rlist=new ArrayList();
			foreach(ListItem item in m_AffterCityList)
			{
				rlist.Add(new CombinItem(item.ValueMember,
					m_DBCommon.GetCityMdbPath(item.ValueMember),item.m_CityName
					));				
			}
			return rlist;

		}
		
		#endregion

		#region 住所CDに対応した制度対象ルールがあるかどうか。　640
		/// <summary>
		/// 住所CDに対応した制度対象ルールがあるかどうか。
		/// 入力された、新住所CDが含まれているか
		/// </summary>
		/// <param name="citycode"></param>
		/// <returns></returns>
		public bool CheckAffterCity(string citycode)
		{
			// Exact string match on ValueMember; a code with surrounding spaces does not match.
			foreach(ListItem item in m_AffterCityList)
			{
				if(item.ValueMember==citycode)
					return true;
			}
			return false;
				

		}
		#endregion

		#region 制度対象の市区町村情報データ取得
		/// <summary>
		/// 制度対象の市区町村情報データ取得
		/// </summary>
		/// <param name="aria">都道府県ARIAコード</param>
		/// <returns></returns>
		public ArrayList GetAfterCmbinList(string aria)
		{
			ArrayList rlist=new ArrayList();														//リターン用データテーブル

			DataTable dt;																		//データテーブル

			// Unlike SetCityListBox, this keeps only cities whose own database opens and has both
			// tables named below.
			string sql = "SELECT CODE,市区町村名 FROM " + DBCommon.MapViewTBL + " WHERE 都道府県コード = '"+EscapeSql(aria.Trim())+"'";
		
			dt = m_DBCommon.GetDataTable(sql,m_DBCommon.GetRsnKConStr());//2008,11/12

			//市部のData
			foreach (DataRow row in dt.Rows)
			{
				//データテーブルにｺｰﾄﾞに対応してる市物DBがあるならそのコードを入れる
				try
				{
					// Any failure for one city, whether building the connection string, opening it
					// or checking the tables, is caught by the empty catch, and that city is left
					// out.
					string path=m_DBCommon.GetCityMdbConStr(row["CODE"].ToString());

					System.Data.OleDb.OleDbConnection conn;
					conn=new OleDbConnection(path);
					conn.Open();
					if(ActiveMap.Map.MapObject.CMapFunc.CheckTableExist(conn,"合併Info")
						&&ActiveMap.Map.MapObject.CMapFunc.CheckTableExist(conn,"M_ROSEN_OLD"))
					{
						// The value is the code, the display text is "【code】name", and the name is
						// stored separately.
						rlist.Add(new ListItem(row["CODE"].ToString() ,
							"【" + row["CODE"].ToString() + "】" + row["市区町村名"].ToString() ,row["市区町村名"].ToString()));
					}
					conn.Close();
					conn.Dispose();
				}
				catch
				{

				}
			}
			return rlist;

		}
		#endregion
	
		#region 制度のリストボックスセット 2010/01/30
		/// <summary>
		/// 制度のリストボックスセット
		/// 
		/// </summary>
		/// <param name="listbox">対象外の市区町村リストボックス</param>
		/// <param name="listbox2">追加した市区町村リストボックス</param>
		/// <param name="aria">選択したエリアAria</param>
		/// <returns></returns>
		public bool SetCityListBox(ListBox listbox,ListBox listbox2,string aria)
		{
			DataTable dt;																			//データテーブル

			string sql = "SELECT CODE,市区町村名 FROM " + DBCommon.MapViewTBL + " WHERE 都道府県コード = '"+EscapeSql(aria.Trim())+"'";
		
			dt = m_DBCommon.GetDataTable(sql,m_DBCommon.GetRsnKConStr());//2008,11/12

			// Both lists are cleared before they are refilled, so switching the prefecture drops
			// every earlier addition.
			m_AffterCityList.Clear();
			m_AddCityList.Clear();
		
			foreach(DataRow row in dt.Rows)
			{
				m_AffterCityList.Add(new ListItem(row["CODE"].ToString() ,"【" + row["CODE"].ToString() + "】" + row["市区町村名"].ToString() ,
					row["市区町村名"].ToString()));
			}

			//リストボックス表示名のセット
			ResetListBox(listbox,m_AffterCityList);

			//リストボックス表示名のセット
			ResetListBox(listbox2,m_AddCityList);


			return true;
		}
		#endregion

		#region ResetListBox
		/// <summary>
		/// リストボックスを以下のルールでリセットします
		/// ①表示名はDisplayMember
		/// ②ValueMemberはValueMember
		/// ③並べ替えはコードで昇順
		/// ④選択されている項目があるならいったんクリアする
		/// </summary>
		/// <param name="listbox"></param>
		/// <param name="list"></param>
		private void ResetListBox(ListBox listbox,ArrayList list)
		{
			

			// An empty list only unbinds the box; the DisplayMember and ValueMember set earlier
			// stay as they were.
			if(list.Count==0)
			{
				listbox.DataSource = null;
				return;
			}
			// Sorting happens in place on the backing list, and the box gets a shallow clone, so
			// later changes to the list do not show until the next reset.
			list.Sort(this);
			// Clearing DataSource first forces the box to rebind even when the same kind of list
			// is assigned again.
			listbox.DataSource = null;
			listbox.DataSource =  list.Clone();
			listbox.DisplayMember = "DisplayMember";
			listbox.ValueMember = "ValueMember";

			//選択している項目があるならクリアしておく
			if(0 < listbox.SelectedIndices.Count)
			{
				listbox.ClearSelected();
			}

		}
		#endregion

		#region EscapeSql
		private static string EscapeSql(string value)
		{
			// Null passes through unchanged; otherwise each quote is doubled so the value can sit
			// inside a quoted SQL literal.
			if(value==null)
				return value;
			return value.Replace("'","''");
		}
		#endregion


		#region CityDell
		public void CityDell(ListBox list2,ListBox list1)//640
		{
			//アップリストの町丁目
			//市区町村リストボックスから削除する。
			int n;
			ListItem li;
			ArrayList array = new ArrayList();
		
			
			// Nothing is selected, so both boxes are left untouched.
			if(list2.SelectedItems.Count==0)
				return ;
			// The selection is copied first, because rebinding the boxes would change
			// SelectedItems.
			for (n=0;n<list2.SelectedItems.Count;n++) 
			{
				li = (ListItem)list2.SelectedItems[n];
				array.Add(li);
			}
			for (n=0;n<array.Count;n++) 
			{
				m_AffterCityList.Add((ListItem)array[n]);

			
				// The bound clone is shallow, so the selected items are the same objects held in
				// m_AddCityList.
				m_AddCityList.Remove((ListItem)array[n]);
				
			}
		
			ResetListBox(list1,m_AffterCityList);
			ResetListBox(list2,m_AddCityList);
			array.Clear();
		
		}

		/// <summary>
		/// 追加リストに含まれているかどうか
		/// </summary>
		/// <param name="list"></param>
		/// <param name="code"></param>
		/// <returns></returns>
		private bool CheckCityList(ArrayList list,string code)
		{
			for(int i=0;i<list.Count;i++)
			{
				if(code==((ListItem)list[i]).ValueMember)
				{
					return true;
				}
			}
			return false;

		}
		#endregion

		#region CityAdd 2010/01/30
		/// <summary>
		/// There is no empty-selection check here; with nothing selected, both boxes are still
		/// re-sorted and rebound.
		/// </summary>
		public void CityAdd(ListBox listbox,ListBox listbox1)//640
		{
			//下のリストの町丁目
			//町丁目追加リストボックスから削除する。

			int n;
			ListItem li;
			ArrayList array = new ArrayList();
			for (n=0;n<listbox.SelectedItems.Count;n++)
			{			
				
				li = (ListItem)listbox.SelectedItems[n];
				array.Add(li);
			}
			for (n=0;n<array.Count ;n++) 
			{
				m_AffterCityList.Remove((ListItem)array[n]);

				m_AddCityList.Add((ListItem)array[n]);	
			}

			ResetListBox(listbox,m_AffterCityList);
			ResetListBox(listbox1,m_AddCityList);
			array.Clear();
		}
		#endregion
		#region AreaComboBox追加 2010/01/30 制度対象
		/// <summary>
		/// AreaComboBox追加
		/// </summary>
		public bool SetAreaComboBox(ComboBox cbo)
		{
			DataTable dt;																			//データテーブル

			// Each distinct code and name pair becomes one combo entry, bound straight to the
			// DataTable.
			string sql = "SELECT DISTINCT 都道府県コード,都道府県名 FROM " + DBCommon.MapViewTBL;
		
			dt = m_DBCommon.GetDataTable(sql,m_DBCommon.GetRsnKConStr());//2008,11/12

			cbo.DataSource = null;
			cbo.DataSource = dt;
			cbo.DisplayMember = "都道府県名";
			cbo.ValueMember = "都道府県コード";

			return true;
		}
		#endregion
		#region CheckNewCityCode
		/// <summary>
		/// Returns 1 if the database will not open or the code exists in S_都道府県市区町村Org. It returns
		/// 2 if the code is in the map-view table but has not been added, and 0 otherwise,
		/// including on a query error.
		/// </summary>
		public int CheckNewCityCode(string newcitycode)
		{
			int nRet = 0;//戻し値
			int intSuu = 0;//件数

			string strConnection;
			OleDbConnection objConnection;
			OleDbCommand objCommand;//SQl文格納

			//登録対象のDBを検索。
			strConnection = m_DBCommon.GetRsnKConStr();
			objConnection= new OleDbConnection(strConnection);

			try 
			{
				objConnection.Open();
			}
			catch
			{
				objConnection.Dispose();
				return 1;//DB開けない。
			}

			objCommand = objConnection.CreateCommand();
			try
			{
				///まず住所CDの存在を確認
				objCommand.CommandText ="SELECT COUNT(*) FROM S_都道府県市区町村Org WHERE CODE = ?";
				// This parameter stays on the command and also fills the ? in the second query; a
				// null code is sent as an empty string.
				objCommand.Parameters.AddWithValue("CODE", (object)newcitycode ?? string.Empty);
				intSuu = (int) objCommand.ExecuteScalar();
			
				if(0<intSuu)
				{
					nRet=1;//住所CDある。
				}
				else
				{
					//登録番号検索
					objCommand.CommandText = "SELECT COUNT(*) FROM " + DBCommon.MapViewTBL + " WHERE CODE = ?";				
					intSuu = (int) objCommand.ExecuteScalar();
				
					if(0 < intSuu)
					{
						if(CheckCityList(m_AddCityList,newcitycode))
						{
							nRet =0;//OK
						}
						else
						{
							// A code that is in neither table keeps nRet at 0, the same result as
							// a code that was added.
							nRet = 2;//追加していない
						}
					}

					
				}
			}
			catch
			{
				objCommand.Dispose();
				objConnection.Close();
				objConnection.Dispose();
				return 0;
			}

			objCommand.Dispose();
			objConnection.Close();
			objConnection.Dispose();
			return nRet;
		}
		#endregion
    }
}
