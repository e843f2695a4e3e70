/*
 * Shows the results of attribute and logical checks in one panel. It has a two-row summary list
 * for standard residential land and route price lines, and a detail list control that holds
 * per-object entries. Init must be called with the edit figure before CheckLogical, because
 * CheckLogical looks up map objects through the stored figure. CheckLogical reads three tables
 * from a DataSet, writes a pass or fail mark and message to each summary row, and adds failing map
 * objects to the detail list. It then passes one summary code to the same handler the detail list
 * fires when it finishes. The buttons raise this control's close, edit and jump events, or ask the
 * detail list to write a CSV file.
 */
using System;
using System.Data;
using System.Windows.Forms;


namespace Rsn
{
    public class CUCheckAttr : System.Windows.Forms.UserControl
    {
        //閉じる時のイベント
        public event System.EventHandler CheckAttrClose;

        //AmObject編集時のイベント
        public delegate void CheckAttrEditHandler(
            ActiveMap.Map.MapObject.CAMObject am, CCommonData EditData);
        /// <summary>
        /// Raised by the edit button with the detail list's active object and its edit data; with
        /// no handler attached, the click does nothing.
        /// </summary>
        public event CheckAttrEditHandler CheckAttrEdit;

        //AmObjectジャンプ時のイベント
        public delegate void CheckAttrJumpHandler(
            ActiveMap.Map.MapObject.CAMObject am);
        public event CheckAttrJumpHandler CheckAttrJump;

        /// <summary>
        /// Set by Init and dereferenced in CheckLogical to reach the map control, so Init must run
        /// first.
        /// </summary>
        private CEditFigure m_EditFigre;
        private System.Windows.Forms.StatusBar stbExplain;

        private CListViewCheckAttr lvwCheckAttr;

        private System.Windows.Forms.ImageList imgCheckAttr;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnJump;
        private System.Windows.Forms.ListView lvwLogicalCheck;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button btnSaveCSV;
        private System.ComponentModel.IContainer components;

        public CUCheckAttr()
        {
            // この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();
            
            //イベント登録
            lvwCheckAttr.StatusResult +=
                new CListViewCheckAttr.StatusResultHandler(lvwCheckAttr_StatusResult);
            // The detail list reports its final summary through the same handler that CheckLogical
            // calls directly, so both paths update the summary rows in the same way.
            lvwCheckAttr.EverythingOK += 
                new EverythingOKHandler(lvwCheckAttr_EverythingOK);
        }

