using System;
using System.Collections.Generic;
using  System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.IO;
using ActiveMap.Map.MapObject;


namespace AppCity
{
    /// <summary>
    /// One instance carries one merge at a time: Combin creates a fresh clone helper and status log
    /// on each call, but m_List, the public options, the region and the controls must already be
    /// set when it starts.
    /// </summary>
    public class CCityCombin
    {
        /// <summary>
        /// Layer numbers handed to the cache rebuild in AddCombin_MapCache, together with the
        /// background layer 10.
        /// </summary>
        private const int RsnLayerNo     = 14;						//道路ﾚｲﾔ
        private const int HjnLayerNo     = 15;						//補助ﾚｲﾔ

        private const int RijLayerNo     = 16;						//路線価レイヤ
        private const int TikaLayerNo    = 17;						//地価調査
        private const int KoujiLayerNo   = 18;						//工事
        private const int Kouji2001LayerNo = 19;						
        private const int Kouji2002LayerNo = 20;						
        private const int Kouji2003LayerNo = 21;						


        private const int SzkLayerNo     = 30;						//システム用管理ﾚｲﾔ
        private const int BairituLayerNo = 31;						//ベクタ変換図形

        /// <summary>
        /// Connection string prefix for the Jet OLE DB provider; an .mdb path is appended to it for
        /// each file opened here, while GetRsnKConStr is passed to OleDbConnection as it is and so
        /// is already a complete connection string.
        /// </summary>
        private const string MDB_PROVIDER = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Persist Security Info=False;" + "Data Source=";
        /// <summary>
        /// Table inside a city MDB that lists the municipalities it was merged from; GetOrgCityList
        /// and GetCombinCityList treat its presence as the sign that an MDB is itself a merge
        /// result.
        /// </summary>
        public const string UNIONCITYTABLENAME = "合併List";
        /// <summary>
        /// Table holding the one row that describes the new municipality with its combined extent,
        /// written by AddCombin_WriteToMdb.
        /// </summary>
        public const string UNIONCITY_TABLE = "合併Info";
        /// <summary>
        /// Whether this file exists in the startup folder decides whether Combin rebuilds the map
        /// cache, both after success and after a failure late in the merge.
        /// </summary>
        public const string ULAYER_VER_FILE = "UlayerVer.dat";							// バージョン用ファイル

        private DBCommon m_DBCommon;			                    //DBCommon
        private CCloneULayer m_ClonULeyer;	  						// Clon皿
        /// <summary>
        /// CombinItem entries to merge; element 0 is the base item whose MDB is copied as the
        /// starting point and whose code selects the figure and attribute paths.
        /// </summary>
        private ArrayList  m_List; 								    // 合併する
        /// <summary>
        /// Path of the temporary merge MDB returned by DamyMdbCopy; an empty string means the copy
        /// failed. AddCombin_Finsh later moves it over the new city's MDB.
        /// </summary>
        private string m_CombinPath; 							    // 合併するMDBのテンポラリ
        private string m_ULayerPath; 							    // 図形ファイルパス

        private string    m_MapTempPath;                            //マップテンポラリ
        /// <summary>
        /// Hashtable keyed by the CODE string with CMapViewItem values, rebuilt by
        /// GetOrgCombinCityList; once a code is present it is not replaced.
        /// </summary>
        private IDictionary m_CombinCityList;					    //合併されるcitylist
        /// <summary>
        /// Created by IsAddCityCheck and written by LengthCheck, so LengthCheck must not be called
        /// on its own before a check has opened this log.
        /// </summary>
        private CErrLogFileIO m_ErrLog;                             //属性番号チェックログ

        private Label m_Lable;
        private Label m_Lable2;
        private string m_DispMsg;
        private ProgressBar m_ProgBar;
        private ProgressBar m_ProgBarMain;
        private int        m_ProgMainStep;
        /// <summary>
        /// Largest 座標系 among the merged items' MAP_VIEW rows, set by GetOrgCombinCityList and
        /// written as the coordinate system of the new municipality.
        /// </summary>
        private int        m_Key19;

        /// <summary>
        /// Counts MakeCache events so that the handler yields to the message loop only once every
        /// 1001 events.
        /// </summary>
        private int      m_DoCunt = 0;


        //登録用のパラメータ
        private string m_NewCityCode;
        private string m_NewCityName;
        private string m_VertNo;
        //登録用のパラメータ
        private string m_AriaCode;
        private string m_AriaName;

        private string m_BairituDammyDir;
        /// <summary>
        /// Public options read while Combin runs, so set them before calling it. The three
        /// Insert*Flg values turn on embedding the add code into 路線番号, 標準宅地番号 and JkoNo with their
        /// related columns, InsertCodePos puts the code after the number instead of before it, and
        /// OldCityDellFlg deletes the merged cities once the new one is in place.
        /// </summary>
        public bool InsertRsnFlg;
        public bool InsertHjnFlg;
        public bool InsertRijFlg;
        public bool InsertCodePos;
        public bool OldCityDellFlg;

        private CMapCommonInfoSV m_MapCommonInfo;
        private CMIUpdateInfo m_MIUpdateInfo;
        private CErrLogFileIO m_CheckLog;


        /// <summary>
        /// Subscribes to MakeCache so cache progress reported during MapUpdate moves m_ProgBar; the
        /// CMapCommonInfoSV passed here is the same object AddCombin_MapCache later fills with the
        /// figure connection and temporary path.
        /// </summary>
        public CCityCombin()
        {
            m_DBCommon = new DBCommon();
            m_CombinCityList = new Hashtable();

            m_MapCommonInfo = new CMapCommonInfoSV();
            m_MIUpdateInfo = new CMIUpdateInfo(Application.StartupPath, m_MapCommonInfo);
            m_MIUpdateInfo.MakeCache += new MakeCacheEventHandler(m_MIUpdateInfo_MakeCache);

            m_DoCunt = 0;
        }
        /// <summary>
        /// 支援区分名
        /// </summary>
        public void SetAriaData(string ariacode, string arianame)
        {
            // The area code and name end up in the new municipality's 合併Info and MAP_VIEW rows, so
            // they must be set before Combin.
            m_AriaCode = ariacode;
            m_AriaName = arianame;
        }

        /// <summary>
        /// ステータスバーセット
        /// </summary>
        public void SetLable(Label lb, Label lb2, ProgressBar bar, ProgressBar bar1)
        {
            // Must be called before Combin, because SetStatusText, DrawProgBar and the cache
            // handler all dereference these controls. Only the secondary bar is reset here; Combin
            // sets the main bar's range itself.
            m_Lable = lb;
            m_Lable2 = lb2;
            m_ProgBar = bar;
            m_ProgBarMain = bar1;
            m_ProgBar.Value = 0;
        }

        /// <summary>
        /// The label text is always replaced; the main bar moves only when StepNo fits within its
        /// Maximum.
        /// </summary>
        public void SetStatusText(string msg, int StepNo)
        {
            m_Lable.Text = msg;
            // A Value above Maximum would make ProgressBar throw. Combin sets Maximum to 9, so its
            // final call with 99 only changes the text and skips the repaint below.
            if (m_ProgBarMain.Maximum < StepNo)
            {
                return;
            }
            m_ProgBarMain.Value = StepNo;
            // Forces the label to redraw now rather than when the message loop next runs; this
            // method does not call DoEvents itself.
            m_Lable.Invalidate();
            m_Lable.Update();
        }
        /// <summary>
        /// 合併用メンバセット
        /// </summary>
        /// <param name="NewCityCode">新市区町村コード</param>
        /// <param name="NewCityName">新市区町村名</param>
        /// <param name="list">合併するリスト</param>

        public void SetCombin(String NewCityCode, string NewCityName, ArrayList list)
        {
            // NewCityCode must parse as an int, because Combin and ULayerCloseTable use int.Parse
            // on it, and must have at least five characters, because characters 3 to 5 become the
            // 市区町村コード of the new rows.
            m_List = list;
            m_NewCityCode = NewCityCode;
            m_NewCityName = NewCityName;
        }


        /// <summary>
        /// エラーログファイル名取得
        /// </summary>
        /// <returns>ファイルフルパス</returns>
        public string GetErrLogFilePath()
        {
            // The length-check log opened by IsAddCityCheck lives at this path under the error log
            // directory.
            return Path.Combine(m_DBCommon.GetErrLogPath(), "AppError.log");
        }

