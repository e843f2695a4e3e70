/*
 * Dialog that sets up and runs split-sheet printing of the map through the CRsnPrinter helper
 * built around amPrinter1. The legend type radios pick the paper list (landscape or portrait) and
 * the title wording, and the split radios pick how the sheets are computed. The cut button
 * computes the sheets: the zero split type does it at once, while area split waits for a rectangle
 * picked on the map, which arrives through pMapCtrl_SelectItemResult. Both routes end in
 * SetSplitRect, which fills the sheet list. Print and preview then work on the whole area or on
 * the chosen sheets. Display flags copied in the constructor are written back when the form
 * closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;

namespace Rsn.UIForm
{
    /// <summary>
    /// Dialog that owns the print helper and the selection rectangle for one split-printing
    /// session; it is torn down through frmPrintEx_Closed.
    /// </summary>
    public class frmPrintEx : Form
    {
        public GroupBox Frame1;
        
        public RadioButton Opn_Sozok;
        
        public RadioButton Opn_Kotei;
        
        public TextBox txt_PntTitle;
        
        public GroupBox fm_Title;
        
        private Label label1;
        
        private Label label2;
        
        private Button btnPrev;
        
        private Button btnClose;
        
        private Button btnPrint;
        
        private Button btnSetPrinter;
        
        private TextBox txt_paperName;
        
        private TextBox txt_Prinname;
        
        private GroupBox grpPrint;
        
        private GroupBox groupBox1;

        private ComboBox cboZoom;

        private IContainer components = null;

        private Button btnCut;
        
        private RadioButton rdoAll;
        
        private RadioButton rdoSelect;
        
        private GroupBox groupBox2;
        
        private Button btnSelect;
        
        private Button btnAllselect;
        
        private ComboBox cboPeper;
        
        private Button btnKaijyo;
        
        private Label label3;
        
        private System.Windows.Forms.Label label4;
        
        private Label label5;
        
        private ActiveMap.Map.MapObject.AmPrinter amPrinter1;
        
        private CheckedListBox CutKuwariListBox;
        
        private Button btnJump;
        
        /// <summary>
        /// Print helper bound to amPrinter1 and the shared map control; it holds the computed
        /// sheets (m_CutItems), the titles and the count of sheets to print.
        /// </summary>
        private CRsnPrinter m_cPrin;
        
        /// <summary>
        /// Modal wait dialog that exists only while KuwariPrintStart is printing the checked
        /// sheets.
        /// </summary>
        private frmPrintWait m_frmPrintWait;
        
        private CRsnCommon m_Common;
        
        private CEditFigure m_EditFigure;
        
        private GroupBox groupBox3;
        
        private RadioButton rdoCitySplit;
        
        private RadioButton rdoAreaSplit;
        
        /// <summary>
        /// Copy of the six display flags taken in the constructor, so DispDefChage can put them
        /// back on close.
        /// </summary>
        private CEnvInfo m_EnvInfo;
        
        /// <summary>
        /// Starts at the zero value of PrintSplitType, because the designer checks rdoCitySplit
        /// before its handler is attached. btnCut_Click and SetSplitRect test against that zero
        /// value.
        /// </summary>
        private PrintSplitType m_SplitType;
        
        /// <summary>
        /// Rectangle shape picked on the map in area-split mode. Print and preview hide it while
        /// they run, and a new cut or a change of split type clears it.
        /// </summary>
        private CAMObject m_RectObject;
        
        /// <summary>
        /// Scale text captured when a split is accepted, so titles match the split rather than
        /// later edits to cboZoom.
        /// </summary>
        private string m_titleScale = "";
        
        /// <summary>
        /// Paper text captured with m_titleScale for the whole-area title line.
        /// </summary>
        private string m_titlePaper = "";
        
        /// <summary>
        /// The helper is created after InitializeComponent because it needs amPrinter1, which that
        /// method builds. The disabled groupBox2 and the landscape paper list match the designer
        /// defaults of rdoAll and Opn_Kotei.
        /// </summary>
        public frmPrintEx(CEditFigure EditFigure)
        {
            this.InitializeComponent();
            this.m_cPrin = new CRsnPrinter(this.amPrinter1, CRsnCommon.pMapCtrl, CRsnPrinter.PrinModeEnum.KuwariPrintmode);
            this.m_EnvInfo = new CEnvInfo();
            this.m_EnvInfo.bDispTika = EditFigure.RsnCommon.EnvInfo.bDispTika;
            this.m_EnvInfo.bDispBai = EditFigure.RsnCommon.EnvInfo.bDispBai;
            this.m_EnvInfo.bDispSzk = EditFigure.RsnCommon.EnvInfo.bDispSzk;
            this.m_EnvInfo.bDispHjn = EditFigure.RsnCommon.EnvInfo.bDispHjn;
            this.m_EnvInfo.bDispRij = EditFigure.RsnCommon.EnvInfo.bDispRij;
            this.m_EnvInfo.bDispRsn = EditFigure.RsnCommon.EnvInfo.bDispRsn;
            this.txt_Prinname.Text = this.amPrinter1.DeviceName;
            this.txt_paperName.Text = this.amPrinter1.PaperName;
            this.m_cPrin.SetZoomCboText(this.cboZoom);
            this.groupBox2.Enabled = false;
            this.SetCboPeper(true);
            this.m_EditFigure = EditFigure;
            this.m_Common = EditFigure.RsnCommon;
            this.m_cPrin.SetEditFigure(this.m_EditFigure);
            this.m_cPrin.SetRsnCommon(this.m_Common);
        }
        
        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Designer layout. Each default radio (Opn_Kotei, rdoAll, rdoCitySplit) is checked before
        /// its CheckedChanged handler is attached, so none of those handlers run while the form is
        /// built.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Frame1 = new System.Windows.Forms.GroupBox();
            this.Opn_Kotei = new System.Windows.Forms.RadioButton();
            this.Opn_Sozok = new System.Windows.Forms.RadioButton();
            this.txt_PntTitle = new System.Windows.Forms.TextBox();
            this.fm_Title = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnSetPrinter = new System.Windows.Forms.Button();
            this.txt_paperName = new System.Windows.Forms.TextBox();
            this.txt_Prinname = new System.Windows.Forms.TextBox();
            this.grpPrint = new System.Windows.Forms.GroupBox();
            this.rdoAll = new System.Windows.Forms.RadioButton();
            this.rdoSelect = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cboPeper = new System.Windows.Forms.ComboBox();
            this.btnCut = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cboZoom = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnJump = new System.Windows.Forms.Button();
            this.CutKuwariListBox = new System.Windows.Forms.CheckedListBox();
            this.btnKaijyo = new System.Windows.Forms.Button();
            this.btnAllselect = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.amPrinter1 = new ActiveMap.Map.MapObject.AmPrinter(this.components);
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rdoCitySplit = new System.Windows.Forms.RadioButton();
            this.rdoAreaSplit = new System.Windows.Forms.RadioButton();
            this.Frame1.SuspendLayout();
            this.fm_Title.SuspendLayout();
            this.grpPrint.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // Frame1
            // 
            this.Frame1.BackColor = System.Drawing.SystemColors.Control;
            this.Frame1.Controls.Add(this.Opn_Kotei);
            this.Frame1.Controls.Add(this.Opn_Sozok);
            this.Frame1.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.Location = new System.Drawing.Point(8, 8);
            this.Frame1.Name = "Frame1";
            this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame1.Size = new System.Drawing.Size(304, 40);
            this.Frame1.TabIndex = 1;
            this.Frame1.TabStop = false;
            this.Frame1.Text = "凡例タイプ";
            this.Frame1.Enter += new System.EventHandler(this.Frame1_Enter);
            // 
            // Opn_Kotei
            // 
            this.Opn_Kotei.BackColor = System.Drawing.SystemColors.Control;
            this.Opn_Kotei.Checked = true;
            this.Opn_Kotei.Cursor = System.Windows.Forms.Cursors.Default;
            this.Opn_Kotei.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Opn_Kotei.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Opn_Kotei.Location = new System.Drawing.Point(34, 16);
            this.Opn_Kotei.Name = "Opn_Kotei";
            this.Opn_Kotei.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Opn_Kotei.Size = new System.Drawing.Size(102, 22);
            this.Opn_Kotei.TabIndex = 1;
            this.Opn_Kotei.TabStop = true;
            this.Opn_Kotei.Text = "固定資産税";
            this.Opn_Kotei.UseVisualStyleBackColor = false;
            this.Opn_Kotei.CheckedChanged += new System.EventHandler(this.Opn_Kotei_CheckedChanged);
            // 
            // Opn_Sozok
            // 
            this.Opn_Sozok.BackColor = System.Drawing.SystemColors.Control;
            this.Opn_Sozok.Cursor = System.Windows.Forms.Cursors.Default;
            this.Opn_Sozok.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Opn_Sozok.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Opn_Sozok.Location = new System.Drawing.Point(166, 16);
            this.Opn_Sozok.Name = "Opn_Sozok";
            this.Opn_Sozok.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Opn_Sozok.Size = new System.Drawing.Size(85, 20);
            this.Opn_Sozok.TabIndex = 2;
            this.Opn_Sozok.TabStop = true;
            this.Opn_Sozok.Text = "相続税";
            this.Opn_Sozok.UseVisualStyleBackColor = false;
            this.Opn_Sozok.CheckedChanged += new System.EventHandler(this.Opn_Sozok_CheckedChanged);
            // 
            // txt_PntTitle
            // 
            this.txt_PntTitle.AcceptsReturn = true;
            this.txt_PntTitle.BackColor = System.Drawing.SystemColors.Window;
            this.txt_PntTitle.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txt_PntTitle.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txt_PntTitle.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txt_PntTitle.Location = new System.Drawing.Point(10, 22);
            this.txt_PntTitle.MaxLength = 25;
            this.txt_PntTitle.Name = "txt_PntTitle";
            this.txt_PntTitle.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txt_PntTitle.Size = new System.Drawing.Size(286, 22);
            this.txt_PntTitle.TabIndex = 4;
            // 
            // fm_Title
            // 
            this.fm_Title.BackColor = System.Drawing.SystemColors.Control;
            this.fm_Title.Controls.Add(this.txt_PntTitle);
            this.fm_Title.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.fm_Title.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fm_Title.Location = new System.Drawing.Point(8, 56);
            this.fm_Title.Name = "fm_Title";
            this.fm_Title.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fm_Title.Size = new System.Drawing.Size(304, 53);
            this.fm_Title.TabIndex = 4;
            this.fm_Title.TabStop = false;
            this.fm_Title.Text = "印刷タイトル";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 361);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 16);
            this.label1.TabIndex = 38;
            this.label1.Text = "用紙種類";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 385);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 16);
            this.label2.TabIndex = 39;
            this.label2.Text = "プリンタ名";
            // 
            // btnPrev
            // 
            this.btnPrev.Location = new System.Drawing.Point(32, 409);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(136, 20);
            this.btnPrev.TabIndex = 37;
            this.btnPrev.Text = "プレビュー";
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(32, 433);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(136, 20);
            this.btnClose.TabIndex = 36;
            this.btnClose.Text = "閉じる";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(168, 409);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(136, 20);
            this.btnPrint.TabIndex = 35;
            this.btnPrint.Text = "印刷";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnSetPrinter
            // 
            this.btnSetPrinter.Location = new System.Drawing.Point(168, 433);
            this.btnSetPrinter.Name = "btnSetPrinter";
            this.btnSetPrinter.Size = new System.Drawing.Size(136, 20);
            this.btnSetPrinter.TabIndex = 34;
            this.btnSetPrinter.Text = "プリンターの設定";
            this.btnSetPrinter.Click += new System.EventHandler(this.btnSetPrinter_Click);
            // 
            // txt_paperName
            // 
            this.txt_paperName.Location = new System.Drawing.Point(80, 353);
            this.txt_paperName.Name = "txt_paperName";
            this.txt_paperName.ReadOnly = true;
            this.txt_paperName.Size = new System.Drawing.Size(216, 19);
            this.txt_paperName.TabIndex = 33;
            this.txt_paperName.Text = "textBox2";
            this.txt_paperName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txt_Prinname
            // 
            this.txt_Prinname.Location = new System.Drawing.Point(80, 385);
            this.txt_Prinname.Name = "txt_Prinname";
            this.txt_Prinname.ReadOnly = true;
            this.txt_Prinname.Size = new System.Drawing.Size(216, 19);
            this.txt_Prinname.TabIndex = 32;
            this.txt_Prinname.Text = "textBox1";
            this.txt_Prinname.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // grpPrint
            // 
            this.grpPrint.BackColor = System.Drawing.Color.Transparent;
            this.grpPrint.Controls.Add(this.rdoAll);
            this.grpPrint.Controls.Add(this.rdoSelect);
            this.grpPrint.ForeColor = System.Drawing.Color.Blue;
            this.grpPrint.Location = new System.Drawing.Point(8, 112);
            this.grpPrint.Name = "grpPrint";
            this.grpPrint.Size = new System.Drawing.Size(304, 40);
            this.grpPrint.TabIndex = 40;
            this.grpPrint.TabStop = false;
            this.grpPrint.Text = "印刷方法";
            // 
            // rdoAll
            // 
            this.rdoAll.BackColor = System.Drawing.Color.Transparent;
            this.rdoAll.Checked = true;
            this.rdoAll.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoAll.ForeColor = System.Drawing.Color.DarkViolet;
            this.rdoAll.Location = new System.Drawing.Point(30, 18);
            this.rdoAll.Name = "rdoAll";
            this.rdoAll.Size = new System.Drawing.Size(104, 18);
            this.rdoAll.TabIndex = 5;
            this.rdoAll.TabStop = true;
            this.rdoAll.Text = "全域印刷";
            this.rdoAll.UseVisualStyleBackColor = false;
            this.rdoAll.CheckedChanged += new System.EventHandler(this.rdoAll_CheckedChanged);
            // 
            // rdoSelect
            // 
            this.rdoSelect.BackColor = System.Drawing.Color.Transparent;
            this.rdoSelect.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoSelect.ForeColor = System.Drawing.Color.DarkViolet;
            this.rdoSelect.Location = new System.Drawing.Point(152, 18);
            this.rdoSelect.Name = "rdoSelect";
            this.rdoSelect.Size = new System.Drawing.Size(130, 18);
            this.rdoSelect.TabIndex = 4;
            this.rdoSelect.Text = "分割位置指定印刷";
            this.rdoSelect.UseVisualStyleBackColor = false;
            this.rdoSelect.CheckedChanged += new System.EventHandler(this.rdoSelect_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cboPeper);
            this.groupBox1.Controls.Add(this.btnCut);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cboZoom);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.ForeColor = System.Drawing.Color.Blue;
            this.groupBox1.Location = new System.Drawing.Point(8, 209);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(128, 136);
            this.groupBox1.TabIndex = 41;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "図割基準";
            // 
            // cboPeper
            // 
            this.cboPeper.Location = new System.Drawing.Point(8, 80);
            this.cboPeper.Name = "cboPeper";
            this.cboPeper.Size = new System.Drawing.Size(112, 20);
            this.cboPeper.TabIndex = 2;
            this.cboPeper.Text = "comboBox1";
            // 
            // btnCut
            // 
            this.btnCut.Location = new System.Drawing.Point(8, 104);
            this.btnCut.Name = "btnCut";
            this.btnCut.Size = new System.Drawing.Size(112, 24);
            this.btnCut.TabIndex = 1;
            this.btnCut.Text = "図郭割図";
            this.btnCut.Click += new System.EventHandler(this.btnCut_Click);
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(8, 64);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 16);
            this.label4.TabIndex = 4;
            this.label4.Text = "用紙サイズ";
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(8, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 16);
            this.label3.TabIndex = 3;
            this.label3.Text = "縮尺";
            // 
            // cboZoom
            // 
            this.cboZoom.Location = new System.Drawing.Point(8, 32);
            this.cboZoom.Name = "cboZoom";
            this.cboZoom.Size = new System.Drawing.Size(112, 20);
            this.cboZoom.TabIndex = 0;
            this.cboZoom.Text = "comboBox1";
            // 
            // label5
            // 
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(8, 104);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(112, 24);
            this.label5.TabIndex = 5;
            this.label5.Text = "※現在の用紙サイズ基準に区割りします。";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnJump);
            this.groupBox2.Controls.Add(this.CutKuwariListBox);
            this.groupBox2.Controls.Add(this.btnKaijyo);
            this.groupBox2.Controls.Add(this.btnAllselect);
            this.groupBox2.Controls.Add(this.btnSelect);
            this.groupBox2.ForeColor = System.Drawing.Color.Blue;
            this.groupBox2.Location = new System.Drawing.Point(144, 209);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(168, 136);
            this.groupBox2.TabIndex = 43;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "位置選択";
            // 
            // btnJump
            // 
            this.btnJump.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnJump.Location = new System.Drawing.Point(96, 16);
            this.btnJump.Name = "btnJump";
            this.btnJump.Size = new System.Drawing.Size(64, 32);
            this.btnJump.TabIndex = 4;
            this.btnJump.Text = "地図　　ジャンプ";
            this.btnJump.Click += new System.EventHandler(this.btnJump_Click);
            // 
            // CutKuwariListBox
            // 
            this.CutKuwariListBox.Location = new System.Drawing.Point(8, 16);
            this.CutKuwariListBox.Name = "CutKuwariListBox";
            this.CutKuwariListBox.Size = new System.Drawing.Size(80, 116);
            this.CutKuwariListBox.TabIndex = 3;
            // 
            // btnKaijyo
            // 
            this.btnKaijyo.Location = new System.Drawing.Point(96, 96);
            this.btnKaijyo.Name = "btnKaijyo";
            this.btnKaijyo.Size = new System.Drawing.Size(64, 24);
            this.btnKaijyo.TabIndex = 2;
            this.btnKaijyo.Text = "全解除";
            this.btnKaijyo.Click += new System.EventHandler(this.btnKaijyo_Click);
            // 
            // btnAllselect
            // 
            this.btnAllselect.Location = new System.Drawing.Point(96, 64);
            this.btnAllselect.Name = "btnAllselect";
            this.btnAllselect.Size = new System.Drawing.Size(64, 24);
            this.btnAllselect.TabIndex = 1;
            this.btnAllselect.Text = "全選択";
            this.btnAllselect.Click += new System.EventHandler(this.btnAllselect_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(96, 16);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(64, 24);
            this.btnSelect.TabIndex = 0;
            this.btnSelect.Text = "位置選択";
            // 
            // amPrinter1
            // 
            this.amPrinter1.AreaPrintFit = false;
            this.amPrinter1.CoordinateType = ActiveMap.Map.MapObject.AMPrintCoordinateType.apctVisibleRect;
            this.amPrinter1.DocumentName = "地図印刷";
            this.amPrinter1.Kei = ((byte)(1));
            this.amPrinter1.MapAngle = 0F;
            this.amPrinter1.MapAngleMode = false;
            this.amPrinter1.MapHeight = 0;
            this.amPrinter1.MapScale = 1000;
            this.amPrinter1.MapView = null;
            this.amPrinter1.MapWidth = 0;
            this.amPrinter1.MapX = 0;
            this.amPrinter1.MapY = 0;
            this.amPrinter1.MarginBottom = 10;
            this.amPrinter1.MarginLeft = 10;
            this.amPrinter1.MarginRight = 10;
            this.amPrinter1.MarginTop = 10;
            this.amPrinter1.PreviewShowInTaskbar = true;
            this.amPrinter1.PrintMapVertices = null;
            this.amPrinter1.PrintType = ActiveMap.Map.MapObject.AMPrintType.aptPrinterDLG;
            this.amPrinter1.prtDialogType = ActiveMap.Map.MapObject.AMPrintDialogType.aptdDEFAULT;
            this.amPrinter1.RealPrint = false;
            this.amPrinter1.SizePrintDisplay = false;
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.Transparent;
            this.groupBox3.Controls.Add(this.rdoCitySplit);
            this.groupBox3.Controls.Add(this.rdoAreaSplit);
            this.groupBox3.ForeColor = System.Drawing.Color.Blue;
            this.groupBox3.Location = new System.Drawing.Point(8, 158);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(304, 40);
            this.groupBox3.TabIndex = 44;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "分割方法";
            // 
            // rdoCitySplit
            // 
            this.rdoCitySplit.BackColor = System.Drawing.Color.Transparent;
            this.rdoCitySplit.Checked = true;
            this.rdoCitySplit.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoCitySplit.ForeColor = System.Drawing.Color.DarkViolet;
            this.rdoCitySplit.Location = new System.Drawing.Point(30, 18);
            this.rdoCitySplit.Name = "rdoCitySplit";
            this.rdoCitySplit.Size = new System.Drawing.Size(104, 18);
            this.rdoCitySplit.TabIndex = 5;
            this.rdoCitySplit.TabStop = true;
            this.rdoCitySplit.Text = "管内分割";
            this.rdoCitySplit.UseVisualStyleBackColor = false;
            this.rdoCitySplit.CheckedChanged += new System.EventHandler(this.rdoCitySplit_CheckedChanged);
            // 
            // rdoAreaSplit
            // 
            this.rdoAreaSplit.BackColor = System.Drawing.Color.Transparent;
            this.rdoAreaSplit.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoAreaSplit.ForeColor = System.Drawing.Color.DarkViolet;
            this.rdoAreaSplit.Location = new System.Drawing.Point(152, 18);
            this.rdoAreaSplit.Name = "rdoAreaSplit";
            this.rdoAreaSplit.Size = new System.Drawing.Size(130, 18);
            this.rdoAreaSplit.TabIndex = 4;
            this.rdoAreaSplit.Text = "範囲指定分割";
            this.rdoAreaSplit.UseVisualStyleBackColor = false;
            this.rdoAreaSplit.CheckedChanged += new System.EventHandler(this.rdoAreaSplit_CheckedChanged);
            // 
            // frmPrintEx
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(320, 461);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.txt_Prinname);
            this.Controls.Add(this.txt_paperName);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpPrint);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnSetPrinter);
            this.Controls.Add(this.fm_Title);
            this.Controls.Add(this.Frame1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPrintEx";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "管内分割印刷";
            this.Load += new System.EventHandler(this.frmPrintEx_Load);
            this.Closed += new System.EventHandler(this.frmPrintEx_Closed);
            this.Frame1.ResumeLayout(false);
            this.fm_Title.ResumeLayout(false);
            this.fm_Title.PerformLayout();
            this.grpPrint.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        /// <summary>
        /// Opens the printer dialog through amPrinter1, then refreshes the read-only printer and
        /// paper boxes with whatever device and paper are now set.
        /// </summary>
        private void btnSetPrinter_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                this.amPrinter1.SetPrinter();
                this.txt_Prinname.Text = this.amPrinter1.DeviceName;
                this.txt_paperName.Text = this.amPrinter1.PaperName;
            }
            catch (Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }
        }
        
        /// <summary>
        /// Resets the split type before closing; the Closed handler then disposes the helper and
        /// restores the display flags.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.m_SplitType = PrintSplitType.None;
            this.Close();
        }
        
        /// <summary>
        /// Stops early if the scale text or the printer fails the helper's checks. Otherwise it
        /// drops any earlier split and rectangle. With the zero split type the split is computed at
        /// once over no rectangle. Otherwise the helper enters rectangle mode, and the split is
        /// finished later by pMapCtrl_SelectItemResult.
        /// </summary>
        private void btnCut_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.m_cPrin.CheckScale(this.cboZoom.Text))
                {
                    return;
                }
                // 印刷するプリンタの有無を調べる
                if (!this.m_cPrin.CheckUsedPrinter())
                {
                    return;
                }
                this.CutKuwariListBox.Items.Clear();
                this.m_cPrin.PrintRectCancel();
                this.m_RectObject = null;
                if (this.m_SplitType == 0)
                {
                    this.SetSplitRect(null);
                }
                else
                {
                    this.m_Common.SetMainText("分割範囲を指定してください。");
                    this.m_cPrin.PrintRectMode();
                }
            }
            catch (Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }
        }
        
        /// <summary>
        /// GetKuwariCalcEx returns the sheet count for the chosen paper, split type and rectangle
        /// (null when not area-split). A count of 0 is refused. For the zero split type a count of
        /// 1 is also refused as too large a scale. Any other count is confirmed by the user; for
        /// example, Val = 6 asks "区割り数 6個". Exceptions are rethrown so each caller's handler shows
        /// them.
        /// </summary>
        private void SetSplitRect(CIRect rt)
        {
            try
            {
                int Val = this.m_cPrin.GetKuwariCalcEx(this.cboPeper.SelectedItem.ToString(), this.m_SplitType, rt);
                if ((Val == 0))
                {
                    MessageBox.Show("縮尺にあった用紙の区割りができません。", this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    this.CutKuwariListBox.Items.Clear();
                    this.m_cPrin.PrintRectCancel();
                    this.m_RectObject = null;
                    return;
                }
                else if (((this.m_SplitType == 0)
                            && (Val == 1)))
                {
                    MessageBox.Show("縮尺にあった用紙の区割りができません。\n縮尺が大きすぎます。", this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    this.CutKuwariListBox.Items.Clear();
                    this.m_cPrin.PrintRectCancel();
                    this.m_RectObject = null;
                    return;
                }
                string MsgStr = string.Format("区割り数 {0}個  よろしいですか？", Val);
                if ((MessageBox.Show(MsgStr, this.Text, System.Windows.Forms.MessageBoxButtons.YesNo
                                , System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes))
                {
                    this.m_Common.SetMainText("区割り処理中");
                    // Lets the status text paint before the split is drawn.
                    System.Windows.Forms.Application.DoEvents();
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    this.CutKuwariListBox.Items.Clear();
                    // 区割りの表示
                    this.m_cPrin.KuwariDraw();
                    // タイトル用の用紙・縮尺を取得
                    this.m_titlePaper = this.cboPeper.Text;
                    this.m_titleScale = this.cboZoom.Text;
                    // 区割り数分のリストボックスを作成
                    for (int i = 1; (i <= this.m_cPrin.m_CutItems.Count); i++)
                    {
                        // One unchecked entry per computed sheet, named from 1. For example, with
                        // 6 sheets the list holds No1 to No6, and list index i stands for sheet
                        // i+1.
                        this.CutKuwariListBox.Items.Add("No" + i.ToString(), false);
                    }
                    // 先頭を選択
                    this.CutKuwariListBox.SetSelected(0, true);
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    this.m_Common.SetMainText("");
                    this.Invalidate();
                    this.Update();
                }
                else
                {
                    this.CutKuwariListBox.Items.Clear();
                    this.m_cPrin.PrintRectCancel();
                    this.m_RectObject = null;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Disposes the helper and restores the display flags copied in the constructor.
        /// </summary>
        private void frmPrintEx_Closed(object sender, EventArgs e)
        {
            this.m_cPrin.Dispose();
            this.DispDefChage();
        }
        
        private void Frame1_Enter(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// Titles are set first because the helper reads them when rendering. The area rectangle is
        /// hidden during the preview and shown again afterwards. Whole-area mode passes 0.
        /// Selective mode passes the selected entry as a 1-based sheet number and stores the
        /// checked count in m_PritNum.
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            try
            {
                this.SetPrintTitle();
                if ((this.m_RectObject != null))
                {
                    this.m_RectObject.Visible = false;
                    CRsnCommon.pMapCtrl.FillItem(this.m_RectObject);
                    CRsnCommon.pMapCtrl.InvalidateCtrl();
                }
                if (this.rdoAll.Checked)
                {
                    this.m_cPrin.Preview_Kuwari(0);
                }
                else
                {
                    this.m_cPrin.m_PritNum = this.CutKuwariListBox.CheckedIndices.Count;
                    this.m_cPrin.Preview_Kuwari((this.CutKuwariListBox.SelectedIndex + 1));
                }
                if ((this.m_RectObject != null))
                {
                    CRsnCommon.pMapCtrl.ClearFillItem(this.m_RectObject);
                    this.m_RectObject.Visible = true;
                    CRsnCommon.pMapCtrl.InvalidateCtrl();
                }
            }
            catch (Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }
        }
        
        /// <summary>
        /// Same hide, print and restore sequence as preview. Whole-area mode prints directly with
        /// 0, while selective mode goes through the checks and confirmation in KuwariPrintStart.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                this.SetPrintTitle();
                if ((this.m_RectObject != null))
                {
                    this.m_RectObject.Visible = false;
                    CRsnCommon.pMapCtrl.FillItem(this.m_RectObject);
                    CRsnCommon.pMapCtrl.InvalidateCtrl();
                }
                if (this.rdoAll.Checked)
                {
                    this.m_cPrin.Print_Kuwari(0);
                }
                else
                {
                    this.m_cPrin.m_PritNum = this.CutKuwariListBox.CheckedIndices.Count;
                    this.KuwariPrintStart();
                }
                if ((this.m_RectObject != null))
                {
                    CRsnCommon.pMapCtrl.ClearFillItem(this.m_RectObject);
                    this.m_RectObject.Visible = true;
                    CRsnCommon.pMapCtrl.InvalidateCtrl();
                }
            }
            catch (Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }
        }
        
        /// <summary>
        /// Sheet selection is only meaningful for selective printing.
        /// </summary>
        private void rdoAll_CheckedChanged(object sender, EventArgs e)
        {
            this.groupBox2.Enabled = false;
        }
        
        private void rdoSelect_CheckedChanged(object sender, EventArgs e)
        {
            this.groupBox2.Enabled = true;
        }
        
        /// <summary>
        /// Places the dialog at the position supplied by CRsnCommon.
        /// </summary>
        private void frmPrintEx_Load(object sender, EventArgs e)
        {
            this.DispChange();
            this.Location = CRsnCommon.GetLocation();
            this.rdoCitySplit.Tag = PrintSplitType.CitySplit;
            this.rdoAreaSplit.Tag = PrintSplitType.AreaSplit;
        }
        
        /// <summary>
        /// Checks every sheet entry; with no split, the loop runs zero times.
        /// </summary>
        private void btnAllselect_Click(object sender, EventArgs e)
        {
            for (int i = 0; i <= (this.CutKuwariListBox.Items.Count - 1); i++)
            {
                this.CutKuwariListBox.SetItemChecked(i, true);
            }
        }
        
        /// <summary>
        /// Unchecks every sheet entry.
        /// </summary>
        private void btnKaijyo_Click(object sender, EventArgs e)
        {
            for (int i = 0; i <= (this.CutKuwariListBox.Items.Count - 1); i++)
            {
                this.CutKuwariListBox.SetItemChecked(i, false);
            }
        }
        
        /// <summary>
        /// Does nothing before a split exists. Otherwise it centres the map on the selected sheet,
        /// passing it as a 1-based number.
        /// </summary>
        private void btnJump_Click(object sender, EventArgs e)
        {
            if ((this.CutKuwariListBox.Items.Count == 0))
            {
                return;
            }
            try
            {
                this.m_cPrin.JumpItem((this.CutKuwariListBox.SelectedIndex + 1));
            }
            catch (Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }
        }
        
        /// <summary>
        /// Refuses to print when there is no split or no checked sheet, or when the helper rejects
        /// the first sheet's margins. The user then confirms the count; for example, 3 checked
        /// sheets asks "3枚 印刷…". The modal wait dialog gets the helper and the list box, and it is
        /// disposed once it closes.
        /// </summary>
        private void KuwariPrintStart()
        {
            // 図郭割りがされていない場合
            if ((this.CutKuwariListBox.Items.Count == 0))
            {
                MessageBox.Show("図郭割がされていません。", this.Text, System.Windows.Forms.MessageBoxButtons.OK
                                , System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }
            // チェックボックスがひとつもチェックされてない場合
            if ((this.CutKuwariListBox.CheckedItems.Count == 0))
            {
                MessageBox.Show("区郭がひとつもチェックされていません。", this.Text, System.Windows.Forms.MessageBoxButtons.OK
                                , System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }
            // １枚目の印刷領域をチェック
            if ((this.m_cPrin.SetOneKuwariPaperMargin() == false))
            {
                return;
            }
            if ((MessageBox.Show(string.Format("{0}枚 印刷しますがよろしいですか？", this.CutKuwariListBox.CheckedItems.Count),
                                this.Text, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question)
                            == System.Windows.Forms.DialogResult.Yes))
            {
                // プリンタのキャンセルボタン用に待機ダイアログを表示
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(500);
                this.m_frmPrintWait = new frmPrintWait(this.m_cPrin, this.CutKuwariListBox);
                this.m_frmPrintWait.ShowDialog(this);
                this.m_frmPrintWait.Dispose();
                this.m_frmPrintWait = null;
            }
        }
        
        /// <summary>
        /// The inheritance-tax legend uses portrait paper, so the existing split is dropped. The
        /// title box becomes a year field and m_PrinType is set to true.
        /// </summary>
        private void Opn_Sozok_CheckedChanged(object sender, EventArgs e)
        {
            this.CutKuwariListBox.Items.Clear();
            this.m_cPrin.KuwariClear();
            this.fm_Title.Text = "印刷年度";
            this.txt_PntTitle.Text = "";
            this.SetCboPeper(false);
            this.m_cPrin.m_PrinType = true;
            this.DispChange();
        }
        
        /// <summary>
        /// True loads the landscape sizes A4 to A0, false the portrait ones. Index 0 is always
        /// selected afterwards, so SelectedItem in SetSplitRect is never null.
        /// </summary>
        private void SetCboPeper(bool val)
        {
            this.cboPeper.Items.Clear();
            if (val)
            {
                this.cboPeper.Items.Add("A4横");
                this.cboPeper.Items.Add("A3横");
                this.cboPeper.Items.Add("A1横");
                this.cboPeper.Items.Add("A0横");
            }
            else
            {
                this.cboPeper.Items.Add("A4縦");
                this.cboPeper.Items.Add("A3縦");
                this.cboPeper.Items.Add("A1縦");
                this.cboPeper.Items.Add("A0縦");
            }
            this.cboPeper.SelectedIndex = 0;
        }
        
        /// <summary>
        /// Mirror of Opn_Sozok_CheckedChanged: it drops the split, reloads the landscape paper and
        /// sets m_PrinType to false.
        /// </summary>
        private void Opn_Kotei_CheckedChanged(object sender, EventArgs e)
        {
            this.CutKuwariListBox.Items.Clear();
            this.m_cPrin.KuwariClear();
            this.SetCboPeper(true);
            this.fm_Title.Text = "印刷タイトル";
            this.txt_PntTitle.Text = "";
            this.m_cPrin.m_PrinType = false;
            this.DispChange();
        }
        
        /// <summary>
        /// Writes back the six display flags saved in the constructor, then redraws the user layers
        /// and the map so the restored state shows.
        /// </summary>
        private void DispDefChage()
        {
            this.m_Common.EnvInfo.bDispRsn = this.m_EnvInfo.bDispRsn;
            this.m_Common.EnvInfo.bDispRij = this.m_EnvInfo.bDispRij;
            this.m_Common.EnvInfo.bDispHjn = this.m_EnvInfo.bDispHjn;
            this.m_Common.EnvInfo.bDispSzk = this.m_EnvInfo.bDispSzk;
            this.m_Common.EnvInfo.bDispBai = this.m_EnvInfo.bDispBai;
            this.m_Common.EnvInfo.bDispTika = this.m_EnvInfo.bDispTika;
            this.m_EditFigure.SetULayerDraw();
            this.m_Common.MapCtrl1.InvalidateCtrl();
        }
        
        private void DispChange()
        {
        }
        
        /// <summary>
        /// In whole-area mode the title is fixed text naming the legend type plus the user's text,
        /// and the centre line gives paper and scale from the last accepted split. In selective
        /// mode both legend types use the scale as title and the user's text as the centre line.
        /// For example, a captured scale of 2500 gives "縮尺 1/2500".
        /// </summary>
        private void SetPrintTitle()
        {
            if (this.rdoAll.Checked)
            {
                if (this.Opn_Kotei.Checked)
                {
                    this.m_cPrin.m_title = ("管内図郭割図 路線価公開図（固定資産税）" + this.txt_PntTitle.Text);
                    this.m_cPrin.m_center_title = ("用紙サイズ " + this.m_titlePaper + "　　スケール" + this.m_titleScale);
                }
                else
                {
                    this.m_cPrin.m_title = ("管内図郭割図 路線価公開図（相続税）" + this.txt_PntTitle.Text);
                    this.m_cPrin.m_center_title = ("用紙サイズ " + this.m_titlePaper + "　　スケール" + this.m_titleScale);
                }
            }
            else if (this.Opn_Kotei.Checked)
            {
                this.m_cPrin.m_title = ("縮尺 1/" + this.m_titleScale);
                this.m_cPrin.m_center_title = this.txt_PntTitle.Text;
            }
            else
            {
                this.m_cPrin.m_title = ("縮尺 1/" + this.m_titleScale);
                this.m_cPrin.m_center_title = this.txt_PntTitle.Text;
            }
        }
        
        /// <summary>
        /// Removing the map selection handler stops picked shapes from starting a split; removing a
        /// handler that was never added has no effect.
        /// </summary>
        private void rdoCitySplit_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoCitySplit.Checked)
            {
                this.m_SplitType = PrintSplitType.CitySplit;
                CRsnCommon.pMapCtrl.SelectItemResult -= new SelectItemResultEventHandler(this.pMapCtrl_SelectItemResult);
                this.m_cPrin.SplitType = PrintSplitType.CitySplit;
                this.m_Common.SetMainText("");
                this.m_RectObject = null;
            }
        }
        
        /// <summary>
        /// Removing before adding keeps exactly one subscription, even if this radio is checked
        /// again.
        /// </summary>
        private void rdoAreaSplit_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoAreaSplit.Checked)
            {
                this.m_SplitType = PrintSplitType.AreaSplit;
                CRsnCommon.pMapCtrl.SelectItemResult -= new SelectItemResultEventHandler(this.pMapCtrl_SelectItemResult);
                CRsnCommon.pMapCtrl.SelectItemResult += new SelectItemResultEventHandler(this.pMapCtrl_SelectItemResult);
                this.m_cPrin.SplitType = PrintSplitType.AreaSplit;
                this.m_RectObject = null;
            }
        }
        
        /// <summary>
        /// Acts only while the common mode is Print and area split is active. A picked shape
        /// becomes the split rectangle and is passed to SetSplitRect through its Rect. Any selected
        /// item then triggers a refresh of user layer 150.
        /// </summary>
        private void pMapCtrl_SelectItemResult(object sender, SelectItemResultEventArgs e)
        {
            if ((this.m_Common.Mode != OpMode.Print))
            {
                return;
            }
            if ((this.m_SplitType != PrintSplitType.AreaSplit))
            {
                return;
            }
            if ((e.SelectMode == SelectModeEnum.SelectShape))
            {
                this.m_RectObject = e.SelectItem;
                this.SetSplitRect(e.SelectItem.Rect);
                CRsnCommon.ChangeMouseScroollMode(1);
            }
            if ((e.SelectItem != null))
            {
                CRsnCommon.pMapCtrl.EditUlayer(150, ULayerModeEnum.Reflesh);
            }
        }
    }
}