        /// <summary> 
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The detail list is disposed whether or not disposing is true, and before the
            // designer container.
            if(lvwCheckAttr!=null){
                lvwCheckAttr.Dispose();
            }
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region デザイナで生成されたコード 
        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CUCheckAttr));
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("標準宅地");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("路線価線");
            this.lvwCheckAttr = new CListViewCheckAttr();
            this.imgCheckAttr = new System.Windows.Forms.ImageList(this.components);
            this.stbExplain = new System.Windows.Forms.StatusBar();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnJump = new System.Windows.Forms.Button();
            this.lvwLogicalCheck = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.btnSaveCSV = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvwCheckAttr
            // 
            this.lvwCheckAttr.AllowColumnReorder = true;
            this.lvwCheckAttr.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right);
            this.lvwCheckAttr.BackColor = System.Drawing.Color.White;
            this.lvwCheckAttr.FullRowSelect = true;
            this.lvwCheckAttr.HideSelection = false;
            this.lvwCheckAttr.Location = new System.Drawing.Point(5, 62);
            this.lvwCheckAttr.MissingBaseGairo = false;
            this.lvwCheckAttr.MultiSelect = false;
            this.lvwCheckAttr.Name = "lvwCheckAttr";
            this.lvwCheckAttr.Size = new System.Drawing.Size(604, 130);
            this.lvwCheckAttr.SmallImageList = this.imgCheckAttr;
            this.lvwCheckAttr.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvwCheckAttr.TabIndex = 0;
            this.lvwCheckAttr.View = System.Windows.Forms.View.Details;
            // 
            // imgCheckAttr
            // 
            this.imgCheckAttr.ImageSize = new System.Drawing.Size(16, 16);
            this.imgCheckAttr.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgCheckAttr.ImageStream")));
            this.imgCheckAttr.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // stbExplain
            // 
            this.stbExplain.Location = new System.Drawing.Point(0, 232);
            this.stbExplain.Name = "stbExplain";
            this.stbExplain.Size = new System.Drawing.Size(616, 24);
            this.stbExplain.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnClose.Location = new System.Drawing.Point(558, 200);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(50, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "閉じる";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnEdit.Location = new System.Drawing.Point(505, 200);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(50, 23);
            this.btnEdit.TabIndex = 3;
            this.btnEdit.Text = "編集";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnJump
            // 
            this.btnJump.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnJump.Location = new System.Drawing.Point(452, 200);
            this.btnJump.Name = "btnJump";
            this.btnJump.Size = new System.Drawing.Size(50, 23);
            this.btnJump.TabIndex = 4;
            this.btnJump.Text = "ジャンプ";
            this.btnJump.Click += new System.EventHandler(this.btnJump_Click);
            // 
            // lvwLogicalCheck
            // 
            this.lvwLogicalCheck.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right);
            this.lvwLogicalCheck.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader1,
                        this.columnHeader2});
            this.lvwLogicalCheck.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
                        listViewItem1,
                        listViewItem2});
            this.lvwLogicalCheck.Location = new System.Drawing.Point(5, 1);
            this.lvwLogicalCheck.Name = "lvwLogicalCheck";
            this.lvwLogicalCheck.Size = new System.Drawing.Size(604, 56);
            this.lvwLogicalCheck.SmallImageList = this.imgCheckAttr;
            this.lvwLogicalCheck.TabIndex = 5;
            this.lvwLogicalCheck.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "チェック項目";
            this.columnHeader1.Width = 75;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "詳細情報";
            this.columnHeader2.Width = 518;
            // 
            // btnSaveCSV
            // 
            this.btnSaveCSV.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnSaveCSV.Location = new System.Drawing.Point(385, 200);
            this.btnSaveCSV.Name = "btnSaveCSV";
            this.btnSaveCSV.Size = new System.Drawing.Size(64, 23);
            this.btnSaveCSV.TabIndex = 6;
            this.btnSaveCSV.Text = "CSV出力";
            this.btnSaveCSV.Click += new System.EventHandler(this.btnSaveCSV_Click);
            // 
            // CUCheckAttr
            // 
            this.Controls.Add(this.btnSaveCSV);
            this.Controls.Add(this.lvwLogicalCheck);
            this.Controls.Add(this.btnJump);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.stbExplain);
            this.Controls.Add(this.lvwCheckAttr);
            this.Name = "CUCheckAttr";
            this.Size = new System.Drawing.Size(616, 256);
            this.ResumeLayout(false);

        }
        #endregion

        // プロパティ追加
        [ System.ComponentModel.Description("拡張コントロール")]
        public CListViewCheckAttr CheckAttrCtrl
        {
            // Exposes the detail list so callers can use its members directly, beyond what this
            // control forwards.
            get
            {
                return lvwCheckAttr;
            }
        }
        // 初期化
        public void Init(CEditFigure EditFigure)
        {
            m_EditFigre=EditFigure;
            // The figure is kept here for map lookups and is also handed on to the detail list.
            lvwCheckAttr.Init(EditFigure);
        }
        
        // リスト作成メソッド追加
        public void CreateList(DataSet ds,ActiveMap.Map.MapObject.CAMObject amPoly){
            // Only the detail list is filled here; the summary rows are written only by
            // CheckLogical and the summary handler.
            lvwCheckAttr.CreateList(ds,amPoly);
        }

        /// <summary>
        /// Only edit and jump are toggled, so a CSV button disabled by an all-OK summary stays
        /// disabled.
        /// </summary>
        public void btnEnable(bool bEnable)
        {
            btnEdit.Enabled = bEnable;
            btnJump.Enabled = bEnable;
        }
        /// <summary>
        /// 論理試験実行処理のメソッドです.
        /// </summary>
        /// <returns>void</returns>
        public void CheckLogical(DataSet ds)
        {
            // テーブルがない場合はメソッドを抜ける
            if ( ds.Tables.Count == 0 )
            {
                // With no tables, the summary rows are left without result text and no summary
                // code is sent.
                return;
            }

            // エラー終了に関するFlag用の変数
            ErrSummary retCode = ErrSummary.None;

            // 標準宅地のチェック
            int retHjnCount = 0;            // チェック対象のジオメトリの数
            bool errFlagHjn = false;        // エラーFlag
            string errMsgHjn = "標準宅地の数が不正です。";
            // Exactly one standard-site row passes. Zero rows give NoHjn, and two or more give
            // MakeSureHjn; for example, three rows set the multiple-sites message and add all
            // three to the detail list.
            retHjnCount = ds.Tables[0].Rows.Count;
            // 戻り値の数チェック
            if ( retHjnCount != 1 )
            {
                errFlagHjn = true;
                if ( retHjnCount == 0 )
                {
                    errMsgHjn = "標準宅地がありません。";
                    retCode = ErrSummary.NoHjn;
                }
                else if ( retHjnCount > 1 )
                {
                    errMsgHjn = "標準宅地が複数あります。";
                    retCode = ErrSummary.MakeSureHjn;
                }
            }
            // 論理試験リストビューの標準宅地行に結果を入力(サブアイテム追加)
            lvwLogicalCheck.Items[0].SubItems.Add("");
            // The empty subitem added above becomes SubItems[1], the detail column, since
            // SubItems[0] holds the row's own text.
            if ( errFlagHjn )
            {
                // エラーの場合
                lvwLogicalCheck.Items[0].SubItems[1].Text = errMsgHjn;
                // In this method, image 0 marks a failing row and image 2 a passing one.
                lvwLogicalCheck.Items[0].ImageIndex = 0;
                // 標準宅地のリストを作成
                foreach ( DataRow row in ds.Tables[0].Rows )
                {
                    ActiveMap.Map.MapObject.CAMObject wrkAM;
                    wrkAM = new ActiveMap.Map.MapObject.CAMObject();
                    // Column 0 of each row is used as the link code to find the matching domain
                    // figure on the map.
                    wrkAM.LinkCode = row[0].ToString();
                    wrkAM.Type = ActiveMap.Map.MapObject.FigureType.Domain;

                    // 該当するAMオブジェクトを取得する
                    ActiveMap.Map.MapObject.CAMObjects amPolys
                        = m_EditFigre.RsnCommon.MapCtrl1.GetItem(wrkAM) as ActiveMap.Map.MapObject.CAMObjects;
                    // A failed lookup ends the whole method, so the remaining rows, the later
                    // checks and the final summary call are all skipped.
                    if ( amPolys == null )
                    {
                        // nullならメソッドを抜ける
                        return;
                    }
                    // Pointを取得しPolyのBorderColorを変更する
                    wrkAM = amPolys[1];
                    // Highlights the found figure on the map; the same color is stored on the
                    // detail entry as PrevFillColor.
                    wrkAM.BorderColor = System.Drawing.Color.DeepSkyBlue;

                    // 状況判定類似番号のジオメトリの属性を属性詳細リストに追加
                    CheckAttr wrkAttr = new CheckAttr(wrkAM,row);
                    wrkAttr.PrevFillColor = System.Drawing.Color.DeepSkyBlue;
                    wrkAttr.ImageIndex = 0;
                    wrkAttr.SetExplainText(errMsgHjn);
                    wrkAttr.Type = "標準宅地";
                    wrkAttr.IsLogical = true;
                    lvwCheckAttr.Add(wrkAttr);
                }
            }
            else
            {
                // 正常終了の場合サブアイテム追加
                lvwLogicalCheck.Items[0].SubItems[1].Text = "";
                lvwLogicalCheck.Items[0].ImageIndex = 2;
            }

            // 路線価線のチェック
            errFlagHjn = false;
            // retHjnCount is reused for the route price line count from table 1, and any count
            // above zero passes.
            retHjnCount = ds.Tables[1].Rows.Count;
            if ( retHjnCount == 0)
            {
                errFlagHjn = true;
            }
            // 論理試験リストビューの路線価線行に結果を入力(サブアイテム追加)
            lvwLogicalCheck.Items[1].SubItems.Add("");
            if ( errFlagHjn )
            {
                lvwLogicalCheck.Items[1].SubItems[1].Text = "路線価線がありません(市街地宅地評価法適用地域のみ確認)。";
                lvwLogicalCheck.Items[1].ImageIndex = 0;
                // NoRsn is never passed on, because a zero count returns below before the summary
                // call.
                retCode = ErrSummary.NoRsn;
            }
            else
            {
                // 正常終了の場合サブアイテム追加
                lvwLogicalCheck.Items[1].SubItems[1].Text = "";
                lvwLogicalCheck.Items[1].ImageIndex = 2;
            }

            // 主要な街路は取得できなくてもOKにする為ここでリターンする
            if ( retHjnCount == 0 )
            {
                // Returning here skips both the main street check and the summary handler, so both
                // rows keep the text set above.
                return;
            }

            // 主要な街路のチェック
            errFlagHjn = false;
            // Main street rows come from table 2, and, as with standard sites, exactly one row
            // passes.
            retHjnCount = ds.Tables[2].Rows.Count;
            string errMsgRsn = "";
            if ( retHjnCount == 0 )
            {
                errFlagHjn = true;
                errMsgRsn = "主要な街路がありません。";
                // This flag is only set to true here; its initial false comes from
                // InitializeComponent.
                lvwCheckAttr.MissingBaseGairo = true;       // 主要な街路がない場合はフラグをTRUEにする
                // Overwrites any earlier code. For example, two standard sites and no main street
                // end with NoBase, so the standard-site row keeps its multiple-sites message
                // instead of the confirmation text.
                retCode = ErrSummary.NoBase;
            }
            else if ( retHjnCount == 1 )
            {
                // チェックOK(該当が1つ)
                errFlagHjn = false;
            }
            else if ( retHjnCount > 1 )
            {
                errFlagHjn = true;
                errMsgRsn = "主要な街路が複数存在しています。";
                retCode = ErrSummary.MakeSureRsn;
            }

            // 論理試験リストビューの主要な街路行に結果を入力(サブアイテム追加)
            lvwLogicalCheck.Items[1].SubItems.Add("");
            if ( errFlagHjn )
            {
                lvwLogicalCheck.Items[1].SubItems[1].Text = errMsgRsn;
                lvwLogicalCheck.Items[1].ImageIndex = 0;
                // 主要な街路のリストを作成
                foreach ( DataRow row in ds.Tables[2].Rows )
                {
                    ActiveMap.Map.MapObject.CAMObject wrkAM;
                    wrkAM = new ActiveMap.Map.MapObject.CAMObject();
                    // The lookup is the same as for standard sites but uses the Line type, and the
                    // object at index 1 of the result is the one highlighted.
                    wrkAM.LinkCode = row[0].ToString();
                    wrkAM.Type = ActiveMap.Map.MapObject.FigureType.Line;

                    // 該当する路線価線を取得する
                    ActiveMap.Map.MapObject.CAMObjects amRsns
                        = m_EditFigre.RsnCommon.MapCtrl1.GetItem(wrkAM) as ActiveMap.Map.MapObject.CAMObjects;
                    if ( amRsns == null )
                    {
                        // nullならメソッドを抜ける
                        return;
                    }
                    // Pointを取得しPolyのBorderColorを変更する
                    wrkAM = amRsns[1];
                    wrkAM.BorderColor = System.Drawing.Color.DeepSkyBlue;

                    // 状況判定類似番号のジオメトリの属性を属性詳細リストに追加
                    CheckAttr wrkAttr = new CheckAttr(wrkAM, row);
                    wrkAttr.PrevFillColor = System.Drawing.Color.DeepSkyBlue;
                    wrkAttr.ImageIndex = 0;
                    wrkAttr.SetExplainText(errMsgRsn);
                    wrkAttr.Type = "路線価線";
                    wrkAttr.IsLogical = true;
                    lvwCheckAttr.Add(wrkAttr);
                }
            }

            // 論理試験の結果を論理試験リストビューに反映する
            lvwCheckAttr_EverythingOK(this,retCode);
        }

        #region チェック終了時の叫び

        /// <summary>
        /// チェックした状況判定類似番号の表示
        /// </summary>
        /// <param name="strMsg"></param>
        /// <param name="JkoNo"></param>
        private void lvwCheckAttr_StatusResult(string strMsg, string JkoNo)
        {
            // The message is followed by the number being checked and replaces any earlier text;
            // the Update call repaints the bar at once instead of waiting for the message loop.
            stbExplain.Text = strMsg;
            this.stbExplain.Text += "  チェックしている状況類似番号：" + JkoNo;

            // 即表示するため
            this.stbExplain.Update();
        }

        #endregion

        #region ボタンイベント
        // 閉じるボタン
        private void btnClose_Click(object sender, System.EventArgs e) {
            if (CheckAttrClose != null) {
                // Raised with null event args, so handlers must not read them.
                CheckAttrClose(this,null);
            }
        }

        // Editボタン
        private void btnEdit_Click(object sender, System.EventArgs e) {
            if(CheckAttrEdit!=null){
                // Passes whatever the detail list currently reports as active, with no check here
                // that a row is selected.
                CheckAttrEdit(lvwCheckAttr.ActiveAMObject,lvwCheckAttr.EditData);
            }
        }

        // ジャンプボタン
        private void btnJump_Click(object sender, System.EventArgs e) {
            if (CheckAttrJump != null) {
                CheckAttrJump(lvwCheckAttr.ActiveAMObject);
            }
        }

        // CSV出力ボタン
        private void btnSaveCSV_Click(object sender, System.EventArgs e)
        {
            // CSV writing is left entirely to the detail list.
            lvwCheckAttr.ExportCSVFile();
        }

        #endregion

        /// <summary>
        /// チェック終了のイベントを受けて、論理試験のリストビューに結果を表示する。
        /// </summary>
        /// <param name="summary"></param>
        private void lvwCheckAttr_EverythingOK(object sender, ErrSummary summary)
        {
            // Codes that match no branch here or below, such as None, NoHjn and NoRsn, leave every
            // row and button unchanged.
            switch ( summary )
            {
                case ErrSummary.MakeSureHjn: // 標準宅地
                    // Writes SubItems[1], which exists only after CheckLogical has added the
                    // detail subitem to this row.
                    if ( lvwLogicalCheck.Items[0].SubItems.Count > 0 )
                    {
                        lvwLogicalCheck.Items[0].SubItems[1].Text = "確認が必要な標準宅地があります。";
                        lvwLogicalCheck.Items[0].ImageIndex = 0;
                    }
                    break;
                case ErrSummary.MakeSureRsn: // 路線価線
                    if ( lvwLogicalCheck.Items[1].SubItems.Count > 0 )
                    {
                        lvwLogicalCheck.Items[1].SubItems[1].Text = "確認が必要な路線価線があります。";
                        // Row 1 gets image 1 only when the detail list reports all its entries as
                        // warnings; otherwise it gets image 0.
                        if ( lvwCheckAttr.IsAllWarning )
                        {
                            // 対象が複数ある、かつ対象が全部onWarning(属性詳細リストのImageIndex==1)の場合
                            lvwLogicalCheck.Items[1].ImageIndex = 1;
                        }
                        else
                        {
                            // 対象がない、または対象があっても全部はonWarningでないものがある場合
                            lvwLogicalCheck.Items[1].ImageIndex = 0;
                        }
                    }
                    break;
                case ErrSummary.NoBase:              // 主要な街路がない
                    // 主要な街路欄追加
                    lvwLogicalCheck.Items[1].SubItems[1].Text = "主要な街路がありません。";
                    lvwLogicalCheck.Items[1].ImageIndex = 0;
                    break;
                // An all-OK result disables edit, jump and CSV; btnEnable can turn edit and jump
                // back on, but not CSV.
                case ErrSummary.AllOK:              // チェック終了でエラー無し
                    // 編集ボタンを無効にする
                    btnEdit.Enabled = false;
                    btnJump.Enabled = false;
                    btnSaveCSV.Enabled = false;
                    break;
            }

            // These two codes are checked after the switch, and both set image 0 on row 1. HasBase
            // writes the same text as MakeSureRsn but skips the all-warning test.
            if (summary == ErrSummary.MakeSureAndBaseRsn) // 確認必要な路線価線と主要な街路なし
            {
                lvwLogicalCheck.Items[1].SubItems[1].Text = "主要な街路がありません。(確認が必要な路線価線があります。)";
                lvwLogicalCheck.Items[1].ImageIndex = 0;
            }
            else if (summary == ErrSummary.HasBase) // 主要な街路を含む
            {
                lvwLogicalCheck.Items[1].SubItems[1].Text = "確認が必要な路線価線があります。";
                lvwLogicalCheck.Items[1].ImageIndex = 0;
            }
        }
    }

    /// <summary>
    /// 路線価線と標準宅地のチェック結果を保持するクラス
    /// </summary>
    public class CErrSummary
    {
        /// <summary>
        /// Holds separate codes for route price lines and standard sites, with plain get and set
        /// and no validation.
        /// </summary>
        private ErrSummary m_SummaryRsn;
        private ErrSummary m_SummaryHjn;

        public ErrSummary SummryRsn
        {
            get { return m_SummaryRsn; }
            set { m_SummaryRsn = value; }
        }

        public ErrSummary SummryHjn
        {
            get { return m_SummaryHjn; }
            set { m_SummaryHjn = value; }
        }
    }
}
