using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using Rsn.UIForm;

namespace Rsn
{
#if !RSNVIEW
    ////////////////////////////////////////////////////////////////////////////////
    /// <summary>表示用自治体アイテム</summary>
    ////////////////////////////////////////////////////////////////////////////////
    public class CDispMapSelectItem
    {
        public const string DISPMEMBER = "DisplayMember";
        public const string VALUEMEMBER = "ValueMember";
        public const string SUBDISPMEMBER = "SubDisplayMember";

        public CDispMapSelectItem(string valueMem, string dispMem, string subdispMem)
        {
            this.m_DisplayMember = dispMem;
            this.m_ValueMember = valueMem;
            this.m_SubDisplayMember = subdispMem;
        }

        public CDispMapSelectItem(string valueMem, string dispMem, string subdispMem, string subvaluneMem)
        {
            this.m_DisplayMember = dispMem;
            this.m_ValueMember = valueMem;
            this.m_SubDisplayMember = subdispMem;
            this.m_SubValueMember = subvaluneMem;
        }

        public string m_DisplayMember;
        public string m_SubDisplayMember;
        public string m_ValueMember;

        public string m_SubValueMember;

        public string DisplayMember
        {
            get { return m_DisplayMember; }
     
           }

        public string ValueMember
        {
            get { return m_ValueMember; }
          }
        public string SubDisplayMember
        {
            get { return m_SubDisplayMember; }
        }

        public string SubValueMember
        {
            get { return m_SubValueMember; }
        }
    }
#endif

    ////////////////////////////////////////////////////////////////////////////////
    /// <summary>表示対象地域を設定するクラス</summary>
    ////////////////////////////////////////////////////////////////////////////////
    public class CDispMapSelect
    {
        /// <summary>
        /// Maximum number of distinct prefectures, by the first two digits of the city code, that
        /// may appear among displayed municipalities.
        /// </summary>
        private const int SETCITYMAX = 4;
        private const string MSSAGE = "表示対象にできる都道府県は４県までです。\n【表示対象の市区町村】を減らしてください。";

        CRsnCommon  m_RsnCommon;
        /// <summary>表示対象自治体リスト</summary>
        System.Collections.ArrayList m_DispOnCityList;
        /// <summary>表示対象外自治体リスト</summary>
        System.Collections.ArrayList m_DispOffCityList;

        System.Collections.ArrayList m_DataList;
        /// <summary>
        /// Snapshot of the displayed list taken at construction; ChangeCheck compares against it to
        /// detect edits.
        /// </summary>
        System.Collections.ArrayList m_FastKeepList;        
        
        /// <summary>
        /// Edit municipality as read at construction, or empty when the table had no row flagged as
        /// edited.
        /// </summary>
        string m_FastMastrCity;        //シミュレーション対象自治体
        /// <summary>
        /// Prefecture code currently loaded into the not-displayed list box, reused to rebuild it
        /// after changes.
        /// </summary>
        string m_OffCityNo;
        string m_MastrCity;
        /// <summary>イベントカット</summary>
        /// <remarks>プログラム側から、コンボボクスへの代入について、selectのイベントがおきないように。</remarks>
        private bool m_EvnetCut;
        /// <summary>
        /// Map view table in use at construction; differing from m_MapViewTblName means the dataset
        /// was switched.
        /// </summary>
        string     m_FastMapViewTblName;
        string     m_MapViewTblName;
        string     m_AttMdbPath;
        
