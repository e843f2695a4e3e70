/*
 * Imports a Shift_JIS comma-separated memo price file into the memo database on a background
 * thread while a modal progress form is open, then reports the outcome in a message box.
 * ExecuteImport attaches the progress and completion handlers, starts the worker from the form's
 * Shown event, and blocks in ShowDialog until the completion handler closes the form.
 * ExecuteProcess reads every non-empty line and treats the first one as the header. For each data
 * line it pads, validates and locates a map point, may place a marker on the memo map client, and
 * inserts one HYOJN_MEMO row, while rows that fail a check go to an error log instead. Afterwards
 * it adds the city to IMPORT_CITY if needed, writes 削除データ.txt listing M_HYOJN rows no memo row
 * refers to, restores the map control settings it changed, and raises completion.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;

namespace Rsn
{
    /// <summary>
    /// 標準宅地メモ価格データのインポートを行うクラス
    /// </summary>
    public class CExecuteMemoImport : CExecuteBase
    {
        #region プロパティ
        /// <summary>
        /// Path of the file ExecuteProcess reads. CreateDeleteTextData also writes 削除データ.txt into
        /// this file's directory, so the property must be set before ExecuteImport runs.
        /// </summary>
        public string ImportMemoTextFile
        {
            get { return m_ImportMemoTextFile; }
            set { m_ImportMemoTextFile = value; }
        }
        /// <summary>
        /// Turned into a string and combined with the city's PrefCode (and Code) to build the city
        /// MDB and ULayer database paths that ExecuteProcess opens.
        /// </summary>
        public int Identity
        {
            get { return m_Identity; }
            set { m_Identity = value; }
        }
        #endregion

        #region メンバー変数
        /// <summary>
        /// Left as the empty default, the FileStream constructor in ExecuteProcess throws, and the
        /// catch block there turns that into UnknownError.
        /// </summary>
        private string m_ImportMemoTextFile = "";
        private int m_Identity;
        /// <summary>
        /// Group code from the UlayerEdit notification received while the current row is processed.
        /// ExecuteProcess resets it to 0 before each row, and InsertMemoRecordtoDatabase writes 0
        /// as a null GROUPID.
        /// </summary>
        private int m_GroupLinkCode;
        #endregion

        #region イベント
        /// <summary>
        /// 処理完了時に呼び出されます。
        /// </summary>
        /// <param name="e">処理完了時に渡される情報</param>
        private void CExecuteMemoImport_Complated(ProgressComplateEventArgs e)
        {
            // For a state that none of the cases below handles, the message stays empty and the
            // icon stays None, so the box is shown with no text.
            string message = "";
            MessageBoxIcon icon = MessageBoxIcon.None;

            // 処理結果
            switch (e.ExecuteState)
            {
                case MemoExecuteState.UnknownError:
                    message = "データのインポート処理に失敗しました。";
                    icon = MessageBoxIcon.Error;
                    break;
                case MemoExecuteState.HeaderCountError:
                case MemoExecuteState.HeaderNameError:
                case MemoExecuteState.BlankHyojunCode:
                    message = "読み込みに失敗しました。\n※空白改行、項目数違い、別データなど、読み込みデータを確認してください。";
                    icon = MessageBoxIcon.Warning;
                    break;
                case MemoExecuteState.ZeroData:
                    message = "インポートできる情報がありませんでした。";

                    // The count line is added only when at least one row was skipped; for example,
                    // ErrorCount 3 appends 「エラー件数 : 3件」 to the message.
                    if (e.ErrorCount > 0)
                    {
                        message += $"\nエラー件数 : {e.ErrorCount}件";
                    }

                    // e.Object carries the error log path that ExecuteProcess sets. It is shown
                    // only together with a nonzero count, because in this state only skipped rows
                    // write to the log.
                    if (e.ErrorCount > 0 && e.Object != null)
                    {
                        message += $"\nログ保存先 : {e.Object}";
                    }
                    icon = MessageBoxIcon.Warning;
                    break;
                case MemoExecuteState.Complate:
                    message = "インポート処理が終了しました。";

                    if (e.ErrorCount > 0)
                    {
                        message += $"\nエラー件数 : {e.ErrorCount}件";
                    }

                    if (e.ErrorCount > 0 && e.Object != null)
                    {
                        message += $"\nログ保存先 : {e.Object}";
                    }
                    icon = MessageBoxIcon.Information;
                    break;
                case MemoExecuteState.Cancel:
                    message = "処理を中止しました。";
                    icon = MessageBoxIcon.Information;
                    break;
            }

            // Stored before the Invoke below closes the form, so ExecuteImport reads the final
            // state from m_State as soon as ShowDialog returns.
            m_State = e.ExecuteState;

            // This handler runs on the worker thread. Invoke moves the message box and the close
            // onto the form's UI thread and waits for them, so this handler returns only after the
            // user dismisses the box.
            m_frmProgress.Invoke(new MethodInvoker(() =>
            {
                MessageBox.Show(message, "標準宅地メモ価格", MessageBoxButtons.OK, icon);
                // ExecuteImport sets FormCloseCancel to true before ShowDialog, and it is cleared
                // here just before Close. Closing the modal form ends the ShowDialog call in
                // ExecuteImport.
                m_frmProgress.FormCloseCancel = false;
                m_frmProgress.Close();
            }));
        }

        /// <summary>
        /// 処理の進行状況を受け取り進行状況フォームに表示します。
        /// </summary>
        /// <param name="e">現在の処理状態情報</param>
        private void CExecuteMemoImport_Progress(ProgressEventArgs e)
        {
            // Called from the worker for each line of LineList, header included, and once more
            // before the delete list is written. Invoke waits for the UI update, so any Cancel set
            // here is already in the caller's ProgressEventArgs when the handler returns.
            m_frmProgress.Invoke(new MethodInvoker(() =>
            {
                m_frmProgress.Max = e.Max;
                m_frmProgress.Value = e.Value;
                m_frmProgress.Message = e.Message;

                // 中止フラグが立っていたかを確認
                if (m_frmProgress.Cancel)
                {
                    // Copies the form's cancel request into e. ExecuteProcess checks pea.Cancel
                    // right after OnProgress and asks the user to confirm.
                    e.Cancel = true;
                }

                // The flag is cleared after it is read, so one request leads to one confirmation.
                // If the user answers No, the form's flag must be set again before the worker asks
                // again.
                m_frmProgress.Cancel = false;
                m_frmProgress.UpdateForm();
            }));
        }

        /// <summary>
        /// 地図ｸﾗﾗｲｱﾝﾄがUｸﾞﾙｰﾌﾟを編集した時に通知を受け取ります。
        /// </summary>
        /// <param name="sender">イベント発生元のオブジェクト</param>
        /// <param name="e">通知された内容</param>
        private void MemoMapClient_UlayerEdit(object sender, UlayerEditEventArgs e)
        {
            string linkCode;
            int addr;
            int code;
            UFigureType type = 0;

            try
            {
                // Only the first link code whose AfterCode starts with G is used; the break skips
                // all later entries.
                foreach (CULinkCode item in e.ULinkCodes)
                {
                    if (item.AfterCode.StartsWith("G"))
                    {
                        // Prefixes the layer number to the code before SepLinkCode splits it; for
                        // example, layer 5 and AfterCode G12 give 「5-G12」.
                        linkCode = $"{e.LayerNo}-{item.AfterCode}";
                        addr = 0;
                        code = 0;

                        CULayCommon.SepLinkCode(linkCode, ref addr, ref type, ref code);
                        // Only the code part is kept; addr and type are discarded. The value stays
                        // in place until ExecuteProcess resets it for the next row, so the insert
                        // for the current row picks it up.
                        m_GroupLinkCode = code;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region コンストラクタ
        /// <summary>
        /// メモ価格インポート用処理クラスのコンストラクタです。
        /// </summary>
        /// <param name="rsnCommon">Rsn共通クラスのインスタンス</param>
        /// <param name="rsnMemoCommon">Rsn共通メモ価格クラスのインスタンス</param>
        public CExecuteMemoImport(CRsnCommon rsnCommon, CRsnMemoCommon rsnMemoCommon) : base(rsnCommon, rsnMemoCommon)
        {
            //// フォームのインスタンス化
            m_frmProgress = new frmMemoProgress();
        }
        #endregion

        #region パブリック メソッド
        /// <summary>
        /// インポート処理を実行します。
        /// </summary>
        public void ExecuteImport()
        {
            try
            {
                // 子スレッドの作成
                m_Thread = new Thread(new ThreadStart(ExecuteProcess));
                m_Thread.Priority = ThreadPriority.Highest;
                m_Thread.Name = "ExecuteImport";
                // As a background thread, the worker does not keep the process alive if the
                // application exits while an import is still running.
                m_Thread.IsBackground = true;
                // Both handlers forward the worker's events to m_frmProgress, which the
                // constructor creates.
                this.Progress += new ProgressEventHandler(CExecuteMemoImport_Progress);
                this.Complated += new ProgressComplateEventHandler(CExecuteMemoImport_Complated);
                // The worker starts once the dialog is shown, so the form's handle exists before
                // the first Invoke.
                EventHandler shownHandler = null;
                shownHandler = (s, ev) =>
                {
                    // The handler detaches itself on first use, so m_Thread.Start runs once;
                    // calling Start twice on the same Thread would throw.
                    m_frmProgress.Shown -= shownHandler;
                    m_Thread.Start();
                };
                m_frmProgress.Shown += shownHandler;

                m_frmProgress.Text = "データインポート";
                m_frmProgress.FormCloseCancel = true;
                // Blocks this UI thread until the completion handler closes the form. Meanwhile
                // the modal loop serves the worker's Invoke calls that update progress and show
                // the result.
                m_frmProgress.ShowDialog();

                // The completion handler stored m_State before closing the form, so the state
                // passed here is the worker's final outcome (Complate, Cancel, ZeroData, a header
                // error or UnknownError).
                OnExecuteComplated(m_CityInfo, new ProgressComplateEventArgs(m_State));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 処理の実外部処理を行います。
        /// </summary>
        private void ExecuteProcess()
        {
            // The three connections are opened inside the try block and closed in finally,
            // whichever way the method ends.
            CDBAccess memoDba = null;
            CDBAccess hyojunDba = null;
            CDBAccess cityULayerDba = null;

            ProgressComplateEventArgs pcea = new ProgressComplateEventArgs();
            ProgressEventArgs pea = new ProgressEventArgs();

            bool bHeaderXY = false;
            // Counts non-empty lines, header included, and serves as the row number in log
            // messages. Blank lines are not counted, so the logged number can be lower than the
            // file line: a header, a blank line and then a data line logs that data line as 2行目.
            int nCount = 0;
            List<string> LineList = new List<string>();
            List<string> errList = new List<string>();
            // Counts every line read, blank ones included. One is subtracted for the header before
            // the value is used as the progress bar maximum.
            int nMaxCount = 0;
            string[] strSplitLine = null;
            string strErrorLogPath = null;
            string strChecked;
            ImportDataCodeEnum CoordEnum = ImportDataCodeEnum.NoneCheck;
            bool bHeaderChk = true;
            // One vertex is shared by all rows; each coordinate branch below either replaces it or
            // overwrites its X and Y.
            IVertex hyojunXY = new CIVertex();
            string memoPointName = "";
            CMapConvert convMap = new CMapConvert();
            CAMObjects memoEDatas = new CAMObjects();
            int startMapClientID = 0;
            GroupEditMode startEditMode = 0;
            // Becomes false after the first inserted row. If it is still true at the end, the
            // result is ZeroData, even when the run was cancelled.
            bool bNoneData = true;
            int nErrors = 0;

            // 現在のマップクライアントIDを退避
            startMapClientID = m_RsnCommon.MapCtrl1.DefaultMapClientID;
            // グループモードを個別モードに変更
            startEditMode = m_RsnCommon.MapCtrl1.UGroupEditMode;
            // The saved client ID and edit mode are restored at the end of finally. POINT mode and
            // the memo client ID stay in effect for the whole import, including marker creation.
            m_RsnCommon.MapCtrl1.UGroupEditMode = GroupEditMode.POINT;
            // メモ用のマップクライアントID
            m_RsnCommon.MapCtrl1.DefaultMapClientID = m_RsnMemoCommon.MemoMapClient.MapClientID;

            // Default outcome, kept on any path that assigns no other state.
            pcea.ExecuteState = MemoExecuteState.UnknownError;
            strErrorLogPath = m_RsnMemoCommon.GetMemoImportErrorLogFilePath();

            // Subscribed before the loop and removed in finally; only during this window do
            // UlayerEdit notifications update m_GroupLinkCode.
            m_RsnMemoCommon.MemoMapClient.UlayerEdit += new UlayerEditEventHandler(MemoMapClient_UlayerEdit);

            try
            {
                // Deleting the old log first means the log holds only this run's errors;
                // AppendAllText creates it again on the first failure.
                if (System.IO.File.Exists(strErrorLogPath))
                {
                    System.IO.File.Delete(strErrorLogPath);
                }

                m_RsnCommon.MapCtrl1.NotInvalidate = true;

                // インポートするCSVファイルの取得
                using (System.IO.FileStream fs = new System.IO.FileStream(this.m_ImportMemoTextFile, System.IO.FileMode.Open,
                                                    System.IO.FileAccess.Read, System.IO.FileShare.Read, 1024, System.IO.FileOptions.SequentialScan))
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(fs, Encoding.GetEncoding("Shift_JIS")))
                    {
                        string BufLine = "";
                        // The whole file is read before any database is opened, so a missing or
                        // locked file fails before any connection exists.
                        while (sr.Peek() != -1)
                        {
                            BufLine = sr.ReadLine();
                            // Only zero-length lines are dropped. A line of spaces or of commas
                            // alone is kept, treated as a data line and rejected by the checks.
                            if(BufLine.Length > 0)
                            {
                                LineList.Add(BufLine);
                            }
                            nMaxCount++;
                        }
                    }
                }

                // 標準宅地、メモ価格DBオブジェクトの生成
                hyojunDba = new CDBAccess();
                // Opens three databases: the city database (queried for m_HYOJN/M_HYOJN and
                // R_SYUUSEIRITU), the memo database (HYOJN_MEMO, IMPORT_CITY) and the ULayer
                // database (Symbol and Group tables).
                hyojunDba.DBConnect(CRsnCommon.GetCityMdbPath(m_Identity.ToString(), m_CityInfo.PrefCode, m_CityInfo.Code));
                memoDba = new CDBAccess();
                memoDba.DBConnect(m_RsnMemoCommon.MemoDatabasePath);
                cityULayerDba = new CDBAccess();
                cityULayerDba.DBConnect(CRsnCommon.GetULayerPath(m_Identity.ToString(), m_CityInfo.PrefCode));
                // A failed connection throws into the catch block, which sets UnknownError;
                // connections that did open are still closed in finally.
                if (!hyojunDba.IsDBOpen || !memoDba.IsDBOpen || !cityULayerDba.IsDBOpen)
                {
                    throw new Exception("データベースとの接続に失敗しました。");
                }

                // 進行状況バーの最大値設定。ループカウンタの初期化
                nMaxCount--;

                foreach (string strBuff in LineList)
                {
                    pea.Max = nMaxCount;
                    pea.Value = nCount;
                    pea.Message = $"インポート処理中...({nCount}/{nMaxCount})";
                    this.OnProgress(pea);

                    if (pea.Cancel)
                    {
                        // The confirmation box is shown from the worker thread with no owner form.
                        // No further rows are processed until the user answers.
                        DialogResult result = MessageBox.Show("インポート処理を中止します。\nよろしいですか？", "データインポート", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            // Rows inserted before the cancel stay in the database. The code after
                            // the loop still runs, so IMPORT_CITY and the delete list are updated
                            // for the partial import.
                            pcea.ExecuteState = MemoExecuteState.Cancel;
                            break;
                        }
                        else
                        {
                            pea.Cancel = false;
                        }
                    }
                    nCount++;
                    // The split is on every comma, with no quote handling. A quoted field that
                    // contains a comma becomes two fields and shifts every later index by one.
                    strSplitLine = strBuff.Split(new char[] { ',' });

                    // Reset before the row is processed so that a group code reported for an
                    // earlier row is not written with this one.
                    m_GroupLinkCode = 0;
                    memoEDatas.Clear();

                    // ヘッダー部処理
                    if (bHeaderChk == true)
                    {
                        // Only the first non-empty line is taken as the header, whatever it
                        // contains.
                        bHeaderChk = false;
                        //マップ情報項目数チェック呼び出し
                        if (!this.CheckHeaderCount(strSplitLine))
                        {
                            pcea.ExecuteState = MemoExecuteState.HeaderCountError;
                            // The return still runs finally, which closes the databases and raises
                            // completion with this state; ErrorCount and Object are never assigned
                            // on this path.
                            return;
                        }
                        if (!this.CheckHeaderNames(strSplitLine, out bHeaderXY))
                        {
                            pcea.ExecuteState = MemoExecuteState.HeaderNameError;
                            return;
                        }
                        // The header line is neither validated as data nor inserted.
                        continue;
                    }
                    // データ処理

                    // データ項目チェック
                    strSplitLine = this.MakeUpLineData(strSplitLine, bHeaderXY);

                    // A row that fails any check is logged and skipped, and no marker or record is
                    // created for it. nErrors counts these skipped rows.
                    strChecked = CheckLineData(strSplitLine, nCount);
                    // MakeUpLineData padded the row beforehand, so the checks can read indexes up
                    // to 42 (or 44 with coordinates) without going out of range.
                    if (strChecked.Length > 0)
                    {
                        System.IO.File.AppendAllText(strErrorLogPath, strChecked, System.Text.Encoding.GetEncoding("Shift_JIS"));
                        nErrors++;
                        continue;
                    }

                    // The city check runs only after the field checks pass, so a row with both
                    // kinds of problem logs only its field errors.
                    strChecked = CheckCityData(strSplitLine, nCount);
                    if (strChecked.Length > 0)
                    {
                        System.IO.File.AppendAllText(strErrorLogPath, strChecked, System.Text.Encoding.GetEncoding("Shift_JIS"));
                        nErrors++;
                        continue;
                    }

                    // 座標データチェック
                    if (bHeaderXY)
                    {
                        // Once the header contains 経度 or 緯度, every row reads its point from
                        // columns 43 and 44, whatever column 41 holds.
                        CoordEnum = ImportDataCodeEnum.XYCheck;
                    }
                    else if (string.IsNullOrEmpty(strSplitLine[41]))
                    {
                        // An empty column 41 means no point is located, so the row gets no marker,
                        // though its record is still inserted.
                        CoordEnum = ImportDataCodeEnum.NoneCheck;
                    }
                    else
                    {
                        // No format error can occur here, because CheckLineData already rejected
                        // any row whose non-empty column 41 fails Int32.TryParse.
                        int kbn = Convert.ToInt32(strSplitLine[41]);
                        // A value that matches none of the cases leaves CoordEnum as it was for
                        // the previous row.
                        switch (kbn)
                        {
                            case (int)CCommonSet.HyouryuKbn.KojinGenbo:
                            case (int)CCommonSet.HyouryuKbn.LoghouKeisoku:
                            case (int)CCommonSet.HyouryuKbn.GazouKeisoku:
                                CoordEnum = ImportDataCodeEnum.NoneCheck;
                                break;
                            case (int)CCommonSet.HyouryuKbn.Syozaizu:
                                // 標準宅地ポイント番号指定
                                CoordEnum = ImportDataCodeEnum.HyojunCheck;
                                break;
                            case (int)CCommonSet.HyouryuKbn.KyuSyozaizu:
                                // 旧標準宅地ポイント番号指定
                                CoordEnum = ImportDataCodeEnum.OldHyojunCheck;
                                break;
                        }
                    }

                    // The marker label is always the trimmed column 2, even when column 42
                    // supplies the number used for the lookup.
                    memoPointName = CRsnMemoCommon.TrimDoubleQuote(strSplitLine[2]);
                    switch (CoordEnum)
                    {
                        case ImportDataCodeEnum.HyojunCheck:
                        case ImportDataCodeEnum.OldHyojunCheck:
                            // 所在図指定
                            memoPointName = CoordEnum == ImportDataCodeEnum.HyojunCheck ? strSplitLine[2] : strSplitLine[42];
                            // The lookup number is column 2 for HyojunCheck and column 42 for
                            // OldHyojunCheck, with quotes trimmed before the lookup.
                            memoPointName = CRsnMemoCommon.TrimDoubleQuote(memoPointName);
                            // GetHyojunXY returns (0,0) when the number is not in m_HYOJN or its
                            // EL cannot be split, and (0,0) later means no marker.
                            hyojunXY = GetHyojunXY(strBuff, memoPointName, hyojunDba, cityULayerDba);
                            // Puts the label back to column 2 after memoPointName was used to hold
                            // the lookup number.
                            memoPointName = CRsnMemoCommon.TrimDoubleQuote(strSplitLine[2]);
                            // ConvertMap gets the looked-up vertex only in the two lookup modes;
                            // coordinates from columns 43 and 44 take the CEN path instead.
                            convMap.ConvertMap(hyojunXY);
                            break;
                        case ImportDataCodeEnum.XYCheck:
                            // 座標指定
                            string strX = CRsnMemoCommon.TrimDoubleQuote(strSplitLine[43]);
                            // An empty coordinate is allowed and counts as 0. Only a non-empty
                            // value that Double.TryParse rejects causes the row to be skipped.
                            string strY = CRsnMemoCommon.TrimDoubleQuote(strSplitLine[44]);
                            double dX = 0.0;
                            double dY = 0.0;
                            if ((!string.IsNullOrEmpty(strX) && !Double.TryParse(strX, out dX)) ||
                                (!string.IsNullOrEmpty(strY) && !Double.TryParse(strY, out dY)))
                            {
                                // Logs both raw columns with a trailing newline; the row then
                                // counts in nErrors like any other skipped row.
                                System.IO.File.AppendAllText(strErrorLogPath, $"{nCount}行目 経度・緯度が不正です。:{strSplitLine[43]},{strSplitLine[44]}{Environment.NewLine}", System.Text.Encoding.GetEncoding("Shift_JIS"));
                                nErrors++;
                                continue;
                            }
                            // Convert.ToInt32 rounds to the nearest integer, with ties going to
                            // the even number: 139.5 becomes 140 and 138.5 becomes 138.
                            hyojunXY.X = Convert.ToInt32(dX);
                            hyojunXY.Y = Convert.ToInt32(dY);
                            // If either value is 0, the conversion is skipped and the values stay
                            // as parsed, so the positive-value test below suppresses the marker.
                            // For example, an empty 経度 gives X 0 and no marker, but the record is
                            // still inserted.
                            if (!(hyojunXY.X == 0 || hyojunXY.Y == 0))
                            {
                                CEN mEN = new CEN();
                                CEN mEN_M = new CEN();
                                // The rounded pair is joined as 「X,Y」, parsed into two CEN objects
                                // and formatted back through ENToENString before CMapCalc.ENtoXY
                                // returns the map vertex.
                                string strXY = hyojunXY.X + "," + hyojunXY.Y;
                                CEN.ENStringToEN(strXY, mEN, mEN_M);
                                hyojunXY = CMapCalc.ENtoXY(CEN.ENToENString(mEN, mEN_M));
                            }
                            break;
                        case ImportDataCodeEnum.NoneCheck:
                            // 未指定
                            hyojunXY.X = 0;
                            // Zeroing the shared vertex also clears any point an earlier row left
                            // in it, so the marker test below fails.
                            hyojunXY.Y = 0;
                            break;
                    }

                    // Both coordinates must be positive. A zero or negative value from any branch
                    // means no marker, but the record below is inserted anyway.
                    if (hyojunXY.X > 0 && hyojunXY.Y > 0)
                    {
                        m_RsnMemoCommon.CreateMemoULayer(hyojunXY, m_RsnCommon.MapCtrl1, memoPointName);
                    }

                    // Every row that passed the checks is inserted, with or without a marker; the
                    // current value of m_GroupLinkCode becomes its GROUPID.
                    this.InsertMemoRecordtoDatabase(m_CityInfo.PrefCode, strSplitLine, memoDba);
                    bNoneData = false;
                }

                // 市区町村情報がインポートするデータとして登録されていなかった場合
                if (!ExistsCode(memoDba, m_CityInfo.Code))
                {
                    // Checked once after the loop, so each run adds at most one IMPORT_CITY row
                    // for this city, none if it is already present, and does so even when no row
                    // was imported.
                    this.InportMemoCity(m_CityInfo, memoDba);
                }

                // The memo database is closed before CreateDeleteTextData, whose query opens that
                // same file itself through an IN clause. Setting memoDba to null stops finally
                // from closing it a second time.
                if (memoDba != null)
                {
                    memoDba.DBClose();
                    memoDba.Dispose();
                    memoDba = null;
                    System.Threading.Thread.Sleep(100);
                }
                Application.DoEvents();

                // 削除データ作成
                pea.Message = "削除データの出力を行っています...";
                // The pea object from the loop is reused, so Max and Value keep their last values
                // and only the message changes.
                this.OnProgress(pea);
                // Passes hyojunDba, the city database, as the source for the outer M_HYOJN query
                // and for R_SYUUSEIRITU.
                CreateDeleteTextData(hyojunDba, m_CityInfo.Code);

                // 最終チェック
                if (bNoneData)
                {
                    // ZeroData takes priority over Cancel: cancelling before the first row is
                    // inserted reports that there was no importable data.
                    pcea.ExecuteState = MemoExecuteState.ZeroData;
                }
                else if (pcea.ExecuteState != MemoExecuteState.Cancel)
                {
                    // Complate is reported even when some rows were skipped; how many is carried
                    // in ErrorCount.
                    pcea.ExecuteState = MemoExecuteState.Complate;
                }
                pcea.ErrorCount = nErrors;
                // The log path is passed even when no row failed; the completion handler shows it
                // only when the count is nonzero.
                pcea.Object = strErrorLogPath;
            }
            catch (Exception ex)
            {
                pcea.ExecuteState = MemoExecuteState.UnknownError;
                // Only the message is logged, when the log can be written. ErrorCount stays 0, so
                // the completion message does not add a count.
                try
                {
                    // Only the exception message is written, with no row number and no trailing
                    // newline.
                    System.IO.File.AppendAllText(strErrorLogPath, ex.Message, System.Text.Encoding.GetEncoding("Shift_JIS"));
                }
                catch (System.IO.IOException)
                {
                }
            }
            finally
            {
                // Detached first, so map edits after the import no longer change m_GroupLinkCode.
                m_RsnMemoCommon.MemoMapClient.UlayerEdit -= new UlayerEditEventHandler(MemoMapClient_UlayerEdit);

                m_RsnCommon.MapCtrl1.NotInvalidate = false;

                // 生成したデータベースを閉じる
                if (memoDba != null)
                {
                    // memoDba is normally already null by this point; this branch closes it only
                    // when the run ended before the close after the loop.
                    memoDba.DBClose();
                    memoDba.Dispose();
                    memoDba = null;
                }
                if (hyojunDba != null)
                {
                    hyojunDba.DBClose();
                    hyojunDba.Dispose();
                    hyojunDba = null;
                }
                if (cityULayerDba != null)
                {
                    cityULayerDba.DBClose();
                    cityULayerDba.Dispose();
                    cityULayerDba = null;
                }

                // メモ情報を再描画
                m_RsnMemoCommon.CreateMemoULayerCache();
                // Raised after all databases are closed. The completion handler shows the result
                // and closes the progress form, and returns only after the user dismisses the box.
                this.OnComplated(pcea);
                m_RsnMemoCommon.ShowMemoULayer(false);
                m_RsnMemoCommon.ShowMemoULayer(true);

                // 現在のクライアントIDを戻す
                m_RsnCommon.MapCtrl1.DefaultMapClientID = startMapClientID;
                // Restored last, after the memo layer has been shown again while the memo client
                // was still the default.
                m_RsnCommon.MapCtrl1.UGroupEditMode = startEditMode;
            }
        }

        /// <summary>
        /// 削除データファイルの作成を行います。
        /// </summary>
        public void CreateDeleteTextData(CDBAccess dba, int cityCode)
        {
            string strKikan1;
            string strKikan2;
            string strKikan3;

            // The file is written in the same directory as the import file.
            string deleteTextFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(this.m_ImportMemoTextFile), "削除データ.txt");
            List<string> deleteLogLine = new List<string>();
            StringBuilder sb = new StringBuilder();

            try
            {
                // Fills the three period labels used in the header's rate and price columns.
                GetJitenKikan(dba, out strKikan1, out strKikan2, out strKikan3);

                // Selects the M_HYOJN rows whose 標準宅地番号 is neither the 標準宅地番号 of a memo row with
                // 選定区分 1 or 3, nor the 旧標準宅地番号 of a memo row with 選定区分 2 or 4. HYOJN_MEMO is read
                // from the memo database file through IN, and its rows are not filtered by city.
                sb.Append("Select * From M_HYOJN As A Where Not Exists ( Select * From ( Select * From HYOJN_MEMO As B In '");
                sb.Append(m_RsnMemoCommon.MemoDatabasePath);
                sb.Append("' Where 選定区分 = ");
                sb.Append(1);
                sb.Append(" or 選定区分 = ");
                sb.Append(3);
                sb.Append(" ) Where A.標準宅地番号 = B.標準宅地番号 )");

                sb.Append(" And Not Exists ( Select * From ( Select * From HYOJN_MEMO As B In '");
                sb.Append(m_RsnMemoCommon.MemoDatabasePath);
                sb.Append("' Where 選定区分 = ");
                sb.Append(2);
                sb.Append(" or 選定区分 = ");
                sb.Append(4);
                sb.Append(" ) Where A.標準宅地番号 = B.旧標準宅地番号 );");

                // Each record is followed by its own NewLine entry, so the list holds two items
                // per row.
                using (DataTable hyojunTable = dba.GetDataTable(sb.ToString()))
                {
                    foreach (DataRow row in hyojunTable.Rows)
                    {
                        deleteLogLine.Add(GetDeleteTextRecord(row));
                        deleteLogLine.Add(Environment.NewLine);
                    }
                }

                // With nothing to list, the method returns before deleting anything, so a
                // 削除データ.txt left by an earlier run stays in place.
                if (deleteLogLine.Count == 0)
                {
                    // 対象レコードがない場合
                    return;
                }

                // sb is cleared and reused for the header line after the query text.
                sb.Length = 0;
                sb.Append("標準宅地番号");
                sb.Append(",");
                sb.Append("標準宅地番号(新)");
                sb.Append(",");
                sb.Append("基準・標準宅地コード");
                sb.Append(",");
                sb.Append("基準・標準宅地項目");
                sb.Append(",");
                sb.Append("所在");
                sb.Append(",");
                sb.Append("用途地区区分コード");
                sb.Append(",");
                sb.Append("用途地区項目");
                sb.Append(",");
                sb.Append("価格(円/㎡)");
                sb.Append(",");
                sb.Append("時点修正率期間コード");
                sb.Append(",");
                // The three labels come from GetJitenKikan and are 「不明」 when R_SYUUSEIRITU has
                // fewer than two rows.
                sb.Append("時点修正率(" + strKikan1.Trim() + ")");
                sb.Append(",");
                sb.Append("時点修正価格(" + strKikan1.Trim() + ")");
                sb.Append(",");
                sb.Append("時点修正率(" + strKikan2.Trim() + ")");
                sb.Append(",");
                sb.Append("時点修正価格(" + strKikan2.Trim() + ")");
                sb.Append(",");
                sb.Append("時点修正率(" + strKikan3.Trim() + ")");
                sb.Append(",");
                sb.Append("時点修正価格(" + strKikan3.Trim() + ")");
                sb.Append(",");
                sb.Append("状況類似地域番号");
                // The header has 16 columns, matching the 16 fields that GetDeleteTextRecord
                // writes for each row.
                sb.Append(Environment.NewLine);

                string header = sb.ToString();

                // The file is replaced rather than extended: it is deleted, then the header and
                // each list item are appended in separate calls, and each call opens the file
                // again.
                if (System.IO.File.Exists(deleteTextFile))
                {
                    System.IO.File.Delete(deleteTextFile);
                }
                // Encoding names are matched without regard to case, so 「Shift_Jis」 gives the same
                // Shift_JIS encoding used elsewhere.
                System.IO.File.AppendAllText(deleteTextFile, header, System.Text.Encoding.GetEncoding("Shift_Jis"));

                deleteLogLine.ForEach(logLine =>
                {
                    System.IO.File.AppendAllText(deleteTextFile, logLine, System.Text.Encoding.GetEncoding("Shift_Jis"));
                });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region プライベート メソッド
        /// <summary>
        /// データベースのレコードから、削除記録文字列を生成します。
        /// </summary>
        /// <param name="row">データベースのレコード</param>
        /// <returns>削除記録文字列</returns>
        private string GetDeleteTextRecord(DataRow row)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // The field order must follow the header in CreateDeleteTextData; the second
                // field, the new number, is always left empty.
                sb.Append(row["標準宅地番号"].ToString());
                sb.Append(",");
                sb.Append("");
                sb.Append(",");
                // 基準宅地FLG is written twice: first as stored, then as the text TakuCodeToString
                // returns for it.
                sb.Append(row["基準宅地FLG"].ToString());
                sb.Append(",");
                // 地区区分 gets the same pair below, its raw code followed by the YoutoCodeToString
                // text.
                sb.Append(CRsnAttCmn.TakuCodeToString(row["基準宅地FLG"].ToString()));
                sb.Append(",");
                sb.Append(row["住所"].ToString());
                sb.Append(",");
                sb.Append(row["地区区分"].ToString());
                sb.Append(",");
                sb.Append(CRsnAttCmn.YoutoCodeToString(row["地区区分"].ToString()));
                sb.Append(",");
                // A DBNull value becomes an empty string through ToString, so missing data gives
                // an empty column. Values are written without quotes.
                sb.Append(row["価格"].ToString());
                sb.Append(",");
                sb.Append(row["時点修正率FLG"].ToString());
                sb.Append(",");
                sb.Append(row["時点修正率1"].ToString());
                sb.Append(",");
                sb.Append(row["時点修正1価格"].ToString());
                sb.Append(",");
                sb.Append(row["時点修正率2"].ToString());
                sb.Append(",");
                sb.Append(row["時点修正2価格"].ToString());
                sb.Append(",");
                sb.Append(row["時点修正率3"].ToString());
                sb.Append(",");
                sb.Append(row["時点修正3価格"].ToString());
                sb.Append(",");
                sb.Append(row["状況類似番号"].ToString());
                return sb.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads up to two R_SYUUSEIRITU rows with the highest CODE, picks one to supply three
        /// period labels, and returns that row's CODE as text.
        /// </summary>
        private string GetJitenKikan(CDBAccess dba, out string kikan1, out string kikan2, out string kikan3)
        {
            string strCode;
            DataTable table;
            DataRow row;
            // Returned unchanged when fewer than two rows come back.
            string hyojunKBN = "1";

            // 期間取得
            table = dba.GetDataTable("SELECT TOP 2 * FROM R_SYUUSEIRITU ORDER BY CODE DESC");
            kikan1 = "";
            kikan2 = "";
            kikan3 = "";
            try
            {
                // A table with exactly one row is treated like an empty one: all three labels
                // become 「不明」 and 1 is returned.
                if (table.Rows.Count >= 2)
                {
                    strCode = table.Rows[0]["期間１"].ToString();
                    // When the newest row's 期間１ starts with H11, the second row is used instead. A
                    // value shorter than three characters, including an empty one from DBNull,
                    // makes Substring throw, and that exception is rethrown.
                    if (strCode.Substring(0, 3) == "H11")
                    {
                        row = table.Rows[1];
                    }
                    else
                    {
                        row = table.Rows[0];
                    }
                    // The CODE of whichever row was chosen is the return value; the three labels
                    // come from the same row.
                    hyojunKBN = row["CODE"].ToString();
                    kikan1 = row["期間１"].ToString();
                    kikan2 = row["期間2"].ToString();
                    kikan3 = row["期間3"].ToString();
                }
                else
                {
                    kikan1 = "不明";
                    kikan2 = "不明";
                    kikan3 = "不明";
                }

                return hyojunKBN;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// SQL文字列リテラルに埋め込む値の単一引用符をエスケープします。
        /// </summary>
        /// <param name="value">埋め込む値</param>
        /// <returns>エスケープ済みの値</returns>
        private static string EscapeSqlText(string value)
        {
            // Doubling single quotes keeps a value inside its SQL literal, so 「it's」 becomes
            // 「it''s」. A null value becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// データベースに標準宅地メモ価格データを登録します。
        /// </summary>
        /// <param name="prefCode">県コード</param>
        /// <param name="strSplitLine">登録する標準宅地メモ価格データ情報(分割済)</param>
        /// <param name="hyojunDba">メモ価格DBアクセスオブジェクト</param>
        public void InsertMemoRecordtoDatabase(int prefCode, string[] strSplitLine, CDBAccess hyojunDba)
        {
            // CSVの1レコードを引数に受け取り、標準宅地、メモ価格地宅地が１レコード分を生成し、DBに格納
            StringBuilder sb = new StringBuilder();
            try
            {
                // No column list is given, so the 45 values must follow the column order of
                // HYOJN_MEMO exactly: prefCode, column 0, GROUPID, then columns 1 to 42. Columns
                // 43 and 44 are not stored.
                sb.Append("Insert Into HYOJN_MEMO Values ( ");
                sb.Append(prefCode);
                sb.Append(", ");
                // Column 0 has no null check here. In ExecuteProcess, CheckCityData has already
                // required it to parse and to equal the city code.
                sb.Append(Convert.ToInt32(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[0])));
                sb.Append(", ");
                // 0 means no group code was reported for this row, and it is stored as null.
                sb.Append(m_GroupLinkCode == 0 ? "null" : m_GroupLinkCode.ToString()); // GROUPID
                sb.Append(", ");
                // Text columns are always quoted, so an empty value is stored as an empty string,
                // never null. Surrounding double quotes are trimmed and single quotes are doubled
                // first.
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[1])) + "'");
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[2])) + "'");
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[3])) + "'");
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[4])) + "'");
                sb.Append(", ");
                // For numeric columns, an empty value gives null; anything else is trimmed and
                // converted. ExecuteProcess has already tested the untrimmed text with TryParse,
                // so a quoted number never arrives here from it.
                if (String.IsNullOrEmpty(strSplitLine[5]))
                {
                    sb.Append("null");
                }
                else
                {
                    // Column 5 passed an Int16 check in CheckLineData, so its value lies between
                    // -32768 and 32767 even though it is converted as Int32.
                    sb.Append(Convert.ToInt32(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[5])));
                }
                sb.Append(", ");
                if (String.IsNullOrEmpty(strSplitLine[6]))
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append(Convert.ToInt32(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[6])));
                }
                sb.Append(", ");
                if (String.IsNullOrEmpty(strSplitLine[7]))
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append(Convert.ToInt32(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[7])));
                }
                sb.Append(", ");
                if (String.IsNullOrEmpty(strSplitLine[8]))
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append(Convert.ToInt32(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[8])));
                }
                sb.Append(", ");
                if (String.IsNullOrEmpty(strSplitLine[9]))
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append(Convert.ToInt32(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[9])));
                }
                sb.Append(", ");
                if (String.IsNullOrEmpty(strSplitLine[10]))
                {
                    sb.Append("null");
                }
                else
                {
                    // Convert.ToSingle narrows the value to float precision, about seven
                    // significant digits, before it is formatted into the SQL text.
                    sb.Append(Convert.ToSingle(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[10])));
                }
                sb.Append(", ");
                if (String.IsNullOrEmpty(strSplitLine[11]))
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append(Convert.ToSingle(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[11])));
                }
                sb.Append(", ");
                if (String.IsNullOrEmpty(strSplitLine[12]))
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append(Convert.ToSingle(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[12])));
                }
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[13])) + "'");
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[14])) + "'");
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[15])) + "'");
                sb.Append(", ");
                if (String.IsNullOrEmpty(strSplitLine[16]))
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append(Convert.ToInt32(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[16])));
                }
                sb.Append(", ");
                if (String.IsNullOrEmpty(strSplitLine[17]))
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append(Convert.ToInt32(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[17])));
                }
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[18])) + "'");
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[19])) + "'");
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[20])) + "'");
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[21])) + "'");
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[22])) + "'");
                sb.Append(", ");
                if (String.IsNullOrEmpty(strSplitLine[23]))
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append(Convert.ToInt32(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[23])));
                }
                sb.Append(", ");
                if (String.IsNullOrEmpty(strSplitLine[24]))
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append(Convert.ToInt32(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[24])));
                }
                sb.Append(", ");
                if (String.IsNullOrEmpty(strSplitLine[25]))
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append(Convert.ToSingle(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[25])));
                }
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[26])) + "'");
                sb.Append(", ");
                if (String.IsNullOrEmpty(strSplitLine[27]))
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append(Convert.ToSingle(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[27])));
                }
                sb.Append(", ");
                if (String.IsNullOrEmpty(strSplitLine[28]))
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append(Convert.ToSingle(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[28])));
                }
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[29])) + "'");
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[30])) + "'");
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[31])) + "'");
                sb.Append(", ");
                if (String.IsNullOrEmpty(strSplitLine[32]))
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append(Convert.ToSingle(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[32])));
                }
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[33])) + "'");
                sb.Append(", ");
                if (String.IsNullOrEmpty(strSplitLine[34]))
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append(Convert.ToSingle(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[34])));
                }
                sb.Append(", ");
                if (String.IsNullOrEmpty(strSplitLine[35]))
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append(Convert.ToSingle(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[35])));
                }
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[36])) + "'");
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[37])) + "'");
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[38])) + "'");
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[39])) + "'");
                sb.Append(", ");
                if (String.IsNullOrEmpty(strSplitLine[40]))
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append(Convert.ToInt32(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[40])));
                }
                sb.Append(", ");
                if (String.IsNullOrEmpty(strSplitLine[41]))
                {
                    sb.Append("null");
                }
                else
                {
                    // Column 41 is stored as given; it is the same value that chose the coordinate
                    // mode in ExecuteProcess.
                    sb.Append(Convert.ToInt32(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[41])));
                }
                sb.Append(", ");
                sb.Append("'" + EscapeSqlText(CRsnMemoCommon.TrimDoubleQuote(strSplitLine[42])) + "'");
                sb.Append(");");


                // One statement runs per row. An exception here ends the loop through the catch in
                // ExecuteProcess, and the run finishes as UnknownError.
                hyojunDba.ExecuteNonQuery(sb.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// データベースに標準宅地メモ価格インポート市区町村を登録します。
        /// </summary>
        /// <param name="info">市区町村情報</param>
        /// <param name="hyojunDba">メモ価格DBアクセスオブジェクト</param>
        private void InportMemoCity(CCityInfo info, CDBAccess hyojunDba)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // Values follow the IMPORT_CITY column order: Code, PrefCode and CityCode as
                // numbers, then the prefecture and city names as escaped text.
                sb.Append("Insert Into IMPORT_CITY Values( ");
                sb.Append(info.Code);
                sb.Append(", ");
                sb.Append(info.PrefCode);
                sb.Append(", ");
                sb.Append(info.CityCode);
                sb.Append(", '");
                sb.Append(EscapeSqlText(info.PrefName));
                sb.Append("', '");
                sb.Append(EscapeSqlText(info.CityName));
                sb.Append("' );");

                hyojunDba.ExecuteNonQuery(sb.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// データベースに市区町村コードがあるか確認します。
        /// </summary>
        /// <param name="hyojunDba">標準宅地DBアクセスオブジェクト</param>
        /// <param name="code">検索するコード</param>
        /// <returns>True：ある、False：なし</returns>
        private bool ExistsCode(CDBAccess hyojunDba, int code)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // Counts matching rows instead of fetching one; any count above zero means the
                // code is present.
                sb.Append("Select Count(*) From IMPORT_CITY Where Code = ");
                sb.Append(code);
                sb.Append(";");
                int cnt = hyojunDba.ExecuteScalar(sb.ToString());
                return (cnt > 0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 地図クライアントのURを取得します。
        /// </summary>
        /// <param name="strLine">CSVファイルの行</param>
        /// <param name="hyojunCode">標準宅地番号</param>
        /// <param name="cityDba">市区町村標準宅地DBオブジェクト</param>
        /// <param name="cityULayerDba">市区町村地図情報DBオブジェクト</param>
        /// <returns></returns>
        private IVertex GetHyojunXY(string strLine, string hyojunCode, CDBAccess cityDba, CDBAccess cityULayerDba)
        {
            string strEL = "";
            int sheetNo = 0;
            UFigureType type = 0;
            int linkCode = 0;
            string strSQL;
            CIRect hyojunRect = new CIRect();

            try
            {
                // Looks up the point's EL link code by its number, which is compared as text, with
                // quotes doubled.
                strSQL = "Select EL From m_HYOJN Where 標準宅地番号 = '" + EscapeSqlText(hyojunCode) + "';";
                using (DataTable table = cityDba.GetDataTable(strSQL))
                {
                    // Only the first matching row is used.
                    if (table.Rows.Count > 0)
                    {
                        strEL = table.Rows[0][0].ToString();
                    }
                }
                // No matching row, or an empty EL, yields (0,0), which ExecuteProcess treats as
                // having no location.
                if (string.IsNullOrEmpty(strEL))
                {
                    return new CIVertex(0, 0);
                }

                // SepLinkCode splits EL into a sheet number, a figure type and a link code; a
                // false result also yields (0,0).
                if (!CULayCommon.SepLinkCode(strEL, ref sheetNo, ref type, ref linkCode))
                {
                    return new CIVertex(0, 0);
                }

                // The table names are built from the sheet number, so sheet 3 queries Symbol3 and
                // Group3_EL. The subquery takes the Code of the TYPE 8 Group row with this link
                // code, and the Symbol row with that LINKCODE supplies the rectangle.
                strSQL = "Select RCLEFT, RCTOP, RCRIGHT, RCBOTTOM From Symbol" + sheetNo + " Where LINKCODE = ";
                strSQL += "(Select Code From Group" + sheetNo + "_EL Where TYPE = " + 8 + " And LinkCode = ";
                strSQL += linkCode + ");";
                using (DataTable table = cityULayerDba.GetDataTable(strSQL))
                {
                    // If no symbol row matches, the rectangle keeps whatever values the CIRect
                    // constructor gave it.
                    if (table.Rows.Count > 0)
                    {
                        hyojunRect.Top = Convert.ToInt32(table.Rows[0]["RCTOP"]);
                        hyojunRect.Bottom = Convert.ToInt32(table.Rows[0]["RCBOTTOM"]);
                        hyojunRect.Left = Convert.ToInt32(table.Rows[0]["RCLEFT"]);
                        hyojunRect.Right = Convert.ToInt32(table.Rows[0]["RCRIGHT"]);
                    }
                }

                // The returned point is the rectangle's centre as computed by GetCenter.
                return hyojunRect.GetCenter();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        #region ﾁｪｯｸ
        /// <summary>
        /// データベースの項目数を使用して、ヘッダーの項目数が正しいかチェックします。
        /// </summary>
        /// <param name="strLine">CSVファイルの行</param>
        /// <returns>True：OK、False：NG</returns>
        private bool CheckHeaderCount(string[] strLine)
        {
            // Only a minimum is enforced and extra columns are allowed: with 43 definitions, a
            // header of 45 names passes and one of 42 fails with HeaderCountError.
            try
            {
                // データベースで定義したフィールド数よりも、ヘッダーのフィールド数が少ない場合
                if (strLine.Length < m_RsnMemoCommon.HEADER_DEFINITIONS.Count)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// ヘッダーの項目名を確認し、経度・緯度の項目があるか判定します。
        /// </summary>
        /// <param name="strLine">CSVファイルの行</param>
        /// <param name="bXYHeader">経度、緯度の項目があるか</param>
        /// <returns>True：OK、False：NG</returns>
        private bool CheckHeaderNames(string[] strLine, out bool bXYHeader)
        {
            string strHeaderName = "";
            bXYHeader = false;
            try
            {
                for (int i = 0; i < strLine.Length; i++)
                {
                    // Either name alone is enough. Names are compared after TrimDoubleQuote, so a
                    // quoted 「"経度"」 also matches.
                    strHeaderName = CRsnMemoCommon.TrimDoubleQuote(strLine[i]);
                    if (strHeaderName == "経度" || strHeaderName == "緯度")
                    {
                        bXYHeader = true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // The header names are not compared with HEADER_DEFINITIONS; the method returns true
            // whenever no exception occurs, and bXYHeader carries the result.
            return true;
        }

        /// <summary>
        /// 地図情報データが指定されているか判断して、値が不足している場合は補完します。
        /// </summary>
        /// <param name="strLine">標準宅地メモ価格データの行</param>
        /// <param name="bXYHeader">地図情報デ－タが指定されているか</param>
        /// <returns></returns>
        private string[] MakeUpLineData(string[] strLine, bool bXYHeader)
        {
            List<string> tmpLine = new List<string>(strLine);
            int nMakeUpNumber;

            // For example, without coordinates a 40-field row gets three empty strings to reach
            // 43; with coordinates a 44-field row gets one to reach 45.
            if (bXYHeader)
            {
                nMakeUpNumber = 45;
            }
            else
            {
                nMakeUpNumber = 43;
            }
            if (strLine.Length >= nMakeUpNumber)
            {
                // Rows that are already long enough are returned unchanged; fields beyond the ones
                // read later are ignored.
                return strLine;
            }
            try
            {
                int nCount = tmpLine.Count;
                for (int i = nCount; i < nMakeUpNumber; i++)
                {
                    tmpLine.Add("");
                }
                return tmpLine.ToArray();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 標準宅地メモ価格データが正しいか確認します。
        /// </summary>
        /// <param name="strLine">標準宅地メモ価格データの行</param>
        /// <param name="lineNo">ログ表示用の行番号</param>
        /// <returns>エラー情報表示用文字列</returns>
        private string CheckLineData(string[] strLine, int lineNo)
        {
            // 項目ごとに、正しいか確認
            StringBuilder logBuilder = new StringBuilder();
            string strItem = null;
            CMemoHeaderDefinition definition = null;
            short checkShort = 0;
            int checkInt = 0;
            double checkDouble = 0.0;
            string strRet;
            try
            {
                // Every column is checked and all messages are concatenated, so one row can add
                // several entries to the log. ExecuteProcess skips the row whenever the result is
                // not empty.
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[0]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[0];
                // Text columns are measured in characters, after TrimDoubleQuote, against the
                // definition's TextLength.
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[1]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[1];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[2]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[2];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                // Column 2 is the only column that must not be empty; it is the point name and the
                // lookup number used in ExecuteProcess.
                if (string.IsNullOrEmpty(strItem))
                {
                    logBuilder.Append($"{lineNo}行目 {definition.HeaderName}が不正です。空白は無効です。");
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[3]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[3];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[4]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[4];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                // Numeric columns are tested on the untrimmed text and may be empty. Column 5 must
                // fit Int16, so 40000 fails because the limit is 32767.
                strItem = strLine[5];
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[5];
                if (!String.IsNullOrEmpty(strItem) && !Int16.TryParse(strItem, out checkShort))
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = strLine[6];
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[6];
                // The Int32 columns here and below follow the same rule: an empty value passes,
                // and anything Int32.TryParse rejects is logged.
                if (!String.IsNullOrEmpty(strItem) && !Int32.TryParse(strItem, out checkInt))
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = strLine[7];
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[7];
                if (!String.IsNullOrEmpty(strItem) && !Int32.TryParse(strItem, out checkInt))
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = strLine[8];
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[8];
                if (!String.IsNullOrEmpty(strItem) && !Int32.TryParse(strItem, out checkInt))
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = strLine[9];
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[9];
                if (!String.IsNullOrEmpty(strItem) && !Int32.TryParse(strItem, out checkInt))
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = strLine[10];
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[10];
                // Double columns accept any text Double.TryParse can read in the current culture.
                if (!String.IsNullOrEmpty(strItem) && !Double.TryParse(strItem, out checkDouble))
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = strLine[11];
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[11];
                if (!String.IsNullOrEmpty(strItem) && !Double.TryParse(strItem, out checkDouble))
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = strLine[12];
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[12];
                if (!String.IsNullOrEmpty(strItem) && !Double.TryParse(strItem, out checkDouble))
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[13]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[13];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[14]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[14];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[15]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[15];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = strLine[16];
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[16];
                if (!String.IsNullOrEmpty(strItem) && !Int32.TryParse(strItem, out checkInt))
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = strLine[17];
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[17];
                if (!String.IsNullOrEmpty(strItem) && !Int32.TryParse(strItem, out checkInt))
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[18]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[18];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[19]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[19];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[20]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[20];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[21]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[21];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[22]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[22];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = strLine[23];
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[23];
                if (!String.IsNullOrEmpty(strItem) && !Int32.TryParse(strItem, out checkInt))
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = strLine[24];
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[24];
                if (!String.IsNullOrEmpty(strItem) && !Int32.TryParse(strItem, out checkInt))
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = strLine[25];
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[25];
                if (!String.IsNullOrEmpty(strItem) && !Double.TryParse(strItem, out checkDouble))
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[26]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[26];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = strLine[27];
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[27];
                if (!String.IsNullOrEmpty(strItem) && !Double.TryParse(strItem, out checkDouble))
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = strLine[28];
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[28];
                if (!String.IsNullOrEmpty(strItem) && !Double.TryParse(strItem, out checkDouble))
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[29]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[29];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[30]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[30];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[31]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[31];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = strLine[32];
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[32];
                if (!String.IsNullOrEmpty(strItem) && !Double.TryParse(strItem, out checkDouble))
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[33]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[33];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = strLine[34];
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[34];
                if (!String.IsNullOrEmpty(strItem) && !Double.TryParse(strItem, out checkDouble))
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = strLine[35];
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[35];
                if (!String.IsNullOrEmpty(strItem) && !Double.TryParse(strItem, out checkDouble))
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[36]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[36];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[37]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[37];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[38]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[38];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[39]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[39];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = strLine[40];
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[40];
                if (!String.IsNullOrEmpty(strItem) && !Int32.TryParse(strItem, out checkInt))
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                // This is the value ExecuteProcess later converts to choose the coordinate mode.
                strItem = strLine[41];
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[41];
                if (!String.IsNullOrEmpty(strItem) && !Int32.TryParse(strItem, out checkInt))
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }
                strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[42]);
                definition = m_RsnMemoCommon.HEADER_DEFINITIONS[42];
                if (strItem.Length > definition.TextLength)
                {
                    logBuilder.Append(GetImportDataErrorLog(definition, strItem, lineNo));
                }

                // Columns 43 and 44 are not checked here; ExecuteProcess validates them when it
                // reads coordinates.
                strRet = logBuilder.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return strRet;
        }

        /// <summary>
        /// 集計データがインポートするものか判断するため、チェックします。
        /// </summary>
        /// <param name="strLine">標準宅地メモ価格データの行</param>
        /// <param name="lineNo">ログ表示用の行番号</param>
        /// <returns>エラー情報表示用文字列</returns>
        private string CheckCityData(string[] strLine, int lineNo)
        {
            int nCode = 0;
            string strItem = CRsnMemoCommon.TrimDoubleQuote(strLine[0]);
            try
            {
                // The trimmed column 0 must parse and equal m_CityInfo.Code; with Code 1234, both
                // 「1234」 and 「"1234"」 pass.
                if (!string.IsNullOrEmpty(strItem) && Int32.TryParse(strItem, out nCode))
                {
                    if (nCode == m_CityInfo.Code)
                    {
                        return "";
                    }
                }
                // Text that does not parse leaves nCode at 0, so the message then shows :0 instead
                // of the text that was read.
                return $"{lineNo}行目 市区町村コードが一致しません。:{nCode}{Environment.NewLine}";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 標準宅地メモ価格チェックで、エラーとなった場合のログ用文字列を生成します。
        /// </summary>
        /// <param name="def">定義データ</param>
        /// <param name="checkData">正しくない確認する</param>
        /// <param name="lineNo">ログ表示用の行番号</param>
        /// <returns>エラー情報表示用文字列</returns>
        private string GetImportDataErrorLog(CMemoHeaderDefinition def, string checkData, int lineNo)
        {
            StringBuilder sb = new StringBuilder();

            // Text definitions include the allowed length in the message, the three numeric types
            // give a plain message, and any other type adds nothing but the newline.
            switch (def.HeaderDataType)
            {
                case HeaderDataType.Text:
                    sb.Append($"{lineNo}行目 {def.HeaderName}が不正です。({def.TextLength}までの文字数):{checkData}");
                    break;
                case HeaderDataType.Short:
                case HeaderDataType.Integer:
                case HeaderDataType.Float:
                    sb.Append($"{lineNo}行目 {def.HeaderName}が不正です。:{checkData}");
                    break;
            }
            // Every entry ends with a newline, so the messages CheckLineData concatenates appear
            // one per line in the log.
            sb.Append(Environment.NewLine);

            return sb.ToString();
        }

        #endregion
        #endregion
    }
}