        /// <summary>
        /// ＣｉｔｙＣｏｄｅ，ＬＩＮＫＣＯＤＥの再割りあて
        /// </summary>
        /// <returns></returns>
        public int Combin()
        {
            ArrayList existList;                                   //追加合併番号有り市町村リスト
            // Set once attribute renumbering has finished; a failure after that point also
            // rebuilds the map cache in ERR_PROC.
            bool retv = false;

            // Stays null until the figure backup step, so failures before it have nothing to
            // restore.
            CFileBackUp cFileBackUp = null;

            // m_List must hold at least one CombinItem; an empty list throws here before anything
            // is opened.
            CombinItem rootItem = (CombinItem)m_List[0];

            // The status log records each step with row counts; CopyMdbTable and the other helpers
            // write to it, so it has to exist before any of them runs.
            m_CheckLog = new CErrLogFileIO();
            m_CheckLog.CreateFile(Path.Combine(m_DBCommon.GetErrLogPath(),"合併状態.Log"));

            // The figure MDB and attribute directory both come from the base item's code, which
            // must parse as an int.
            m_ULayerPath = m_DBCommon.GetULayerPath(int.Parse(rootItem.m_Code));
            m_MapTempPath = m_DBCommon.GetAttrPath(int.Parse(rootItem.m_Code));

            // The clone helper's *GroupMaxLinkCode values are later used as link-code offsets by
            // OldAttributeBackUp and AddCombin_SetNewCityCodeLinkCode, and ULayerCloseTable
            // reconfigures this same instance before cloning.
            m_ClonULeyer = new CCloneULayer(this);
            m_ClonULeyer.NewCityCode = int.Parse(m_NewCityCode);
            m_ClonULeyer.ULayerConStr = MDB_PROVIDER + m_ULayerPath;
            m_ClonULeyer.SetMaxLinkCode();


            // If either the figure file or the attribute directory is missing, nothing is changed
            // and -1 is returned with no backup to restore.
            if (File.Exists(m_ULayerPath) && Directory.Exists(m_MapTempPath))
            {
                // Nine main-bar steps: m_ProgMainStep starts at 1 and advances after each stage,
                // reaching 9 after AddCombin_RsnK.
                m_ProgBarMain.Maximum = 9;
                m_ProgBarMain.Minimum = 0;
                m_ProgMainStep = 1;

                SetStatusText("番号の重複をチェック中", m_ProgMainStep);

                // Compares every pair of municipalities. Any overlap, or a check that fails, stops
                // the merge before the backup is taken or any file is touched.
                existList = CheckRepeatNumBer(m_List);
                if (existList == null)
                {
                    m_CheckLog.Write("番号重複チェック失敗");
                    goto ERR_PROC;
                }
                // Duplicates end the merge with 1, distinct from the -1 used for failures; the
                // user sees the list in FormCheck and no file has been changed yet.
                if (0 < existList.Count)
                {
                    MessageBox.Show("番号の重複があるため合併はできません。", "番号重複チェック");
                    FormCheck formCheck = new FormCheck(existList);
                    formCheck.ShowDialog();
                    formCheck.Dispose();
                    m_CheckLog.Close();
                    return (1);
                }

                m_ProgMainStep++;

                // ＨＤＤの空き容量のチェック
                SetStatusText("図形バックアップ中", m_ProgMainStep);
                // From here on, every failure restores the figure file from this backup in
                // ERR_PROC; a false result is reported to the user as lack of disk space.
                cFileBackUp = new CFileBackUp(m_ULayerPath);
                if (!cFileBackUp.BackUp())
                {
                    MessageBox.Show("ＨＤＤ空き容量が足りません。");
                    goto ERR_PROC;
                }
                m_ProgMainStep++;

            // 列幅チェックフラグ付きの場合、合併ファイルの列幅をチェック
                if ( IsAddCityCheck() == false)
                {
                    goto ERR_PROC;
                }
                m_ProgMainStep++;


            // 合併ファイルを作成
                m_CombinPath = m_DBCommon.DamyMdbCopy(rootItem.m_Mdb);
                if (m_CombinPath.Length == 0)
                {
                    goto ERR_PROC;
                }

            // 属性の合併ファイルを作成、編集
                if (!AddCombin())
                {
                    m_CheckLog.Write("属性インポート失敗");
                    goto ERR_PROC;
                }
                m_ProgMainStep++;

            // 旧属性のバックアップ
                if (!OldAttributeBackUp())
                {
                    m_CheckLog.Write("旧属性インポート失敗");
                    goto ERR_PROC;
                }
                m_ProgMainStep++;

            // 属性情報の市区町村コードを結合前のコードに変更
                if (!AddCombin_InsertOldCityCode())
                {
                    m_CheckLog.Write("旧コード埋め込み処理失敗");
                    goto ERR_PROC;
                }

            // 市区町村コード、リンクコードの再割り当て
                if (!AddCombin_SetNewCityCodeLinkCode(m_NewCityCode))
                {
                    m_CheckLog.Write("新市町村コード変更とリンクコードを更新失敗");
                    goto ERR_PROC;
                }
                m_ProgMainStep++;

                // From here on, a failure also rebuilds the map cache after the figure file has
                // been restored, when the version file exists.
                retv = true;
            //図形処理
                if (!ULayerCloseTable())
                {
                    goto ERR_PROC;
                }
                m_ProgMainStep++;
            // 登録範囲情報の書き込み
                SetStatusText("合併情報書き込み処理", m_ProgMainStep);
                DrawProgBar(35);
                // Besides writing the merge tables, this step fills m_CombinCityList and m_Key19,
                // which AddCombin_RsnK reads next, so the order of these two calls must be kept.
                if (!AddCombin_WriteToMdb())
                {
                    m_CheckLog.Write("合併情報書き込み失敗");
                    goto ERR_PROC;
                }

                DrawProgBar(70);
            // 自治省Ｋ,ＦＤ以下テーブル書き込み＆登録範囲情報の編集
                if (! AddCombin_RsnK())
                {
                    m_CheckLog.Write("RsnK書き込み失敗");
                    goto ERR_PROC;
                }
                DrawProgBar(100);
                m_ProgMainStep++;

                // Moves the temporary MDB and the gathered Bairitu files into the new
                // municipality's paths.
                if (!AddCombin_Finsh())						//　最終的なファイルの置き換え
                {
                    goto ERR_PROC;
                }
                // Runs only after the new municipality is in place, and removes the merged cities
                // whose code differs from the new one.
                if (OldCityDellFlg)
                {
                    if (!AddCombin_OldCityDelete())
                    {
                        goto ERR_PROC;
                    }
                }
                //マップキャッシュ作成
                string UpdataFile = Path.Combine(Application.StartupPath, ULAYER_VER_FILE);
                // The map cache is rebuilt only when the version file exists in the startup
                // folder.
                if (File.Exists(UpdataFile))
                {
                    if (AddCombin_MapCache() == false)
                    {
                        goto ERR_PROC;
                    }
                }
            }
            else
            {
                goto ERR_PROC;
            }

            SetStatusText("合併終了", 99);

            m_CheckLog.Write("合併成功");
            m_CheckLog.Close();
            // The figure backup is discarded only on full success; every failure path restores
            // from it instead.
            cFileBackUp.BackUpFileDelete();

            return 0;

        // Every failure after the paths have been resolved arrives here and returns -1; retv
        // separates failures after renumbering, where the cache is rebuilt following the restore.
        ERR_PROC:
            if (cFileBackUp != null)
            {
                cFileBackUp.Restora();
            }
            string ErrUpdataFile = Path.Combine(Application.StartupPath, ULAYER_VER_FILE);
            if (File.Exists(ErrUpdataFile))
            {
                if (retv)
                {
                    AddCombin_MapCache();
                }
            }
            m_CheckLog.Write("異常合併");
            m_CheckLog.Close();
            return -1;
        }
        #region AddCityHelper

#region 結合取り消し
        /// <summary>
        /// Removes each merged city except the one whose code equals the new code. Codes are
        /// compared as ints, so "012" and "12" count as equal. For each removed city this clears
        /// its data through DBCommon, its S_合併市区町村 records and its MAP_VIEW row, and the clone
        /// helper then removes the old cities' figures.
        /// </summary>
        private  bool AddCombin_OldCityDelete()
        {
            string idetity;
            OleDbConnection oleDbConnection = null;
            OleDbCommand oleDbCommand = null;

            // Identity is the MAP_VIEW table name with "MAP_VIEW" removed, the same value
            // AddCombin_RsnK writes, so these deletes match records written for the same table.
            idetity = DBCommon.MapViewTBL.Replace("MAP_VIEW", "");
            oleDbConnection = new OleDbConnection(m_DBCommon.GetRsnKConStr());
            try
            {
                oleDbConnection.Open();
                oleDbCommand = oleDbConnection.CreateCommand();
            }
            catch
            {
                // If the RsnK database cannot be opened, false is returned before anything is
                // deleted.
                oleDbConnection.Dispose();
                return false;
            }
            foreach(CombinItem DeleteItem in m_List)
            {
                // The city that keeps its code as the new code is skipped, because its data now
                // belongs to the merged municipality.
                if (int.Parse(DeleteItem.m_Code) == int.Parse(m_NewCityCode))
                {
                    continue;
                }
                m_DBCommon.DeleteCityData(DeleteItem.m_Code);

                // Removes merge records in which the deleted city was itself the new municipality
                // of an earlier merge.
                ExecuteWithParams(oleDbCommand, "DELETE FROM S_合併市区町村 WHERE 新市区町村コード = ? AND Identity = ?",
                                    DeleteItem.m_Code, idetity);

                ExecuteWithParams(oleDbCommand, "DELETE FROM " + DBCommon.MapViewTBL
                                    + " WHERE CODE = ?", DeleteItem.m_Code);
            }
            oleDbCommand.Dispose();
            oleDbConnection.Close();
            oleDbConnection.Dispose();

            m_ClonULeyer.OldCityULayerDelete();

            return true;
        }
#endregion


#region Sql
        /// <summary>
        /// パラメータ付きでSQLを実行
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="sql"></param>
        /// <param name="values">パラメータ値（SQL中の ? の順）</param>
        /// <returns>処理件数</returns>
        private static int ExecuteWithParams(OleDbCommand cmd, string sql, params object[] values)
        {
            // OLE DB binds parameters by position, so values must be given in the order of the ?
            // markers; the "?" names play no part in matching.
            cmd.CommandText = sql;
            cmd.Parameters.Clear();
            foreach (object value in values)
            {
                // A null value is sent as an empty string.
                cmd.Parameters.AddWithValue("?", value ?? string.Empty);
            }
            int cnt = cmd.ExecuteNonQuery();
            // Cleared again so the shared command can be reused afterwards with a plain
            // CommandText.
            cmd.Parameters.Clear();
            return cnt;
        }

