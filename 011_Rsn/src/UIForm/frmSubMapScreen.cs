/*
 * Lets the user pick a prefecture and then a municipality from two lists, and then click a spot on
 * a small overview map to move the main map there. On load it reads the districts flagged as
 * editable or viewable into m_dt. It fills the prefecture list with one row per prefecture name,
 * and a prefecture choice filters m_dt into the municipality list, whose choice frames the
 * overview map on that city. A map click moves the shared main map control and stores the chosen
 * city code on the main view. It then asks SubMapJump subscribers, or the main view's own handler
 * when there are none, whether a map exists, hides the form and closes. While the code sets list
 * selections itself it detaches their SelectedIndexChanged handlers and calls them directly.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using ActiveMap.Map.MapObject;

namespace Rsn.UIForm {
    /// <summary>
    /// frmSubMapScreen の概要の説明です
    /// </summary>
    public class frmSubMapScreen : Rsn.UIForm.frmSearchFormCommon, ActiveMap.Map.MapObject.IMoveDrawFilter {
        /// <summary>
        /// Receives the clicked map coordinates; its result becomes m_ViewMain.HasMap in
        /// MapCtrl1_MouseDownMap.
        /// </summary>
        public delegate bool SubMapJumpHandler (int x, int y);

        /// <summary>
        /// Backing field for SubMapJump; when it is null, MapCtrl1_MouseDownMap calls
        /// m_ViewMain.m_frmSubMap_SubMapJump instead.
        /// </summary>
        private SubMapJumpHandler m_SubMapJump;

        private System.ComponentModel.Container components = null;

        private CMapClient		m_MapClient;		// 参照している地図DBの情報
        /// <summary>
        /// Rectangle figure drawn by DispMapRect; created on its first call and reused afterwards,
        /// and hidden while the overview map scrolls.
        /// </summary>
        private CAMObject m_MapRect;
        /// <summary>
        /// Set in Init from the View-map attribute info and then replaced by the result of
        /// GetNewObject.
        /// </summary>
        private CMapAttrInfo m_MapAttr;
        /// <summary>
        /// Cleared in MapCtrl1_ScrollMapStart; when true, MapCtrl1_ScrollMapEnd returns without
        /// moving the main map.
        /// </summary>
        private bool m_bMoveFlag;

        private frmViewMain m_ViewMain;
        private OleDbConnection m_conRsnK;
        /// <summary>
        /// Districts flagged as editable or viewable, loaded in Load; the source for both lists.
        /// </summary>
        private System.Data.DataTable m_dt;
        public string SelectedCityCode;
        /// <summary>
        /// Prefecture and city of the editable district read in Load; they stay empty when no row
        /// is flagged, and then Load selects the first prefecture instead.
        /// </summary>
        private string m_PrefCode;
        private string m_CityCode;
        private ActiveMap.Map.MapObject.MapCtrl MapCtrl1;
        public System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.ListBox lstPref;
        private System.Windows.Forms.ListBox lstMuni;
        public System.Windows.Forms.Label Label1;
        public System.Windows.Forms.Label Label2;

        /// <summary>
        /// The Synchronized attribute makes add and remove lock on this instance, so concurrent
        /// subscriptions don't lose a delegate.
        /// </summary>
        public event SubMapJumpHandler SubMapJump
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add{
                m_SubMapJump += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                m_SubMapJump -= value;
            }
        }

        /// <summary>
        /// Keeps the shared CRsnCommon and main view, takes map client 1 and creates the OLE DB
        /// connection without opening it. Errors are shown rather than thrown, so m_MapClient or
        /// m_conRsnK can stay null, and Load's own try block then reports the failure.
        /// </summary>
        public frmSubMapScreen(CRsnCommon RsnCommon, frmViewMain main) {
            InitializeComponent();

            m_ViewMain = main;
            m_RsnCommon = RsnCommon;
            m_PrefCode = "";
            m_CityCode = "";

            MapCtrl1.MouseDownMap += new System.Windows.Forms.MouseEventHandler(this.MapCtrl1_MouseDownMap);

            try {
                m_MapClient = m_RsnCommon.GetMapClient(1);

                m_conRsnK = new OleDbConnection(CRsnCommon.GetRsnConStr());

                MapCtrl1.MousePointer = Cursors.Cross;
            }
            catch(Exception exp) {
                CRsnCommon.ShowErrMessage(exp);
            }
        }

        /// <summary>
        /// Releases this control's map view from the client before the base disposal;
        /// frmSubMapScreen_Closing makes the same DeleteMapView call.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (m_MapClient != null) {
                m_MapClient.DeleteMapView(MapCtrl1);
            }

        m_ViewMain = null;

            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Designer layout; Resize later replaces the map size, and Load re-centres the panel and
        /// the back button.
        /// </summary>
        private void InitializeComponent() 
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmSubMapScreen));
            this.MapCtrl1 = new ActiveMap.Map.MapObject.MapCtrl();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.lstMuni = new System.Windows.Forms.ListBox();
            this.lstPref = new System.Windows.Forms.ListBox();
            this.btnBack = new System.Windows.Forms.Button();
            this.lblMsg = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            this.MapCtrl1.AreaSearchBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.MapCtrl1.AreaSearchBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.bsSolid;
            this.MapCtrl1.AreaSearchBorderWidth = ((System.Int16)(1));
            this.MapCtrl1.AreaSearchFillColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(192)));
            this.MapCtrl1.AreaSearchFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.fsTrans;
            this.MapCtrl1.AutoScrollMap = true;
            this.MapCtrl1.BackColor = System.Drawing.Color.White;
            this.MapCtrl1.bScroll = false;
            this.MapCtrl1.CalcBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.MapCtrl1.CalcBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.bsSolid;
            this.MapCtrl1.CalcBorderWidth = ((System.Int16)(1));
            this.MapCtrl1.CalcFillColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(192)));
            this.MapCtrl1.CalcFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.fsTrans;
            this.MapCtrl1.CalcMode = ActiveMap.Map.MapObject.CalcModeEnum.csNormal;
            this.MapCtrl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.MapCtrl1.DefaultMapClientID = -1;
            this.MapCtrl1.DragMove = ActiveMap.Map.MapObject.DragMoveMode.dmmFissionMove;
            this.MapCtrl1.DrawCircMode = ActiveMap.Map.MapObject.DrawCircModeEnum.dcsCenAndCir;
            this.MapCtrl1.FillItemFolder = false;
            this.MapCtrl1.FillItemFolderName = null;
            this.MapCtrl1.FillItemInfo = true;
            this.MapCtrl1.Kind = ActiveMap.Map.MapObject.MapKindMode.GetCommon;
            this.MapCtrl1.Location = new System.Drawing.Point(568, 88);
            this.MapCtrl1.MapScale = 826;
            this.MapCtrl1.MousePointer = null;
            this.MapCtrl1.MoveDrawFilter = null;
            this.MapCtrl1.Name = "MapCtrl1";
            this.MapCtrl1.NotEditUlayer = false;
            this.MapCtrl1.NotInvalidate = false;
            this.MapCtrl1.PrintFrameBorderColor = System.Drawing.Color.Black;
            this.MapCtrl1.PrintFrameBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.bsSolid;
            this.MapCtrl1.PrintFrameBorderWidth = ((System.Int16)(1));
            this.MapCtrl1.Scroll360 = false;
            this.MapCtrl1.SelectItem = null;
            this.MapCtrl1.ShowScrollBarMap = true;
            this.MapCtrl1.Size = new System.Drawing.Size(664, 568);
            this.MapCtrl1.SmoothScroll = true;
            this.MapCtrl1.TabIndex = 0;
            this.MapCtrl1.TemplateID = ((System.Int16)(-1));
            this.MapCtrl1.ToULayDatabase = true;
            this.MapCtrl1.ToULayFile = false;
            this.MapCtrl1.UAddSelectMode = true;
            this.MapCtrl1.UArrowSize = ((System.Int16)(0));
            this.MapCtrl1.UArrowTypeE = ActiveMap.Map.MapObject.ArrowTypeEnum.atsNone;
            this.MapCtrl1.UArrowTypeS = ActiveMap.Map.MapObject.ArrowTypeEnum.atsNone;
            this.MapCtrl1.UAValue = ((System.Int16)(100));
            this.MapCtrl1.UBmpFileName = "";
            this.MapCtrl1.UBmpTransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.MapCtrl1.UBmpTransparentFlg = false;
            this.MapCtrl1.UBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.MapCtrl1.UBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.bsSolid;
            this.MapCtrl1.UBorderWidth = ((System.Int16)(1));
            this.MapCtrl1.UCircLen = 50;
            this.MapCtrl1.UDragMoveItemMode = false;
            this.MapCtrl1.UDrawOrder = null;
            this.MapCtrl1.UEditSearchMode = false;
            this.MapCtrl1.UFillColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.MapCtrl1.UFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.fsTrans;
            this.MapCtrl1.UFlag = 0;
            this.MapCtrl1.UFontBackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.MapCtrl1.UFontBold = false;
            this.MapCtrl1.UFontForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.MapCtrl1.UFontItalic = false;
            this.MapCtrl1.UFontName = "ＭＳ ゴシック";
            this.MapCtrl1.UFontSize = ((System.Int16)(12));
            this.MapCtrl1.UFontStrikethru = false;
            this.MapCtrl1.UFontUnderline = false;
            this.MapCtrl1.UGroupEditMode = ActiveMap.Map.MapObject.GroupEditMode.EditLocal;
            this.MapCtrl1.UGroupSelectMode = false;
            this.MapCtrl1.ULimitText = ((System.Int16)(50));
            this.MapCtrl1.UName = null;
            this.MapCtrl1.UOrientation = ((System.Int16)(0));
            this.MapCtrl1.UPlotSize = ((System.Int16)(10));
            this.MapCtrl1.USelectMovePointMode = true;
            this.MapCtrl1.USelectSearchMode = true;
            this.MapCtrl1.USymbolNo = ((System.Int16)(1));
            this.MapCtrl1.USymbolSize = ((System.Int16)(40));
            this.MapCtrl1.UToolTipMode = ActiveMap.Map.MapObject.UToolTipModeEnum.ttmDispLyCaption;
            this.MapCtrl1.ZoomMode = ActiveMap.Map.MapObject.ZoomMode.zmAutoCenter;
            this.MapCtrl1.ZoomSize = 500;
            this.MapCtrl1.ZoomSizeUnit = ((System.Int16)(50));
            this.pnlMain.Controls.Add(this.Label2);
            this.pnlMain.Controls.Add(this.Label1);
            this.pnlMain.Controls.Add(this.lstMuni);
            this.pnlMain.Controls.Add(this.lstPref);
            this.pnlMain.Controls.Add(this.btnBack);
            this.pnlMain.Controls.Add(this.lblMsg);
            this.pnlMain.Controls.Add(this.MapCtrl1);
            this.pnlMain.Location = new System.Drawing.Point(45, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(1377, 840);
            this.pnlMain.TabIndex = 1;
            this.Label2.BackColor = System.Drawing.Color.Transparent;
            this.Label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label2.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.Label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label2.Location = new System.Drawing.Point(67, 320);
            this.Label2.Name = "Label2";
            this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label2.Size = new System.Drawing.Size(482, 36);
            this.Label2.TabIndex = 14;
            this.Label2.Text = "市区町村選択";
            this.Label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Label1.BackColor = System.Drawing.Color.Transparent;
            this.Label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label1.Location = new System.Drawing.Point(67, 110);
            this.Label1.Name = "Label1";
            this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label1.Size = new System.Drawing.Size(482, 36);
            this.Label1.TabIndex = 13;
            this.Label1.Text = "都道府県選択";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lstMuni.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.lstMuni.ItemHeight = 34;
            this.lstMuni.Location = new System.Drawing.Point(67, 360);
            this.lstMuni.Name = "lstMuni";
            this.lstMuni.Size = new System.Drawing.Size(482, 378);
            this.lstMuni.TabIndex = 12;
            this.lstMuni.SelectedIndexChanged += new System.EventHandler(this.lstMuni_SelectedIndexChanged_1);
            this.lstPref.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.lstPref.ItemHeight = 34;
            this.lstPref.Location = new System.Drawing.Point(67, 150);
            this.lstPref.Name = "lstPref";
            this.lstPref.Size = new System.Drawing.Size(482, 140);
            this.lstPref.TabIndex = 11;
            this.lstPref.SelectedIndexChanged += new System.EventHandler(this.lstPref_SelectedIndexChanged);
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this.btnBack.BackColor = System.Drawing.SystemColors.Control;
            this.btnBack.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnBack.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.btnBack.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnBack.Location = new System.Drawing.Point(918, 683);
            this.btnBack.Name = "btnBack";
            this.btnBack.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnBack.Size = new System.Drawing.Size(247, 90);
            this.btnBack.TabIndex = 10;
            this.btnBack.Text = "＜戻る";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            this.lblMsg.Font = new System.Drawing.Font("MS UI Gothic", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.lblMsg.Location = new System.Drawing.Point(325, 6);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(638, 60);
            this.lblMsg.TabIndex = 2;
            this.lblMsg.Text = "見たい場所を指示して下さい";
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
            this.BackColor = System.Drawing.Color.PaleTurquoise;
            this.ClientSize = new System.Drawing.Size(1284, 866);
            this.Controls.Add(this.pnlMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSubMapScreen";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmSubMapScreen_Closing);
            this.Resize += new System.EventHandler(this.frmSubMapScreen_Resize);
            this.Load += new System.EventHandler(this.frmSubMapScreen_Load);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void frmSubMapScreen_Load(object sender, System.EventArgs e) {

            // [Esc]キーで画面を閉じる
            m_bExit = true;
            int x, y;

            // メインパネルを上下左右の中央に配置
            x = this.Width / 2- pnlMain.Width / 2;
            // With a form 1284 wide and the 1377-wide panel, x = 642 - 688 = -46, so a form
            // narrower than the panel pushes the panel partly off the left edge.
            y = this.Height / 2 - pnlMain.Height / 2;
            pnlMain.Location = new Point(x, y);

            // [＜戻る]ボタンを中央に配置
            x = (MapCtrl1.Left + MapCtrl1.Right) / 2 - btnBack.Width / 2;
            // At designer size the map spans 568 to 1232, so x = 900 - 123 = 777.
            btnBack.Location = new Point(x, btnBack.Top);

            // タイトル
            this.Text = "路線価等情報公開システムVer4.00";

            try {
                // The connection is open only for the reader and is closed in the finally block;
                // the later Fill opens and closes it again on its own.
                m_conRsnK.Open();
                // 編集地区を求める
                OleDbCommand comR = m_conRsnK.CreateCommand();
                // Only the first matching row is read; with no flagged row both codes keep their
                // empty values.
                comR.CommandText = "SELECT " + "都道府県コード, CODE" + " FROM " + CRsnCommon.MapViewTblName + " WHERE 編集地区 = true";
                OleDbDataReader r = comR.ExecuteReader();
                try {
                    if (r.Read() == true) {
                        m_PrefCode = (string)r["都道府県コード"];
                        m_CityCode = (string)r["CODE"];
                    }
                }
                finally {
                    r.Close();
                    m_conRsnK.Close();
                }
                // Reuses the same command with new text, so the adapter shares the connection.
                comR.CommandText = "SELECT CODE, 都道府県名, 都道府県コード, 市区町村名 FROM " + CRsnCommon.MapViewTblName + " WHERE 編集地区 = true OR 表示地区 = true";
                OleDbDataAdapter daR = new OleDbDataAdapter(comR);

                m_dt = new System.Data.DataTable();
                daR.Fill(m_dt);

                // With no selectable district the form closes at once; the return also skips the
                // maximise at the end.
                if (m_dt.Rows.Count == 0) {
                    frmMessageForm fmsg;
                    fmsg = new frmMessageForm(this, "他の市区町村は選択できません。");
                    fmsg.ShowDialog();
                    this.Close();
                    return;
                }
                System.Data.DataTable dt1;
                // Clone copies only the schema. The loop keeps the first row for each prefecture
                // name, because Find on the view sorted by name returns -1 only when that name is
                // absent; two cities of one prefecture give one entry.
                dt1 = m_dt.Clone();
                dt1.DefaultView.Sort = "都道府県名";
                foreach (DataRow R in m_dt.Rows) {
                    if (dt1.DefaultView.Find(R["都道府県名"].ToString()) == -1) {
                        dt1.BeginLoadData();
                        dt1.LoadDataRow(R.ItemArray, false);
                        dt1.EndLoadData();
                    }
                }

                // Re-sorted so the list follows the CODE of each kept row.
                dt1.DefaultView.Sort = "CODE";

                this.lstPref.DisplayMember = "都道府県名";
                this.lstPref.ValueMember = "都道府県コード";
                this.lstPref.DataSource = dt1;
                // The handler is still attached here, so binding and this preselection can already
                // fill lstMuni. For example, a prefecture code of 1 formats as "01".
                this.lstPref.SelectedValue = CRsnCommon.GetPrefCode2(m_RsnCommon.EditCityCode).ToString ("00");

                m_MapClient.SetMapView(this.MapCtrl1);

                Init();

                // イベントを回避
                this.lstPref.SelectedIndexChanged -= new System.EventHandler(this.lstPref_SelectedIndexChanged);

                // If an editable prefecture is known, it is selected, then its city or the first
                // city. Otherwise the first prefecture is selected. The handlers are called
                // directly because lstPref's handler is detached.
                if (this.lstPref.Items.Count > 0) {
                    if (m_PrefCode.Length > 0) {
                        this.lstPref.SelectedValue = m_PrefCode;
                        this.lstPref_SelectedIndexChanged(this.lstPref, System.EventArgs.Empty);
                        if (this.lstMuni.Items.Count > 0) {
                            if (m_CityCode.Length > 0) {
                                // lstPref_SelectedIndexChanged has reattached the lstMuni handler,
                                // so this may fire it as well; the direct call below frames the
                                // map even if the value did not change.
                                this.lstMuni.SelectedValue = m_CityCode;
                            }
                            else {
                                this.lstMuni.SelectedIndex = 0;
                            }
                            this.lstMuni_SelectedIndexChanged_1(this.lstMuni, System.EventArgs.Empty);
                        }
                    }
                    else {
                        this.lstPref.SelectedIndex = 0;
                        this.lstPref_SelectedIndexChanged(this.lstPref, System.EventArgs.Empty);
                    }
                }

                // イベント追加
                this.lstPref.SelectedIndexChanged += new System.EventHandler(this.lstPref_SelectedIndexChanged);

            }
            catch(Exception exp) {
                CRsnCommon.ShowErrMessage(exp);
            }

            // Runs even after a caught exception.
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized; 
        }

        private void frmSubMapScreen_Resize(object sender, System.EventArgs e) {
            // Fills the panel to the right of the labels. For example, a 1377 by 840 panel with
            // Label1.Right = 549 gives 1377 - 549 - 90 = 738 wide and 840 - 270 = 570 high. The
            // map is then re-framed on the city rectangle and ZoomSize is kept at 0.5 or more.
            MapCtrl1.Size = new System.Drawing.Size(pnlMain.ClientRectangle.Width - Label1.Right - 90, pnlMain.ClientRectangle.Height - 270);
            MapCtrl1.SetWindowRect(m_RsnCommon.GetCityRect());

            if (MapCtrl1.ZoomSize < 0.5) {
                MapCtrl1.ZoomSize = 0.5;
            }

            this.WindowState = System.Windows.Forms.FormWindowState.Maximized; 
        }

        private void MapCtrl1_ScrollMapStart(object sender, System.EventArgs e) {
            // Resets the flag and hides the rectangle for the whole scroll so it doesn't drag
            // along with the map.
            this.m_bMoveFlag = false;
            if (m_MapRect != null) {
                m_MapRect.Visible = false;
                this.MapCtrl1.UpdateItem(m_MapRect, false);
                this.MapCtrl1.InvalidateCtrl();
            }
        }

        private void MapCtrl1_ScrollMapEnd(object sender, System.EventArgs e) {
            if (m_MapRect != null) {
                m_MapRect.Visible = true;
            }

            if (this.m_bMoveFlag) {
                return;
            }
            try {
                // Moves the main map to the overview's new centre.
                IVertex Cen = this.MapCtrl1.GetCenterXY();
                m_RsnCommon.MapCtrl1.JumpXY(Cen.X, Cen.Y);
            }
            catch(Exception exp) {
                CRsnCommon.ShowErrMessage(exp);
            }
        }

        private void MapCtrl1_MouseDownMap(object sender, System.Windows.Forms.MouseEventArgs e) {
            try {
                // The main map moves before the selection check, so it jumps even when no city is
                // chosen and the form stays open.
                m_RsnCommon.MapCtrl1.JumpXY(e.X, e.Y);
                if (this.lstMuni.SelectedValue == null) {
                    frmMessageForm fmsg;
                    fmsg = new frmMessageForm(this, "市区町村を選択してください");
                    fmsg.ShowDialog();
                    return;
                }
                m_ViewMain.ViewCityCode = this.lstMuni.SelectedValue.ToString();
                if (m_SubMapJump != null) {
                    if (m_SubMapJump(e.X, e.Y) == false) {
                        m_ViewMain.HasMap = false;
                    }
                    else {
                        m_ViewMain.HasMap = true;
                    }
                }
                else {
                    if (m_ViewMain.m_frmSubMap_SubMapJump(e.X, e.Y) == false) {
                        m_ViewMain.HasMap = false;
                    }
                    else {
                        m_ViewMain.HasMap = true;
                    }
                }
                // The form is hidden before the main view is shown. m_bExit is cleared before
                // Close, as in btnBack_Click.
                this.DialogResult = DialogResult.OK;
                this.Hide();
                this.OnMapShowing();
                m_ViewMain.ShowViewMain();
                this.m_bExit = false;
                Close();
            }
            catch(Exception exp) {
                CRsnCommon.ShowErrMessage(exp);
            }
        }

        private void DispMapRect() {
            // Uses the vertices at indices 1 and 2 of the main map's window as opposite corners.
            CVertices Vertices = this.m_RsnCommon.MapCtrl1.GetWindowRect();
            CIRect Rect = new CIRect(Vertices[1].X, Vertices[1].Y, Vertices[2].X, Vertices[2].Y);

            // Redraw is suppressed while the figure is added or updated, and then re-enabled.
            this.MapCtrl1.NotInvalidate = true;
            // First call: builds a hatched blue rectangle with a border width of 3 on user layer
            // 1, which Init enables. Later calls move it only while it is visible.
            if (m_MapRect == null) {
                m_MapRect = new CAMObject();
                m_MapRect.Type = FigureType.Rect;
                CURect ULayerObject = new CURect();
                ULayerObject.LayerNo = 1;
                ULayerObject.FillStyle = FillStyleEnum.fsHatch3;
                ULayerObject.BorderColor = Color.Blue;
                ULayerObject.BorderWidth = 3;
                m_MapRect.ULayerObject = ULayerObject;
                Rect.CopyTo(m_MapRect.Rect);
                this.MapCtrl1.AddItem(m_MapRect, false);
            }
            else {
                if (m_MapRect.Visible == true) {
                    Rect.CopyTo(m_MapRect.Rect);
                    this.MapCtrl1.UpdateItem(m_MapRect, false);
                }
            }
            this.MapCtrl1.NotInvalidate = false;
        }

        private void SetMapAttr() {
            // Reads the attributes again from the control rather than from m_MapAttr, and writes
            // them back at the end.
            CMapAttrInfo MapAttr = MapCtrl1.GetMapAttrInfo(MapCtrl1.TemplateID, MapNoMode.View);
            if (MapAttr == null) return;

            // 線種
            foreach (CLineAttrInfo attr in MapAttr.LineAttrInfos.Values) {
                // Every line type is hidden, and then only the boundary, natural, railway and road
                // categories are shown again; boundaries are also drawn 2 wide.
                attr.VisibleMin = 0.005;
                attr.Visible = false;
                if (attr.LBunrui == "境界線") attr.Visible = true;
                if (attr.LBunrui == "自然線") attr.Visible = true;
                if (attr.LBunrui == "鉄道線") attr.Visible = true;
                if (attr.LBunrui == "道路線") attr.Visible = true;
                if (attr.LBunrui == "境界線") { 
                    attr.Visible = true;
                    attr.BorderWidth = 2;
                }
            }

            // 面属性
            foreach (CPolyAttrInfo attr in MapAttr.PolyAttrInfos.Values) {
                // Only low thresholds are lowered: 0.03 becomes 0.005, while 0.1 stays 0.1.
                if (attr.VisibleMin <= 0.05) attr.VisibleMin = 0.005;
                if (attr.LBunrui == "等高線面") attr.Visible = true;
                if (attr.LBunrui == "行政界面") attr.Visible = true;
            }

            // 文字属性
            foreach (CTextAttrInfo attr in MapAttr.TextAttrInfos.Values) {
                attr.VisibleMin = 0.005;
                attr.Visible = false;
                // 標高
                if (attr.LBunrui == "地名") attr.Visible = true;
                // These layers get the 0.028 threshold whatever their category, even though only
                // the category tests set Visible.
                switch (attr.LayerNo) {
                    case 156:
                    case 158:
                    case 160:
      
                        attr.VisibleMin = 0.028;                        
                        break;
                }

                // 駅名
                // 地名情報情報
                // 公共施設名（大文字含む）、学校名
                if (attr.LBunrui == "施設名") {
                    attr.Visible = true;
                    switch (attr.LayerNo) {
                        case 171:  // 駅名
                        case 177:  // 地名情報情報
                        case 178:  // 公共施設名（大文字含む）、
                            attr.VisibleMin = 0.028;
                            break;
                    }
                }

                if (attr.LBunrui == "その他名") {
                    attr.Visible = true;
                    switch (attr.LayerNo) {
                        case 237:
                        case 239:
                        case 240:
                            attr.VisibleMin = 0.028;
                            break;
                    }
                }
            }

            // シンボル属性
            foreach (CSymbAttrInfo attr in MapAttr.SymbAttrInfos.Values) {
                // Every symbol type is hidden.
                attr.Visible = false;
            }

            MapCtrl1.SetMapAttrInfo(MapCtrl1.TemplateID, MapAttr);
        }

        /// <summary>
        /// Draws only the elevation and View maps, with View layer 10 and a scale range of 0.1 to
        /// 1000. It shows user layer 1, where DispMapRect places its rectangle, and registers this
        /// form so the control consults MoveDrawLayer.
        /// </summary>
        private void Init() {
            // 名称地図レイアウト
            MapCtrl1.SetDrawMap(MapNoMode.BackGround, false);
            MapCtrl1.SetDrawMap(MapNoMode.Elevation, true);
            MapCtrl1.SetDrawMap(MapNoMode.Design, false);
            MapCtrl1.SetDrawMap(MapNoMode.Kijyun, false);
            MapCtrl1.SetDrawMap(MapNoMode.View, true);
            MapCtrl1.SetDrawMapLayer(MapNoMode.View, 10, true);
            MapCtrl1.SetDrawMapMin(MapNoMode.View, 0.1);
            MapCtrl1.SetDrawMapMax(MapNoMode.View, 1000);
            MapCtrl1.SetDrawULayer(1, true);
            MapCtrl1.SetULayerCommonDisp(1, 0, CommonDispMode.DispNone);
            MapCtrl1.MoveDrawFilter = this;

            // 地図属性
            m_MapAttr = MapCtrl1.GetMapAttrInfo(MapCtrl1.TemplateID, MapNoMode.View);
            if (m_MapAttr != null) {
                foreach (CLineAttrInfo attr in m_MapAttr.LineAttrInfos.Values) {
                    attr.VisibleMin = 0.005;
                }
                foreach (CPolyAttrInfo attr in m_MapAttr.PolyAttrInfos.Values) {
                    attr.VisibleMin = 0.005;
                }
                foreach (CTextAttrInfo attr in m_MapAttr.TextAttrInfos.Values) {
                    attr.VisibleMin = 0.005;
                }
                // The thresholds just set apply to the object GetNewObject is called on;
                // SetMapAttr then works on attributes it fetches itself.
                m_MapAttr = m_MapAttr.GetNewObject(); 
                SetMapAttr();
            }
        }


        public bool MoveDrawLayer(MapNoMode MapNo, ZukeiMode mode, int LayerNo, out bool bDraw) {
            // bDraw is always true; the method returns true only for ZukeiMode.MapView.
            bDraw = true;
            if (mode == ZukeiMode.MapView) {
                return true;
            }
            return false;
        }

        private void btnBack_Click(object sender, System.EventArgs e) {
            m_bExit = false;
            // Abort tells the caller that no location was picked.
            DialogResult = DialogResult.Abort;
            Close();
        }

        private void frmSubMapScreen_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Detaches the map view on close; Dispose makes the same call.
            if (m_MapClient != null) {
                m_MapClient.DeleteMapView(MapCtrl1);
            }
        }

        private void lstPref_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Returns early when there are no districts or no prefectures to show.
            if (m_dt.Rows.Count < 1) return;
            if (lstPref.Items.Count < 1) return;

            DataRowView row = (DataRowView)this.lstPref.SelectedItem;
            // Filters m_dt by the selected prefecture's name and orders the cities by CODE.
            string s = " 都道府県名 = " + "'" + row["都道府県名"].ToString() + "'";
            DataView dv = new DataView(this.m_dt);
            dv.RowFilter = s;
            dv.Sort = "CODE";

            // Detached so that binding doesn't fire the city handler; it is called once directly
            // for the first city and reattached at the end.
            this.lstMuni.SelectedIndexChanged -= new System.EventHandler(this.lstMuni_SelectedIndexChanged_1);
            this.lstMuni.DataSource = dv;
            this.lstMuni.DisplayMember = "市区町村名";
            this.lstMuni.ValueMember = "CODE";

            if (this.lstMuni.Items.Count > 0) {
                this.lstMuni.SelectedIndex = 0;
                lstMuni_SelectedIndexChanged_1(this.lstMuni, System.EventArgs.Empty);
            }

            this.lstMuni.SelectedIndexChanged += new System.EventHandler(this.lstMuni_SelectedIndexChanged_1);
        }

        private void lstMuni_SelectedIndexChanged_1(object sender, System.EventArgs e)
        {
            // Ignores the cleared selection that occurs during rebinding. Otherwise it frames the
            // overview on the selected city's rectangle and redraws.
            if (this.lstMuni.SelectedIndex == -1) return;
            if (lstMuni.SelectedValue == null) return;
            this.MapCtrl1.SetWindowRect(this.m_RsnCommon.GetCityRect(this.lstMuni.SelectedValue.ToString()));
            this.MapCtrl1.InvalidateCtrl();
        }
    }
}
