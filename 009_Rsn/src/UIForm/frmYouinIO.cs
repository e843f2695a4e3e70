/*
 * Moves pricing-factor data between a folder tree of Shift-JIS text files and the edit city's
 * database through OLE DB, all driven from one Windows Forms dialog. The root folder holds
 * subfolders 1 to 5, with one table file per factor in each category, plus 状況類似 and 路線現況
 * subfolders for the area-to-factor mapping file and the road status file. In read mode the five
 * lists show the files found by LoadFiles, and ReadStart passes the chosen files to ReadFactor,
 * ReadJyokyo and ReadGenkyo. In write mode the lists show master-table entries from DisplayTBLs,
 * and WriteStart calls WriteFactor, WriteJyokyo and WriteGenkyo. The separator and extension, the
 * two data-file paths, the chosen area numbers, the error log and the Ignore/Cancel flags are
 * fields that each run resets or reads. Assigning RootPath recreates the folders and refreshes
 * paths, tooltips and combo text, so every folder change goes through it.
 */
using System;
using System.Collections;

using System.ComponentModel;
using System.Drawing;
using System.Data;

using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.Common;
using System.Data.OleDb;

using System.Windows.Forms;

using Rsn.Factor;

namespace Rsn.UIForm
{
	/// <summary>
	/// 価格形成要因の入出力フォームです。
	/// </summary>
	public class frmYouinIO : System.Windows.Forms.Form
	{
		/// <summary>
		/// Flags built from the three group checkboxes in ReadStart and WriteStart. The Factor bit
		/// is handled first and then removed, so the switch that follows only sees None, Jko, Gko
		/// or JkoGko (2 | 4 = 6). All (7) is every flag at once.
		/// </summary>
		[System.Flags]
		public enum IOMode
		{
			None = 0,
			Factor = 1,		//要因入出力フラグ
			Jko = 2,		//状況類似地域選択ｵﾌﾟｼｮﾝﾌﾗｸﾞ
			Gko = 4,		//路線現況選択ｵﾌﾟｼｮﾝﾌﾗｸﾞ
			JkoGko = 6,
			All = 7,
		}

		/// <summary>
		/// Extension appended to output file names: ".TXT" or ".CSV", set by rdoCSV_CheckedChanged.
		/// ReadJyokyo and ReadGenkyo swap in the extension of the file they are reading and restore
		/// the old value in finally, so log lines name that file correctly.
		/// </summary>
		private string m_ExtStr;
		/// <summary>
		/// Field separator used when writing: tab for TXT and comma for CSV. Every reader takes its
		/// separator from the file name's extension instead.
		/// </summary>
		private Char m_SepChar;

		/// <summary>
		/// Backing field of RootPath. Assign through the property, not the field, so the
		/// subfolders, data-file paths, tooltips and combo boxes are refreshed.
		/// </summary>
		private string m_Path;

		/// <summary>
		/// Area numbers, as strings, that limit the area mapping file on both read and write while
		/// rdoSelectedJkoArea is checked. rdoJko_CheckedChanged either clears it for a manual
		/// choice or fills it with every number in M_RUIJI.
		/// </summary>
		private ArrayList m_SelectedJkoNos = new ArrayList();

		/// <summary>
		/// Plays the same role for the road status file. ReadGenkyo expands these area numbers into
		/// road numbers, and WriteGenkyo exports only rows belonging to these areas.
		/// </summary>
		private ArrayList m_SelectedJkoNosForGko = new ArrayList();

		/// <summary>
		/// Full path of the area mapping file. While a run is being prepared it is held without an
		/// extension: btnSelectedIO_Click strips it, and WriteStart appends m_ExtStr again.
		/// </summary>
		private string m_JyokoAreaName;

		/// <summary>
		/// Set by ReadJyokyo to the file being read. GetFileName uses it to name mode-1 error
		/// lines.
		/// </summary>
		private YouinIOFile m_JyokoAreaNameInfo;

		/// <summary>
		/// Full path of the road status file. Its extension is handled the same way as for
		/// m_JyokoAreaName.
		/// </summary>
		private string m_GnkyoDataName;

		/// <summary>
		/// Set by ReadGenkyo. GetFileName uses it for mode-2 error lines.
		/// </summary>
		private YouinIOFile m_GnkyoDataNameInfo;

		/// <summary>
		/// One list of FactorFile per category folder 1 to 5, filled by LoadFiles. In ReadStart,
		/// list-box selections are matched back to these entries by file name.
		/// </summary>
		private ArrayList m_GairoFiles  = new ArrayList();
		private ArrayList m_TrafficFiles = new ArrayList();
		private ArrayList m_EnvFiles  = new ArrayList();
		private ArrayList m_OtherFiles    = new ArrayList();
		private ArrayList m_GyouseiFiles    = new ArrayList();
	
		/// <summary>
		/// Created for the edit city in the constructor and disposed in Dispose. Its
		/// EditCityConnection carries most of the queries, and it is handed to each pricing manager
		/// as FactorMain.
		/// </summary>
		private CPricingFactor m_Factor;
		/// <summary>
		/// Replaced with a new manager for each factor type while reading and writing. RegsterEntry
		/// and WriteFactor work on whichever instance was assigned just before they run.
		/// </summary>
		private CPricingManager m_mngr;

		/// <summary>
		/// Typed dataset holding the four master tables loaded by LoadTBLs and WriteStart, plus the
		/// M_要因 rows used by WriteGenkyo and ReadGenkyo.
		/// </summary>
		private DSFactor m_ds;
		private CRsnCommon m_cmn;

		/// <summary>
		/// Error text collected during a run, one line per problem. If bErr is set at the end of a
		/// run it is written to 価格形成要因ERR.LOG in the root folder.
		/// </summary>
		private string m_LogErr;

		/// <summary>
		/// Set when the user answers Ignore to an overwrite or duplicate prompt, so later prompts
		/// in the same run are skipped and the item is overwritten. m_bCancel is set by Cancel and
		/// ends the file loops. ReadStart and WriteStart reset both flags.
		/// </summary>
		private bool m_bIgnore = false;
		private bool m_bCancel = false;
		/// <summary>
		/// Raised by AddFactorErr, AddLineErr and the empty-file branches. It decides whether the
		/// log is written and the error prompt is shown.
		/// </summary>
		private bool bErr = false;

		private Hashtable m_Files;

		/// <summary>
		/// A single adapter on a connection for the edit city. Its SelectCommand text is switched
		/// to a table name with TableDirect before every Fill or Update, so each caller must set it
		/// first. Fill and Update open and close the connection themselves.
		/// </summary>
		private System.Data.OleDb.OleDbDataAdapter da;
		private System.Windows.Forms.ListBox lstGairo;
		private System.Windows.Forms.Label lblGairo;
		private System.Windows.Forms.ListBox lstEnv;
		private System.Windows.Forms.ListBox lstTraffic;
		private System.Windows.Forms.ListBox lstOther;
		private System.Windows.Forms.ListBox lstGyousei;
		private System.Windows.Forms.Label lblEnv;
		private System.Windows.Forms.Label lblTraffic;
		private System.Windows.Forms.Label lblOther;
		private System.Windows.Forms.Label lblGyosei;
		private System.Windows.Forms.GroupBox grpFactor;
		private System.Windows.Forms.Button btnAllUnSelect;
		private System.Windows.Forms.Button btnAllSelect;

		private System.Windows.Forms.Label lblJko;
		private System.Windows.Forms.TextBox txtJko;
		private System.Windows.Forms.Button btnRefeJko;
		private System.Windows.Forms.Button btnRefePath;
		private System.Windows.Forms.TextBox txtPath;
		private System.Windows.Forms.Label lblFolderName;

		private System.Windows.Forms.Button btnSelectJko1;
		private System.Windows.Forms.GroupBox grpJko;
		private System.Windows.Forms.GroupBox grpGko;
		private System.Windows.Forms.Label lblGko;
		private System.Windows.Forms.TextBox txtGko;
		private System.Windows.Forms.Button btnRefeGko;
		private System.Windows.Forms.Button btnSelectJko2;
		private System.Windows.Forms.GroupBox grpIO;
		private System.Windows.Forms.Button btnAllRead;
		private System.Windows.Forms.Button btnSelectedRead;
		private System.Windows.Forms.Button btnFinish;
		

		public System.Windows.Forms.RadioButton rdoCSV;
		public System.Windows.Forms.RadioButton rdoTXT;
		private System.Windows.Forms.GroupBox grpFile;
		public System.Windows.Forms.RadioButton rdoOut;
		public System.Windows.Forms.RadioButton rdoIn;
		private System.Windows.Forms.GroupBox grpExt;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.ComboBox cboJko;
		private System.Windows.Forms.ComboBox cboGko;
		private System.Windows.Forms.RadioButton rdoAllJko;
		private System.Windows.Forms.RadioButton rdoSelectedJkoArea;