        /// <summary>
        /// SELECTに使用するDataTableを作成
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="mdb"></param>
        /// <returns></returns>
        public  DataTable GetDataTable(string sql,string mdb)
        {
            // mdb is handed straight to OleDbConnection, so it must be a full connection string,
            // such as GetRsnKConStr returns, and not a file path. Open and fill errors are
            // rethrown after cleanup, and the caller owns the returned table.
            OleDbDataAdapter da = new OleDbDataAdapter();
            DataTable dt;
            OleDbConnection oleDbConnection = new OleDbConnection(mdb);
            try
            {
                oleDbConnection.Open();
            }
            catch
            {
                oleDbConnection.Dispose();
                throw;
            }

            dt = new DataTable();
            da.SelectCommand = oleDbConnection.CreateCommand();
            da.SelectCommand.CommandText = sql;
            
            try
            {
                da.Fill(dt);
            }
            catch
            {
                da.Dispose();
                oleDbConnection.Close();
                throw;
            }
            da.Dispose();
            oleDbConnection.Close();
            return dt;
        }


        /// <summary>
        /// CopyMdbTable　処理はm_CheckLog　を使用しているため、CheckLog 必須
        /// </summary>
        /// <param name="srcmdb"></param>
        /// <param name="destmdb"></param>
        /// <param name="tblname"></param>
        /// <returns></returns>
        public bool CopyMdbTable(string srcmdb,string destmdb ,string tblname)
        {
            int cnt;
            string strTable;
            OleDbConnection oleDbConnection = null;
            string strConnection = null;

            strConnection = MDB_PROVIDER + destmdb;
            oleDbConnection = new OleDbConnection(strConnection);
            try
            {
                oleDbConnection.Open();
            }
            catch
            {
                oleDbConnection.Dispose();
                return false;
            }
            OleDbCommand cmd = oleDbConnection.CreateCommand();
            // "[;DATABASE=path].[table]" lets Jet read a table in another MDB file within this
            // query, so the rows go from srcmdb into destmdb without passing through this process;
            // the two tables need compatible columns for SELECT *.
            strTable = "[;DATABASE=" + srcmdb + "]";

            try
            {
                cmd.CommandText = "INSERT INTO " + tblname + " SELECT * FROM " + strTable + ".[" + tblname + "]";
                cnt = cmd.ExecuteNonQuery();
                // Logs the table name with the inserted row count, so m_CheckLog must already
                // exist.
                m_CheckLog.Write(tblname + ":" + cnt.ToString());
            }
            catch
            {
                cmd.Dispose();
                oleDbConnection.Close();
                oleDbConnection.Dispose();
                return false;
            }
            cmd.Dispose();
            oleDbConnection.Close();
            oleDbConnection.Dispose();
            return true;
        }
        /// <summary>
        /// CopyMdbTable　処理はm_CheckLog　を使用しているため、CheckLog 必須
        /// </summary>
        /// <param name="srcmdb"></param>
        /// <param name="destmdb"></param>
        /// <returns></returns>
        public bool CopyMdbTable(string srcmdb, string destmdb)
        {
            int cnt;
            string strTable;
            OleDbConnection oleDbConnection = null;
            string strConnection = null;

            strConnection = MDB_PROVIDER + destmdb;
            oleDbConnection = new OleDbConnection(strConnection);
            try
            {
                oleDbConnection.Open();
            }
            catch
            {
                oleDbConnection.Dispose();
                return false;
            }
            OleDbCommand cmd = oleDbConnection.CreateCommand();
            strTable = "[;DATABASE=" + srcmdb + "]";

            try
            {
                // Appends the nine attribute tables of srcmdb to destmdb in this fixed order; a
                // failure stops at that table and returns false, and the tables already appended
                // stay in destmdb.
                cmd.CommandText = "INSERT INTO M_ROSEN SELECT * FROM " + strTable + ".[M_ROSEN]";
                cnt = cmd.ExecuteNonQuery();
                m_CheckLog.Write("M_ROSEN:" + cnt.ToString());

                cmd.CommandText = "INSERT INTO M_HYOJN SELECT * FROM " + strTable + ".[M_HYOJN]";
                cnt = cmd.ExecuteNonQuery();
                m_CheckLog.Write("M_HYOJN:" + cnt.ToString());

                cmd.CommandText = "INSERT INTO M_RUIJI SELECT * FROM " + strTable + ".[M_RUIJI]";
                cnt = cmd.ExecuteNonQuery();
                m_CheckLog.Write("M_RUIJI:" + cnt.ToString());

                cmd.CommandText = "INSERT INTO M_SOUZOKU SELECT * FROM " + strTable + ".[M_SOUZOKU]";
                cnt = cmd.ExecuteNonQuery();
                m_CheckLog.Write("M_SOUZOKU:" + cnt.ToString());

                cmd.CommandText = "INSERT INTO M_CHOSA SELECT * FROM " + strTable + ".[M_CHOSA]";
                cnt = cmd.ExecuteNonQuery();
                m_CheckLog.Write("M_CHOSA:" + cnt.ToString());

                cmd.CommandText = "INSERT INTO M_KOUJI1 SELECT * FROM " + strTable + ".[M_KOUJI1]";
                cnt = cmd.ExecuteNonQuery();
                m_CheckLog.Write("M_KOUJI1:" + cnt.ToString());


                cmd.CommandText = "INSERT INTO M_KOUJI2 SELECT * FROM " + strTable + ".[M_KOUJI2]";
                cnt = cmd.ExecuteNonQuery();
                m_CheckLog.Write("M_KOUJI2:" + cnt.ToString());

                cmd.CommandText = "INSERT INTO M_KOUJI3 SELECT * FROM " + strTable + ".[M_KOUJI3]";
                cnt = cmd.ExecuteNonQuery();
                m_CheckLog.Write("M_KOUJI3:" + cnt.ToString());


                cmd.CommandText = "INSERT INTO M_BAIRITU SELECT * FROM " + strTable + ".[M_BAIRITU]";
                cnt = cmd.ExecuteNonQuery();
                m_CheckLog.Write("M_BAIRITU:" + cnt.ToString());
            }
            catch
            {
                cmd.Dispose();
                oleDbConnection.Close();
                oleDbConnection.Dispose();
                return false;
            }
            cmd.Dispose();
            oleDbConnection.Close();
            oleDbConnection.Dispose();
            return true;
        }
        /// <summary>
        /// テーブルごとのリンクコードの変更SQL文の作成
        /// </summary>
        /// <param name="strTbl"></param>
        /// <param name="nAdd"></param>
        /// <data>2006/11/28</data>

        public void ConvertLinkCodeBiritu(OleDbCommand cmd,string strTbl, int nAdd)
        {
            string sql = null;

            // The unique EL index is dropped for the update and recreated afterwards; recreating
            // it throws to the caller if the new EL values are not unique.
            cmd.CommandText = "DROP INDEX EL ON " + strTbl;
            cmd.ExecuteNonQuery();


            // Unlike ConvertLinkCode, EL here is converted as a whole with CLng before nAdd is
            // applied, and S_CODE takes the new city code on every row instead of a separate CODE
            // update.
            sql = "UPDATE " + strTbl + " SET EL=" + "Format(CLng([EL]))+" + nAdd.ToString() + 
                  ",S_CODE = ?";
   
            ExecuteWithParams(cmd, sql, m_NewCityCode);

            cmd.CommandText = "CREATE UNIQUE INDEX EL ON " + strTbl + "(EL)";
            cmd.ExecuteNonQuery();

        }

