/*
 * Shows a small fixed dialog for choosing how data groups are ordered, stored in the table
 * AttMdbSort. On load it reads every row and sets the two radio groups from boolean column 0
 * (ascending or descending) and integer column 1 (0 name, otherwise date), so the last row read
 * wins. The update button writes both choices back and then closes the form. After a database
 * error the closing handler cancels that one close. Each handler opens and disposes its own
 * connection from frmMain.GetConnection.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace PellaTia
{
	/// <summary>
	/// データグループの並び順を設定するフォームです。
	/// </summary>
	public class frmAsc : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox grpHow;

		/// <summary>
		/// Set when the update throws an OleDbException; frmAsc_Closing reads and clears it, so
		/// only the close right after that failure is cancelled.
		/// </summary>
		bool m_bErr;
		private System.Windows.Forms.RadioButton rdoName;
		private System.Windows.Forms.RadioButton rdoDate;
		private System.Windows.Forms.GroupBox grpAsc;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.RadioButton rdoDesc;
		private System.Windows.Forms.RadioButton rdoAsc;
		private System.Windows.Forms.Button btnClose;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmAsc()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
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
            this.grpHow = new System.Windows.Forms.GroupBox();
            this.rdoDate = new System.Windows.Forms.RadioButton();
            this.rdoName = new System.Windows.Forms.RadioButton();
            this.grpAsc = new System.Windows.Forms.GroupBox();
            this.rdoDesc = new System.Windows.Forms.RadioButton();
            this.rdoAsc = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.grpHow.SuspendLayout();
            this.grpAsc.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpHow
            // 
            this.grpHow.Controls.Add(this.rdoDate);
            this.grpHow.Controls.Add(this.rdoName);
            this.grpHow.Location = new System.Drawing.Point(8, 16);
            this.grpHow.Name = "grpHow";
            this.grpHow.Size = new System.Drawing.Size(72, 88);
            this.grpHow.TabIndex = 0;
            this.grpHow.TabStop = false;
            // 
            // rdoDate
            // 
            this.rdoDate.Location = new System.Drawing.Point(8, 53);
            this.rdoDate.Name = "rdoDate";
            this.rdoDate.Size = new System.Drawing.Size(56, 24);
            this.rdoDate.TabIndex = 1;
            this.rdoDate.Text = "日付";
            // 
            // rdoName
            // 
            this.rdoName.Checked = true;
            this.rdoName.Location = new System.Drawing.Point(8, 21);
            this.rdoName.Name = "rdoName";
            this.rdoName.Size = new System.Drawing.Size(56, 24);
            this.rdoName.TabIndex = 0;
            this.rdoName.TabStop = true;
            this.rdoName.Text = "名称";
            // 
            // grpAsc
            // 
            this.grpAsc.Controls.Add(this.rdoDesc);
            this.grpAsc.Controls.Add(this.rdoAsc);
            this.grpAsc.Location = new System.Drawing.Point(95, 16);
            this.grpAsc.Name = "grpAsc";
            this.grpAsc.Size = new System.Drawing.Size(72, 88);
            this.grpAsc.TabIndex = 1;
            this.grpAsc.TabStop = false;
            this.grpAsc.Enter += new System.EventHandler(this.groupBox2_Enter);
            // 
            // rdoDesc
            // 
            this.rdoDesc.Location = new System.Drawing.Point(8, 52);
            this.rdoDesc.Name = "rdoDesc";
            this.rdoDesc.Size = new System.Drawing.Size(56, 24);
            this.rdoDesc.TabIndex = 3;
            this.rdoDesc.Text = "降順";
            // 
            // rdoAsc
            // 
            this.rdoAsc.Checked = true;
            this.rdoAsc.Location = new System.Drawing.Point(8, 20);
            this.rdoAsc.Name = "rdoAsc";
            this.rdoAsc.Size = new System.Drawing.Size(56, 24);
            this.rdoAsc.TabIndex = 2;
            this.rdoAsc.TabStop = true;
            this.rdoAsc.Text = "昇順";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(48, 112);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(56, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "更新";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(111, 112);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(56, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "閉じる";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmAsc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(174, 143);
            this.ControlBox = false;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpAsc);
            this.Controls.Add(this.grpHow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmAsc";
            this.Text = "データグループの並び順";
            this.Load += new System.EventHandler(this.frmAsc_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAsc_Closing);
            this.grpHow.ResumeLayout(false);
            this.grpAsc.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void groupBox2_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void frmAsc_Load(object sender, System.EventArgs e)
		{

			CenterToScreen();

			OleDbConnection sqlConn = frmMain.GetConnection();
			OleDbCommand sqlCmd;
			OleDbDataReader dataReader = null ;
			bool cASC;
			int iKaki;

			try 
			{
				sqlConn.Open();
				using (sqlCmd = sqlConn.CreateCommand()){
				
					sqlCmd.CommandText = "SELECT * FROM AttMdbSort";
					try
					{
						dataReader = sqlCmd.ExecuteReader();

						while (dataReader.Read()) 
						{
							cASC = false;
							// The columns are read by position from SELECT *, so the table's
							// column order must stay as it is.
							cASC = dataReader.GetBoolean(0);
							rdoAsc.Checked = cASC;
							rdoDesc.Checked = !cASC;
							
							iKaki = dataReader.GetInt32(1);
							rdoName.Checked = (iKaki  == 0);			//0:名前 : 1:日付
							rdoDate.Checked = !(iKaki  == 0);			//0:名前 : 1:日付

						}
					}
					finally
					{
						if (dataReader != null)
							dataReader.Close();
					}
				}
			}
			catch(Exception ex)
			{
				frmMain.ShowErrMessage(ex);
			}
			finally 
			{
				sqlConn.Close();
				sqlConn.Dispose();
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			OleDbConnection sqlConn = frmMain.GetConnection();
			OleDbCommand sqlCmd;

			//asc
			int iAscDesc = 0;
			// Here iAscDesc holds the sort key for column How (1 for date, 0 for name); the order
			// flag is sent as the literal true or false.
			if (rdoDate.Checked)
				iAscDesc = 1;
			bool cASC = rdoAsc.Checked;
			string cASCString = "true";
			if (!cASC)
				cASCString = "false";

			try 
			{
				sqlConn.Open();
				using (sqlCmd = sqlConn.CreateCommand()){

					// There is no WHERE clause, so every row gets the same values; for example,
					// date and descending give "SET AscDesc = false, How = 1".
					sqlCmd.CommandText = "UPDATE AttMdbSort SET AscDesc = " + cASCString +", How = " + iAscDesc.ToString();
					sqlCmd.ExecuteNonQuery();
				}
			}
			catch(OleDbException ex)
			{
				frmMain.ShowErrMessage(ex);
				m_bErr = true;
			}
			catch(Exception ex)
			{
				frmMain.ShowErrMessage(ex);
			}
			finally 
			{
				if (sqlConn != null) {
					// Open may have thrown before connecting, so Close is called only when the
					// connection is open.
					if (sqlConn.State == ConnectionState.Open) {
						sqlConn.Close();
					}
					sqlConn.Dispose();
				}
			}

			// This runs even after an error; frmAsc_Closing decides whether the close takes
			// effect.
			Close();

		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();		
		}

		private void frmAsc_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(m_bErr)
			{
				e.Cancel = true;
				m_bErr = false;
			}
		}
	}
}