		private System.Windows.Forms.CheckBox chkGkoData;
		private System.Windows.Forms.CheckBox chkJkoData;
		private System.Windows.Forms.RadioButton rdoAllGko;
		private System.Windows.Forms.RadioButton rdoSelectedJkoAreaForGko;
		private System.Windows.Forms.CheckBox chkFactor;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// InitializeComponent has to run first, because the RootPath setter and the
		/// checked-changed handlers touch txtJko, cboJko and the other controls.
		/// </summary>
		public frmYouinIO(System.Windows.Forms.Form Main, CRsnCommon cmn)
		{
			//
			// Windows Form デザイナ サポートに必要です。
			//
			InitializeComponent();

			// The setter creates RootPath\1 to \5 and the two data subfolders.
			// Directory.CreateDirectory also creates any missing parents, so the root exists once
			// the setter returns.
			RootPath = Path.Combine(Application.StartupPath, "価格形成要因");
			if (!Directory.Exists(RootPath))
			{
				Directory.CreateDirectory(RootPath);
			}

			m_cmn = cmn;
			m_ds = new DSFactor();
			m_Factor = new CPricingFactor(m_cmn.EditCityCode, 0);
			m_SepChar = '\t';
			m_ExtStr = ".TXT";

			// Each combo box sits exactly over its text box. VisibleChange shows the combo boxes
			// in read mode and the text boxes in write mode.
			cboJko.Location = txtJko.Location;
			cboGko.Location = txtGko.Location;
			cboJko.Size		= txtJko.Size;
			cboGko.Size     = txtGko.Size;

			OleDbConnection cn = new OleDbConnection(CRsnCommon.GetConStr(m_cmn.EditCityCode));
			da = new OleDbDataAdapter("", cn);

			// Setting Checked fires the handlers. rdoIn runs rdoInOut_CheckedChanged, which lists
			// the folder files and sets the read button texts. rdoTXT runs rdoCSV_CheckedChanged,
			// which keeps the tab separator and ".TXT".
			rdoIn.Checked = true;
			rdoTXT.Checked = true;

			m_Files = new Hashtable();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The factor object is disposed whatever the value of disposing, before the designer
			// components are released.
			if (m_Factor != null)
			{
				m_Factor.Dispose();
			}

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
		/// 入出力のメインフォルダ
		/// </summary>
		private string RootPath
		{
			get
			{
				return m_Path;
			}
			// Every assignment, even one that repeats the current path, creates the five factor
			// folders and the two data folders. It then rebuilds m_JyokoAreaName and
			// m_GnkyoDataName and resets the tooltips and combo text. Any of these steps can throw
			// when the folder is not writable, which is why callers wrap the assignment.
			set
			{
				m_Path = value;
				InitFactorFolder();
				InitGkoJkoFolder();
				InitTooTip();
				InitCbo();
			}
		}

		/// <summary>
		/// Lays out the dialog. The five factor list boxes use MultiSimple selection and carry
		/// their category number 1 to 5 in Tag, matching the folder digits. Select-all and
		/// clear-all share SetSelected, which tells them apart by Text. All three group checkboxes
		/// share chkBox_CheckedChanged.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lstGairo = new System.Windows.Forms.ListBox();
			this.lblGairo = new System.Windows.Forms.Label();
			this.lblEnv = new System.Windows.Forms.Label();
			this.lstEnv = new System.Windows.Forms.ListBox();
			this.lblTraffic = new System.Windows.Forms.Label();
			this.lstTraffic = new System.Windows.Forms.ListBox();
			this.lblOther = new System.Windows.Forms.Label();
			this.lstOther = new System.Windows.Forms.ListBox();
			this.lblGyosei = new System.Windows.Forms.Label();
			this.lstGyousei = new System.Windows.Forms.ListBox();
			this.grpFactor = new System.Windows.Forms.GroupBox();
			this.btnAllUnSelect = new System.Windows.Forms.Button();
			this.btnAllSelect = new System.Windows.Forms.Button();
			this.chkFactor = new System.Windows.Forms.CheckBox();

			this.lblJko = new System.Windows.Forms.Label();
			this.txtJko = new System.Windows.Forms.TextBox();
			this.btnRefeJko = new System.Windows.Forms.Button();
			this.btnRefePath = new System.Windows.Forms.Button();
			this.txtPath = new System.Windows.Forms.TextBox();
			this.lblFolderName = new System.Windows.Forms.Label();
			this.btnSelectJko1 = new System.Windows.Forms.Button();
			this.grpJko = new System.Windows.Forms.GroupBox();
			this.rdoSelectedJkoArea = new System.Windows.Forms.RadioButton();
			this.rdoAllJko = new System.Windows.Forms.RadioButton();
			this.cboJko = new System.Windows.Forms.ComboBox();
			this.chkJkoData = new System.Windows.Forms.CheckBox();
			this.grpGko = new System.Windows.Forms.GroupBox();
			this.rdoSelectedJkoAreaForGko = new System.Windows.Forms.RadioButton();
			this.rdoAllGko = new System.Windows.Forms.RadioButton();
			this.cboGko = new System.Windows.Forms.ComboBox();
			this.lblGko = new System.Windows.Forms.Label();
			this.txtGko = new System.Windows.Forms.TextBox();
			this.btnRefeGko = new System.Windows.Forms.Button();
			this.btnSelectJko2 = new System.Windows.Forms.Button();
			this.chkGkoData = new System.Windows.Forms.CheckBox();

			this.grpIO = new System.Windows.Forms.GroupBox();
			this.btnAllRead = new System.Windows.Forms.Button();
			this.btnSelectedRead = new System.Windows.Forms.Button();
			this.btnFinish = new System.Windows.Forms.Button();

			this.grpExt = new System.Windows.Forms.GroupBox();
			this.rdoCSV = new System.Windows.Forms.RadioButton();
			this.rdoTXT = new System.Windows.Forms.RadioButton();

			this.grpFile = new System.Windows.Forms.GroupBox();
			this.rdoOut = new System.Windows.Forms.RadioButton();
			this.rdoIn = new System.Windows.Forms.RadioButton();

			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.grpFactor.SuspendLayout();
			this.grpJko.SuspendLayout();
			this.grpGko.SuspendLayout();
			this.grpIO.SuspendLayout();
			this.grpExt.SuspendLayout();
			this.grpFile.SuspendLayout();
			this.SuspendLayout();
			// 
			// lstGairo
			// 
			this.lstGairo.ItemHeight = 12;
			this.lstGairo.Location = new System.Drawing.Point(16, 64);
			this.lstGairo.Name = "lstGairo";
			this.lstGairo.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.lstGairo.Size = new System.Drawing.Size(256, 124);

			this.lstGairo.TabIndex = 0;
			this.lstGairo.Tag = "1";
			// 
			// lblGairo
			// 
			this.lblGairo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblGairo.Location = new System.Drawing.Point(16, 40);
			this.lblGairo.Name = "lblGairo";
			this.lblGairo.Size = new System.Drawing.Size(256, 23);
			this.lblGairo.TabIndex = 5;
			this.lblGairo.Text = "1．街路条件";
			this.lblGairo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblEnv
			// 
			this.lblEnv.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblEnv.Location = new System.Drawing.Point(16, 368);
			this.lblEnv.Name = "lblEnv";
			this.lblEnv.Size = new System.Drawing.Size(256, 23);
			this.lblEnv.TabIndex = 9;
			this.lblEnv.Text = "3．環境条件";
			this.lblEnv.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lstEnv
			// 
			this.lstEnv.ItemHeight = 12;
			this.lstEnv.Location = new System.Drawing.Point(16, 392);
			this.lstEnv.Name = "lstEnv";
			this.lstEnv.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.lstEnv.Size = new System.Drawing.Size(256, 124);
			this.lstEnv.TabIndex = 8;
			this.lstEnv.Tag = "3";
			// 
			// lblTraffic
			// 
			this.lblTraffic.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblTraffic.Location = new System.Drawing.Point(16, 203);
			this.lblTraffic.Name = "lblTraffic";
			this.lblTraffic.Size = new System.Drawing.Size(256, 23);
			this.lblTraffic.TabIndex = 11;
			this.lblTraffic.Text = "2．交通・接近条件";
			this.lblTraffic.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lstTraffic
			// 
			this.lstTraffic.ItemHeight = 12;
			this.lstTraffic.Location = new System.Drawing.Point(16, 227);
			this.lstTraffic.Name = "lstTraffic";
			this.lstTraffic.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.lstTraffic.Size = new System.Drawing.Size(256, 124);
			this.lstTraffic.TabIndex = 10;
			this.lstTraffic.Tag = "2";
			// 
			// lblOther
			// 
			this.lblOther.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblOther.Location = new System.Drawing.Point(276, 203);
			this.lblOther.Name = "lblOther";
			this.lblOther.Size = new System.Drawing.Size(256, 23);
			this.lblOther.TabIndex = 13;
			this.lblOther.Text = "5．その他の条件";
			this.lblOther.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lstOther
			// 
			this.lstOther.ItemHeight = 12;
			this.lstOther.Location = new System.Drawing.Point(276, 227);
			this.lstOther.Name = "lstOther";
			this.lstOther.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.lstOther.Size = new System.Drawing.Size(256, 124);
			this.lstOther.TabIndex = 12;
			this.lstOther.Tag = "5";
			// 
			// lblGyosei
			// 
			this.lblGyosei.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblGyosei.Location = new System.Drawing.Point(276, 40);
			this.lblGyosei.Name = "lblGyosei";
			this.lblGyosei.Size = new System.Drawing.Size(256, 23);
			this.lblGyosei.TabIndex = 15;
			this.lblGyosei.Text = "4．行政条件";
			this.lblGyosei.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lstGyousei
			// 
			this.lstGyousei.ItemHeight = 12;
			this.lstGyousei.Location = new System.Drawing.Point(276, 64);
			this.lstGyousei.Name = "lstGyousei";
			this.lstGyousei.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.lstGyousei.Size = new System.Drawing.Size(256, 124);
			this.lstGyousei.TabIndex = 14;
			this.lstGyousei.Tag = "4";
			// 
			// grpFactor
			// 
			this.grpFactor.Controls.Add(this.btnAllUnSelect);
			this.grpFactor.Controls.Add(this.btnAllSelect);
			this.grpFactor.Controls.Add(this.chkFactor);
			this.grpFactor.Controls.Add(this.lblGyosei);
			this.grpFactor.Controls.Add(this.lstGyousei);
			this.grpFactor.Controls.Add(this.lblOther);
			this.grpFactor.Controls.Add(this.lstOther);
			this.grpFactor.Controls.Add(this.lblTraffic);
			this.grpFactor.Controls.Add(this.lstTraffic);
			this.grpFactor.Controls.Add(this.lblEnv);
			this.grpFactor.Controls.Add(this.lstEnv);
			this.grpFactor.Controls.Add(this.lblGairo);
			this.grpFactor.Controls.Add(this.lstGairo);
			this.grpFactor.Location = new System.Drawing.Point(8, 8);
			this.grpFactor.Name = "grpFactor";
			this.grpFactor.Size = new System.Drawing.Size(536, 528);
			this.grpFactor.TabIndex = 16;
			this.grpFactor.TabStop = false;
			// 
			// btnAllUnSelect
			// 
			this.btnAllUnSelect.Location = new System.Drawing.Point(392, 466);
			this.btnAllUnSelect.Name = "btnAllUnSelect";
			this.btnAllUnSelect.Size = new System.Drawing.Size(96, 32);
			this.btnAllUnSelect.TabIndex = 2;
			this.btnAllUnSelect.Text = "全解除";
			this.btnAllUnSelect.Click += new System.EventHandler(this.SetSelected);
			// 
			// btnAllSelect
			// 
			this.btnAllSelect.Location = new System.Drawing.Point(288, 466);
			this.btnAllSelect.Name = "btnAllSelect";
			this.btnAllSelect.Size = new System.Drawing.Size(96, 32);
			this.btnAllSelect.TabIndex = 1;
			this.btnAllSelect.Text = "全選択";
			this.btnAllSelect.Click += new System.EventHandler(this.SetSelected);
			// 
			// chkFactor
			// 
			this.chkFactor.Location = new System.Drawing.Point(8, 16);
			this.chkFactor.Name = "chkFactor";
			this.chkFactor.Size = new System.Drawing.Size(104, 16);
			this.chkFactor.TabIndex = 30;
			this.chkFactor.Text = "価格形成要因";
			this.chkFactor.CheckedChanged += new System.EventHandler(this.chkBox_CheckedChanged);
			// 
			// lblJko
			// 
			this.lblJko.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblJko.Location = new System.Drawing.Point(16, 48);
			this.lblJko.Name = "lblJko";
			this.lblJko.Size = new System.Drawing.Size(64, 20);
			this.lblJko.TabIndex = 17;
			this.lblJko.Text = "ファイル名";
			this.lblJko.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtJko
			// 
			this.txtJko.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtJko.Location = new System.Drawing.Point(80, 48);
			this.txtJko.Name = "txtJko";

			this.txtJko.Size = new System.Drawing.Size(144, 19);

			this.txtJko.TabIndex = 18;
			this.txtJko.Text = "状況類似";
			this.txtJko.TextChanged += new System.EventHandler(this.txtJko_TextChanged);
			// 
			// btnRefeJko
			// 
			this.btnRefeJko.Location = new System.Drawing.Point(224, 48);
			this.btnRefeJko.Name = "btnRefeJko";
			this.btnRefeJko.Size = new System.Drawing.Size(40, 20);
			this.btnRefeJko.TabIndex = 19;
			this.btnRefeJko.Text = "参照";
			this.btnRefeJko.Click += new System.EventHandler(this.btnRefeJko_Click);
			// 
			// btnRefePath
			// 
			this.btnRefePath.Location = new System.Drawing.Point(784, 392);
			this.btnRefePath.Name = "btnRefePath";
			this.btnRefePath.Size = new System.Drawing.Size(40, 20);
			this.btnRefePath.TabIndex = 25;
			this.btnRefePath.Text = "参照";
			this.btnRefePath.Click += new System.EventHandler(this.btnRefePath_Click);
			// 
			// txtPath
			// 
			this.txtPath.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.helpProvider1.SetHelpString(this.txtPath, "ファイル入出力のメインフォルダです。デフォルトでは、ここで指定したフォルダの直下に状況類似、路線現況ファイルが配置されます。またこのフォルダ下の1,2,3,4,5フォルダに比準表ファイルが配置されます。");
			this.txtPath.Location = new System.Drawing.Point(640, 392);
			this.txtPath.Name = "txtPath";
			this.helpProvider1.SetShowHelp(this.txtPath, true);
			this.txtPath.Size = new System.Drawing.Size(144, 20);
			this.txtPath.TabIndex = 24;
			this.txtPath.TextChanged += new System.EventHandler(this.txtPath_TextChanged);
			this.txtPath.Leave += new System.EventHandler(this.txtPath_Leave);
			// 
			// lblFolderName
			// 
			this.lblFolderName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblFolderName.Location = new System.Drawing.Point(576, 392);
			this.lblFolderName.Name = "lblFolderName";
			this.lblFolderName.Size = new System.Drawing.Size(64, 20);
			this.lblFolderName.TabIndex = 23;
			this.lblFolderName.Text = "フォルダ名";
			this.lblFolderName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnSelectJko1
			// 
			this.btnSelectJko1.Enabled = false;
			this.btnSelectJko1.Location = new System.Drawing.Point(160, 129);
			this.btnSelectJko1.Name = "btnSelectJko1";
			this.btnSelectJko1.Size = new System.Drawing.Size(112, 23);
			this.btnSelectJko1.TabIndex = 27;
	
			this.btnSelectJko1.Text = "状況類似地域選択";
			this.btnSelectJko1.Click += new EventHandler(this.btnSelectJko1_Click);

			// 
			// grpJko
			// 
			this.grpJko.Controls.Add(this.rdoSelectedJkoArea);
			this.grpJko.Controls.Add(this.rdoAllJko);
			this.grpJko.Controls.Add(this.cboJko);
			this.grpJko.Controls.Add(this.lblJko);
			this.grpJko.Controls.Add(this.txtJko);
			this.grpJko.Controls.Add(this.btnRefeJko);
			this.grpJko.Controls.Add(this.btnSelectJko1);
			this.grpJko.Controls.Add(this.chkJkoData);
			this.grpJko.Location = new System.Drawing.Point(560, 8);
			this.grpJko.Name = "grpJko";
			this.grpJko.Size = new System.Drawing.Size(304, 160);
			this.grpJko.TabIndex = 0;
			this.grpJko.TabStop = false;
			// 
			// rdoSelectedJkoArea
			// 
			this.rdoSelectedJkoArea.Location = new System.Drawing.Point(7, 128);
			this.rdoSelectedJkoArea.Name = "rdoSelectedJkoArea";
			this.rdoSelectedJkoArea.Size = new System.Drawing.Size(144, 24);
			this.rdoSelectedJkoArea.TabIndex = 31;
			this.rdoSelectedJkoArea.Text = "選択した状況類似地域";
			this.rdoSelectedJkoArea.CheckedChanged += new System.EventHandler(this.rdoJko_CheckedChanged);
			// 
			// rdoAllJko
			// 
			this.rdoAllJko.Location = new System.Drawing.Point(7, 102);
			this.rdoAllJko.Name = "rdoAllJko";
			this.rdoAllJko.Size = new System.Drawing.Size(104, 24);
			this.rdoAllJko.TabIndex = 30;
			this.rdoAllJko.Text = "全てのデータ";
			// 
			// cboJko
			// 
			this.cboJko.Location = new System.Drawing.Point(80, 72);
			this.cboJko.Name = "cboJko";
			this.cboJko.Size = new System.Drawing.Size(160, 20);
			this.cboJko.TabIndex = 28;
			this.cboJko.SelectedIndexChanged += new EventHandler(this.cboJko_SelectedIndexChanged);
			this.cboJko.DropDown += new System.EventHandler(this.cboJko_DropDown);
			this.cboJko.Click += new System.EventHandler(this.cboJko_Click);
			// 
			// chkJkoData
			// 
			this.chkJkoData.Location = new System.Drawing.Point(16, 16);
			this.chkJkoData.Name = "chkJkoData";
			this.chkJkoData.Size = new System.Drawing.Size(208, 16);
			this.chkJkoData.TabIndex = 29;
			this.chkJkoData.Text = "状況類似地域と価格形成要因対応";
			this.chkJkoData.CheckedChanged += new System.EventHandler(this.chkBox_CheckedChanged);
			// 
			// grpGko
			// 
			this.grpGko.Controls.Add(this.rdoSelectedJkoAreaForGko);
			this.grpGko.Controls.Add(this.rdoAllGko);
			this.grpGko.Controls.Add(this.cboGko);
			this.grpGko.Controls.Add(this.lblGko);
			this.grpGko.Controls.Add(this.txtGko);
			this.grpGko.Controls.Add(this.btnRefeGko);
			this.grpGko.Controls.Add(this.btnSelectJko2);
			this.grpGko.Controls.Add(this.chkGkoData);
			this.grpGko.Location = new System.Drawing.Point(560, 184);
			this.grpGko.Name = "grpGko";
			this.grpGko.Size = new System.Drawing.Size(304, 160);
			this.grpGko.TabIndex = 26;
			this.grpGko.TabStop = false;
			// 
			// rdoSelectedJkoAreaForGko
			// 
			this.rdoSelectedJkoAreaForGko.Location = new System.Drawing.Point(7, 128);
			this.rdoSelectedJkoAreaForGko.Name = "rdoSelectedJkoAreaForGko";
			this.rdoSelectedJkoAreaForGko.Size = new System.Drawing.Size(144, 24);
			this.rdoSelectedJkoAreaForGko.TabIndex = 33;
			this.rdoSelectedJkoAreaForGko.Text = "選択した状況類似地域";
			this.rdoSelectedJkoAreaForGko.CheckedChanged += new System.EventHandler(this.rdoGko_CheckedChanged);
			// 
			// rdoAllGko
			// 
			this.rdoAllGko.Location = new System.Drawing.Point(7, 102);
			this.rdoAllGko.Name = "rdoAllGko";
			this.rdoAllGko.Size = new System.Drawing.Size(104, 24);
			this.rdoAllGko.TabIndex = 32;
			this.rdoAllGko.Text = "全てのデータ";
			// 
			// cboGko
			// 
			this.cboGko.Location = new System.Drawing.Point(88, 72);
			this.cboGko.Name = "cboGko";
			this.cboGko.Size = new System.Drawing.Size(160, 20);
			this.cboGko.TabIndex = 28;
			this.cboGko.SelectedIndexChanged += new EventHandler(this.cboGko_SelectedIndexChanged);
			this.cboGko.DropDown += new System.EventHandler(this.cboGko_DropDown);
			this.cboGko.Click += new System.EventHandler(this.cboGko_Click);
			// 
			// lblGko
			// 
			this.lblGko.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblGko.Location = new System.Drawing.Point(16, 48);
			this.lblGko.Name = "lblGko";
			this.lblGko.Size = new System.Drawing.Size(64, 20);
			this.lblGko.TabIndex = 17;
			this.lblGko.Text = "ファイル名";
			this.lblGko.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtGko
			// 
			this.txtGko.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtGko.Location = new System.Drawing.Point(80, 48);
			this.txtGko.Name = "txtGko";
			this.txtGko.Size = new System.Drawing.Size(144, 19);

			this.txtGko.TabIndex = 18;
			this.txtGko.Text = "路線現況";
			this.toolTip1.SetToolTip(this.txtGko, "路線現況のパス");
			this.txtGko.TextChanged += new System.EventHandler(this.txtGko_TextChanged);
			// 
			// btnRefeGko
			// 
			this.btnRefeGko.Location = new System.Drawing.Point(228, 48);
			this.btnRefeGko.Name = "btnRefeGko";
			this.btnRefeGko.Size = new System.Drawing.Size(40, 20);
			this.btnRefeGko.TabIndex = 19;
			this.btnRefeGko.Text = "参照";
			this.btnRefeGko.Click += new System.EventHandler(this.btnRefeGko_Click);
			// 
			// btnSelectJko2
			// 
			this.btnSelectJko2.Enabled = false;
			this.btnSelectJko2.Location = new System.Drawing.Point(160, 129);
			this.btnSelectJko2.Name = "btnSelectJko2";
			this.btnSelectJko2.Size = new System.Drawing.Size(112, 23);
			this.btnSelectJko2.TabIndex = 27;

			this.btnSelectJko2.Text = "状況類似地域選択";
			this.btnSelectJko2.Click += new EventHandler(this.btnSelectJko2_Click);


			// 
			// chkGkoData
			// 
			this.chkGkoData.Location = new System.Drawing.Point(16, 16);
			this.chkGkoData.Name = "chkGkoData";
			this.chkGkoData.Size = new System.Drawing.Size(120, 16);
			this.chkGkoData.TabIndex = 28;
			this.chkGkoData.Text = "路線現況データ";
			this.chkGkoData.CheckedChanged += new System.EventHandler(this.chkBox_CheckedChanged);
			// 
			// grpIO
			// 
			this.grpIO.Controls.Add(this.btnAllRead);
			this.grpIO.Controls.Add(this.btnSelectedRead);
			this.grpIO.Controls.Add(this.btnFinish);
			this.grpIO.Controls.Add(this.grpExt);
			this.grpIO.Controls.Add(this.grpFile);
			this.grpIO.Location = new System.Drawing.Point(560, 376);
			this.grpIO.Name = "grpIO";
			this.grpIO.Size = new System.Drawing.Size(304, 160);
			this.grpIO.TabIndex = 27;
			this.grpIO.TabStop = false;
			// 
			// btnAllRead
			// 
			this.btnAllRead.Location = new System.Drawing.Point(7, 117);
			this.btnAllRead.Name = "btnAllRead";
			this.btnAllRead.Size = new System.Drawing.Size(96, 32);
			this.btnAllRead.TabIndex = 3;
			this.btnAllRead.Text = "全データ読込";
			this.btnAllRead.Click += new System.EventHandler(this.btnAllIO_Click);
			// 
			// btnSelectedRead
			// 
			this.btnSelectedRead.Location = new System.Drawing.Point(104, 117);
			this.btnSelectedRead.Name = "btnSelectedRead";
			this.btnSelectedRead.Size = new System.Drawing.Size(96, 32);
			this.btnSelectedRead.TabIndex = 0;
			this.btnSelectedRead.Text = "選択データ読込";
			this.btnSelectedRead.Click += new System.EventHandler(this.btnSelectedIO_Click);
			// 
			// btnFinish
			// 
			this.btnFinish.Location = new System.Drawing.Point(201, 117);
			this.btnFinish.Name = "btnFinish";
			this.btnFinish.Size = new System.Drawing.Size(96, 32);
			this.btnFinish.TabIndex = 2;
			this.btnFinish.Text = "終了";
			this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
			// 
			// grpExt
			// 
			this.grpExt.Controls.Add(this.rdoCSV);
			this.grpExt.Controls.Add(this.rdoTXT);
			this.grpExt.Location = new System.Drawing.Point(152, 49);
			this.grpExt.Name = "grpExt";
			this.grpExt.Size = new System.Drawing.Size(121, 56);
			this.grpExt.TabIndex = 4;
			this.grpExt.TabStop = false;
			this.grpExt.Text = "ファイル形式";
			// 
			// rdoCSV
			// 
			this.rdoCSV.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoCSV.BackColor = System.Drawing.SystemColors.Control;
			this.rdoCSV.Cursor = System.Windows.Forms.Cursors.Default;
			this.rdoCSV.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoCSV.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rdoCSV.Location = new System.Drawing.Point(10, 23);
			this.rdoCSV.Name = "rdoCSV";
			this.rdoCSV.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rdoCSV.Size = new System.Drawing.Size(40, 22);
			this.rdoCSV.TabIndex = 5;
			this.rdoCSV.TabStop = true;
			this.rdoCSV.Text = "CSV";
			this.rdoCSV.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdoCSV.UseVisualStyleBackColor = false;
			this.rdoCSV.CheckedChanged += new System.EventHandler(this.rdoCSV_CheckedChanged);
			// 
			// rdoTXT
			// 
			this.rdoTXT.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoTXT.BackColor = System.Drawing.SystemColors.Control;
			this.rdoTXT.Cursor = System.Windows.Forms.Cursors.Default;
			this.rdoTXT.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoTXT.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rdoTXT.Location = new System.Drawing.Point(70, 23);
			this.rdoTXT.Name = "rdoTXT";
			this.rdoTXT.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rdoTXT.Size = new System.Drawing.Size(40, 22);
			this.rdoTXT.TabIndex = 6;
			this.rdoTXT.TabStop = true;
			this.rdoTXT.Text = "TXT";
			this.rdoTXT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdoTXT.UseVisualStyleBackColor = false;
			this.rdoTXT.CheckedChanged += new System.EventHandler(this.rdoCSV_CheckedChanged);
			// 
			// grpFile
			// 
			this.grpFile.Controls.Add(this.rdoOut);
			this.grpFile.Controls.Add(this.rdoIn);
			this.grpFile.Location = new System.Drawing.Point(7, 49);
			this.grpFile.Name = "grpFile";
			this.grpFile.Size = new System.Drawing.Size(121, 56);
			this.grpFile.TabIndex = 5;
			this.grpFile.TabStop = false;
			this.grpFile.Text = "操作";
			// 
			// rdoOut
			// 
			this.rdoOut.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoOut.BackColor = System.Drawing.SystemColors.Control;
			this.rdoOut.Cursor = System.Windows.Forms.Cursors.Default;
			this.rdoOut.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoOut.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rdoOut.Location = new System.Drawing.Point(70, 23);
			this.rdoOut.Name = "rdoOut";
			this.rdoOut.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rdoOut.Size = new System.Drawing.Size(40, 22);
			this.rdoOut.TabIndex = 3;
			this.rdoOut.TabStop = true;
			this.rdoOut.Text = "出力";
			this.rdoOut.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdoOut.UseVisualStyleBackColor = false;
			// 
			// rdoIn
			// 
			this.rdoIn.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoIn.BackColor = System.Drawing.SystemColors.Control;
			this.rdoIn.Cursor = System.Windows.Forms.Cursors.Default;
			this.rdoIn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoIn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rdoIn.Location = new System.Drawing.Point(10, 23);
			this.rdoIn.Name = "rdoIn";
			this.rdoIn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rdoIn.Size = new System.Drawing.Size(40, 22);
			this.rdoIn.TabIndex = 4;
			this.rdoIn.TabStop = true;
			this.rdoIn.Text = "読込";
			this.rdoIn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rdoIn.UseVisualStyleBackColor = false;
			this.rdoIn.CheckedChanged += new System.EventHandler(this.rdoInOut_CheckedChanged);

			// 
			// frmYouinIO
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(872, 551);
			this.ControlBox = false;
			this.Controls.Add(this.grpGko);

			this.Controls.Add(this.btnRefePath);
			this.Controls.Add(this.txtPath);
			this.Controls.Add(this.lblFolderName);
			this.Controls.Add(this.grpFactor);
			this.Controls.Add(this.grpJko);
			this.Controls.Add(this.grpIO);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmYouinIO";
			this.ShowInTaskbar = false;
			this.Text = "価格形成要因入出力";
			this.Load += new System.EventHandler(this.frmYouinIO_Load);
			this.grpFactor.ResumeLayout(false);
			this.grpJko.ResumeLayout(false);
			this.grpJko.PerformLayout();
			this.grpGko.ResumeLayout(false);
			this.grpGko.PerformLayout();
			this.grpIO.ResumeLayout(false);
			this.grpExt.ResumeLayout(false);
			this.grpFile.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		/// <summary>
		/// Enables or disables every control in the checkbox's own group box, except checkbox-typed
		/// controls, so each group (factor lists, area file, road file) is switched on by its own
		/// checkbox. Radio buttons are not CheckBox instances, so they are toggled too.
		/// </summary>
		private void chkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			System.Windows.Forms.CheckBox chk = sender as CheckBox;
			foreach (Control ctr in chk.Parent.Controls)
			{
				if (ctr.GetType() != typeof(System.Windows.Forms.CheckBox))
				{
					if (chk.Checked == true)
					{
						ctr.Enabled = true;
					}
					else
					{
						ctr.Enabled = false;
					}
				}
			}

			// The selected-I/O button stays usable while at least one of the three groups is
			// checked. The non-short-circuit | gives the same result as || here.
			if (chkFactor.Checked | chkJkoData.Checked | chkGkoData.Checked)
			{
				btnSelectedRead.Enabled  = true;
			}
			else
			{
				btnSelectedRead.Enabled  = false;
			}
		}