        /// <summary>
        /// テーブルごとのリンクコードの変更SQL文の作成
        /// </summary>
        /// <param name="strTbl">テーブル名</param>
        /// <param name="nAdd">何番から</param>
        /// <remarks>元のコードはいじらない</remarks>
        public void ConvertLinkCode(OleDbCommand cmd, string strTbl, int nAdd)
        {
            // This overload always drops and rebuilds the unique EL index.
            ConvertLinkCode(cmd, strTbl, nAdd, true);
        }
        public void ConvertLinkCode(OleDbCommand cmd, string strTbl, int nAdd, bool indexFlg)
        {
            string sql = null;
            // Pass false for tables without the EL index, such as the _OLD copies that SELECT INTO
            // creates, because DROP INDEX would fail on them.
            if (indexFlg)
            {
                cmd.CommandText = "DROP INDEX EL ON " + strTbl;
                cmd.ExecuteNonQuery();
            }

            // EL keeps its text up to one character past the first "-", and the rest becomes an
            // eight-digit number plus nAdd: with nAdd 500, "1-A00000123" becomes "1-A00000623".
            // LINKCODE gets the same offset. Without a "-", InStr gives 0, so only the first
            // character is kept and the remainder is treated as the number.
            sql = "UPDATE " + strTbl + " SET EL="
                    + "Left([EL],InStr([EL],\"-\")+1)+Format(CLng(Mid([EL],InStr([EL],\"-\")+2))+" + nAdd.ToString() + ",\"00000000\"), LINKCODE=[LINKCODE]+" + nAdd.ToString();
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();

            if (indexFlg)
            {
                cmd.CommandText = "CREATE UNIQUE INDEX EL ON " + strTbl + "(EL)";
                cmd.ExecuteNonQuery();
            }

        }


#endregion
        /// <summary>
        /// マップキャッシュ作成
        /// </summary>
        /// <returns></returns>
        bool AddCombin_MapCache()
        {
            SetStatusText("図形キャッシュ作成中", m_ProgMainStep);
            DrawProgBar(0);

            CMapIntList list = new CMapIntList();

            // Both settings go on the CMapCommonInfoSV object given to m_MIUpdateInfo in the
            // constructor, and must be in place before MapUpdate runs.
            m_MapCommonInfo.ConnectULayer = MDB_PROVIDER + m_ULayerPath;
            m_MapCommonInfo.MapTempPath = m_MapTempPath + Path.DirectorySeparatorChar + "MapTemp";

            // Ten layers are rebuilt: background 10, then 14 to 20, 30 and 31.
            list.Add(10);		            // 背景ﾚｲﾔ
            list.Add(RsnLayerNo);		    // 道路ﾚｲﾔ
            list.Add(HjnLayerNo);		    // 補助ﾚｲﾔ
 
            list.Add(RijLayerNo);		    // 路線価レイヤ
            list.Add(TikaLayerNo);		    // 地価調査
            list.Add(KoujiLayerNo);			// 工事
            list.Add(Kouji2001LayerNo);
            list.Add(Kouji2002LayerNo);	
             
 
            list.Add(SzkLayerNo);		    // システム用管理ﾚｲﾔ
          list.Add(BairituLayerNo);		    // ベクタ変換図形


            
            m_MIUpdateInfo.MakeULayerCache = true;
            m_MIUpdateInfo.ULayerCacheList = list;

            // Progress arrives through MakeCache events during this call; true is returned once it
            // comes back.
            m_MIUpdateInfo.MapUpdate(MIUpdateMode.ULAYERMODE_BAIRITU);

            return true;
        }

#region CacheThead
        void m_MIUpdateInfo_MakeCache(object sender, MakeCacheEventArgs e)
        {
            
            // Integer percent: 37 of 120 gives 3700 / 120 = 30, and any value past 100 is clamped
            // to 100.
            int i = e.Progress * 100 / e.MaxCnt;
            if (100 < i)
            {
                i = 100;
            }
            if (m_ProgBar.Value != i)
            {
                m_ProgBar.Value = i;
            }

            // DoEvents runs on every 1001st event because the counter is reset only after it
            // passes 1000, so the window stays responsive without yielding on each event.
            m_DoCunt += 1;
            if (1000 < m_DoCunt)
            {
                Application.DoEvents();
                m_DoCunt = 0;
            }
        }

#endregion

#region オートサイズメソッズb
        /// <summary>
        /// プログレスバー進行状態表示
        /// </summary>
        /// <param name="val"></param>
        public void DrawProgBar(int val)
        {
            // An unchanged value returns at once without DoEvents. Otherwise the bar is set and
            // pending messages are processed so the form repaints during the long steps. val must
            // lie within m_ProgBar's range; the callers here pass 0 to 100.
            if (m_ProgBar.Value == val)
            {
                return;
            }

            m_ProgBar.Value = val;
            Application.DoEvents();
        }



#endregion
        /// <summary>
        /// 図形複製
        /// </summary>
        /// <returns></returns>
        bool ULayerCloseTable()
        {
            string strConnectionString = null;

            strConnectionString = MDB_PROVIDER + m_ULayerPath;
            SetStatusText("図形複製中", m_ProgMainStep);
            m_ClonULeyer.NewCityCode = int.Parse(m_NewCityCode);
            m_ClonULeyer.ULayerConStr = strConnectionString;

            // The clone helper receives the same embedding options that
            // AddCombin_InsertOldCityCode applied to the attribute numbers.
            m_ClonULeyer.CityCodeWriteRsn = InsertRsnFlg;
            m_ClonULeyer.CityCodeWriteHjn = InsertHjnFlg;
            m_ClonULeyer.CityCodeWriteRij = InsertRijFlg;
            m_ClonULeyer.CityCodeWritePos = InsertCodePos;
            // AddCityList is appended to without clearing. Combin creates a new helper on each
            // call, so items are added once per merge.
            foreach (CombinItem CityData in m_List)
            {
                m_ClonULeyer.AddCityList.Add(CityData);
            }
            // The clone helper's result decides whether Combin goes on or restores the backup.
            return m_ClonULeyer.CloneULayer();
        }

        private bool OldAttributeBackUp()
        {
            // Combin calls this after AddCombin, so the copies include every imported city, and
            // before the code-embedding and renumbering steps, so the _OLD tables keep the numbers
            // and CODE values as they were before the merge.
            bool ret = true;
            OleDbConnection oleDbConnection = null;
            string strConnection = null;
            int i;
            // Pairs of live table and backup table name in the temporary merge MDB.
            string[][] TblNameList = 
                    {new string[]{"M_ROSEN", "M_ROSEN_OLD" }
                    ,new string[]{"M_HYOJN", "M_HYOJN_OLD" }
                    ,new string[]{"M_RUIJI", "M_RUIJI_OLD" } };

            strConnection = MDB_PROVIDER + m_CombinPath;
            oleDbConnection = new OleDbConnection(strConnection);
            try
            {
                oleDbConnection.Open();
            }
            catch
            {
                oleDbConnection.Dispose();
                return false;
            }

            OleDbCommand oleDbCommand = oleDbConnection.CreateCommand();
            try
            {
                SetStatusText("旧属性データ処理中 ", m_ProgMainStep);
                DrawProgBar(0);
                for (i = 0; i < TblNameList.Length; i++)
                {
                    // An existing backup table is dropped because SELECT INTO cannot create a
                    // table that already exists.
                    if (CMapFunc.CheckTableExist(oleDbConnection, TblNameList[i][1]))
                    {
                        oleDbCommand.CommandText = "DROP TABLE " + TblNameList[i][1];
                        oleDbCommand.ExecuteNonQuery();
                    }

                    // SELECT INTO copies rows and columns but no indexes, which is why the
                    // ConvertLinkCode calls below pass false and leave the EL index alone.
                    oleDbCommand.CommandText = "SELECT * INTO " +  TblNameList[i][1] + " FROM " + TblNameList[i][0];
                    oleDbCommand.ExecuteNonQuery();
                    // Progress shows 0, 16 and 32 inside the loop, then 48 and 64 after it, then
                    // 100.
                    DrawProgBar(i * 16);
                }

                DrawProgBar(i * 16);

                i++;
                // Each copy is shifted by the same offset property that
                // AddCombin_SetNewCityCodeLinkCode later applies to its live table.
                ConvertLinkCode(oleDbCommand, "M_ROSEN_OLD",m_ClonULeyer.RsnGroupMaxLinkCode,false);
                DrawProgBar(i * 16);

                i++;
                ConvertLinkCode(oleDbCommand, "M_HYOJN_OLD", m_ClonULeyer.HjnGroupMaxLinkCode, false);
                DrawProgBar(100);

                i++;
                ConvertLinkCode(oleDbCommand, "M_RUIJI_OLD", m_ClonULeyer.RijGroupMaxLinkCode, false);
            }
            catch (Exception e)
            {
                // Any SQL error is shown to the user and reported as false; the finally block
                // closes the connection in either case.
                MessageBox.Show(e.Message);
                ret = false;
            }
            finally
            {
                if(oleDbCommand != null)
                    oleDbCommand.Dispose();

                oleDbConnection.Close();
                oleDbConnection.Dispose();
            }
            return (ret);
        }



        /// <summary>
        ///　参照の表示用
        /// </summary>
        /// <param name="row"></param>
        public CMapViewItem SetDataRow(DataRow row)
        {
            // Expects a row shaped like MAP_VIEW or 合併List, which AddCombin_WriteToMdb creates
            // with the MAP_VIEW columns.
            CMapViewItem mapViewItem  = new CMapViewItem();

            mapViewItem.m_Code = row["CODE"].ToString();
            mapViewItem.m_AreaCode = row["都道府県コード"].ToString();
            mapViewItem.m_AreaName = row["都道府県名"].ToString();
            mapViewItem.m_CityCode = row["市区町村コード"].ToString();
            mapViewItem.m_CityName = row["市区町村名"].ToString();

            // An empty 登録範囲LEFT, including DBNull, whose ToString is empty, marks a row without
            // extents. The area and city codes are then cut from CODE, so "12345" gives "12" and
            // "345", which needs at least five characters in CODE, and the extents and coordinate
            // system are set to 0.
            if (row["登録範囲LEFT"].ToString().Length == 0)
            {
                mapViewItem.m_AreaCode = mapViewItem.m_Code.Substring(0, 2);
                mapViewItem.m_CityCode = mapViewItem.m_Code.Substring(2, 3);

                mapViewItem.m_Coordinates = 0;
                mapViewItem.m_Left = 0;
                mapViewItem.m_Right = 0;
                mapViewItem.m_Top = 0;
                mapViewItem.m_Bottom = 0;
            }
            else
            {
                // int.Parse throws on a non-numeric value, so every extent column must hold a
                // number whenever LEFT is filled.
                mapViewItem.m_Coordinates = int.Parse(row["座標系"].ToString());
                mapViewItem.m_Left = int.Parse(row["登録範囲LEFT"].ToString());
                mapViewItem.m_Right = int.Parse(row["登録範囲RIGHT"].ToString());
                mapViewItem.m_Top = int.Parse(row["登録範囲TOP"].ToString());
                mapViewItem.m_Bottom = int.Parse(row["登録範囲BOTTOM"].ToString());
            }
            return (mapViewItem);
        }
#endregion

        /// <summary>
        /// 合併前の市町村リストを返す
        /// </summary>
        /// <returns></returns>
        public ArrayList GetOrgCityList(CombinItem item)
        {
            // Returns {code, name} string pairs. An MDB that cannot be opened gives an empty list,
            // one without 合併List gives just the item itself, and otherwise there is one pair per
            // 合併List row.
            OleDbConnection oleDbConnection = null;
            string strConnection = null;
            ArrayList OrgCityList = new ArrayList();
            OleDbDataAdapter myDataAdapter = null;
            DataTable tbOrgCity = null;

            strConnection = MDB_PROVIDER + item.m_Mdb;			//dataSet項目の文字列型への変換
            oleDbConnection = new OleDbConnection(strConnection);
            try
            {
                oleDbConnection.Open();
            }
            catch
            {
                oleDbConnection.Dispose();
                return OrgCityList;
            }
            
            // Without 合併List the item counts as a plain city and stands for itself.
            if (!CMapFunc.CheckTableExist(oleDbConnection, UNIONCITYTABLENAME))
            {
                OrgCityList.Add(new String[]{item.m_Code,item.m_CityName});
                oleDbConnection.Close();
                oleDbConnection.Dispose();
                return OrgCityList;
            }



            try
            {
                myDataAdapter = new OleDbDataAdapter();
                tbOrgCity = new DataTable();
                myDataAdapter.SelectCommand = oleDbConnection.CreateCommand();
                myDataAdapter.SelectCommand.CommandText = "SELECT * FROM " + UNIONCITYTABLENAME;
                myDataAdapter.Fill(tbOrgCity);
                foreach (DataRow row in tbOrgCity.Rows)
                {
                    OrgCityList.Add(new String[] { row["CODE"].ToString(), row["市区町村名"].ToString() });
                }
            }
            catch
            {
                // A read failure returns the pairs gathered so far.
                oleDbConnection.Close();
                oleDbConnection.Dispose();
                myDataAdapter.Dispose();
                tbOrgCity.Dispose();
                return OrgCityList;
            }

            oleDbConnection.Close();
            oleDbConnection.Dispose();
            myDataAdapter.Dispose();
            tbOrgCity.Dispose();
            return OrgCityList;
        }