        public CDispMapSelect(CRsnCommon common)
        {
            try
            {
                m_RsnCommon = common;
                m_FastMapViewTblName = CRsnCommon.MapViewTblName;
                m_MapViewTblName     = m_FastMapViewTblName;
                m_AttMdbPath         = CRsnCommon.AttMdbFullPath;

                m_DispOnCityList = new ArrayList();
                m_DispOffCityList = new ArrayList();
                m_DataList = new ArrayList();
                // When no row is flagged as edited, ReadDBOnOffList still fills m_MastrCity with
                // the first code, but the snapshot is kept empty so ChangeCheck reports that as a
                // change and a save writes it.
                if (ReadDBOnOffList(m_MapViewTblName))
                {
                    m_FastMastrCity = m_MastrCity;
                }
                else
                {
                    m_FastMastrCity = "";
                }

                m_FastKeepList = new ArrayList();
                // Clone is shallow: the snapshot holds the same item objects, which is fine
                // because items are never mutated, only added or removed.
                m_FastKeepList = (System.Collections.ArrayList)m_DispOnCityList.Clone(); 
            }
            catch (Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }
        }

        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>表示するMapViewを切り替える</summary>
        /// <param name="item">MapViewのアイテム</param>
        ////////////////////////////////////////////////////////////////////////////////
        public void ChangeMapView(CDispMapSelectItem item)
        {
            m_DispOnCityList.Clear();
           m_DispOffCityList.Clear();

            // Every selection item from SetDefData carries the map view table name as its value.
            m_MapViewTblName = item.ValueMember  ;
            
            // The attribute database path is the dataset root plus "AttMdb" and whatever follows
            // "MAP_VIEW" in the table name, for example "MAP_VIEW12" gives root\AttMdb12.
            this.m_AttMdbPath     = item.SubDisplayMember + Path.DirectorySeparatorChar + "AttMdb" + this.m_MapViewTblName.Replace("MAP_VIEW", "");
            ReadDBOnOffList(this.m_MapViewTblName);
        }

        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>MapViewから編集地区、表示地区、表示対象外地区を読み込む</summary>
        /// <param name="mapview">MapViewのテーブル名</param>
        /// <returns>編集地区が設定されていたか</returns>
        ////////////////////////////////////////////////////////////////////////////////
        private bool ReadDBOnOffList(string mapview)
        {
            bool ret = true;
            this.m_DispOnCityList.Clear();
            this.m_DispOffCityList.Clear();
            this.m_MastrCity = "";
            string strSQL;
            // Table name is concatenated, so it must be a known map view name, never user text;
            // rows come out ordered by code.
            strSQL = "SELECT * FROM " + mapview + " ORDER BY CODE";
            DataTable  ctrlTable = CRsnCommon.GetDataTable(strSQL, CRsnCommon.GetRsnConStr());
            foreach (DataRow dr in ctrlTable.Rows)
            {
                // A row flagged as edited is excluded from both lists, so the edit municipality
                // never shows as displayed or not displayed; if several rows are flagged, the last
                // by code wins.
                if (true == (bool)dr["編集地区"])
                {
                    this.m_MastrCity = dr["CODE"].ToString();
                }
                else
                {
                    if (true == (bool)dr["表示地区"])
                    {
                        this.m_DispOnCityList.Add(new CDispMapSelectItem(
                            (string)dr["CODE"],
                            (string)dr["都道府県名"] + (string)dr["市区町村名"],
                            (string)dr["市区町村名"]));
                    }
                    else
                    {
                        this.m_DispOffCityList.Add(new CDispMapSelectItem(
                            (string)dr["CODE"],
                            (string)dr["都道府県名"] + (string)dr["市区町村名"],
                           (string)dr["市区町村名"]));
                    }
                }
            }
            // Falls back to the first row's code; an empty table throws here.
            if (this.m_MastrCity.Length == 0)
            {
                this.m_MastrCity = ctrlTable.Rows[0]["CODE"].ToString();
                ret = false;
            }
            ctrlTable.Dispose();

            return ret;
        }
        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>デフォルトのコンボボックスを設定する。</summary>
        /// <param name="cbo1">マップビュー</param>
        ////////////////////////////////////////////////////////////////////////////////
        public int SetDefData(ComboBox cbo1)
        {
            string rootpath;
            string valueMember;
            string dispMember;
            
            int ret =0;
            int count = 0;
            m_DataList.Clear();

            System.Data.DataTable table = CRsnCommon.GetDataGroupTitleList();
            foreach (DataRow dr in table.Rows)
            {
                dispMember = dr["Title"].ToString();
                // Each dataset's map view table is "MAP_VIEW" followed by its Identity, matching
                // the naming parsed in ChangeMapView.
                valueMember = "MAP_VIEW" + dr["Identity"].ToString();
                rootpath    = dr["RootPath"].ToString();
                this.m_DataList.Add(new CDispMapSelectItem(valueMember, dispMember, rootpath));
                // Returns the index of the dataset currently in use, or 0 if none matches.
                if (CRsnCommon.MapViewTblName == valueMember)
                {
                    ret = count;
                }
                count++;
            }
            table.Dispose();

            cbo1.ValueMember = CDispMapSelectItem.VALUEMEMBER;
            cbo1.DisplayMember = CDispMapSelectItem.DISPMEMBER;
            cbo1.DataSource = this.m_DataList;
            // Setting SelectedValue can raise selection events on the combo box before this method
            // returns.
            cbo1.SelectedValue = CRsnCommon.MapViewTblName;

            return ret;
        }

        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///  1.地区
        ///  2.表示
        ///  4.MapView
        /// </summary>
        /// <returns>変更内容</returns>
        ////////////////////////////////////////////////////////////////////////////////
        public int ChangeCheck()
        {
            int loop;

            int ret = 0;
            // A dataset switch returns 4 alone; edit and display changes are not evaluated on top
            // of it.
            if (this.m_MapViewTblName != this.m_FastMapViewTblName) return 4;
            // Result is a bit sum: 1 for edit municipality changed, 2 for displayed set changed,
            // so 3 means both.
            if (this.m_FastMastrCity != this.m_MastrCity) ret = 1;
            if (this.m_FastKeepList.Count != this.m_DispOnCityList.Count)
            {
                ret += 2;
            }
            else
            {
                if (m_FastKeepList.Count == 0 && m_DispOnCityList.Count == 0) return ret;
                // With equal counts, checking that every snapshot code is still present is enough,
                // assuming no duplicates in either list.
                for (loop = 0; loop < this.m_FastKeepList.Count; loop++)
                {
                    CDispMapSelectItem chk = (CDispMapSelectItem)this.m_FastKeepList[loop];
                    if (!(this.CheckDispCityList(chk.ValueMember)))
                    {
                        ret += 2;
                        return ret;
                    }
                }
            }
            return ret;
        }

