/*
 * Hosts the view-only main window: a map control with toggle buttons for the road-price,
 * standard-lot, similar-area, land-price and inheritance-tax layers, plus zoom, search and print
 * buttons and a tab strip of per-city data summaries. The constructor wires CRsnCommon,
 * CEditFigure and CMainCommand around MapCtrl1, Load applies environment settings and drawing
 * limits, and Resize lays the controls out. A map click goes through MapCtrl1_MouseUpMap, which
 * searches the enabled layers near the click and filters the hits with GetEditDispList. When
 * several figures match, it asks the user to pick one, then shows that figure's attributes through
 * ShowAttri or the GetLineAttri and GetSymbolAttri lookups. The mouse handlers share
 * m_RsnCommon.bMapSteteUndo so that zoom and position events do not save undo states in the middle
 * of a press. While time-correction mode is on, the form is also the IDrawAMObject hook that hides
 * user-layer objects according to the display flags.
 */
using ActiveMap.Map.MapObject;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Rsn.UIForm
{
    /// <summary>
    /// frmViewMain の概要説明です。
    /// </summary>
    public partial class frmViewMain : System.Windows.Forms.Form , ActiveMap.Map.MapObject.IDrawAMObject
    {
        #region プロパティ
        /// <summary>
        /// 
        /// </summary>
        public CRsnCommon m_RsnCommon;

        private string m_EditCityString;
        /// <summary>
        /// Footnote appended to the inheritance-tax tab by SetAzaName and SetAzaNameNew, and only
        /// when the city database has an S_SozokDay table.
        /// </summary>
        private string m_SzkText;

        private Size m_MaxSize = new Size(0, 0);
        private CEditFigure m_EditFigure;
        /// <summary>
        /// True from the range-zoom button until the rectangle zoom ends. MapCtrl1_Zoom and
        /// MapCtrl1_MouseDown use it to end rectangle mode and restore mouse-scroll mode 1, and
        /// MapCtrl1_MouseUp clears it.
        /// </summary>
        private bool m_bZoomRect = false;

        /// <summary>
        /// Rebuilt for each city by SetAzaName and SetAzaNameNew. Only its strLabel and strLabelHjn
        /// strings are read, to fill the road-price and standard-lot tabs.
        /// </summary>
        private frmDispJiten m_JitenForm;
        /// <summary>
        /// Non-null while the print window is open. DispPrint uses it to keep a single instance,
        /// and m_frmprn_Closed sets it back to null.
        /// </summary>
        private frmPrint m_frmprn = null;

        /// <summary>
        /// The draw hook that client layer 1 had before time-correction mode installed this form in
        /// its place; chkJiten_CheckedChanged puts it back when the box is cleared.
        /// </summary>
        private IDrawAMObject m_DrawAMOject = null;

        private CMainCommand m_MainCommand;
        private frmTop m_TopForm;
        private frmSelect m_SelectForm;

        /// <summary>
        /// Press position in control pixels; MapCtrl1_MouseUp compares it with the release position
        /// to detect a drag.
        /// </summary>
        private CIVertex m_MouseDownPt;
        /// <summary>
        /// Set when the pointer moved between press and release. MapCtrl1_MouseUpMap clears it and
        /// returns, so a pan does not also start an attribute lookup.
        /// </summary>
        private bool m_bDrag = false;

        /// <summary>
        /// The most recent password dialog. BackForm_Load creates it, and Exit reads its
        /// DialogResult after the backdrop closes, so a backdrop must have been shown before Exit
        /// tests it.
        /// </summary>
        private frmPassWordView m_frmPassWordView;
        /// <summary>
        /// Full-screen borderless backdrop shown modally behind the password dialog. Its Name,
        /// "BySetEnv" or "ByExit", tells BackForm_Load which flow started it.
        /// </summary>
        private System.Windows.Forms.Form BackForm;

        private frmSetDisp SetDispForm;

        /// <summary>
        /// Holds the city shown in txtAzaName and the tabs; BackForm_Load replaces it with a fresh
        /// instance after the display settings are accepted.
        /// </summary>
        public ViewCity m_ViewCity;
        #endregion

        /// <summary>
        /// 高さ評価
        /// </summary>
        private string m_HyokaInfo;
        public TextBox txtMsgArea;
        /// <summary>
        /// True while time-correction mode is on; MapCtrl1_MouseUpMap returns early so map clicks
        /// are not used for attribute search.
        /// </summary>
        private bool m_DrawJiten = false;

        /// <summary>
        /// The candidate highlighted last while the user is asked which figure was meant; its fill
        /// is cleared before the next candidate is highlighted.
        /// </summary>
        private CAMObject m_amOld = null;

        /// <summary>
        /// Drag behaviour that MapCtrl1_ChangeMode restores when the control returns to normal edit
        /// mode; the constructor sets it to CENTER.
        /// </summary>
        DragMoveMode m_KeepDragMoveMode;
        public System.Windows.Forms.Panel pnlCmdBox;

        public System.Windows.Forms.Button btnPrint;

        public System.Windows.Forms.Button btnBai;

        public System.Windows.Forms.CheckBox chkJiten;

        public System.Windows.Forms.Button btnDsp1000;

        public System.Windows.Forms.Button btnSrcMap;

        public System.Windows.Forms.Button btnSrcObj;

        public System.Windows.Forms.Button btnSrcAdr;

        public System.Windows.Forms.Button btnUndo;

        public System.Windows.Forms.Button btnFirst;
        public System.Windows.Forms.Button btnCenter;

        public System.Windows.Forms.Button btnAreazmIn;

        public System.Windows.Forms.Button btnZmout;

        public System.Windows.Forms.Button btnZmin;

        public System.Windows.Forms.Button btnQuit;

        public System.Windows.Forms.Button btnDsp500;

        public System.Windows.Forms.Button btnDsp2500;

        public System.Windows.Forms.Button btnDsp10000;

        public System.Windows.Forms.Button btnDsp25000;

        public System.Windows.Forms.Button btnDsp50000;

        public System.Windows.Forms.TextBox txtAzaName;

        public System.Windows.Forms.Button btnSelNendo;

        public System.Windows.Forms.CheckBox chkSouzoku;

        public System.Windows.Forms.CheckBox chkRuiji;

        public System.Windows.Forms.CheckBox chkChika;

        public System.Windows.Forms.CheckBox chkTakuti;

        public System.Windows.Forms.CheckBox chkRosen;

        public System.Windows.Forms.Button btnManual;

        public System.Windows.Forms.Label lblScale;
        private System.Windows.Forms.DateTimePicker dtpMsg;
        public System.Windows.Forms.Timer tmrRenamed;
        public ToolTip ttpMain;
        private Panel pnlMain;
        private ComboBox cboZoom;
        private CDispSample dispSampleViewMain1;
        private MapCtrl MapCtrl1;
        private TabControl tbcDaysCaption;
        private TabPage tbpKotei;
        private TabPage tbpSzk;
        private TextBox txtSozokCaption;
        private TextBox txtSzk;
        private TextBox txtKotei;
        private TextBox txtHjn;
        private TextBox txtTik;
        private TextBox txtDummy;
        private System.ComponentModel.IContainer components;

        public System.Windows.Forms.Button btnSetEnv;//環境設定ボタン
        private TabPage tbpHjn;
        private TabPage tbpTik;

        /// <summary>
        /// Builds the controls, then creates the shared helpers in dependency order: CRsnCommon
        /// first, then CEditFigure and CMainCommand, which both take it.
        /// </summary>
        public frmViewMain()
        {
            //
            // Windows フォーム デザイナ サポートに必要です
            //
            InitializeComponent();

            // The twenty command buttons become children of pnlMain, so their Locations are panel
            // coordinates when frmViewMain_Resize places them in two rows.
            this.pnlMain.Controls.Add(this.btnZmin);
            this.pnlMain.Controls.Add(this.btnZmout);
            this.pnlMain.Controls.Add(this.btnManual);
            this.pnlMain.Controls.Add(this.btnPrint);
            this.pnlMain.Controls.Add(this.btnQuit);
            this.pnlMain.Controls.Add(this.btnSetEnv);
            this.pnlMain.Controls.Add(this.btnSrcAdr);
            this.pnlMain.Controls.Add(this.btnSrcMap);
            this.pnlMain.Controls.Add(this.btnSrcObj);
            this.pnlMain.Controls.Add(this.btnUndo);
            this.pnlMain.Controls.Add(this.btnAreazmIn);
            this.pnlMain.Controls.Add(this.btnBai);
            this.pnlMain.Controls.Add(this.btnCenter);
            this.pnlMain.Controls.Add(this.btnDsp1000);
            this.pnlMain.Controls.Add(this.btnDsp10000);
            this.pnlMain.Controls.Add(this.btnDsp2500);
            this.pnlMain.Controls.Add(this.btnDsp25000);
            this.pnlMain.Controls.Add(this.btnDsp500);
            this.pnlMain.Controls.Add(this.btnDsp50000);
            this.pnlMain.Controls.Add(this.btnFirst);

            m_SzkText =
                 "(注) \r\n"
                + "1 ．相続税路線価等は国税庁発表の路\r\n"
                + "　　線価図を電子データ化したものです。\r\n"
                + "\r\n"
                + "2 ．全国一律の背景地図を使用している\r\n"
                + "　　為、国税庁が発表した相続税路線価\r\n"
                + "　　図とは一部異なる個所があります。\r\n"
                + "\r\n"
                + "3 ．詳細については所轄の税務署へお問\r\n"
                + "　　い合わせ下さい。";

            this.dtpMsg.Hide();
            // Setting Checked raises chk_CheckedChanged for each box that changes state.
            // m_RsnCommon is still null at this point, so that handler stops at its null guard and
            // touches no layer. chkChika is already checked by the designer and raises nothing.
            this.chkRosen.Checked =
            this.chkChika.Checked =
            this.chkSouzoku.Checked =
            this.chkTakuti.Checked = true;

            // CRsnCommon wraps MapCtrl1 and is shared with every helper created below; MainForm
            // gives it a reference back to this form.
            m_RsnCommon = new CRsnCommon(this.MapCtrl1);
            m_RsnCommon.MainForm = this;
            m_RsnCommon.bMapSteteUndo = true;
            m_RsnCommon.MapSteteUndo = new CUnDoList(10);//市町名選択画面で表示できるように、先に初期化。

            m_EditFigure = new CEditFigure(m_RsnCommon);
            m_RsnCommon.EditFigure = m_EditFigure;

            // The command helper is created in AppMode.ViewOnly and carries out the jump-point,
            // rectangle-zoom, whole-city and zoom-text operations for this form.
            m_MainCommand = new CMainCommand(AppMode.ViewOnly, this, this.m_RsnCommon);
            m_ViewCity = new ViewCity();

            // From here on, the zoom, position and scale-combo handlers save undo states, because
            // each of them calls SaveMapState only while this flag is false.
            m_RsnCommon.bMapSteteUndo = false;

            m_bZoomRect = false;

            // Index 0 means whole-city view and every later item is a scale denominator.
            // cboZoom_SelectedIndexChanged depends on this order: it treats index 0 specially and
            // parses the other items as integers. The btnDsp buttons select items by text, so
            // "2500" lands on index 3.
            this.cboZoom.Items.Add("市全体表示");
            this.cboZoom.Items.Add("500");
            this.cboZoom.Items.Add("1000");
            this.cboZoom.Items.Add("2500");
            this.cboZoom.Items.Add("5000");
            this.cboZoom.Items.Add("10000");
            this.cboZoom.Items.Add("25000");
            this.cboZoom.Items.Add("50000");

            // Saved so that MapCtrl1_ChangeMode can restore centre-drag after the map control
            // changes mode.
            m_KeepDragMoveMode = DragMoveMode.CENTER;

            // The map-control handlers are attached only here, after the helpers exist, because
            // they dereference m_RsnCommon and m_MainCommand.
            MapCtrl1.ChangeMode += new ChangeModeEventHandler(MapCtrl1_ChangeMode);

            // DispTitleGroupName replaces this caption during Load by appending the data group
            // name.
            this.Text = "路線価等情報公開システムVer4.00";

            MapCtrl1.DragMove = DragMoveMode.CENTER;
            MapCtrl1.MousePointer = Cursors.Default;

            MapCtrl1.MouseDown += new MouseEventHandler(MapCtrl1_MouseDown);
            MapCtrl1.MouseUp += new MouseEventHandler(MapCtrl1_MouseUp);
            MapCtrl1.Zoom += new System.EventHandler(this.MapCtrl1_Zoom);
            MapCtrl1.MapError += new ActiveMap.Map.MapObject.MapErrorEventHandler(this.MapCtrl1_MapError);
            MapCtrl1.Position += new System.EventHandler(this.MapCtrl1_Position);
            MapCtrl1.MouseUpMap += new System.Windows.Forms.MouseEventHandler(this.MapCtrl1_MouseUpMap);
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // A Disconnect failure is shown rather than rethrown, so UnInitialize and the base
            // disposal still run.
            try
            {
                if (m_RsnCommon != null)
                {
                    m_RsnCommon.Disconnect();
                }
            }
            catch (System.Exception ex) {
                CRsnCommon.ShowErrMessage(ex);
            }
            if (m_RsnCommon != null)
            {
                m_RsnCommon.UnInitialize();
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

        #region Windows フォーム デザイナで生成されたコード 
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmViewMain));
            this.txtAzaName = new System.Windows.Forms.TextBox();
            this.tmrRenamed = new System.Windows.Forms.Timer(this.components);
            this.txtMsgArea = new System.Windows.Forms.TextBox();
            this.ttpMain = new System.Windows.Forms.ToolTip(this.components);
            this.chkSouzoku = new System.Windows.Forms.CheckBox();
            this.chkRuiji = new System.Windows.Forms.CheckBox();
            this.chkChika = new System.Windows.Forms.CheckBox();
            this.chkTakuti = new System.Windows.Forms.CheckBox();
            this.chkRosen = new System.Windows.Forms.CheckBox();
            this.btnManual = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnBai = new System.Windows.Forms.Button();
            this.chkJiten = new System.Windows.Forms.CheckBox();
            this.btnDsp1000 = new System.Windows.Forms.Button();
            this.btnSrcMap = new System.Windows.Forms.Button();
            this.btnSrcObj = new System.Windows.Forms.Button();
            this.btnSrcAdr = new System.Windows.Forms.Button();
            this.btnUndo = new System.Windows.Forms.Button();
            this.btnFirst = new System.Windows.Forms.Button();
            this.btnCenter = new System.Windows.Forms.Button();
            this.btnAreazmIn = new System.Windows.Forms.Button();
            this.btnZmout = new System.Windows.Forms.Button();
            this.btnZmin = new System.Windows.Forms.Button();
            this.btnQuit = new System.Windows.Forms.Button();
            this.btnDsp500 = new System.Windows.Forms.Button();
            this.btnDsp2500 = new System.Windows.Forms.Button();
            this.btnDsp10000 = new System.Windows.Forms.Button();
            this.btnDsp25000 = new System.Windows.Forms.Button();
            this.btnDsp50000 = new System.Windows.Forms.Button();
            this.btnSetEnv = new System.Windows.Forms.Button();
            this.btnSelNendo = new System.Windows.Forms.Button();
            this.lblScale = new System.Windows.Forms.Label();
            this.pnlCmdBox = new System.Windows.Forms.Panel();
            this.dtpMsg = new System.Windows.Forms.DateTimePicker();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.cboZoom = new System.Windows.Forms.ComboBox();
            this.dispSampleViewMain1 = new Rsn.CDispSample();
            this.MapCtrl1 = new ActiveMap.Map.MapObject.MapCtrl();
            this.tbcDaysCaption = new System.Windows.Forms.TabControl();
            this.tbpKotei = new System.Windows.Forms.TabPage();
            this.txtKotei = new System.Windows.Forms.TextBox();
            this.tbpHjn = new System.Windows.Forms.TabPage();
            this.txtHjn = new System.Windows.Forms.TextBox();
            this.tbpSzk = new System.Windows.Forms.TabPage();
            this.txtSzk = new System.Windows.Forms.TextBox();
            this.tbpTik = new System.Windows.Forms.TabPage();
            this.txtTik = new System.Windows.Forms.TextBox();
            this.txtSozokCaption = new System.Windows.Forms.TextBox();
            this.txtDummy = new System.Windows.Forms.TextBox();
            this.pnlCmdBox.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.tbcDaysCaption.SuspendLayout();
            this.tbpKotei.SuspendLayout();
            this.tbpHjn.SuspendLayout();
            this.tbpSzk.SuspendLayout();
            this.tbpTik.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtAzaName
            // 
            this.txtAzaName.BackColor = System.Drawing.SystemColors.ControlLight;
            this.txtAzaName.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtAzaName.Location = new System.Drawing.Point(2, 752);
            this.txtAzaName.Multiline = true;
            this.txtAzaName.Name = "txtAzaName";
            this.txtAzaName.Size = new System.Drawing.Size(196, 27);
            this.txtAzaName.TabIndex = 82;
            this.txtAzaName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtMsgArea
            // 
            this.txtMsgArea.BackColor = System.Drawing.SystemColors.ControlLight;
            this.txtMsgArea.Location = new System.Drawing.Point(199, 752);
            this.txtMsgArea.Multiline = true;
            this.txtMsgArea.Name = "txtMsgArea";
            this.txtMsgArea.ReadOnly = true;
            this.txtMsgArea.Size = new System.Drawing.Size(825, 27);
            this.txtMsgArea.TabIndex = 81;
            // 
            // chkSouzoku
            // 
            this.chkSouzoku.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.chkSouzoku.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkSouzoku.BackColor = System.Drawing.Color.Transparent;
            this.chkSouzoku.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkSouzoku.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkSouzoku.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkSouzoku.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkSouzoku.Location = new System.Drawing.Point(0, 196);
            this.chkSouzoku.Name = "chkSouzoku";
            this.chkSouzoku.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSouzoku.Size = new System.Drawing.Size(199, 39);
            this.chkSouzoku.TabIndex = 25;
            this.chkSouzoku.Text = "相続税路線価";
            this.chkSouzoku.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ttpMain.SetToolTip(this.chkSouzoku, "相続税路線価データの表示を切り替えます");
            this.chkSouzoku.UseVisualStyleBackColor = false;
            this.chkSouzoku.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkRuiji
            // 
            this.chkRuiji.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.chkRuiji.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkRuiji.BackColor = System.Drawing.SystemColors.Control;
            this.chkRuiji.CausesValidation = false;
            this.chkRuiji.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkRuiji.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkRuiji.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkRuiji.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkRuiji.Location = new System.Drawing.Point(0, 118);
            this.chkRuiji.Name = "chkRuiji";
            this.chkRuiji.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkRuiji.Size = new System.Drawing.Size(199, 39);
            this.chkRuiji.TabIndex = 23;
            this.chkRuiji.Text = "状況類似地域";
            this.chkRuiji.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ttpMain.SetToolTip(this.chkRuiji, "状況類似データの表示を切り替えます");
            this.chkRuiji.UseVisualStyleBackColor = false;
            this.chkRuiji.Click += new System.EventHandler(this.chkRuiji_Click);
            this.chkRuiji.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkChika
            // 
            this.chkChika.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.chkChika.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkChika.BackColor = System.Drawing.SystemColors.Control;
            this.chkChika.Checked = true;
            this.chkChika.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkChika.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkChika.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkChika.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkChika.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkChika.Location = new System.Drawing.Point(0, 157);
            this.chkChika.Name = "chkChika";
            this.chkChika.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkChika.Size = new System.Drawing.Size(199, 39);
            this.chkChika.TabIndex = 24;
            this.chkChika.Text = "地価（公示/調査）価格";
            this.chkChika.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ttpMain.SetToolTip(this.chkChika, "地価公示価格・地価調査価格データの表示を切り替えます");
            this.chkChika.UseVisualStyleBackColor = false;
            this.chkChika.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkTakuti
            // 
            this.chkTakuti.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.chkTakuti.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkTakuti.BackColor = System.Drawing.SystemColors.Control;
            this.chkTakuti.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkTakuti.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkTakuti.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkTakuti.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkTakuti.Location = new System.Drawing.Point(0, 79);
            this.chkTakuti.Name = "chkTakuti";
            this.chkTakuti.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkTakuti.Size = new System.Drawing.Size(199, 39);
            this.chkTakuti.TabIndex = 22;
            this.chkTakuti.Text = "標準宅地";
            this.chkTakuti.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ttpMain.SetToolTip(this.chkTakuti, "標準宅地データの表示を切り替えます");
            this.chkTakuti.UseVisualStyleBackColor = false;
            this.chkTakuti.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkRosen
            // 
            this.chkRosen.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.chkRosen.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkRosen.BackColor = System.Drawing.SystemColors.Control;
            this.chkRosen.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkRosen.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkRosen.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkRosen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkRosen.Location = new System.Drawing.Point(0, 40);
            this.chkRosen.Name = "chkRosen";
            this.chkRosen.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkRosen.Size = new System.Drawing.Size(199, 39);
            this.chkRosen.TabIndex = 22;
            this.chkRosen.Text = "路線価";
            this.chkRosen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ttpMain.SetToolTip(this.chkRosen, "路線価データの表示を切り替えます");
            this.chkRosen.UseVisualStyleBackColor = false;
            this.chkRosen.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // btnManual
            // 
            this.btnManual.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnManual.BackColor = System.Drawing.SystemColors.Control;
            this.btnManual.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnManual.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnManual.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnManual.Image = ((System.Drawing.Image)(resources.GetObject("btnManual.Image")));
            this.btnManual.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnManual.Location = new System.Drawing.Point(885, 2);
            this.btnManual.Name = "btnManual";
            this.btnManual.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnManual.Size = new System.Drawing.Size(78, 48);
            this.btnManual.TabIndex = 9;
            this.btnManual.Text = "用語の説明";
            this.btnManual.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ttpMain.SetToolTip(this.btnManual, "用語の説明画面を表示します");
            this.btnManual.UseVisualStyleBackColor = false;
            this.btnManual.Click += new System.EventHandler(this.btnMainOprationHandler);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnPrint.BackColor = System.Drawing.SystemColors.Control;
            this.btnPrint.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnPrint.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnPrint.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.Image")));
            this.btnPrint.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnPrint.Location = new System.Drawing.Point(546, 2);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnPrint.Size = new System.Drawing.Size(78, 48);
            this.btnPrint.TabIndex = 8;
            this.btnPrint.Text = "印刷";
            this.btnPrint.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ttpMain.SetToolTip(this.btnPrint, "画面印刷を行います");
            this.btnPrint.UseVisualStyleBackColor = false;
            this.btnPrint.Click += new System.EventHandler(this.btnMainOprationHandler);
            // 
            // btnBai
            // 
            this.btnBai.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnBai.BackColor = System.Drawing.SystemColors.Control;
            this.btnBai.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnBai.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnBai.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnBai.Image = ((System.Drawing.Image)(resources.GetObject("btnBai.Image")));
            this.btnBai.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnBai.Location = new System.Drawing.Point(600, 2);
            this.btnBai.Name = "btnBai";
            this.btnBai.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnBai.Size = new System.Drawing.Size(78, 48);
            this.btnBai.TabIndex = 7;
            this.btnBai.Text = "倍率表";
            this.btnBai.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ttpMain.SetToolTip(this.btnBai, "倍率表ウィンドウを表示します");
            this.btnBai.UseVisualStyleBackColor = false;
            this.btnBai.Click += new System.EventHandler(this.btnMainOprationHandler);
            // 
            // chkJiten
            // 
            this.chkJiten.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.chkJiten.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkJiten.BackColor = System.Drawing.SystemColors.Control;
            this.chkJiten.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkJiten.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkJiten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkJiten.Image = ((System.Drawing.Image)(resources.GetObject("chkJiten.Image")));
            this.chkJiten.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkJiten.Location = new System.Drawing.Point(600, 2);
            this.chkJiten.Name = "chkJiten";
            this.chkJiten.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkJiten.Size = new System.Drawing.Size(78, 48);
            this.chkJiten.TabIndex = 68;
            this.chkJiten.Text = "時点修正率";
            this.chkJiten.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ttpMain.SetToolTip(this.chkJiten, "時点修正率登録を行います");
            this.chkJiten.UseVisualStyleBackColor = false;
            this.chkJiten.Visible = false;
            this.chkJiten.CheckedChanged += new System.EventHandler(this.chkJiten_CheckedChanged);
            // 
            // btnDsp1000
            // 
            this.btnDsp1000.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnDsp1000.BackColor = System.Drawing.SystemColors.Control;
            this.btnDsp1000.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnDsp1000.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnDsp1000.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDsp1000.Location = new System.Drawing.Point(444, 51);
            this.btnDsp1000.Name = "btnDsp1000";
            this.btnDsp1000.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnDsp1000.Size = new System.Drawing.Size(78, 48);
            this.btnDsp1000.TabIndex = 14;
            this.btnDsp1000.Text = "1/1000\u3000\u3000\u3000\u3000\u3000\u3000表示";
            this.ttpMain.SetToolTip(this.btnDsp1000, "表示画面縮尺を1/1000に変更します");
            this.btnDsp1000.UseVisualStyleBackColor = false;
            this.btnDsp1000.Click += new System.EventHandler(this.btnMainOprationHandler);
            // 
            // btnSrcMap
            // 
            this.btnSrcMap.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnSrcMap.BackColor = System.Drawing.SystemColors.Control;
            this.btnSrcMap.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnSrcMap.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSrcMap.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSrcMap.Location = new System.Drawing.Point(288, 51);
            this.btnSrcMap.Name = "btnSrcMap";
            this.btnSrcMap.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnSrcMap.Size = new System.Drawing.Size(78, 48);
            this.btnSrcMap.TabIndex = 12;
            this.btnSrcMap.Text = "地図から\u3000\u3000\u3000\u3000\u3000探す";
            this.ttpMain.SetToolTip(this.btnSrcMap, "地図から探す画面を表示します");
            this.btnSrcMap.UseVisualStyleBackColor = false;
            this.btnSrcMap.Click += new System.EventHandler(this.btnMainOprationHandler);
            // 
            // btnSrcObj
            // 
            this.btnSrcObj.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnSrcObj.BackColor = System.Drawing.SystemColors.Control;
            this.btnSrcObj.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnSrcObj.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSrcObj.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSrcObj.Location = new System.Drawing.Point(210, 51);
            this.btnSrcObj.Name = "btnSrcObj";
            this.btnSrcObj.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnSrcObj.Size = new System.Drawing.Size(78, 48);
            this.btnSrcObj.TabIndex = 11;
            this.btnSrcObj.Text = "目標物から\u3000\u3000\u3000\u3000探す";
            this.ttpMain.SetToolTip(this.btnSrcObj, "目標物から探す画面を表示します");
            this.btnSrcObj.UseVisualStyleBackColor = false;
            this.btnSrcObj.Click += new System.EventHandler(this.btnMainOprationHandler);
            // 
            // btnSrcAdr
            // 
            this.btnSrcAdr.BackColor = System.Drawing.SystemColors.Control;
            this.btnSrcAdr.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnSrcAdr.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSrcAdr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSrcAdr.Location = new System.Drawing.Point(2, 51);
            this.btnSrcAdr.Name = "btnSrcAdr";
            this.btnSrcAdr.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnSrcAdr.Size = new System.Drawing.Size(78, 48);
            this.btnSrcAdr.TabIndex = 10;
            this.btnSrcAdr.Text = "住所から\u3000\u3000\u3000\u3000\u3000探す";
            this.ttpMain.SetToolTip(this.btnSrcAdr, "住所から探す画面を表示します");
            this.btnSrcAdr.UseVisualStyleBackColor = false;
            this.btnSrcAdr.Click += new System.EventHandler(this.btnMainOprationHandler);
            // 
            // btnUndo
            // 
            this.btnUndo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnUndo.BackColor = System.Drawing.SystemColors.Control;
            this.btnUndo.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnUndo.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnUndo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnUndo.Image = ((System.Drawing.Image)(resources.GetObject("btnUndo.Image")));
            this.btnUndo.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnUndo.Location = new System.Drawing.Point(522, 2);
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnUndo.Size = new System.Drawing.Size(78, 48);
            this.btnUndo.TabIndex = 6;
            this.btnUndo.Text = "一つ前表示";
            this.btnUndo.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ttpMain.SetToolTip(this.btnUndo, "1つ前の地図表示画面に戻ります");
            this.btnUndo.UseVisualStyleBackColor = false;
            this.btnUndo.Click += new System.EventHandler(this.btnMainOprationHandler);
            // 
            // btnFirst
            // 
            this.btnFirst.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnFirst.BackColor = System.Drawing.SystemColors.Control;
            this.btnFirst.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnFirst.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnFirst.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnFirst.Image = ((System.Drawing.Image)(resources.GetObject("btnFirst.Image")));
            this.btnFirst.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnFirst.Location = new System.Drawing.Point(444, 2);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnFirst.Size = new System.Drawing.Size(78, 48);
            this.btnFirst.TabIndex = 5;
            this.btnFirst.Text = "全体表示";
            this.btnFirst.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ttpMain.SetToolTip(this.btnFirst, "市全体表示を行います");
            this.btnFirst.UseVisualStyleBackColor = false;
            this.btnFirst.Click += new System.EventHandler(this.btnMainOprationHandler);
            // 
            // btnCenter
            // 
            this.btnCenter.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnCenter.BackColor = System.Drawing.SystemColors.Control;
            this.btnCenter.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnCenter.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnCenter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCenter.Image = ((System.Drawing.Image)(resources.GetObject("btnCenter.Image")));
            this.btnCenter.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnCenter.Location = new System.Drawing.Point(366, 2);
            this.btnCenter.Name = "btnCenter";
            this.btnCenter.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnCenter.Size = new System.Drawing.Size(78, 48);
            this.btnCenter.TabIndex = 4;
            this.btnCenter.Text = "中心移動";
            this.btnCenter.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ttpMain.SetToolTip(this.btnCenter, "指示した位置を中心に表示します");
            this.btnCenter.UseVisualStyleBackColor = false;
            this.btnCenter.Click += new System.EventHandler(this.btnMainOprationHandler);
            // 
            // btnAreazmIn
            // 
            this.btnAreazmIn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnAreazmIn.BackColor = System.Drawing.SystemColors.Control;
            this.btnAreazmIn.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnAreazmIn.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnAreazmIn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAreazmIn.Image = ((System.Drawing.Image)(resources.GetObject("btnAreazmIn.Image")));
            this.btnAreazmIn.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnAreazmIn.Location = new System.Drawing.Point(288, 2);
            this.btnAreazmIn.Name = "btnAreazmIn";
            this.btnAreazmIn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnAreazmIn.Size = new System.Drawing.Size(78, 48);
            this.btnAreazmIn.TabIndex = 3;
            this.btnAreazmIn.Text = "範囲拡大";
            this.btnAreazmIn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ttpMain.SetToolTip(this.btnAreazmIn, "範囲拡大します");
            this.btnAreazmIn.UseVisualStyleBackColor = false;
            this.btnAreazmIn.Click += new System.EventHandler(this.btnMainOprationHandler);
            // 
            // btnZmout
            // 
            this.btnZmout.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnZmout.BackColor = System.Drawing.SystemColors.Control;
            this.btnZmout.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnZmout.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnZmout.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnZmout.Image = ((System.Drawing.Image)(resources.GetObject("btnZmout.Image")));
            this.btnZmout.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnZmout.Location = new System.Drawing.Point(210, 2);
            this.btnZmout.Name = "btnZmout";
            this.btnZmout.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnZmout.Size = new System.Drawing.Size(78, 48);
            this.btnZmout.TabIndex = 2;
            this.btnZmout.Text = "縮小";
            this.btnZmout.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ttpMain.SetToolTip(this.btnZmout, "1/2縮小表示します");
            this.btnZmout.UseVisualStyleBackColor = false;
            this.btnZmout.Click += new System.EventHandler(this.btnMainOprationHandler);
            // 
            // btnZmin
            // 
            this.btnZmin.BackColor = System.Drawing.SystemColors.Control;
            this.btnZmin.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnZmin.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnZmin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnZmin.Image = ((System.Drawing.Image)(resources.GetObject("btnZmin.Image")));
            this.btnZmin.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnZmin.Location = new System.Drawing.Point(2, 2);
            this.btnZmin.Name = "btnZmin";
            this.btnZmin.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnZmin.Size = new System.Drawing.Size(78, 48);
            this.btnZmin.TabIndex = 0;
            this.btnZmin.Text = "拡大";
            this.btnZmin.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ttpMain.SetToolTip(this.btnZmin, "２倍拡大表示します");
            this.btnZmin.UseVisualStyleBackColor = false;
            this.btnZmin.Click += new System.EventHandler(this.btnMainOprationHandler);
            // 
            // btnQuit
            // 
            this.btnQuit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnQuit.BackColor = System.Drawing.SystemColors.Control;
            this.btnQuit.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnQuit.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnQuit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnQuit.Image = ((System.Drawing.Image)(resources.GetObject("btnQuit.Image")));
            this.btnQuit.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnQuit.Location = new System.Drawing.Point(963, 51);
            this.btnQuit.Name = "btnQuit";
            this.btnQuit.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnQuit.Size = new System.Drawing.Size(78, 48);
            this.btnQuit.TabIndex = 20;
            this.btnQuit.Text = "戻る";
            this.btnQuit.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ttpMain.SetToolTip(this.btnQuit, "システムを終了します。");
            this.btnQuit.UseVisualStyleBackColor = false;
            this.btnQuit.Click += new System.EventHandler(this.btnMainOprationHandler);
            // 
            // btnDsp500
            // 
            this.btnDsp500.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnDsp500.BackColor = System.Drawing.SystemColors.Control;
            this.btnDsp500.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnDsp500.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnDsp500.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDsp500.Location = new System.Drawing.Point(366, 51);
            this.btnDsp500.Name = "btnDsp500";
            this.btnDsp500.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnDsp500.Size = new System.Drawing.Size(78, 48);
            this.btnDsp500.TabIndex = 13;
            this.btnDsp500.Text = "1/500表示";
            this.ttpMain.SetToolTip(this.btnDsp500, "表示画面縮尺を1/500に変更します");
            this.btnDsp500.UseVisualStyleBackColor = false;
            this.btnDsp500.Click += new System.EventHandler(this.btnMainOprationHandler);
            // 
            // btnDsp2500
            // 
            this.btnDsp2500.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnDsp2500.BackColor = System.Drawing.SystemColors.Control;
            this.btnDsp2500.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnDsp2500.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnDsp2500.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDsp2500.Location = new System.Drawing.Point(522, 51);
            this.btnDsp2500.Name = "btnDsp2500";
            this.btnDsp2500.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnDsp2500.Size = new System.Drawing.Size(78, 48);
            this.btnDsp2500.TabIndex = 15;
            this.btnDsp2500.Text = "1/2500\u3000\u3000\u3000\u3000\u3000\u3000表示";
            this.ttpMain.SetToolTip(this.btnDsp2500, "表示画面縮尺を1/2500に変更します");
            this.btnDsp2500.UseVisualStyleBackColor = false;
            this.btnDsp2500.Click += new System.EventHandler(this.btnMainOprationHandler);
            // 
            // btnDsp10000
            // 
            this.btnDsp10000.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnDsp10000.BackColor = System.Drawing.SystemColors.Control;
            this.btnDsp10000.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnDsp10000.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnDsp10000.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDsp10000.Location = new System.Drawing.Point(600, 51);
            this.btnDsp10000.Name = "btnDsp10000";
            this.btnDsp10000.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnDsp10000.Size = new System.Drawing.Size(78, 48);
            this.btnDsp10000.TabIndex = 17;
            this.btnDsp10000.Text = "1/10000\u3000\u3000\u3000\u3000\u3000表示";
            this.ttpMain.SetToolTip(this.btnDsp10000, "表示画面縮尺を1/10000に変更します");
            this.btnDsp10000.UseVisualStyleBackColor = false;
            this.btnDsp10000.Click += new System.EventHandler(this.btnMainOprationHandler);
            // 
            // btnDsp25000
            // 
            this.btnDsp25000.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnDsp25000.BackColor = System.Drawing.SystemColors.Control;
            this.btnDsp25000.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnDsp25000.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnDsp25000.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDsp25000.Location = new System.Drawing.Point(678, 51);
            this.btnDsp25000.Name = "btnDsp25000";
            this.btnDsp25000.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnDsp25000.Size = new System.Drawing.Size(78, 48);
            this.btnDsp25000.TabIndex = 18;
            this.btnDsp25000.Text = "1/25000\u3000\u3000\u3000\u3000\u3000表示";
            this.ttpMain.SetToolTip(this.btnDsp25000, "表示画面縮尺を1/25000に変更します");
            this.btnDsp25000.UseVisualStyleBackColor = false;
            this.btnDsp25000.Click += new System.EventHandler(this.btnMainOprationHandler);
            // 
            // btnDsp50000
            // 
            this.btnDsp50000.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnDsp50000.BackColor = System.Drawing.SystemColors.Control;
            this.btnDsp50000.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnDsp50000.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnDsp50000.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDsp50000.Location = new System.Drawing.Point(756, 51);
            this.btnDsp50000.Name = "btnDsp50000";
            this.btnDsp50000.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnDsp50000.Size = new System.Drawing.Size(78, 48);
            this.btnDsp50000.TabIndex = 19;
            this.btnDsp50000.Text = "1/50000\u3000\u3000\u3000\u3000\u3000表示";
            this.ttpMain.SetToolTip(this.btnDsp50000, "表示画面縮尺を1/50000に変更します");
            this.btnDsp50000.UseVisualStyleBackColor = false;
            this.btnDsp50000.Click += new System.EventHandler(this.btnMainOprationHandler);
            // 
            // btnSetEnv
            // 
            this.btnSetEnv.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnSetEnv.BackColor = System.Drawing.SystemColors.Control;
            this.btnSetEnv.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnSetEnv.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSetEnv.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSetEnv.Image = ((System.Drawing.Image)(resources.GetObject("btnSetEnv.Image")));
            this.btnSetEnv.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnSetEnv.Location = new System.Drawing.Point(834, 2);
            this.btnSetEnv.Name = "btnSetEnv";
            this.btnSetEnv.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnSetEnv.Size = new System.Drawing.Size(80, 48);
            this.btnSetEnv.TabIndex = 9;
            this.btnSetEnv.Text = "環境設定";
            this.btnSetEnv.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ttpMain.SetToolTip(this.btnSetEnv, "環境設定を行います。");
            this.btnSetEnv.UseVisualStyleBackColor = false;
            this.btnSetEnv.Click += new System.EventHandler(this.btnMainOprationHandler);
            // 
            // btnSelNendo
            // 
            this.btnSelNendo.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnSelNendo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnSelNendo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSelNendo.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSelNendo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSelNendo.Location = new System.Drawing.Point(0, 0);
            this.btnSelNendo.Name = "btnSelNendo";
            this.btnSelNendo.Size = new System.Drawing.Size(199, 39);
            this.btnSelNendo.TabIndex = 21;
            this.btnSelNendo.Text = "データ基準日確認";
            this.ttpMain.SetToolTip(this.btnSelNendo, "データ基準日確認画面を表示します");
            this.btnSelNendo.Click += new System.EventHandler(this.btnSelNendo_Click);
            // 
            // lblScale
            // 
            this.lblScale.BackColor = System.Drawing.SystemColors.Control;
            this.lblScale.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblScale.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblScale.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblScale.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblScale.Location = new System.Drawing.Point(3, 728);
            this.lblScale.Name = "lblScale";
            this.lblScale.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblScale.Size = new System.Drawing.Size(54, 27);
            this.lblScale.TabIndex = 55;
            this.lblScale.Text = "縮尺";
            this.lblScale.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlCmdBox
            // 
            this.pnlCmdBox.BackColor = System.Drawing.SystemColors.Control;
            this.pnlCmdBox.Controls.Add(this.chkSouzoku);
            this.pnlCmdBox.Controls.Add(this.chkRuiji);
            this.pnlCmdBox.Controls.Add(this.chkChika);
            this.pnlCmdBox.Controls.Add(this.chkTakuti);
            this.pnlCmdBox.Controls.Add(this.chkRosen);
            this.pnlCmdBox.Controls.Add(this.btnSelNendo);
            this.pnlCmdBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.pnlCmdBox.ForeColor = System.Drawing.SystemColors.Control;
            this.pnlCmdBox.Location = new System.Drawing.Point(2, 100);
            this.pnlCmdBox.Name = "pnlCmdBox";
            this.pnlCmdBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.pnlCmdBox.Size = new System.Drawing.Size(200, 236);
            this.pnlCmdBox.TabIndex = 45;
            // 
            // dtpMsg
            // 
            this.dtpMsg.Location = new System.Drawing.Point(176, 336);
            this.dtpMsg.Name = "dtpMsg";
            this.dtpMsg.Size = new System.Drawing.Size(71, 19);
            this.dtpMsg.TabIndex = 77;
            this.dtpMsg.Value = new System.DateTime(2004, 2, 7, 0, 0, 0, 0);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.btnPrint);
            this.pnlMain.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.pnlMain.Location = new System.Drawing.Point(2, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(780, 102);
            this.pnlMain.TabIndex = 81;
            // 
            // cboZoom
            // 
            this.cboZoom.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cboZoom.Location = new System.Drawing.Point(60, 728);
            this.cboZoom.Name = "cboZoom";
            this.cboZoom.Size = new System.Drawing.Size(140, 27);
            this.cboZoom.TabIndex = 85;
            this.cboZoom.Text = "25";
            this.cboZoom.SelectedIndexChanged += new System.EventHandler(this.cboZoom_SelectedIndexChanged);
            this.cboZoom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboZoom_KeyDown);
            // 
            // dispSampleViewMain1
            // 
            this.dispSampleViewMain1.Location = new System.Drawing.Point(4, 336);
            this.dispSampleViewMain1.Name = "dispSampleViewMain1";
            this.dispSampleViewMain1.Size = new System.Drawing.Size(192, 384);
            this.dispSampleViewMain1.TabIndex = 86;
            // 
            // MapCtrl1
            // 
            this.MapCtrl1.AmMeshes = null;
            this.MapCtrl1.AreaSearchBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MapCtrl1.AreaSearchBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.SOLID;
            this.MapCtrl1.AreaSearchBorderWidth = ((short)(1));
            this.MapCtrl1.AreaSearchFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.MapCtrl1.AreaSearchFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.GRAY;
            this.MapCtrl1.AutoScrollMap = false;
            this.MapCtrl1.AutoScrollRange = 40;
            this.MapCtrl1.BackColor = System.Drawing.Color.White;
            this.MapCtrl1.bScroll = false;
            this.MapCtrl1.CalcBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MapCtrl1.CalcBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.SOLID;
            this.MapCtrl1.CalcBorderWidth = ((short)(1));
            this.MapCtrl1.CalcFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.MapCtrl1.CalcFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.GRAY;
            this.MapCtrl1.CalcMode = ActiveMap.Map.MapObject.CalcModeEnum.BUTTON;
            this.MapCtrl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.MapCtrl1.DefaultMapClientID = -1;
            this.MapCtrl1.DragMove = ActiveMap.Map.MapObject.DragMoveMode.NONE;
            this.MapCtrl1.DragMoveButton = System.Windows.Forms.MouseButtons.Left;
            this.MapCtrl1.DrawCircMode = ActiveMap.Map.MapObject.DrawCircModeEnum.NORMAL;
            this.MapCtrl1.FillItemFolder = false;
            this.MapCtrl1.FillItemFolderName = null;
            this.MapCtrl1.FillItemInfo = true;
            this.MapCtrl1.Kind = ActiveMap.Map.MapObject.MapKindMode.BITMAP;
            this.MapCtrl1.Location = new System.Drawing.Point(344, 176);
            this.MapCtrl1.MapAngle = 0F;
            this.MapCtrl1.MapScale = 636;
            this.MapCtrl1.MapThroughMode = false;
            this.MapCtrl1.MousePointer = null;
            this.MapCtrl1.MoveDrawFilter = null;
            this.MapCtrl1.MultiDisplayMode = false;
            this.MapCtrl1.Name = "MapCtrl1";
            this.MapCtrl1.NoScrollRange = 50;
            this.MapCtrl1.NotEditUlayer = false;
            this.MapCtrl1.NotInvalidate = false;
            this.MapCtrl1.PrintFrameBorderColor = System.Drawing.Color.Black;
            this.MapCtrl1.PrintFrameBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.SOLID;
            this.MapCtrl1.PrintFrameBorderWidth = ((short)(1));
            this.MapCtrl1.PrintSearchArea = false;
            this.MapCtrl1.Scroll360 = false;
            this.MapCtrl1.ScrollRate = 0.5F;
            this.MapCtrl1.SelectItem = null;
            this.MapCtrl1.ShowScrollBarMap = true;
            this.MapCtrl1.Size = new System.Drawing.Size(232, 224);
            this.MapCtrl1.SizePrintDisplay = false;
            this.MapCtrl1.SmoothScroll = true;
            this.MapCtrl1.StrokeFontFileName = null;
            this.MapCtrl1.TabIndex = 91;
            this.MapCtrl1.TemplateID = ((short)(-1));
            this.MapCtrl1.ToULayDatabase = true;
            this.MapCtrl1.ToULayFile = false;
            this.MapCtrl1.UAddSelectMode = true;
            this.MapCtrl1.UArrowSize = ((short)(0));
            this.MapCtrl1.UArrowTypeE = ActiveMap.Map.MapObject.ArrowTypeEnum.NOARROW;
            this.MapCtrl1.UArrowTypeS = ActiveMap.Map.MapObject.ArrowTypeEnum.NOARROW;
            this.MapCtrl1.UAValue = ((short)(100));
            this.MapCtrl1.UBmpFileName = "";
            this.MapCtrl1.UBmpTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MapCtrl1.UBmpTransparentFlg = false;
            this.MapCtrl1.UBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MapCtrl1.UBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.SOLID;
            this.MapCtrl1.UBorderWidth = ((short)(1));
            this.MapCtrl1.UCircLen = 50;
            this.MapCtrl1.UCircLenMax = 0;
            this.MapCtrl1.UDragMoveItemMode = false;
            this.MapCtrl1.UDrawOrder = null;
            this.MapCtrl1.UEditSearchMode = false;
            this.MapCtrl1.UEditSelectMode = ActiveMap.Map.MapObject.ULayerEditSelectMode.ANYONE;
            this.MapCtrl1.UFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MapCtrl1.UFillOrigin = true;
            this.MapCtrl1.UFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.GRAY;
            this.MapCtrl1.UFlag = 0;
            this.MapCtrl1.UFontBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.MapCtrl1.UFontBold = false;
            this.MapCtrl1.UFontForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MapCtrl1.UFontItalic = false;
            this.MapCtrl1.UFontName = "ＭＳ ゴシック";
            this.MapCtrl1.UFontSize = ((short)(12));
            this.MapCtrl1.UFontStrikethru = false;
            this.MapCtrl1.UFontUnderline = false;
            this.MapCtrl1.UGroupEditMode = ActiveMap.Map.MapObject.GroupEditMode.ANYONE;
            this.MapCtrl1.UGroupSelectMode = false;
            this.MapCtrl1.ULimitText = ((short)(50));
            this.MapCtrl1.UName = null;
            this.MapCtrl1.UOrientation = ((short)(0));
            this.MapCtrl1.UPlotSize = ((short)(10));
            this.MapCtrl1.USelectMovePointMode = true;
            this.MapCtrl1.USelectSearchMode = true;
            this.MapCtrl1.UserOperationMode = null;
            this.MapCtrl1.USymbolNo = ((short)(1));
            this.MapCtrl1.USymbolSize = ((short)(40));
            this.MapCtrl1.UToolTipMode = ActiveMap.Map.MapObject.UToolTipModeEnum.NONE;
            this.MapCtrl1.ZoomMode = ActiveMap.Map.MapObject.ZoomMode.ZOOMMODE_RATE;
            this.MapCtrl1.ZoomSize = 500D;
            this.MapCtrl1.ZoomSizeUnit = ((short)(50));
            // 
            // tbcDaysCaption
            // 
            this.tbcDaysCaption.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tbcDaysCaption.Controls.Add(this.tbpKotei);
            this.tbcDaysCaption.Controls.Add(this.tbpHjn);
            this.tbcDaysCaption.Controls.Add(this.tbpSzk);
            this.tbcDaysCaption.Controls.Add(this.tbpTik);
            this.tbcDaysCaption.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.tbcDaysCaption.ItemSize = new System.Drawing.Size(42, 15);
            this.tbcDaysCaption.Location = new System.Drawing.Point(1041, 1);
            this.tbcDaysCaption.Name = "tbcDaysCaption";
            this.tbcDaysCaption.SelectedIndex = 0;
            this.tbcDaysCaption.Size = new System.Drawing.Size(244, 98);
            this.tbcDaysCaption.TabIndex = 88;
            // 
            // tbpKotei
            // 
            this.tbpKotei.Controls.Add(this.txtKotei);
            this.tbpKotei.Location = new System.Drawing.Point(4, 19);
            this.tbpKotei.Name = "tbpKotei";
            this.tbpKotei.Size = new System.Drawing.Size(236, 75);
            this.tbpKotei.TabIndex = 0;
            this.tbpKotei.Text = "路線価";
            // 
            // txtKotei
            // 
            this.txtKotei.BackColor = System.Drawing.SystemColors.Window;
            this.txtKotei.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtKotei.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtKotei.Location = new System.Drawing.Point(0, 0);
            this.txtKotei.Multiline = true;
            this.txtKotei.Name = "txtKotei";
            this.txtKotei.ReadOnly = true;
            this.txtKotei.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtKotei.Size = new System.Drawing.Size(236, 75);
            this.txtKotei.TabIndex = 0;
            // 
            // tbpHjn
            // 
            this.tbpHjn.Controls.Add(this.txtHjn);
            this.tbpHjn.Location = new System.Drawing.Point(4, 19);
            this.tbpHjn.Name = "tbpHjn";
            this.tbpHjn.Size = new System.Drawing.Size(236, 75);
            this.tbpHjn.TabIndex = 1;
            this.tbpHjn.Text = "標準宅地";
            // 
            // txtHjn
            // 
            this.txtHjn.BackColor = System.Drawing.SystemColors.Window;
            this.txtHjn.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtHjn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtHjn.Location = new System.Drawing.Point(0, 0);
            this.txtHjn.Multiline = true;
            this.txtHjn.Name = "txtHjn";
            this.txtHjn.ReadOnly = true;
            this.txtHjn.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtHjn.Size = new System.Drawing.Size(236, 75);
            this.txtHjn.TabIndex = 1;
            // 
            // tbpSzk
            // 
            this.tbpSzk.AllowDrop = true;
            this.tbpSzk.Controls.Add(this.txtSzk);
            this.tbpSzk.Location = new System.Drawing.Point(4, 19);
            this.tbpSzk.Name = "tbpSzk";
            this.tbpSzk.Size = new System.Drawing.Size(236, 75);
            this.tbpSzk.TabIndex = 2;
            this.tbpSzk.Text = "相続";
            // 
            // txtSzk
            // 
            this.txtSzk.BackColor = System.Drawing.SystemColors.Window;
            this.txtSzk.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSzk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSzk.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtSzk.Location = new System.Drawing.Point(0, 0);
            this.txtSzk.MaxLength = 99999;
            this.txtSzk.Multiline = true;
            this.txtSzk.Name = "txtSzk";
            this.txtSzk.ReadOnly = true;
            this.txtSzk.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtSzk.Size = new System.Drawing.Size(236, 75);
            this.txtSzk.TabIndex = 90;
            this.txtSzk.Text = "(注) \r\n1 ．相続税路線価等は国税庁発表の路\r\n　　線価図を電子データ化したものです。\r\n\r\n2 ．全国一律の背景地図を使用している\r\n　　為、国税庁が発表した相続税路線価\r\n　　図とは一部異なる個所があります。\r\n\r\n3 ．詳細については所轄の税務署へお問\r\n　　い合わせ下さい。";
            // 
            // tbpTik
            // 
            this.tbpTik.Controls.Add(this.txtTik);
            this.tbpTik.Location = new System.Drawing.Point(4, 19);
            this.tbpTik.Name = "tbpTik";
            this.tbpTik.Size = new System.Drawing.Size(236, 75);
            this.tbpTik.TabIndex = 3;
            this.tbpTik.Text = "地価";
            // 
            // txtTik
            // 
            this.txtTik.BackColor = System.Drawing.SystemColors.Window;
            this.txtTik.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtTik.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtTik.Location = new System.Drawing.Point(0, 0);
            this.txtTik.Multiline = true;
            this.txtTik.Name = "txtTik";
            this.txtTik.ReadOnly = true;
            this.txtTik.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtTik.Size = new System.Drawing.Size(236, 75);
            this.txtTik.TabIndex = 60;
            // 
            // txtSozokCaption
            // 
            this.txtSozokCaption.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.txtSozokCaption.BackColor = System.Drawing.SystemColors.Control;
            this.txtSozokCaption.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSozokCaption.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtSozokCaption.Location = new System.Drawing.Point(963, 344);
            this.txtSozokCaption.Multiline = true;
            this.txtSozokCaption.Name = "txtSozokCaption";
            this.txtSozokCaption.Size = new System.Drawing.Size(250, 96);
            this.txtSozokCaption.TabIndex = 89;
            this.txtSozokCaption.Text = "(注) 1．相続税路線価等は国税庁発表の路線       \r\n\u3000\u3000\u3000\u3000\u3000価図を電子データ化したものです。    \r\n\u3000\u3000\u30002．全国一律の背景地図を使用している       \r\n\u3000\u3000\u3000\u3000\u3000為、国税庁が発表した相続税路線価      \r\n\u3000\u3000\u3000\u3000\u3000 図とは一部異なる個所があります。     \r\n\u3000\u3000\u30003．詳細については所轄の税務署へお問       \r\n\u3000\u3000\u3000\u3000\u3000い合わせ下さい。";
            this.txtSozokCaption.Visible = false;
            // 
            // txtDummy
            // 
            this.txtDummy.Location = new System.Drawing.Point(272, 416);
            this.txtDummy.Name = "txtDummy";
            this.txtDummy.Size = new System.Drawing.Size(100, 19);
            this.txtDummy.TabIndex = 90;
            this.txtDummy.Visible = false;
            // 
            // frmViewMain
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.ClientSize = new System.Drawing.Size(1290, 976);
            this.Controls.Add(this.btnSetEnv);
            this.Controls.Add(this.txtDummy);
            this.Controls.Add(this.MapCtrl1);
            this.Controls.Add(this.txtMsgArea);
            this.Controls.Add(this.txtAzaName);
            this.Controls.Add(this.txtSozokCaption);
            this.Controls.Add(this.dtpMsg);
            this.Controls.Add(this.dispSampleViewMain1);
            this.Controls.Add(this.cboZoom);
            this.Controls.Add(this.btnQuit);
            this.Controls.Add(this.btnDsp500);
            this.Controls.Add(this.btnDsp2500);
            this.Controls.Add(this.btnDsp10000);
            this.Controls.Add(this.btnDsp25000);
            this.Controls.Add(this.btnDsp50000);
            this.Controls.Add(this.btnManual);
            this.Controls.Add(this.btnBai);
            this.Controls.Add(this.chkJiten);
            this.Controls.Add(this.btnDsp1000);
            this.Controls.Add(this.btnSrcMap);
            this.Controls.Add(this.btnSrcObj);
            this.Controls.Add(this.btnSrcAdr);
            this.Controls.Add(this.btnUndo);
            this.Controls.Add(this.btnFirst);
            this.Controls.Add(this.btnCenter);
            this.Controls.Add(this.btnAreazmIn);
            this.Controls.Add(this.btnZmout);
            this.Controls.Add(this.btnZmin);
            this.Controls.Add(this.lblScale);
            this.Controls.Add(this.pnlCmdBox);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.tbcDaysCaption);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(8, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmViewMain";
            this.Text = "路線価等情報公開システム";
            this.Load += new System.EventHandler(this.frmViewMain_Load);
            this.SizeChanged += new System.EventHandler(this.frmViewMain_MaximumSizeChanged);
            this.VisibleChanged += new System.EventHandler(this.frmViewMain_VisibleChanged);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmViewMain_Closing);
            this.Resize += new System.EventHandler(this.frmViewMain_Resize);
            this.pnlCmdBox.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.tbcDaysCaption.ResumeLayout(false);
            this.tbpKotei.ResumeLayout(false);
            this.tbpKotei.PerformLayout();
            this.tbpHjn.ResumeLayout(false);
            this.tbpHjn.PerformLayout();
            this.tbpSzk.ResumeLayout(false);
            this.tbpSzk.PerformLayout();
            this.tbpTik.ResumeLayout(false);
            this.tbpTik.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion




        /// <summary>
        /// 
        /// </summary>
        public CRsnCommon RsnCommon
        {
            get { return m_RsnCommon; }
        }

        public CEditFigure EditFigure
        {
            get { return m_EditFigure; }
        }

        public frmTop TopForm
        {
            get { return m_TopForm; }
            set { m_TopForm = value; }
        }

        public frmSelect SelectForm
        {
            get { return m_SelectForm; }
            set { m_SelectForm = value; }
        }

        /// <summary>
        /// Gives other forms the hidden txtDummy textbox as the main text control.
        /// </summary>
        public System.Windows.Forms.Control MainTextCntl
        {
            get { return txtDummy; }
        }

        public string ViewCityName
        {
            get
            {
                // An IndexOutOfRangeException from ViewCity is reported and turned into a null
                // result.
                try {
                    return m_ViewCity.CityName;
                }
                catch (System.IndexOutOfRangeException ex) {
                    CRsnCommon.ShowErrMessage(ex);
                    return null;
                }
            }
            set
            {
                try {
                    // "詳細地図なし" is a sentinel. It turns HasMap off and keeps the previous city
                    // name, so SetAzaName then shows the sentinel text in the name box.
                    if (value == "詳細地図なし") { 
                        m_ViewCity.HasMap = false;
                    } else {
                        m_ViewCity.CityName = value;
                        // IsFirstCity is set to false here, while EditCityName and EditCityCode
                        // set it to true.
                        m_ViewCity.IsFirstCity = false;
                    }
                    // Besides the name box, this refreshes the four tab summaries from the
                    // database of ViewCityCode.
                    SetAzaName();
                }
                catch (System.IndexOutOfRangeException ex) {
                    CRsnCommon.ShowErrMessage(ex);
                }
            }
        }

        public string ViewCityCode
        {
            get
            {
                return m_ViewCity.CityCode;
            }
            set
            {
                // A new code triggers a re-read of the tab summaries. An empty code only shows the
                // no-map text and opens no database.
                m_ViewCity.CityCode = value;
                m_ViewCity.IsFirstCity = false;
                SetAzaName();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string CityName
        {
            set
            {
                // Unlike ViewCityName and EditCityName, this setter changes only the stored name;
                // IsFirstCity and the displayed texts stay as they are.
                m_ViewCity.CityName = value;
            }
            get
            {
                return m_ViewCity.CityName;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string EditCityName
        {
            set
            {
                m_ViewCity.CityName = value;
                // Marks the city as the edit city; the getter below reads FirstCityName, not
                // CityName.
                m_ViewCity.IsFirstCity = true;
                SetAzaName();
            }
            get
            {
                return m_ViewCity.FirstCityName;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string EditCityCode
        {
            set
            {
                m_ViewCity.CityCode = value;
                m_ViewCity.IsFirstCity = true;
                // BackForm_Load sets this as a five-digit string after settings are accepted,
                // which refreshes the tabs for the edit city.
                SetAzaName();
            }
        }

        /// <summary>
        /// 高さ評価プロパティ
        /// </summary>
        public string HyokaInfo
        {
            get
            {
                return m_HyokaInfo;
            }
            set
            {
                // SetAzaName and SetAzaNameNew reset the backing field to an empty string each
                // time they run.
                m_HyokaInfo = value;
            }
        }

        public bool HasMap
        {
            get
            {
                return m_ViewCity.HasMap;
            }
            set 
            {
                // Changing HasMap re-runs SetAzaName, so the name box switches between the city
                // name and the no-map text.
                m_ViewCity.HasMap = value;
                SetAzaName();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void frmViewMain_Load(object sender, System.EventArgs e)
        {
            // In this form the tab strip takes the place of the caption textbox.
            txtSozokCaption.Visible = false;
            tbcDaysCaption.Visible = true;
            WindowState = FormWindowState.Maximized;
            
            // The wait cursor covers the database and map setup below and is reset after the
            // attribute rewrite.
            Cursor = Cursors.WaitCursor;
            // Mouse-scroll mode 1 is the same mode that MapCtrl1_Zoom and MapCtrl1_MouseDown
            // restore after a rectangle zoom.
            CRsnCommon.ChangeMouseScroollMode(1);
            m_RsnCommon.VersionUp_RsnK_AttMdb();
            m_RsnCommon.WriteMapView0052DataDay(m_RsnCommon.EditCityCode);
            // Puts the data group name into the caption and into the static
            // CRsnCommon.DataGroupName.
            DispTitleGroupName();

            // Symbol zoom is turned off for layers 15 and 17 and for the edit city's Kouji layer.
            // chk_CheckedChanged and btnSelNendo_Click turn it off again when those layers are
            // redisplayed.
            MapCtrl1.SetULayerSymbolZoom(15, false);
            MapCtrl1.SetULayerSymbolZoom(17, false);

            int iLayerNo = m_RsnCommon.GetLayerNo(DataKind.Kouji, m_RsnCommon.EditCityCode);
            MapCtrl1.SetULayerSymbolZoom(iLayerNo, false);

            // Environment flags are read from storage first, and then every bDispOther flag is
            // forced true. As long as they stay true, the other-city branch of DrawObject hides
            // nothing. btnSetEnv forces them back to true after the settings screen.
            m_RsnCommon.EnvInfo.ReadEnvironment();
            m_RsnCommon.EnvInfo.bDispOtherBai = true;
            m_RsnCommon.EnvInfo.bDispOtherHjn= true;
            m_RsnCommon.EnvInfo.bDispOtherKobetu= true;
            m_RsnCommon.EnvInfo.bDispOtherRij= true;
            m_RsnCommon.EnvInfo.bDispOtherRsn = true;
            m_RsnCommon.EnvInfo.bDispOtherSzk= true;
            m_RsnCommon.EnvInfo.bDispOtherTika= true;

            // SetEnvInfoState(true) copies the flags into the checkboxes. m_RsnCommon exists now,
            // so every box that changes runs chk_CheckedChanged, which sets layer visibility and
            // adds or removes its tab page.
            this.m_EditFigure.SetULayerDraw();
            SetEnvInfoState(true);
            // Selects the first tab and clears any text selection in its textbox, so the summary
            // does not open highlighted.
            this.tbcDaysCaption.SelectedIndex = 0;
            foreach (Control ctl in this.tbcDaysCaption.SelectedTab.Controls) {
                if (ctl is TextBox) {
                    TextBox txt = ctl as TextBox;
                    txt.SelectionLength = 0;
                }
            }

            // User layer 10 is turned on here, and again in frmViewMain_VisibleChanged and
            // BackForm_Load.
            MapCtrl1.SetDrawULayer(10, true);
            m_RsnCommon.SetDispOptArea(true);
            // Layers 82 and 83 and the default map get a minimum zoom size equal to scale 1/5000.
            // The default map's maximum is 2000, the same cap btnZmin puts on ZoomSize.
            MapCtrl1.SetDrawMapLayerMin(MapNoMode.NONE, 82, MapCtrl1.MapScaleToZoomSize(5000));
            MapCtrl1.SetDrawMapLayerMin(MapNoMode.NONE, 83, MapCtrl1.MapScaleToZoomSize(5000));
            MapCtrl1.SetDrawMapMin(MapNoMode.NONE, MapCtrl1.MapScaleToZoomSize(5000));
            MapCtrl1.SetDrawMapMax(MapNoMode.NONE, 2000);

            {//図形属性の書き換え
                // Every line, polygon, text and symbol attribute with VisibleMax of 10 or more is
                // capped at 20, so 50 becomes 20 while 8 is left as is. The edited set is written
                // back to the template. A null attribute set skips the rewrite entirely.
                CMapAttrInfo cMapAttrInfo = MapCtrl1.GetMapAttrInfo(MapCtrl1.TemplateID, MapNoMode.NONE);
                if( cMapAttrInfo != null )
                {
                    foreach (CLineAttrInfo lineAttrInfo in cMapAttrInfo.LineAttrInfos.Values) {
                        if (lineAttrInfo.VisibleMax >= 10)
                        {
                            lineAttrInfo.VisibleMax = 20;
                        }
                    }
                    foreach (CPolyAttrInfo polyAttrInfo in cMapAttrInfo.PolyAttrInfos.Values) {
                        if (polyAttrInfo.VisibleMax >= 10)
                        {
                            polyAttrInfo.VisibleMax = 20;
                        }
                    }
                    foreach (CTextAttrInfo txtAttrInfo in cMapAttrInfo.TextAttrInfos.Values) {
                        if (txtAttrInfo.VisibleMax >= 10) {
                            txtAttrInfo.VisibleMax = 20;
                        }
                    }
                    foreach (CSymbAttrInfo symbAttrInfo in cMapAttrInfo.SymbAttrInfos.Values) {
                        if (symbAttrInfo.VisibleMax >= 10) {
                            symbAttrInfo.VisibleMax = 20;
                        }
                    }
                    MapCtrl1.SetMapAttrInfo(MapCtrl1.TemplateID, cMapAttrInfo);


                }
                // All map layers then draw from zoom size 0.002 up to the zoom size for scale
                // 5000.
                MapCtrl1.SetDrawMapMin(MapNoMode.ALL, 0.002);
                MapCtrl1.SetDrawMapMax(MapNoMode.ALL, MapCtrl1.MapScaleToZoomSize(5000));
  
                // InitAza only repaints the map control, so calling it twice costs two repaints
                // and nothing else.
                InitAza();

                Cursor = Cursors.Default;

                InitAza();
                // The combo text and the map both start at scale 3000. ClearMapState followed by
                // SaveMapState discards any states saved during setup and makes this starting view
                // the first undo entry.
                cboZoom.SelectedText = "3000";
                MapCtrl1.MapScale = 3000;
                m_RsnCommon.bMapSteteUndo = false;
                m_RsnCommon.ClearMapState();
                m_RsnCommon.SaveMapState();

                m_RsnCommon.SetArea2Zoom();

                // The legend symbols are built from the settings now in effect; btnSetEnv rebuilds
                // them after the settings screen.
                dispSampleViewMain1.InitSymbol(m_RsnCommon);
                // Runs the layout once, now that every control exists and the window has been
                // maximized.
                frmViewMain_Resize(this,null);
            }
        }

        /// <summary>
        /// Only invalidates the map control so that it redraws.
        /// </summary>
        private void InitAza()
        {
            MapCtrl1.InvalidateCtrl();
        }

        /// <summary>
        /// Runs on both hide and show. It reapplies layer visibility from the checkboxes to every
        /// map client except key 1, turns layer 10 on, and restores the original map colours, so
        /// highlights left from a figure pick do not survive a visit to another screen.
        /// SetArea2Zoom runs only when the form becomes visible.
        /// </summary>
        private void frmViewMain_VisibleChanged( object sender, System.EventArgs e )
        {
            bool bSozoku = this.chkSouzoku.Checked;

            SetRsnDisp();
            SetHjnDisp();
            SetRijDisp();
            SetTikDisp();
            SetSzkDisp();
            MapCtrl1.SetDrawULayer( 10, true );
            m_RsnCommon.SetMapColorOriginal();

            if (this.Visible)
            {
                m_RsnCommon.SetArea2Zoom();
            }
        }

        /// <summary>
        /// Hides the main controls while they are moved, so they are not painted at intermediate
        /// positions, and shows them again at the end.
        /// </summary>
        private void frmViewMain_Resize( object sender, System.EventArgs e )
        {
            pnlMain.Hide();
            pnlCmdBox.Hide();
            dispSampleViewMain1.Hide();
            MapCtrl1.Hide();
            cboZoom.Hide();
            txtAzaName.Hide();
            txtMsgArea.Hide();


            this.SuspendLayout();

            int iButtonPos1, iButtonPos2;

            iButtonPos1 = iButtonPos2 = pnlMain.Left;

            // The left-hand panels stay 182 pixels wide whatever the form size.
            int iPanelWidth = 182;

            pnlCmdBox.Width = iPanelWidth;
            dispSampleViewMain1.Width = iPanelWidth;
            tbcDaysCaption.Size = new Size(230, tbcDaysCaption.Height);
            // pnlMain takes the form width minus 239, which leaves room at the right for the
            // 230-wide tab strip placed at pnlMain.Right. A 1290-wide form gives a 1051-wide
            // panel.
            pnlMain.Size = new Size(this.Width - 239, pnlMain.Height);
            tbcDaysCaption.Location = new Point(pnlMain.Right, tbcDaysCaption.Top);

			// 地図部の表示
			MapCtrl1.Location = new System.Drawing.Point( dispSampleViewMain1.Left + iPanelWidth + 3,
				this.ClientRectangle.Top + pnlMain.Bottom);
			// The map fills the client area to the right of the side panels and below pnlMain,
			// minus the heights of the scale combo and the name box, plus 25 pixels.
			MapCtrl1.Size = new System.Drawing.Size(this.ClientRectangle.Width - pnlCmdBox.Width - 10,
				this.ClientRectangle.Height - pnlMain.Height - cboZoom.Height - txtAzaName.Height + 25);
            // The scale label and combo sit on the bottom edge of the map area in the left column,
            // and the name box goes just below the map.
            lblScale.Top = MapCtrl1.Bottom - lblScale.Height;
            lblScale.Left = pnlCmdBox.Left;

            cboZoom.Top = lblScale.Top;
            cboZoom.Width = pnlCmdBox.Width - lblScale.Width;
            cboZoom.Location = new Point(pnlCmdBox.Left + lblScale.Width, cboZoom.Top);
 
            lblScale.BringToFront();
            cboZoom.BringToFront();

            txtAzaName.Top = MapCtrl1.Bottom + 1;
            txtAzaName.Left = pnlCmdBox.Left;
            txtAzaName.Width = pnlCmdBox.Width;

            txtMsgArea.Top = txtAzaName.Top;
            txtMsgArea.Width = MapCtrl1.Width;
            txtMsgArea.Left = MapCtrl1.Left;
            // This Location assignment overrides the Left set just above, so the message box
            // starts at the right edge of the command panel.
            txtMsgArea.Location = new Point(pnlCmdBox.Right, txtMsgArea.Top);


            // The legend stretches down to the top of the scale label.
            dispSampleViewMain1.Height = lblScale.Top - dispSampleViewMain1.Top;

            int iButtonTop, iButtonBottom;
            int iButtonWidth;

            iButtonTop = btnZmin.Top;
            iButtonBottom = btnZmin.Bottom;
            // Each row holds ten buttons of width pnlMain.Width / 10. With a 1051-pixel panel that
            // is 105, so the buttons start at x = 2, 107, 212 and so on. The first ten entries of
            // btns form the top row at btnZmin's Top and the last ten the bottom row at btnZmin's
            // Bottom, so btns must keep exactly twenty entries in this order.
            iButtonWidth = pnlMain.Width / 10;

            Control[] btns = { btnZmin, btnZmout, btnAreazmIn, btnCenter, btnFirst, btnUndo, btnBai, btnPrint, btnManual, btnSetEnv,
                               btnSrcAdr, btnSrcMap, btnSrcObj, btnDsp500, btnDsp1000, btnDsp2500, btnDsp10000, btnDsp25000, btnDsp50000, btnQuit};
            for (int i = 0; i < 10; i++) {
                btns[i].Location = new Point(iButtonPos1, iButtonTop);
                btns[i].Width = iButtonWidth;
                iButtonPos1 = btns[i].Left + iButtonWidth;

                btns[i + 10].Location = new Point(iButtonPos2, iButtonBottom);
                btns[i + 10].Width = iButtonWidth;
                iButtonPos2 = btns[i + 10].Left + iButtonWidth;
            } 

			this.ResumeLayout();

            pnlMain.Show();
            pnlCmdBox.Show();
            MapCtrl1.Show();
            cboZoom.Show();
            txtAzaName.Show();
            txtMsgArea.Show();

            dispSampleViewMain1.Show();

            // Sets the maximized state again once the layout is done.
            WindowState = FormWindowState.Maximized;
		}

        private void frmViewMain_MaximumSizeChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Errors raised by the map control are reported through the shared error dialog instead of
        /// being thrown.
        /// </summary>
        private void MapCtrl1_MapError(object sender, ActiveMap.Map.MapObject.MapErrorEventArgs e)
        {
            CRsnCommon.ShowErrMessage( e.MapException );
        }

        /// <summary>
        /// 表示縮尺コンボボックスの表示切り替えを行う
        /// </summary>
        private void MapCtrl1_Zoom(object sender, System.EventArgs e)
        {
            // Clamps the scale to 250–100000, the same range cboZoom_KeyDown accepts; zooming out
            // to 120000, for example, is reset to 100000. The handler is detached while MapScale
            // is assigned, so the assignment does not run it again.
            double MapScale = MapCtrl1.MapScale;
            if (MapScale > 100000)
            {
                MapCtrl1.Zoom -= new EventHandler(this.MapCtrl1_Zoom);
                MapCtrl1.MapScale = 100000;
                MapCtrl1.Zoom += new EventHandler(this.MapCtrl1_Zoom);
            }
            else if (MapScale < 250)
            {
                MapCtrl1.Zoom -= new EventHandler(this.MapCtrl1_Zoom);
                MapCtrl1.MapScale = 250;
                MapCtrl1.Zoom += new EventHandler(this.MapCtrl1_Zoom);
            }

            // While a mouse press is in progress, bMapSteteUndo is true and no state is saved
            // here; MapCtrl1_MouseUp saves a single state on release instead.
            if (!m_RsnCommon.bMapSteteUndo)
            {
                m_RsnCommon.SaveMapState();
            }

            // Writes the current scale into the combo text.
            m_MainCommand.SetZoomText(cboZoom, null);

            // A zoom during rectangle mode ends that mode, restores mouse-scroll mode 1 and clears
            // the prompt that btnAreazmIn showed.
            if (this.m_bZoomRect == true)
            {
                m_MainCommand.ZoomRectEnd();
                CRsnCommon.ChangeMouseScroollMode(1);
                ShowMainTxt("");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void MapCtrl1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //印刷
            if (m_RsnCommon.Mode == OpMode.Print)
            {
                // Print mode ignores map presses, so m_MouseDownPt keeps the position from the
                // earlier press.
                return;
            }

            // Recorded before the edit-mode check, so MapCtrl1_MouseUp can detect drags in every
            // mode except print.
            m_MouseDownPt = new CIVertex (e.X, e.Y);
            //編集モード
            if( m_RsnCommon.Mode == OpMode.EditFigure )
            {
                return;
            }

            // Stops the zoom and position handlers from saving until MapCtrl1_MouseUp. A pan
            // therefore yields one undo entry instead of one per intermediate position.
            m_RsnCommon.bMapSteteUndo = true;

            if( e.Button == System.Windows.Forms.MouseButtons.Left )
            {
                //ジャンプポイントモード
                if( m_RsnCommon.Mode == OpMode.JumpPoint )
                {
                    // In jump-point mode, a left click recentres the map on the clicked coordinate
                    // and leaves jump mode.
                    IVertex vtWork = MapCtrl1.GetXY();
                    MapCtrl1.JumpXY( vtWork.X, vtWork.Y );
                    m_MainCommand.JumpPointEnd();
                    ShowMainTxt("");
                }
                else if( m_RsnCommon.Mode == OpMode.None )
                {
                    if( MapCtrl1.Scroll360 == false )
                    {
                        // The pointer is cleared for the length of the press; MapCtrl1_MouseUp
                        // sets it back to Default when Scroll360 is off.
                        MapCtrl1.MousePointer = null;
                    }
                }
            }
            else if( e.Button == System.Windows.Forms.MouseButtons.Right )
            {
                // A right click cancels: it clears the prompt and leaves jump-point mode or
                // rectangle-zoom mode.
                ShowMainTxt("");
                if( m_RsnCommon.Mode == OpMode.JumpPoint )
                {
                    m_MainCommand.JumpPointEnd();
                }
                //拡大縮小してるときに右クリック
                else if( m_RsnCommon.Mode == OpMode.None && m_bZoomRect == true)
                {
                    m_MainCommand.ZoomRectEnd();
                    CRsnCommon.ChangeMouseScroollMode(1);
                }
            }
            
        }

        /// <summary>
        /// 
        /// </summary>
        private void MapCtrl1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //印刷
            if (m_RsnCommon.Mode == OpMode.Print)
            {
                return;
            }

            // Any pixel difference between press and release counts as a drag. A press at (100,50)
            // and a release at (101,50) sets m_bDrag.
            if (m_MouseDownPt != null)
            {
                if (m_MouseDownPt.X != e.X || m_MouseDownPt.Y != e.Y)
                {
                    m_bDrag = true;
                }
            }

            //編集モード
            if (m_RsnCommon.Mode == OpMode.EditFigure) {
                return;
            }
            // Saves the one undo state that MapCtrl1_MouseDown held back, and lets the zoom and
            // position handlers save again.
            if (m_RsnCommon.bMapSteteUndo) {
                m_RsnCommon.bMapSteteUndo = false;
                m_RsnCommon.SaveMapState();
            }
            //移動拡大モードのまま
            if (m_RsnCommon.Mode == OpMode.None && m_bZoomRect == false )
            {
                if (MapCtrl1.Scroll360 == false)
                {
                    MapCtrl1.MousePointer = System.Windows.Forms.Cursors.Default;
                }
            }
            //拡大縮小
            else
            {
                // After a rectangle zoom or any other mode, the release puts the form back in
                // OpMode.None and clears the rectangle flag, so range zoom covers a single drag.
                m_RsnCommon.SetMode(OpMode.None);
                m_bZoomRect = false;
            }
        }

        /// <summary>
        /// マウスの押されたところにあるULayerの折れ線を使って線路線価の選択
        /// </summary>
        private void MapCtrl1_MouseUpMap(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //印刷
            if (m_RsnCommon.Mode == OpMode.Print)
            {
                return;
            }

            // Ignored while the form is hidden, for example while a settings or search screen is
            // showing.
            if (this.Visible == false)
                return;

            // A drag has already been handled as a pan, so the flag is consumed and no search is
            // made.
            if (m_bDrag == true)
            {
                m_bDrag = false;
                return;
            }

            //時点修正中なら検索しない
            if (m_DrawJiten)
            {
                return;
            }

            try
            {
                // The search runs in two passes. The first looks only at road-price lines on layer
                // 14, when that box is checked and the scale is 5000 or finer. The second runs
                // only if the first finds nothing after filtering. It covers standard lots on
                // layer 15 (scale up to 10000), the Kouji layer plus layer 17 (up to 50000) and
                // the Bairitu layer (up to 50000). At scale 8000, for example, the first pass is
                // skipped and a click reaches standard lots and land prices.
                CMapLayerLists cMapLayerLists = new CMapLayerLists();
                CMapLayerList  cMapLayerList  = new CMapLayerList((short)-1);
                CAMObject      amFind         = null;

                // The Kouji layer number depends on the edit city, so it is looked up instead of
                // being fixed.
                int iLayerNo = m_RsnCommon.GetLayerNo(DataKind.Kouji, m_RsnCommon.EditCityCode);

                if (chkRosen.Checked == true && MapCtrl1.MapScale <= 5000 )
                {
                    cMapLayerList.LayerList.Add(14); //路線価  
                    cMapLayerLists.Add(cMapLayerList);
                }

                CAMObjects  amFinds     = new CAMObjects();
                // FindItem searches near the clicked pixel with mode 3. GetEditDispList then
                // narrows the hits to objects whose data code is one of the codes selected for
                // display.
                if (cMapLayerLists.Count != 0 && cMapLayerLists[-1].LayerList != null)
                {
                    //点以内
                     int iWithMode = 3;
                    amFinds = MapCtrl1.FindItem(cMapLayerLists, true, iWithMode, (int)e.X, (int)e.Y);
                    cMapLayerLists.Clear();
                    //編集表示リストに従って絞り込み
                    amFinds = GetEditDispList(amFinds);

                }

                if( amFinds.Count == 0 )
                {
                    // The same layer list is reused for the second pass, so it is emptied first.
                    cMapLayerList.LayerList.Clear();
                    if( chkTakuti.Checked == true && MapCtrl1.MapScale <= 10000 )
                    {
                        cMapLayerList.LayerList.Add(15);//標準宅地  
                    }

                    if( chkChika.Checked == true && MapCtrl1.MapScale <= 50000 )
                    {
                        //地価年次評価線
                        cMapLayerList.LayerList.Add(iLayerNo);
                        cMapLayerList.LayerList.Add(17);//地価公示価格
                    }

                    if( chkSouzoku.Checked == true && MapCtrl1.MapScale <= 50000 )
                    {
                        cMapLayerList.LayerList.Add(m_RsnCommon.GetLayerNo(DataKind.Bairitu, m_RsnCommon.EditCityCode));//倍率線属性
                    }

                    cMapLayerLists.Add(cMapLayerList);
                    // If no layer qualifies because every box is off or the scale is too coarse,
                    // FindItem is not called and amFinds stays empty, which ends the handler
                    // below.
                    if (cMapLayerLists[-1].LayerList.Count != 0)
                    {
                        //点以内
                        int iWithMode = 1;
                        amFinds = MapCtrl1.FindItem(cMapLayerLists, true, iWithMode, (int)e.X, (int)e.Y);
                        //編集表示リストに従って絞り込み
                        amFinds = GetEditDispList(amFinds);
                    }
                }

                if (amFinds.Count == 0)
                {
                    return;
                }

                if (amFinds.Count == 1)
                {
                    // A single hit goes straight to the attribute view for its figure type. Groups
                    // go to ShowAttri, symbols on layers 15, 17 or 18 to GetSymbolAttri, layer-14
                    // lines to GetLineAttri and layer-31 text to GetBairituAttri. Any other hit is
                    // ignored.
                    amFind = amFinds[1];

                    if (amFind.ULayerObject is CUGroup ) {
                        ShowAttri(amFind);
                    } else if (amFind.ULayerObject is CUSymb) {
                        if (amFind.ULayerObject.LayerNo == 15 || amFind.ULayerObject.LayerNo == 17 || amFind.ULayerObject.LayerNo == 18)//標準宅地・地価公示
                        {
                            GetSymbolAttri(amFind);
                        }
                    }
                    else if (amFind.ULayerObject.LayerNo == 14 && amFind.ULayerObject is CULine )//路線価属性線選択
                    {

                        GetLineAttri(amFind);
                    }
                    else if (amFind.ULayerObject.LayerNo == 31 && amFind.ULayerObject is CUText ) //倍率属性選択
                    {
                        GetBairituAttri(amFind);
                    }



                }
                else
                {
                    // Several hits are split by figure type, and one kind is handled in priority
                    // order: symbols first, then lines, then groups. A hit of none of these three
                    // types is dropped.
                    CAMObjects amsGr = new CAMObjects();
                    CAMObjects amsSym = new CAMObjects();
                    CAMObjects amsLine = new CAMObjects();
                    CCommonData EditData = null;

                    foreach (CAMObject am in amFinds)
                    {
                        if (am.ULayerObject is CUGroup) { amsGr.Add(am); }
                        if (am.ULayerObject is CUSymb) { amsSym.Add(am); }
                        if (am.ULayerObject is CULine) { amsLine.Add(am); }
                    }


                    // A lone symbol wins even when lines or groups were also hit.
                    if (amsSym.Count == 1)
                    {
                        GetSymbolAttri(amsSym[1]);
                        return;
                    }
                    else if (amsSym.Count > 1)
                    {
                        // Each candidate is highlighted in turn, and the user is asked whether it
                        // is the intended one. Yes shows its attributes and stops the loop; any
                        // other answer moves to the next candidate. After the loop, whatever the
                        // answers, the colours and layer display are restored and the prompt is
                        // cleared.
                        foreach (CAMObject am in amsSym)
                        {
                            // EditData sets the highlight style in SetFillItem: layer-15 symbols
                            // use the standard-lot style and every other symbol the land-price
                            // style.
                            EditData = new CChikaData(m_EditFigure);
                            if (am.ULayerObject.LayerNo == 15)
                            {
                                EditData = new CHjnData(m_EditFigure);
                            }

                            // Clearing the previous candidate's fill keeps a single figure
                            // highlighted at a time.
                            if (m_amOld != null)
                            {
                                this.MapCtrl1.ClearFillItem(m_amOld);
                            }

                            this.MapCtrl1.ClearFillItem(am);
                            m_EditFigure.SetFillItem(am, EditData);
                            this.MapCtrl1.FillItem(am);

                            // The user layers and the base map are dimmed so the filled candidate
                            // stands out.
                            m_EditFigure.SetULayerColorLight();
                            MapCtrl1.InvalidateCtrl();
                            m_RsnCommon.SetMapColorLight();

                            m_amOld = am;

                            ShowMainTxt("図形を選択して下さい。");
                            frmAskWhich frm = new frmAskWhich(this);

                            DialogResult Dr = frm.ShowDialog();


                            if (Dr == DialogResult.Yes)
                            {
                                GetSymbolAttri(am);
                                DrawOriginal();
                                SetRijDisp();
                                break;

                            }
                        }

                        DrawOriginal();
                        SetRijDisp();

                        ShowMainTxt("");
                        return;
                    }


                    else if (amsLine.Count == 1)
                    {
                        GetLineAttri(amsLine[1]);
                        return;
                    }
                    else if (amsLine.Count > 1)
                    {
                        // Only layer-14 lines set EditData. A line on another layer reuses the
                        // EditData from an earlier pass of the loop, and if none has been set yet,
                        // the line is passed over without asking.
                        foreach (CAMObject am in amsLine)
                        {

                            if (am.ULayerObject.LayerNo == 14)
                            {
                                EditData = new CRsnData(m_EditFigure);
                            }

                            if (m_amOld != null)
                            {
                                this.MapCtrl1.ClearFillItem(m_amOld);
                            }

                            this.MapCtrl1.ClearFillItem(am);

                            if (EditData != null)
                            {

                                m_EditFigure.SetFillItem(am, EditData);
                                this.MapCtrl1.FillItem(am);



                                m_EditFigure.SetULayerColorLight();
                                MapCtrl1.InvalidateCtrl();
                                m_RsnCommon.SetMapColorLight();

                                m_amOld = am;

                                ShowMainTxt("図形を選択して下さい。");
                                frmAskWhich frm = new frmAskWhich(this);

                                DialogResult Dr = frm.ShowDialog();


                                if (Dr == DialogResult.Yes)
                                {
                                    GetLineAttri(am);
                                    DrawOriginal();
                                    SetRijDisp();
                                    break;

                                }
                            }
                        }

                        DrawOriginal();
                        SetRijDisp();

                        ShowMainTxt("");
                        return;
                    }


                    else if (amsGr.Count == 1)
                    {
                        amFind = amFinds[1];
                        ShowAttri(amFind);

                    }
                    else if (amsGr.Count > 1)
                    {
                        // Groups on layers 14 and 15 get matching highlight data; groups on any
                        // other layer are passed over without asking.
                        foreach (CAMObject am in amsGr)
                        {
                            EditData = new CChikaData(m_EditFigure);
                            if (am.ULayerObject.LayerNo == 14)
                            {
                                EditData = new CRsnData(m_EditFigure);
                            }
                            else if (am.ULayerObject.LayerNo == 15)
                            {
                                EditData = new CHjnData(m_EditFigure);
                            }
                            else continue;

                            if (m_amOld != null)
                            {
                                this.MapCtrl1.ClearFillItem(m_amOld);
                            }

                            this.MapCtrl1.ClearFillItem(am);
                            m_EditFigure.SetFillItem(am, EditData);
                            this.MapCtrl1.FillItem(am);

                            m_EditFigure.SetULayerColorLight();
                            MapCtrl1.InvalidateCtrl();
                            m_RsnCommon.SetMapColorLight();

                            m_amOld = am;

                            ShowMainTxt("図形を選択して下さい。");
                            frmAskWhich frm = new frmAskWhich(this);

                            DialogResult Dr = frm.ShowDialog();

                            
                            if (Dr == DialogResult.Yes)
                            {
                                ShowAttri(am);
                                DrawOriginal();
                                SetRijDisp();
                                break;


                            }
                        }

                        DrawOriginal();
                        SetRijDisp();

                        ShowMainTxt("");
                        return;



                    }


                    else
                    {
                        // Reached when the split left no symbol, line or group candidate.
                        return;
                    }
                }
            }
            catch( System.Exception ex)
            {
                CRsnCommon.ShowErrMessage( ex );
            }
        }


        /// <summary>
        /// 編集表示対象を絞り込み
        /// </summary>
        /// <param name="ams"></param>
        /// <returns></returns>
        private CAMObjects GetEditDispList( CAMObjects ams )
        {

            // Keeps only the objects whose data code matches one of the codes currently selected
            // for display; the input order is preserved.
            CAMObjects amsRet = new CAMObjects();

            int NendoCode;
            System.Collections.Generic.List<int> Nendoes = new System.Collections.Generic.List<int>();

            // SaveDB is called with this form before the code lists are read.
            CDispMapSelect dispMap = new CDispMapSelect(m_RsnCommon);
            dispMap.SaveDB(m_RsnCommon,this);

            // The allowed codes are the edit city code from GetEditCityCode plus every entry of
            // GetDispOnList, each parsed as an integer. A non-numeric entry throws
            // FormatException, which MapCtrl1_MouseUpMap catches and reports.
            NendoCode = int.Parse(dispMap.GetEditCityCode());
            Nendoes.Add(NendoCode);
            ArrayList alDispOnList = dispMap.GetDispOnList(); //相続税路線価時点以外の標準宅地価格調査基準日文字列リスト


            foreach (string Nendo in alDispOnList)
            {
                NendoCode = int.Parse(Nendo);
                Nendoes.Add(NendoCode);
            }

            foreach (CAMObject am in ams)
            {
                bool spec = false;

                int LayerNo = 0;
                int Flag = 0;
                UFigureType figType = 0;

                // SepLinkCode splits the link code into flag, figure type and layer number; only
                // the figure type is used below.
                CULayCommon.SepLinkCode(am.LinkCode, ref Flag, ref figType, ref LayerNo);

                // For a group, the code comes from the Flag of its member at index 1. If that does
                // not match, the object's own Flag is tested next. With allowed codes {200, 300},
                // a figure whose Flag is 300 is kept and one whose Flag is 100 is dropped.
                if (figType == UFigureType.GROUP)
                {
                    int code = 0;
                    CUGroup gr = am.ULayerObject as CUGroup;

                    if (gr == null)
                    {
                        code = am.ULayerObject.Flag;
                    }

                    if (gr.ULayerObjects.Count > 0)
                    {
                        if (gr.ULayerObjects[1].ULayerObject != null) { code = gr.ULayerObjects[1].ULayerObject.Flag; }
                    }


                    foreach (int nendocode in Nendoes)
                    {
                        if (code == nendocode)
                        {
                            spec = true;
                            break;

                        }
                    }



                    if (spec)
                    {
                        amsRet.Add(am);
                        continue;
                    }
                }


                spec = false;
                foreach (int nendocode in Nendoes)
                {
                    if (am.ULayerObject.Flag == nendocode)
                    {
                        spec = true;
                        break;
                    }
                }

                if (spec)
                {
                    amsRet.Add(am);
                }

            }

            return amsRet;
        }

        /// <summary>
        /// ユーザレイヤDBへの接続を作成
        /// </summary>
        private OleDbConnection GetUlayerR4Connection(int CityCode)
        {
            // Returns an unopened connection; each caller opens, closes and disposes it.
            return new OleDbConnection(m_RsnCommon.GetConStrULayer(CityCode));
        }

        private void GetBairituAttri( CAMObject amShow )
        {
            // The clicked object's Flag is passed to CBairitsuFileList. A false result from
            // ShowDialog is reported as there being no multiplier area.
            int Nendo = amShow.ULayerObject.Flag;

            CBairitsuFileList cBairitsuFileList = new CBairitsuFileList(m_RsnCommon, Nendo );

            if (cBairitsuFileList.ShowDialog(this) == false) {
                MessageBox.Show("倍率属性地域はありません。", "路線価等情報公開システムVer4.00",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void GetLineAttri(CAMObject amShow) {
            // Wraps the clicked line in a new group object on the same layer, looks up the group
            // the line belongs to in the GROUP<layer>_EL table, and shows that group's attributes.
            CAMObject am = new CAMObject();
            CUGroup ugr = new CUGroup();

            ugr.ULayerObjects.Add(amShow);
            am.ULayerObject = ugr;
            am.ULayerObject.LayerNo = amShow.ULayerObject.LayerNo;
            am.Type = FigureType.GROUP;

            int Flag = 0;
            int valLinkCode = 0;
            UFigureType figType = 0;
            // Only the numeric code part of the clicked link code is used, as the CODE value in
            // the query.
            CULayCommon.SepLinkCode(amShow.LinkCode, ref Flag, ref figType, ref valLinkCode);

            string strSql;

            // Layer 14 with code 37 gives SELECT LINKCODE FROM GROUP14_EL WHERE TYPE = 1 AND CODE
            // = 37; GetSymbolAttri runs the same query with TYPE = 8.
            strSql = "SELECT LINKCODE FROM GROUP" + amShow.ULayerObject.LayerNo.ToString() + "_EL WHERE TYPE = 1 AND CODE = " + valLinkCode;

            OleDbConnection conn;
            // The object's Flag selects which city's user-layer database is opened.
            conn = GetUlayerR4Connection(amShow.ULayerObject.Flag);
            // A failure to open is passed on to the caller; MapCtrl1_MouseUpMap catches it and
            // shows the error.
            try {
                conn.Open();
            }
            catch {
                throw;
            }

            try {
                using (OleDbCommand cmd = conn.CreateCommand()) {


                    cmd.CommandText = strSql;
                    using (OleDbDataReader dr = cmd.ExecuteReader()) {

                        // When several rows match, each one overwrites LinkCode, so the last row
                        // read decides which group is shown.
                        while (dr.Read()) {
                            string work;
                            // The row's LINKCODE is turned into a group link code and then
                            // prefixed with the layer number.
                            work = CULayCommon.MakeLinkCode(UFigureType.GROUP, Convert.ToInt32(dr.GetValue(0)), false);
                            work = CULayCommon.MakeLinkCode(amShow.ULayerObject.LayerNo, work);
                            am.LinkCode = work;
                        }
                    }

                    // If no row matched, LinkCode is left unassigned by this loop and ShowAttri
                    // runs only when it is non-null.
                    if (am.LinkCode != null) {
                        ShowAttri(am);
                    }
                }
            }
            finally {
                conn.Close();
                conn.Dispose();
            }
        }
        /// <summary>
        /// Works like GetLineAttri, but matches element rows with TYPE = 8, the type used here for
        /// symbols.
        /// </summary>
        private void GetSymbolAttri(CAMObject amShow)
        {
            CAMObject am = new CAMObject();
            CUGroup ugr = new CUGroup();

            ugr.ULayerObjects.Add(amShow);
            am.ULayerObject = ugr;
            am.ULayerObject.LayerNo = amShow.ULayerObject.LayerNo;
            am.Type = FigureType.GROUP;

            int Flag = 0;
            int valLinkCode = 0;
            UFigureType figType = 0;
            CULayCommon.SepLinkCode(amShow.LinkCode, ref Flag, ref figType, ref valLinkCode);

            string strSql;

            strSql = "SELECT LINKCODE FROM GROUP" + amShow.ULayerObject.LayerNo.ToString() + "_EL WHERE TYPE = 8 AND CODE = " + valLinkCode;

            OleDbConnection conn;
            conn = GetUlayerR4Connection(amShow.ULayerObject.Flag);
            try {
                conn.Open();
            }
            catch {
                throw;
            }
            try
            {
                using( OleDbCommand cmd = conn.CreateCommand())
                {

                    cmd.CommandText = strSql;
                    using( OleDbDataReader dr = cmd.ExecuteReader())
                    {

                        while (dr.Read())
                        {
                            string work;
                            work = CULayCommon.MakeLinkCode(UFigureType.GROUP, Convert.ToInt32(dr.GetValue(0)), false);
                            work = CULayCommon.MakeLinkCode(amShow.ULayerObject.LayerNo, work);
                            am.LinkCode = work;
                        }
                    }
                    if (am.LinkCode != null)
                    {
                        ShowAttri(am);
                    }
                }
            }
            finally
            {
                conn.Close();
                conn.Dispose();
            }
        }

        private void DrawOriginal()
        {
            // Undoes the dimming used while the user chooses among candidates. It restores the
            // base-map colours, redraws the user layers of every map client except key 1, and
            // reapplies the similar-area layer setting.
            m_RsnCommon.SetMapColorOriginal();
            foreach (int dispCityCode in m_RsnCommon.MapClients.Keys)
            {
                if (dispCityCode != 1)
                {
                    m_EditFigure.SetULayerDraw(dispCityCode);
                }
            }

            SetRijDisp();
        }

        /// <summary>
        /// 表示対象フラグで編集、画面表示を分別
        /// </summary>
        /// <remarks>フラグの値は固定で。変更した場合は変更元も修正すること！</remarks>
        private void SetULayerDrawView()
        {
            // Each checkbox drives its user-layer numbers; chkChika drives both 17 and 18, and
            // chkSouzoku both 30 and 31.
            MapCtrl1.SetDrawULayer(14, chkRosen.Checked);
            MapCtrl1.SetDrawULayer(15, chkTakuti.Checked);      // 標準宅地線
            MapCtrl1.SetDrawULayer(16, chkRuiji.Checked);       // 状況類似線
            MapCtrl1.SetDrawULayer(17, chkChika.Checked);       // 地価公示線
            MapCtrl1.SetDrawULayer(18, chkChika.Checked);       // 地価公示記号

            MapCtrl1.SetDrawULayer(30, chkSouzoku.Checked);     // 倍率線属性用地域
            MapCtrl1.SetDrawULayer(31, chkSouzoku.Checked);     // 倍率線属性用値線
        }

        /// <summary>
        /// Sets highlight colours on a figure according to the data kind of EditData. A group is
        /// handled by recursing into each member with the same EditData.
        /// </summary>
        public void SetFillItem( CAMObject am, CCommonData EditData )
        {
            CEnvInfo _EnvInfo = m_RsnCommon.EnvInfo;
            
            EditData.GetFigureType();
            CUGroup Gru = null;
            bool flg = false;
            // A missing figure, layer object or EditData leaves the figure untouched.
            if (am == null || am.ULayerObject == null || EditData == null)
            {
                return;
            }
            int iLayerNo = 0;
            string ParamLinkCode = null;

            CULayCommon.SepLinkCode( am.LinkCode, ref iLayerNo, ref ParamLinkCode );

            if( am.Type == FigureType.GROUP )
            {
                Gru = am.ULayerObject as CUGroup;
                foreach( CAMObject temp_am in Gru.ULayerObjects )
                {
                    SetFillItem( temp_am, EditData );
                }
                return;
            }

            UFigureType ParamUFigureType = 0;
            iLayerNo = 0;



            // A text figure takes the foreground colour of its kind's font style when one is
            // configured, then returns. For other figures, Rsn and Rij change nothing, Hjn gets a
            // border colour chosen by IsCodeFlg, and Tika gets a border colour chosen by layer.
            switch( EditData.Type )
            {
                case DataKind.Rsn:
                    //フォント属性
                    if( am.Type == FigureType.TEXT )
                    {
                        CFontStyle cfs;
                        //重なり項目のが優先
                        cfs = _EnvInfo.GetFontStyle( DataKind.Rsn );
                        
                        if( cfs != null)
                        {
                            am.FillColor = cfs.ForeColor;
                        }

                        return;
                    }
                    //路線価線選択
                    break;
                case DataKind.Hjn:
                    //フォント属性
                    if (am.Type == FigureType.TEXT)
                    {
                        CFontStyle cfs;
                        cfs = _EnvInfo.GetFontStyle( DataKind.Hjn );
                        
                        if( cfs != null )
                        {
                            am.FillColor = cfs.ForeColor;
                        }

                        return;
                    }
                    //標準宅地線選択
                    flg = m_RsnCommon.IsCodeFlg( am.ULayerObject.Flag, am.LinkCode, EditData.Type );

					// IsCodeFlg decides which of the two standard-lot border colours is used.
					am.BorderColor = m_RsnCommon.EnvInfo.GetHjnBorderColor( flg );

					return;
                case DataKind.Rij:
                    //フォント属性
                    if( am.Type == FigureType.TEXT )
                    {
                        CFontStyle cfs;
                        cfs = _EnvInfo.GetFontStyle( DataKind.Rij );
                        
                        if( cfs != null  )
                        {
                            am.FillColor = cfs.ForeColor;
                        }

                        CUText cut = am.ULayerObject as CUText;
                        if (cut != null)
                        {
                            // Similar-area text is forced into a fixed gothic font.
                            cut.FontName = "ＭＳ ゴシック";
                        }
                        return;
                    }
                    //状況類似
                    break;
                case DataKind.Tika:
                    //地価年次評価線選択
                    int layerNo = m_RsnCommon.GetLayerNo(EditData.Type, m_RsnCommon.EditCityCode);
                    int linkCodeNo = 0;
                    int code = 0;
                    CULayCommon.SepLinkCode(am.LinkCode, ref linkCodeNo, ref ParamUFigureType, ref code);
                    // If GetLayerNo returns layer N for Tika and the figure's link code carries N,
                    // the Tika border colour is used; any other layer gets the Kouji border
                    // colour.
                    if (linkCodeNo == layerNo) {
                        am.BorderColor = _EnvInfo.GetTikaBorderColor();
                    } else {
                        am.BorderColor = _EnvInfo.GetKoujiBorderColor();
                    }





                    break;
            }




        }





        /// <summary>
        /// Picks the attribute handler by layer: 14 for road price, 15 for standard lots, 17 to 20
        /// for land prices. Other layers show nothing.
        /// </summary>
        private void ShowAttri( CAMObject amShow )
        {
            //属性書き込み
            switch( amShow.ULayerObject.LayerNo )
            {
                //路線価（相続用路線価）
                case 14:

                    CRsnData frmRsn = new CRsnData(m_EditFigure);
                    frmRsn.ResultData( amShow );

                    break;

                //標準宅地線
                case 15:
                    CHjnData frmHjn = new CHjnData(m_EditFigure);
                    frmHjn.ResultData( amShow );

                    break;

                //地価公示線関係
                case 17:
                case 18:
                case 19:
                case 20:
                    CChikaData frmChk = new CChikaData(m_EditFigure);
                    frmChk.ResultData( amShow );

                    break;
                //地価公示線以外
                default:
                    break;


            }
            // Brings this form back to the front after the attribute handler has run.
            this.Activate();
        }

        /// <summary>
        /// 表示位置を保存。拡大縮小をもとにもどす
        /// </summary>
        private void MapCtrl1_Position( object sender, System.EventArgs e )
        {
            // A pan saves an undo state unless a mouse press is in progress; in that case
            // MapCtrl1_MouseUp saves once on release.
            if (!m_RsnCommon.bMapSteteUndo) {
                m_RsnCommon.SaveMapState();
            }
        }

        /// <summary>
        /// モード変更時　操作を戻す
        /// </summary>
        private void MapCtrl1_ChangeMode( object sender, ChangeModeEventArgs e )
        {
            // Restores the saved drag behaviour in two cases: when the control returns from
            // user-layer mode to normal edit with no sub-mode, and when it moves between
            // normal-edit states.
            if( e.BeforeMode == OperationMode.MODE_ULAYER && e.Mode == OperationMode.MODE_NORMALEDIT && e.SubMode == (int)SubModeEnum.NORMALEDIT_NONE )
            {
                MapCtrl1.DragMove = m_KeepDragMoveMode;
            }
            else if( e.BeforeMode == OperationMode.MODE_NORMALEDIT && e.Mode == OperationMode.MODE_NORMALEDIT )
            {
                MapCtrl1.DragMove = m_KeepDragMoveMode;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void btnMainOprationHandler( object sender, System.EventArgs e )
        {
            // Dispatches on the button's Name, so renaming a button in the designer removes its
            // action. Exceptions from any action are shown by ShowErrMessage.
            System.Windows.Forms.Button pCtrl = sender as System.Windows.Forms.Button;
            if( pCtrl == null )
            {
                return;
            }
            double tmpd2 = 0;

            try
            {
                switch( pCtrl.Name )
                {
                    //環境設定画面表示
                    case "btnSetEnv":
                        // The settings flow hides this form and shows a full-screen backdrop
                        // modally. The backdrop's Load handler runs the password check and, on
                        // success, the settings dialog. When the backdrop closes, the legend,
                        // checkbox enablement, other-city flags and title are refreshed before
                        // this form reappears.
                        BackForm = new System.Windows.Forms.Form();
                        BackForm.Name = "BySetEnv";
                        BackForm.WindowState = FormWindowState.Maximized;
                        BackForm.FormBorderStyle = FormBorderStyle.None;
                        BackForm.BackColor = Color.PaleTurquoise;
                        BackForm.Load += new System.EventHandler( this.BackForm_Load );
                        this.Hide();
                        BackForm.ShowDialog();

                        dispSampleViewMain1.InitSymbol(m_RsnCommon);

                        // With false, only Enabled follows the new settings; the user's current
                        // checkbox choices are kept.
                        SetEnvInfoState( false );
                        //共通部分の設定は解除
                        m_RsnCommon.EnvInfo.bDispOtherRsn = true;
                        m_RsnCommon.EnvInfo.bDispOtherHjn = true;
                        m_RsnCommon.EnvInfo.bDispOtherRij = true;
                        m_RsnCommon.EnvInfo.bDispOtherTika = true;
                        m_RsnCommon.EnvInfo.bDispOtherSzk = true;
                        m_RsnCommon.EnvInfo.bDispOtherBai = true;
                        m_RsnCommon.EnvInfo.bDispOtherKobetu = true;

                        //全体表示、縮尺変更
                        m_RsnCommon.EnvInfo.bDispTown = true;
                        m_RsnCommon.EnvInfo.bDisp25000 = true;

                        // The reset flags take effect through SetEnvironment.
                        m_EditFigure.RsnCommon.SetEnvironment();
                        DispTitleGroupName();
                        this.Show();
                        break;

                    //データ基準日確認
                    case "btnSelNendo":
                        frmSelectNendoView frmSNView = new frmSelectNendoView(m_RsnCommon,this);
                        frmSNView.ShowDialog();
                        break;

                    case "btnManual":
                        frmManual frm = new frmManual(m_RsnCommon);
                        frm.ShowDialog();
                        this.Show();
                        break;

                    //印刷
                    case "btnPrint":
                        DispPrint();
                        break;

                    //倍率表
                    case "btnBai":
                        int iMunicipalCode = 0;

                        // Without a view city code there is nothing to look up.
                        if (this.ViewCityCode == "")
                        {
                            return;
                        }

                        try
                        {
                            // A code that fails to convert is reported, and the lookup then goes
                            // on with 0.
                            iMunicipalCode = Convert.ToInt32(this.ViewCityCode);
                        }
                        catch( System.Exception ex ) 
                        {
                            CRsnCommon.ShowErrMessage(ex);
                        }

                        CBairitsuFileList cBairitsuFileList = new CBairitsuFileList(m_RsnCommon, iMunicipalCode );

                        if (cBairitsuFileList.ShowDialog(this) == false) {
                            MessageBox.Show("倍率属性地域はありません。", "路線価等情報公開システムVer4.00",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        break;

                    //「画面表示」切り替え
                    case "btnDsp1000":
                    case "btnDsp500"  :
                    case "btnDsp2500" :
                    case "btnDsp10000":
                    case "btnDsp25000":
                    case "btnDsp50000":
                        // The scale comes from the button name after its six-character prefix:
                        // "btnDsp2500" gives 2500.
                        string zoomText = pCtrl.Name.Substring(6);

                        int zoomScale = int.Parse(zoomText);
                        int zoomIndex = this.cboZoom.SelectedIndex;

                        // Assigning the text can move the combo selection to the matching item,
                        // which raises cboZoom_SelectedIndexChanged and applies the scale. The
                        // handler is called directly only when the index did not change, for
                        // example when the same scale button is pressed twice in a row.
                        cboZoom.Text = zoomScale.ToString();
                        if (this.cboZoom.SelectedIndex != zoomIndex) {
                            return;
                        }

                        cboZoom_SelectedIndexChanged(this.cboZoom, EventArgs.Empty);
                        break;

                    //地図検索
                    case "btnSrcMap":
                        m_ViewCity.HasMap = true;
                        frmSubMapScreen frmSubMap = new frmSubMapScreen( m_RsnCommon, this );
                        // The search dialog can call m_frmSubMap_SubMapJump to change the shown
                        // city name after a jump.
                        frmSubMap.SubMapJump += new frmSubMapScreen.SubMapJumpHandler( m_frmSubMap_SubMapJump );
                        frmSubMap.Owner = this;
                        frmSubMap.ShowDialog();
                        this.Show();
                        break;

                    //目標物から探す
                    case "btnSrcObj":
                        m_ViewCity.HasMap = true;
                        // Any failure while creating or showing the landmark search is reported as
                        // the area's map not being installed.
                        try{
                            frmMapSearchMark frm4 = frmMapSearchMark.Create(m_RsnCommon, this);
                            frm4.ShowDialog();
                            this.Show();
                            InitAza();
                        }catch{
                            MessageBox.Show( "対象地区の地図がインストールされていないため検索はできません。", "路線価等情報公開システムVer4.00" );
                        }
                        break;

                    //住所から探す
                    case "btnSrcAdr":
                        try
                        {
                            m_ViewCity.HasMap = true;
                            // Address search works on the map client with key 1.
                            ActiveMap.Map.MapObject.CMapFindCom cMapFindCom = new ActiveMap.Map.MapObject.CMapFindCom(m_RsnCommon.GetMapClient(1));
                            frmSearchAdrDetails frm5 = new frmSearchAdrDetails(m_RsnCommon,cMapFindCom, this);
                            // The dialog reports a missing map by setting m_ErraAdr, which is
                            // checked after the dialog closes.
                            frm5.m_ErraMsgFlg = true;
                            frm5.ShowDialog();
                            this.Show();
                            if (frm5.m_ErraAdr == true)
                            {
                                MessageBox.Show("対象地区の地図がインストールされていないため検索はできません。", "路線価等情報公開システムVer4.00");
                            }
                            InitAza();
                        }
                        catch
                        {
                            MessageBox.Show("対象地区の地図がインストールされていないため検索はできません。", "路線価等情報公開システムVer4.00");
                        }
                        break;

                    //一つ前表示
                    case "btnUndo":
                        // ShowMainTxt repaints at once, so the progress text is visible while
                        // MapStateUndo runs, and it is cleared afterwards.
                        ShowMainTxt("一つ前を表示中・・・");
                        m_RsnCommon.MapStateUndo();
                        ShowMainTxt("");
                        break;

                    //全体表示
                    case "btnFirst":
                        SetWindowCityRect();
                        break;

                    //中心移動
                    case "btnCenter":
                        // Jump-point mode waits for the next left click on the map, which
                        // MapCtrl1_MouseDown handles.
                        m_RsnCommon.SetMode(OpMode.None);
                        ShowMainTxt("中心に表示したい場所を指示して下さい。");
                        m_MainCommand.JumpPoint();
                        break;

                    //範囲拡大
                    case "btnAreazmIn":
                        // Rectangle zoom. The cross cursor and m_bZoomRect stay in place until the
                        // zoom happens, a right click cancels it, or the next mouse release resets
                        // the mode.
                        MapCtrl1.MousePointer = Cursors.Cross;
                        m_RsnCommon.SetMode(OpMode.None);
                        m_bZoomRect = true;
                        ShowMainTxt("拡大したい範囲（矩形）をドラッグで指定してください。右クリック：キャンセル");
                        MapCtrl1.ZoomMode = ZoomMode.ZOOMMODE_RECT;
                        break;

                    //縮小
                    case "btnZmout":
                        // Halving ZoomSize zooms out, and the value never goes below 1: 500
                        // becomes 250, and 1.5 becomes 1.
                        tmpd2 = MapCtrl1.ZoomSize / 2;
                        if (tmpd2 < 1)
                        {
                            tmpd2 = 1;
                        }
                        MapCtrl1.ZoomSize = tmpd2;
                        break;

                    //拡大
                    case "btnZmin":
                        // Doubling zooms in, capped at 2000, the same maximum that Load sets; 1500
                        // would become 3000 and is clipped to 2000.
                        tmpd2 = MapCtrl1.ZoomSize * 2;
                        if (tmpd2 > 2000)
                        {
                            tmpd2 = 2000;
                        }
                        MapCtrl1.ZoomSize = tmpd2;
                        break;

                    //終了ボタン
                    case "btnQuit":
                        m_ViewCity.HasMap = true;
                        // If the top form holds a city other than the one edited here, it reloads
                        // its city information before it reappears. This form is hidden rather
                        // than closed, so it can be shown again later.
                        if (m_TopForm.CityCode != m_RsnCommon.EditCityCode) {
                            m_TopForm.GetCityInfo();
                        }
                        m_TopForm.Show();
                        this.Hide();

                        break;
                }


            }
            catch( System.Exception ex )
            {
                CRsnCommon.ShowErrMessage(ex);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void chk_CheckedChanged( object sender, System.EventArgs e )
        {
            //フォームが初期化中の為EnvInfo参照はしないこと
            if (MapCtrl1 == null) { return; }
            // Both guards matter during construction: the Checked assignments in the constructor
            // raise this event before m_RsnCommon exists.
            if (m_RsnCommon == null) { return; }

            int iMapClientID = 0;
            bool bChk = false;
            CheckBox chk = (CheckBox)sender;

            // A checked toggle button is drawn in the lighter colour.
            if( chk.Checked == true )
            {
                bChk = true;
                chk.BackColor = System.Drawing.SystemColors.ControlLight;
            }
                
            else
            {
                chk.BackColor = System.Drawing.SystemColors.Control;
            }

            int layerNo;
            // Switches on the caption text, so changing a checkbox's Text breaks its link to its
            // layers. Inheritance tax toggles the city's Bairitu layer plus layer 30, standard lot
            // toggles layer 15, and road price toggles layer 14. Each case also adds or removes
            // its tab page.
            switch( chk.Text )
            {	
                //相続税路線価
                case "相続税路線価":

                    layerNo = m_RsnCommon.GetLayerNo(DataKind.Bairitu, m_RsnCommon.EditCityCode);
                    MapCtrl1.SetDrawULayer(iMapClientID, layerNo, bChk);
                    MapCtrl1.SetDrawULayer(iMapClientID, 30, bChk);
                    ChangeTabPage(tbpSzk,bChk);
                    this.txtSzk.Visible = bChk;
                    break;

                //標準宅地
				case "標準宅地":
					MapCtrl1.SetDrawULayer( iMapClientID, 15, bChk );
                    ChangeTabPage(tbpHjn, bChk);
					break;

				//路線価
				case "路線価":
					MapCtrl1.SetDrawULayer( iMapClientID, 14, bChk );
                    ChangeTabPage(tbpKotei,bChk);
					break;
            }


            // Land price is matched by control name instead; it toggles layers 17 and 18 with
            // symbol zoom off. chkRuiji matches neither test and gets only the per-client refresh
            // below.
            if (chk.Name == "chkChika") {
                ChangeTabPage(tbpTik, bChk);
                MapCtrl1.SetDrawULayer(17, bChk);
                MapCtrl1.SetDrawULayer(18, bChk);
                MapCtrl1.SetULayerSymbolZoom(17, false);
                MapCtrl1.SetULayerSymbolZoom(18, false);
            }

            // Finally, every map client except key 1 is brought in line with all five checkboxes,
            // and the map is repainted.
            SetRsnDisp();
            SetHjnDisp();
            SetRijDisp();
            SetTikDisp();
            SetSzkDisp();
            MapCtrl1.InvalidateCtrl();

            
        }

        /// <summary>
        /// Adding a page appends it and then re-sorts all pages by TabIndex with TabComparer. The
        /// tabs therefore keep the order road price, standard lot, inheritance, land price
        /// (TabIndex 0 to 3) in whatever order the boxes are toggled; turning the standard-lot box
        /// off and on again puts tbpHjn back in second place. Removing a page clears the text
        /// selection in the tab that becomes selected.
        /// </summary>
        private void ChangeTabPage(TabPage tbp, bool bDraw) {
            if (bDraw) {
                int c = tbcDaysCaption.TabPages.Count;
                tbcDaysCaption.TabPages.Add(tbp);
                //TabPageを表示順序に従ってソートする（Mono の TabPageCollection は並べ替えの入れ替えを受け付けないので、並べて入れ直す）
                TabPage[] pages = new TabPage[this.tbcDaysCaption.TabPages.Count];
                ((ICollection)this.tbcDaysCaption.TabPages).CopyTo(pages, 0);
                Array.Sort(pages, new TabComparer());
                this.tbcDaysCaption.TabPages.Clear();
                this.tbcDaysCaption.TabPages.AddRange(pages);
            } else {
                tbcDaysCaption.TabPages.Remove(tbp);
                if (this.tbcDaysCaption.SelectedTab != null) {
                    foreach (Control ctl in this.tbcDaysCaption.SelectedTab.Controls) {
                        if (ctl is TextBox) {
                            TextBox txt = ctl as TextBox;
                            txt.SelectionLength = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 時点修正チェックボックスの状態変更。
        /// </summary>
        private void chkJiten_CheckedChanged( object sender, System.EventArgs e )
        {


            // Turning the box on hands client layer 1 drawing to this form's DrawObject, keeps the
            // previous hook so it can be restored, and starts CDrawJiten. Turning it off restores
            // the hook and closes CDrawJiten. Range zoom and the centre jump are disabled while
            // the mode is on.
            int p_EditCityCode = m_RsnCommon.EditCityCode;
            ActiveMap.Map.MapObject.CMapClient cMapClient = m_RsnCommon.GetMapClient( p_EditCityCode );
            int rij_layerno = m_RsnCommon.GetLayerNo( DataKind.Rij, p_EditCityCode );

            int p_CMap_mapID = cMapClient.MapClientID;

            if( chkJiten.Checked == true )
            {

                ShowMainTxt( "時点修正率を表示する路線を指示して下さい。（※終了するには時点修正率ボタンを再度クリックしてください。" );
                m_DrawAMOject = MapCtrl1.GetULayerDrawAMObject( p_CMap_mapID, 1 );
                MapCtrl1.SetULayerDrawAMObject( p_CMap_mapID, 1, this );
                MapCtrl1.SetULayerTextBack( p_CMap_mapID, 1, true );
                MapCtrl1.MousePointer = Cursors.Help;
                CDrawJiten.Create( m_EditFigure, AppMode.ViewOnly );
                // The end handler is detached when the box is cleared, so repeated toggling does
                // not stack handlers.
                CDrawJiten.EndDrawJiten += new System.EventHandler( this.CDrawJiten_EndDrawJiten );
                CDrawJiten.SearchRsn();

                m_DrawJiten = true;

                btnAreazmIn.Enabled = false;
                btnCenter.Enabled = false;
            }
            else
            {
                ShowMainTxt("");
                MapCtrl1.SetULayerDrawAMObject( p_CMap_mapID, 1, m_DrawAMOject );

                MapCtrl1.MousePointer = Cursors.Default;
                CDrawJiten.EndDrawJiten -= new System.EventHandler( this.CDrawJiten_EndDrawJiten );
                CDrawJiten.Close();

                m_DrawJiten = false;

                btnAreazmIn.Enabled = true;
                btnCenter.Enabled = true;

            }

            SetRijDisp();
        }

        private void m_EditFigure_EditResult( object sender, System.EventArgs e )
        {
            CAMObject iWork = m_EditFigure.ResultItem;
        }

        /// <summary>
        /// パスワード確認画面のイベントハンドラ
        /// </summary>
        private void m_frmPassWordView_Closed( object sender, System.EventArgs e )
        {
            // Closing the password dialog always closes the back form, whatever the result.
            // The result is set on the back form: it is still in its Load handler here, where Mono ignores Close.
            BackForm.DialogResult = DialogResult.Yes;
            BackForm.Close();

        }

        /// <summary>
        /// 別地区図ジャンプ通知イベントハンドラ
        /// </summary>
        public bool m_frmSubMap_SubMapJump( int x, int y )
        {
            // Given a point on another district's map, finds the administrative area at that point
            // and switches the shown city name to it. Returns false when the search throws or
            // finds nothing, when there is no representative code, or when the city code cannot be
            // read.
            CMapLayerLists clLists = new CMapLayerLists();
            CMapLayerList  c_LayerList = new CMapLayerList( 1 );
            // Searches layers 3, 4 and 5 of client 1 with mode 5 around the point.
            c_LayerList.LayerList.Add( 3 );
            c_LayerList.LayerList.Add( 4 );
            c_LayerList.LayerList.Add( 5 );
            clLists.Add( c_LayerList );
            CIVertex vt = new CIVertex( x, y );
            CAMObjects ams = null;
            CAMObject am = null;

            try
            {
                ams = MapCtrl1.FindItem( clLists, true, 5, vt.X, vt.Y );
            }
            catch
            {
                return false;
            }
            if( ams.Count < 1 )
            {
                return false;
            }

            am = ams[1];
            string sGyoseiKaiCode;
            sGyoseiKaiCode = MapCtrl1.GetDaihyoGyoseikaiCode( am.LinkCode );

            if( CMapFunc.FunIsNull( sGyoseiKaiCode ) )
            {
                return false;
            }

            // If the hit is not the representative item of its area, that item is fetched by link
            // code; if the fetch returns null, the original hit is used.
            if( am.LinkCode != sGyoseiKaiCode )
            {
                am = new CAMObject();
                am.Type = FigureType.POINT;
                am.LinkCode = sGyoseiKaiCode;
                ams = null;
                ams = MapCtrl1.GetItem( am );
                if( ams != null )
                {
                    am = ams[1];
                }
            }

            string strLinkCode = am.LinkCode;
            // The link code is split on '-'. Parts 2, 3 and 4 are the coordinate system, sheet
            // number and in-sheet attribute number used to look up the 大字 row, so the link code
            // needs at least five parts.
            string[] LinkCodes = strLinkCode.Split(new Char[]{'-'});

            string strSokeiID = LinkCodes[2];
            string strZuNo = LinkCodes[3];
            string strAtrNo = LinkCodes[4];
            string strShiCode = "";

            // The town database connection string is derived from the map one by replacing
            // "MapInfoR" with "Town", ignoring case.
            string sTownConString = m_RsnCommon.StrConMap;

            // 都市地図DBへのパス文字列の作成
            sTownConString = System.Text.RegularExpressions.Regex.Replace(sTownConString, "MapInfoR", "Town", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            
            OleDbConnection sTownConnection = new OleDbConnection( sTownConString );

            try
            {
                // 都市地図データベースからDBを開く

                sTownConnection.Open();

                using (OleDbCommand sTownCommand = sTownConnection.CreateCommand())
                {
                    sTownCommand.CommandText = 
                          "Select 都道府県コード, 市区町村コード FROM 大字" + 
                          " Where 座標系=?" +
                          " AND 図番号=? AND 図内属性番号=?";
                    // The parameters are positional and must be added in the same order as the
                    // three ? marks in the query.
                    sTownCommand.Parameters.AddWithValue("@SOKEI", Convert.ToInt32(strSokeiID));
                    sTownCommand.Parameters.AddWithValue("@ZUBAN", Convert.ToInt32(strZuNo));
                    sTownCommand.Parameters.AddWithValue("@ATRNO", Convert.ToInt32(strAtrNo));
                    OleDbDataReader sTownDataReader;
                    sTownDataReader = sTownCommand.ExecuteReader();        // 大字を検索
                    try
                    {
                        if( sTownDataReader.Read() && sTownDataReader.IsDBNull( 0 ) == false && sTownDataReader.IsDBNull( 1 ) == false )
                        {
                            // The prefecture and city codes combine into a five-digit code.
                            // Prefecture 13 and city 101 give 13 × 1000 + 101 = 13101, formatted
                            // as "13101"; prefecture 1 and city 1 give "01001". A missing row or a
                            // null column leaves the code empty, and the method returns false.
                            int Code = Convert.ToInt32( sTownDataReader[0] ) * 1000;
                            Code += Convert.ToInt32( sTownDataReader[1] );
                            strShiCode = Code.ToString( "00000" );
                        }
                    }
                    finally
                    {
                        sTownDataReader.Close();
                    }
                    if( strShiCode == "" ) 
                    {

                        return false;
                    }

                    int iCode = Convert.ToInt32(strShiCode);

                    // The code is passed through CheckGetCityNewCode before the name is looked up.
                    strShiCode = m_RsnCommon.CheckGetCityNewCode( iCode );

                    // ここから、市名取得
                    sTownCommand.Connection = new OleDbConnection( CRsnCommon.GetRsnConStr() );

                    // The city name is read from the main database, using the same command object
                    // on a new connection.
                    sTownCommand.Connection.Open();

                    sTownCommand.Parameters.Clear();
                    sTownCommand.CommandText = "SELECT  市区町村名 FROM " + CRsnCommon.MapViewTblName + " WHERE CODE = ?";
                    sTownCommand.Parameters.AddWithValue("@CODE", strShiCode ?? "");

                    string strName = (string)sTownCommand.ExecuteScalar();
                    // Setting ViewCityName refreshes the name box and the tab summaries for the
                    // new city.
                    this.ViewCityName = strName;
                }

            }
            finally
            {
                sTownConnection.Close();
                sTownConnection.Dispose();
            }

            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        private void btnSelNendo_Click( object sender, System.EventArgs e )
        {
            // After the data-date dialog closes, layers 18 to 20 are hidden, and the city's Kouji
            // layer is shown only if the land-price box is checked.
            frmSelectNendoView frm = new frmSelectNendoView(m_RsnCommon, this);
            frm.ShowInTaskbar = false;
            frm.ShowDialog();
            bool bFlg = false;

            int iLayerNo = m_RsnCommon.GetLayerNo(DataKind.Kouji, m_RsnCommon.EditCityCode);
            MapCtrl1.SetULayerSymbolZoom(iLayerNo, false);
            int[] signType = new int[] { 18, 19, 20 };
            foreach (int d in signType) {
                MapCtrl1.SetDrawULayer(d, false);
            }
            if (this.chkChika.Checked) {
                bFlg = true;
            }
            MapCtrl1.SetDrawULayer(iLayerNo, bFlg);

            MapCtrl1.InvalidateCtrl();
        }

        /// <summary>
        /// 
        /// </summary>
        private void chkChika_CheckedChanged( object sender, System.EventArgs e )
        {

        }

        /// <summary>
        /// 印刷画面表示
        /// </summary>
        private void DispPrint()
        {
            // One print window at a time: pressing print while it is open does nothing. The window
            // is modeless and owned by this form.
            if( m_frmprn == null )
            {
                m_frmprn = new frmPrint( m_RsnCommon );
                m_frmprn.Owner = this;
                m_frmprn.Show();
                // m_frmprn_Closed disposes the window and clears the field, so the next press
                // creates a new one.
                m_frmprn.Closed += new System.EventHandler( this.m_frmprn_Closed );
            }
        }

        /// <summary>
        /// 印刷画面終了
        /// </summary>
        private void m_frmprn_Closed( object sender, System.EventArgs e )
        {
            // クラス変数の解放と、表示イメージの復旧
            m_frmprn.Dispose();
            m_frmprn = null;

            // Repaints the map after the print window has gone.
            m_RsnCommon.MapCtrl1.InvalidateCtrl();
        }

        /// <summary>
        /// 
        /// </summary>
        private void frmViewMain_Closing( object sender, System.ComponentModel.CancelEventArgs e )
        {
            // Closing the window runs the password-protected exit flow; anything other than a
            // confirmed exit cancels the close.
            if( Exit() == false )
            {
                e.Cancel = true;
            }
        }
        

        /// <summary>
        /// コンボボックスの表示メッセージ変更
        /// </summary>
        private void cboZoom_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Index 0 shows the whole city, and higher indices are scale values. Typed text
                // that matches no item leaves the index at -1, and cboZoom_KeyDown handles it
                // instead.
                if (cboZoom.SelectedIndex == 0)
                {
                    SetWindowCityRect();
                }
                else if (cboZoom.SelectedIndex > 0)
                {
                    int value = int.Parse((string)cboZoom.Items[cboZoom.SelectedIndex]);

                    // Zoom is detached, so MapCtrl1_Zoom neither clamps nor saves here. The state
                    // is saved directly below, giving one undo entry per selection.
                    MapCtrl1.Zoom -= new EventHandler(this.MapCtrl1_Zoom);
                    MapCtrl1.MapScale = value;
                    MapCtrl1.Zoom += new EventHandler(this.MapCtrl1_Zoom);

                    if (!m_RsnCommon.bMapSteteUndo)
                    {
                        m_RsnCommon.SaveMapState();
                    }
                    // The handler detaches itself so that rewriting the text does not run it
                    // again.
                    cboZoom.SelectedIndexChanged -= new EventHandler(this.cboZoom_SelectedIndexChanged);
                    cboZoom.Text = value.ToString();
                    cboZoom.SelectedIndexChanged += new EventHandler(this.cboZoom_SelectedIndexChanged);
                }
            }
            catch (System.Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }
        }


        /// <summary>
        /// コンボボックスの入力待ち時入力値で地図を表示
        /// </summary>
        private void cboZoom_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                //キーはリターン、縮尺文字エリア内で何か入力した時
                if (e.KeyCode == Keys.Return && cboZoom.Text.Length > 0)
                {
                    // On Enter with non-empty text, the value must parse as an integer in
                    // 250–100000. "3000" is applied, while "200" and "abc" show the range message
                    // and put the current scale back into the combo.
                    bool err = false;
                    int val = 0;

                    try
                    {
                        val = int.Parse(cboZoom.Text);
                    }
                    catch
                    {
                        err = true;
                    }
                    if (val < 250 || val > 100000)
                    {
                        err = true;
                    }

                    if (err == true)
                    {
                        string msg;
                        msg = "縮尺は" + 250.ToString() + "～" + 100000.ToString() + "の整数値で指定してください。";
                        MessageBox.Show(msg, "路線価等情報公開システムVer4.00",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Puts the current map scale back in place of the rejected text.
                        m_MainCommand.SetZoomText(cboZoom, null);
                    }
                    else
                    {
                        MapCtrl1.Zoom -= new EventHandler(this.MapCtrl1_Zoom);
                        MapCtrl1.MapScale = val;
                        MapCtrl1.Zoom += new EventHandler(this.MapCtrl1_Zoom);

                        if (!m_RsnCommon.bMapSteteUndo)
                        {
                            m_RsnCommon.SaveMapState();
                        }

                        cboZoom.SelectedIndexChanged -= new EventHandler(this.cboZoom_SelectedIndexChanged);
                        cboZoom.Text = val.ToString();
                        cboZoom.SelectedIndexChanged += new EventHandler(this.cboZoom_SelectedIndexChanged);
                    }
                }
            }
            catch (System.Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }
        }


        /// <summary>
        /// タイトルバーに評価年度名を表示する
        /// </summary>
        private void DispTitleGroupName()
        {
            //タイトルバーに評価年度名を表示する
            CRsnCommon.DataGroupName = m_RsnCommon.GetGroupName();
            // The group name is also stored in the static CRsnCommon.DataGroupName for other code
            // to read.
            this.Text = "路線価等情報公開システムVer4.00" + " " + CRsnCommon.DataGroupName;
        }

        private void SetEnvInfoState( bool bFlg )
        {
            // With bFlg true, each checkbox also takes the flag as its Checked value, which raises
            // chk_CheckedChanged for every box that changes. With false only Enabled is updated,
            // so a disabled box can stay checked.
            if( bFlg == true )
            {
                chkRosen.Checked = m_RsnCommon.EnvInfo.bDispRsn;
            }
            chkRosen.Enabled = m_RsnCommon.EnvInfo.bDispRsn;
            if( bFlg == true )
            {
                chkTakuti.Checked = m_RsnCommon.EnvInfo.bDispHjn;
            }
            chkTakuti.Enabled = m_RsnCommon.EnvInfo.bDispHjn;
            if( bFlg == true )
            {
                chkSouzoku.Checked = m_RsnCommon.EnvInfo.bDispSzk;
            }
            chkSouzoku.Enabled = m_RsnCommon.EnvInfo.bDispSzk;
            if( bFlg == true )
            {
                chkRuiji.Checked = m_RsnCommon.EnvInfo.bDispRij;
            }
            chkRuiji.Enabled = m_RsnCommon.EnvInfo.bDispRij;
            if( bFlg == true )
            {
                chkChika.Checked = m_RsnCommon.EnvInfo.bDispTika;
            }
            chkChika.Enabled = m_RsnCommon.EnvInfo.bDispTika;
        }

        /// <summary>
        /// 
        /// </summary>
        private void BackForm_Load(object sender, System.EventArgs e)
        {
            // Runs the password loop inside the backdrop's Load, so the backdrop is already on
            // screen behind the dialog.
            System.Windows.Forms.Form baseform;
            baseform = sender as System.Windows.Forms.Form;
            BackForm.Text = "路線価等情報公開システムVer4.00";
            string strWinPath = System.Windows.Forms.Application.StartupPath;

            // An icon file next to the executable is used for the backdrop when it exists.
            string FormIconFile = strWinPath + "\\RsnView.ico";
            if (File.Exists(FormIconFile) == true)
            {
                BackForm.Icon = new System.Drawing.Icon(FormIconFile);
            }

            //パスワード画面呼び出し
            do
            {
                // Each pass creates a new password dialog owned by this form. Its Closed handler
                // sets the backdrop's result and closes the backdrop.
                this.m_frmPassWordView = new frmPassWordView();
                this.m_frmPassWordView.Closed += new System.EventHandler(this.m_frmPassWordView_Closed);
                this.m_frmPassWordView.Owner = this;
                this.m_frmPassWordView.ShowDialog();
                //戻るで戻った場合
                if (baseform.Name == "ByExit") {
                    // In the exit flow the loop ends after the first dialog; Exit reads the result
                    // and repeats if needed.
                    return;
                }

                //パスワード監査OK
                if (m_frmPassWordView.DialogResult == DialogResult.OK)
                {
                    // Correct password: the display-settings dialog opens over the backdrop. Then
                    // the view city is reset, layer 10 is redrawn, and EditCityCode is set to the
                    // edit city as five digits (1234 becomes "01234"), which refreshes the tabs.
                    SetDispForm = new frmSetDisp(this.m_EditFigure);
                    SetDispForm.Owner = BackForm;
                    SetDispForm.Load += new System.EventHandler(this.SetDispForm_Load);
                    SetDispForm.ShowDialog();
                    //全図を表示する様に編集
                    m_ViewCity = new ViewCity();

                    MapCtrl1.SetDrawULayer(10, true);
                    InitAza();
                    this.EditCityCode = m_RsnCommon.EditCityCode.ToString("00000");
                    break;
                }
                // Cancel ends the loop; any other result asks for the password again.
                if (m_frmPassWordView.DialogResult == DialogResult.Cancel) {
                    break;
                }
            } while (m_frmPassWordView.DialogResult != DialogResult.Cancel);
        }

        /// <summary>
        /// 
        /// </summary>
        private void SetDispForm_Load(object sender, System.EventArgs e)
        {
            SetDispForm.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// 全体表示処理
        /// </summary>
        private void SetWindowCityRect()
        {
            // ShowMainTxt repaints at once, so the message stays visible while the whole-city view
            // is computed.
            ShowMainTxt("地図全体を表示中・・・");
            m_MainCommand.SetWindowCityRect();
            ShowMainTxt("");
        }

        /// <summary>
        /// 
        /// </summary>
        private void chkRuiji_Click( object sender, System.EventArgs e )
        {
            SetRijDisp();
        }

        /// <summary>
        /// 
        /// </summary>
        private void chkYouto_Click( object sender, System.EventArgs e )
        {
            SetRijDisp();
        }

        /// <summary>
        /// 
        /// </summary>
        private void SetRsnDisp()
        {
            // Applies the road-price checkbox to layer 14 of every map client except key 1.
            // SetHjnDisp, SetRijDisp, SetTikDisp and SetSzkDisp follow the same pattern for their
            // own layers.
            foreach (int dispCityCode in m_RsnCommon.MapClients.Keys)
            {
                if (dispCityCode != 1)
                {
                    ActiveMap.Map.MapObject.CMapClient cMapClient = m_RsnCommon.GetMapClient(dispCityCode);
                    int iMapClientID = cMapClient.MapClientID;
                    MapCtrl1.SetDrawULayer(iMapClientID, 14, chkRosen.Checked);                
                }

            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void SetHjnDisp()
        {
            foreach (int dispCityCode in m_RsnCommon.MapClients.Keys)
            {

                if (dispCityCode != 1)
                {
                    ActiveMap.Map.MapObject.CMapClient cMapClient = m_RsnCommon.GetMapClient(dispCityCode);
                    int iMapClientID = cMapClient.MapClientID;
                    MapCtrl1.SetDrawULayer(iMapClientID, 15, chkTakuti.Checked);
                }
            }

        }

        /// <summary>
        /// 
        /// </summary>
        private void SetRijDisp()
        {
            foreach (int dispCityCode in m_RsnCommon.MapClients.Keys)
            {
                if (dispCityCode != 1)
                {
                    ActiveMap.Map.MapObject.CMapClient cMapClient = m_RsnCommon.GetMapClient(dispCityCode);
                    int iMapClientID = cMapClient.MapClientID;
                    MapCtrl1.SetDrawULayer(iMapClientID, 16, chkRuiji.Checked);
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void SetTikDisp()
        {
            foreach (int dispCityCode in m_RsnCommon.MapClients.Keys)
            {
                if (dispCityCode != 1)
                {
                    ActiveMap.Map.MapObject.CMapClient cMapClient = m_RsnCommon.GetMapClient(dispCityCode);
                    int iMapClientID = cMapClient.MapClientID;
                    MapCtrl1.SetDrawULayer(iMapClientID, 18, chkChika.Checked);
                    MapCtrl1.SetDrawULayer(iMapClientID, 17, chkChika.Checked);
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void SetSzkDisp()
        {
            foreach (int dispCityCode in m_RsnCommon.MapClients.Keys)
            {
                if (dispCityCode != 1)
                {
                    ActiveMap.Map.MapObject.CMapClient cMapClient = m_RsnCommon.GetMapClient(dispCityCode);
                    int iMapClientID = cMapClient.MapClientID;

                    // The Bairitu layer number is taken from the edit city and applied to every
                    // client.
                    int iLayerNo = m_RsnCommon.GetLayerNo(DataKind.Bairitu, m_RsnCommon.EditCityCode);
                    MapCtrl1.SetDrawULayer(iMapClientID, iLayerNo, chkSouzoku.Checked);
                    MapCtrl1.SetDrawULayer(iMapClientID, 30, chkSouzoku.Checked);

                }
            }
        }

        private void txtChika2line_TextChanged(object sender, EventArgs e)
        {

        }

        private void lblSozokCaption_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Fills the four tab textboxes for the given city code from that city's database. They
        /// show the counts from M_ROSEN, M_HYOJN and M_SOUZOKU, the inheritance evaluation date
        /// when the S_SozokDay table exists, the dates from the first S_InvDay row, and the labels
        /// prepared by frmDispJiten. SetAzaName does the same for ViewCityCode.
        /// </summary>
        public void SetAzaNameNew(int CityCode)
        {
            // Both connections are opened inside the try, so the finally block closes and disposes
            // them even when a query fails.
            OleDbConnection RsnCon = new OleDbConnection(CRsnCommon.GetRsnConStr());
            OleDbConnection CityCon = new OleDbConnection(CRsnCommon.GetConStr(CityCode));

            using (OleDbCommand CmdRsn = RsnCon.CreateCommand())
            {
                using (OleDbCommand CmdCity = CityCon.CreateCommand())
                {
                    string City;            //市区町村名
                    string AllRsnCount;     //路線数
                    string AllRsnCount0;    //路線数0

                    try
                    {
                        //Master接続
                        RsnCon.Open();
                        CityCon.Open();

                        //市町名
                        CmdRsn.CommandText = "SELECT 市区町村名 FROM " + CRsnCommon.MapViewTblName + " " + "Where CODE = ?";
                        CmdRsn.Parameters.AddWithValue("@CODE", CityCode.ToString());
                        City = (string)CmdRsn.ExecuteScalar();
                        if (City == "")
                        {
                            City = "対象外";
                        }

                        //改行変数
                        AllRsnCount = "";
                        AllRsnCount0 = "";
                        // All four texts are cleared before they are rebuilt, so repeated calls do
                        // not pile up text.
                        txtKotei.Text = "";
                        txtSzk.Text = "";
                        txtHjn.Text = "";
                        txtTik.Text = "";

                        //全路線数集計
                        CmdCity.CommandText = "SELECT COUNT(*) FROM M_ROSEN";
                        // Each COUNT(*) result is shown as a plain number followed by its unit,
                        // for example a count of 120 lines ends in "120本".
                        AllRsnCount0 += CmdCity.ExecuteScalar().ToString();
                        AllRsnCount += "固定資産税路線価線 : ";
                        AllRsnCount += AllRsnCount0 + "本";
                        txtKotei.Text += AllRsnCount;

                        //標準宅地数
                        AllRsnCount = "";
                        CmdCity.CommandText = "SELECT COUNT(*) FROM M_HYOJN";
                        AllRsnCount0 = CmdCity.ExecuteScalar().ToString();
                        AllRsnCount += "標準宅地 : ";
                        AllRsnCount += AllRsnCount0 + "地点";
                        txtHjn.Text += AllRsnCount;


                        AllRsnCount = "";
                        CmdCity.CommandText = "SELECT InvDay FROM S_InvDay WHERE InvDay IS NOT NULL";
                        AllRsnCount0 = Convert.ToString(CmdCity.ExecuteScalar());

                        //相続税路線価数
                        CmdCity.CommandText = "SELECT COUNT(*) FROM M_SOUZOKU";
                        AllRsnCount0 = CmdCity.ExecuteScalar().ToString();
                        AllRsnCount += "相続税路線価線 : ";
                        AllRsnCount += AllRsnCount0 + "本";
                        AllRsnCount += Environment.NewLine;
                        AllRsnCount += Environment.NewLine;
                        txtSzk.Text = AllRsnCount;

                        //評価年次
                        AllRsnCount = "";

                        // The schema query checks whether S_SozokDay exists, so databases without
                        // that table still work; the evaluation date and the footnote are then
                        // left out.
                        System.Data.DataTable dtblMetaTables = CmdCity.Connection.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, "S_SozokDay"});
                        string szkTime = "";
                        if (dtblMetaTables.Rows.Count > 0) {
                            CmdCity.CommandText = "SELECT SozokDay FROM  S_SozokDay Where SozokDay IS NOT NULL";

                            szkTime = Convert.ToString(CmdCity.ExecuteScalar());
                            AllRsnCount += "相続税路線価評価時点 : ";
                            AllRsnCount += Environment.NewLine;
                            AllRsnCount += "　　";
                            AllRsnCount += szkTime;
                            AllRsnCount += Environment.NewLine;
                            txtSzk.Text += AllRsnCount;
                            //注
                            txtSzk.Text += "------------------";
                            txtSzk.Text += Environment.NewLine;
                            txtSzk.Text += m_SzkText;
                            AllRsnCount = "";
                        }

                        // TableDirect reads S_InvDay directly; only the first row's values are
                        // shown below.
                        CmdCity.CommandText = "S_InvDay";
                        CmdCity.CommandType = CommandType.TableDirect;

                        string[] Dat1 = new string[3] { "", "", "" };
                        string[] Dat2 = new string[3] { "", "", "" };
                        string[] Dat3 = new string[3] { "", "", "" };
                        int i = 0;

                        using (OleDbDataReader sDr = CmdCity.ExecuteReader())
                        {
                            // A column that is null keeps the empty default, so the matching date
                            // line then ends in blank text.
                            while (i < Dat1.Length && sDr.Read())
                            {
                                // Only three rows fit. Column 1 is the road-price date, 2 the survey date, 3
                                // the public-notice date.
                                if (!sDr.IsDBNull(1)) Dat1[i] = sDr.GetString(1);
                                if (!sDr.IsDBNull(2)) Dat2[i] = sDr.GetString(2);
                                if (!sDr.IsDBNull(3)) Dat3[i] = sDr.GetString(3);
                                i++;
                            }

                            sDr.Close();
                        }

                        //時点情報取得
                        m_JitenForm = new frmDispJiten(m_RsnCommon, CityCode, tbcDaysCaption.Width);

                        // The same date block is added to both the road-price tab and the
                        // standard-lot tab.
                        AllRsnCount += Environment.NewLine;
                        AllRsnCount += Environment.NewLine;
                        AllRsnCount += "価格調査基準日 : ";
                        AllRsnCount += Environment.NewLine;
                        AllRsnCount += "　　";
                        AllRsnCount += Dat1[0];
                        txtKotei.Text += AllRsnCount;
                        txtHjn.Text += AllRsnCount;

                        txtKotei.Text += Environment.NewLine;
                        txtKotei.Text += "------------------";
                        txtKotei.Text += Environment.NewLine;
                        txtKotei.Text += m_JitenForm.strLabel;
                        AllRsnCount = "";

                        txtHjn.Text += Environment.NewLine;
                        txtHjn.Text += "------------------";
                        txtHjn.Text += Environment.NewLine;
                        txtHjn.Text += m_JitenForm.strLabelHjn;
                        AllRsnCount = "";

                        AllRsnCount += "地価公示価格調査基準日 : ";
                        AllRsnCount += Environment.NewLine;
                        AllRsnCount += "　　";
                        AllRsnCount += Dat3[0];
                        txtTik.Text += AllRsnCount;

                        AllRsnCount = "";

                        AllRsnCount += Environment.NewLine;
                        AllRsnCount += Environment.NewLine;
                        AllRsnCount += "地価調査価格調査基準日 : ";
                        AllRsnCount += Environment.NewLine;
                        AllRsnCount += "　　";
                        AllRsnCount += Dat2[0];
                        txtTik.Text += AllRsnCount;

                        AllRsnCount = "";
                        // m_HyokaInfo always ends up as an empty string here.
                        m_HyokaInfo = AllRsnCount;
                    }
                    finally
                    {
                        RsnCon.Close();
                        RsnCon.Dispose();
                        CityCon.Close();
                        CityCon.Dispose();
                    }
                }
            }
        }



        private void SetAzaName()
        {
            // The name box shows the city name, or the no-map text when HasMap is false or the
            // code is empty. With an empty code the method returns before any database is opened.
            if (this.m_ViewCity.HasMap)
            {
                txtAzaName.Text = this.m_ViewCity.CityName;
            }
            else
            {
                txtAzaName.Text = "詳細地図なし";
            }

            if (this.ViewCityCode.Length < 1)
            {
                txtAzaName.Text = "詳細地図なし";
                return;
            }

            OleDbConnection RsnCon = new OleDbConnection(CRsnCommon.GetRsnConStr());
            // From here the steps match SetAzaNameNew, with ViewCityCode as the city.
            OleDbConnection CityCon = new OleDbConnection(CRsnCommon.GetConStr(System.Convert.ToInt32(ViewCityCode)));

            using (OleDbCommand CmdRsn = RsnCon.CreateCommand())
            {
                using (OleDbCommand CmdCity = CityCon.CreateCommand())
                {
                    string City;            //市区町村名
                    string AllRsnCount;     //路線数
                    string AllRsnCount0;    //路線数0

                    try
                    {
                        //Master接続
                        RsnCon.Open();
                        CityCon.Open();

                        //市町名
                        CmdRsn.CommandText = "SELECT 市区町村名 FROM " + CRsnCommon.MapViewTblName + " " + "Where CODE = ?";
                        CmdRsn.Parameters.AddWithValue("@CODE", ViewCityCode);
                        City = (string)CmdRsn.ExecuteScalar();
                        if (City == "")
                        {
                            City = "対象外";
                        }

                        //改行変数
                        AllRsnCount = "";
                        AllRsnCount0 = "";
                        txtKotei.Text = "";
                        txtSzk.Text = "";
                        txtHjn.Text = "";
                        txtTik.Text = "";

                        //全路線数集計
                        CmdCity.CommandText = "SELECT COUNT(*) FROM M_ROSEN";
                        AllRsnCount0 += CmdCity.ExecuteScalar().ToString();
                        AllRsnCount += "固定資産税路線価線 : ";
                        AllRsnCount += AllRsnCount0 + "本";
                        txtKotei.Text += AllRsnCount;

                        //標準宅地数
                        AllRsnCount = "";
                        CmdCity.CommandText = "SELECT COUNT(*) FROM M_HYOJN";
                        AllRsnCount0 = CmdCity.ExecuteScalar().ToString();
                        AllRsnCount += "標準宅地 : ";
                        AllRsnCount += AllRsnCount0 + "地点";
                        txtHjn.Text += AllRsnCount;


                        AllRsnCount = "";
                        CmdCity.CommandText = "SELECT InvDay FROM S_InvDay WHERE InvDay IS NOT NULL";
                        AllRsnCount0 = Convert.ToString(CmdCity.ExecuteScalar());

                        //相続税路線価数
                        CmdCity.CommandText = "SELECT COUNT(*) FROM M_SOUZOKU";
                        AllRsnCount0 = CmdCity.ExecuteScalar().ToString();
                        AllRsnCount += "相続税路線価線 : ";
                        AllRsnCount += AllRsnCount0 + "本";
                        AllRsnCount += Environment.NewLine;
                        AllRsnCount += Environment.NewLine;
                        txtSzk.Text = AllRsnCount;

                        //評価年次
                        AllRsnCount = "";
                    
                        System.Data.DataTable dtblMetaTables = CmdCity.Connection.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, "S_SozokDay"});
                        string szkTime = "";
                        if (dtblMetaTables.Rows.Count > 0) {
                            CmdCity.CommandText = "SELECT SozokDay FROM  S_SozokDay Where SozokDay IS NOT NULL";
                            
                            szkTime = Convert.ToString(CmdCity.ExecuteScalar());
                            AllRsnCount += "相続税路線価評価時点 : ";
                            AllRsnCount += Environment.NewLine;
                            AllRsnCount += "　　";
                            AllRsnCount += szkTime;
                            AllRsnCount += Environment.NewLine;
                            txtSzk.Text += AllRsnCount;
                            //注
                            txtSzk.Text += "------------------";
                            txtSzk.Text += Environment.NewLine;
                            txtSzk.Text += m_SzkText;
                            AllRsnCount = "";
                        }

                        CmdCity.CommandText = "S_InvDay";
                        CmdCity.CommandType = CommandType.TableDirect;

                        string[] Dat1 = new string[3] { "", "", "" };
                        string[] Dat2 = new string[3] { "", "", "" };
                        string[] Dat3 = new string[3] { "", "", "" };
                        int i = 0;

                        using (OleDbDataReader sDr = CmdCity.ExecuteReader())
                        {
                            while (i < Dat1.Length && sDr.Read())
                            {
                                if (!sDr.IsDBNull(1)) Dat1[i] = sDr.GetString(1);
                                if (!sDr.IsDBNull(2)) Dat2[i] = sDr.GetString(2);
                                if (!sDr.IsDBNull(3)) Dat3[i] = sDr.GetString(3);
                                i++;
                            }

                            sDr.Close();
                        }

                        // The time-point labels use ViewCityCode when it parses and fall back to
                        // the edit city code otherwise.
                        int cityCode = m_RsnCommon.EditCityCode;

                        try {
                            cityCode = int.Parse(ViewCityCode);
                        } catch {
                        }

                        //時点情報取得
                        m_JitenForm = new frmDispJiten(m_RsnCommon, cityCode, tbcDaysCaption.Width);

                        AllRsnCount += Environment.NewLine;
                        AllRsnCount += Environment.NewLine;
                        AllRsnCount += "価格調査基準日 : ";
                        AllRsnCount += Environment.NewLine;
                        AllRsnCount += "　　";
                        AllRsnCount += Dat1[0];
                        txtKotei.Text += AllRsnCount;
                        txtHjn.Text += AllRsnCount;

                        txtKotei.Text += Environment.NewLine;
                        txtKotei.Text += "------------------";
                        txtKotei.Text += Environment.NewLine;
                        txtKotei.Text += m_JitenForm.strLabel;
                        AllRsnCount = "";

                        txtHjn.Text += Environment.NewLine;
                        txtHjn.Text += "------------------";
                        txtHjn.Text += Environment.NewLine;
                        txtHjn.Text += m_JitenForm.strLabelHjn;
                        AllRsnCount = "";

                        AllRsnCount += "地価公示価格調査基準日 : ";
                        AllRsnCount += Environment.NewLine;
                        AllRsnCount += "　　";
                        AllRsnCount += Dat3[0];
                        txtTik.Text += AllRsnCount;

                        AllRsnCount = "";

                        AllRsnCount += Environment.NewLine;
                        AllRsnCount += Environment.NewLine;
                        AllRsnCount += "地価調査価格調査基準日 : ";
                        AllRsnCount += Environment.NewLine;
                        AllRsnCount += "　　";
                        AllRsnCount += Dat2[0];
                        txtTik.Text += AllRsnCount;

                        AllRsnCount = "";
                        m_HyokaInfo = AllRsnCount;
                    }
                    finally
                    {
                        RsnCon.Close();
                        RsnCon.Dispose();
                        CityCon.Close();
                        CityCon.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public void Initialize()
        {
            //全般で使う
            m_RsnCommon.Connect();

            //市町村情報をインスタンス化
            m_RsnCommon.GetDispCityList();

            //対象となる市町村のデータベースに接続する
            foreach (int dispCityCode in m_RsnCommon.DispMapCodes.Values)
            {
                // Opens one user-layer connection for each displayed city.
                m_RsnCommon.ConnectULayer(dispCityCode);
            }
            //目標物から探すで市名を取得する為に必要。
            //市町村選択画面を閉じてから市町村選択画面を開き直すと、「目標物から探す」時に市町村名が「市町村」に
            //EditCityCodeがReadEnvironment()でセットされている為。
            m_RsnCommon.SetEditCity();
            // Runs last, after the edit city has been set.
            m_RsnCommon.ReadCodeList();
        }

        /// <summary>
        /// 
        /// </summary>
        public void InitEnv()
        {
            // The defaults are set after InitInfo and applied by SetEnvironment, so the flags must
            // be assigned between those two calls.
            m_RsnCommon.InitInfo();
            m_RsnCommon.EnvInfo.bDispTown = true;
            m_RsnCommon.EnvInfo.bDisp25000 = true;
            m_RsnCommon.EnvInfo.bDisp200000 = true;
            m_RsnCommon.EnvInfo.bDispKobetu = true;
            m_RsnCommon.EnvInfo.bDispShapeMap = true;
            m_RsnCommon.EnvInfo.bDispEditMap = true;
            m_RsnCommon.EnvInfo.bDispOtherRsn = true;
            m_RsnCommon.EnvInfo.bDispOtherHjn = true;
            m_RsnCommon.EnvInfo.bDispOtherRij = true;
            m_RsnCommon.EnvInfo.bDispOtherTika = true;
            m_RsnCommon.EnvInfo.bDispOtherSzk = true;
            m_RsnCommon.EnvInfo.bDispOtherBai = true;
            m_RsnCommon.EnvInfo.bDispOtherKobetu = true;
            m_RsnCommon.SetEnvironment();
        }

        /// <summary>
        /// 注意メッセージ表示
        /// </summary>
        public void ShowMainTxt( string msg )
        {
            // The style is reapplied on every call. Update paints synchronously, so a message set
            // just before a long operation on the UI thread stays visible while it runs.
            txtMsgArea.Text = msg;

            txtMsgArea.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
            txtMsgArea.ForeColor = Color.Red;

            txtMsgArea.TextAlign = HorizontalAlignment.Center;

            txtMsgArea.Update();
            txtMsgArea.Invalidate();
        }

        /// <summary>
        /// 
        /// </summary>
        public bool Exit()
        {
            // Repeats the password backdrop until the dialog returns OK or Cancel. OK saves the
            // settings, disconnects and ends the message loop, then returns true. Cancel returns
            // false, and frmViewMain_Closing then cancels the close.
            bool bStat = false;
            do
            {
                BackForm = new System.Windows.Forms.Form();
                BackForm.Name = "ByExit";
                BackForm.WindowState = FormWindowState.Maximized;
                BackForm.FormBorderStyle = FormBorderStyle.None;
                BackForm.BackColor = Color.PaleTurquoise;
                BackForm.Load += new System.EventHandler(this.BackForm_Load);

                BackForm.ShowDialog();
                //終了
                if (m_frmPassWordView.DialogResult == DialogResult.OK)
                {
                    if (m_RsnCommon != null)
                    {
                        m_RsnCommon.RsnViewSttingSaveFile();
                        m_RsnCommon.Disconnect();
                    }
                    // ExitThread: Mono's Application.Exit raises the Closing events, which ask for the password again.
                    Application.ExitThread();
                    bStat = true;
                    break;
                }
            } while (m_frmPassWordView.DialogResult != DialogResult.Cancel);
            return bStat;
        }

        public void ShowJitenForm()
        {
            MessageBox.Show("");
        }

        #region IDrawAMOject メンバ

        public void ShowViewMain()
        {
            this.Show();
        }

        public void ShowOtherCity()
        {

        }

        public bool DrawObject(ActiveMap.Map.MapObject.CAMObject am)
        {
            // The map control calls this for objects on client layer 1 while time-correction mode
            // has installed this form as the draw hook.
            int p_EditCityCode = m_RsnCommon.EditCityCode;
            ActiveMap.Map.MapObject.CMapClient cMapClient = m_RsnCommon.GetMapClient( p_EditCityCode );

            int p_CMap_mapID = cMapClient.MapClientID;
            int rij_layerno = m_RsnCommon.GetLayerNo( DataKind.Rij, p_EditCityCode );
            DataKind rijNDataKind = m_RsnCommon.GetDataKind( rij_layerno, m_RsnCommon.EditCityCode );
            CEnvInfo _EnvInfo = m_RsnCommon.EnvInfo;

            // Layer-1 text is drawn white on slate blue.
            if( am.Type == FigureType.TEXT && am.ULayerObject.LayerNo == 1 )
            {
                CUText cut = am.ULayerObject as CUText;
                if (cut == null) { return false; }
                //地番欄表示
                cut.BackColor = System.Drawing.Color.MediumSlateBlue;
                cut.ForeColor = System.Drawing.Color.White;

                return true;
            }

            // Objects whose city code is missing from DispMapCodes are hidden.
            if (m_RsnCommon.DispMapCodes[am.ULayerObject.Flag] == null) {
                am.Visible = false;
                return true;
            }
            // Objects of the edit city are checked against the bDisp flags, and objects of other
            // cities against the bDispOther flags. The data kind tested is the one GetDataKind
            // gives for the edit city's Rij layer, computed once above, not a kind taken from am.
            if( am.ULayerObject.Flag == m_RsnCommon.EditCityCode )
            {
                //選択市区町村の場合

                switch( rijNDataKind )
                {
                    case DataKind.Rsn:
                        if (_EnvInfo.bDispRsn == false) {
                            am.Visible = false;
                            return true;
                        }
                        break;

                    case DataKind.Hjn:
                        if (_EnvInfo.bDispHjn == false) {
                            am.Visible = false;
                            return true;
                        }
                        break;

                    case DataKind.Rij:
                        if (_EnvInfo.bDispRij == false) {
                            am.Visible = false;
                            return true;
                        }
                        break;

                    case DataKind.Tika:
                        if (_EnvInfo.bDispTika == false) {
                            am.Visible = false;
                            return true;
                        }
                        break;

                    case DataKind.Szk:
                        if (_EnvInfo.bDispSzk == false) {
                            am.Visible = false;
                            return true;
                        }
                        break;

                    case DataKind.Bairitu:
                        if (_EnvInfo.bDispBai == false) {
                            am.Visible = false;
                            return true;
                        }
                        break;
                }
            }
            else
            {
                //他地区の場合

                switch( rijNDataKind )
                {
                    case DataKind.Rsn:
                        if( _EnvInfo.bDispOtherRsn == false )
                        {
                            am.Visible = false;
                            return true;
                        }
                        break;

                    case DataKind.Hjn:
                        if( _EnvInfo.bDispOtherHjn == false )
                        {
                            am.Visible = false;
                            return true;
                        }
                        break;

                    case DataKind.Rij:
                        if( _EnvInfo.bDispOtherRij == false )
                        {
                            am.Visible = false;
                            return true;
                        }
                        break;

                    case DataKind.Tika:
                        if( _EnvInfo.bDispOtherTika == false )
                        {
                            am.Visible = false;
                            return true;
                        }
                        break;

                    case DataKind.Szk:
                        if( _EnvInfo.bDispOtherSzk == false )
                        {
                            am.Visible = false;
                            return true;
                        }
                        break;

                    case DataKind.Bairitu:
                        if( _EnvInfo.bDispOtherBai == false )
                        {
                            am.Visible = false;
                            return true;
                        }
                        break;
                }
            }

            // Returns true after it has hidden or recoloured the object, and false when it left
            // the object alone.
            return false;

        }

        #endregion

        #region メインフォームに対する制御

        /// <summary>
        /// These interface members do nothing in the view window.
        /// </summary>
        public bool CloseSubMap()
        {
            return false;
        }

        public void ShowSubMap()
        {            
        }

        /// <summary>
        /// メニュー操作　ビュー画面では実装なし
        /// </summary>
        public void SetMenuEnabled(bool bEnabled)
        {
            return;
        }

        /// <summary>
        /// メニュー操作　ビュー画面では実装なし
        /// </summary>
        public void SetMenuSimMode(bool bSim )
        {
            return;
        }


        /// <summary>
        /// 色分け解除イベント(このスレッドに通知が来る)
        /// </summary>
        public void EndColoring()
        { 
        }

        /// <summary>
        /// メニュー操作有効無効判定
        /// </summary>
        public void SetMenuEnabledForColorling( bool bFlag )
        {
        }

        #endregion 

        public void SetMenuEnabledForColorlingSelectRij(bool bFlag)
        {
        }

        /// <summary>
        /// 終了イベントハンドラ
        /// </summary>
        private void CDrawJiten_EndDrawJiten( object sender, System.EventArgs e )
        {
            // When time-correction drawing ends, the map colours and the similar-area layer
            // display are restored.
            DrawOriginal();
            SetRijDisp();
        }

        /// <summary>
        /// SQLの接続切断
        /// </summary>
        public void DisConnect() {
            m_RsnCommon.Disconnect();
        }

        /// <summary>
        /// Orders tab pages by ascending TabIndex for ChangeTabPage, so tbpSzk (2) sorts after
        /// tbpHjn (1). Both arguments must be TabPages.
        /// </summary>
        public class TabComparer : System.Collections.IComparer {

            #region IComparer メンバ

            public int Compare(object x, object y) {
                System.Windows.Forms.TabPage left = x as System.Windows.Forms.TabPage;
                System.Windows.Forms.TabPage right = y as System.Windows.Forms.TabPage;

                if (left.TabIndex > right.TabIndex) {
                    return 1;
                } else if (left.TabIndex == right.TabIndex) {
                    return 0;
                } else {
                    return -1;
                }
            }
            #endregion
        }
    }
}