        /// <summary>
        /// CombinCityListの作成
        /// </summary>
        /// <param name="CityList"></param>
        /// <param name="item"></param>
        /// <param name="TbMapView"></param>
        /// <returns></returns>
        private bool GetCombinCityList(IDictionary CityList, CombinItem item, DataTable TbMapView)
        {
            OleDbConnection oleDbConnection = null;
            OleDbDataAdapter myDataAdapter = null;
            DataTable tbOrgCity = null;

            string strConnection = null;

            strConnection = MDB_PROVIDER + item.m_Mdb;			//dataSet項目の文字列型への変換
            oleDbConnection = new OleDbConnection(strConnection);
            try
            {
                oleDbConnection.Open();
            }
            catch
            {
                oleDbConnection.Dispose();
                return false;
            }

            // Without 合併List the item counts as a plain city: its own MAP_VIEW row is added when
            // exactly one row matches, and false is returned even when it was added.
            if (!CMapFunc.CheckTableExist(oleDbConnection, UNIONCITYTABLENAME))
            {
                DataRow[] rows = TbMapView.Select("CODE = " + item.m_Code);
                if (rows.Length == 1)
                {
                    CMapViewItem citem = SetDataRow(rows[0]);
                    CMapViewItem mapitem = null;
                    // The first entry for a code wins; the same code reached through another item
                    // is skipped.
                    mapitem = CityList[citem.m_Code] as CMapViewItem;
                    if (mapitem == null)
                    {
                        CityList.Add(citem.m_Code, citem);
                    }
                }
                oleDbConnection.Close();
                oleDbConnection.Dispose();
                return false;
            }
            DataRow[] orirows;
            CMapViewItem onlyitem = null;
            try
            {
                // For an item that is itself a merge, its own MAP_VIEW row supplies extents to
                // former cities that have none. Only the cities listed in its 合併List are added,
                // not the item itself.
                orirows = TbMapView.Select("CODE = " + item.m_Code);
                if (orirows.Length == 1)
                {
                    onlyitem = SetDataRow(orirows[0]);

                }
                myDataAdapter = new OleDbDataAdapter();
                tbOrgCity = new DataTable();
                myDataAdapter.SelectCommand = oleDbConnection.CreateCommand();
                myDataAdapter.SelectCommand.CommandText = "SELECT * FROM " + UNIONCITYTABLENAME;
                myDataAdapter.Fill(tbOrgCity);

                foreach (DataRow row in tbOrgCity.Rows)
                {

                    CMapViewItem viewitem;
                    viewitem = SetDataRow(row);
                    // Left and Top both 0 are taken to mean no recorded extent; all four bounds
                    // and the coordinate system are then copied from the item's own row.
                    if (viewitem.m_Left == 0 && viewitem.m_Top == 0 && onlyitem != null)
                    {
                        viewitem.m_Left = onlyitem.m_Left;
                        viewitem.m_Right = onlyitem.m_Right;
                        viewitem.m_Top = onlyitem.m_Top;
                        viewitem.m_Bottom = onlyitem.m_Bottom;
                        viewitem.m_Coordinates = onlyitem.m_Coordinates;

                    }
                    CMapViewItem mapitem = null;
                    mapitem = CityList[viewitem.m_Code] as CMapViewItem;
                    if (mapitem == null)
                    {
                        CityList.Add(viewitem.m_Code, viewitem);
                    }
                }

            }
            catch (Exception)
            {
                // Entries added before the failure stay in CityList.
                oleDbConnection.Close();
                oleDbConnection.Dispose();
                myDataAdapter.Dispose();
                tbOrgCity.Dispose();
                return false;
            }

            oleDbConnection.Close();
            oleDbConnection.Dispose();
            myDataAdapter.Dispose();
            tbOrgCity.Dispose();
            return true;
        }

        /// <summary>
        /// CombinCityListの作成（合併項目(削除用)）
        /// </summary>
        /// <returns></returns>
        private bool GetOrgCombinCityList()
        {
            // Rebuilt from scratch for each merge, so entries from an earlier run on the same
            // instance do not remain.
            m_CombinCityList.Clear();
            DataTable tbMapView;

            // MAP_VIEW is read once from the RsnK database and then searched in memory for each
            // item.
            tbMapView = GetDataTable("SELECT * FROM " + DBCommon.MapViewTBL, m_DBCommon.GetRsnKConStr());
// No.200805220 >>>>>
            m_Key19 = 0;
// No.200805220 <<<<<
            for (int i = 0; i < m_List.Count; i++)
            {
                CombinItem item;
                item = (CombinItem)m_List[i];
                GetCombinCityList(m_CombinCityList, item, tbMapView);
                // m_Key19 keeps the largest 座標系: items with 9, 9 and 10 give 10. Items without a
                // MAP_VIEW row do not count.
                DataRow[] rows = tbMapView.Select("CODE = " + item.m_Code);
                if (rows.Length > 0)
                {
// No.200805220 >>>>>
                    if (m_Key19 < Convert.ToInt32(rows[0]["座標系"].ToString()))
                    {
                        m_Key19 = Convert.ToInt32(rows[0]["座標系"].ToString());
                    }
// No.200805220 <<<<<
                }

            }
            tbMapView.Dispose();
            return true;
        }
        /// <summary>
        /// 合併情報書き込み（H_RSN,H_HJN,H_RIJ以外）
        /// </summary>
        /// <returns></returns>
        bool AddCombin_WriteToMdb()
        {
            bool ret = true;
            OleDbConnection oleDbConnection = null;

            // Fills m_CombinCityList and m_Key19 before anything is written; AddCombin_RsnK later
            // reads both.
            GetOrgCombinCityList();

            try
            {
                oleDbConnection = new OleDbConnection(MDB_PROVIDER + m_CombinPath);
                oleDbConnection.Open();
            }
            catch
            {
                oleDbConnection.Dispose();
                return false;
            }
            CMapViewItem viewitem;
            try
            {
                OleDbCommand cmd = oleDbConnection.CreateCommand();
                // When the base city was itself a merge, its copy already holds these tables; they
                // are dropped so SELECT INTO can recreate them.
                if (CMapFunc.CheckTableExist(oleDbConnection, UNIONCITYTABLENAME))
                {
                    cmd.CommandText = "DROP TABLE " + UNIONCITYTABLENAME;
                    cmd.ExecuteNonQuery();
                }
                if (CMapFunc.CheckTableExist(oleDbConnection, UNIONCITY_TABLE))
                {
                    cmd.CommandText = "DROP TABLE " + UNIONCITY_TABLE;
                    cmd.ExecuteNonQuery();
                }
                String strTable = "[;DATABASE=" + m_DBCommon.GetRsnKMdbPath() + "]";
                // Both tables take the columns of MAP_VIEW and none of its rows; the new rows are
                // appended after the copy.
                cmd.CommandText = "SELECT * INTO " + UNIONCITYTABLENAME + " FROM " + strTable + ".[MAP_VIEW] WHERE 1 = 0";
                cmd.ExecuteNonQuery();

                strTable = "[;DATABASE=" + m_DBCommon.GetRsnKMdbPath() + "]";
                cmd.CommandText = "SELECT * INTO " + UNIONCITY_TABLE + " FROM " + strTable + ".[MAP_VIEW] WHERE 1 = 0";
                cmd.ExecuteNonQuery();

                // These bounds become the combined extent of the one 合併Info row, whose 座標系 is
                // m_Key19 and whose 市区町村コード is characters 3 to 5 of the new code.
                int leftmin=0, topmin=0, rightmax=0, bottommax=0;
                int nVertNo = 0;
                if (0 < m_CombinCityList.Count)
                {

                    // One 合併List row per former city; Hashtable order is not defined, so the row
                    // order can differ between runs.
                    foreach (String key in m_CombinCityList.Keys)
                    {
                        viewitem = m_CombinCityList[key] as CMapViewItem;
                        // The text values go in as parameters in the order of the five ? markers,
                        // while the numbers are written into the SQL text.
                        ExecuteWithParams(cmd, "INSERT INTO " + UNIONCITYTABLENAME
                                    + "( CODE,都道府県コード,市区町村コード,都道府県名,市区町村名,座標系,登録範囲LEFT,登録範囲TOP,登録範囲RIGHT,登録範囲BOTTOM )"
                                    + " VALUES (?,?,?,?,?,"
                                    + viewitem.m_Coordinates + ","
                                    + viewitem.m_Left + ","
                                    + viewitem.m_Top + ","
                                    + viewitem.m_Right + ","
                                    + viewitem.m_Bottom + ");",
                                    viewitem.m_Code,
                                    viewitem.m_AreaCode,
                                    viewitem.m_CityCode,
                                    viewitem.m_AreaName,
                                    viewitem.m_CityName);

                        // The box is seeded from the first entry while all four bounds are still
                        // 0, then widened: (100,200,300,400) followed by (50,250,350,380) as left,
                        // top, right, bottom gives 50, 200, 350, 400.
                        if (leftmin == 0 && topmin == 0 && rightmax == 0 && bottommax == 0)
                        {
                            leftmin = viewitem.m_Left;
                            topmin = viewitem.m_Top;
                            rightmax = viewitem.m_Right;
                            bottommax = viewitem.m_Bottom;
                        }
                        if (viewitem.m_Left < leftmin)
                        {
                            leftmin = viewitem.m_Left;
                        }
                        if (viewitem.m_Top < topmin)
                        {
                            topmin = viewitem.m_Top;
                        }
                        if (viewitem.m_Right > rightmax)
                        {
                            rightmax = viewitem.m_Right;
                        }
                        if (viewitem.m_Bottom > bottommax)
                        {
                            bottommax = viewitem.m_Bottom;
                        }
                        nVertNo = viewitem.m_Coordinates;
                    }
                }

// No.200805220 >>>>>
                nVertNo = m_Key19;
// No.200805220 <<<<<

                ExecuteWithParams(cmd, "INSERT INTO " + UNIONCITY_TABLE
                            + "( CODE,都道府県コード,市区町村コード,都道府県名,市区町村名,座標系,登録範囲LEFT,登録範囲TOP,登録範囲RIGHT,登録範囲BOTTOM )"
                            + " VALUES (?,?,?,?,?,"
                            + nVertNo + ","
                            + leftmin + ","
                            + topmin + ","
                            + rightmax + ","
                            + bottommax + ");",
                            m_NewCityCode,
                            m_AriaCode,
                            m_NewCityCode.Substring(2, 3),
                            m_AriaName,
                            m_NewCityName);


                oleDbConnection.Close();
                oleDbConnection.Dispose();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                // Any SQL failure is shown to the user and reported as false.
                MessageBox.Show(ex.Message);
                ret = false;
            }
            return ret;

        }