        #region SaveDB
        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///アクセスDBに編集地区、表示地区の情報を書き込みを行い、
        /// 編集地区、表示地区が変更された場合は、
        /// キャッシュ作成画面を表示する。
        /// </summary>
        /// <param name="rsncommon"></param>
        /// <param name="owner"></param>
        ////////////////////////////////////////////////////////////////////////////////
        public void SaveDB(CRsnCommon rsncommon, Form owner)
        {
            System.Collections.ArrayList datalist;
            string constr = CRsnCommon.GetRsnConStr();

            // Dataset switch must update the global table name before the updates below, which
            // target CRsnCommon.MapViewTblName.
            if (this.m_MapViewTblName != this.m_FastMapViewTblName)
            {
                //          MapViewTblの変更 
                CRsnCommon.MapViewTblName = this.m_MapViewTblName;
                CRsnCommon.AttMdbFullPath = this.m_AttMdbPath;

                string identity = CRsnCommon.GetMapIdentity(CRsnCommon.MapViewTblIdentity);
                // The cache is rebuilt only when the map identity actually differs, since two
                // datasets can share the same map.
                if (CRsnCommon.MapIdentity != identity)
                {
                    CRsnCommon.MapIdentity = identity;

                    frmMakeCache cache = new frmMakeCache();
                    cache.Owner = owner;
                    cache.Start();
                    cache.Close();
                    cache.Dispose();
                    // Reconnecting after the rebuild makes attributes of the newly selected map
                    // visible.
                    rsncommon.ReConnect(); // 変更後のMAPに与えた属性を見せないといけない
                }
            }

            OleDbConnection con = new OleDbConnection(constr);

            try
            {
                //DB接続
                con.Open();
            }
            catch
            {
                con.Dispose();
                throw;
            }

            OleDbCommand ThisCommand = con.CreateCommand();

            try
            {
                // Clears all flags first so the following updates set exactly one edit row and the
                // chosen display rows; these run without a transaction, so a failure partway
                // leaves flags partly cleared.
                ThisCommand.CommandText = "UPDATE " + CRsnCommon.MapViewTblName + " SET 編集地区 = false,表示地区 = false WHERE 編集地区 = true OR 表示地区 = true "; 
                ThisCommand.ExecuteNonQuery();//SQLの実行

                ThisCommand.CommandText = "UPDATE " + CRsnCommon.MapViewTblName + " SET 編集地区 = true WHERE CODE = ?"; 
                ThisCommand.Parameters.AddWithValue("@CODE", m_MastrCity.Trim());
                ThisCommand.ExecuteNonQuery();//SQLの実行
                datalist = GetDispOnList();
                for (int idx = 0; idx < datalist.Count; idx++)
                {
                    // Clearing parameters each pass prevents the previous CODE value from stacking
                    // as a second positional parameter.
                    ThisCommand.Parameters.Clear();
                    ThisCommand.CommandText = "UPDATE " + CRsnCommon.MapViewTblName + " SET 表示地区 = true WHERE CODE = ?"; 
                    ThisCommand.Parameters.AddWithValue("@CODE", datalist[idx].ToString());
                    ThisCommand.ExecuteNonQuery();//SQLの実行
                }
            }
            finally
            {
                ThisCommand.Dispose();
                con.Close();
                con.Dispose();
            }
        }

