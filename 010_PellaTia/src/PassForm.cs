/*
 * Hosts the program entry point and a password dialog. Main refuses to start when its own named
 * mutex or the "RsnApp" mutex is already held. It then requires RsnK.MDB beside the executable and
 * runs DBCommon's data check and version-up before showing the form. The form reads the stored
 * password once on Load. A matching entry, submitted with OK or Enter through AcceptButton, sets
 * two static DBCommon settings, hides this form, runs frmTop modally and then closes this form,
 * which ends the application.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Resources;
using System.IO;
using System.Threading;

namespace PellaTia
{
	public class PassForm : System.Windows.Forms.Form
	{
		#region フィールド
		DBCommon m_DBCommon;
		private string m_Password;
		static Mutex	m_mxCommon;
		#endregion フィールド
		#region コンポーネント
		#region PassForm
		public System.Windows.Forms.Label lblPassWord;
		public System.Windows.Forms.Button btnOK;
		public System.Windows.Forms.Button btnCancel;

		public System.Windows.Forms.TextBox txtPassWord;

		private System.ComponentModel.Container components = null;

		public PassForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です
			//
			InitializeComponent();

			m_DBCommon = new DBCommon();
		}

		/// <summary>
		/// 使用されているすべてのリソースをクリーンアップします。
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

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PassForm));
			this.lblPassWord = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.txtPassWord = new System.Windows.Forms.TextBox();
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
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnOK.Location = new System.Drawing.Point(146, 60);
			this.btnOK.Name = "btnOK";
			this.btnOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnOK.Size = new System.Drawing.Size(68, 28);
			this.btnOK.TabIndex = 10;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCancel.Location = new System.Drawing.Point(222, 60);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnCancel.Size = new System.Drawing.Size(68, 28);
			this.btnCancel.TabIndex = 11;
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
			this.txtPassWord.TabIndex = 9;
			this.txtPassWord.Text = "";
			// 
			// PassForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(300, 93);
			this.ControlBox = false;
			this.Controls.Add(this.lblPassWord);
			this.Controls.Add(this.btnOK); 
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.txtPassWord);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PassForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "パスワード";
			this.Load += new System.EventHandler(this.PassForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		[STAThread]
		static void Main() 
		{
			// The mutex name is system-wide, so a second copy of this program fails the
			// zero-timeout WaitOne at once instead of blocking.
			Mutex	mutex = new Mutex(false,"RsnDataGrp");	//	C200609 二重起動時防止追加
			if ( !mutex.WaitOne(0,false)) {
				MessageBox.Show("データグループ管理プログラムの二重起動は許可されていません。",
					"データグループ管理プログラム",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}

			//	起動チェック
			if ( CheckRenTools()) {
				MessageBox.Show("他の路線価アプリケーションが起動しています。\n併用して起動はできません。",
					"データグループ管理プログラム",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}
			
			//DBの存在チェック
			if( !File.Exists(Application.StartupPath + Path.DirectorySeparatorChar + "RsnK.MDB") ){
				// This branch runs when RsnK.MDB is not in the executable's folder, so the program
				// stops before touching DBCommon.
				MessageBox.Show("初期化に失敗しました。路線管理データベースファイルが見つかりません。",	
					"データグループ管理プログラム",MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				System.Windows.Forms.Application.Exit();
				return;
			}	
				
			// 2006.3.6 追加
			try{
				// An exception from the data check or the version-up falls into the catch below,
				// which shows its message and returns before any form opens.
				DBCommon dbcommon = new DBCommon();

				//	C200607	バージョンアップ
				if ( ! dbcommon.IsDataCheck()) {
					MessageBox.Show("データがインストールされていません。",	
						"データグループ管理プログラム",MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					System.Windows.Forms.Application.Exit();
					return;
				}
				//	バージョンアップ
				dbcommon.RsnK_VersionUp();
			}
			catch(Exception ex){
				MessageBox.Show(ex.Message,	
					"データグループ管理プログラム",MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			
			try{
				System.Windows.Forms.Application.Run(new PassForm());
			}
			catch(Exception ex){
				frmMain.ShowErrMessage(ex);
			}

			// Keeps the mutex object reachable until Run returns, so it is not finalized and its
			// handle closed while the program is still open.
			GC.KeepAlive(mutex);		//	C200609 二重起動時防止追加
		}

		private static bool CheckRenTools()
		{
			// Stored in a static field so this process keeps holding "RsnApp" for its whole life;
			// the method returns true when another process already owns it.
			m_mxCommon = new Mutex(false,"RsnApp");
			return !m_mxCommon.WaitOne(0,false);
		}
		#endregion コンポーネント
		#region メソッド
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
			// Plain case-sensitive string equality against the value loaded in PassForm_Load.
			if(m_Password == txtPassWord.Text){
				this.Hide();
				//2006.3.6 追加
				DBCommon.MapViewTBL = "MAP_VIEW";
				DBCommon.AttMdbPath = Application.StartupPath + Path.DirectorySeparatorChar + "AttMdb";

				frmTop frmtop = new frmTop();
				frmtop.Owner = this;
				// ShowDialog blocks until frmTop closes; the Close that follows ends the
				// Application.Run loop in Main.
				frmtop.ShowDialog();
				frmtop.Dispose();
				Close();
			}else{
				MessageBox.Show("入力されたパスワードが不正です。",
				this.Text,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				
				// A wrong entry clears the box and returns focus, allowing any number of retries.
				txtPassWord.Text = "";
				txtPassWord.Select();
			}
		}

		private void PassForm_Load(object sender, System.EventArgs e)
		{
			
			// Read only once, so the password is not re-read while this form is open.
			m_Password = m_DBCommon.GetPassWord();

			this.Select();
		}
		#endregion メソッド

		private void txtPassWord_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Key code 13 is Enter.
			if(e.KeyValue == 13){
				CheckPass();
			}
		}
	}
}