		/// <summary>
		/// Acts only when the sender is a CheckBox named chkAllJko or chkAllGko, refilling the
		/// matching selection list from ReadJkoListNecessary. Any other sender returns at the null
		/// check, and any other name falls through.
		/// </summary>
		private void AllSelectedJko(object sender, System.EventArgs e)
		{
			CheckBox bx = sender as CheckBox;
			if (bx == null)
			{
				return;
			}
			try
			{
				switch (bx.Name)
				{
					case "chkAllJko":
						ReadJkoListNecessary(m_SelectedJkoNos, false);
						break;
					case "chkAllGko":
						ReadJkoListNecessary(m_SelectedJkoNosForGko, true);
						break;
					default:
						break;
				}
			}
			catch (System.Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		/// <summary>
		/// フォームロード時
		/// ファイルが読み込まれる。
		/// 読み込まれなければ、出力側の処理で
		/// ディレクトリの作成が行われる
		/// </summary>
		private void frmYouinIO_Load(object sender, System.EventArgs e)
		{
			try
			{
				//初期化 
				txtPath.Text = RootPath;
				// Setting txtPath.Text just above already ran txtPath_TextChanged. The box has no
				// focus during load, so that handler reassigned RootPath and reloaded the lists.
				toolTip1.SetToolTip(txtPath, txtPath.Text);
				InitTooTip();
				// The four master tables are loaded even in read mode, so write mode and CheckDeta
				// find them filled.
				LoadTBLs();
				if (LoadFiles())
				{
					DisplayFiles();
				}

				// The browse buttons stay hidden. Files are picked in the combo boxes in read mode
				// and typed into the text boxes in write mode.
				btnRefeGko.Visible = false;
				btnRefeJko.Visible = false;

				//ラジオボタンの設定
				rdoAllJko.Checked = rdoAllGko.Checked = true;
				// The handlers are called directly, because setting Checked to a value it already
				// has raises no event. This way both selection lists start with every area number
				// in M_RUIJI.
				rdoGko_CheckedChanged(null, null);
				rdoJko_CheckedChanged(null, null);

				// Checking and then unchecking all three boxes fires chkBox_CheckedChanged in both
				// directions. Every group ends up disabled and btnSelectedRead disabled, whatever
				// state the designer left them in.
				chkFactor.Checked = chkJkoData.Checked = chkGkoData.Checked = true;
				chkFactor.Checked = chkJkoData.Checked = chkGkoData.Checked = false;
			}
			catch (System.Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		private void btnRefePath_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog fileDlg = new FolderBrowserDialog();

			fileDlg.RootFolder = System.Environment.SpecialFolder.Desktop;
			fileDlg.ShowNewFolderButton = false;
			fileDlg.SelectedPath = txtPath.Text;
			fileDlg.Description = "価格形成要因を格納するフォルダを選択して下さい。";
			// The later assignment wins, so the dialog does show the new-folder button.
			fileDlg.ShowNewFolderButton = true;

			if (fileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{


				try
				{
					// Checks that the chosen folder is writable by creating and removing a
					// numbered probe subfolder. On failure the path falls back to the default
					// folder under the program directory, and nothing else changes.
					TryCreateDir(fileDlg.SelectedPath);
				}
				catch(Exception ex)
				{
					string msg = string.Empty;

					msg += "\n" + ex.Message;

					MessageBox.Show(msg
						,"シミュレーションプログラム"
						,MessageBoxButtons.OK
						,MessageBoxIcon.Warning);

					txtPath.Text = Path.Combine(Application.StartupPath,"価格形成要因");
					return;

				}

				//ユーザの選択したフォルダを見ながら、
				//ファイルを読み込ませる。
				txtPath.Text = fileDlg.SelectedPath;
				toolTip1.SetToolTip(txtPath, txtPath.Text);
				// Called with a null sender so the focus check in txtPath_TextChanged is skipped
				// and the new root is applied at once.
				txtPath_TextChanged(null, null);
			}
			// Runs whether the dialog was confirmed or cancelled. LoadFiles refreshes only the
			// internal file lists, not the list boxes; the combo text and tooltips are reset
			// afterwards.
			if(this.rdoIn.Checked)
			{
				LoadFiles();			
			}
			else if(this.rdoOut.Checked)
			{
				LoadTBLs();
			}
			InitCbo();
			InitTooTip();

		}
		private void btnFinish_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Only rdoIn is wired to this handler, but toggling either button changes rdoIn, so both
		/// switches arrive here. Read mode lists folder files and hides the format group, because
		/// readers infer the separator from the extension. Write mode lists master-table entries
		/// and shows the format choice.
		/// </summary>
		private void rdoInOut_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rdoIn.Checked)
			{
				LoadFiles();
				DisplayFiles();
				
				btnSelectedRead.Text = "選択データ読込";
				btnAllRead.Text = "全データ読込";
				this.grpExt.Visible = false;		
			}
			else
			{
				LoadTBLs();
				DisplayTBLs();

				btnSelectedRead.Text = "選択データ出力";
				btnAllRead.Text = "全データ出力";
				this.grpExt.Visible = true;
			}
			InitGkoJkoFolder();
			InitTooTip();
			InitCbo();
			VisibleChange();
		}

		/// <summary>
		/// Both format buttons share this handler, so a switch runs it twice. Each run depends only
		/// on rdoCSV.Checked, so the second run changes nothing.
		/// </summary>
		private void rdoCSV_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rdoCSV.Checked)
			{
				m_SepChar = ',';
				m_ExtStr = ".CSV";
			}
			else
			{
				m_SepChar = '\t';
				m_ExtStr = ".TXT";
			}
			InitGkoJkoFolder();
			InitTooTip();
			InitCbo();
		}

		private void txtPath_Leave(object sender, System.EventArgs e)
		{
			if (System.IO.Directory.Exists(txtPath.Text))
			{
				if (txtPath.Text != RootPath)
				{
					txtPath_TextChanged(null, null);
				}
			}
			else
			{

				
				try
				{
					// Directory.CreateDirectory makes the missing typed folder along with the
					// probe subfolder, and only the probe is deleted. So the typed folder already
					// exists when the question below is asked.
					TryCreateDir(txtPath.Text);
				}
				catch(Exception ex)
				{
					string msg = string.Empty;

					msg += "\n" + ex.Message;

					MessageBox.Show(msg
						,"シミュレーションプログラム"
						,MessageBoxButtons.OK
						,MessageBoxIcon.Warning);

					txtPath.Text = Path.Combine(Application.StartupPath,"価格形成要因");
					return;

				}



				// Yes makes the folder the root through the RootPath setter. No clears the combo
				// boxes and marks every path tooltip as having no folder.
				DialogResult res = MessageBox.Show("指定したフォルダが存在しません。作成しますか"
					,"シミュレーションプログラム"
					,MessageBoxButtons.YesNo
					,MessageBoxIcon.Question);

				if (res == DialogResult.Yes)
				{
					System.IO.Directory.CreateDirectory(txtPath.Text);
					RootPath = txtPath.Text;
				}
				else
				{
					//初期化
					cboGko.DataSource = null;
					cboGko.Text = "";
					cboJko.DataSource = null;
					cboJko.Text = "";

					toolTip1.SetToolTip(txtPath, "フォルダがありません。");
					toolTip1.SetToolTip(txtGko, "フォルダがありません。");
					toolTip1.SetToolTip(txtJko, "フォルダがありません。");
					toolTip1.SetToolTip(cboGko, "フォルダがありません。");
					toolTip1.SetToolTip(cboJko, "フォルダがありません。");
				}

			
			}

		}

		private void txtPath_TextChanged(object sender, System.EventArgs e)
		{
			// While the user is typing in the focused box, nothing is reloaded. txtPath_Leave
			// later calls this handler with a null sender to apply the text.
			if (sender != null && txtPath.Focused)
			{
				return;
			}
			// The lists are cleared first, so a folder that does not exist leaves all five empty.
			lstEnv.Items.Clear();
			lstGairo.Items.Clear();
			lstGyousei.Items.Clear();
			lstOther.Items.Clear();
			lstTraffic.Items.Clear();

			if (System.IO.Directory.Exists(txtPath.Text))
			{
				try
				{
					// The setter creates subfolders and can throw. The catch resets the text to
					// the default folder.
					RootPath = txtPath.Text;

				}
				catch(Exception ex)
				{
					string msg = string.Empty;

					msg += "\n" + ex.Message;

					MessageBox.Show(msg
						,"シミュレーションプログラム"
						,MessageBoxButtons.OK
						,MessageBoxIcon.Warning);

					txtPath.Text = Path.Combine(Application.StartupPath,"価格形成要因");
					return;

				}


				string originName = m_JyokoAreaName;
														
				// Everything up to the last separator is removed, keeping only
				// the file name. For example, C:\old\状況類似.TXT becomes 状況類似.TXT, which is then
				// re-rooted under the new folder.
				originName = Path.GetFileName(originName);

				m_JyokoAreaName = Path.Combine(RootPath, originName);
					

				originName = m_GnkyoDataName;
									
				originName = Path.GetFileName(originName);

				m_GnkyoDataName = Path.Combine(RootPath, originName);
					
				//初期化
				//
				//メインフォルダのファイル名を一覧にした後、
				//それぞれの比準表が格納されているフォルダのファイル名を一覧にする
				//
				if (rdoIn.Checked)
				{
					// Read mode shows the files in the new folder, and write mode shows the
					// database entries again.
					LoadFiles();
					DisplayFiles();
				}
				else if (rdoOut.Checked)
				{
					LoadTBLs();
					DisplayTBLs();
				}
			
				InitCbo();
				VisibleChange();

			}
		}

		private void txtJko_TextChanged(object sender, System.EventArgs e)
		{
			string path = m_JyokoAreaName;
			// Keeps the directory up to the last separator and replaces the file part with the
			// text box value plus the current extension. For example, C:\r\状況類似\a.TXT with text b
			// becomes C:\r\状況類似\b.TXT.
			path = Path.Combine(Path.GetDirectoryName(path), txtJko.Text);
			// Because the extension is appended here, the stored path carries an extension between
			// edits. btnSelectedIO_Click removes it with RemoveExt before WriteStart adds m_ExtStr
			// again: b.TXT becomes b, then b.TXT.
			path = path + m_ExtStr;
			m_JyokoAreaName = path;
			InitTooTip();
		}

		private void txtGko_TextChanged(object sender, System.EventArgs e)
		{
			string path = m_GnkyoDataName;
			path = Path.Combine(Path.GetDirectoryName(path), txtGko.Text);
			path = path + m_ExtStr;
			m_GnkyoDataName = path;
			InitTooTip();
		}

		private void cboJko_Click(object sender, System.EventArgs e)
		{
		}

		private void cboGko_Click(object sender, System.EventArgs e)
		{
		}
	
		private void cboJko_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cboJko.SelectedValue == null)
			{
				return;
			}
			// SelectedValue is the FactorFile FullName bound in cboJko_DropDown. The regex drops a
			// final dot plus three word characters, so C:\r\状況類似\a.TXT becomes C:\r\状況類似\a.
			string text = Regex.Replace(cboJko.SelectedValue.ToString(), @"\.\w{3}$", "");
			System.IO.DirectoryInfo selDir = new DirectoryInfo(m_JyokoAreaName);
			m_JyokoAreaName = text;