        /// <summary>
        /// Same write as the overload above but switches the dataset without rebuilding the cache
        /// or reconnecting.
        /// </summary>
        public void SaveDB()
        {
            System.Collections.ArrayList datalist;
            string constr = CRsnCommon.GetRsnConStr();

            if (this.m_MapViewTblName != this.m_FastMapViewTblName)
            {
                // Cache化せずMapView切替
                //          MapViewTblの変更 
                CRsnCommon.MapViewTblName = this.m_MapViewTblName;
                CRsnCommon.AttMdbFullPath = this.m_AttMdbPath;
            }

            OleDbConnection con = new OleDbConnection(constr);

            try
            {
                //DB接続
                con.Open();
            }
            catch
            {
                con.Dispose();
                throw;
            }

            OleDbCommand ThisCommand = con.CreateCommand();

            try
            {
                ThisCommand.CommandText = "UPDATE " + CRsnCommon.MapViewTblName + " SET 編集地区 = false,表示地区 = false WHERE 編集地区 = true OR 表示地区 = true "; 
                ThisCommand.ExecuteNonQuery();//SQLの実行

                ThisCommand.CommandText = "UPDATE " + CRsnCommon.MapViewTblName + " SET 編集地区 = true WHERE CODE = ?"; 
                ThisCommand.Parameters.AddWithValue("@CODE", m_MastrCity.Trim());
                ThisCommand.ExecuteNonQuery();//SQLの実行
                datalist = GetDispOnList();
                for (int idx = 0; idx < datalist.Count; idx++)
                {
                    ThisCommand.Parameters.Clear();
                    ThisCommand.CommandText = "UPDATE " + CRsnCommon.MapViewTblName + " SET 表示地区 = true WHERE CODE = ?"; 
                    ThisCommand.Parameters.AddWithValue("@CODE", datalist[idx].ToString());
                    ThisCommand.ExecuteNonQuery();//SQLの実行
                }
            }
            finally
            {
                ThisCommand.Dispose();
                con.Close();
                con.Dispose();
            }
        }
        #endregion

        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>表示対象自治体コードリストを取得する</summary>
        /// <returns>表示対象市区町村リスト</returns>
        ////////////////////////////////////////////////////////////////////////////////
        public ArrayList GetDispOnList()
        {
            ArrayList ret = new ArrayList();
            for (int loop = 0; loop < this.m_DispOnCityList.Count; loop++)
            {
                CDispMapSelectItem chk = (CDispMapSelectItem)this.m_DispOnCityList[loop];
                ret.Add(chk.ValueMember);
            }
            return ret;
        }

        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>シミュレーション対象自治体コードを取得する</summary>
        /// <returns>シミュレーション対象自治体コード</returns>
        ////////////////////////////////////////////////////////////////////////////////
        public string GetEditCityCode()
        {
            return this.m_MastrCity;
        }

