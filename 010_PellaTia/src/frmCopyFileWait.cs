/*
 * A modal wait dialog that copies a source working folder into a freshly emptied destination
 * folder and then rewrites per-city attribute files, showing progress and allowing cancel. The
 * work runs on the UI thread: Load starts a 1 ms timer whose first tick calls CopyMain, and the
 * loops call Application.DoEvents so the bar repaints and the Cancel button can set m_bExit, which
 * the loops check after each item. CopyMain runs CopyInit, CopyFileRoop and Mdb_AttWrieteRoop in
 * that order and stops at the first stage that returns cancel (1) or failure (-1). The outcome is
 * left in TorrorexResult for the caller once the form closes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Management;
using System.IO;
using System.Text.RegularExpressions;

namespace PellaTia
{
    /// <summary>
    /// 提出作業ワークグループ作成の待機画面
    /// </summary>
    public class frmCopyFileWait : System.Windows.Forms.Form
    {

        /// <summary>作業ワークフォルダ</summary>
        private CRsnBaseData m_TorrorexBaseData;

        /// <summary>抽出元の調査対象保存作業ワークグループ名</summary>
        private string m_SrcSourceFolder;

        /// <summary>保存先の提出作業ワークグループ名</summary>
        private string m_DestSourceFolder;

        /// <summary>中止のフラグ</summary>
        private bool m_bExit;

        /// <summary>コピーの結果</summary>
        private CopyFileWaitEnum m_TorrorexResult;

        /// <summary>ツリー取得・フィルター</summary>
        private CFileTree m_tree;

        //データベース用
        private DBCommon m_DBCommon;

        private System.Windows.Forms.ProgressBar pgbProcess;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Button btnCancel;

        private System.ComponentModel.IContainer components;

        /// <summary>コピーの結果</summary>
        public CopyFileWaitEnum TorrorexResult
        {
            get { return m_TorrorexResult; }
        }

        /// <summary>抽出元の調査対象保存作業ワークグループ名</summary>
        public string SrcSourceFolder
        {
            get { return this.m_SrcSourceFolder; }
            set { this.m_SrcSourceFolder = value; }
        }

        /// <summary>保存先の提出作業ワークグループ名</summary>
        public string DestSourceFolder
        {
            get { return this.m_DestSourceFolder; }
            set { this.m_DestSourceFolder = value; }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="TorrorexBaseData"></param>
        public frmCopyFileWait(CRsnBaseData TorrorexBaseData)
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();

            m_TorrorexBaseData = TorrorexBaseData;

            m_DBCommon = new DBCommon();

            // The timer stays off until Load, so the work cannot start before the form is loading.
            timer1.Enabled = false;

            this.Text = "データグループ管理プログラム";
            this.Load += new EventHandler(frmCopyFileWait_Load);

            // Success is only the starting value; the tick replaces it with the actual outcome.
            m_TorrorexResult = CopyFileWaitEnum.Success;

            this.Text = "平成24年度評価センター提供用作業データ作成";
        }

        /// <summary>処理後の後片付け</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pgbProcess = new System.Windows.Forms.ProgressBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pgbProcess
            // 
            this.pgbProcess.Location = new System.Drawing.Point(24, 24);
            this.pgbProcess.Name = "pgbProcess";
            this.pgbProcess.Size = new System.Drawing.Size(288, 16);
            this.pgbProcess.TabIndex = 11;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(128, 48);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 24);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "中止";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(40, 8);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(240, 16);
            this.lblInfo.TabIndex = 13;
            this.lblInfo.Text = "準備中";
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmCopyFileWait
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(328, 75);
            this.ControlBox = false;
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.pgbProcess);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCopyFileWait";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmCopyFileWait";
            this.Closed += new System.EventHandler(this.frmCopyFileWait_Closed);
            this.ResumeLayout(false);

        }

        private void frmCopyFileWait_Load(object sender, System.EventArgs e)
        {
            //フォームロード時にタイマーイベントを発生させる
            timer1.Enabled = true;
            // The tick is handled only after Load returns and the message loop runs again, so the
            // copy begins once the form is up.
            timer1.Interval = 1;
        }

        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // Turning the timer off first keeps the tick from firing again while the DoEvents
            // calls inside CopyMain pump messages, which would start the whole copy a second time.
            timer1.Enabled = false;
            //中止フラグをクリア
            m_bExit = false;

            // CopyMain returns 0 when done, 1 when cancelled by the user and -1 on failure. The
            // form closes in every case, and the caller reads TorrorexResult.
            switch (CopyMain())
            {
                case 0:
                    m_TorrorexResult = CopyFileWaitEnum.Success;
                    if (m_TorrorexBaseData.AttMakeType == AttMakeTypeEnum.TypeOld)
                    {
                        if (DialogResult.Yes == MessageBox.Show(this, "処理が終了しました。削除の処理をした属性別のリストを出力しますか？", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                        {
                            // Lets the form repaint after the question box closes and before the
                            // folder dialog opens.
                            Application.DoEvents();
                            string LogOutPath;
                            if (true == LogFolderBrowserDialog(out LogOutPath))
                            {
                                //ログ出力
                                this.Cursor = Cursors.WaitCursor;
                                // The saved notice appears only when LogWrite returns true; the
                                // wait cursor is restored either way.
                                if (true == m_TorrorexBaseData.LogWrite(false, LogOutPath))
                                {
                                    MessageBox.Show(this, "リストを保存しました。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                this.Cursor = Cursors.Default;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(this, "処理が終了しました。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    break;
                case 1:
                    m_TorrorexResult = CopyFileWaitEnum.Cancel;
                    //キャンセルした場合は作業フォルダを消す
                    m_TorrorexBaseData.RsnK_DeleteIdentity(m_TorrorexBaseData.SubmitWorkIdentity);
                    break;
                default:
                    // Any value other than 0 or 1 counts as an error; CopyMain yields -1 for a
                    // missing source folder, a failure to empty or create the destination, an
                    // IOException while copying, or an exception from a city entry.
                    m_TorrorexResult = CopyFileWaitEnum.Err;
                    //エラーが発生
                    MessageBox.Show("提出作業ワークグループ作成に失敗しました。", this.Text);
                    break;
            }

            // The form closes after its single run in every branch, success, cancel or error
            // alike.
            Close();
        }

        /// <summary>
        /// ログ保存用のフォルダを指定してもらう
        /// </summary>
        /// <param name="Outpath"></param>
        /// <returns></returns>
        private bool LogFolderBrowserDialog(out string Outpath)
        {
            // The Log folder under the startup path is created if missing so it can serve as the
            // dialog's starting selection.
            string ApPath = Path.Combine(Application.StartupPath, "Log");
            FolderBrowserDialog fd = new FolderBrowserDialog();

            //初期フォルダの設定
            fd.RootFolder = System.Environment.SpecialFolder.Desktop;
            ApPath = Path.Combine(Application.StartupPath, "Log");

            // Set before the dialog so Outpath is an empty string whenever false is returned.
            Outpath = "";

            //フォルダが無ければ作成
            if (false == Directory.Exists(ApPath))
            {
                Directory.CreateDirectory(ApPath);
            }

            fd.SelectedPath = ApPath;
            fd.ShowNewFolderButton = false;
            fd.Description = "リストを出力するフォルダを指定してください。";
            // This later assignment wins, so the dialog does show the new-folder button.
            fd.ShowNewFolderButton = true;

            if (DialogResult.OK == fd.ShowDialog(this))
            {
                Outpath = fd.SelectedPath;
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// コピー制御
        /// </summary>
        /// <returns></returns>
        private int CopyMain()
        {

            //初期化
            if (false == CopyInit())
            {
                return -1;
            }

            // A 1 or -1 from a stage is returned at once, so a cancel or failure during the copy
            // skips the attribute rewrite; only 0 lets the next stage run.
            switch (CopyFileRoop())
            {
                case 1:
                    return 1;
                case -1:
                    return -1;
                case 0:
                    break;
            }

            switch (Mdb_AttWrieteRoop())
            {
                case 1:
                    return 1;
                case -1:
                    return -1;
                case 0:
                    break;
            }
            return 0;

        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <returns></returns>
        private bool CopyInit()
        {
            string CityPath;

            //作業対象ファイルの存在しているルートパス取得
            CityPath = m_TorrorexBaseData.GetRootPath(m_TorrorexBaseData.CopyBaseIdentity);

            //コピー元
            m_SrcSourceFolder = m_TorrorexBaseData.AttMdbCombinFolder(CityPath, m_TorrorexBaseData.CopyBaseIdentity);
            //コピー先
            m_DestSourceFolder = m_TorrorexBaseData.AttMdbCombinFolder(CityPath, m_TorrorexBaseData.SubmitWorkIdentity);

            //もとの作業フォルダがない場合出力しない
            if (false == Directory.Exists(m_SrcSourceFolder))
            {
                // A missing source folder fails the whole run before anything is deleted or
                // copied.
                return false;
            }

            //提出作業ワークグループ作成対象のフォルダが存在している場合はフォルダごと消す
            if (true == Directory.Exists(m_DestSourceFolder))
            {
                // Failures here are ignored; CopyFileRoop deletes and recreates the destination
                // again and returns -1 if that fails.
                try
                {
                    Directory.Delete(m_DestSourceFolder, true);
                    Directory.CreateDirectory(m_DestSourceFolder);
                }
                catch
                {

                }
            }

            // Building the tree lists the source root now, which the existence check above keeps
            // from failing on a missing folder.
            m_tree = new CFileTree(m_SrcSourceFolder);
            // GetPatten's single pattern accepts every subdirectory name, so the whole source tree
            // is walked.
            m_tree.EnumerateFilterPattern = GetPatten();

            // The handler has to be attached before CopyFileRoop enumerates, since it creates each
            // destination subfolder ahead of that folder's files.
            m_tree.TreeFolderChanged += new CFileTree.TreeFolderChangeHandler(m_Tree_TreeFolderChanged);

            // The result of Copy_AttMdbTable is not checked, so CopyInit returns true once the
            // folders and tree are set up.
            m_TorrorexBaseData.Copy_AttMdbTable(m_TorrorexBaseData.CopyBaseIdentity, m_TorrorexBaseData.SubmitWorkIdentity, CityPath);

            return true;
        }



        /// <summary>
        /// 提出作業ワークグループに作成されたソフト稼動単位属性ファイルごとに属性ファイルを作成
        /// </summary>
        /// <returns>int</returns>
        private int Mdb_AttWrieteRoop()
        {
            // LogWrite(true, null) runs before the list is read; its return value is ignored.
            m_TorrorexBaseData.LogWrite(true, null);
            //提出対象市区町村ファイル一覧を取得する
            System.Collections.ArrayList ListCityPath = m_TorrorexBaseData.GetAttMDBList(m_TorrorexBaseData.SubmitWorkIdentity);

            int nCount = 0;
            int nPercent;
            pgbProcess.Minimum = 0;
            pgbProcess.Maximum = 100;
            pgbProcess.Value = 0;
            lblInfo.Text = "属性ファイル書き換え作成中";
            this.Invalidate();
            Application.DoEvents();

            try
            {
                foreach (CityCodePath CityPath in ListCityPath)
                {
                    nCount++;

                    // Progress is the share of entries handled so far; with 3 entries the bar
                    // shows 33, 66 and 100. The clamp below keeps the value within Maximum.
                    nPercent = (int)((double)nCount / (double)ListCityPath.Count * 100.0);
                    if (pgbProcess.Value != nPercent)
                    {
                        if (pgbProcess.Maximum < nPercent)
                        {
                            nPercent = 100;
                        }
                        pgbProcess.Value = nPercent;
                    }

                    //属性ファイルの作成を行う
                    m_TorrorexBaseData.MakeSubmitCity(CityPath);

                    this.Invalidate();
                    Application.DoEvents();

                    //中断が押されていたら・・中止
                    if (true == m_bExit)
                    {
                        // Cancel is checked only after MakeSubmitCity returns, so the current
                        // entry always finishes before the loop stops.
                        return 1;
                    }

                }
            }
            catch (Exception e)
            {
                // Any exception from one entry, including an item in the list that is not a
                // CityCodePath, stops the loop and fails the run.
                MessageBox.Show(e.Message);
                return -1;
            }

            // An empty list skips the loop and counts as success.
            return 0;
        }


        /// <summary>
        /// 属性ファイルのコピーを作成
        /// </summary>
        /// <returns></returns>
        private int CopyFileRoop()
        {
            // Total counts every file in the accepted source tree, including the extensions
            // skipped below, while Current grows only by copied files, so the bar can end short of
            // 100 when files are skipped.
            m_tree.Total = m_tree.GetSize();
            m_tree.Current = 0.0;

            int nPercent;
            pgbProcess.Minimum = 0;
            pgbProcess.Maximum = 100;
            pgbProcess.Value = 0;
            this.Invalidate();
            Application.DoEvents();

            //属性ファイルのコピー作成
            //もしコピー先の作業フォルダが存在していたら
            try
            {
                // The destination is emptied and recreated so it holds only what this run writes;
                // any failure here returns -1.
                if (System.IO.Directory.Exists(m_DestSourceFolder))
                {
                    //フォルダごと消しておく
                    System.IO.Directory.Delete(m_DestSourceFolder, true);
                }

                //コピー先の作業フォルダがなかったら作成しておく
                System.IO.Directory.CreateDirectory(m_DestSourceFolder);
            }
            catch (Exception)
            {
                return -1;
            }

            lblInfo.Text = "属性ファイルコピー作成中";

            // The tree raises TreeFolderChanged before yielding the files of each subdirectory, so
            // m_Tree_TreeFolderChanged has made the matching destination folder before any of its
            // files is copied; the root folder exists from the step above.
            foreach (System.IO.FileInfo f in m_tree)
            {
                //対象外の拡張子のファイルは処理しない
                string ext = f.Name.Length >= 3 ? f.Name.Substring(f.Name.Length - 3, 3) : f.Name;
                // The last three characters of the name are compared case-sensitively, so a.exe is
                // skipped but a.EXE is copied, and a name with no dot that ends in fig is skipped
                // too. Names under three characters are compared whole.
                if (false == (ext == "exe" || ext == "xml" || ext == "sym" ||
                              ext == "fig" || ext == "pdb"))
                {

                    //コピー先のパス
                    string CopyPath = GetCopyDistName(f.FullName, m_SrcSourceFolder, m_DestSourceFolder);

                    m_tree.Current += f.Length;
                    // For example, with Total 2,000,000 bytes and a first copied file of 500,000
                    // bytes, Current becomes 500,000 and the bar shows 25.
                    nPercent = (int)((m_tree.Current / m_tree.Total) * 100.0);
                    if (pgbProcess.Value != nPercent)
                    {
                        if (pgbProcess.Maximum < nPercent)
                        {
                            nPercent = 100;
                        }
                        pgbProcess.Value = nPercent;
                    }

                    this.Invalidate();
                    Application.DoEvents();

                    //中断が押されていたら・・中止
                    if (true == m_bExit)
                    {
                        // Progress and the cancel check come before the copy, so on cancel the
                        // file just counted is not copied.
                        return 1;
                    }

                    //ファイルのコピーを行う
                    try
                    {
                        // An existing target is overwritten. An IOException (a locked file, a full
                        // disk) stops the copy as a failure; other exceptions are not caught here.
                        System.IO.File.Copy(f.FullName, CopyPath, true);
                    }
                    catch (System.IO.IOException)
                    {
                        return -1;
                    }

                }

            }

            return 0;
        }

        /// <summary>
        /// ディレクトリ構造を列挙する毎にディレクトリを作成する
        /// </summary>
        /// <param name="FolderInfo"></param>
        private void m_Tree_TreeFolderChanged(DirectoryInfo FolderInfo)
        {

            //出力するフォルダパスを作成する
            string DestPath = GetCopyDistName(FolderInfo.FullName, m_SrcSourceFolder, m_DestSourceFolder);

            // An IOException is shown and the walk continues; copying a file into a folder that
            // could not be made then raises an IOException in CopyFileRoop, which fails the run.
            try
            {
                //作る予定のディレクトリがなければ作成
                if (false == Directory.Exists(DestPath))
                {
                    Directory.CreateDirectory(DestPath);
                }
            }
            catch (IOException Err)
            {
                MessageBox.Show(Err.Message);
                return;
            }

        }

        /// <summary>
        /// コピー先のファイルのパスをつくる
        /// </summary>
        /// <param name="FullName"></param>
        /// <param name="Source"></param>
        /// <param name="Copy"></param>
        /// <returns></returns>
        private string GetCopyDistName(string FullName, string Source, string Copy)
        {
            //検索用にエスケープしておく
            string SearchPath = Regex.Escape(Source);
            //コピー先のパス
            string CopyPath = Regex.Replace(FullName, SearchPath, Copy);

            // Escaping makes backslashes and dots in Source match literally, and Regex.Replace
            // swaps every case-sensitive occurrence of Source for Copy. For example, Source
            // C:\src, Copy C:\dst and FullName C:\src\a\b.mdb give C:\dst\a\b.mdb.
            return CopyPath;
        }

        /// <summary>
        /// 指定したディレクトリのサブディレクトリまでを探査するパターンを作成する
        /// </summary>
        /// <returns></returns>
        private string[] GetPatten()
        {

            // ^.+$ matches any non-empty name; the array holds exactly one entry, which is the
            // element the enumerator checks before applying patterns.
            string PatternString = "^.+$";

            string[] GetPattern;
            GetPattern = new string[1];

            GetPattern[0] = PatternString;

            return GetPattern;
        }

        /// <summary>
        /// 作業中止のボタンを押したときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // This runs from a DoEvents call inside the copy or rewrite loop; the flag is read
            // after the current file or entry, and answering No leaves the work running.
            if (DialogResult.Yes == MessageBox.Show(this, "処理を中止しますがよろしいですか？", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                m_bExit = true;
                m_TorrorexResult = CopyFileWaitEnum.Cancel;
            }
        }

        /// <summary>
        /// 画面を閉じたときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmCopyFileWait_Closed(object sender, System.EventArgs e)
        {
        }

    }

    /// <summary>
    /// 保存した時の属性ファイル
    /// </summary>
    public class CityCodePath
    {
        /// <summary>フルパス</summary>
        public string m_path;
        /// <summary>市区町村データベース名称</summary>
        public string m_name;

        /// <summary>
        /// 作成
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public CityCodePath(string path, string name)
        {
            m_path = path;
            m_name = name;
        }
    }
}