			InitTooTip();
		}

		private void cboGko_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cboGko.SelectedValue == null)
			{
				return;
			}
			string text = Regex.Replace(cboGko.SelectedValue.ToString(), @"\.\w{3}$", "");
			m_GnkyoDataName = text;

			InitTooTip();
		}
		private void cboJko_DropDown(object sender, System.EventArgs e)
		{
			// The list is rebuilt each time the drop-down opens, so files added to the 状況類似
			// subfolder since the last look appear. The selected text is put back after rebinding.
			string sel = cboJko.SelectedText;	
			ArrayList List = new ArrayList();
			string path = Path.Combine(RootPath, "状況類似");
			DirectoryInfo dinfo = new DirectoryInfo(path);

			// IsFileExist returns true when the folder holds any file, even if none ends in txt or
			// csv; in that case the bound list is empty.
			bool bRet = IsFileExist(List, path);
			if (bRet)
			{
				cboJko.DisplayMember = "FileName";
				cboJko.ValueMember = "FullName";
				cboJko.DataSource =  List;
				cboJko.SelectedText = sel;
			}
			else
			{
				// With no files, a message is shown as the combo text and an empty list is bound,
				// so SelectedValue is null and GetPathFromComboBox refuses to continue.
				cboJko.Text = "データがありません";
				cboJko.DataSource = List;
			}
		}
		private void cboGko_DropDown(object sender, System.EventArgs e)
		{
			string sel = cboGko.SelectedText;	
			string path = Path.Combine(RootPath, "路線現況");
			ArrayList files = new ArrayList();
			bool bRet = IsFileExist(files, path);
			if (bRet)
			{
				cboGko.DisplayMember = "FileName";
				cboGko.ValueMember = "FullName";
				cboGko.DataSource = files;
				cboGko.SelectedText = sel;
			}
			else
			{
				cboGko.Text = "データがありません";
				cboGko.DataSource = files;
			}
		}

		private void rdoJko_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only rdoSelectedJkoArea is wired here, and it changes whenever either radio is
			// clicked. Choosing selected areas empties the list until btnSelectJko1 is used.
			// Choosing all refills it from M_RUIJI.
			if (rdoSelectedJkoArea.Checked)
			{
				this.btnSelectJko1.Visible = true;
				m_SelectedJkoNos.Clear();
			}
			else
			{
				this.btnSelectJko1.Visible = false;
				// ReadJkoListAll does not clear the list; it adds only numbers not yet present.
				ReadJkoListAll(m_SelectedJkoNos);
			}
		}

		private void rdoGko_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rdoSelectedJkoAreaForGko.Checked)
			{
				this.btnSelectJko2.Visible = true;
				m_SelectedJkoNosForGko.Clear();
			}
			else
			{
				this.btnSelectJko2.Visible = false;
				ReadJkoListAll(m_SelectedJkoNosForGko);
			}
		}

		/// <summary>
		/// Opens the area selection dialog for the area file. Entries marked as missing are
		/// dropped, and Cancel leaves an empty selection.
		/// </summary>
		private void btnSelectJko1_Click(object sender, System.EventArgs e)
		{
			//存在チェック
			m_SelectedJkoNos = CheckJkoNoExits(GetJkoNo(false));
		}
		
		private ArrayList CheckJkoNoExits(ArrayList List)
		{
			ArrayList SelectedJkoNos = new ArrayList();
			foreach (string s in List)
			{
				// The pattern matches any entry ending in 存在しません), which covers both the area-file
				// mark and the road-file mark added in ReadJkoListNecessary.
				if (!Regex.IsMatch(s, "^.*存在しません\\)$"))
				{
					SelectedJkoNos.Add(s);
				}
			}
			return SelectedJkoNos;
		}

		/// <summary>
		/// For the road file, the dialog lists area numbers mapped from the file's road numbers,
		/// and the same filter removes unmatched roads.
		/// </summary>
		private void btnSelectJko2_Click(object sender, System.EventArgs e)
		{
			//存在チェック
			m_SelectedJkoNosForGko = CheckJkoNoExits(GetJkoNo(true));
		}

		/// <summary>
		/// 親コントロール内のリストボックスを全選択または全解除する
		/// </summary>
		private void SetSelected(object sender, System.EventArgs e)
		{
			bool bSelect = false;
			Control ctrl = (Control)sender;
			// Shared by the main form and the area selection dialog. The button's Text chooses
			// between select and clear, and its Parent decides which list boxes are affected.
			// btnAllIO_Click relies on this by passing a bare Control with the select text.
			if (ctrl.Text == "全選択")
			{
				bSelect = true;
			}

			if (!bSelect)
			{
				foreach (Control c in ctrl.Parent.Controls)
				{
					if (c.GetType() == typeof(ListBox))
					{
						ListBox box = c as ListBox;
						box.ClearSelected();
					}
				}
			}
			else
			{
				foreach (Control c in ctrl.Parent.Controls)
				{
					if (c.GetType() == typeof(ListBox))
					{
						ListBox box = c as ListBox;
						// Every index is selected in turn with repainting suspended, so a long
						// list is not redrawn once per item.
						box.BeginUpdate();
						int count = box.Items.Count;
						for (int i = 0; i < count; i++)
						{
							box.SelectedIndex = i;
						}
						box.EndUpdate();
					}
				}
			}
		}

		private void btnRefeJko_Click(object sender, System.EventArgs e)
		{
			Button btn = sender as Button;
			FileDialog dlg = null;
			if (rdoIn.Checked)
			{
				dlg = new OpenFileDialog();
				dlg.Title = "状況類似ファイルの読込";
				dlg.RestoreDirectory = true;
			}
			else
			{
				dlg = new SaveFileDialog();
				dlg.Title = "状況類似ファイルの出力";
				dlg.RestoreDirectory = true;
				dlg.CheckFileExists = false;
			}
			// The default name matches the text box's initial value. The dialog starts in the root
			// folder, and AddExtension with DefaultExt adds .TXT or .CSV when the user types none.
			dlg.FileName = "状況類似";
			string path = RootPath;
			dlg.InitialDirectory = path;
			dlg.AddExtension = true;
			if (rdoTXT.Checked)
			{
				dlg.DefaultExt = ".TXT";
				dlg.Filter = "テキスト(*.TXT)|*.txt";
			}
			else
			{
				dlg.DefaultExt = ".CSV";
				dlg.Filter = "CSVファイル(*.CSV)|*.csv";
			}

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				foreach (Control c in btn.Parent.Controls)
				{
					if (c is TextBox)
					{
						TextBox txt = c as TextBox;
						string name = dlg.FileName;
						toolTip1.SetToolTip(txtJko, name);
						name = Path.GetFileName(name);
						name = Regex.Replace(name, @"\.\w{3}$", "");
						// Setting Text runs txtJko_TextChanged, which rewrites m_JyokoAreaName.
						// The assignment below then replaces it with the dialog's path, so this
						// order matters.
						txt.Text = name;
					}
				}

				string fullName = dlg.FileName;
				fullName = Regex.Replace(fullName, @"\.\w{3}$", "");
				m_JyokoAreaName = fullName;
			}
		}

		private void btnRefeGko_Click(object sender, System.EventArgs e)
		{
			FileDialog dlg = null;
			Button btn = sender as Button;
			if (rdoIn.Checked)
			{
				dlg = new OpenFileDialog();
				dlg.Title = "状況類似ファイルの読込";
				dlg.RestoreDirectory = true;
			}
			else
			{
				dlg = new SaveFileDialog();
				dlg.Title = "状況類似ファイルの出力";
				dlg.RestoreDirectory = true;
			}
			dlg.FileName = "路線現況";
			string path = RootPath;
			dlg.InitialDirectory = path;
			dlg.AddExtension = true;
			if (rdoTXT.Checked)
			{
				dlg.DefaultExt = ".TXT";
				dlg.Filter = "テキスト(*.TXT)|*.txt";
			}
			else
			{
				dlg.DefaultExt = ".CSV";
				dlg.Filter = "CSVファイル(*.CSV)|*.csv";
			}
			// Set after the dialog type is chosen, so even the save dialog accepts only an
			// existing file.
			dlg.CheckFileExists = true;

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				foreach (Control c in btn.Parent.Controls)
				{
					if (c is TextBox)
					{
						TextBox txt = c as TextBox;
						string name = dlg.FileName;
						toolTip1.SetToolTip(txtGko, name);
						name = Path.GetFileName(name);
						name = Regex.Replace(name, @"\.\w{3}$", "");
						txt.Text = name;
					}
				}

				string fullName = dlg.FileName;
				fullName = Regex.Replace(fullName, @"\.\w{3}$", "");
				m_GnkyoDataName = fullName;
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			Form form = (Form)(sender as Button).Parent;
			// Used by the dialog that CreateJkoAreaSelectForm builds, whose buttons sit directly
			// on the form. Setting DialogResult lets ShowDialog in GetJkoNo return OK.
			form.DialogResult = DialogResult.OK;
			form.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Form form = (Form)(sender as Button).Parent;
			form.DialogResult = DialogResult.Cancel;
			form.Close();
		}

		private void EnableBtn(object sender, System.EventArgs e)
		{
			bool bEnable = false;
			CheckBox chk = sender as CheckBox;
			// The button named 状況類似地域選択 in the same parent is enabled only when this checkbox is
			// checked and carries the selected-area text; otherwise it is disabled.
			if (chk.Checked && chk.Text == "選択した状況類似地域")
			{
				bEnable = true;
			}

			foreach (Control c in chk.Parent.Controls)
			{
				if (c.Text == "状況類似地域選択")
				{
					c.Enabled = bEnable;
				}
				// When the sender becomes checked, every other checkbox in the parent is
				// unchecked, so the boxes act as a mutually exclusive group.
				if (c != chk && c.GetType().Name == "CheckBox")
				{
					CheckBox other = c as CheckBox;
					if (chk.Checked)
					{
						other.Checked = !chk.Checked;
					}
				}
			}
		}

		#region モード用メソッド


		/// <summary>
		/// Pairs a file with its category code ("01" to "05"). FileName is what the list boxes show
		/// and what ReadStart matches, and FullName is the combo box value.
		/// </summary>
		public class FactorFile
		{
			FileInfo m_FileInfo;
			string m_FactorCode;


			public FactorFile(string Fullpath, string code)
			{
				m_FileInfo = new FileInfo(Fullpath);
				m_FactorCode = code;
			}

			public string FileName 
			{
				get
				{
					return  m_FileInfo.Name;
				}
			}
			public string FileNameNoExt 
			{
				get
				{
					// Without an end anchor, every dot followed by three word characters is
					// removed, not only the last one: x.abc.TXT becomes x.
					return  Regex.Replace(m_FileInfo.Name,@"\.\w{3}","");
				}
			}

			public string FullName
			{
				get
				{
					return  m_FileInfo.FullName;
				}
			}
			public string FactorCode
			{
				get
				{
					return  m_FactorCode;
				}
				set
				{
					m_FactorCode = value;
				}
			}
		}

		/// <summary>
		/// Write-mode list item for one master-table row. ToString returns the name so the list box
		/// shows it. Type holds the source table's name, so WriteStart can tell apart equal names
		/// in different tables.
		/// </summary>
		public class FactorEntry
		{
			string m_FactorName;
			string m_CodeNo;
			string m_Type;
			string m_Ctgy;

			public FactorEntry(string FactorName,string CodeNo, string Type, string Ctgr)
			{
				m_FactorName = FactorName;
				m_CodeNo = CodeNo;
				m_Ctgy = Ctgr;
				m_Type = Type;
			}

			public string FactorName
			{
				get
				{
					return m_FactorName;
				}
			}
			public string CodeNo
			{
				get
				{
					return m_CodeNo;
				}
			}
			public string Type
			{
				get
				{
					return m_Type;
				}
			}
			public string Ctgry
			{
				get
				{
					return m_Ctgy;
				}
			}
			public override string ToString()
			{
				return m_FactorName;
			}
		}

		public class YouinIOFile
		{
			FileInfo m_FileInfo;
			public YouinIOFile(string FileName)
			{
				m_FileInfo = new FileInfo(FileName);
			}

			public string NoExtFile 
			{
				get
				{
					string ret = m_FileInfo.FullName;
					// Only a final dot plus three word characters is removed, for example
					// C:\r\a.TXT becomes C:\r\a. A path without one is returned unchanged.
					if (Regex.IsMatch(ret, @"\.\w{3}$"))
					{
						ret = Regex.Replace(ret,@"\.\w{3}$","");
					}
					else
					{
						return ret;
					}
					return ret;

				}	
			}

			public FileInfo FileInfo
			{
				get
				{	
					return m_FileInfo;
				}
			}
		}

		/// <summary>
		/// Signature of the read and write steps that process2 runs one file name at a time.
		/// </summary>
		private delegate bool IOFunc(string filename);

		private void ListBoxClear()
		{
			lstGairo.Items.Clear();
			lstTraffic.Items.Clear();
			lstEnv.Items.Clear();
			lstGyousei.Items.Clear();
			lstOther.Items.Clear();
		}

		/*ファイルの読み込み、格納*/
		private bool LoadFiles()
		{

			// Rebuilds the five category file lists from the root's subfolders. The lists are
			// cleared before the existence test, so a missing root leaves them empty and returns
			// false.
			DirectoryInfo dinfo = new DirectoryInfo(RootPath);

			m_Files = new Hashtable(16,0.5F);//各フォルダにおけるファイルの管理

			
			m_GairoFiles.Clear();
			m_TrafficFiles.Clear();
			m_EnvFiles.Clear();
			m_GyouseiFiles.Clear();
			m_OtherFiles.Clear();
			 
			if (!System.IO.Directory.Exists(RootPath)) 
			{
				return false;
			}

			string[] path = Directory.GetDirectories(RootPath);
			//ルートパス下の各フォルダに対してループ
			foreach (string singlePath in path)
			{
				string[] finfo = Directory.GetFiles(singlePath);
				
				// A subfolder's category is the last character of its path, so C:\r\3 feeds the
				// environment list with code "03". Folders ending in any other character, such as
				// 状況類似, are skipped.
				Char lastChar = singlePath[singlePath.Length - 1];
				switch (lastChar.ToString())
				{
					case "1" :
				
						foreach (string xx in finfo)
						{
							string singleFile = xx;
							// Every file in the folder is listed, whatever its extension.
							FactorFile fil = new FactorFile(singleFile, "01" );
							m_GairoFiles.Add(fil);
						}
						break;

					case "2" :
						foreach (string xx in finfo)
						{
							string singleFile = xx;
							FactorFile fil = new FactorFile(singleFile, "02" );
							m_TrafficFiles.Add(fil);
						}
						break;

					case "3" :
						foreach (string xx in finfo)
						{
							string singleFile = xx;
							FactorFile fil = new FactorFile(singleFile, "03" );
							m_EnvFiles.Add(fil);
						}
						break;

					case "4" :
					
						foreach (string xx in finfo)
						{
							string singleFile = xx;
							FactorFile fil = new FactorFile(singleFile, "04" );
							m_GyouseiFiles.Add(fil);
						}

						break;

					case "5" :					
						foreach (string xx in finfo)
						{
							string singleFile = xx;
							FactorFile fil = new FactorFile(singleFile, "05" );
							m_OtherFiles.Add(fil);
						}

						break;
				}

			}
			return true;
		}

		private bool DisplayFiles()
		{
			ListBoxClear();
			string path = RootPath;
			DirectoryInfo dinfo = new DirectoryInfo(path);

			if (!System.IO.Directory.Exists(path)) 
			{
				return false;
			}

			string[] dpath = Directory.GetDirectories(path);

			foreach (string dpt in dpath)
			{
				string[] finfo = Directory.GetFiles(dpt);
				// A list box is filled only when a subfolder ending in its digit exists. Its
				// content comes from the lists LoadFiles built, so LoadFiles must run first.
				Char lastChar = dpt[dpt.Length - 1];
				switch (lastChar.ToString())
				{
					case "1" :
						foreach (FactorFile f in m_GairoFiles)
						{
							this.lstGairo.Items.Add(f.FileName);
						}
						break;
					case "2" :
						foreach (FactorFile f in m_TrafficFiles)
						{
							this.lstTraffic.Items.Add(f.FileName);
						}					
						break;
					case "3" :
						foreach (FactorFile f in m_EnvFiles)
						{
							this.lstEnv.Items.Add(f.FileName);
						}
						break;
					case "4" :
						foreach (FactorFile f in m_GyouseiFiles)
						{
							this.lstGyousei.Items.Add(f.FileName);
						}
						break;
					case "5" :
						foreach (FactorFile f in m_OtherFiles)
						{
							this.lstOther.Items.Add(f.FileName);
						}
						break;
				}


			}

			return false;
		}

		private bool LoadTBLs()
		{
			da.SelectCommand.CommandText = "M_要因コード";
			da.SelectCommand.CommandType = CommandType.TableDirect;

			DataTable[] dts = { m_ds.M_要因コード, m_ds.M_要因数値, m_ds.M_要因計算, m_ds.M_直接格差率};

			foreach (DataTable dt in dts)
			{
				// Each table is cleared before Fill so repeated calls do not stack rows.
				// TableDirect reads the table whose name equals the DataTable's name.
				dt.Clear();
				da.SelectCommand.CommandText = dt.TableName;
				da.SelectCommand.CommandType = CommandType.TableDirect;
				da.Fill(dt);
			}
			
			return false;
		}

		private bool DisplayTBLs()
		{
			ListBoxClear();
			// A fresh connection is opened and closed for each of the four tables. Column 0 is the
			// code, column 1 the name and column 2 the category code.
			OleDbConnection con = new OleDbConnection(CRsnCommon.GetConStr(m_cmn.EditCityCode));
			using (OleDbCommand cmd = con.CreateCommand())
			{
				string[] dataIndex = new string[] {"M_要因コード", "M_要因数値", "M_要因計算","M_直接格差率"};
				int type = 0;
				foreach(string data in dataIndex)
				{
					type++;
					cmd.CommandText = data;
					cmd.CommandType = CommandType.TableDirect;
					OleDbDataReader dr = null;
					con.Open();
					try
					{
						dr = cmd.ExecuteReader();
				
						while (dr.Read())
						{
							// Rows with a null category, or a category outside "01" to "05", are
							// not listed.
							if (!dr.IsDBNull(2))
							{
								switch (dr.GetString(2))
								{
									case "01":
										// The source table name is stored as the entry's Type,
										// which WriteStart compares against the table it is
										// exporting.
										this.lstGairo.Items.Add(new FactorEntry(dr.GetString(1),dr.GetString(0),data,dr.GetString(2)));
										break;
									case "02":
										this.lstTraffic.Items.Add(new FactorEntry(dr.GetString(1),dr.GetString(0),data,dr.GetString(2))); 
										break;
									case "03":
										this.lstEnv.Items.Add(new FactorEntry(dr.GetString(1),dr.GetString(0),data,dr.GetString(2)));
										break;
									case "04":
										this.lstGyousei.Items.Add(new FactorEntry(dr.GetString(1),dr.GetString(0),data,dr.GetString(2)));
										break;
									case "05":
										this.lstOther.Items.Add(new FactorEntry(dr.GetString(1),dr.GetString(0),data,dr.GetString(2)));
										break;
								}
							}
						}
					}
					finally
					{
						dr.Close();
						con.Close();
					}

				}
				return true;
			}

		}

		#endregion

		private Form CreateJkoAreaSelectForm(out ListBox box)
		{
			Form form = new Form();
			form.Text = "状況類似地域選択";
			form.Name = "状況類似地域選択";
			form.Size = new System.Drawing.Size(330, 400);

			form.ControlBox = false;
			form.FormBorderStyle = FormBorderStyle.FixedSingle;
			form.MaximizeBox = false;
			form.MinimizeBox = false;

			// frm_Load centres the dialog over this form when it opens.
			form.Load += new EventHandler(frm_Load);

			box = new ListBox();
			form.Controls.Add(box);
			
			
			box.Location = new System.Drawing.Point(10,40);
			box.Size = new Size(300,300);
			box.SelectionMode = SelectionMode.MultiSimple;


			Label label = new Label();
			label.Text = "状況類似地域選択";
			label.FlatStyle = FlatStyle.Popup;
			label.BorderStyle = BorderStyle.Fixed3D;
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.Size = new Size(box.Width,20);
			label.Location = new Point(10,10);

			form.Controls.Add(label);

			Button Btn1 = new Button();
			Btn1.Size = new Size(60,20);
			// The buttons are placed below the list box, each to the right of the previous one.
			// SetSelected finds the list box through the form as Parent.
			Btn1.Location = new Point(box.Left, box.Bottom + 5);
			Btn1.Text = "全選択";
			Btn1.Click += new EventHandler(SetSelected);
			form.Controls.Add(Btn1);

			Button Btn2 = new Button();
			Btn2.Size = new Size(60,20);
			Btn2.Location = new Point(Btn1.Right + 5, box.Bottom + 5);
			Btn2.Text = "全解除";
			Btn2.Click += new EventHandler(SetSelected);
			form.Controls.Add(Btn2);

			Button Btn3 = new Button();
			form.Controls.Add(Btn3);
			// Enter triggers OK and Esc triggers Cancel through AcceptButton and CancelButton.
			form.AcceptButton = Btn3;
			Btn3.Text =  "OK";
			Btn3.Size = new Size(80,20);
			Btn3.Location = new Point(Btn2.Right + 10, box.Bottom + 5);
			Btn3.Click += new EventHandler(btnOK_Click);

			Button Btn4 = new Button();
			form.Controls.Add(Btn4);
			form.CancelButton = Btn4;
			Btn4.Text =  "ｷｬﾝｾﾙ";
			Btn4.Size = new Size(80,20);
			Btn4.Location = new Point(Btn3.Right + 5, box.Bottom + 5);
			Btn4.Click += new EventHandler(btnCancel_Click);

			return form;
		}

		private ArrayList GetJkoNo(bool bGko)
		{
			ListBox lb;
			Form frm = CreateJkoAreaSelectForm(out lb);
			lb.Items.Clear();

			// The dialog appears only when ReadJkoListNecessary reports something to choose from.
			// Otherwise an empty list is returned and no dialog opens.
			if (ReadJkoListNecessary(lb.Items, bGko))
			{
				ArrayList ret = new ArrayList();
				if (frm.ShowDialog() ==  DialogResult.OK)
				{
					foreach (string item in lb.SelectedItems)
					{
						ret.Add(item);
					}
				}
				return ret;
			}
			else
			{
				return new ArrayList();
			}
		}

		/// <summary>
		/// 指定されたDataTableにRowを追加し、DataTableにパラメーター割り当て
		/// DataTableの構造は直接格差テーブル・要因コード変更テーブル相同。
		/// ただし、構造は単に同じだけでテーブル名は指定に従ってパラメーターで指定されたものが
		/// 設定されます。
		/// </summary>
		/// <param name="dt">追加先</param>
		/// <param name="code">テーブル名</param>
		/// <param name="Name"></param>
		/// <param name="JyoCode"></param>
		/// <param name="JyoKmk"></param>
		/// <param name="detail"></param>
		/// <returns></returns>
		private bool RegsterEntry(DataTable dt, string code, string Name, string JyoCode, string JyoKmk, DataTable detail)
		{
			bool bRet = true;

			// Looks for an existing list entry with the same name and condition code in the
			// current manager's ListTable, for example 名称 = 'X' AND 条件CODE = '01'.
			DataView dv = new DataView(m_mngr.ListTable);

			string filter = "名称 = '{0}' AND 条件CODE = '{1}'";

			filter = string.Format(filter,Name,JyoCode);

			dv.RowFilter = filter;

			IEnumerator e = dv.GetEnumerator();

			// The first MoveNext steps onto the first match and the second checks for another one.
			// Two or more matches make the entry ambiguous, and the method returns false.
			e.MoveNext();
			if(e.MoveNext())
			{
				return false;
			}

			// With exactly one match the loop body runs once and always returns, so code below the
			// loop is reached only when no entry exists yet.
			foreach (DataRowView drv in dv)
			{
				// frmMessageBox mode 2 reports that the entry already exists. Ignore skips all
				// later prompts, No skips this file, and Cancel also stops the whole run through
				// m_bCancel.
				if (!m_bIgnore)
				{
					string type = EFactorTypeName.GetString(m_mngr.Type);
					frmMessageBox msg = new frmMessageBox(Name + " (" + JyoKmk + ") は既に" + type, 2);
					msg.StartPosition = FormStartPosition.CenterParent;

					DialogResult result = msg.ShowDialog();
					switch (result)
					{
						case DialogResult.Ignore :
							m_bIgnore = true;
							break;
						case DialogResult.No :
							bRet = false;
							break;
						case DialogResult.Cancel :
						{
							m_bCancel = true;
							bRet = false;
							break;
						}
					}

				}
				
				if (bRet)
				{
					//同コードが存在したらそれを選択状態にし、内容を入れ替える
					m_mngr.CurrentCode = drv[0].ToString();

					// The detail table is rebuilt for the existing entry. Reassigning detail
					// changes only this parameter, so ReadFactor reads the result from
					// m_mngr.Detail.
					detail = m_mngr.CreatFactorDetail(detail.TableName, code);

					//名称の設定

					if (detail is FactorDetailsTBL)
					{
						(detail as FactorDetailsTBL).FactorName = Name;
					}

					return true;
				}
				else
				{
					return false;
				}


			}


			// A new entry gets columns 0 to 3: table code, name, condition code and the condition
			// item looked up from that code. ReadFactor saves ListTable through da.Update
			// afterwards.
			DataRow newDR = dt.NewRow();
			newDR[0] = code;
			newDR[1] = Name;
			newDR[2] = JyoCode;
            //条件CODEからの条件項目の検索
			newDR[3] = m_mngr.GetJyoKmk(JyoCode);
			dt.Rows.Add(newDR);

			detail = m_mngr.CreatFactorDetail(detail.TableName, code);

			return true;
		}

		private void TryCreateDir(string sSelectPath)
		{
			//指定フォルダに書き込めるかを、一時フォルダを作って確認する
			
			int i = 1;
			// Finds the first unused numeric name. In a root that already has 1 to 5, the probe is
			// 6.
			string newPath = Path.Combine(sSelectPath, i.ToString());		//1から開始
				
			while (Directory.Exists(newPath))								//あるなら無視して次へ
			{
				i++;
				newPath = Path.Combine(sSelectPath, i.ToString());
			};

			try
			{
				// A failure to create the probe folder propagates to the caller, which shows the
				// message.
				Directory.CreateDirectory(newPath);
			}

			catch
			{
				throw;
			}
			finally
			{
				//カラのフォルダなら削除
				if (Directory.Exists(newPath))
				{
					// The probe is removed in every case. Only a folder this method just created,
					// and so an empty one, is deleted.
					Directory.Delete(newPath);
				}
			}
		}

		private string GetPathFromComboBox(bool bGko)
		{
			string filename = null;
			if (bGko)
			{
				if (cboGko.SelectedValue != null)
				{
					// The value is the full path with extension. On an empty choice a message is
					// shown and "" is returned, which every caller treats as stop.
					filename = cboGko.SelectedValue.ToString();
				}
				else
				{
					MessageBox.Show("路線現況ファイルを選択して下さい。","シミュレーションプログラム"
						,MessageBoxButtons.OK, MessageBoxIcon.Information);
					return "";
				}
			}
			else
			{
				if (cboJko.SelectedValue != null)
				{
					filename = cboJko.SelectedValue.ToString();
				}
				else
				{
					MessageBox.Show("状況類似ファイルを選択して下さい。","シミュレーションプログラム"
						,MessageBoxButtons.OK, MessageBoxIcon.Information);
					return "";
				}
			}
			return filename;
		}

		/// <summary>
		/// 引数で指定された　
		///		現況データから該当する状況類似番号を
		///		状況類似データから該当する状況類似番号を
		/// 取得する。
		/// </summary>
		/// <param name="List">追加先</param>
		/// <param name="bGko">路線現況ならtrue</param>
		/// <returns></returns>
		private bool ReadJkoListNecessary(IList List, bool bGko)
		{
			// Fills List with candidates for the area selection dialog and returns whether the
			// dialog should open. Write mode takes area numbers from M_要因. Read mode takes the
			// first field of each data line in the chosen file, checks area numbers against
			// M_RUIJI, or maps road numbers to area numbers through M_ROSEN.
			bool bRet = false;

			//現在の選択状況が二重に登録されないように
			//クリアしてあと追加する
			List.Clear();
			
			using (OleDbConnection cn = new OleDbConnection(CRsnCommon.GetConStr(m_cmn.EditCityCode)))
			{

				using (OleDbCommand cmd = cn.CreateCommand())
				{
					try
					{
						cn.Open();

						//出力時は要因テーブルから、読込時はファイルから取得する

						if (rdoOut.Checked)
						{
							//要因から
							cmd.CommandText = "SELECT 状況類似番号 FROM M_要因";

							// Distinct area numbers present in M_要因 are collected in read order.
							OleDbDataReader dr = null;

							try
							{
								dr = cmd.ExecuteReader();
								while (dr.Read())
								{
									string code = dr.GetString(0);
									if (!List.Contains(code))
									{
										List.Add(code);
									}
								}
								bRet = true;
								// With no rows, a message item is added and false is returned, so
								// GetJkoNo shows no dialog.
								if (List.Count < 1)
								{
									List.Add("要因が設定されていません。");
									bRet = false;
								}

							}
							finally
							{
								dr.Close();
							}
						}
						else if (rdoIn.Checked)
						{
							// A return inside the using blocks still runs the finally, so the
							// connection is closed.
							string path = GetPathFromComboBox(bGko);
							if (path == "")
							{
								return false;
							}

							if (System.IO.File.Exists(path))
							{
								// The separator follows the file's own extension,
								// case-insensitively: .csv gives a comma and anything else a tab.
								char sepChar = '\0';
								
								bool int_error = false;
								if (System.Text.RegularExpressions.Regex.IsMatch(path,".csv$",RegexOptions.IgnoreCase))
								{
									sepChar = ',';
								}
								else
								{
									sepChar = '\t';
								}
	
								try
								{
									//ファイルを開いて1行目から種類を判断する
									using (StreamReader sr = new StreamReader(path,System.Text.Encoding.GetEncoding("shift-jis")))
									{
									

										// The file is read as Shift-JIS, the same encoding the
										// writers use.
										string line = sr.ReadLine();
										if (line == null)
										{
											MessageBox.Show("ファイルが空です。","シミュレーションプログラム"
												,MessageBoxButtons.OK, MessageBoxIcon.Information);
											return false;
										}


										string[] lineData = line.Split(sepChar);

										string fileType = "路線現況ファイル";
										// The flag is true while the header is acceptable: it
										// starts true and each test is ANDed in. A one-field line
										// makes it false before fields 0 and 1 are indexed.
										bool invalidFile = true;

										if (bGko)
										{
											invalidFile &= (lineData.Length >= 2);
											if (invalidFile)
											{
												invalidFile &= lineData[0] == "R";
												invalidFile &= lineData[1] == "路線現況";
											}
											
										}
										else
										{
											invalidFile &= (lineData.Length >= 2);
											if (invalidFile)
											{

												invalidFile &= lineData[0] == "J";
												invalidFile &= lineData[1] == "状況類似地域価格形成要因";
											}

											fileType = "状況類似ファイル";

										}

										if (!invalidFile)
										{
											MessageBox.Show("1行目が正しくありません。\n"
													+ "正しい" + fileType +"を選択して下さい。"
													,"シミュレーションプログラム"
													,MessageBoxButtons.OK
													,MessageBoxIcon.Information);
												return false;

										}
										// Each remaining line contributes its first field once. An
										// empty line contributes "".
										while (sr.Peek() != -1)
										{
											line = sr.ReadLine();

											string code = line.Split(sepChar)[0];

											if (!List.Contains(code))
											{
												List.Add(code);
											}
										}


										sr.Close();

										bRet= true;

										// With a valid header and no data lines, a message item is
										// shown in the dialog, and the database checks below are
										// skipped.
										if (List.Count < 1)
										{
											List.Add("データがありません。");
											int_error = true;
											bRet = true;
										}
									}
									//====ここまでで、状況類似、現況エリアとしてデータが引っ張られた

									if  (!bGko)
									{
										//ここからはDBとの比較
										if (!int_error)
										{
											// Each area number is looked up with one positional
											// parameter. ExecuteScalar returns null when no row
											// matches.
											cmd.CommandText = "SELECT JkoNo FROM M_RUIJI WHERE JkoNo=?";


											cmd.Parameters.Add(new OleDbParameter("JkoNo", OleDbType.VarWChar,25));

											for (int i = 0 ; i < List.Count; i++)
											{
												cmd.Parameters[0].Value = List[i];

												object oRet = cmd.ExecuteScalar();
												//無ければ印を付ける
												if (oRet == null)
												{
													// Marks the entry in place, for example 12 becomes
													// 12 (存在しません). CheckJkoNoExits later drops such
													// entries.
													List[i] = List[i] + " (存在しません)";
												}
											}
										}
										return bRet;

									}
									//ここからが路線現況のチェック
									else
									{
										if (int_error)
										{
											return true;
										}

										//路線番号から状況類似番号を取得する
										cmd.CommandText = "SELECT 状況類似番号 FROM M_ROSEN  Where 路線番号 =?";


										// Each road number is replaced by its area number. An area
										// number already in the list turns the entry into a 重複
										// marker, so roads R1 and R2 in area A yield A, 重複, and
										// then just A.
										cmd.Parameters.Add(new OleDbParameter("路線番号", OleDbType.VarWChar,25));

										for (int i = 0 ; i < List.Count; i++)
										{
											cmd.Parameters[0].Value = List[i];
										
											object oRet = cmd.ExecuteScalar();
											//無ければ印を付ける
											if (oRet == null)
											{
												List[i] = List[i] + " (該当する状況類似地域が存在しません)" ;
											}
											else
											{
												string jkoNo = oRet.ToString();

												if (!List.Contains(jkoNo))
												{
													List[i] = jkoNo;
												}
												else
												{
													List[i] = "重複";
												}


											}

										}
										// List.Remove deletes only the first match, so it repeats
										// until no marker is left.
										while(true)
										{
											if (!List.Contains("重複"))
											{
												break;
											}
											else
											{
												List.Remove("重複");
											}
										}

										if (List.Count < 1)
										{
											List.Add("該当する状況類似地域が見つかりません。");
										}
									}

									
								}
								catch (Exception ex)
								{
									// Errors while reading the file are shown, and the method
									// returns the result reached so far.
									CRsnCommon.ShowErrMessage(ex);
								}
							}
						}
					}
					finally
					{
						cn.Close();
					}
				}
			}
			return bRet;
		}

		/// <summary>
		/// Appends every JkoNo in M_RUIJI that is not already in List. Entries already present
		/// stay.
		/// </summary>
		private void ReadJkoListAll(IList List)
		{
			using(OleDbConnection cn = new OleDbConnection(CRsnCommon.GetConStr(m_cmn.EditCityCode)) )
			{
				using (OleDbCommand cmd = cn.CreateCommand())
				{
					cmd.CommandText = "SELECT JkoNo FROM M_RUIJI";
					cn.Open();

					OleDbDataReader dr = null;
					try
					{
						dr = cmd.ExecuteReader();
						while (dr.Read())
						{
							string ret = dr.GetString(0);
							if (!List.Contains(ret))
							{
								List.Add(ret);
							}
						}
					}
					finally
					{
						dr.Close();
					}
				}
			}
		}

		private void ReadStart(bool bSelectedOnly)
		{
			// Per-run state is reset so prompts, cancellation and the log start fresh for each
			// read.
			bErr = false;
			m_LogErr = "";
			m_bCancel = false;

			m_bIgnore = false;
			//ファイルの読み込み

			bool factor = false;
			bool doIO = false;
			IOMode io = IOMode.None;
			if (chkFactor.Checked)
			{
				io |= IOMode.Factor;
			}
			if (chkJkoData.Checked)
			{
				io |= IOMode.Jko;
			}
			if (chkGkoData.Checked)
			{
				io |= IOMode.Gko;
			}
			// CheckDeta runs before the empty-selection check, so orphan tables can be offered for
			// removal even when nothing ends up being read.
			CheckDeta();

			//IO(フラグ)が選択されていない状態ならば戻る。
			if ((int)io == 0)
			{
				MessageBox.Show("項目が選択されていません。", "シミュレーションプログラム"
					, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			//要因比準表の読み込みが許可されているならば
			//要因ファイル一覧の読み込みに進む
			if (chkFactor.Checked)
			{
				// Factor files are read only when at least one list has a selection and the user
				// confirms.
				if (lstGairo.SelectedIndex != -1 || lstEnv.SelectedIndex != -1 ||
					lstGyousei.SelectedIndex != -1 || lstOther.SelectedIndex != -1 ||
					lstTraffic.SelectedIndex != -1)
				{
					if (MessageBox.Show("選択された価格形成要因を読み込みます。\nよろしいですか？"
						,"シミュレーションプログラム"
						, MessageBoxButtons.YesNo
						, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						factor = true;
					}
				}
				if (factor)
				{
					doIO = true;
					/*選択されているファイルを条件フォルダごとに読み込む*/
					ListBox[] collectionBox = { lstGairo, lstTraffic, lstEnv, lstGyousei, lstOther };
					ArrayList[] collectionFiles = { m_GairoFiles, m_TrafficFiles, m_EnvFiles, m_GyouseiFiles, m_OtherFiles };

					// Categories are processed in list order 1, 2, 3, 4, 5. Cancel from any prompt
					// stops the remaining files and categories.
					for (int i = 0 ; i != 5 && !m_bCancel ; i++)
					{
						ListBox box = collectionBox[i];

						ArrayList FileHolder = collectionFiles[i];

						// Each selected name is matched against the category's FactorFile entries
						// by file name, and every match is read with ReadFactor.
						foreach (string s in box.SelectedItems)
						{
							foreach (FactorFile f in FileHolder)
							{
								//アイテムに格納されているファイル名と一致するかどうか
								if (s == f.FileName)
								{
									if (m_bCancel)
									{
										break;
									}
									//ファイルを読む
									ReadFactor(f.FullName);
								}
							}
							if (m_bCancel)
							{
								break;
							}
						}
					}
				}
			}

			//チェックを外す
			if ((io & IOMode.Factor) != 0)
			{
				// XOR clears the Factor bit, for example All (7) becomes JkoGko (6), leaving only
				// the area and road choices for the switch.
				io ^= IOMode.Factor;
			}
			// None, meaning only factor files were chosen, matches no case here.
			switch (io)
			{
				case IOMode.Jko:
				{
					if (MessageBox.Show("選択された状況類似地域と価格形成要因対応を読み込みます。\nよろしいですか？"
						,"シミュレーションプログラム"
						, MessageBoxButtons.YesNo
						, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						doIO = true;
						string filename = GetPathFromComboBox(false);
						if (filename == "")
						{
							return;
						}
						ReadJyokyo(filename);
					}
					break;
				}
				case IOMode.Gko:
				{
					//ファイル名を取得
					if (MessageBox.Show("選択された路線現況データを読み込みます。\nよろしいですか？"
						, "シミュレーションプログラム"
						, MessageBoxButtons.YesNo
						, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						doIO = true;
						string filename = GetPathFromComboBox(true);
						if (filename == "")
						{
							return;
						}
						ReadGenkyo(filename);
					}
					break;
				}
				case (IOMode.JkoGko) :
					{
						if (MessageBox.Show("選択された状況類似地域と価格形成要因対応、路線現況データを読み込みます。\nよろしいですか？"
							, "シミュレーションプログラム"
							, MessageBoxButtons.YesNo
							, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							doIO = true;
							// The area file is read before the road file, because ReadGenkyo
							// updates only M_要因 rows that already exist for a road's EL.
							string filename = GetPathFromComboBox(false);
							if (filename == "")
							{
								return;
							}
							ReadJyokyo(filename);

							filename = GetPathFromComboBox(true);
							if (filename == "")
							{
								return;
							}
							ReadGenkyo(filename);
						}
						break;
					}
			}

			//ログの出力とエラーメッセージの表示まで
			if (bErr)
			{
				// The log is overwritten, not appended, on every run that had errors.
				string filename = Path.Combine(RootPath, "価格形成要因ERR.LOG");
				StreamWriter sw = new StreamWriter(filename,false, System.Text.Encoding.GetEncoding("shift-jis"));

				sw.Write(m_LogErr);

				sw.Close();

				if (MessageBox.Show("エラーが発生しました。\n詳細を確認しますか?"
					,"エラー確認"
					,MessageBoxButtons.YesNo
					,MessageBoxIcon.Question) == DialogResult.Yes)
				{
					frmYouinErr f = new frmYouinErr();
					f.ShowErrMessage(m_LogErr);
				}
			}
				
			else
			{

				// The completion message appears only when something was attempted and not
				// cancelled.
				if (doIO && !m_bCancel)
				{
					MessageBox.Show("終了しました。","価格形成要因入出力",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
		}

		private void WriteStart(bool bSelectedOnly)
		{
			// Mirrors ReadStart for export. Factor tables go into the numbered category folders,
			// and the area and road files go to m_JyokoAreaName and m_GnkyoDataName with m_ExtStr
			// appended.
			IOMode io = IOMode.None;
			if (chkFactor.Checked)
			{
				io |= IOMode.Factor;
			}
			if (chkJkoData.Checked)
			{
				io |= IOMode.Jko;
			}
			if (chkGkoData.Checked)
			{
				io |= IOMode.Gko;
			}
			m_bIgnore = false;
			m_bCancel = false;
			bErr = false;
			bool factor = false;
			bool doIO = false;

			//IO(フラグ)が選択されていない状態ならば戻る。
			if ((int)io == 0)
			{
				MessageBox.Show("項目が選択されていません。", "シミュレーションプログラム"
					, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			//要因比準表の出力が許可されているならば
			//要因ファイル一覧の出力に進む
			if (chkFactor.Checked)
			{ 
				if (lstGairo.SelectedIndex != -1 || lstEnv.SelectedIndex != -1 ||
					lstGyousei.SelectedIndex != -1 || lstOther.SelectedIndex != -1 ||
					lstTraffic.SelectedIndex != -1)
				{
					if (MessageBox.Show("選択された価格形成要因を出力します。\nよろしいですか？"
						,"シミュレーションプログラム"
						, MessageBoxButtons.YesNo
						, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						factor = true;
					}
				}

				if (factor)
				{

					// The root may have been removed since it was chosen, so it is recreated
					// before writing.
					if (!System.IO.Directory.Exists(RootPath))
					{
						System.IO.Directory.CreateDirectory(RootPath);
					}
					

					doIO = true;

					// The order of this array sets each table's type: M_要因コード is 1, M_要因数値 2,
					// M_要因計算 3 and M_直接格差率 4. This matches the numbering CheckDeta uses.
					DataTable[] dts = { m_ds.M_要因コード, m_ds.M_要因数値, m_ds.M_要因計算,m_ds.M_直接格差率};

					foreach (DataTable dt in dts)
					{
						dt.Clear();
						da.SelectCommand.CommandText = dt.TableName;
						da.SelectCommand.CommandType = CommandType.TableDirect;
						da.Fill(dt);
					}


					ListBox[] collectionBox = { lstGairo, lstTraffic, lstEnv, lstGyousei, lstOther };

					int TypeCode = 1;
					foreach (DataTable dt in dts)
					{
						// Each table gets its own pricing manager, whose ListTable holds that
						// table's rows for WriteFactor.
						EFactorType eType = (EFactorType)(byte)TypeCode;

						m_mngr = new CPricingManager(eType);
						m_mngr.FillListTable(dt);


						//１行ずつ読み込む
						foreach (DataRow row in dt.Rows)
						{
							// The category code picks the list box: "03" becomes 3, which is index
							// 2, lstEnv.
							int code = Convert.ToInt32(row[2]);

							foreach (FactorEntry s in collectionBox[code - 1].SelectedItems)
							{
								// Name, code, category and source table must all match. The same
								// name can exist in several tables, and only the selected entry is
								// exported.
								if (((row[1].Equals(s.ToString()))&&(row[0].Equals(s.CodeNo))
									&&(row[2].Equals(s.Ctgry))&&(dt.TableName.Equals(s.Type))))
								{
									// {0:D1} of 3 gives folder 3, so a factor X is written to
									// RootPath\3\X.TXT or X.CSV.
									string path = Path.Combine(RootPath, string.Format("{0:D1}", int.Parse(row[2].ToString())));
									if (!System.IO.Directory.Exists(path))
									{
										System.IO.Directory.CreateDirectory(path);
									}

									if (m_bCancel)
									{
										break;
									}
									WriteFactor(Path.Combine(path, row[1] + m_ExtStr), row);
								}
							}
							if (m_bCancel)
							{
								break;
							}
						}
						if (m_bCancel)
						{
							break;
						}
						TypeCode++;
					}
				}
			}
			//チェックを外す
			if ((io & IOMode.Factor) != 0)
			{
				io ^= IOMode.Factor;
			}
			switch (io)
			{
				case IOMode.Jko:
				{
					if (MessageBox.Show("選択された状況類似地域と価格形成要因対応を出力します。\nよろしいですか？","シミュレーションプログラム"
						,MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						doIO = true;
						// The stored path has no extension at this point (btnSelectedIO_Click
						// stripped it), so the current one is appended.
						WriteJyokyo(m_JyokoAreaName + m_ExtStr);
					}
					break;
				}
				case IOMode.Gko:
				{
					if (MessageBox.Show("選択された路線現況データを出力します。\nよろしいですか？","シミュレーションプログラム"
						,MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						doIO = true;
						WriteGenkyo(m_GnkyoDataName + m_ExtStr);
					}
					break;
				}
				case (IOMode.JkoGko):
				{
					if (MessageBox.Show("選択された状況類似地域と価格形成要因対応、選択された路線現況データを出力します。\nよろしいですか？","シミュレーションプログラム"
						, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						doIO = true;
						WriteJyokyo(m_JyokoAreaName + m_ExtStr);
						WriteGenkyo(m_GnkyoDataName + m_ExtStr);
					}
					break;
				}
			}
			if (bErr)
			{
				string filename = Path.Combine(RootPath, "価格形成要因ERR.LOG");
				StreamWriter sw = new StreamWriter(filename,false, System.Text.Encoding.GetEncoding("shift-jis"));

				sw.Write(m_LogErr);

				sw.Close();

				if (MessageBox.Show("エラーが発生しました。\n詳細を確認しますか?"
					,"エラー確認"
					, MessageBoxButtons.YesNo
					, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					frmYouinErr f = new frmYouinErr();
					f.ShowErrMessage(m_LogErr);
				}
			}
			else
			{
				if (doIO && !m_bCancel)
				{
					MessageBox.Show("終了しました。","価格形成要因入出力",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
		}
		private bool WriteFactor(string filename, DataRow row)
		{
			// Writes one factor table: a header line, then the body produced by the detail
			// object's WriteToFile. An existing file is overwritten only after the frmMessageBox
			// mode-1 prompt, unless Ignore was chosen earlier in the run.
			bool bRet = false;

			TextWriter tw = null;

			string LineStr;
			bool bData = true;
			//もしIgnoreが選択されていなかったらメッセージ
			if (File.Exists(filename) && (!m_bIgnore))
			{
				frmMessageBox msg = new frmMessageBox(filename, 1);
				msg.StartPosition = FormStartPosition.CenterParent;
				DialogResult result = msg.ShowDialog();
				// Ignore overwrites this file and every later one without asking, No skips this
				// file, and Cancel stops the whole export.
				switch (result)
				{
					case DialogResult.Ignore :
						m_bIgnore =true;
						break;
					case DialogResult.No:
						bData = false;
						break;
					case DialogResult.Cancel:
					{
						m_bCancel = true;
						bData = false;
						break;
					}
				}
			}
			if (!bData)
			{
				return false;
			}

			// Detail table name is the entry code followed by the manager's Suffix.
			string tableName = row[0].ToString() + m_mngr.Suffix;

			try
			{
				using (tw = new StreamWriter(filename, false, System.Text.Encoding.GetEncoding("shift-jis")))
				{
					DataTable dt = new DataTable();

					//1行目：条件CODE、条件項目、名称、種別CODE、種別名
					LineStr = row[2] + m_SepChar.ToString() + row[3] + m_SepChar + row[1]
						+ m_SepChar;
					// The type code is two digits, so type 2 is written as 02, followed by the
					// type name. With a tab separator the header reads category, item, name, 02,
					// name of type, which ReadFactor parses back.
					LineStr = LineStr + string.Format("{0:D2}", (byte)m_mngr.Type) + m_SepChar + EFactorTypeName.GetString(m_mngr.Type);
					//改行
					LineStr += System.Environment.NewLine;
					tw.Write(LineStr);


					//2行目以降：比準表の内容

					m_mngr.Connection = m_Factor.EditCityConnection;
					// Connection and FactorMain must be set before CreatFactorDetail loads the
					// detail table.
					m_mngr.FactorMain = m_Factor;
					m_mngr.CreatFactorDetail(tableName, "");

					// The body is written through the same writer, directly after the header.
					IFactor f = m_mngr.Detail;

					f.WriteToFile(tw, m_SepChar);

				}
			}
			catch (Exception e)
			{
				CRsnCommon.ShowErrMessage(e);
			}
			if (tw != null)
			{
				tw.Close();
			}
			return bRet;
		}
		private bool WriteJyokyo(string filename)
		{
			//ファイルが存在する場合は上書きするかを確認する
			bool bRetOverWrite = true;

			// The overwrite question here is a plain Yes/No and does not use the run's Ignore
			// setting.
			if (System.IO.File.Exists(filename) )
			{
				DialogResult save = MessageBox.Show(filename + "は既に存在しています。\n上書きしますか?", "シミュレーションプログラム",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				if (save == DialogResult.No)
				{
					bRetOverWrite = false;
				}
			}
			if (!bRetOverWrite)
			{
				return false;
			}

			bool bRet = false;

			TextWriter tw = null;

			string LineStr = "";
			string SqlStr = "";

			try
			{
				using (tw = new StreamWriter(filename, false, System.Text.Encoding.GetEncoding("shift-jis")))
				{
					DataTable dt = new DataTable();
					// This header is what ReadJkoListNecessary and ReadJyokyo check: J, then the
					// title.
					LineStr = "J" + m_SepChar + "状況類似地域価格形成要因" + System.Environment.NewLine;

					tw.Write(LineStr);
					// DISTINCT collapses M_要因 rows that carry the same factor for the same area.
					SqlStr = "SELECT DISTINCT "+ "要因項目CODE,要因項目TableNo,要因条件名称,要因条件項目"
						+ ",要因条件項目CODE, 状況類似番号 FROM M_要因";


					using (OleDbCommand cmd = m_Factor.EditCityConnection.CreateCommand())
					{
						cmd.CommandText = SqlStr;

						dt = new DataTable();
						new OleDbDataAdapter(cmd).Fill(dt);

						m_ds.M_要因.Rows.Clear();
						m_ds.M_要因.BeginLoadData();

						LineStr = "";
						string str = "";
						foreach (DataRow row in dt.Rows)
						{
							// With selected areas, rows of other areas are skipped. Rows with a
							// null area number are kept.
							if (rdoSelectedJkoArea.Checked)
							{
								if (!row.IsNull("状況類似番号"))
								{
									str = row["状況類似番号"].ToString();
									if (!m_SelectedJkoNos.Contains(str))
									{
										continue;
									}
								}
							}


							// Six fields per line: area number, condition code, condition item,
							// condition name, type code and type name, as ReadJyokyo expects.
							if (!row.IsNull("状況類似番号"))
							{
								LineStr += row["状況類似番号"].ToString();
							}
							LineStr = LineStr + m_SepChar;
							if (!row.IsNull("要因条件項目CODE"))
							{
								LineStr += row["要因条件項目CODE"].ToString();
							}
							LineStr = LineStr + m_SepChar;
							if (!row.IsNull("要因条件項目"))
							{
								LineStr += row["要因条件項目"].ToString();
							}
							LineStr = LineStr + m_SepChar;
							if (!row.IsNull("要因条件名称"))
							{
								LineStr += row["要因条件名称"].ToString();
							}
							LineStr = LineStr + m_SepChar;
							if (!row.IsNull("要因項目CODE"))
							{
								LineStr += row["要因項目CODE"].ToString();
							}
							LineStr = LineStr + m_SepChar;

							// The type code is parsed to look up the type name written as the last
							// field.
							EFactorType eType = (EFactorType)(byte)int.Parse(row["要因項目CODE"].ToString());

							LineStr += EFactorTypeName.GetString(eType);

							LineStr = LineStr + System.Environment.NewLine;
						}
						// All lines are collected in memory and written in one call.
						tw.Write(LineStr);//格納されているテキストを実際にファイルに落とす
					}

					if (tw != null)
					{
						tw.Close();
					}

				}

			}

			catch (Exception e)
			{
				CRsnCommon.ShowErrMessage(e);
			}
			return bRet;
		}

		private bool WriteGenkyo(string filename)
		{
			// Exports factor values per road for the selected areas. Rows of M_要因 are found by
			// area number, their EL keys are collected, each EL is mapped to a road number through
			// M_ROSEN, and one line per M_要因 row is written.
			bool bRetOverWrite = true;

			//ファイルがあるか、
			if (System.IO.File.Exists(filename) )
			{
				DialogResult save = MessageBox.Show(filename + "は既に存在しています。\n上書きしますか?", "シミュレーションプログラム",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    //ファイルがあり、そのファイルを上書きの保存しない。
				if (save == DialogResult.No)
				{
					bRetOverWrite = false;
				}
			}


			//falseならば、戻る
			if (!bRetOverWrite)
			{
				return false;
			}

			bool bRet = false;

			TextWriter tw = null;


			string LineStr = "";
			string SqlStr = "";
			try
			{
				using (tw = new StreamWriter(filename, false, System.Text.Encoding.GetEncoding("shift-jis")))
				{
					// R plus 路線現況 is the header ReadGenkyo and ReadJkoListNecessary check.
					LineStr = "R" + m_SepChar + "路線現況" + System.Environment.NewLine;

					tw.Write(LineStr);

					//選択された状況類似番号で絞り込む
					SqlStr = "Where 状況類似番号 In (";

					// One positional marker per selected area, so three areas give Where 状況類似番号 In
					// (?,?,?). Values are added below in the same order.
					if (this.m_SelectedJkoNosForGko.Count > 0)
					{
						for (int i = 0; i < m_SelectedJkoNosForGko.Count; i++)
						{
							if (i > 0)
							{
								SqlStr += ",";
							}
							SqlStr += "?";
						}
						SqlStr += ")";
					}
					else
					{
						// With no areas selected the method returns after the header, and the file
						// holds only that line.
						return false;
					}

					SqlStr = "SELECT * FROM M_要因 " + SqlStr + " ORDER BY 状況類似番号";

					

					DataTable dt = new DataTable();

					using (OleDbCommand cmd = m_Factor.EditCityConnection.CreateCommand())
					{
						cmd.CommandText = SqlStr;
						foreach (object jkoNo in m_SelectedJkoNosForGko)
						{
							// OLE DB binds ? markers by position, so parameter names are
							// informational and order is what counts.
							cmd.Parameters.AddWithValue("状況類似番号", jkoNo);
						}
						OleDbDataReader dr = null;
						//重複が入らないように
						ArrayList codes = new ArrayList();
						try
						{
							// The first column of each matching row serves as the EL key below,
							// and duplicates are skipped.
							dr = cmd.ExecuteReader();
							while(dr.Read())
							{
								string s = dr.GetString(0);
								if (codes.IndexOf(s) == -1)
								{
									codes.Add(s);
								}
							}
						}
						finally
						{
							dr.Close();
						}
						if (codes.Count == 0)
						{
							return false;
						}
						// Sorting keeps the IN list, and the M_ROSEN parameters that follow it, in
						// EL order.
						codes.Sort();

						// Maps each EL to the first road number read for it. Rows with a null EL
						// or road number are ignored.
						Hashtable hash = new Hashtable(codes.Count,0.5F);

						string where = " Where EL In ( ";
						for (int i = 0 ; i < codes.Count; i++)
						{
							if (i > 0)
							{
								where += ", ";
							}
							where += "?";
						}
						where += ")";

						// The area-number parameters are replaced by the EL values, one per marker
						// in the where text.
						cmd.Parameters.Clear();
						foreach (object code in codes)
						{
							cmd.Parameters.AddWithValue("EL", code);
						}

						SqlStr = "SELECT EL,路線番号 FROM M_ROSEN "  + where;

						SqlStr += " Order By EL ";

						cmd.CommandText = SqlStr;

						try
						{
							dr = cmd.ExecuteReader();

							while (dr.Read())
							{
								if (!dr.IsDBNull(0) && !dr.IsDBNull(1))
								{
									string key = dr.GetString(0);
									string value = dr.GetString(1);

									if (!hash.Contains(key))
									{
										hash.Add(key, value);
									}

								}

							}
						}
						finally
						{
							dr.Close();
						}

						// The same EL filter is reused to load the M_要因 rows for output, ordered
						// by area number.
						SqlStr = "SELECT * FROM M_要因 " + where;
						SqlStr += " ORDER BY 状況類似番号";

						cmd.CommandText = SqlStr;

						m_ds.M_要因.Rows.Clear();


						OleDbDataAdapter adp = new OleDbDataAdapter(cmd);

						adp.Fill(m_ds.M_要因);

						LineStr = "";

						foreach (DSFactor.M_要因Row row in m_ds.M_要因.Rows)
						{
							// The road number comes from the EL map; an EL with no road gives an
							// empty first field. Seven fields follow in all, and field 7 is the
							// factor value ReadGenkyo applies.
							LineStr = LineStr + (string)hash[row.EL] + m_SepChar;
							if (!row.Is要因条件項目CODENull())
							{
								LineStr += row.要因条件項目CODE;
							}
							LineStr = LineStr + m_SepChar;
							if (!row.Is要因条件項目Null())
							{
								LineStr += row.要因条件項目;
							}
							LineStr = LineStr + m_SepChar;
							if (!row.Is要因条件名称Null())
							{
								LineStr += row.要因条件名称;
							}
							LineStr = LineStr + m_SepChar;
							if (!row.Is要因項目CODENull())
							{
								LineStr += row.要因項目CODE;
							}
							LineStr = LineStr + m_SepChar;

							EFactorType eType = (EFactorType)(byte)int.Parse(row.要因項目CODE);

							LineStr += EFactorTypeName.GetString(eType);


							// The value field is separated from the type name, so a line has six
							// separators.
							LineStr = LineStr + m_SepChar;
							if (!row.Is価格形成要因値Null())
							{
								LineStr += row.価格形成要因値;
							}
							LineStr += System.Environment.NewLine;
						}
						tw.Write(LineStr);

					}
					if (tw != null)
					{
						tw.Close();
					}

				}
			}

			catch (Exception e)
			{
				CRsnCommon.ShowErrMessage(e);
			}


			return bRet;
		}

		/*ファイル読み込み*/
		/// <summary>
		/// 比準表ファイルを読み込み、要因テーブルに登録する
		/// </summary>
		private bool ReadFactor(string filename)
		{
			// Reads one factor table file. The header picks the type and category, the list entry
			// is found or created through RegsterEntry and saved, and the body replaces the stored
			// detail rows. Problems go to the error log through AddFactorErr.
			char sepChar = '\0';
			string ext = "";
			if (Regex.IsMatch(filename, ".csv$", RegexOptions.IgnoreCase))
			{
				sepChar = ',';
				ext = ".CSV";
			}
			else
			{
				sepChar = '\t';
				ext = ".TXT";
			}

			bool bRet = false;
			try
			{
				using (StreamReader sr = new StreamReader(filename, System.Text.Encoding.GetEncoding("shift-jis")))
				{
					string[] lineData = null;
					string line = "";
					DataTable detail = new DataTable();
					bool bParseErr = false;

					// Header fields: 0 category 1 to 5, 1 condition item, 2 name, 3 type 1 to 4.
					// For example 03, item, X, 02, … is category 3 and type 2.
					if ((line = sr.ReadLine()) != null)
					{
						lineData = line.Split(sepChar);
						if (lineData.Length < 5)
						{
							AddFactorErr(filename, ext, ": ", "一行目が不完全です。");
							return false;
						}

						//比準表の種類
						int typeNo = 0;
						// A failed parse leaves typeNo at 0, which is out of range anyway.
						// bParseErr records the failure explicitly.
						if (!int.TryParse(lineData[3], out typeNo))
						{
							bParseErr = true;
						}
						if (typeNo < 1 || typeNo > 4 || bParseErr)
						{
							AddFactorErr(filename, ext, ": ", "比準表等の種類コードが誤っています");
							return false;
						}

						EFactorType type = (EFactorType)(byte)typeNo;
						m_mngr = new CPricingManager(type);
						m_mngr.FactorMain = m_Factor;
						m_mngr.Connection = m_Factor.EditCityConnection;
						// FillTBL loads the manager's ListTable, which the lookup and RegsterEntry
						// below work on.
						m_mngr.FillTBL();

						//要因条件
						int ctgy = 0;
						if (!int.TryParse(lineData[0], out ctgy))
						{
							bParseErr = true;
						}
						if (ctgy < 1 || ctgy > 5 || bParseErr)
						{
							AddFactorErr(filename, ext, "(1行目): ", "(要因条件項目に存在しないコードです)");
							return false;
						}

						// {0:D2} turns category 3 into '03', for example 条件CODE = '03' AND 名称 =
						// 'X'.
						string filter = "条件CODE = '{0:D2}' AND 名称 = '{1}'";
						filter = string.Format(filter, ctgy, lineData[2]);
						DataRow[] rows = m_mngr.ListTable.Select(filter);

						string tableNo = "";
						// A name not yet listed gets a new table number from GetTableNo, and the
						// first matching row's code is used otherwise.
						if (rows.Length == 0)
						{
							m_mngr.GetTableNo(out tableNo, false);
							// A "000" result ends this file without an entry in the error log.
							if (tableNo == "000")
							{
								return false;
							}
							detail.TableName = tableNo + m_mngr.Suffix;
						}
						else
						{
							tableNo = rows[0][0].ToString();
							detail.TableName = tableNo + m_mngr.Suffix;
						}

						// The condition code is formatted again from field 0, so "3" becomes "03".
						// A false result means the user skipped or cancelled, or the name matched
						// more than one entry.
						if (RegsterEntry(m_mngr.ListTable, tableNo, lineData[2], string.Format("{0:D2}", int.Parse(lineData[0])), lineData[1], detail))
						{
							// The list entry is saved before the detail rows, so the entry exists
							// in the database when the rows are written.
							m_mngr.SetParamsForList(da, m_mngr.ListTable);
							da.Update(m_mngr.ListTable);

							// The detail object continues reading from the same reader, starting
							// at the line after the header.
							bRet = m_mngr.Detail.ReadFromFile(sr, sepChar);
							detail = m_mngr.Detail as DataTable;
							if (bRet)
							{
								using (OleDbCommand cmd = m_mngr.Connection.CreateCommand())
								{
									// The stored detail rows are emptied only once the file's rows are
									// read, so overwriting replaces the contents rather than merging
									// with them, and a file that fails to read leaves them as they were.
									cmd.CommandText = "DELETE * FROM " + detail.TableName;
									cmd.ExecuteNonQuery();
								}
								// The shared adapter is pointed at the detail table before Update,
								// and SetDAParamForSave supplies its commands.
								da.SelectCommand.CommandText = detail.TableName;
								da.SelectCommand.CommandType = CommandType.TableDirect;
								m_mngr.SetDAParamForSave(da, detail);
								try
								{
									da.Update(detail);
									bRet = true;
								}
								catch (Exception ex)
								{
									Console.WriteLine(detail.TableName);
									Console.WriteLine(ex.Message);
									CRsnCommon.ShowErrMessage(ex);
								}
							}
							else
							{
								AddFactorErr(filename, ext, ": ", "(項目の読み込みに失敗しました。)");
								return false;
							}
						}
						else
						{
							return false;
						}
					}
					else
					{
						// An empty file is logged and the method returns false.
						bRet = false;
						AddFactorErr(filename, ext, ": ", "ファイルが空です");
					}
				}
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
			return bRet;
		}

		private void AddFactorErr(string filename, string ext, string head, string message)
		{
			// Log line: file name without extension, the given extension, the head text and the
			// message, for example X.TXT: 一行目が不完全です。
			bErr = true;
			string name = Path.GetFileName(filename);
			name = Regex.Replace(name, @"\.\w{3}", "");
			m_LogErr += name + ext + head;
			m_LogErr += message;
			m_LogErr += System.Environment.NewLine;
		}

		private void AddLineErr(int mode, int lineNo, string code, string message)
		{
			// GetFileName supplies the file, line and code prefix for the given mode.
			bErr = true;
			m_LogErr += GetFileName(mode, lineNo, code);
			m_LogErr += message;
			m_LogErr += System.Environment.NewLine;
		}

		/// <summary>
		/// 状況類似地域と価格形成要因の対応ファイルを読み込む
		/// </summary>
		private bool ReadJyokyo(string filename)
		{
			// Adds one M_要因 entry per valid line of an area mapping file. Each line must name a
			// known area with a main road and a factor that exists in the type's list table, and
			// lines already registered are skipped. A missing file only shows a message.
			bool bRet = false;
			if (!File.Exists(filename))
			{
				MessageBox.Show(filename + "が開けませんでした", "シミュレーションプログラム"
					, MessageBoxButtons.OK, MessageBoxIcon.Information);
				bErr = false;
				return false;
			}

			char sepChar = '\0';
			string ext = "";
			if (Regex.IsMatch(filename, ".csv$", RegexOptions.IgnoreCase))
			{
				sepChar = ',';
				ext = ".CSV";
			}
			else
			{
				sepChar = '\t';
				ext = ".TXT";
			}

			// Set before any AddLineErr(1, …) call, so log lines name this file with its real
			// extension.
			m_JyokoAreaNameInfo = new YouinIOFile(filename);
			string oldExt = string.Copy(m_ExtStr);
			m_ExtStr = ext;
			try
			{
				using (StreamReader sr = new StreamReader(filename, System.Text.Encoding.GetEncoding("shift-jis")))
				{
					string[] lineData = null;
					string line = "";
					bool bParseErr = false;

					if ((line = sr.ReadLine()) != null)
					{
						lineData = line.Split(sepChar);
						// Only the first header field is checked here. ReadJkoListNecessary also
						// checked the title when the file was chosen.
						if (lineData[0] != "J")
						{
							AddLineErr(1, 1, "", "コードがJではありません");
							return false;
						}

						// Counting starts at 2 for the first data line, so logged numbers match
						// lines in the file.
						for (int lineNo = 2; sr.Peek() != -1; lineNo++)
						{
							bParseErr = false;
							line = sr.ReadLine();
							lineData = line.Split(sepChar);
							string jkoNo = lineData[0];

							// Lines for unselected areas are skipped before any validation, so
							// they are never logged.
							if (rdoSelectedJkoArea.Checked && !m_SelectedJkoNos.Contains(jkoNo))
							{
								continue;
							}

							// Field 0 is the area number, 1 the category, 3 the factor name and 4
							// the type code.
							if (lineData.Length < 6)
							{
								AddLineErr(1, lineNo, lineData[0], "(レコードの項目数が足りません。)");
								continue;
							}

							int typeNo = 0;
							if (!int.TryParse(lineData[4], out typeNo))
							{
								bParseErr = true;
							}
							if (typeNo > 4 || typeNo < 1 || bParseErr)
							{
								AddLineErr(1, lineNo, lineData[0], "(比準表の種別に存在しないコードです)");
								continue;
							}

							// A new manager per line gives the list table of this line's type.
							EFactorType type = (EFactorType)(byte)typeNo;
							m_mngr = new CPricingManager(type);
							CRsnFactorBase factor = new CRsnFactorBase();
							factor.FactorName = lineData[3];

							int ctgy = 0;
							if (!int.TryParse(lineData[1], out ctgy))
							{
								bParseErr = true;
							}
							if (ctgy > 5 || ctgy < 1 || bParseErr)
							{
								AddLineErr(1, lineNo, lineData[0], "(要因条件項目に存在しないコードです)");
								continue;
							}

							// Category 3 becomes code "03" and the category text used in the
							// lookup below.
							factor.CategoryCode = string.Format("{0:D2}", ctgy);
							factor.Category = CPricingFactor.GetCtgyFromCtgryIndex(ctgy);
							factor.FType = type;

							using (OleDbCommand cmd = m_Factor.EditCityConnection.CreateCommand())
							{
								//状況類似番号の存在チェック
								cmd.CommandText = "SELECT EL FROM M_RUIJI WHERE JkoNo = ?";
								cmd.Parameters.AddWithValue("JkoNo", jkoNo);
								// Convert.ToString turns a missing result into "", so an unknown
								// area number is caught by the empty check.
								string el = Convert.ToString(cmd.ExecuteScalar());
								if (el == null || el == "")
								{
									AddLineErr(1, lineNo, lineData[0], " (存在しない状況類似番号です)");
									continue;
								}

								//主要な街路の存在チェック
								cmd.Parameters.Clear();
								// The area must have a road flagged as main. The EL found here is
								// the key used in the duplicate check and stored through
								// AddFactor.
								cmd.CommandText = "SELECT EL FROM M_ROSEN WHERE 状況類似番号 = ? AND 主要街路FLG = '1'";
								cmd.Parameters.AddWithValue("状況類似番号", jkoNo);
								el = Convert.ToString(cmd.ExecuteScalar());
								if (el == null || el == "")
								{
									AddLineErr(1, lineNo, lineData[0], " (状況類似地域に主要な街路が存在しません)");
									continue;
								}

								//比準表のコードを取得
								cmd.Parameters.Clear();
								// The factor is found by its name and its category text in this
								// type's list table.
								cmd.CommandText = "SELECT CodeNo FROM " + m_mngr.ListTable.TableName + " WHERE 名称 = ? AND  条件項目 = ?";
								cmd.Parameters.AddWithValue("名称", factor.FactorName);
								cmd.Parameters.AddWithValue("条件項目", factor.Category);
								string codeNo = (string)cmd.ExecuteScalar();
								if (codeNo != null)
								{
									factor.CodeNo = codeNo;
								}
								else
								{
									AddLineErr(1, lineNo, lineData[0], factor.FactorName + "(" + factor.Category + ")は" + "価格形成要因に存在しない名称と条件です");
									continue;
								}

								//既に登録されていれば追加しない
								int typeCode = (byte)factor.FType;
								string typeStr = typeCode.ToString("00");
								cmd.Parameters.Clear();
								cmd.CommandText = "SELECT COUNT(*) FROM M_要因 WHERE 要因条件項目CODE = ? AND 要因項目TableNo = ? AND EL = ? AND 要因項目CODE = ? AND 要因条件名称 = ?";
								cmd.Parameters.AddWithValue("要因条件項目CODE", factor.CategoryCode);
								cmd.Parameters.AddWithValue("要因項目TableNo", factor.CodeNo);
								cmd.Parameters.AddWithValue("EL", el);
								cmd.Parameters.AddWithValue("要因項目CODE", typeStr);
								cmd.Parameters.AddWithValue("要因条件名称", factor.FactorName);
								int count = (int)cmd.ExecuteScalar();
								if (count > 0)
								{
									continue;
								}

								// The result reflects only the last line that was added.
								bRet = m_Factor.AddFactor(jkoNo, factor);
							}
						}
					}
					else
					{
						// An empty file is logged like other read errors.
						bRet = false;
						bErr = true;
						string name = Path.GetFileName(filename);
						m_LogErr += name + ": ";
						m_LogErr += "ファイルが空です";
						m_LogErr += System.Environment.NewLine;
					}
				}
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
			finally
			{
				m_ExtStr = oldExt;
			}
			return bRet;
		}

		/// <summary>
		/// 路線現況ファイルを読み込み、要因テーブルの価格形成要因値を更新する
		/// </summary>
		private bool ReadGenkyo(string filename)
		{
			// Updates factor values in M_要因 from a road status file. For each line the road's EL
			// is found, the matching M_要因 row must exist, the value text is converted to a code
			// through that row's detail table, and the row is updated.
			bool bRet = false;
			if (!File.Exists(filename))
			{
				MessageBox.Show(filename + "が開けませんでした", "シミュレーションプログラム"
					, MessageBoxButtons.OK, MessageBoxIcon.Information);
				bErr = false;
				return false;
			}

			char sepChar = '\0';
			string ext = "";
			if (Regex.IsMatch(filename, ".csv$", RegexOptions.IgnoreCase))
			{
				sepChar = ',';
				ext = ".CSV";
			}
			else
			{
				sepChar = '\t';
				ext = ".TXT";
			}

			m_GnkyoDataNameInfo = new YouinIOFile(filename);
			string oldExt = string.Copy(m_ExtStr);
			m_ExtStr = ext;

			//選択された状況類似地域に属する路線番号の一覧
			ArrayList roseNos = null;
			// With selected areas, the road numbers of those areas are collected first. A null
			// list means every road is accepted.
			if (rdoSelectedJkoAreaForGko.Checked)
			{
				OleDbDataReader dr = null;
				roseNos = new ArrayList();
				using (OleDbCommand cmd = m_Factor.EditCityConnection.CreateCommand())
				{
					foreach (string jkoNo in m_SelectedJkoNosForGko)
					{
						cmd.Parameters.Clear();
						cmd.CommandText = "SELECT 路線番号 FROM M_ROSEN WHERE 状況類似番号 = ?";
						cmd.Parameters.AddWithValue("状況類似番号", jkoNo);
						try
						{
							dr = cmd.ExecuteReader();
							while (dr.Read())
							{
								if (!dr.IsDBNull(0))
								{
									roseNos.Add(dr[0].ToString());
								}
							}
						}
						finally
						{
							dr.Close();
						}
					}
				}
			}

			try
			{
				using (StreamReader sr = new StreamReader(filename, System.Text.Encoding.GetEncoding("shift-jis")))
				{
					string[] lineData = null;
					string line = "";
					bool bParseErr = false;

					if ((line = sr.ReadLine()) != null)
					{
						lineData = line.Split(sepChar);
						// The header must start with R, and the title field is not checked here.
						if (lineData[0] != "R")
						{
							AddLineErr(2, 1, "", "コードがRではありません");
							return false;
						}

						// Counting starts at 2 for the first data line, so logged numbers match
						// lines in the file.
						for (int lineNo = 2; sr.Peek() != -1; lineNo++)
						{
							bParseErr = false;
							line = sr.ReadLine();
							lineData = line.Split(sepChar);
							string roseNo = lineData[0];

							// Roads outside the selected areas are skipped silently.
							if (roseNos != null && !roseNos.Contains(roseNo))
							{
								continue;
							}

							// Field 0 is the road number, 1 the category, 3 the factor name, 4 the
							// type code, and 6 the optional value.
							if (lineData.Length < 6)
							{
								AddLineErr(2, lineNo, lineData[0], "(レコードの項目数が足りません。)");
								continue;
							}

							int typeNo = 0;
							if (!int.TryParse(lineData[4], out typeNo))
							{
								bParseErr = true;
							}
							if (typeNo > 4 || typeNo < 1 || bParseErr)
							{
								AddLineErr(2, lineNo, lineData[0], "(比準表の種別に存在しないコードです)");
								continue;
							}

							EFactorType type = (EFactorType)(byte)typeNo;
							m_mngr = new CPricingManager(type);
							CRsnFactorBase factor = new CRsnFactorBase();
							factor.FactorName = lineData[3];

							int ctgy = 0;
							if (!int.TryParse(lineData[1], out ctgy))
							{
								bParseErr = true;
							}
							if (ctgy > 5 || ctgy < 1 || bParseErr)
							{
								AddLineErr(2, lineNo, lineData[0], "(要因条件項目に存在しないコードです)");
								continue;
							}

							factor.CategoryCode = string.Format("{0:D2}", ctgy);
							factor.Category = CPricingFactor.GetCtgyFromCtgryIndex(ctgy);
							factor.FType = type;

							using (OleDbCommand cmd = m_Factor.EditCityConnection.CreateCommand())
							{
								//比準表のコードを取得
								cmd.CommandText = "SELECT CodeNo FROM " + m_mngr.ListTable.TableName + " WHERE 名称 = ? AND 条件CODE = ?";
								cmd.Parameters.AddWithValue("名称", factor.FactorName);
								cmd.Parameters.AddWithValue("条件CODE", factor.CategoryCode);
								string codeNo = (string)cmd.ExecuteScalar();
								if (codeNo != null)
								{
									factor.CodeNo = codeNo;
								}
								else
								{
									AddLineErr(2, lineNo, lineData[0], factor.FactorName + "(" + factor.Category + ")は" + "価格形成要因に存在しない名称と条件です");
									continue;
								}

								//路線番号からELを取得
								cmd.Parameters.Clear();
								// The road's EL is the key for all M_要因 queries that follow.
								cmd.CommandText = "SELECT EL FROM M_ROSEN where 路線番号 = ?";
								cmd.Parameters.AddWithValue("路線番号", roseNo);
								string el = Convert.ToString(cmd.ExecuteScalar());
								if (el == null || el == "")
								{
									AddLineErr(2, lineNo, lineData[0], "(存在しない路線番号です)");
									continue;
								}

								//状況類似地域が読み込まれているか
								cmd.Parameters.Clear();
								// Any M_要因 row for this EL shows that the area mapping has been
								// loaded. Without one the line is logged and skipped.
								cmd.CommandText = "SELECT * FROM M_要因 WHERE EL = ?";
								cmd.Parameters.AddWithValue("EL", el);
								OleDbDataReader dr = null;
								try
								{
									dr = cmd.ExecuteReader();
									if (!dr.Read())
									{
										AddLineErr(2, lineNo, lineData[0], "(この路線価線に該当する状況類似地域が読み込まれていません)");
										continue;
									}
								}
								finally
								{
									dr.Close();
								}

								// Type 2 becomes "02" for the query.
								string typeCode = string.Format("{0:D2}", typeNo);
								// The EL parameter from the previous query is still in the
								// collection. The two additions follow it, giving the positional
								// order EL, type, table number.
								cmd.CommandText = "SELECT * FROM M_要因 WHERE EL = ? AND 要因項目CODE = ? AND 要因項目TableNo = ?";
								cmd.Parameters.AddWithValue("要因項目CODE", typeCode);
								cmd.Parameters.AddWithValue("要因項目TableNo", factor.CodeNo);
								object[] values = null;
								try
								{
									dr = cmd.ExecuteReader();
									values = new object[dr.FieldCount];
									if (dr.Read())
									{
										dr.GetValues(values);
									}
									else
									{
										AddLineErr(2, lineNo, lineData[0], factor.FactorName + "(" + factor.Category + ")は" + "価格形成要因に存在しない名称と条件です");
										Console.WriteLine(el);
										continue;
									}
								}
								finally
								{
									if (dr != null)
									{
										dr.Close();
									}
								}

								// The found row is placed in the dataset so CRateOfGap can build
								// the detail table that knows the value codes, which is then
								// filled by TableDirect.
								m_ds.M_要因.Clear();
								m_ds.M_要因.LoadDataRow(values, false);
								DSFactor.M_要因Row row = m_ds.M_要因.Rows[0] as DSFactor.M_要因Row;
								CRateOfGap gap = new CRateOfGap(row);
								DataTable detail = gap.Factor as DataTable;

								cmd.Parameters.Clear();
								cmd.CommandText = detail.TableName;
								cmd.CommandType = CommandType.TableDirect;
								OleDbDataAdapter adp = new OleDbDataAdapter(cmd);
								adp.Fill(detail);

								// Parameters are bound by position in the order code, value, rate,
								// EL, type, table number.
								string SqlStr = "UPDATE M_要因 SET 価格形成要因CODE = ?,価格形成要因値 = ?,格差率 = ? ";
								SqlStr += "WHERE EL = ? AND 要因項目CODE = ? AND 要因項目TableNo = ?";

								// Six text parameters with these sizes are added, and the third is
								// then switched to Double. The rate is written as 0.
								int[] sizes = new int[] { 50, 50, 0, 32, 50, 3 };
								for (int i = 0; i < 6; i++)
								{
									cmd.Parameters.Add(new OleDbParameter());
									cmd.Parameters[i].OleDbType = OleDbType.WChar;
									cmd.Parameters[i].Size = sizes[i];
								}
								cmd.Parameters[2].OleDbType = OleDbType.Double;

								string value = null;
								string valueCode = null;
								// Without a seventh field the value and its code are both cleared.
								if (lineData.Length > 6)
								{
									value = lineData[6];
									valueCode = gap.Factor.GetFactorCode(value);
								}
								else
								{
									value = "";
									valueCode = "";
								}

								// A value text the detail table does not know is logged and
								// skipped.
								if (valueCode == null && value != "")
								{
									AddLineErr(2, lineNo, lineData[0], "'" + value + "' は比準表「" + factor.FactorName + "(" + EFactorTypeName.GetString(type) + ")」には存在しない項目です");
									continue;
								}

								// A null or empty code is stored as "".
								if (valueCode == "" || valueCode == null)
								{
									cmd.Parameters[0].Value = "";
								}
								else
								{
									cmd.Parameters[0].Value = valueCode;
								}
								cmd.Parameters[1].Value = value;
								cmd.Parameters[2].Value = 0d;
								cmd.Parameters[3].Value = gap.EL;
								cmd.Parameters[4].Value = typeCode;
								cmd.Parameters[5].Value = factor.CodeNo;
								cmd.CommandText = SqlStr;
								cmd.CommandType = CommandType.Text;

								try
								{
									// The method returns true once any update has changed a row.
									int count = cmd.ExecuteNonQuery();
									if (count > 0)
									{
										bRet = true;
									}
								}
								catch (Exception ex)
								{
									Console.WriteLine(lineNo);
									CRsnCommon.ShowErrMessage(ex);
								}
							}
						}
					}
					else
					{
						bRet = false;
						bErr = true;
						string name = Path.GetFileName(filename);
						m_LogErr += name + ": ";
						m_LogErr += "ファイルが空です";
						m_LogErr += System.Environment.NewLine;
					}
				}
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
			finally
			{
				m_ExtStr = oldExt;
			}
			return bRet;
		}

		/// <summary>
		/// エラーログ用のファイル名と行番号を作成する
		/// </summary>
		private string GetFileName(int mode, int lineNo, string sep)
		{
			string name;
			if (mode == 1)
			{
				name = m_JyokoAreaNameInfo.NoExtFile;
			}
			else
			{
				name = m_GnkyoDataNameInfo.NoExtFile;
			}
			name = Path.GetFileName(name);
			// m_ExtStr holds the extension of the file being read at this point, because the
			// readers swap it in.
			return name + m_ExtStr + "(" + lineNo + "行目" + ") :" + sep + " ";
		}

		private void CheckDeta()
		{

			// Looks for numbered detail tables that no master-table row refers to and offers to
			// drop them. Table names such as 012要因計算 are split into a three-digit code and a kind.
			OleDbConnection cn = m_Factor.EditCityConnection;
            
			System.Data.DataTable dataSchemaTbl = cn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[]{null,null,null,"TABLE"} );

			string name = "";

			ArrayList A1 = new ArrayList();
			ArrayList A2 = new ArrayList();
			ArrayList A3 = new ArrayList();
			ArrayList A4 = new ArrayList();

			// Only user tables are scanned, because the schema restriction asks for type TABLE.
			foreach (DataRow drw in dataSchemaTbl.Rows)
			{
				name = drw["TABLE_NAME"] as string;
				// A name must start with three digits. In 0123要因コード the kind left after the split
				// is 3要因コード, which matches no case.
				if (Regex.IsMatch(name, @"^\d{3}"))
				{	
					// The first three characters are the code and the rest is the kind, so 012要因計算
					// gives code 012 and kind 要因計算.
					string index = name.Substring(0, 3);
					name = name.Substring(3);

					switch (name)
					{
						case "直接格差率" :
							A1.Add(index);
							break;
						case "要因コード" :
							A2.Add(index);
							break;
						case "要因計算" :
							A4.Add(index);
							break;
						case "要因数値" :
							A3.Add(index);
							break;
					}
				}
			}



			// Once a count mismatch is found, this stays true for every later master table as
			// well.
			bool bErrOut = false;

			using (OleDbCommand cmd = m_Factor.EditCityConnection.CreateCommand())
			{


				ArrayList cds;
				// Pairs each code list with its master table and type number: 直接格差率 is 4, 要因コード 1,
				// 要因数値 2 and 要因計算 3.
				DataTable dt = 
					new DataTable() 
					{  
						Columns = 
							{ 
								{ "CodeNoList", typeof(ArrayList) }, 
								{ "TBLName", typeof(string)},
								{ "Type", typeof(int) }
							},
						Rows =
						{
							{ A1, "M_直接格差率", 4},
							{ A2, "M_要因コード", 1},
							{ A3, "M_要因数値", 2},
							{ A4, "M_要因計算", 3}
						}

					};

					
				foreach (DataRow drw in dt.Rows)
				{
					cds = drw[0] as ArrayList;
					name = drw[1] as string;
					EFactorType type = (EFactorType)(byte)Convert.ToInt32(drw[2]);

					int cdc = 0;
					cdc = cds.Count;

					// The number of numbered tables of this kind is compared with the row count of
					// its master table.
					cmd.CommandText = "Select Count(*) FROM " + name;

					//個数が合わなければ、コードごとの対応を比較する
					if (cdc != (int)cmd.ExecuteScalar())
					{
						bErrOut = true;
					}

					if (bErrOut)
					{

						cds = drw[0] as ArrayList;
						name = drw[1] as string;

						// Each code is checked for a master row with that CodeNo. A code with none
						// is offered for removal.
						foreach (string code in cds)
						{
							cmd.CommandText = "Select Count(*) FROM " + name + " Where CodeNo = '" + code + "'";

							int i = (int)cmd.ExecuteScalar();

							if ((i != 1) && (i == 0))
							{
								// The M_ prefix is removed to rebuild the table name, so code 012
								// with M_要因計算 gives 012要因計算.
								string n = name.Substring(2);
								string dropName = code + n;

								DialogResult result	= MessageBox.Show("名称のない" + EFactorTypeName.GetString(type) + "の要因が見つかりました。\n修正しますか?"
									, "シミュレーションプログラム"
									, MessageBoxButtons.YesNo
									, MessageBoxIcon.Question);

								// Only a Yes answer drops the table. No leaves it in place.
								if (result == DialogResult.Yes)
								{
									cmd.CommandText = "DROP TABLE " + dropName;
									cmd.ExecuteNonQuery();
								}
							}

						}
					}


				}
			}
		}

		#region ローカル関数
		private void btnSelectedIO_Click(object sender, System.EventArgs e)
		{

			try
			{
				// The data-file paths are rebuilt from the current text boxes or combo boxes and
				// their folders ensured. A failure resets the root to the default folder.
				InitGkoJkoFolder();
			}
			catch(Exception ex)
			{
				string msg = string.Empty;

				msg += "\n" + ex.Message;

				MessageBox.Show(msg
					,"シミュレーションプログラム"
					,MessageBoxButtons.OK
					,MessageBoxIcon.Warning);

				txtPath.Text = Path.Combine(Application.StartupPath,"価格形成要因");
				return;

			}


			// The stored paths lose any extension, because WriteStart appends m_ExtStr itself.
			m_JyokoAreaName = RemoveExt(m_JyokoAreaName);
			m_GnkyoDataName = RemoveExt(m_GnkyoDataName);

			// A checked group in selected-area mode needs at least one area chosen before anything
			// runs.
			if (chkJkoData.Checked && rdoSelectedJkoArea.Checked && m_SelectedJkoNos.Count < 1)
			{
				MessageBox.Show("状況類似地域が選択されていません。",
					"シミュレーションプログラム",MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else if (chkGkoData.Checked && rdoSelectedJkoAreaForGko.Checked && m_SelectedJkoNosForGko.Count < 1)
			{
				MessageBox.Show("状況類似地域が選択されていません。",
					"シミュレーションプログラム",MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				try
				{
					// Read or write follows the operation buttons.
					if (rdoIn.Checked)
					{
						ReadStart(true);
					}
					else
					{
						WriteStart(true);
					}
				}
				catch (System.Exception ex)
				{
					CRsnCommon.ShowErrMessage(ex);
				}

			}
		}

		private void btnAllIO_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Forces all three groups on and both all-areas choices, so everything in the
				// folder or database is processed.
				chkFactor.Checked = chkGkoData.Checked = chkJkoData.Checked = true;
				// Checking the all radios unchecks the selected ones, which runs their handlers
				// and refills both area lists from M_RUIJI.
				rdoAllGko.Checked = rdoAllJko.Checked = true;
				// A bare control with the select-all text is enough for SetSelected, which reads
				// only Text and Parent. Assigning Parent also adds it to grpFactor's controls.
				Control c = new Control("全選択");
				c.Parent = grpFactor;
				SetSelected(c, null);
				AllSelectedJko(c, null);

				// Both radios are set again and the selected ones unchecked, so the export and
				// read filters see every area.
				rdoAllJko.Checked = rdoAllJko.Checked = true;
				rdoSelectedJkoArea.Checked = rdoSelectedJkoAreaForGko.Checked = false;

				if (rdoIn.Checked)
				{
					ReadStart(false);
				}
				else
				{
					WriteStart(false);
				}

			}
			catch (Exception ex)
			{
				string msg = string.Empty;

				msg += "\n" + ex.Message;

				MessageBox.Show(msg
					,"シミュレーションプログラム"
					,MessageBoxButtons.OK
					,MessageBoxIcon.Warning);

				txtPath.Text = Path.Combine(Application.StartupPath,"価格形成要因");
				return;

			}
		}

		private void process2(IOFunc ioFunc,string msg, string name)
		{
			if (MessageBox.Show(msg,"シミュレーションプログラム"
				,MessageBoxButtons.YesNo
				,MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// Each delegate in the invocation list takes the next comma-separated name. With
				// "a,b" the first target receives RootPath\a plus the extension, and targets
				// beyond the last name get nothing.
				IEnumerator fe = name.Split(',').GetEnumerator();
				foreach (IOFunc func in ioFunc.GetInvocationList())
				{
					if (fe.MoveNext())
					{
						string filename = fe.Current as string;
						// The path is built by plain concatenation with a backslash, so the name
						// must not start with one.
						func(RootPath + "\\" + filename + m_ExtStr);
					}
				}
			}
		}

		private bool IsFileExist(ArrayList List, string path)
		{
			// Returns true when the folder contains any file. Only files ending in txt or csv, in
			// any case, are added to List.
			bool bRet = false;
			DirectoryInfo dinfo2 = new DirectoryInfo(path);

			FileInfo[] fileInfo = dinfo2.GetFiles();

			foreach (FileInfo finfo in fileInfo)
			{
				bRet = true;
				// The dot in these patterns is unescaped, so any character before txt or csv
				// matches.
				if ((Regex.IsMatch(finfo.Name, @".txt$",RegexOptions.IgnoreCase)) 
					|| (Regex.IsMatch(finfo.Name, @".csv$",RegexOptions.IgnoreCase)))
				{
					// The category code "01" is a fixed value here. Combo boxes use only FileName
					// and FullName.
					FactorFile fil = new FactorFile(finfo.FullName, "01" );
					List.Add(fil);
				}									
			}
			return bRet;
		}
		private string RemoveExt(string nameHasExt)
		{
			// Removes a final dot and three word characters, so C:\r\路線現況\b.TXT becomes
			// C:\r\路線現況\b. A path without one is returned as it is.
			string ret = nameHasExt;
			if (Regex.IsMatch(nameHasExt, @"\.\w{3}$"))
			{
				ret = Regex.Replace(nameHasExt,@"\.\w{3}$","");
			}
			else
			{
				return ret;
			}
			return ret;
		}

		#endregion

		#region visibleタイプの表示

		private void VisibleChange()
		{

			// The combo boxes choose existing files to read, and the text boxes name files to
			// create.
			if (rdoIn.Checked)
			{
				this.cboJko.Visible = true;
				this.cboGko.Visible = true;
				this.txtJko.Visible = false;
				this.txtGko.Visible = false;
			}
			else if (rdoOut.Checked)
			{
				this.cboJko.Visible = false;
				this.cboGko.Visible = false;
				this.txtJko.Visible = true;
				this.txtGko.Visible = true;
			}
		}

		#endregion


		private void InitTooTip()
		{
			// Shows the root, the file names that an export would create, and the files chosen for
			// reading.
			toolTip1.SetToolTip(this.txtPath, "メインフォルダは" + RootPath + "です。");

			string jkoPath = Path.Combine(RootPath, "状況類似");
			string gkoPath = Path.Combine(RootPath, "路線現況");

			toolTip1.SetToolTip(this.txtJko, Path.Combine(jkoPath, txtJko.Text + m_ExtStr) + "を作成します。");
			toolTip1.SetToolTip(this.txtGko, Path.Combine(gkoPath, txtGko.Text + m_ExtStr) + "を作成します。");

			

			// The combo tooltip names the chosen file only when an item is selected and its folder
			// holds a file.
			if (cboJko.SelectedItem != null
				&& System.IO.Directory.Exists(jkoPath) 
				&& IsFileExist(new ArrayList(), jkoPath))
			{
				toolTip1.SetToolTip(this.cboJko, cboJko.SelectedValue.ToString() + "を読込みます。");
			}
			else
			{
				toolTip1.SetToolTip(this.cboJko, "ファイルが選択されていません。");
			}

			if (cboGko.SelectedItem != null
				&& System.IO.Directory.Exists(gkoPath) 
				&& IsFileExist(new ArrayList(), gkoPath))
			{
				toolTip1.SetToolTip(this.cboGko, cboGko.SelectedValue.ToString() + "を読込みます。");
			}
			else
			{
				toolTip1.SetToolTip(this.cboGko, "ファイルが選択されていません。");
			}
		}
		private void InitCbo()
		{
			// Both click handlers are empty, so only the combo text is cleared.
			cboJko_Click(null, null);
			cboGko_Click(null, null);
			cboGko.Text = "";
			cboJko.Text = "";
		}

		//フォルダの確認は、状況類似と路線現況のフォルダだけ
		private void InitGkoJkoFolder()
		{

			// Builds the area file path under the 状況類似 subfolder, creating the folder when
			// missing.
			m_JyokoAreaName = Path.Combine(RootPath, "状況類似");

			//フォルダを確認しておく
			if (!System.IO.Directory.Exists(m_JyokoAreaName))
			{
				System.IO.Directory.CreateDirectory(m_JyokoAreaName);
			}

			// In write mode the name comes from the text box without an extension, for example
			// RootPath\状況類似\状況類似.
			if (rdoOut.Checked)
			{
				m_JyokoAreaName += Path.DirectorySeparatorChar.ToString() + txtJko.Text;
			}
			else
			{
				// In read mode it is the highlighted part of the combo's edit text, which can be
				// empty and leave the path ending in a separator.
				m_JyokoAreaName += Path.DirectorySeparatorChar.ToString() + cboJko.SelectedText.ToString();
			}

			m_GnkyoDataName = Path.Combine(RootPath, "路線現況");

			if (!System.IO.Directory.Exists(m_GnkyoDataName))
			{
				System.IO.Directory.CreateDirectory(m_GnkyoDataName);
			}

			if (rdoOut.Checked)
			{
				m_GnkyoDataName += Path.DirectorySeparatorChar.ToString() + txtGko.Text;
			}
			else
			{
				m_GnkyoDataName += Path.DirectorySeparatorChar.ToString() + cboGko.SelectedText.ToString();
			}

		}

		private void InitFactorFolder()
		{
			// Creates RootPath\1 to RootPath\5 when missing. CreateDirectory also creates RootPath
			// itself if it does not exist.
			for(int i = 0; i < 5; i ++)
			{
			
				string path = RootPath + Path.DirectorySeparatorChar.ToString() + (i+1).ToString();
				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}
			}

		}	

		private void frm_Load(object sender, System.EventArgs e)
		{
			Form f = sender as Form;
			//親フォームの中央に表示する
			int x = (this.Left + this.Right)/2;
			int y = (this.Top + this.Bottom)/2;
			Point p = new Point(x - f.Width/2, y-f.Height/2);

			f.Location = p;
		}
	}

}