        #region シミュレーション対象地域設定
        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// カレントの表示自治体を使い都道府県を設定する。
        /// 
        /// </summary>
        /// <param name="cbo1"></param>
        ////////////////////////////////////////////////////////////////////////////////
        public void SetDefEiraCity(ComboBox cbo1,int Identity)
        {
            if (0 < this.m_MastrCity.Length)
            {
                try
                {
                    // Prefecture code is looked up per dataset and formatted to two digits; if
                    // parsing or lookup fails, the first two digits of the city code are used
                    // instead.
                    cbo1.SelectedValue = CRsnCommon.GetPrefCode2(int.Parse(this.m_MastrCity), Identity).ToString("00");
                }
                catch
                {
                    cbo1.SelectedValue = this.m_MastrCity.Substring(0, 2);
                }
            }
        }

        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// カレントの表示自治体を使い都道府県を設定する。
        /// 
        /// </summary>
        /// <param name="cbo1"></param>
        ////////////////////////////////////////////////////////////////////////////////
        public void SetDefCity(ComboBox cbo1)
        {
            if (0 < this.m_MastrCity.Length)
            {
                cbo1.SelectedValue = this.m_MastrCity;
            }
        }
        #endregion

        #region シミュレーション対象地域設定
        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>シミュレーション対象市区町村設定メソッド</summary>
        ////////////////////////////////////////////////////////////////////////////////
        public bool SetGyoumuCityCodeEx(String CityCode, ListBox onlist)
        {
            // Ignores selection events raised while SetCity repopulates the combo box, so those do
            // not overwrite the edit municipality.
            if (this.m_EvnetCut)
                return true;

            // Choosing an edit municipality in a new prefecture counts toward the same
            // four-prefecture limit as displayed ones.
            if (CheckLimitCityCode(CityCode, onlist) == false)
            {
                MessageBox.Show(MSSAGE, "シミュレーションプログラム", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return false;
            }
            this.m_MastrCity = CityCode;

            return true;
        }
        
        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>シミュレーション対象市区町村設定メソッド</summary>
        ////////////////////////////////////////////////////////////////////////////////
        public void SetGyoumuCityCode(String CityCode)
        {
            if (this.m_EvnetCut)
                return;

            this.m_MastrCity = CityCode;
        }

        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>表示対象表示非表示リストの調整</summary>
        /// <param name="onlist">表示対象リスト</param>
        /// <param name="offlst">表示対象外リスト</param>
        ////////////////////////////////////////////////////////////////////////////////
        public void CheckUsedGyoumuCode(ListBox onlist, ListBox offlst)
        {
            // The new edit municipality must leave the displayed list, and the not-displayed list
            // is rebuilt to drop it too.
            DellDispCityList(onlist, this.m_MastrCity);
            SetDispNotCityList(offlst, this.m_OffCityNo);
        }

        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// m_DispOnCityListをcitycodeで検索する。
        /// </summary>
        /// <param name="citycode">市区町村のテータ</param>
        /// <returns></returns>
        ////////////////////////////////////////////////////////////////////////////////
        private bool CheckDispCityList(String citycode)
        {
            for (int loop = 0; loop < this.m_DispOnCityList.Count; loop++)
            {
                CDispMapSelectItem chk1 = (CDispMapSelectItem)this.m_DispOnCityList[loop];
                if (chk1.ValueMember == citycode)
                {
                    return true;
                }
            }
            return false;
        }

        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// m_DispOnCityListをcitycodeで検索し、
        /// 削除リストをlistboxに設定する。 
        /// </summary>
        /// <param name="onlist"></param>
        /// <param name="citycode">市区町村のテータ</param>
        /// <returns></returns>
        ////////////////////////////////////////////////////////////////////////////////
        public bool DellDispCityList(ListBox onlist, String citycode)
        {
            for (int loop = 0; loop < this.m_DispOnCityList.Count; loop++)
            {
                CDispMapSelectItem chk1 = (CDispMapSelectItem)this.m_DispOnCityList[loop];
                if (chk1.ValueMember == citycode)
                {
                    this.m_DispOnCityList.RemoveAt(loop);
                    SetDispOkCityList(onlist);
                    return true;
                }
            }
            return false;
        }
        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>エリアを選択する</summary>
        /// <param name="cbo">対象とするコンボボックス</param>
        /// <param name="pos">選択位置</param>
        ////////////////////////////////////////////////////////////////////////////////
        public void SetEriaCity(ComboBox cbo,int pos)
        {
            DataTable  table;
            ArrayList citylist = new ArrayList();
            table = CRsnCommon.GetEriaList(this.m_MapViewTblName);

            foreach (DataRow dr in table.Rows)
            {
                citylist.Add(new CDispMapSelectItem((string)dr["都道府県コード"], (string)dr["都道府県名"], (string)dr["都道府県名"]));
            }

            // DataSource is reset first so changing DisplayMember and ValueMember does not act on
            // the old list.
            cbo.DataSource = null;
            cbo.DisplayMember = CDispMapSelectItem.DISPMEMBER;
            cbo.ValueMember = CDispMapSelectItem.VALUEMEMBER;
            cbo.DataSource = citylist;
            cbo.SelectedIndex = pos;
        }

        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>エリアを選択する</summary>
        /// <param name="cbo">対象とするコンボボックス</param>
        /// <param name="eriacode">都道府県コード</param>
        /// <param name="pos">選択位置</param>
        ////////////////////////////////////////////////////////////////////////////////
        public void SetCity(ComboBox cbo, string eriacode, int pos)
        {
            System.Data.DataTable table;
            System.Collections.ArrayList citylist = new System.Collections.ArrayList();
            // Suppresses SetGyoumuCityCode and SetGyoumuCityCodeEx while the data source and index
            // change; if anything throws before the reset below, the flag stays set.
            m_EvnetCut = true;
            table = CRsnCommon.GetCityList(eriacode, this.m_MapViewTblName);
            cbo.DataSource = null;
            foreach (System.Data.DataRow dr in table.Rows)
            {
                citylist.Add(new CDispMapSelectItem((string)dr["CODE"], (string)dr["市区町村名"], (string)dr["市区町村名"]));
            }
            cbo.DataSource = citylist;
            cbo.DisplayMember = CDispMapSelectItem.DISPMEMBER;
            cbo.ValueMember = CDispMapSelectItem.VALUEMEMBER;
            cbo.SelectedIndex = pos;
            m_EvnetCut = false;
        }

        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>表示対象外自治体リストを設定する</summary>
        /// <param name="lstbox">リストボックス</param>
        /// <param name="eriacode">都道府県コード</param>
        ////////////////////////////////////////////////////////////////////////////////
        public void SetDispNotCityList(ListBox lstbox, string eriacode)
        {
            DataTable table = CRsnCommon.GetCityList(eriacode, this.m_MapViewTblName);
            this.m_OffCityNo = eriacode;
            this.m_DispOffCityList.Clear();
            string ValueMember;
            foreach (DataRow dr in table.Rows)
            {
                ValueMember = (string)dr["CODE"];
                // Municipalities already displayed or chosen for editing are left out, keeping the
                // three sets disjoint.
                if (!this.CheckDispCityList(ValueMember) && this.m_MastrCity != ValueMember )
                {
                    m_DispOffCityList.Add(new CDispMapSelectItem((string)dr["CODE"], (string)dr["都道府県名"] + (string)dr["市区町村名"], (string)dr["市区町村名"]));
                }
            }
            SetDispOffCityList(lstbox);
        }
        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>表示対象外自治体エリアをリストボックスにセットする</summary>
        /// <param name="lstbox">リストボックス</param>
        ////////////////////////////////////////////////////////////////////////////////
        public void SetDispOffCityList(ListBox lstbox)
        {
            lstbox.DataSource = null;
            if (0 < this.m_DispOffCityList.Count)
            {
                // Binds a copy so later edits to m_DispOffCityList do not change the bound list
                // under the control.
                lstbox.DataSource = this.m_DispOffCityList.Clone();
                lstbox.DisplayMember = CDispMapSelectItem.SUBDISPMEMBER;
                lstbox.ValueMember = CDispMapSelectItem.VALUEMEMBER;
            }
            lstbox.ClearSelected();
        }

        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>表示対象中自治体エリアをリストボックスにセットする</summary>
        /// <param name="lstbox">リストボックス</param>
        ////////////////////////////////////////////////////////////////////////////////
        public void SetDispOkCityList(ListBox lstbox)
        {
            lstbox.DataSource = null;

            if (0 < this.m_DispOnCityList.Count)
            {
                CSortComparer comp = new CSortComparer();
                // Sorting a copy keeps m_DispOnCityList in insertion order while the list box
                // shows code order.
                ArrayList temp_DispOnCityList = (System.Collections.ArrayList)this.m_DispOnCityList.Clone();
                temp_DispOnCityList.Sort(comp);
                lstbox.DataSource = temp_DispOnCityList;
                lstbox.DisplayMember = CDispMapSelectItem.DISPMEMBER;
                lstbox.ValueMember = CDispMapSelectItem.VALUEMEMBER;
            }

            lstbox.ClearSelected();
        }

        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>選択された表示対象自治体を表示対象から外す</summary>
        /// <param name="onlist">表示対象リスト</param>
        /// <param name="offlst">表示対象外リスト</param>
        ////////////////////////////////////////////////////////////////////////////////
        public void DispOKSelectClear(ListBox onlist, ListBox offlst)
        {
            bool ret = false;
            for (int loop = 0; loop < onlist.SelectedItems.Count; loop++)
            {
                CDispMapSelectItem item = (CDispMapSelectItem)onlist.SelectedItems[loop];
                // The not-displayed list is rebuilt only when a removed item belongs to the
                // prefecture currently shown there.
                if (this.m_OffCityNo == item.ValueMember.Substring(0, 2))
                {
                    ret = true;
                }
                // Removing from the list while iterating SelectedItems is fine here because onlist
                // is bound to a separate sorted copy.
                this.m_DispOnCityList.Remove(item);
            }
            SetDispOkCityList(onlist);
            if (ret)
            {
                SetDispNotCityList(offlst, this.m_OffCityNo);
            }
        }

       ////////////////////////////////////////////////////////////////////////////////
        /// <summary>選択された表示対象外自治体を表示対象に加える</summary>
        /// <param name="offlst">表示対象外リスト</param>
        /// <param name="onlist">表示対象リスト</param>
        ////////////////////////////////////////////////////////////////////////////////
         public void DispOKSelectAdd(ListBox offlst, ListBox onlist)
        {
            // Only the first selected item's prefecture is tested, so a multi-select spanning
            // prefectures can exceed the limit.
            if (CheckLimitCityCode(offlst, onlist, CDispMapSelect.SETCITYMAX) == false)
            {
                MessageBox.Show(MSSAGE, "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            for (int loop = 0; loop < offlst.SelectedItems.Count; loop++)
            {
                CDispMapSelectItem item = (CDispMapSelectItem)offlst.SelectedItems[loop];
                this.m_DispOnCityList.Add(item);
                this.m_DispOffCityList.Remove(item);
            }
            SetDispOffCityList(offlst);
            SetDispOkCityList(onlist);
        }
        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>表示対象の都道府県数が上限を超えないかチェックする</summary>
        /// <param name="code">市区町村コード</param>
        /// <param name="onlist">表示対象リスト</param>
        /// <returns>上限内か</returns>
        ////////////////////////////////////////////////////////////////////////////////
        private bool CheckLimitCityCode(string code, ListBox onlist)
        {
            ArrayList preflist = GetAriaCodeList(onlist, false);
            // An existing prefecture never increases the count, so it is always allowed; otherwise
            // a fifth one is refused.
            if (CheckAriaCode(preflist, code.Substring(0, 2))) return true; //  ２桁のチェック
            if (CDispMapSelect.SETCITYMAX <= preflist.Count) return false;

            return true; 
        }

        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>表示対象の都道府県数が上限を超えないかチェックする</summary>
        /// <param name="offlst">表示対象外リスト</param>
        /// <param name="onlist">表示対象リスト</param>
        /// <param name="limit">都道府県数の上限</param>
        /// <returns>上限内か</returns>
        ////////////////////////////////////////////////////////////////////////////////
        private bool CheckLimitCityCode(ListBox offlst, ListBox onlist, int limit)
        {
            ArrayList wordList1 = GetAriaCodeList(offlst, false);
            ArrayList wordList2 = GetAriaCodeList(onlist, true);
            if (0 < wordList1.Count)
            {
                if (CheckAriaCode(wordList2, wordList1[0].ToString())) return true;  // ２桁のチェック
                if (limit <= wordList2.Count) return false;
            }
            return true;
        }

         ////////////////////////////////////////////////////////////////////////////////
        /// <summary>地域コードリストを取得する</summary>
        /// <param name="listbox"></param>
        /// <param name="flg">リストボックスに表示する市区町村と同地域のチェックを行うか否か</param>
        /// <returns>地域コードリスト</returns>
        ////////////////////////////////////////////////////////////////////////////////
        private ArrayList GetAriaCodeList(ListBox listbox, bool flg)
        {
            ArrayList ret = new ArrayList();
            CDispMapSelectItem item;
            string code;
            for (int loop = 0; loop < listbox.Items.Count; loop++)
            {
                item = (CDispMapSelectItem)listbox.Items[loop];
                code = item.ValueMember.Substring(0, 2);
                if (!CheckAriaCode(ret, code))
                {
                    ret.Add(code);
                }
            }
            // The edit municipality's prefecture also counts toward the limit, but only when its
            // code has five digits.
            if (flg && 5 == this.m_MastrCity.Length)
            {
                code = this.m_MastrCity.Substring(0, 2);
                if (!CheckAriaCode(ret, code))
                {
                    ret.Add(code);
                }
            }
            return ret;
        }

        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>地域コードリストに指定した地域コードがあるかチェックする</summary>
        /// <param name="list">地域コードリスト</param>
        /// <param name="code">地域コード</param>
        /// <returns>指定した地域コードが見つかったか</returns>
        ////////////////////////////////////////////////////////////////////////////////
        private bool CheckAriaCode(ArrayList list, string code)
        {
            if (0 == list.Count) return false;
            for (int loop = 0; loop < list.Count; loop++)
            {
                if (0 == code.CompareTo(list[loop].ToString()))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>表示対象者確認画面で表示をするItemを整列</summary>
        ////////////////////////////////////////////////////////////////////////////////
       private class CSortComparer : IComparer
        {
            public CSortComparer()
            {
            }

            public int Compare(Object val1, Object val2)
            {
                CDispMapSelectItem dispItem1, dispItem2;
                int code1, code2;
                int ret = 0;
                dispItem1 = (CDispMapSelectItem)val1;
                dispItem2 = (CDispMapSelectItem)val2;
                code1 = int.Parse(dispItem1.ValueMember);
                code2 = int.Parse(dispItem2.ValueMember);
                // Subtraction is safe from overflow because city codes are at most five digits; a
                // non-numeric code throws.
                ret = code1 - code2;

                return ret;
            }
        }
       
    }
}