        /// <summary>
        /// 合併する市区町村の倍率ファイルをダミーフォルダに集める
        /// </summary>
        bool AddCombin_BairtuDmmyFileCopy()
        {
            // The gathering folder is the new city's Bairitu path with "DMY" appended; a leftover
            // one is deleted first, so only this merge's files end up in it.
            m_BairituDammyDir = m_DBCommon.GetCityBairtuDirPath(m_NewCityCode) + "DMY";
            if (Directory.Exists(m_BairituDammyDir))
            {
                Directory.Delete(m_BairituDammyDir, true);
            }
            Directory.CreateDirectory(m_BairituDammyDir);

            String dest = m_BairituDammyDir;
            String srcDir;
            string[] files;
            foreach (CombinItem item in m_List)
            {
                srcDir = m_DBCommon.GetCityBairtuDirPath(item.m_Code);
                if (Directory.Exists(srcDir))
                {
                    // Only top-level files are copied. A name present in several cities is
                    // overwritten, so the later item in m_List wins, and cities without a folder
                    // are skipped.
                    files = Directory.GetFiles(srcDir);
                    foreach (string file in files)
                    {
                        File.Copy(file, Path.Combine(dest, Path.GetFileName(file)), true);
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// 最終的なファイルの置き換え
        /// </summary>
        bool AddCombin_Finsh()
        {
            // The new municipality's MDB is replaced by the temporary merge file.
            string path = m_DBCommon.GetCityMdbPath(m_NewCityCode);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            Directory.Move(m_CombinPath, path);

            // Files are gathered before the new city's folder is deleted, because when the new
            // code equals one of the merged codes that folder is also one of the sources.
            AddCombin_BairtuDmmyFileCopy();
            string strBairituDir = m_DBCommon.GetCityBairtuDirPath(m_NewCityCode);
            if (Directory.Exists(strBairituDir))
            {
                Directory.Delete(strBairituDir, true);
            }
            // DMY is renamed into place, so no gathering folder is left behind.
            Directory.Move(m_BairituDammyDir, strBairituDir);
            return true;
        }

        /// <summary>
        /// 自治省Ｋ,ＦＤのデータを書き込みと、市区町村情報の書き込み
        /// </summary>
        /// <returns></returns>
        bool AddCombin_RsnK()
        {
            string strConnectionString;
            OleDbConnection oleDbConnection = null;
            OleDbCommand oleDbCommand = null;
            strConnectionString = m_DBCommon.GetRsnKConStr();
            oleDbConnection = new OleDbConnection(strConnectionString);
            try
            {
                oleDbConnection.Open();
            }
            catch
            {
                oleDbConnection.Dispose();
            }
            CMapViewItem viewitem;
            int nMinLeft, nMaxRight, nMinTop, nMaxBottom;

            nMinLeft = 0;
            nMinTop = 0;
            nMaxBottom = 0;
            nMaxRight = 0;
            string strCityCode = "";

            try
            {
                // Same bounding-box rule as AddCombin_WriteToMdb, plus a comma-joined list of the
                // former codes such as "12345,12346", in Hashtable order.
                foreach (String key in m_CombinCityList.Keys)
                {
                    viewitem = m_CombinCityList[key] as CMapViewItem;
                    if (nMinLeft == 0 && nMinTop == 0 && nMaxBottom == 0 && nMaxRight == 0)
                    {
                        nMinLeft = viewitem.m_Left;
                        nMinTop = viewitem.m_Top;
                        nMaxRight = viewitem.m_Right;
                        nMaxBottom = viewitem.m_Bottom;
                    }
                    if (viewitem.m_Left < nMinLeft)
                    {
                        nMinLeft = viewitem.m_Left;
                    }
                    if (viewitem.m_Top < nMinTop)
                    {
                        nMinTop = viewitem.m_Top;
                    }
                    if (viewitem.m_Right > nMaxRight)
                    {
                        nMaxRight = viewitem.m_Right;
                    }
                    if (viewitem.m_Bottom > nMaxBottom)
                    {
                        nMaxBottom = viewitem.m_Bottom;
                    }
                    if (strCityCode.Length == 0)
                    {
                        strCityCode = viewitem.m_Code;
                    }
                    else
                    {
                        strCityCode = strCityCode + "," + viewitem.m_Code;
                    }
                }
                String strTable;
                // Identity is the MAP_VIEW table name with "MAP_VIEW" removed, the same value
                // AddCombin_OldCityDelete matches on.
                strTable = DBCommon.MapViewTBL.Replace("MAP_VIEW", "");
                oleDbCommand = oleDbConnection.CreateCommand();
                // 補助管理ファイルの管理情報登録
                m_VertNo = m_Key19.ToString();
                // m_Key19 is valid only after AddCombin_WriteToMdb has run GetOrgCombinCityList.
                // Deleting before inserting makes a repeated merge into the same code replace its
                // record instead of adding a second one.
                ExecuteWithParams(oleDbCommand, "DELETE FROM S_合併市区町村 WHERE 新市区町村コード = ? AND Identity = ?", m_NewCityCode, strTable);
                ExecuteWithParams(oleDbCommand, "INSERT INTO S_合併市区町村 (新市区町村コード, 旧市区町村コード, Identity) VALUES (?, ?, ?)", m_NewCityCode, strCityCode, strTable);


                // 市区町村一覧ファイルにレコードを作成
                ExecuteWithParams(oleDbCommand, "DELETE FROM "
                                          + DBCommon.MapViewTBL
                                          + " WHERE CODE = ?", m_NewCityCode);

                // MAP_VIEW gets a fresh row for the new municipality with the combined extent; the
                // delete above removes an earlier row for the same code, including a merged city
                // whose code equals the new one.
                ExecuteWithParams(oleDbCommand, "INSERT INTO " + DBCommon.MapViewTBL + "(CODE,都道府県コード,市区町村コード,都道府県名,市区町村名,座標系,登録範囲LEFT,登録範囲TOP,登録範囲RIGHT,登録範囲BOTTOM) VALUES(?,?,?,?,?," +
                                            m_VertNo+ "," + 
                                            nMinLeft + "," +
                                            nMinTop + "," +
                                            nMaxRight + "," +
                                            nMaxBottom + ");",
                                            m_NewCityCode,
                                            m_AriaCode,
                                            m_NewCityCode.Substring(2, 3),
                                            m_AriaName,
                                            m_NewCityName);

            }
            catch (Exception)
            {
                oleDbCommand.Dispose();
                oleDbConnection.Close();
                oleDbConnection.Dispose();
                return false;
            }
            oleDbCommand.Dispose();
            oleDbConnection.Close();
            oleDbConnection.Dispose();
            return true;
        }

        /// <summary>
        /// 文字長チのチェック
        /// </summary>
        /// <returns></returns>
        private bool IsAddCityCheck()
        {
            bool IsLength = true;

            // With no embedding option set, no number grows, so the check is skipped and counts as
            // passed.
            if ((InsertHjnFlg == false) && (InsertRijFlg == false) && (InsertRsnFlg == false))
            {
                return true;
            }
            m_ErrLog = new CErrLogFileIO();
            string strErr = GetErrLogFilePath();
            m_ErrLog.CreateFile(strErr);

            DrawProgBar(0);
            // Every item is checked even after a failure, so the log lists all numbers that are
            // too long; with three items the progress shows 0, 33 and 66, then 100.
            for (int i = 0; i < m_List.Count; i++)
            {
                CombinItem item=(CombinItem)m_List[i];
                SetStatusText("属性番号文字数チェック中：" + item.m_CityName, m_ProgMainStep);
                if (LengthCheck(item) == false)
                {
                    IsLength = false;
                }
                DrawProgBar((i  * 100) / (m_List.Count));
            }
            DrawProgBar(100);
            m_ErrLog.Close();
            return IsLength;
        }


        /// <summary>
        /// 合併ファイル編集
        /// </summary>
        /// <returns></returns>
        bool AddCombin()
        {
            DrawProgBar(0);
            // Starts at 1 because item 0's MDB is already the temporary copy. The first failing
            // import returns false and leaves earlier imports in the copy; with three items the
            // progress shows 33 and 66, then 100.
            for (int i = 1; i < m_List.Count; i++)
            {
                DrawProgBar((i * 100) / m_List.Count);
                CombinItem item;
                item = (CombinItem)m_List[i];
                SetStatusText("合併処理中 :" + item.m_CityName, m_ProgMainStep);

                m_CheckLog.Write(item.m_Code + ":" + item.m_CityName + "テーブルインポート");
                if (CopyMdbTable(item.m_Mdb, m_CombinPath) == false)
                {
                    return false;
                }
            }
            DrawProgBar(100);
            return true;
        }

        /// <summary>
        /// 属性番号に旧市区町村の付加コードを埋め込む
        /// </summary>
        /// <returns></returns>
        bool AddCombin_InsertOldCityCode()
        {
            // With no embedding option set there is nothing to change.
            if ((InsertHjnFlg == false) && (InsertRijFlg == false) && (InsertRsnFlg == false))
            {
                return true;
            }
            CombinItem item;
            int i;

            OleDbConnection oleDbConnection = null;
            string strConnection = null;

            strConnection = MDB_PROVIDER + m_CombinPath;
            oleDbConnection = new OleDbConnection(strConnection);
            try
            {
                oleDbConnection.Open();
            }
            catch
            {
                oleDbConnection.Dispose();
                return false;
            }

            string strSql;
            string strYaku;
            string strCityCode;
            int cnt;
            OleDbCommand cmd = oleDbConnection.CreateCommand();
            try
            {
                SetStatusText("旧市町村コード埋め込み処理中", m_ProgMainStep);
                DrawProgBar(0);
                // Runs over every item including the base; each update selects rows by the item's
                // CODE, which still holds the old city code because the new code is written only
                // afterwards.
                for (i = 0; i < m_List.Count; i++)
                {
                    DrawProgBar(i * 100 / m_List.Count);
                    item = (CombinItem)m_List[i];
                    strCityCode = item.m_Code;
                    // The add code is joined to the number as text: with add code 7 and 路線番号
                    // "0012", a prefix gives "70012" and a suffix gives "00127".
                    string strAddCode = Convert.ToString(item.m_addCode);

                    m_CheckLog.Write(item.m_Code + ":" + item.m_CityName + "旧市町村コード埋め込み");
                    if (InsertRsnFlg == true)
                    {
                        // InsertCodePos false puts the code before the number and true puts it
                        // after; in both forms the parameters are add code then city code,
                        // matching the order of the ? markers.
                        if (InsertCodePos == false)
                        {
                            strYaku = "? + [路線番号]";
                        }
                        else
                        {
                            strYaku = "[路線番号] + ?";
                        }
                        strSql = "UPDATE M_ROSEN SET	M_ROSEN.路線番号 = " + strYaku
                                + " WHERE CODE = ?";

                        cnt = ExecuteWithParams(cmd, strSql, strAddCode, strCityCode);
                        m_CheckLog.Write("M_ROSEN " + cnt.ToString());
                    }
                    if (InsertHjnFlg == true)
                    {
                        if (InsertCodePos == false)
                        {
                            strYaku = "? + [標準宅地番号]";
                        }
                        else
                        {
                            strYaku = "[標準宅地番号] + ?";
                        }
                        strSql = "UPDATE M_HYOJN SET	M_HYOJN.標準宅地番号 = " + strYaku
                                + " WHERE CODE = ?";

                        cnt = ExecuteWithParams(cmd, strSql, strAddCode, strCityCode);
                        m_CheckLog.Write("M_HYOJN " + cnt.ToString());
                    }
                    if (InsertRijFlg == true)
                    {
                        if (InsertCodePos == false)
                        {
                            strYaku = "? + [JkoNo]";
                        }
                        else
                        {
                            strYaku = "[JkoNo] + ?";
                        }
                        strSql = "UPDATE M_RUIJI SET	M_RUIJI.JkoNo = " + strYaku
                                + " WHERE CODE = ?";
                        cnt = ExecuteWithParams(cmd, strSql, strAddCode, strCityCode);
                        m_CheckLog.Write("M_RUIJI " + cnt.ToString());


                        // When JkoNo gets the code, the 状況類似番号 columns in M_ROSEN and M_HYOJN get
                        // the same code in the same position, so they stay in step with M_RUIJI.
                        if (InsertCodePos == false)
                        {
                            strYaku = "? + [状況類似番号]";
                        }
                        else
                        {
                            strYaku = "[状況類似番号] + ?";
                        }
                        strSql = "UPDATE M_ROSEN SET	M_ROSEN.状況類似番号 = " + strYaku
                                + " WHERE CODE = ?";
                        cnt = ExecuteWithParams(cmd, strSql, strAddCode, strCityCode);
                        m_CheckLog.Write("M_RUIJI属性内 状況類似番号" + cnt.ToString());

                        strSql = "UPDATE M_HYOJN SET	M_HYOJN.状況類似番号 = " + strYaku
                                + " WHERE CODE = ?";
                        cnt = ExecuteWithParams(cmd, strSql, strAddCode, strCityCode);
                        m_CheckLog.Write("M_HYOJN属性内 状況類似番号" + cnt.ToString());

                    }

                    // Likewise, 主要街路路線番号 in M_RUIJI follows 路線番号 when that option is on; its row
                    // count is not logged.
                    if (InsertRsnFlg == true)
                    {
                        if (InsertCodePos == false)
                        {
                            strYaku = "? + [主要街路路線番号]";
                        }
                        else
                        {
                            strYaku = "[主要街路路線番号] + ?";
                        }
                        strSql = "UPDATE M_RUIJI SET M_RUIJI.主要街路路線番号 = " + strYaku
                                + " WHERE CODE = ?";
                        cnt = ExecuteWithParams(cmd, strSql, strAddCode, strCityCode);
                    }
                }
                DrawProgBar(100);
            }
            catch
            {
                cmd.Dispose();
                oleDbConnection.Close();
                oleDbConnection.Dispose();
                return false;
            }
            cmd.Dispose();
            oleDbConnection.Close();
            oleDbConnection.Dispose();

            return true;
        }
    
        #region LengthCheck


        /// <summary>
        /// 属性番号の文字長チェック
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private bool LengthCheck(CombinItem item)
        {
            // Runs against the item's own MDB before anything is imported. Each enabled number
            // column is searched for values longer than 20 characters, and each hit is written to
            // m_ErrLog, which IsAddCityCheck must have created.
            bool ret = true;

            OleDbDataAdapter Command = new OleDbDataAdapter();
            DataTable Data;

            string strConnection = null;

            strConnection = MDB_PROVIDER + item.m_Mdb;			//dataSet項目の文字列型への変換
            OleDbConnection oleDbConnection = new OleDbConnection(strConnection);
            try
            {
                oleDbConnection.Open();
            }
            catch
            {
                oleDbConnection.Dispose();
                // An open failure is rethrown rather than returned as false.
                throw;
            }
            Command.SelectCommand = oleDbConnection.CreateCommand();

            try
            {

                //路線番号、
                if (InsertRsnFlg == true)
                {
                    Data = new DataTable();
                    // One adapter is reused for all three queries, each filling a new DataTable.
                    Command.SelectCommand.CommandText = "SELECT 路線番号 FROM M_ROSEN WHERE (Len([路線番号])) > 20";
                    Command.Fill(Data);

                    if (0 < Data.Rows.Count)
                    {
                        foreach ( DataRow row in Data.Rows)
                        {
                            m_ErrLog.Write("結合後に25桁を超える路線価番号が存在します。(" + item.m_CityName + ":" + row[0].ToString() + ")");
                        }
                        ret = false;
                    }
                    Data.Dispose();
                }

                //標準宅地番号
                if (InsertHjnFlg == true)
                {
                    Data = new DataTable();
                    Command.SelectCommand.CommandText = "SELECT 標準宅地番号 FROM M_HYOJN WHERE (Len([標準宅地番号])) > 20";
                    Command.Fill(Data);

                    if (0 < Data.Rows.Count)
                    {
                        foreach (DataRow row in Data.Rows)
                        {
                            m_ErrLog.Write("結合後に25桁を超える標準宅地番号が存在します。(" + item.m_CityName + ":" + row[0].ToString() + ")");
                        }
                        ret = false;
                    }
                    Data.Dispose();
                }
                //状況類似番号
                if (InsertRijFlg == true)
                {
                    Data = new DataTable();
                    Command.SelectCommand.CommandText = "SELECT JkoNo FROM M_RUIJI WHERE (Len([JkoNo])) > 20";
                    Command.Fill(Data);

                    if (0 < Data.Rows.Count)
                    {
                        foreach (DataRow row in Data.Rows)
                        {
                            m_ErrLog.Write("結合後に25桁を超える状況類似番号が存在します。(" + item.m_CityName + ":" + row[0].ToString() + ")");
                        }
                        ret = false;
                    }
                    Data.Dispose();
                }
            }
            catch
            {
                Command.Dispose();
                oleDbConnection.Close();
                throw;
            }
            Command.Dispose();
            oleDbConnection.Close();

            return ret;
        }

#endregion

        /// <summary>
        /// 市区町村コード変更に伴うリンクコードの変更
        /// </summary>
        /// <param name="citycode"></param>
        /// <returns></returns>
        public bool AddCombin_SetNewCityCodeLinkCode(string citycode)
        {
            OleDbConnection oleDbConnection = null;
            string strConnection = null;
            int cnt;
            strConnection = MDB_PROVIDER + m_CombinPath;
            oleDbConnection = new OleDbConnection(strConnection);
            try
            {
                oleDbConnection.Open();

            }
            catch
            {
                oleDbConnection.Dispose();
                return false;
            }
            string strSql;

            OleDbCommand cmd = oleDbConnection.CreateCommand();
            try
            {
                // Combin calls this after AddCombin_InsertOldCityCode, because the code embedding
                // still needs the old CODE values. For each attribute table, every row's CODE
                // becomes the new code and its link codes are shifted by the clone helper's
                // maximum for that table's group.
                m_CheckLog.Write("新市区町村コード埋め込み");
                DrawProgBar(0);
                // No WHERE clause, so every imported city's rows now share citycode.
                strSql = "UPDATE M_ROSEN SET CODE = ?";
                cnt = ExecuteWithParams(cmd, strSql, citycode);
                m_CheckLog.Write("M_ROSEN:" + cnt.ToString());

                ConvertLinkCode(cmd, "M_ROSEN", m_ClonULeyer.RsnGroupMaxLinkCode);


                DrawProgBar(10);

                strSql = "UPDATE M_HYOJN SET CODE = ?";
                cnt = ExecuteWithParams(cmd, strSql, citycode);
                m_CheckLog.Write("M_HYOJN:" + cnt.ToString());
                ConvertLinkCode(cmd, "M_HYOJN", m_ClonULeyer.HjnGroupMaxLinkCode);

                DrawProgBar(20);

                strSql = "UPDATE M_RUIJI SET CODE = ?";
                cnt = ExecuteWithParams(cmd, strSql, citycode);
                m_CheckLog.Write("M_RUIJI:" + cnt.ToString());
                ConvertLinkCode(cmd, "M_RUIJI", m_ClonULeyer.RijGroupMaxLinkCode);

                DrawProgBar(30);

                strSql = "UPDATE M_SOUZOKU SET CODE = ?";
                cnt = ExecuteWithParams(cmd, strSql, citycode);
                m_CheckLog.Write("M_SOUZOKU:" + cnt.ToString());
                ConvertLinkCode(cmd, "M_SOUZOKU", m_ClonULeyer.SzkLayerGroupMaxLinkCode);

                DrawProgBar(40);

                 

                strSql = "UPDATE M_CHOSA SET CODE = ?";
                cnt = ExecuteWithParams(cmd, strSql, citycode);
                m_CheckLog.Write("M_CHOSA:" + cnt.ToString());
                ConvertLinkCode(cmd, "M_CHOSA", m_ClonULeyer.TikaGroupMaxLinkCode);

                DrawProgBar(50);

                strSql = "UPDATE M_KOUJI3 SET CODE = ?";
                cnt = ExecuteWithParams(cmd, strSql, citycode);
                m_CheckLog.Write("M_KOUJI3:" + cnt.ToString());
                ConvertLinkCode(cmd, "M_KOUJI3", m_ClonULeyer.Kouji3GroupMaxLinkCode);

                DrawProgBar(60);
                strSql = "UPDATE M_KOUJI2 SET CODE = ?";
                cnt = ExecuteWithParams(cmd, strSql, citycode);
                m_CheckLog.Write("M_KOUJI2:" + cnt.ToString());
                ConvertLinkCode(cmd, "M_KOUJI2", m_ClonULeyer.Kouji2GroupMaxLinkCode);

                DrawProgBar(70);

                strSql = "UPDATE M_KOUJI1 SET CODE = ?";
                cnt = ExecuteWithParams(cmd, strSql, citycode);
                m_CheckLog.Write("M_KOUJI1:" + cnt.ToString());
                ConvertLinkCode(cmd, "M_KOUJI1", m_ClonULeyer.Kouji1GroupMaxLinkCode);

                DrawProgBar(80);
                // M_BAIRITU gets the city code through S_CODE inside ConvertLinkCodeBiritu instead
                // of a CODE update.
                ConvertLinkCodeBiritu(cmd, "M_BAIRITU", m_ClonULeyer.BairituLayerGroupMaxLinkCode);
                DrawProgBar(90);


                // S_InvDay only takes the new code; it has no link-code shift here.
                strSql = "UPDATE S_InvDay SET CODE = ?";
                cnt = ExecuteWithParams(cmd, strSql, citycode);
                m_CheckLog.Write("S_InvDay:" + cnt.ToString());
                DrawProgBar(100);
            }
            catch
            {
                // The first failure stops the sequence; tables already changed stay changed in the
                // temporary copy, which Combin does not move into place after a failure.
                cmd.Dispose();
                oleDbConnection.Close();
                oleDbConnection.Dispose();
                return false;
            }
            cmd.Dispose();
            oleDbConnection.Close();
            oleDbConnection.Dispose();
            return true;
        }

        #region namber_Check
        /// <summary>
        /// 番号重複チェック
        /// </summary>
        /// <returns>重複番号のリスト。チェックに失敗したときはnull</returns>
        public ArrayList CheckRepeatNumBer(ArrayList CombinItemList)
        {
            int src, dest;
            ArrayList arrList = new ArrayList();

            // Every unordered pair is compared once, in the order (0,2), (0,1), (1,2) for three
            // items; fewer than two items give an empty list.
            for (src = 0; src < CombinItemList.Count - 1; src++)
            {
                for (dest = CombinItemList.Count - 1; dest > src; dest--)
                {
                    if (!MdbRepeatNumBer((CombinItem)CombinItemList[src], (CombinItem)CombinItemList[dest], arrList))
                    {
                        // One failed pair check discards all findings and returns null.
                        return null;
                    }
                }
            }
            return arrList;
        }

        /// <summary>
        /// 属性間の番号重複
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dest"></param>
        /// <param name="msglist"></param>
        /// <returns></returns>
        private bool MdbRepeatNumBer(CombinItem src, CombinItem dest, ArrayList msglist)
        {
            Boolean seachFlg;
            OleDbConnection oleDbConnection = null;
            OleDbDataReader oleDbDataReader = null;
            ArrayList RsnKList = new ArrayList();
            ArrayList RijKList = new ArrayList();
            ArrayList HJNKList = new ArrayList();

            string strConnection = null;

            // Opens src and reads dest through Jet's "[;DATABASE=...]" syntax inside an IN
            // subquery, so only numbers present in both files are returned.
            strConnection = MDB_PROVIDER + src.m_Mdb;			//dataSet項目の文字列型への変換
            oleDbConnection = new OleDbConnection(strConnection);
            try
            {
                oleDbConnection.Open();

            }
            catch
            {
                oleDbConnection.Dispose();
                return false;

            }
            OleDbCommand cmd = oleDbConnection.CreateCommand();
            String table = "[;DATABASE=" + dest.m_Mdb + "]";
            try
            {
                // A number kind is checked when its embedding option is off, or when both items
                // share the same add code; with the option on and different add codes the check is
                // skipped, because embedding then gives the two cities different codes.
                seachFlg = InsertRsnFlg;
                if ((src.m_addCode == dest.m_addCode))
                {
                    seachFlg = false;
                }
                if(seachFlg == false)
                {
                    //１、路線価記号番号
                    cmd.CommandText = "SELECT 路線番号 FROM M_ROSEN WHERE 路線番号 in "
                                    + "(SELECT 路線番号 FROM " + table + ".[M_ROSEN])";
                    oleDbDataReader = cmd.ExecuteReader();
                    while (oleDbDataReader.Read())
                    {
                        RsnKList.Add(oleDbDataReader["路線番号"].ToString());
                    }
                    oleDbDataReader.Close();
                }

                seachFlg = InsertRijFlg;
                if ((src.m_addCode == dest.m_addCode))
                {
                    seachFlg = false;
                }
                if (seachFlg == false)
                {
                    //２、状況類似番号
                    cmd.CommandText = "SELECT JkoNo FROM M_RUIJI WHERE JkoNo in "
                                    + "(SELECT JkoNo FROM " + table + ".[M_RUIJI])";

                    oleDbDataReader = cmd.ExecuteReader();
                    while (oleDbDataReader.Read())
                    {
                        RijKList.Add(oleDbDataReader["JkoNo"].ToString());
                    }
                    oleDbDataReader.Close();
                }

                seachFlg = InsertHjnFlg;
                if ((src.m_addCode == dest.m_addCode))
                {
                    seachFlg = false;
                }
                if (seachFlg == false)
                {
                    //３、宅地番号
                    cmd.CommandText = "SELECT 標準宅地番号 FROM M_HYOJN WHERE 標準宅地番号 in "
                                    + "(SELECT 標準宅地番号 FROM " + table + ".[M_HYOJN])";
                    oleDbDataReader = cmd.ExecuteReader();
                    while (oleDbDataReader.Read())
                    {
                        HJNKList.Add(oleDbDataReader["標準宅地番号"].ToString());
                    }

                    oleDbDataReader.Close();
                }
            }
            catch (Exception e)
            {
                // The error is shown and false is returned, which makes CheckRepeatNumBer return
                // null.
                MessageBox.Show(e.Message);
                cmd.Dispose();
                oleDbConnection.Close();
                oleDbConnection.Dispose();
                return false;
            }
            // Findings are added as a header naming both cities, then for each kind a label line
            // followed by the duplicate numbers.
            if (0 < RsnKList.Count + RijKList.Count + HJNKList.Count)
            {
                msglist.Add("【" + src.m_CityName + "】と【" + dest.m_CityName + "】");
                if (0 < RsnKList.Count)
                {
                    msglist.Add("路線価線番号の重複番号");
                    foreach (string code in RsnKList)
                    {
                        msglist.Add(code);
                    }
                }
                if (0 < RijKList.Count)
                {
                    msglist.Add("状況類似地域番号の重複番号");
                    foreach (string code in RijKList)
                    {
                        msglist.Add(code);
                    }
                }
                if (0 < HJNKList.Count)
                {
                    msglist.Add("標準宅地番号の重複番号");
                    foreach (string code in HJNKList)
                    {
                        msglist.Add(code);
                    }
                }
            }
            cmd.Dispose();
            oleDbConnection.Close();
            oleDbConnection.Dispose();
            return true;

        }

        #endregion namber_Check

    }
}
