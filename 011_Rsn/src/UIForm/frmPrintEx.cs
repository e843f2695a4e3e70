/*
 * Lets the user split a jurisdiction map into sheets at a chosen scale and paper size, then
 * preview or print either the whole area or only the sheets checked in the list. Most printing
 * work is delegated to CRsnPrinter, which shares amPrinter1, the map control and the edit-figure
 * objects with the form. The constructor snapshots six display flags from the shared EnvInfo,
 * DispChange rewrites them to match the legend type on load and on each legend switch, and
 * DispDefChage writes the snapshot back on close. Printing selected sheets needs btnCut to have
 * filled the list first, and titles use the scale and paper recorded at that cut.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;

namespace Rsn.UIForm
{
	/// <summary>
	/// 管内分割印刷フォーム
	/// </summary>
	public class frmPrintEx : System.Windows.Forms.Form
	{
		public System.Windows.Forms.GroupBox Frame1;
		public System.Windows.Forms.RadioButton Opn_Sozok;
		public System.Windows.Forms.RadioButton Opn_Kotei;
		public System.Windows.Forms.TextBox txt_PntTitle;
		public System.Windows.Forms.GroupBox fm_Title;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnPrev;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.Button btnSetPrinter;
		private System.Windows.Forms.TextBox txt_paperName;
		private System.Windows.Forms.TextBox txt_Prinname;
		private System.Windows.Forms.GroupBox grpPrint;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox cboZoom;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnCut;
		private System.Windows.Forms.RadioButton rdoAll;
		private System.Windows.Forms.RadioButton rdoSelect;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button btnSelect;
		private System.Windows.Forms.Button btnAllselect;
		private System.Windows.Forms.ComboBox cboPeper;
		private System.Windows.Forms.Button btnKaijyo;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// Shared with m_cPrin and read directly for the printer and paper names shown in the
		/// read-only boxes.
		/// </summary>
		private AmPrinter amPrinter1;
		private System.Windows.Forms.CheckedListBox CutKuwariListBox;
		private System.Windows.Forms.Button btnJump;

		//印刷用クラス
		private CRsnPrinter m_cPrin;

		//印刷ダイアログ
		private	frmPrintWait	m_frmPrintWait;
		//共通クラス
		private CRsnCommon		m_Common;
		private CEditFigure		m_EditFigure;

		//印刷時の路線価公開の表示設定
		private CEnvInfo		m_EnvInfo;		//地図表示状態一時保存	

		//印刷時のタイトル設定
		private	string	m_titleScale = "";				//縮尺
		/// <summary>
		/// Copied from the combos only when a split is confirmed, so titles reflect the split
		/// conditions even if the combos are edited later; both stay empty until the first split.
		/// </summary>
		private	string	m_titlePaper = "";				//用紙

		/// <summary>
		/// m_cPrin is built before the edit-figure and common objects are handed to it, so those
		/// setter calls at the end must stay after its creation.
		/// </summary>
		public frmPrintEx(CEditFigure EditFigure)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
				
			//印刷用のクラス
			m_cPrin = new CRsnPrinter(amPrinter1,CRsnCommon.pMapCtrl,	CRsnPrinter.PrinModeEnum.KuwariPrintmode);

			//路線価公開の表示設定の一時保存		
			m_EnvInfo = new CEnvInfo();
			// Snapshot of the six display flags, restored by DispDefChage when the form closes.
			m_EnvInfo.bDispTika	= EditFigure.RsnCommon.EnvInfo.bDispTika;
			m_EnvInfo.bDispBai	= EditFigure.RsnCommon.EnvInfo.bDispBai;
			m_EnvInfo.bDispSzk	= EditFigure.RsnCommon.EnvInfo.bDispSzk;
			m_EnvInfo.bDispHjn	= EditFigure.RsnCommon.EnvInfo.bDispHjn;
			m_EnvInfo.bDispRij	= EditFigure.RsnCommon.EnvInfo.bDispRij;
			m_EnvInfo.bDispRsn	= EditFigure.RsnCommon.EnvInfo.bDispRsn;

			//印刷に使われているプリンター
			txt_Prinname.Text = amPrinter1.DeviceName;
			//用紙
			txt_paperName.Text = amPrinter1.PaperName;

			// Fills the scale combo through the printer helper so its choices match what
			// CheckScale accepts.
			m_cPrin.SetZoomCboText(cboZoom);

			//印刷方法－分割位置指定時のコンボボックをオフ
			groupBox2.Enabled = false;
			//用紙の選択
			SetCboPeper(true);
			//区割り表示描く画クラスをここにも
			m_EditFigure	= EditFigure;
			m_Common    = EditFigure.RsnCommon;
			//区割りクラスにもdll内情報を送る
			m_cPrin.SetEditFigure(m_EditFigure);
			m_cPrin.SetRsnCommon(m_Common);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.Frame1.SuspendLayout();
			this.fm_Title.SuspendLayout();
			this.grpPrint.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// Frame1
			// 
			this.Frame1.BackColor = System.Drawing.SystemColors.Control;
			this.Frame1.Controls.Add(this.Opn_Kotei);
			this.Frame1.Controls.Add(this.Opn_Sozok);
			this.Frame1.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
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
			this.Opn_Kotei.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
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
			this.Opn_Sozok.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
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
			this.txt_PntTitle.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt_PntTitle.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txt_PntTitle.Location = new System.Drawing.Point(10, 22);
			this.txt_PntTitle.MaxLength = 25;
			this.txt_PntTitle.Name = "txt_PntTitle";
			this.txt_PntTitle.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txt_PntTitle.Size = new System.Drawing.Size(286, 23);
			this.txt_PntTitle.TabIndex = 4;
			// 
			// fm_Title
			// 
			this.fm_Title.BackColor = System.Drawing.SystemColors.Control;
			this.fm_Title.Controls.Add(this.txt_PntTitle);
			this.fm_Title.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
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
			this.label1.Location = new System.Drawing.Point(16, 312);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 38;
			this.label1.Text = "用紙種類";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 336);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 16);
			this.label2.TabIndex = 39;
			this.label2.Text = "プリンタ名";
			// 
			// btnPrev
			// 
			this.btnPrev.Location = new System.Drawing.Point(32, 360);
			this.btnPrev.Name = "btnPrev";
			this.btnPrev.Size = new System.Drawing.Size(136, 20);
			this.btnPrev.TabIndex = 37;
			this.btnPrev.Text = "プレビュー";
			this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(32, 384);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(136, 20);
			this.btnClose.TabIndex = 36;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnPrint
			// 
			this.btnPrint.Location = new System.Drawing.Point(168, 360);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(136, 20);
			this.btnPrint.TabIndex = 35;
			this.btnPrint.Text = "印刷";
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// btnSetPrinter
			// 
			this.btnSetPrinter.Location = new System.Drawing.Point(168, 384);
			this.btnSetPrinter.Name = "btnSetPrinter";
			this.btnSetPrinter.Size = new System.Drawing.Size(136, 20);
			this.btnSetPrinter.TabIndex = 34;
			this.btnSetPrinter.Text = "プリンターの設定";
			this.btnSetPrinter.Click += new System.EventHandler(this.btnSetPrinter_Click);
			// 
			// txt_paperName
			// 
			this.txt_paperName.Location = new System.Drawing.Point(80, 304);
			this.txt_paperName.Name = "txt_paperName";
			this.txt_paperName.ReadOnly = true;
			this.txt_paperName.Size = new System.Drawing.Size(216, 19);
			this.txt_paperName.TabIndex = 33;
			this.txt_paperName.Text = "textBox2";
			this.txt_paperName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// txt_Prinname
			// 
			this.txt_Prinname.Location = new System.Drawing.Point(80, 336);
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
			this.rdoAll.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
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
			this.rdoSelect.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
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
			this.groupBox1.Location = new System.Drawing.Point(8, 160);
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
			this.groupBox2.Location = new System.Drawing.Point(144, 160);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(168, 136);
			this.groupBox2.TabIndex = 43;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "位置選択";
			// 
			// btnJump
			// 
			this.btnJump.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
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
			this.amPrinter1.CoordinateType = ActiveMap.Map.MapObject.AMPrintCoordinateType.E_CT_XY;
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
			this.amPrinter1.PrintType = ActiveMap.Map.MapObject.AMPrintType.E_DefMap;
			this.amPrinter1.prtDialogType = ActiveMap.Map.MapObject.AMPrintDialogType.E_DTUserSelect;
			this.amPrinter1.RealPrint = false;
			this.amPrinter1.SizePrintDisplay = false;
			// 
			// frmPrintEx
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(320, 413);
			this.ControlBox = false;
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
			this.grpPrint.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// プリンターの設定ボタン
		/// </summary>
		private void btnSetPrinter_Click(object sender, System.EventArgs e)
		{
			// Reloads both boxes after the printer dialog, since the user may change device or
			// paper there.
			try 
			{
				//プリンタの設定
				amPrinter1.SetPagePrinter();

				//プリンター表示
				txt_Prinname.Text = amPrinter1.DeviceName;
				//用紙表示
				txt_paperName.Text = amPrinter1.PaperName;
			}
				
			catch(Exception exc)
			{
				CRsnCommon.ShowErrMessage(exc);
			}
		}

		/// <summary>
		/// 閉じるボタン
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// 区割りボタン
		/// </summary>
		private void btnCut_Click(object sender, System.EventArgs e)
		{
			// Validates scale and printer before splitting; either check returning false aborts
			// silently here.
			try
			{
				//縮尺が変なら入力値を中止
				if(m_cPrin.CheckScale(cboZoom.Text)==false)
					return;

				//印刷に使っているプリンタのデバイス構成が変更されていたらInitDC取り直し
				if(m_cPrin.CheckUsedPrinter()==false)
					return;

				//用紙サイズに合わせて縦横の数を計算していただく
				int	iNum	=  m_cPrin.GetKuwariCalcEx(cboPeper.SelectedItem.ToString(), PrintSplitType.City, null); 
				// Counts of 0 and 1 are both rejected; only two or more sheets proceed to
				// confirmation.
				if(iNum == 0)
				{
					MessageBox.Show("縮尺にあった用紙の区割りができません。",
						this.Text,MessageBoxButtons.OK,MessageBoxIcon.Information);
					return ;
				}
				else if(iNum == 1)
				{
					MessageBox.Show("縮尺にあった用紙の区割りができません。\n縮尺が大きすぎます。",
						this.Text,MessageBoxButtons.OK,MessageBoxIcon.Information);
					return ;
				}
				

				//区割りしてよろしいですか。
				string	szMsg = string.Format("区割り数 {0}個  よろしいですか？",iNum);
			
				// Only on Yes are the list and split drawing replaced; on No the previous split
				// and list remain.
				if( MessageBox.Show(szMsg,this.Text,
					MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
				{
					//題名
					m_Common.SetMainText("区割り処理中");
					// Lets the main window repaint its new caption before the split work blocks
					// the UI thread.
					Application.DoEvents();

					this.Cursor = Cursors.WaitCursor;
					//リストを消去
					CutKuwariListBox.Items.Clear();
					//区割りしたものをぶんかつさせるクラスに渡す
					m_cPrin.KuwariDraw();

					//タイトル区割り後の条件をコピー
					m_titlePaper = cboPeper.Text;
					m_titleScale = cboZoom.Text;

					//区割りした数だけリストに追加していく
					for(int ii=1;ii<=m_cPrin.m_CutItems.Count;ii++)
					{
						// Items are named No1..NoN while list indices are 0-based, which is why
						// preview and jump pass SelectedIndex+1 as the sheet number.
						CutKuwariListBox.Items.Add("No" + ii.ToString(), false);
					}
					//最初を選択しておく
					CutKuwariListBox.SetSelected(0,true);
			
					this.Cursor =Cursors.Default;
					m_Common.SetMainText("");
					this.Invalidate();
					this.Update();
				}
			}
			catch(Exception exc)
			{
				CRsnCommon.ShowErrMessage(exc);
			}
		}



		/// <summary>
		/// フォームが閉じられるときの処理
		/// </summary>
		private void frmPrintEx_Closed(object sender, System.EventArgs e)
		{
			//印刷クラスの後処理
			m_cPrin.Dispose();
			//表示設定を元に戻す
			DispDefChage();
		}

		private void Frame1_Enter(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Argument 0 requests the whole area; otherwise the highlighted item gives the sheet
		/// number and m_PritNum receives the count of checked items.
		/// </summary>
		private void btnPrev_Click(object sender, System.EventArgs e)
		{
			try
			{
				//フォームのタイトルをセット
				SetPrintTitle();

				if(this.rdoAll.Checked)
				{
					m_cPrin.Preview_Kuwari(0);
				}
				else
				{
					m_cPrin.m_PritNum = this.CutKuwariListBox.CheckedIndices.Count;
					m_cPrin.Preview_Kuwari(this.CutKuwariListBox.SelectedIndex+1);
				}
			}

			catch(Exception exc)
			{
				CRsnCommon.ShowErrMessage(exc);
			}
		}

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Titles are built before either print path so m_cPrin prints with the current
				// legend type and text.
				SetPrintTitle();
				if(this.rdoAll.Checked)
					m_cPrin.Print_Kuwari(0);
				else
				{
					m_cPrin.m_PritNum = this.CutKuwariListBox.CheckedIndices.Count;
					//分割
					KuwariPrintStart();
				}
			}

			catch(Exception exc)
			{
				CRsnCommon.ShowErrMessage(exc);
			}
		}

		/// <summary>
		/// Ignores the new Checked value and forces the state; rdoSelect's handler does the
		/// opposite when that button changes.
		/// </summary>
		private void rdoAll_CheckedChanged(object sender, System.EventArgs e)
		{
			groupBox2.Enabled = false;
		}

		private void rdoSelect_CheckedChanged(object sender, System.EventArgs e)
		{
			groupBox2.Enabled = true;
		}


		/// <summary>
		/// Applies the legend type's display flags as soon as the form appears, not only when the
		/// user switches.
		/// </summary>
		private void frmPrintEx_Load(object sender, System.EventArgs e)
		{
			//印刷形式に合わせて表示設定を切り替える
			DispChange();

			//前回位置に戻す
			Location = CRsnCommon.GetLocation();
		}

		/// <summary>
		/// 全選択
		/// </summary>
		private void btnAllselect_Click(object sender, System.EventArgs e)
		{
			for(int ii=0;ii<this.CutKuwariListBox.Items.Count;ii++)
			{
				CutKuwariListBox.SetItemChecked(ii,true);
			}
		}

		/// <summary>
		/// 全解除
		/// </summary>
		private void btnKaijyo_Click(object sender, System.EventArgs e)
		{
			for(int ii=0;ii<this.CutKuwariListBox.Items.Count;ii++)
			{
				CutKuwariListBox.SetItemChecked(ii,false);
			}

		}

		/// <summary>
		/// ジャンプ
		/// </summary>
		private void btnJump_Click(object sender, System.EventArgs e)
		{
			// Guards against jumping before any split exists.
			if(this.CutKuwariListBox.Items.Count == 0)
				return ;
			try
			{
				// Converts the 0-based list index into the 1-based sheet number.
				m_cPrin.JumpItem(this.CutKuwariListBox.SelectedIndex+1);
			}
				
			catch(Exception exc)
			{
				CRsnCommon.ShowErrMessage(exc);
			}
		}

		/// <summary>
		/// 分割印刷の開始
		/// </summary>
		private void KuwariPrintStart()
		{

			// Requires a completed split and at least one checked sheet before paper setup is
			// attempted.
			if(this.CutKuwariListBox.Items.Count==0)
			{
				MessageBox.Show("図郭割がされていません。",
					this.Text,MessageBoxButtons.OK,MessageBoxIcon.Information);
				return ;
			}
			if(this.CutKuwariListBox.CheckedItems.Count == 0)
			{
				MessageBox.Show("区郭がひとつもチェックされていません。",
					this.Text,MessageBoxButtons.OK,MessageBoxIcon.Information);
				return ;
			}
						
			
			//分割印刷パラメータをセット
			if(m_cPrin.SetOneKuwariPaperMargin()==false)
				return;

			if( MessageBox.Show(
				string.Format("{0}枚 印刷しますがよろしいですか？",CutKuwariListBox.CheckedItems.Count),
				this.Text,MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
			{			

				// Processes pending paint messages and pauses briefly so the closed message box is
				// cleared before the modal wait dialog takes over.
				Application.DoEvents();
				//印刷ダイアログが再描画しないので
				System.Threading.Thread.Sleep(500);

				//印刷ダイアログ
				m_frmPrintWait = new frmPrintWait(m_cPrin,this.CutKuwariListBox);
				// The wait dialog receives the printer helper and the list itself, and is disposed
				// explicitly because a form shown with ShowDialog is hidden, not disposed, when it
				// closes.
				m_frmPrintWait.ShowDialog(this);
				m_frmPrintWait.Dispose();
				m_frmPrintWait = null;

			}
		}
		
		/// <summary>
		/// Changing legend type invalidates the current split, so the list and drawn split are
		/// cleared; this handler does not test Checked, so it also runs when the button is being
		/// unchecked, alongside Opn_Kotei's handler.
		/// </summary>
		private void Opn_Sozok_CheckedChanged(object sender, System.EventArgs e)
		{
			//リストを消去
			CutKuwariListBox.Items.Clear();
			//区割り表示を消去
			m_cPrin.KuwariClear();
			//印刷タイトル
			fm_Title.Text = "印刷年度";
			txt_PntTitle.Text = "";

			// Inheritance-tax mode offers portrait papers and relabels the title box as a year
			// field.
			SetCboPeper(false);
			//印刷けいしきを記しておく
			m_cPrin.m_PrinType = true;

			DispChange();
		}


		/// <summary>
		/// true loads landscape sizes, false portrait; selecting index 0 keeps SelectedItem
		/// non-null for btnCut.
		/// </summary>
		private	void SetCboPeper(bool	val)
		{
			//用紙
			cboPeper.Items.Clear();
			if(val == true) {
				cboPeper.Items.Add("A4横");
				cboPeper.Items.Add("A3横");
				cboPeper.Items.Add("A1横");
				cboPeper.Items.Add("A0横");
			}
			else {
				cboPeper.Items.Add("A4縦");
				cboPeper.Items.Add("A3縦");
				cboPeper.Items.Add("A1縦");
				cboPeper.Items.Add("A0縦");
			}
			cboPeper.SelectedIndex = 0;

		}
		
		/// <summary>
		/// Mirror of Opn_Sozok_CheckedChanged: landscape papers, original title caption, and
		/// m_PrinType false.
		/// </summary>
		private void Opn_Kotei_CheckedChanged(object sender, System.EventArgs e)
		{
			//リストを消去
			CutKuwariListBox.Items.Clear();
			//区割り表示を消去
			m_cPrin.KuwariClear();
			//選択肢初期化
			SetCboPeper(true);
			//印刷タイトル
			fm_Title.Text = "印刷タイトル";
			txt_PntTitle.Text = "";
			//印刷けいしきを記しておく
			m_cPrin.m_PrinType = false;
			
			DispChange();
		}


		/// <summary>
		/// 印刷ダイアログ終了時
		/// </summary>
		private void DispDefChage()
		{
			// Writes back every flag saved in the constructor, then rebuilds layers and repaints
			// so the main map returns to its pre-print look.
			m_Common.EnvInfo.bDispRsn	= m_EnvInfo.bDispRsn;
			m_Common.EnvInfo.bDispRij	= m_EnvInfo.bDispRij;
			m_Common.EnvInfo.bDispHjn	= m_EnvInfo.bDispHjn;
			m_Common.EnvInfo.bDispSzk	= m_EnvInfo.bDispSzk;	
			m_Common.EnvInfo.bDispBai	= m_EnvInfo.bDispBai;	
			m_Common.EnvInfo.bDispTika	= m_EnvInfo.bDispTika;

			m_EditFigure.SetULayerDraw();
			m_Common.MapCtrl1.InvalidateCtrl();	
		}

		/// <summary>
		/// 印刷けいしきの変更表示
		/// </summary>
		private void DispChange()
		{
			// Fixed-asset mode shows Rsn, Rij, Hjn and Tika and hides Szk and Bai, while
			// inheritance mode does the reverse. For example, entering fixed-asset mode with all
			// six true turns off only Szk and Bai and sets changed.
			bool	changed = false;

			//路線価公開対応
			if(Opn_Kotei.Checked == true)
			{
				//路線価公開の設定
                if (m_Common.EnvInfo.bDispRsn == false)
                {
                    m_Common.EnvInfo.bDispRsn = true;
                    changed = true;
                }
                if (m_Common.EnvInfo.bDispRij == false)
                {
                    m_Common.EnvInfo.bDispRij = true;
                    changed = true;
                }
                if (m_Common.EnvInfo.bDispHjn == false)
                {

                    m_Common.EnvInfo.bDispHjn = true;
                    changed = true;
                }
                if (m_Common.EnvInfo.bDispTika == false)
                {

                    m_Common.EnvInfo.bDispTika = true;
                    changed = true;
                }
                if (m_Common.EnvInfo.bDispSzk == true)
                {
                    m_Common.EnvInfo.bDispSzk = false;
                    changed = true;
                }
                if (m_Common.EnvInfo.bDispBai == true)
                {


                    m_Common.EnvInfo.bDispBai = false;
                    changed = true;
                }
			}
			else
			{
                if (m_Common.EnvInfo.bDispRsn == true)
                {
                    m_Common.EnvInfo.bDispRsn = false;
                    changed = true;
                }
                if (m_Common.EnvInfo.bDispRij == true)
                {

                    m_Common.EnvInfo.bDispRij = false;
                    changed = true;
                }
                if (m_Common.EnvInfo.bDispHjn == true)
                {
                    m_Common.EnvInfo.bDispHjn = false;
                    changed = true;
                }
                if (m_Common.EnvInfo.bDispTika == true)
                {
                    m_Common.EnvInfo.bDispTika = false;
                    changed = true;
                }
                if (m_Common.EnvInfo.bDispSzk == false)
                {
                    m_Common.EnvInfo.bDispSzk = true;
                    changed = true;
                }
                if (m_Common.EnvInfo.bDispBai == false)
                {

                    m_Common.EnvInfo.bDispBai = true;
                    changed = true;
                }
			}
			// Layers are rebuilt only when a flag actually changed, but the map is repainted in
			// every case.
			if(changed == true)
				m_EditFigure.SetULayerDraw();

			m_Common.MapCtrl1.InvalidateCtrl();	
		}

		/// <summary>
		/// 区割りしたあとの図郭に付けるタイトルを設定する
		/// </summary>
		private void SetPrintTitle()
		{
			// Whole-area printing uses a long legend-specific title plus the user text, and a
			// centre line such as paper A3横 with scale 2500 taken from the split-time values.
			if(rdoAll.Checked) {
				if(Opn_Kotei.Checked == true) {
					m_cPrin.m_title = "管内図郭割図 路線価公開図（固定資産税）" + txt_PntTitle.Text;
					m_cPrin.m_center_title = "用紙サイズ " + m_titlePaper + "　　" 
						+ "スケール"+ m_titleScale;
				}
				else { 
					m_cPrin.m_title		   = "管内図郭割図 路線価公開図（相続税）"  + txt_PntTitle.Text;
					m_cPrin.m_center_title = "用紙サイズ " + m_titlePaper + "　　" 
						+ "スケール"+ m_titleScale;
				}
			}
			else {
				// Selected-sheet printing shows the recorded scale as a 1/N ratio, with the user
				// text as the centre title; both legend branches here produce identical values.
				if(Opn_Kotei.Checked == true) {
					m_cPrin.m_title = "縮尺 1/" + m_titleScale;
					m_cPrin.m_center_title = txt_PntTitle.Text;
				}else {
					m_cPrin.m_title = "縮尺 1/" + m_titleScale;
					m_cPrin.m_center_title = txt_PntTitle.Text;
				}
			}
		}


	}	//class end
}	//namespace end
