/*
 * Fills a prefecture combo box and a city list box from database queries, and copies the selected
 * cities out of the list box. SetAreaComboBox binds distinct prefecture codes and names. A chosen
 * prefecture code is then passed to SetCityListBox, which loads that prefecture's cities as
 * ListItem objects. Each item keeps the city code as its value and the prefecture name as its
 * sub-value. GetSelectItemList returns fresh copies of the selected items, which the uninstall
 * code consumes.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;

namespace UnInstallAttr
{
	/// <summary>
	/// CSelectCity の概要の説明です。
	/// 都道府県コンボボックス及び市区町村リストの制御を行う
	/// </summary>
	public class CSelectCity
	{
		DBCommon m_DBCommon;
		public CSelectCity()
		{
			m_DBCommon=new DBCommon();
		}
		/// <summary>
		/// SQL文字列リテラル用エスケープ
		/// </summary>
		private static string Esc(string s)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal, as in
			// O'Hara becoming O''Hara; null is returned unchanged.
			return s==null?s:s.Replace("'","''");
		}
		/// <summary>
		/// 市区町村リスト選択アイテム取得
		/// </summary>
		/// <param name="listbox">市区町村リスト</param>
		/// <returns>選択リストアイテム</returns>
		public ArrayList GetSelectItemList(ListBox listbox)
		{
			// Builds new ListItem copies rather than returning the selected objects, so the result
			// does not change when the list box is cleared or refilled later.
			ArrayList Alist=new ArrayList();
			ListItem item;
			foreach (object obj in listbox.SelectedItems)
			{
				item=obj as ListItem;
				Alist.Add(new ListItem(item.ValueMember,item.DisplayMember,item.SubValueMember));
			}
			return Alist;
		}
		/// <summary>
		/// 市区町村リストアイテムセット
		/// </summary>
		/// <param name="listbox">対象のリストボックス</param>
		/// <param name="aria">地域コマンドボックスアイテム</param>
		/// <param name="flg">true:初期テーブルから取得</param>
		/// <returns>成功:true 失敗:false</returns>
		public bool SetCityListBox(ListBox listbox,string aria,bool flg)
		{
			DataTable DT;
			//テーブルか初期テーブルか
			//TRUE:初期テーブル
			if(flg)
			{
				// A true flag reads MAP_VIEW_RESTORE instead of the table named by
				// DBCommon.MapViewTBL; both queries filter by the trimmed prefecture code and sort
				// by CODE.
				DT=m_DBCommon.GetDataTable("SELECT CODE,市区町村名,都道府県名 FROM MAP_VIEW_RESTORE" + " WHERE 都道府県コード = '" + Esc(aria.Trim())+ "' ORDER BY CODE",m_DBCommon.GetRsnKConStr());
			}
			else
			{
				DT=m_DBCommon.GetDataTable("SELECT CODE,市区町村名,都道府県名 FROM "+DBCommon.MapViewTBL + " WHERE 都道府県コード = '" + Esc(aria.Trim())+"' ORDER BY CODE",m_DBCommon.GetRsnKConStr());
			}
			// The list is cleared before the null check, so a failed query leaves it empty rather
			// than showing the previous prefecture's cities.
			listbox.Items.Clear();
			if(DT!=null)
			{
				foreach (DataRow Row in DT.Rows)
				{
					listbox.Items.Add(new ListItem(Row["CODE"].ToString(),Row["市区町村名"].ToString(),Row["都道府県名"].ToString()));
				}
				DT.Dispose();
			}
			// These strings match the ListItem property names, so the box shows the city name and
			// uses the city code as its value. The method returns true on every path, even when
			// nothing loaded.
			listbox.DisplayMember = "DisplayMember" ;
			listbox.ValueMember = "ValueMember" ;
			return true;
		}
		/// <summary>
		/// 都道府県コンボボックスアイテムセット
		/// </summary>
		/// <returns>成功:true 失敗:false</returns>
		public bool SetAreaComboBox(System.Windows.Forms.ComboBox cbo)
		{
			DataTable DT=m_DBCommon.GetDataTable("SELECT DISTINCT 都道府県コード,都道府県名 FROM "+DBCommon.MapViewTBL,m_DBCommon.GetRsnKConStr());
			if(DT!=null && 0<DT.Rows.Count)
			{
				// Setting the data source to null first drops the old binding before the new table
				// is attached.
				cbo.DataSource=null;
				cbo.DataSource=DT;
				cbo.DisplayMember = "都道府県名";
				cbo.ValueMember = "都道府県コード";
			}
			else
			{
				// With no rows, the binding and items are both removed and false is returned,
				// leaving an empty combo box.
				cbo.DataSource=null;
				cbo.Items.Clear();
				return false;
			}
			return true;
		}
	}
}
