/*
 * Runs the setup dialog where the user picks municipalities from a list, chooses which data kinds
 * to install and sets the map and data target folders; it checks free disk space, prepares the
 * local RsnK.MDB database, then hands everything to frmCopyFile to copy. The Load handler calls
 * Init, which reads the setup definition lines through CReadIniFile into three collections:
 * m_InstallList keyed by city code, m_InstallList2 in read order, and m_TogoList keyed by new code
 * with merged entries sharing one OldInfos list. Init then reads stored paths from the database
 * and fills the list box, with m_ListCode kept parallel to its items. SetDriveSpace refreshes
 * m_MapSpace and m_DataSpace whenever a path changes, and btnSetUp_Click reads those values before
 * installing. Closing this form also closes the back cover form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using JRO;

namespace RosenInstall
{
	/// <summary>
	/// frmSetUp の概要の説明です。
	/// </summary>
	public class frmSetUp : System.Windows.Forms.Form
	{
		//<Data>
		//==============================================================================
		//プライベート定数

		/// <summary>
		/// RSNファイル名
		/// </summary>
		private const string RSNK_MDB = "RsnK.MDB";
		/// <summary>
		/// RSNKファイル名
		/// </summary>
		private const string RSNK_DAT = "RSNK.dat";
		/// <summary>
		/// MapInfoRファイル名
		/// </summary>
		private const string MAPINFO_MDB = "MAPINFOR.MDB";
		/// <summary>
		/// MapInfoRファイル名（配布元）
		/// </summary>
		private const string MAPINFO_DAT = "MapInfoR.dat";
		/// <summary>
		/// 地図フォルダ名
		/// </summary>
		private const string MAP_DIR = "Map";
		/// <summary>
		/// 地図アンインストールプログラム名
		/// </summary>
		private const string MAP_UNINST_EXE = "RosenMapUnInstall.exe";
		/// <summary>
		/// 地図アンインストール起動キーファイル名
		/// </summary>
		private const string MAP_UNINST_KEY = "RosenMapUnInstallKey.dat";
		/// <summary>
		/// MergeInfoファイル名
		/// </summary>
		private const string MERGEINFO_MDB = "MergeInfo.mdb";

        
        //ULayer用↓
        private const string ULAYER_VER_FILE = "UlayerVer.dat";
        //ULayer用↑

        //==============================================================================

		//==============================================================================
		//プライベートフィールド

		/// <summary>
		///  初期ロード成功
		/// </summary>
		private bool m_bLoadOK;

        /// <summary>
        /// インストールリスト
        /// </summary>
        private IDictionary m_InstallList;

        ///<summary>
        ///インストールリスト2
        ///</summary>
        private ArrayList m_InstallList2;


        /// <summary>
        /// Keyed by strNewCode; each value is the first entry read for that code, and its OldInfos
        /// list holds every entry sharing the code, itself included.
        /// </summary>
        private IDictionary m_TogoList;

        /// <summary>
		///  コピーフォーム
		/// </summary>
		private frmCopyFile m_frmCopyFile;

		/// <summary>
		///  バックカバーフォーム
		/// </summary>
		private frmBackCover m_frmBackCover;

		/// <summary>
		///  メッセージ表示フォーム
		/// </summary>
		private frmMessage m_frmMessage;

		/// <summary>
		/// 無条件セットアップモード
		/// </summary>
		private bool m_UnconditionalMode;
		/// <summary>
		/// トポコード
		/// </summary>
		private string m_TopoCode;
		/// <summary>
		/// トポ名
		/// </summary>
		private string m_TopoName;
        /// <summary>
        /// トポリスト
        /// </summary>
        private ArrayList m_ListCode;

		/// <summary>
		///  新しいコードリスト
		/// </summary>
		private ArrayList m_SortedCodeList;

		/// <summary>
		///  ディフォルトディレクトリ（路線価アプリケーション配置先）
		/// </summary>
		private CReadIniFile m_IniFileMgr;

		/// <summary>
		/// 年度
		/// </summary>
		private string m_Year;
		/// <summary>
		/// タイトル
		/// </summary>
		private string m_Title;
		/// <summary>
		///  CDバスパス
		/// </summary>
		private string m_BasePath;

        /// <summary>
        /// 地図取込可能空き容量
        /// </summary>
        private Int64 m_MapSpace;
        /// <summary>
        /// データ等取込可能空き容量
        /// </summary>
        private Int64 m_DataSpace;

		/// <summary>
		/// lbxInstallList uses MultiSimple selection, and item index i always matches m_ListCode[i]
		/// because Init adds both in the same step.
		/// </summary>
		private System.Windows.Forms.Button btnAllSelect;
		private System.Windows.Forms.Button btnAllCancel;
		private System.Windows.Forms.Button btnSetUp;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.ListBox lbxInstallList;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lblMode2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lblTopoName;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox grpInstall;
		private System.Windows.Forms.Label lblInstallMap;
		private System.Windows.Forms.Label lblInstallData;
		private System.Windows.Forms.Button btnInstallPath;
		private System.Windows.Forms.Button btnInstallDataPath;
		private System.Windows.Forms.TextBox txtInstallPath;
		private System.Windows.Forms.TextBox txtInstallDataPath;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.FolderBrowserDialog fbdPath;
		private System.Windows.Forms.Label lblSpace;
		private System.Windows.Forms.Label lblSpaceValue;
		private System.Windows.Forms.CheckBox chkInstallRsn;
		private System.Windows.Forms.CheckBox chkInstallSzk;
		private System.Windows.Forms.CheckBox chkInstallTika;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ToolTip toolTipList;
		private System.Windows.Forms.Button btnMapUnInstall;
		private System.Windows.Forms.Label lblMapUnInstall1;
		private System.Windows.Forms.Label lblMapUnInstall2;
		private System.Windows.Forms.Label lblInfo1;
		private System.Windows.Forms.Label lblInfo2;
		//==============================================================================
		
		//==============================================================================
		//Gets/Sets

		/// <summary>
		/// 初起動設定
		/// </summary>
		/// <param name="frm"></param>
		public frmSetUp(frmBackCover frm)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
            m_InstallList2 = new ArrayList();

			// Init failure and frmSetUp_Closing both call Close on this form, so it must be set
			// before the form loads.
			m_frmBackCover = frm;
			m_InstallList = new Hashtable();
			m_TogoList = new Hashtable();
			m_bLoadOK = false;
			m_UnconditionalMode = false;
			m_ListCode = new ArrayList();
			m_SortedCodeList = new ArrayList();
			// Init reads all paths, identities and setup lines through this one object, and
			// btnSetUp_Click writes the chosen map path back through it.
			m_IniFileMgr = new CReadIniFile();
			m_Year = "";
			m_Title = "";
			m_frmMessage = new frmMessage();

		}
        //DB最適化
        private bool m_DB_Optimization = true;

		/// <summary>
		/// IniFileMgr
		/// </summary>
		public CReadIniFile IniFileMgr
		{
			get { return m_IniFileMgr; }
		}
		//==============================================================================

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSetUp));
            this.btnAllSelect = new System.Windows.Forms.Button();
            this.btnAllCancel = new System.Windows.Forms.Button();
            this.btnSetUp = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.lbxInstallList = new System.Windows.Forms.ListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblMapUnInstall2 = new System.Windows.Forms.Label();
            this.lblMapUnInstall1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.chkInstallSzk = new System.Windows.Forms.CheckBox();
            this.chkInstallRsn = new System.Windows.Forms.CheckBox();
            this.lblSpaceValue = new System.Windows.Forms.Label();
            this.lblSpace = new System.Windows.Forms.Label();
            this.lblMode2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblInfo1 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblInfo2 = new System.Windows.Forms.Label();
            this.chkInstallTika = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblTopoName = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.grpInstall = new System.Windows.Forms.GroupBox();
            this.txtInstallDataPath = new System.Windows.Forms.TextBox();
            this.btnInstallDataPath = new System.Windows.Forms.Button();
            this.btnInstallPath = new System.Windows.Forms.Button();
            this.lblInstallData = new System.Windows.Forms.Label();
            this.lblInstallMap = new System.Windows.Forms.Label();
            this.txtInstallPath = new System.Windows.Forms.TextBox();
            this.fbdPath = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTipList = new System.Windows.Forms.ToolTip(this.components);
            this.btnMapUnInstall = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.grpInstall.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAllSelect
            // 
            this.btnAllSelect.BackColor = System.Drawing.Color.Blue;
            this.btnAllSelect.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnAllSelect.ForeColor = System.Drawing.Color.White;
            this.btnAllSelect.Location = new System.Drawing.Point(8, 331);
            this.btnAllSelect.Name = "btnAllSelect";
            this.btnAllSelect.Size = new System.Drawing.Size(96, 32);
            this.btnAllSelect.TabIndex = 1;
            this.btnAllSelect.Text = "全て選択";
            this.btnAllSelect.UseVisualStyleBackColor = false;
            this.btnAllSelect.Click += new System.EventHandler(this.btnAllSelect_Click);
            // 
            // btnAllCancel
            // 
            this.btnAllCancel.BackColor = System.Drawing.Color.Blue;
            this.btnAllCancel.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnAllCancel.ForeColor = System.Drawing.Color.White;
            this.btnAllCancel.Location = new System.Drawing.Point(112, 331);
            this.btnAllCancel.Name = "btnAllCancel";
            this.btnAllCancel.Size = new System.Drawing.Size(96, 32);
            this.btnAllCancel.TabIndex = 2;
            this.btnAllCancel.Text = "全て解除";
            this.btnAllCancel.UseVisualStyleBackColor = false;
            this.btnAllCancel.Click += new System.EventHandler(this.btnAllCancel_Click);
            // 
            // btnSetUp
            // 
            this.btnSetUp.BackColor = System.Drawing.Color.Blue;
            this.btnSetUp.Enabled = false;
            this.btnSetUp.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSetUp.ForeColor = System.Drawing.Color.White;
            this.btnSetUp.Location = new System.Drawing.Point(504, 466);
            this.btnSetUp.Name = "btnSetUp";
            this.btnSetUp.Size = new System.Drawing.Size(88, 32);
            this.btnSetUp.TabIndex = 3;
            this.btnSetUp.Text = "セットアップ";
            this.btnSetUp.UseVisualStyleBackColor = false;
            this.btnSetUp.Click += new System.EventHandler(this.btnSetUp_Click);
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.Color.Blue;
            this.btnExit.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnExit.ForeColor = System.Drawing.Color.White;
            this.btnExit.Location = new System.Drawing.Point(600, 466);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(88, 32);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "終了";
            this.btnExit.UseVisualStyleBackColor = false;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // lbxInstallList
            // 
            this.lbxInstallList.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.lbxInstallList.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbxInstallList.ForeColor = System.Drawing.Color.White;
            this.lbxInstallList.ItemHeight = 16;
            this.lbxInstallList.Location = new System.Drawing.Point(8, 48);
            this.lbxInstallList.Name = "lbxInstallList";
            this.lbxInstallList.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lbxInstallList.Size = new System.Drawing.Size(200, 276);
            this.lbxInstallList.TabIndex = 6;
            this.lbxInstallList.SelectedIndexChanged += new System.EventHandler(this.lbxInstallList_SelectedIndexChanged);
            this.lbxInstallList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbxInstallList_MouseMove);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.panel1.Controls.Add(this.lblMapUnInstall2);
            this.panel1.Controls.Add(this.lblMapUnInstall1);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.chkInstallSzk);
            this.panel1.Controls.Add(this.chkInstallRsn);
            this.panel1.Controls.Add(this.lblSpaceValue);
            this.panel1.Controls.Add(this.lblSpace);
            this.panel1.Controls.Add(this.lblMode2);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.lblInfo1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.lblInfo2);
            this.panel1.Controls.Add(this.chkInstallTika);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new System.Drawing.Point(224, 48);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(464, 276);
            this.panel1.TabIndex = 7;
            // 
            // lblMapUnInstall2
            // 
            this.lblMapUnInstall2.BackColor = System.Drawing.Color.OrangeRed;
            this.lblMapUnInstall2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMapUnInstall2.ForeColor = System.Drawing.Color.Yellow;
            this.lblMapUnInstall2.Location = new System.Drawing.Point(8, 254);
            this.lblMapUnInstall2.Name = "lblMapUnInstall2";
            this.lblMapUnInstall2.Size = new System.Drawing.Size(440, 20);
            this.lblMapUnInstall2.TabIndex = 11;
            this.lblMapUnInstall2.Text = "     ボタンを押下してください。";
            this.lblMapUnInstall2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMapUnInstall1
            // 
            this.lblMapUnInstall1.BackColor = System.Drawing.Color.OrangeRed;
            this.lblMapUnInstall1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMapUnInstall1.ForeColor = System.Drawing.Color.Yellow;
            this.lblMapUnInstall1.Location = new System.Drawing.Point(8, 230);
            this.lblMapUnInstall1.Name = "lblMapUnInstall1";
            this.lblMapUnInstall1.Size = new System.Drawing.Size(440, 24);
            this.lblMapUnInstall1.TabIndex = 10;
            this.lblMapUnInstall1.Text = "　　不要な地図を削除する場合は、下の「地図アンインストール」";
            this.lblMapUnInstall1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.OrangeRed;
            this.label7.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label7.ForeColor = System.Drawing.Color.Yellow;
            this.label7.Location = new System.Drawing.Point(8, 179);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(440, 20);
            this.label7.TabIndex = 9;
            this.label7.Text = "     地図データ：約６０ＭＢ　各種データ：約４０ＭＢ";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkInstallSzk
            // 
            this.chkInstallSzk.Checked = true;
            this.chkInstallSzk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkInstallSzk.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkInstallSzk.ForeColor = System.Drawing.Color.White;
            this.chkInstallSzk.Location = new System.Drawing.Point(256, 87);
            this.chkInstallSzk.Name = "chkInstallSzk";
            this.chkInstallSzk.Size = new System.Drawing.Size(200, 24);
            this.chkInstallSzk.TabIndex = 6;
            this.chkInstallSzk.Text = "相続税路線価等データ";
            // 
            // chkInstallRsn
            // 
            this.chkInstallRsn.Checked = true;
            this.chkInstallRsn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkInstallRsn.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkInstallRsn.ForeColor = System.Drawing.Color.White;
            this.chkInstallRsn.Location = new System.Drawing.Point(16, 87);
            this.chkInstallRsn.Name = "chkInstallRsn";
            this.chkInstallRsn.Size = new System.Drawing.Size(224, 24);
            this.chkInstallRsn.TabIndex = 5;
            this.chkInstallRsn.Text = "固定資産税路線価等データ";
            // 
            // lblSpaceValue
            // 
            this.lblSpaceValue.BackColor = System.Drawing.Color.OrangeRed;
            this.lblSpaceValue.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblSpaceValue.ForeColor = System.Drawing.Color.Yellow;
            this.lblSpaceValue.Location = new System.Drawing.Point(8, 199);
            this.lblSpaceValue.Name = "lblSpaceValue";
            this.lblSpaceValue.Size = new System.Drawing.Size(440, 24);
            this.lblSpaceValue.TabIndex = 4;
            this.lblSpaceValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSpace
            // 
            this.lblSpace.BackColor = System.Drawing.Color.OrangeRed;
            this.lblSpace.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblSpace.ForeColor = System.Drawing.Color.Yellow;
            this.lblSpace.Location = new System.Drawing.Point(8, 155);
            this.lblSpace.Name = "lblSpace";
            this.lblSpace.Size = new System.Drawing.Size(440, 24);
            this.lblSpace.TabIndex = 3;
            this.lblSpace.Text = "　　１市区町村につき以下の空き容量が必要です。";
            this.lblSpace.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMode2
            // 
            this.lblMode2.BackColor = System.Drawing.Color.OrangeRed;
            this.lblMode2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMode2.ForeColor = System.Drawing.Color.Yellow;
            this.lblMode2.Location = new System.Drawing.Point(344, 168);
            this.lblMode2.Name = "lblMode2";
            this.lblMode2.Size = new System.Drawing.Size(400, 56);
            this.lblMode2.TabIndex = 2;
            this.lblMode2.Text = "※「初期化セットアップ」モードになりました。セットアップ対象の____「全ユーザー" +
                "データ」が初期化されます。";
            this.lblMode2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMode2.Visible = false;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(8, 137);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(448, 24);
            this.label3.TabIndex = 8;
            this.label3.Text = "３．下の「セットアップ」ボタンを押下すると、セットアップが始まります。";
            // 
            // lblInfo1
            // 
            this.lblInfo1.BackColor = System.Drawing.Color.OrangeRed;
            this.lblInfo1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblInfo1.ForeColor = System.Drawing.Color.Yellow;
            this.lblInfo1.Location = new System.Drawing.Point(8, 25);
            this.lblInfo1.Name = "lblInfo1";
            this.lblInfo1.Size = new System.Drawing.Size(440, 24);
            this.lblInfo1.TabIndex = 12;
            this.lblInfo1.Text = "　　市町村名の右側に「※」がある場合は、新しい「背景地図」";
            this.lblInfo1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(8, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(440, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "１．左のリストから、セットアップしたい市区町村を選択してください。";
            // 
            // lblInfo2
            // 
            this.lblInfo2.BackColor = System.Drawing.Color.OrangeRed;
            this.lblInfo2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblInfo2.ForeColor = System.Drawing.Color.Yellow;
            this.lblInfo2.Location = new System.Drawing.Point(8, 48);
            this.lblInfo2.Name = "lblInfo2";
            this.lblInfo2.Size = new System.Drawing.Size(440, 16);
            this.lblInfo2.TabIndex = 13;
            this.lblInfo2.Text = "　　がインストールされます。";
            this.lblInfo2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkInstallTika
            // 
            this.chkInstallTika.Checked = true;
            this.chkInstallTika.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkInstallTika.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkInstallTika.ForeColor = System.Drawing.Color.White;
            this.chkInstallTika.Location = new System.Drawing.Point(16, 112);
            this.chkInstallTika.Name = "chkInstallTika";
            this.chkInstallTika.Size = new System.Drawing.Size(232, 24);
            this.chkInstallTika.TabIndex = 7;
            this.chkInstallTika.Text = "地価公示・地価調査データ";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(8, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(448, 24);
            this.label2.TabIndex = 1;
            this.label2.Text = "２．以下のデータからセットアップしたいものにチェックをつけてください。";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(232, 335);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(448, 24);
            this.label4.TabIndex = 2;
            this.label4.Text = "（財）サンプル公益協会";
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("MS UI Gothic", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label5.ForeColor = System.Drawing.Color.Snow;
            this.label5.Location = new System.Drawing.Point(294, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(392, 40);
            this.label5.TabIndex = 10;
            this.label5.Text = "【路線価等データセットアップ】";
            // 
            // lblTopoName
            // 
            this.lblTopoName.BackColor = System.Drawing.Color.Transparent;
            this.lblTopoName.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblTopoName.ForeColor = System.Drawing.Color.White;
            this.lblTopoName.Location = new System.Drawing.Point(112, 24);
            this.lblTopoName.Name = "lblTopoName";
            this.lblTopoName.Size = new System.Drawing.Size(96, 16);
            this.lblTopoName.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(8, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(112, 16);
            this.label6.TabIndex = 12;
            this.label6.Text = "対象都道府県：";
            this.label6.DoubleClick += new System.EventHandler(this.label6_DoubleClick);
            // 
            // grpInstall
            // 
            this.grpInstall.Controls.Add(this.txtInstallPath);
            this.grpInstall.Controls.Add(this.txtInstallDataPath);
            this.grpInstall.Controls.Add(this.btnInstallDataPath);
            this.grpInstall.Controls.Add(this.btnInstallPath);
            this.grpInstall.Controls.Add(this.lblInstallData);
            this.grpInstall.Controls.Add(this.lblInstallMap);
            this.grpInstall.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.grpInstall.ForeColor = System.Drawing.Color.White;
            this.grpInstall.Location = new System.Drawing.Point(8, 371);
            this.grpInstall.Name = "grpInstall";
            this.grpInstall.Size = new System.Drawing.Size(680, 88);
            this.grpInstall.TabIndex = 13;
            this.grpInstall.TabStop = false;
            this.grpInstall.Text = "インストール先";
            // 
            // txtInstallDataPath
            // 
            this.txtInstallDataPath.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.txtInstallDataPath.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtInstallDataPath.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.txtInstallDataPath.Location = new System.Drawing.Point(104, 56);
            this.txtInstallDataPath.Name = "txtInstallDataPath";
            this.txtInstallDataPath.ReadOnly = true;
            this.txtInstallDataPath.Size = new System.Drawing.Size(512, 23);
            this.txtInstallDataPath.TabIndex = 10;
            // 
            // btnInstallDataPath
            // 
            this.btnInstallDataPath.BackColor = System.Drawing.Color.Blue;
            this.btnInstallDataPath.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnInstallDataPath.ForeColor = System.Drawing.Color.White;
            this.btnInstallDataPath.Location = new System.Drawing.Point(624, 55);
            this.btnInstallDataPath.Name = "btnInstallDataPath";
            this.btnInstallDataPath.Size = new System.Drawing.Size(48, 24);
            this.btnInstallDataPath.TabIndex = 13;
            this.btnInstallDataPath.Text = "参照";
            this.btnInstallDataPath.UseVisualStyleBackColor = false;
            this.btnInstallDataPath.Click += new System.EventHandler(this.btnInstallDataPath_Click);
            // 
            // btnInstallPath
            // 
            this.btnInstallPath.BackColor = System.Drawing.Color.Blue;
            this.btnInstallPath.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnInstallPath.ForeColor = System.Drawing.Color.White;
            this.btnInstallPath.Location = new System.Drawing.Point(624, 23);
            this.btnInstallPath.Name = "btnInstallPath";
            this.btnInstallPath.Size = new System.Drawing.Size(48, 24);
            this.btnInstallPath.TabIndex = 12;
            this.btnInstallPath.Text = "参照";
            this.btnInstallPath.UseVisualStyleBackColor = false;
            this.btnInstallPath.Click += new System.EventHandler(this.btnInstallPath_Click);
            // 
            // lblInstallData
            // 
            this.lblInstallData.BackColor = System.Drawing.Color.Transparent;
            this.lblInstallData.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblInstallData.ForeColor = System.Drawing.Color.White;
            this.lblInstallData.Location = new System.Drawing.Point(14, 55);
            this.lblInstallData.Name = "lblInstallData";
            this.lblInstallData.Size = new System.Drawing.Size(106, 24);
            this.lblInstallData.TabIndex = 11;
            this.lblInstallData.Text = "各種データ：";
            this.lblInstallData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblInstallMap
            // 
            this.lblInstallMap.BackColor = System.Drawing.Color.Transparent;
            this.lblInstallMap.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblInstallMap.ForeColor = System.Drawing.Color.White;
            this.lblInstallMap.Location = new System.Drawing.Point(14, 23);
            this.lblInstallMap.Name = "lblInstallMap";
            this.lblInstallMap.Size = new System.Drawing.Size(98, 24);
            this.lblInstallMap.TabIndex = 9;
            this.lblInstallMap.Text = "地図データ：";
            this.lblInstallMap.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtInstallPath
            // 
            this.txtInstallPath.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.txtInstallPath.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtInstallPath.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.txtInstallPath.Location = new System.Drawing.Point(104, 24);
            this.txtInstallPath.Name = "txtInstallPath";
            this.txtInstallPath.ReadOnly = true;
            this.txtInstallPath.Size = new System.Drawing.Size(512, 23);
            this.txtInstallPath.TabIndex = 6;
            // 
            // btnMapUnInstall
            // 
            this.btnMapUnInstall.BackColor = System.Drawing.Color.Blue;
            this.btnMapUnInstall.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnMapUnInstall.ForeColor = System.Drawing.Color.White;
            this.btnMapUnInstall.Location = new System.Drawing.Point(8, 466);
            this.btnMapUnInstall.Name = "btnMapUnInstall";
            this.btnMapUnInstall.Size = new System.Drawing.Size(160, 32);
            this.btnMapUnInstall.TabIndex = 14;
            this.btnMapUnInstall.Text = "地図アンインストール";
            this.btnMapUnInstall.UseVisualStyleBackColor = false;
            this.btnMapUnInstall.Click += new System.EventHandler(this.btnMapUnInstall_Click);
            // 
            // frmSetUp
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.BackColor = System.Drawing.Color.MediumBlue;
            this.ClientSize = new System.Drawing.Size(694, 504);
            this.ControlBox = false;
            this.Controls.Add(this.btnMapUnInstall);
            this.Controls.Add(this.grpInstall);
            this.Controls.Add(this.lblTopoName);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lbxInstallList);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnSetUp);
            this.Controls.Add(this.btnAllCancel);
            this.Controls.Add(this.btnAllSelect);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetUp";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "路線価等データセットアップ";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmSetUp_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmSetUp_Closing);
            this.panel1.ResumeLayout(false);
            this.grpInstall.ResumeLayout(false);
            this.grpInstall.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		//<Event>
		//==========================================================================
		/// <summary>
		/// 初期起動(初期化処理)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmSetUp_Load(object sender, System.EventArgs e)
		{
			// Focus comes first because Init may show message boxes on top of this form.
			this.Focus();

			// An exception from Init is only reported; the form stays open with m_bLoadOK false
			// and the list possibly incomplete.
			try
			{
				//初期化処理
                if (!this.Init())
                {
                    // On a failed Init the back cover is closed first, then this form; the return
                    // skips giving the list focus.
                    m_frmBackCover.Close();
                    this.Close();
                    return;
                }

                lbxInstallList.Select();
			}
			catch (System.Exception ex)
			{
				CInstallCommon.ShowMessage("インストール不可", ex.Message);
			}
		}

		/// <summary>
		/// 終了ボタン押下時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// Closing raises frmSetUp_Closing, which closes the back cover as well.
			this.Close();
		}

		/// <summary>
		/// フォームクロージング
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmSetUp_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Runs on every close path, including the one after installation finishes.
			m_frmBackCover.Close();
		}

		/// <summary>
		/// 全て解除ボタン押下時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAllCancel_Click(object sender, System.EventArgs e)
		{
			// Each SetSelected call raises SelectedIndexChanged, which sets the button state again
			// from the selection count.
			btnSetUp.Enabled = false;
			for(int nCnt = 0; nCnt < lbxInstallList.Items.Count; nCnt++)
			{
				lbxInstallList.SetSelected( nCnt, false);
			}
		}

		/// <summary>
		/// 全て選択ボタン押下時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAllSelect_Click(object sender, System.EventArgs e)
		{
			// The per-item SelectedIndexChanged events keep the setup button enabled while items
			// are selected.
			btnSetUp.Enabled = true;
			for(int nCnt = 0; nCnt < lbxInstallList.Items.Count; nCnt++)
			{	
				lbxInstallList.SetSelected( nCnt, true );
			}
		}

		/// <summary>
		/// セットアップ開始
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSetUp_Click(object sender, System.EventArgs e)
		{

			string key = null;
			ArrayList cityList = new ArrayList();
			DialogResult ret = DialogResult.No;

            // At least one data kind must be ticked; otherwise the handler returns before touching
            // the disk or the database.
            if (!chkInstallRsn.Checked && !chkInstallSzk.Checked && !chkInstallTika.Checked)
            {
                MessageBox.Show("インストールするデータ種別を選択してください。", "データ種別",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            //ディスク容量チェック
            //--------------------------------------------------
            string mapDriveName = Path.GetPathRoot(txtInstallPath.Text);
            // Only the path roots are compared, so two folders on the same drive share one
            // free-space figure.
            string dataDriveName = Path.GetPathRoot(txtInstallDataPath.Text);
            long mapNeedSpace = 0;
            // Data needs 40 MB per selected city, e.g. 3 selected cities need 120 MB; all sizes
            // here are MB to match GetDriveSpace.
            long dataNeedSpace = lbxInstallList.SelectedIndices.Count * 40;//１つあたり40

            bool bSpaceNG = false;


            // A selected city adds 60 MB of map space when its group has two or more entries or
            // when a folder named by its code exists under m_BasePath; e.g. one merged city, one
            // with a folder and one with neither gives 120.
            for (int nCnt = 0; nCnt < lbxInstallList.SelectedIndices.Count; nCnt++) 
            {
                key = (string)m_ListCode[lbxInstallList.SelectedIndices[nCnt]];
                CSetUpInfo pSetUpInfo = (CSetUpInfo)m_TogoList[key];

                if (pSetUpInfo.OldInfos.Count >= 2)
                {
                    mapNeedSpace += 60;
                }
                else
                {
                    string dataPath = Path.Combine(m_BasePath, key);
                    if (Directory.Exists(dataPath))
                    {
                        mapNeedSpace += 60;
                    }
                }

            }

            // When no selected city qualified, 60 MB is still required.
            if (mapNeedSpace == 0)
            {
                mapNeedSpace = 60;//初回は地図あるので、 mapNeedSpace=0  なので、 CD容量の最大空き（60メガ）を入れておく。
            }



            // On one drive the combined need is tested against the single free figure, e.g. 120
            // map + 120 data = 240 MB against 200 MB free fails; on two drives each need is tested
            // against its own drive.
            if (mapDriveName == dataDriveName)
            {
                if (m_MapSpace < mapNeedSpace + dataNeedSpace)
                {
                    bSpaceNG = true;
                }
            }
            else
            {
                if (m_MapSpace < mapNeedSpace || m_DataSpace < dataNeedSpace)
                {
                    bSpaceNG = true;
                }
            }

            if (bSpaceNG)
            {
                MessageBox.Show("インストール先のディスク容量が不足しているため、データをインストールできません。",
                    "空き容量不足", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            //--------------------------------------------------


            ret = MessageBox.Show("インストールを開始します。よろしいですか？",
                "インストール開始", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // The dialog has only Yes and No, so anything but No proceeds.
            if (ret == DialogResult.No)
            { return; }

			// Marks the group head and every entry in its shared OldInfos list for installation,
			// and collects the selected new codes for the overwrite check.
			for(int nCnt = 0; nCnt < lbxInstallList.SelectedIndices.Count; nCnt++)
			{	
				key = (string)m_ListCode[lbxInstallList.SelectedIndices[nCnt]];
				CSetUpInfo pSetUpInfo = (CSetUpInfo)m_TogoList[key];
				pSetUpInfo.InstallFlg = true;
                foreach (CSetUpInfo pOldSetUpInfo in pSetUpInfo.OldInfos)
                {
                    pOldSetUpInfo.InstallFlg = true;
                }
				
                cityList.Add(key);
			}

			// A missing RsnK.MDB is created from the RSNK.dat template in the application folder
			// before it is opened.
			string rosenFilePath = Path.Combine(m_IniFileMgr.RosenPath, RSNK_MDB);
			if(!File.Exists(rosenFilePath))
			{
				File.Copy(Path.Combine(m_IniFileMgr.RosenPath, RSNK_DAT), rosenFilePath, true);
			}

			CDBAccess pADO = new CDBAccess();
			pADO.SetDB(m_IniFileMgr.RosenPath, RSNK_MDB);
			pADO.DBConnect();

            int iGroupCount = pADO.GetGroupCount();

            // With no groups in the database, an empty ULayerVer.dat is created (or truncated) in
            // the startup folder; the empty using block only creates the file.
            if (iGroupCount < 1)
			{
                //ULayer用↓
                // ULayer有償化前の先行インストールであることを判定する空のファイルを作っておく。
                string sFileName = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, ULAYER_VER_FILE);
                using (StreamWriter sw = new StreamWriter(sFileName, false, System.Text.Encoding.Default))
                {
                }
                //ULayer用↑
            }

            // The handler returns if the attribute database version upgrade fails.
            if (!pADO.R_AttMdb_AttMdbVerUp())
            {
                return;
            }

            // Asks whether any selected code is already installed for m_Year; the connection is
            // closed before the prompt and before compaction.
            bool bdt = pADO.R_Map_View_CheckInstalled(cityList, m_Year);
			pADO.DBClose();
			
			if (bdt)
			{
				ret = MessageBox.Show("インストール済みの市区町村が選択されています。" +
					System.Environment.NewLine + "上書きしてよろしいですか？", "上書きインストール",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (ret == DialogResult.No)
				{ return; }
			}

			// The copy form is created here so its Optimization flag is set before the copy
			// starts.
			m_frmCopyFile = new frmCopyFile(this);
            m_frmCopyFile.Optimization = m_DB_Optimization;
            // CompactDatabase returns false while the database's .ldb lock file exists, so the
            // connection above must already be closed.
            if (!CompactDatabase(Path.Combine(m_IniFileMgr.RosenPath, RSNK_MDB)))
            {
                return;
            }
			//--------------------------------------------
			//データパス書き換え
			//--------------------------------------------
			if (btnInstallDataPath.Enabled)
			{
				// The data path button is enabled only when Init found no stored record for
				// m_Year, so this writes the year, title, data path and map identity once and
				// creates the map view for that year.
				pADO = new CDBAccess();
				pADO.SetDB(m_IniFileMgr.RosenPath, RSNK_MDB);
				pADO.DBConnect();
				try
				{
					pADO.R_AttMdb_Write(m_Year, m_Title, txtInstallDataPath.Text, "", m_IniFileMgr.MapIdentity);//LayerVer:2014/06/03 共有データ対応 更新サーバー名、DSN-ID情報を書き込むように変更

					pADO.R_Map_View_Create(m_Year);
                }
				catch (System.Exception ex)
				{ 
					// Any failure while writing the path record aborts the setup after a message;
					// finally still closes the connection.
					CInstallCommon.ShowMessage("インストール不可", ex.Message);
                    return; 
				}
				finally 
				{
					pADO.DBClose();
				}
            }
			//--------------------------------------------

			//--------------------------------------------
			//地図を変更する場合
			//--------------------------------------------
			if (btnInstallPath.Enabled)
			{
				//地図フォルダを作成する。
				//フォルダがある場合はフォルダは作成しない。
				if (m_IniFileMgr.RosenPath != txtInstallPath.Text)
				{
					// The map folder is created only when it differs from the application folder
					// and does not exist yet.
					if (!Directory.Exists(txtInstallPath.Text))
				{
						Directory.CreateDirectory(txtInstallPath.Text);
					}
				}

                //Full コントロールアカウントのアクセス権付与
                try
                {
                    // Users full control is added so later writes by ordinary users succeed;
                    // failures are ignored so the setup continues.
                    AddFullControl(txtInstallPath.Text);
                }
                catch
                { }

				// The data folder is created when missing and gets the same permission treatment.
				if (!Directory.Exists(txtInstallDataPath.Text))
				{
					Directory.CreateDirectory(txtInstallDataPath.Text);
				}

                //Full コントロールアカウントのアクセス権付与
                try
                {
                    AddFullControl(txtInstallDataPath.Text);
                }
                catch
                { }

                // 地図管理情報ファイルを格納する
                string sSrcMapInfoPath = System.IO.Path.Combine(
                    m_IniFileMgr.RosenPath, MAPINFO_DAT);
                string sDesMapInfoPath = System.IO.Path.Combine(txtInstallPath.Text,
                    MAPINFO_MDB);
                // MAPINFOR.MDB is copied from the MapInfoR.dat template only when absent, so an
                // existing map info file is kept.
                if (!File.Exists(sDesMapInfoPath))
                {
                    File.Copy(sSrcMapInfoPath, sDesMapInfoPath, true);
                }
				// The new map path goes to the settings file first; RsnK_WriteMAP_PATH then reads
				// m_IniFileMgr.MapPath to store it in the database.
				m_IniFileMgr.MapPath = txtInstallPath.Text;
				m_IniFileMgr.WriteMapPath();
                
                // ローカルDB内のMAP_PATH更新
                if (!RsnK_WriteMAP_PATH())
                {
                    return;
                }
            }
            else
            {
                // The map folder was already fixed by Init, so only the map size information is
                // refreshed.
                if (!RsnK_UpdateMapSize())
                {
                    return;
                }
            }
            //--------------------------------------------

			//--------------------------------
			//作業用地図フォルダを削除
			//--------------------------------
            string sMapTempDir = System.IO.Path.Combine(txtInstallPath.Text, "MapTemp");
            // Leftovers in MapTemp under the map folder are removed before the copy; it is cleared
            // again after.
            DeleteDir(sMapTempDir);

            // コピーフォームにパラメータを引き渡し
			m_frmCopyFile.SourcePath = m_BasePath;
			// All copy parameters must be set before RunCopyFile; the target folders are taken
			// from the text boxes as they stand now.
			m_frmCopyFile.TargetPath = txtInstallPath.Text;
			m_frmCopyFile.TargetDataPath = txtInstallDataPath.Text;
			m_frmCopyFile.TargetAppPath = m_IniFileMgr.RosenPath;
			m_frmCopyFile.InstallList = m_InstallList;
			m_frmCopyFile.TopoCode = m_TopoCode;
			m_frmCopyFile.TopoName = m_TopoName;
			m_frmCopyFile.UnconditionalMode = m_UnconditionalMode;
			// Sorted keys of m_InstallList, computed in Init, not the display order of the list
			// box.
			m_frmCopyFile.SortedCodeList = m_SortedCodeList;
			m_frmCopyFile.Year = m_Year;

			//2012/05/14 データ選択に対応
			m_frmCopyFile.InstallRsn = chkInstallRsn.Checked;
			m_frmCopyFile.InstallSzk = chkInstallSzk.Checked;
			m_frmCopyFile.InstallTika = chkInstallTika.Checked;
			m_frmCopyFile.InstallList2 = m_InstallList2;

            // This form is hidden rather than closed so the copy form can run; it is closed only
            // after RunCopyFile returns.
            this.Hide();
            this.Cursor = Cursors.WaitCursor;
			
            m_frmCopyFile.Show();
            // Repaints the back cover, which becomes visible once this form is hidden.
            m_frmBackCover.Refresh();
            // The completion message appears only when RunCopyFile reports success; otherwise the
            // form just closes.
            if (m_frmCopyFile.RunCopyFile()) 
            {
                CInstallCommon.ShowMessage("インストール完了", "インストールが終了しました。");
            }
			DeleteDir(sMapTempDir);
			Cursor = Cursors.Default;
			// Closing also closes the back cover through frmSetUp_Closing.
			this.Close();
		}

		/// <summary>
		/// Updates the map size and town information in RsnK.MDB from MapSize.mdb on the source
		/// media; an error is shown and false returned, and the connection is closed in finally.
		/// </summary>
		private bool RsnK_UpdateMapSize()
		{
			bool bRet = true;
			CDBAccess pADO = new CDBAccess();
			pADO.SetDB(m_IniFileMgr.RosenPath, RSNK_MDB);
			// DBConnect is outside the try, so a connection failure propagates to the caller
			// instead of returning false.
			pADO.DBConnect();
			try
			{
                pADO.R_TOWNⅡ(System.IO.Path.Combine(m_BasePath, "MapSize.mdb"), m_IniFileMgr.MapIdentity);
			}
			catch (System.Exception e)
			{
				CInstallCommon.ShowMessage("インストール不可【MapSize更新】", e.Message);
				bRet = false;
			}
			finally 
			{
				pADO.DBClose();
			}
			return bRet;
		}

        /// <summary>
        /// Stores the map identity, title and path in the local database, then runs the same town
        /// update as RsnK_UpdateMapSize; if the path write throws, the town update is skipped.
        /// </summary>
        private bool RsnK_WriteMAP_PATH()
        {
            bool bRet = true;
            CDBAccess pADO = new CDBAccess();
            pADO.SetDB(m_IniFileMgr.RosenPath, RSNK_MDB);
            pADO.DBConnect();
            try
            {
                pADO.R_MAP_PATH_Write(m_IniFileMgr.MapIdentity,m_IniFileMgr.MapTitle,m_IniFileMgr.MapPath);
                // 地図売上用住所フォルダ更新
                pADO.R_TOWNⅡ(
                    System.IO.Path.Combine(m_BasePath, "MapSize.mdb"),
                    m_IniFileMgr.MapIdentity);
            }
            catch (System.Exception e)
            {
                CInstallCommon.ShowMessage("インストール不可【MAP_PATH書き込み失敗】", e.Message);
                bRet = false;
            }
            finally
            {
                pADO.DBClose();
            }
            return bRet;
        }

		/// <summary>
		/// インストール先リスト項目選択時
		/// ※登録名「リストの項目が選択された」
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lbxInstallList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The setup button is enabled exactly when at least one item is selected.
			if(lbxInstallList.SelectedItems.Count == 0)
			{
				btnSetUp.Enabled = false;
				return;
			}
            btnSetUp.Enabled = true;
		}

		/// <summary>
		/// インストールパス参照ボタン押下時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnInstallPath_Click(object sender, System.EventArgs e)
		{
			// The folder dialog starts at the current map path, or at the application folder when
			// the box is empty.
			if (txtInstallPath.Text.Length > 0)
			{
				fbdPath.SelectedPath = txtInstallPath.Text;
			}
			else
			{
                fbdPath.SelectedPath = m_IniFileMgr.RosenPath;
			}

			if (fbdPath.ShowDialog() == DialogResult.OK)
			{
				string path = Path.Combine(fbdPath.SelectedPath, MAPINFO_MDB);
				// A folder that already holds MAPINFOR.MDB is refused and the box keeps its old
				// value; the early return also skips the space refresh.
				if( System.IO.File.Exists(path) )
				{
					MessageBox.Show( 
						"このフォルダには、既に年度が違う地図環境が存在します。別のフォルダを指定してください。", 
						"地図インストールフォルダ選択", 
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				else
				{
					txtInstallPath.Text = fbdPath.SelectedPath;
				}
			}
            // Refreshes the free-space figures used by the setup check after OK or Cancel.
            SetDriveSpace();
		}

		/// <summary>
		/// データインストールパス参照ボタン押下時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnInstallDataPath_Click(object sender, System.EventArgs e)
		{
			if (txtInstallDataPath.Text.Length > 0)
			{
				fbdPath.SelectedPath = txtInstallDataPath.Text;
			}
			else
			{
                fbdPath.SelectedPath = m_IniFileMgr.RosenPath;
			}

			if (fbdPath.ShowDialog() == DialogResult.OK)
			{
					// Unlike the map folder, any folder is accepted for data.
					txtInstallDataPath.Text = fbdPath.SelectedPath;
			}
            SetDriveSpace();
		}

		/// <summary>
		/// 地図アンインストールボタン押下
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnMapUnInstall_Click(object sender, System.EventArgs e)
		{
			try
			{
				//アンインストールプログラムがインストールされていれば実行する
				//----------------------------------------
				string mapUnInstallPath = System.IO.Path.Combine(
					m_IniFileMgr.RosenPath, MAP_UNINST_EXE);
				// Only runs when the uninstall program exists in the application folder.
				if (System.IO.File.Exists(mapUnInstallPath))
				{
					//アンインストールプログラム起動キーを作る
					string keyPath = System.IO.Path.Combine(
						m_IniFileMgr.RosenPath, MAP_UNINST_KEY);
					// Create opens a stream; Close releases it so the empty key file is left on
					// disk and not held open.
					System.IO.File.Create(keyPath).Close();

					//アンインストールプログラムを起動
					Process.Start(mapUnInstallPath);

					//アプリケーションを終了
					this.Close();
					// This form and then the whole application exit so the uninstall program runs
					// alone.
					System.Windows.Forms.Application.Exit();
				}
				else
				{
					MessageBox.Show("地図アンインストールプログラムがインストールされていません。"
						, "エラー",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				}
				//----------------------------------------

			}
			catch(Exception ex)
			{
				// Any error while creating the key file or starting the process is shown and the
				// form stays open.
				CInstallCommon.ShowMessage("エラー",ex.Message);
			}
		}

		//==========================================================================

		//<Method>
		//==========================================================================
		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <returns>成功/失敗</returns>
		private bool Init()
		{
			// DataSeparate returns null when a line cannot be parsed; that aborts Init.
			string strErrorPoint = null;
			string key = null;

			//CDバスパス取得
			m_BasePath = m_IniFileMgr.ReadBasePath();

			//インストール先のチェック
			if(!m_IniFileMgr.CheckRosenAPP())
			{
				// Checks run in order: application installed, definition file present, definition
				// file readable; ReadSetUpFile failure returns false without a message here.
				CInstallCommon.ShowMessage("インストール不可", "路線価アプリケーションがインストールされていません");
				return false;
			}

			//定義ファイルの存在チェック
			if(!m_IniFileMgr.CheckSetUpFile())
			{
				CInstallCommon.ShowMessage("インストール不可", "地図インストール設定ファイルがありません");
				return false;
			}
			if(!m_IniFileMgr.ReadSetUpFile())
			{
				return false;
			}
			CSetUpInfo pSetUpInfo = null;
			CSetUpInfo pOldSetUpInfo = null;

			//東京 世田谷区 へ 東京 太田区 が統合する現象では、 太田区のほうが世田谷区よりも市区町村コードが大きいとする。
			//それに必要な順(上が古)に定義ファイルを生成していたと考える。
			//※昔は、古いものから順に定義ファイルを作成していたという意見。

			int nCount = 0;
			// LineData yields the next definition line until null; each line becomes a CSetUpInfo
			// numbered in read order 0, 1, 2 and so on.
			while((key = m_IniFileMgr.LineData) != null)
			{
				pSetUpInfo = new CSetUpInfo(nCount);
				nCount++;
				pOldSetUpInfo = null;

				if((strErrorPoint = pSetUpInfo.DataSeparate(key)) != null)
				{
					// A line whose topo code has four or more characters is a header carrying the
					// year and title, not a city entry.
					if (pSetUpInfo.strTopoCode.Length >= 4)
					{
						m_Year = pSetUpInfo.strTopoCode;
						m_Title = pSetUpInfo.strTopoCityCode;
					}
					else
					{
						// Only the first entry for a city code goes into m_InstallList; every
						// parsed city line goes into m_InstallList2.
						if (m_InstallList[pSetUpInfo.strTopoCityCode] == null)
						{
							m_InstallList.Add(pSetUpInfo.strTopoCityCode, pSetUpInfo);
						}

                        m_InstallList2.Add(pSetUpInfo);

						//同じ市区町村コードが既に登録されているかチェック
						pOldSetUpInfo = m_TogoList[pSetUpInfo.strNewCode] as CSetUpInfo;
						// The first entry for a new code becomes the group head and starts its
						// OldInfos list with itself.
						if(pOldSetUpInfo == null)
						{
							m_TogoList.Add(pSetUpInfo.strNewCode, pSetUpInfo);
                            pSetUpInfo.OldInfos.Add(pSetUpInfo);
						}
						else
						{
                            // A later entry with the same new code is appended to the head's list
                            // and then shares that same list object, e.g. A then B with one new
                            // code gives A.OldInfos and B.OldInfos both equal to [A, B].
                            pOldSetUpInfo.OldInfos.Add(pSetUpInfo);
                            pSetUpInfo.OldInfos = pOldSetUpInfo.OldInfos;
						}
					}

				}
				else
				{
					CInstallCommon.ShowMessage("インストール不可", "地図インストール設定ファイルに不整合がありました");
					return false;
				}
			}

			//年度・タイトルのチェック
			if (m_Year.Length < 1 || m_Title.Length < 1)
			{
				// A header line must have set both the year and the title.
				CInstallCommon.ShowMessage("インストール不可", "地図インストール設定ファイルに年度またはタイトルの情報がありません");
				return false;
			}

			//統合情報登録リストにより登録リストを統合する。
            if (m_IniFileMgr.MapIdentity == "2003")
            {
                // Only when MapIdentity equals "2003": each unite-list key found in m_TogoList has
                // its old entries copied from the group head and registered by city code in
                // m_InstallList.
                CAdjustment pAdjust = new CAdjustment(m_IniFileMgr.RosenPath);

                ArrayList arKey = new ArrayList();
                ArrayList arNew = new ArrayList();
                ArrayList arOld;

                IDictionary pList = pAdjust.GetUniteList(m_Title);
                foreach (DictionaryEntry pEntry in pList)
                {
                    key = pEntry.Key as string;
                    arOld = pEntry.Value as ArrayList;
                    pSetUpInfo = m_TogoList[key] as CSetUpInfo;
                    if (pSetUpInfo != null)
                    {
                        // Keys are removed only after the loop, and removal runs before the new
                        // entries are added, so a new entry whose code equals a removed key
                        // remains registered.
                        arKey.Add(key);
                        foreach (CSetUpInfo pInfo in arOld)
                        {
                            pAdjust.CopySetUpInfo(pSetUpInfo, pInfo);
                            arNew.Add(pInfo);
                            m_InstallList[pInfo.strTopoCityCode] = pInfo;
                        }
                    }
                }
                foreach (string strKey in arKey)
                {
                    m_TogoList.Remove(strKey);
                }
                foreach (CSetUpInfo pSetUp in arNew)
                {
                    m_TogoList[pSetUp.strNewCode] = pSetUp;
                }
                // Applies the unite list's city point updates to RsnK.MDB.
                pAdjust.UpdateCityPoint(System.IO.Path.Combine(m_IniFileMgr.RosenPath, RSNK_MDB));
            }
			//統合情報登録リストにより登録リストを統合するおわり。





			//ローカルＤＢがある場合
			if (System.IO.File.Exists(Path.Combine(m_IniFileMgr.RosenPath, RSNK_MDB)) == true)
			{
				// With a local database, the stored map path for this identity and the stored data
				// path for m_Year are read; a found year locks the data path button so
				// btnSetUp_Click will not rewrite it.
				CDBAccess pADO = new CDBAccess();
                pADO.SetDB(m_IniFileMgr.RosenPath, RSNK_MDB);
				pADO.DBConnect();
				try
				{
					//属性管理情報版数アップ
                    pADO.R_AttMdb_AttMdbVerUp();

                    m_IniFileMgr.MapPath = pADO.R_MAP_PATH_Read(m_IniFileMgr.MapIdentity);

					//データフォルダ指定
					//フォルダ設定が未設定の場合
					if (pADO.R_AttMdb_IsExistYear(m_Year))
					{
						txtInstallDataPath.Text = pADO.R_AttMdb_PathRead(m_Year);
                        btnInstallDataPath.Enabled = false;
					}
					else
					{
						// No stored record for this year: the data path defaults to the
						// application folder and stays changeable.
						txtInstallDataPath.Text = m_IniFileMgr.RosenPath;
					}

					// 新規インストール地図可能な市区町村にフラグを立てる
					//-------------------------------------------
					foreach(CSetUpInfo p in m_TogoList.Values)
					{
						// Every group head whose city code is not "AREA2" gets ULayInstallFlg set,
						// whichever state the data path button is in.
						if (p.strTopoCityCode != "AREA2")
						{
                            //初回起動の場合はフォルダがRosen直下
                            if (btnInstallDataPath.Enabled == false)
                            {
                                p.ULayInstallFlg = true;
                            }
							else
							{
								p.ULayInstallFlg = true;
							}
						}
					}
					//-------------------------------------------

				}
				finally
				{
					// The connection is closed even when a read throws; the exception itself goes
					// on to the Load handler.
					pADO.DBClose();
				}
			}
			else
			{
				// Without a local database the data path defaults to the application folder.
				txtInstallDataPath.Text = m_IniFileMgr.RosenPath;
			}

            // A stored map path whose folder lacks MAPINFOR.MDB is discarded, so the default
            // folder logic below applies.
            if (System.IO.File.Exists(Path.Combine(m_IniFileMgr.MapPath, MAPINFO_MDB)) == false
                && m_IniFileMgr.MapPath.Length > 0)
            {
                m_IniFileMgr.MapPath = "";
            }

			//地図フォルダ指定
			//フォルダ設定が未設定の場合
			if (m_IniFileMgr.MapPath.Length > 0)
			{
				// An existing map environment locks the map path button, and btnSetUp_Click then
				// only refreshes map sizes.
				txtInstallPath.Text = m_IniFileMgr.MapPath;
                btnInstallPath.Enabled = false;
			}
			else
			{
                // The default folder is "Map" for identity "2003", otherwise "Map" with the
                // identity appended, e.g. identity "ABC" gives MapABC.
                if (m_IniFileMgr.MapIdentity == "2003")
                {
                    txtInstallPath.Text = Path.Combine(m_IniFileMgr.RosenPath, MAP_DIR);
                }
                else
                {
                    txtInstallPath.Text = Path.Combine(m_IniFileMgr.RosenPath, MAP_DIR + m_IniFileMgr.MapIdentity);
                }
                string strPath = "";
                // If the default folder already holds a map environment, suffixes _1, _2 and so on
                // are tried, e.g. Map and Map_1 both taken gives Map_2.
                if (File.Exists(Path.Combine(txtInstallPath.Text, MAPINFO_MDB)))
				{
					for(int nIndex = 1; nIndex < int.MaxValue;nIndex++)
					{
						strPath = txtInstallPath.Text + "_" + nIndex.ToString();

						if(!File.Exists(Path.Combine(strPath, MAPINFO_MDB)))
						{
							break;
						}
					}
					txtInstallPath.Text = strPath;
				}
			}

			// 新しいコードを前方に持ってくる突き合わせを行う
			ArrayList list = this.GetSortedCodeList(m_TogoList.Keys);
            // Sorted city codes from m_InstallList, later passed to the copy form.
            m_SortedCodeList = this.GetSortedCodeList(m_InstallList.Keys);

			// Bubble sort by SortCode on the already sorted keys; it swaps only when strictly
			// greater, so entries with equal SortCode keep their key order.
			for(int i = 0; i < list.Count - 1; i++)
			{
				for(int j = list.Count - 1; j > i; j--)
				{
					CSetUpInfo pSetUpInfo1 = m_TogoList[list[j - 1]] as CSetUpInfo;
					CSetUpInfo pSetUpInfo2 = m_TogoList[list[j]] as CSetUpInfo;
					if(pSetUpInfo1.SortCode.CompareTo(pSetUpInfo2.SortCode) > 0)
					{
						string strTmp = list[j - 1].ToString();
						list[j - 1] = list[j];
						list[j] = strTmp;
					}
				}
			}

			// Reads MergeInfo.mdb from the source media for this data group; CheckCity then
			// decides whether a city name gets the "※" mark.
			JudgmentAddMap pJudg = new JudgmentAddMap();
			pJudg.FileName = System.IO.Path.Combine(m_BasePath, MERGEINFO_MDB);
			pJudg.MakeList(m_IniFileMgr.DataGroupIdentity);

            switch (m_IniFileMgr.DataGroupIdentity)
            {
                // For data group "2702" the lines explaining the "※" mark are shown; otherwise
                // they are hidden and the instruction labels are repositioned.
                case "2702":
                    label1.Top = 6;
                    label2.Top = 68;
                    lblInfo1.Visible = true;
                    lblInfo2.Visible = true;
                    break;
                default:
                    label1.Top = 30;
                    label2.Top = 60;
                    lblInfo1.Visible = false;
                    lblInfo2.Visible = false;
                    break;
            }

			for(int nSearch = 0; nSearch < list.Count; nSearch++)
			{
				pSetUpInfo = m_TogoList[list[nSearch]] as CSetUpInfo;

				// Only entries with ListViewFlg are listed, and the code is added in the same step
				// so list index and m_ListCode index match.
				if(pSetUpInfo.ListViewFlg)
				{
					if (pJudg.CheckCity(pSetUpInfo.strTopoCityCode) == true)
					{
						lbxInstallList.Items.Add(pSetUpInfo.strNewCityName + "※");
					}
					else
					{
						lbxInstallList.Items.Add(pSetUpInfo.strNewCityName);
					}

					// Formatted to two digits, e.g. 1 becomes "01"; the last listed entry supplies
					// the code and name.
					m_TopoCode = pSetUpInfo.nTopoCode.ToString("00");
					m_TopoName = pSetUpInfo.strTopoName;
					m_ListCode.Add(pSetUpInfo.strNewCode);
				}
			}
			lblTopoName.Text = m_TopoName;
               
			// SetDriveSpace runs only after both path boxes are filled, since it reads their
			// roots.
			m_bLoadOK = true;
			SetDriveSpace();
			return true;


		}

        private void ULayerInstallMode(object sender, KeyEventArgs e)
        {
        }

		//==========================================================================
		//ソートされたコードリストの取得
		//==========================================================================
		/// <summary>
		/// ソートされたコードリストの取得
		/// </summary>
		/// <param name="Keys"></param>
		/// <returns></returns>
		private ArrayList GetSortedCodeList(ICollection Keys)
		{
			// リスト作成
			ArrayList Codes = new ArrayList();
			// The keys must be strings or the foreach cast throws; Sort uses the default string
			// comparer.
			foreach(string key in Keys)
			{
				Codes.Add(key);
			}

			// ソートした結果を返す
			Codes.Sort();

			return Codes;
		}

		private static int DeleteDir(string path)
		{
			// A null path gives -1, a missing folder gives 0 with nothing done, otherwise the
			// folder is emptied and removed.
			if(path == null)
			{
				return -1;
			}
			if(!Directory.Exists(path))
			{
				return 0;
			}
			DeleteInDir(path);
			Directory.Delete(path);
			return 0;
		}

		private static int DeleteInDir(string path)
		{
			string[] dirs = null, files = null;

			if(path == null)
			{
				return -1;
			}
			if(!Directory.Exists(path))
			{
				return -1;
			}
			// Each subfolder is emptied recursively and then deleted with its remaining contents;
			// files directly in the folder are deleted last.
			dirs = Directory.GetDirectories(path);
			foreach(string dir in dirs)
			{
				DeleteInDir(dir);
				DirectoryInfo info = new DirectoryInfo(dir);
				info.Delete(true);
			}
			files = Directory.GetFiles(path);
			foreach(string file in files)
			{
				File.Delete(file);
			}
			return 0;
		}

        private long GetDriveSpace(string Path)
        {
            // The root name such as "C:\" is cut to its first two characters, "C:", for the
            // free-space query.
            System.IO.DirectoryInfo info = new System.IO.DirectoryInfo(Path);
            string drive = info.Root.Name;
            drive = drive.Substring(0, Math.Min(2, drive.Length));
            long freeSpace = CReadIniFile.GetDiskFreeSpace(drive);
            // Bytes become MB through two integer divisions that truncate, e.g. 5,368,709,120
            // bytes gives 5120.
            return freeSpace / 1024 / 1024;
        }
        private void SetDriveSpace()
        {
            string mapDriveName = Path.GetPathRoot(txtInstallPath.Text);
            string dataDriveName = Path.GetPathRoot(txtInstallDataPath.Text);
            lblSpaceValue.Text = "     ";

            // When both paths share a root, one query fills both fields and the label shows one
            // drive, e.g. "C：残り5120MB"; otherwise each drive is queried and shown.
            if (mapDriveName == dataDriveName)
            {
                m_MapSpace = GetDriveSpace(mapDriveName);
                m_DataSpace = m_MapSpace;
                lblSpaceValue.Text = lblSpaceValue.Text + mapDriveName.Substring(0, 1) + "：残り" + m_MapSpace.ToString() + "MB";
                return;
            }


            m_MapSpace = GetDriveSpace(mapDriveName);
            m_DataSpace = GetDriveSpace(dataDriveName);
            lblSpaceValue.Text = lblSpaceValue.Text + mapDriveName.Substring(0, 1) + "：残り" + m_MapSpace.ToString() + "MB";
            lblSpaceValue.Text = lblSpaceValue.Text + "  " + dataDriveName.Substring(0, 1) + "：残り" + m_DataSpace.ToString() + "MB";

        }


        /// <summary>
        /// データベースを圧縮します。
        /// </summary>
        /// <param name="sPath">データベースのパス</param>
        /// <returns>圧縮処理が完了した場合はtrue、それ以外はfalse。</returns>
		public bool CompactDatabase(string sPath)
        {
            // For a database at C:\Rosen\RsnK.MDB the temporary copy is TempRsnK.MDB and the
            // backup is BackUpRsnK.MDB in the same folder.
            string strPath = Path.GetDirectoryName(sPath);
            string strFileName = Path.GetFileName(sPath);
            string sTemp = "Temp" + strFileName;
            string sSrc = strPath + Path.DirectorySeparatorChar + strFileName;
            string sDst = strPath + Path.DirectorySeparatorChar + sTemp;

            string sTargetPath = strPath + Path.DirectorySeparatorChar + "BackUp" + strFileName;
            try
            {
                // The backup is taken first; a failed copy is reported as missing write permission
                // and nothing else is touched.
                System.IO.File.Copy(sSrc, sTargetPath, true);
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e
                .Message + "インストールフォルダに書き込み権限がありません。", "RSNK最適化に失敗！");
                return false;
            }
            try
            {
                // 圧縮実行時に必要となるレコードロックファイルのチェック
                JRO.JetEngine engine = new JetEngineClass();
                // A .ldb lock file beside the database, e.g. RsnK.ldb, means it is still open, so
                // compaction is skipped and false returned without a message.
                string sLockPath = Path.GetFileNameWithoutExtension(sSrc);
                sLockPath += ".ldb";
                sLockPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(sSrc), sLockPath);
                if (System.IO.File.Exists(sLockPath))
                {
                    return false;
                }
                if (System.IO.File.Exists(sDst))
                {
                    System.IO.File.Delete(sDst);
                }
                // The original is renamed to the temporary name, compacted through the Jet engine
                // back into the original name, then the temporary file and the backup are deleted.
                System.IO.File.Move(sSrc, sDst);
                string DesiSource = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sDst;
                string desttarget = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sSrc;
                engine.CompactDatabase(DesiSource, desttarget);
                System.IO.File.Delete(sDst);
                System.IO.File.Delete(sTargetPath);
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message + "RSNK最適化に失敗！", "RSNK最適化に失敗！");
                // On any compaction error the backup is copied back over the original name before
                // returning false.
                System.IO.File.Copy(sTargetPath, sSrc, true);
                return false;
            }
            return true;
        }

        private void lbxInstallList_MouseMove(object sender, MouseEventArgs e)
        {

            // IndexFromPoint returns a negative value when the pointer is not over an item.
            int i = this.lbxInstallList.IndexFromPoint(new Point(e.X, e.Y));

            if (0 > i)
            {
                return;
            }

            if (this.lbxInstallList.Items.Count <= i)
            {
                return;
            }
            // The tooltip shows the displayed city name followed by its code from the parallel
            // m_ListCode list.
            this.toolTipList.SetToolTip(this.lbxInstallList, this.lbxInstallList.Items[i].ToString() +" "+ (string)m_ListCode[i]);

        }

        private void label6_DoubleClick(object sender, EventArgs e)
        {
            // Shift plus double-click on the prefecture label turns the title red and clears
            // m_DB_Optimization, which btnSetUp_Click passes to the copy form.
            if ((Control.ModifierKeys & Keys.Shift)== Keys.Shift)
            {
                label5.ForeColor = Color.Red;
                m_DB_Optimization = false;
            }
        }


        /// <summary>
        /// Adds an Allow rule giving the local Users group full control, inherited by subfolders
        /// and files; callers catch any exception, such as lacking permission to change the ACL.
        /// </summary>
        private void AddFullControl(string sPath)
        {

            // Usersのフルコントロールのアクセス規則を作成する
            System.Security.AccessControl.FileSystemAccessRule rule =
                new System.Security.AccessControl.FileSystemAccessRule(
                    new System.Security.Principal.NTAccount("Users"),
                    System.Security.AccessControl.FileSystemRights.FullControl,
                    System.Security.AccessControl.InheritanceFlags.ObjectInherit |
                    System.Security.AccessControl.InheritanceFlags.ContainerInherit,
                    System.Security.AccessControl.PropagationFlags.None,
                    System.Security.AccessControl.AccessControlType.Allow);

            // フォルダのアクセスを取得する
             System.Security.AccessControl.DirectorySecurity ds =
                 System.IO.Directory.GetAccessControl(
                     sPath);

             // アクセスにフォルダアクセス規則を追加する
             ds.AddAccessRule(rule);

             // 変更したアクセスを適用する
             System.IO.Directory.SetAccessControl(
                 sPath, ds);

        }


	}
}
