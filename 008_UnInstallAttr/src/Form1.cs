/*
 * Runs a Windows Forms dialog that deletes installed area and city data. Main first checks that
 * RsnK.MDB exists and uses named mutexes to refuse a second instance or a clash with other
 * applications, then runs PassForm. In the form, CSelectCity fills the area combo box and the city
 * list, and CUnInst deletes what the user selects. After each run, CheckCityCont counts rows in
 * the map view table to decide whether the controls stay enabled. On close, the form runs a final
 * full uninstall when that table is empty, may show FormWait, and closes the shared log file.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Threading;

namespace UnInstallAttr
{
	public class Form1 : System.Windows.Forms.Form
	{
        /// <summary>
        /// Name of a file in the startup folder; Form1_Closed shows FormWait only if this file
        /// exists there.
        /// </summary>
        public const string ULAYER_VER_FILE = "UlayerVer.dat";
        public System.Windows.Forms.Label label1;
		public System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cmbAria1;
		private System.Windows.Forms.ListBox listcity1;
		private System.Windows.Forms.Button btnUnInstall;
		private System.Windows.Forms.Button btnClose;
		private CSelectCity m_SelectCity;
		private CUnInst m_UnInst;
		/// <summary>
		/// True while an uninstall is running; Form1_Closing reads it to cancel closing.
		/// </summary>
		private bool m_UnInstFlg;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnALLSelect;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.Button btnAllUninstall;
		/// <summary>
		/// Static so the "RsnApp" mutex acquired in CheckRenTools stays referenced for the life of
		/// the process.
		/// </summary>
		private  static System.Threading.Mutex m_mxCommon;


		private System.ComponentModel.Container components = null;

		public Form1()
		{
			InitializeComponent();
			m_SelectCity = new CSelectCity();
			m_UnInst = new CUnInst();
			// The log is a static on UnInstAriaItem, so it must exist before any uninstall runs;
			// Form1_Closed closes it.
			UnInstAriaItem.InstLogFile = new CErrLogFileIO();
			UnInstAriaItem.InstLogFile.CreateFile( System.Windows.Forms.Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "DataUnInst.log");
			Uninstrall_Init();
			m_UnInstFlg = false;
		}
		/// <summary>
		/// フォームの初期化
		/// </summary>
		private void Uninstrall_Init()
		{
			m_SelectCity.SetAreaComboBox( cmbAria1 );
			if( cmbAria1.SelectedValue != null ){
				m_SelectCity.SetCityListBox( listcity1, cmbAria1.SelectedValue.ToString(), false );
			} else {
				listcity1.Items.Clear();
			}
			// Attached only after the initial fill, so the handler does not run while the combo
			// box is first bound; the city list is loaded once just above.
			this.cmbAria1.SelectedIndexChanged += new EventHandler(this.cmbAria1_SelectedIndexChanged);
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
			   if( components != null ){
				  components.Dispose();
			   }
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.btnUnInstall = new System.Windows.Forms.Button();
			this.listcity1 = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.cmbAria1 = new System.Windows.Forms.ComboBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnClear = new System.Windows.Forms.Button();
			this.btnALLSelect = new System.Windows.Forms.Button();
			this.btnAllUninstall = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnUnInstall
			// 
			this.btnUnInstall.Location = new System.Drawing.Point(114, 340);
			this.btnUnInstall.Name = "btnUnInstall";
			this.btnUnInstall.Size = new System.Drawing.Size(154, 22);
			this.btnUnInstall.TabIndex = 46;
			this.btnUnInstall.Text = "選択項目のアンインストール";
			this.btnUnInstall.Click += new System.EventHandler(this.btnUnInstall_Click);
			// 
			// listcity1
			// 
			this.listcity1.ItemHeight = 12;
			this.listcity1.Location = new System.Drawing.Point(8, 91);
			this.listcity1.Name = "listcity1";
			this.listcity1.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.listcity1.Size = new System.Drawing.Size(258, 208);
			this.listcity1.TabIndex = 45;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.SystemColors.Control;
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label2.Cursor = System.Windows.Forms.Cursors.Default;
			this.label2.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label2.Location = new System.Drawing.Point(8, 64);
			this.label2.Name = "label2";
			this.label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label2.Size = new System.Drawing.Size(258, 20);
			this.label2.TabIndex = 44;
			this.label2.Text = "市区町村リスト";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.Control;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Cursor = System.Windows.Forms.Cursors.Default;
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label1.Size = new System.Drawing.Size(258, 20);
			this.label1.TabIndex = 42;
			this.label1.Text = "都道府県選択";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cmbAria1
			// 
			this.cmbAria1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAria1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.cmbAria1.Location = new System.Drawing.Point(8, 33);
			this.cmbAria1.Name = "cmbAria1";
			this.cmbAria1.Size = new System.Drawing.Size(258, 23);
			this.cmbAria1.TabIndex = 43;
			this.cmbAria1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbAria1_KeyPress);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(184, 388);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(88, 22);
			this.btnClose.TabIndex = 47;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.btnClear);
			this.panel1.Controls.Add(this.btnALLSelect);
			this.panel1.Controls.Add(this.cmbAria1);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.listcity1);
			this.panel1.Controls.Add(this.btnUnInstall);
			this.panel1.Controls.Add(this.btnAllUninstall);
			this.panel1.Location = new System.Drawing.Point(8, 6);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(278, 376);
			this.panel1.TabIndex = 48;
			// 
			// btnClear
			// 
			this.btnClear.Location = new System.Drawing.Point(60, 340);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(50, 22);
			this.btnClear.TabIndex = 48;
			this.btnClear.Text = "全解除";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// btnALLSelect
			// 
			this.btnALLSelect.Location = new System.Drawing.Point(6, 340);
			this.btnALLSelect.Name = "btnALLSelect";
			this.btnALLSelect.Size = new System.Drawing.Size(52, 22);
			this.btnALLSelect.TabIndex = 47;
			this.btnALLSelect.Text = "全選択";
			this.btnALLSelect.Click += new System.EventHandler(this.btnALLSelect_Click);
			// 
			// btnAllUninstall
			// 
			this.btnAllUninstall.Location = new System.Drawing.Point(6, 310);
			this.btnAllUninstall.Name = "btnAllUninstall";
			this.btnAllUninstall.Size = new System.Drawing.Size(262, 22);
			this.btnAllUninstall.TabIndex = 49;
			this.btnAllUninstall.Text = "すべての都道府県アンインストール";
			this.btnAllUninstall.Click += new System.EventHandler(this.btnAllUninstall_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(296, 415);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "データアンインストール";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Closed += new System.EventHandler(this.Form1_Closed);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
			#endregion



		[STAThread]
		static void Main() 
		{
			if( !File.Exists(Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "RsnK.MDB" ) ){
				MessageBox.Show("初期化に失敗しました。路線管理データベースファイルが見つかりません。",
					"データアンインストール", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			// WaitOne with a zero timeout returns false at once if another process owns this named
			// mutex, which blocks a second copy of the tool.
			Mutex mxApp = new Mutex(false,"RosenUnInstallExe");
			bool flg  = mxApp.WaitOne(0, false);
			if( !flg ){
				MessageBox.Show("データアンインストールの二重起動は許可されていません！",
					"データアンインストール", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			} else {
				if( CheckRenTools() ){ 
					MessageBox.Show("他の路線価アプリケーションが起動しています。\n併用して起動はできません。",
						"データアンインストール", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				} else {
                    Application.Run(new PassForm());
				}
			}
			// Keeps mxApp reachable until Application.Run returns, so the mutex is not collected
			// and released early.
			GC.KeepAlive(mxApp);

		}
		// 他のアプリケーションが起動しているかの判断
		private static bool  CheckRenTools()
		{
			// Returns true when another process holds "RsnApp". On success this process now holds
			// it, so any other process testing it with a zero timeout sees it as taken.
			m_mxCommon = new Mutex(false,"RsnApp");
			bool flag  = m_mxCommon.WaitOne(0, false);
			if (flag == true) {return false;}
			return true;
		}

		/// <summary>
		/// 市区町村ファイルを読み込む
		/// </summary>
		private void cmbAria1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( cmbAria1.SelectedValue != null ){
				m_SelectCity.SetCityListBox( listcity1, cmbAria1.SelectedValue.ToString(), false );
			} else {
				listcity1.Items.Clear();
			}
		}
		// 閉じるクリック
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();		
		}
		/// <summary>
		/// 選択市区町村のアンインストール処理
		/// </summary>
		private void btnUnInstall_Click(object sender, System.EventArgs e)
		{
			ArrayList arySel = m_SelectCity.GetSelectItemList( listcity1 );
			if( arySel.Count == 0 ){
				MessageBox.Show("市区町村が選択されていません。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			if( DialogResult.Yes == MessageBox.Show("データアンインストールします。よろしいですか？\n ※データは完全に削除されます。", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question)){
				BtnEnabled( false );
				m_UnInstFlg = true;
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				// If every listed city is selected (for example 12 of 12), the whole area goes
				// through AriaUnInstall; otherwise only the chosen items go through
				// SelectUnInstall. An empty list never gets here because arySel.Count was checked
				// above.
				if(CheckAllSelect()){
					m_UnInst.AriaUnInstall( arySel );
				} else {
					m_UnInst.SelectUnInstall( arySel );
				}
				// Reloads the list for the current area so the deleted cities no longer appear.
				cmbAria1_SelectedIndexChanged(sender,e);
				this.Cursor = System.Windows.Forms.Cursors.Default;
				listcity1.ClearSelected();
				MessageBox.Show("アンインストールしました。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				// Re-enables the controls, or leaves them disabled and unbinds the combo box if
				// the table is now empty.
				DataNothing();
				m_UnInstFlg = false;
			}
		}
		// キー入力規制
		private void cmbAria1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Discards every character key, so typing cannot change the selected area; only the
			// drop-down changes it.
			e.Handled = true;
		}
		private void Form1_Load(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// 全選択
		/// </summary>
		private void btnALLSelect_Click(object sender, System.EventArgs e)
		{
			for(int i = 0; i < listcity1.Items.Count; i++){
				listcity1.SetSelected(i, true);
			}
		}
		/// <summary>
		/// 全解除
		/// </summary>
		private void btnClear_Click(object sender, System.EventArgs e)
		{
			listcity1.ClearSelected();
		}
		// 全市区町村のチェック
		private bool CheckAllSelect()
		{
			if( listcity1.SelectedItems.Count == listcity1.Items.Count ){
				return true;
			}
			return false;
		}
		/// <summary>
		/// 全アンインストール
		/// </summary>
		private void btnAllUninstall_Click(object sender, System.EventArgs e)
		{
			if( DialogResult.Yes == MessageBox.Show("すべての都道府県データをアンインストールします。よろしいですか？\n ※データは完全に削除されます。", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question)){
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				m_UnInstFlg = true;
				BtnEnabled( false );
				// Form1_Closed calls the same method with true when the table is found empty.
				m_UnInst.AllUnInstall(false);
				listcity1.Items.Clear();
				MessageBox.Show("アンインストールしました。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				this.Cursor = System.Windows.Forms.Cursors.Default;
				DataNothing();
				m_UnInstFlg = false;
			}
		}

		private void Form1_Closed(object sender, System.EventArgs e)
		{
			// An empty map view table on close leads to clearing CUnInst's delete list and then a
			// full uninstall with true.
			if( !CheckCityCont() ){
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				m_UnInst.DellCityListClear();
				m_UnInst.AllUnInstall(true);
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}

			if (m_UnInst.IsNeedCache())
			{
				string fileName = Path.Combine( Application.StartupPath , ULAYER_VER_FILE );
				if( File.Exists( fileName ) )
				{
					// Shown modally with this form as owner, so closing waits until FormWait is
					// dismissed.
					FormWait wait = new FormWait(m_UnInst);
					wait.Owner = this;
					wait.ShowDialog(this);
					wait.Dispose();
				}
			}
			UnInstAriaItem.InstLogFile.Close();
		}
		/// <summary>
		/// テーブルにデータがあるかのチェックを行い、ボタンを使用可とするか指定する
		/// </summary>
		private void DataNothing()
		{
			if( !CheckCityCont() ){
				// The handler is detached first, so setting DataSource to null does not trigger a
				// list reload.
				cmbAria1.SelectedIndexChanged -= new EventHandler(this.cmbAria1_SelectedIndexChanged);
				cmbAria1.DataSource = null;
				BtnEnabled( false );
				m_UnInst.DellCityListClear();
			} else {
				BtnEnabled( true );
			}
		}
		/// <summary>
		/// ボタンの使用を受け取ったフラグによって使用不可/使用可とする
		/// </summary>
		/// <param name="bEnabled">ボタンの使用フラグ</param>
		private void BtnEnabled( bool bEnabled )
		{
			cmbAria1.Enabled = bEnabled;
			listcity1.Enabled = bEnabled;
			btnAllUninstall.Enabled = bEnabled;
			btnALLSelect.Enabled = bEnabled;
			btnClear.Enabled = bEnabled;
			btnUnInstall.Enabled = bEnabled;
		}
		/// <summary>
		/// 住所テーブルに住所があるか判断する
		/// </summary>
		/// <returns>
		/// false 情報無し
		/// true 情報有り
		/// </returns>
		private bool CheckCityCont()
		{
			DBCommon dbComm = new DBCommon();
			Int32 iCont = 0;

			// A new connection is opened on each call. Open sits outside the try, so a connection
			// failure throws to the caller and is not turned into -1.
			using( OleDbConnection objConnection = new OleDbConnection( dbComm.GetRsnKConStr() ) )
			{
				using( OleDbCommand objCommand = objConnection.CreateCommand() )
				{

					objConnection.Open( );
					try
					{
						objCommand.CommandText = "SELECT COUNT(*) FROM " + DBCommon.MapViewTBL;
						// Any failure while querying counts as rows present, so the table is not
						// treated as empty.
						iCont = (int)objCommand.ExecuteScalar();
					}
					catch
					{
						iCont = -1;
					}
				}
			}
			// Only an exact count of 0 means empty; -1 and any positive count return true.
			if( iCont == 0 ){
				return false;
			}
			return true;
		}

		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// While an uninstall runs, the close is cancelled even if the user answers Yes below,
			// because the later branch only ever sets Cancel and never clears it.
			if( m_UnInstFlg ){
				e.Cancel = true;
			}
			if( DialogResult.No == MessageBox.Show("システムを終了しますがよろしいですか？", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question)){
				e.Cancel = true;
			}
		}
	}
}
