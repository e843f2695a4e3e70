/*
 * A password dialog that checks the typed text against the stored password and then picks the
 * attribute database folder and map-view table for the chosen year. The constructor reads the
 * password through DBCommon and fills the year list from the AttMdb table, sorted by the settings
 * in AttMdbSort. CheckPass sets the static DBCommon.AttMdbPath and DBCommon.MapViewTBL, then
 * confirms that the table has rows. Only after that does it show Form1 modally and close itself.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.IO;

namespace AppCity
{
	/// <summary>
	/// PassWord の概要の説明です。
	/// </summary>
	public class PassForm : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Label lblPassWord;
		public System.Windows.Forms.Button btnOK;
		public System.Windows.Forms.Button btnCancel;
		public System.Windows.Forms.TextBox txtPassWord;
		private DBCommon m_DBCommon;
		private string m_Password;
		/// <summary>
		/// Created in the constructor; CheckPass shows it once, then disposes it.
		/// </summary>
		private Form1 m_Form1;
		private System.Windows.Forms.ComboBox cboYear;

		/// <summary>
		/// 必要なデザイナ変数。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PassForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// DBCommon must exist before the password read and InitComboBox, which both depend on
			// it.
			m_DBCommon = new DBCommon();
			m_Form1 = new Form1();
			m_Password = m_DBCommon.GetPassWord();
			//年度、複数mdbに対応
			InitComboBox();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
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
			this.lblPassWord = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.txtPassWord = new System.Windows.Forms.TextBox();
			this.cboYear = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// lblPassWord
			// 
			this.lblPassWord.BackColor = System.Drawing.SystemColors.Control;
			this.lblPassWord.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblPassWord.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblPassWord.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblPassWord.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblPassWord.Location = new System.Drawing.Point(6, 6);
			this.lblPassWord.Name = "lblPassWord";
			this.lblPassWord.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblPassWord.Size = new System.Drawing.Size(283, 21);
			this.lblPassWord.TabIndex = 8;
			this.lblPassWord.Text = "パスワードを入力して下さい。";
			this.lblPassWord.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.SystemColors.Control;
			this.btnOK.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnOK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnOK.Location = new System.Drawing.Point(150, 88);
			this.btnOK.Name = "btnOK";
			this.btnOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnOK.Size = new System.Drawing.Size(68, 28);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCancel.Location = new System.Drawing.Point(222, 88);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnCancel.Size = new System.Drawing.Size(68, 28);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// txtPassWord
			// 
			this.txtPassWord.AcceptsReturn = true;
			this.txtPassWord.AutoSize = false;
			this.txtPassWord.BackColor = System.Drawing.SystemColors.Window;
			this.txtPassWord.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtPassWord.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtPassWord.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtPassWord.Location = new System.Drawing.Point(6, 30);
			this.txtPassWord.MaxLength = 50;
			this.txtPassWord.Name = "txtPassWord";
			this.txtPassWord.PasswordChar = '*';
			this.txtPassWord.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtPassWord.Size = new System.Drawing.Size(283, 22);
			this.txtPassWord.TabIndex = 0;
			this.txtPassWord.Text = "";
			this.txtPassWord.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtPassWord_KeyUp);
			// 
			// cboYear
			// 
			this.cboYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboYear.DropDownWidth = 128;
			this.cboYear.ItemHeight = 12;
			this.cboYear.Location = new System.Drawing.Point(7, 58);
			this.cboYear.MaxDropDownItems = 30;
			this.cboYear.Name = "cboYear";
			this.cboYear.Size = new System.Drawing.Size(283, 20);
			this.cboYear.TabIndex = 1;
			this.cboYear.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cboYear_KeyPress);
			// 
			// PassForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(300, 123);
			this.ControlBox = false;
			this.Controls.Add(this.cboYear);
			this.Controls.Add(this.lblPassWord);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.txtPassWord);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "PassForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "パスワード";
			this.Load += new System.EventHandler(this.PassForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			CheckPass();
		}

		private void CheckPass()
		{
			// Exact, case-sensitive comparison. On a mismatch the box is cleared and refocused,
			// and the dialog stays open for another try.
			if(m_Password != txtPassWord.Text){
				MessageBox.Show( "入力されたパスワードが不正です。", this.Text, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Asterisk );
				txtPassWord.Text = "";
				txtPassWord.Select();
			}else{
				// A null here means the list has no DataTable, so the single-year layout is used:
				// an AttMdb folder is renamed to AttMdb2003.
				DataTable dt = cboYear.DataSource as DataTable;//AttMdb
				if(dt == null) {
					MessageBox.Show("複数年度に未対応です。PellaTia.exeかインストーラで修正できます。", this.Text, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Asterisk );
					string start = Application.StartupPath + Path.DirectorySeparatorChar;	
					try {
						if(System.IO.Directory.Exists(start +"AttMdb")) {
							// If the move fails, for example because the destination already
							// exists, the catch reports it and returns before any path is set.
							System.IO.Directory.Move(start +"AttMdb", start +"AttMdb2003");
						}
					} catch(Exception ex) {
						MessageBox.Show(ex.Message, this.Text, 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Asterisk );
						return;
					}
					DBCommon.AttMdbPath = Application.StartupPath + Path.DirectorySeparatorChar + "AttMdb2003";
					DBCommon.MapViewTBL = "MAP_VIEW";
				}else{
					// Finds the row whose Identity matches the selection. When no row matches, the
					// user is told and nothing changes.
					DataRow[] dr = dt.Select("Identity = '" + cboYear.SelectedValue + "'");
					if(dr.Length == 0){
						MessageBox.Show("年度が選択されていません。", this.Text, 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Asterisk );
						return;
					}
					// Column 1 is the base folder and column 2 a suffix. For example, Data and
					// 2004 give Data\AttMdb2004 and the table MAP_VIEW2004.
					string attMdbPath = dr[0][1].ToString() + Path.DirectorySeparatorChar + "AttMdb"+ dr[0][2].ToString();
					string mapViewTBL = "MAP_VIEW"+ dr[0][2].ToString();
					DBCommon.AttMdbPath = attMdbPath;
					DBCommon.MapViewTBL = mapViewTBL;
				}
				// CheckCityCont queries DBCommon.MapViewTBL, so the assignments above must run
				// first.
				if(!CheckCityCont()){
					MessageBox.Show("選択されている項目には市町村がありません,別項目を選択してください。", this.Text, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Asterisk );
					return;
				}
				// The dialog hides while Form1 runs as its owned modal window, and closes once
				// Form1 returns.
				Hide();
				m_Form1.Owner = this;
				m_Form1.ShowDialog();
				m_Form1.Dispose();
				Close();
			}
		}
		//追加
		private bool CheckCityCont()
		{
			int cnt = 0;
			using(OleDbConnection web = new OleDbConnection(m_DBCommon.GetRsnKConStr())){
				using(OleDbCommand cmdWeb = web.CreateCommand()){
					web.Open();
					cmdWeb.CommandText = "SELECT COUNT(*) FROM " + DBCommon.MapViewTBL;
					// The cast expects the COUNT scalar to come back as an Int32.
					cnt = (int)cmdWeb.ExecuteScalar();
				}
			}
			if(cnt == 0) return false;
			return true;
		}
		//追加ここまで

		private void PassForm_Load(object sender, System.EventArgs e)
		{
			Select();
		}

		private void txtPassWord_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter in the password box runs the same check as OK.
			if(e.KeyValue == (int)Keys.Return){
				CheckPass();
			}
		}

		/// <summary>
		/// SQL文で指定したデータテーブルを取得する
		/// </summary>
		/// <param name="sql">SQL文</param>
		/// <param name="mdb">MDBファイルのコネクション文字列</param>
		public DataTable GetDataTable(string sql, string mdb){
			// If Open fails, the connection is disposed before rethrowing. If Fill fails, the
			// adapter is disposed and the connection closed before rethrowing.
			OleDbDataAdapter adapter = new OleDbDataAdapter();
			DataTable dt;
			OleDbConnection cn = new OleDbConnection(mdb);
			try{
				cn.Open();
			}catch{
				cn.Dispose();
				throw;
			}
			dt = new DataTable();
			adapter.SelectCommand = cn.CreateCommand();
			adapter.SelectCommand.CommandText = sql;
			try{
				adapter.Fill(dt);
			}catch{
				adapter.Dispose();
				cn.Close();
				throw;
			}
			adapter.Dispose();
			cn.Close();
			return dt;
		}
		/// <summary>
		/// Graphics01グループの題名と２次メッシュの対応を保つAttMdbSortをもとに、Graphics01の一覧を得る
		/// </summary>
		public DataTable GetDataGroupTitleList(){
			DataTable dt = null;
			string selSql = null;
			try{
				dt = GetDataTable("SELECT * FROM AttMdbSort",
					m_DBCommon.GetRsnKConStr());
				string ascDesc;
				string how;
				// The first AttMdbSort row controls sorting. How "0" sorts by Title and anything
				// else by Date; AscDesc true means ascending. Any failure here, such as no rows,
				// falls back to the unsorted query.
				if("0" == dt.Rows[0]["How"].ToString()){
					how = "Title";
				}else{
					how = "Date";
				}
				if((bool)dt.Rows[0]["AscDesc"]){
					ascDesc = " ASC";
				}else{
					ascDesc = " DESC";
				}
				selSql = "SELECT * FROM AttMdb ORDER BY " + how + ascDesc;
			}catch{
				selSql = "SELECT * FROM AttMdb";
			}
			if(dt != null) dt.Dispose();
			dt = GetDataTable(selSql, m_DBCommon.GetRsnKConStr());
			return dt;
		}
		//追加
		private void InitComboBox()
		{
			DataTable dt = null;
			bool chk = false;
			dt = GetDataGroupTitleList();
			cboYear.DataSource = dt;
			cboYear.DisplayMember = "Title";
			cboYear.ValueMember = "Identity";
			//
			//Property: DropDownWidth プロパティを設定する場合、文字列の長さを計算し適した値を入れておかないと表示されない場合がある
			//
			int chkWidth = 0;
			string workChk = "";
			foreach(DataRow dr in dt.Rows){
				// Width is estimated from column 0 at 11 pixels per character, so a longest value
				// of 10 characters gives 110. An empty table keeps the designer's 128.
				workChk = dr[0].ToString();
				if(chkWidth < workChk.Length){
					chkWidth = workChk.Length;
				}
				chk = true;
			}
			if(chk){
				cboYear.DropDownWidth = chkWidth * 11;
			}
		}
		//追加ここまで

		private void cboYear_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Swallows every key press, so typing cannot change the selected year.
			e.Handled = true;
		}
	}
	/// <summary>
	/// データ種別判定
	/// </summary>
    public enum DataKind
    {
        /// <summary>
        /// Zero is None, so a default DataKind is None.
        /// </summary>
        None = 0,
        Rsn = 1,
        Hjn = 2,
        Tika = 3,
        Rij = 4,
        Szk = 5,
        Kouji = 6,
        Bairitu = 7
    }
}
