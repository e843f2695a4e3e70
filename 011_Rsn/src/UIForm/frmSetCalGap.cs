/*
 * A modal dialog that loads and saves one settings row in table S_格差率計算方式. The row holds three
 * values: a calculation method code (1–3), a count of decimal digits, and a decimal-handling code
 * (1–3). On load, ReadInfo reads the row and maps its codes onto the radio buttons and the digit
 * box. On Set, WriteInfo checks the digit box and replaces the table's contents with one row built
 * from GetCalc and GetSyosuu; the dialog returns OK only if that succeeds.
 */
using System;
using System.Data;
using System.Drawing;
using System.Data.OleDb;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// Summary description for frmSetCalGap.
	/// </summary>
	public class frmSetCalGap : System.Windows.Forms.Form
	{
		/// <summary>
		/// Supplies EditCityCode, which selects the database that is read and written, and the
		/// connection used for writing.
		/// </summary>
		CRsnCommon m_RsnCommon;
		public System.Windows.Forms.Button btnSet;
		public System.Windows.Forms.Panel pnlMain;
		public System.Windows.Forms.GroupBox grpSyosuu;
		public System.Windows.Forms.RadioButton rdoSyosuu1;
		public System.Windows.Forms.RadioButton rdoSyosuu2;
		public System.Windows.Forms.RadioButton rdoSyosuu3;
		public System.Windows.Forms.TextBox txtSyosuu;
		public System.Windows.Forms.GroupBox grpCalc;
		public System.Windows.Forms.RadioButton rdoCalcA;
		public System.Windows.Forms.RadioButton rdoCalcB;
		public System.Windows.Forms.RadioButton rdoCalcC;
		public System.Windows.Forms.Label lblSyosuu;
		public System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public frmSetCalGap(CRsnCommon RsnCommon)
		{
			InitializeComponent();
			this.m_RsnCommon = RsnCommon;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnSet = new System.Windows.Forms.Button();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.grpSyosuu = new System.Windows.Forms.GroupBox();
			this.rdoSyosuu1 = new System.Windows.Forms.RadioButton();
			this.rdoSyosuu2 = new System.Windows.Forms.RadioButton();
			this.rdoSyosuu3 = new System.Windows.Forms.RadioButton();
			this.txtSyosuu = new System.Windows.Forms.TextBox();
			this.grpCalc = new System.Windows.Forms.GroupBox();
			this.rdoCalcA = new System.Windows.Forms.RadioButton();
			this.rdoCalcB = new System.Windows.Forms.RadioButton();
			this.rdoCalcC = new System.Windows.Forms.RadioButton();
			this.lblSyosuu = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pnlMain.SuspendLayout();
			this.grpSyosuu.SuspendLayout();
			this.grpCalc.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnSet
			// 
			this.btnSet.BackColor = System.Drawing.SystemColors.Control;
			this.btnSet.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnSet.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnSet.Location = new System.Drawing.Point(32, 240);
			this.btnSet.Name = "btnSet";
			this.btnSet.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnSet.Size = new System.Drawing.Size(80, 23);
			this.btnSet.TabIndex = 12;
			this.btnSet.Text = "設定";
			this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
			// 
			// pnlMain
			// 
			this.pnlMain.BackColor = System.Drawing.SystemColors.Control;
			this.pnlMain.Controls.Add(this.grpSyosuu);
			this.pnlMain.Controls.Add(this.txtSyosuu);
			this.pnlMain.Controls.Add(this.grpCalc);
			this.pnlMain.Controls.Add(this.lblSyosuu);
			this.pnlMain.Cursor = System.Windows.Forms.Cursors.Default;
			this.pnlMain.ForeColor = System.Drawing.SystemColors.ControlText;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.pnlMain.Size = new System.Drawing.Size(212, 248);
			this.pnlMain.TabIndex = 14;
			// 
			// grpSyosuu
			// 
			this.grpSyosuu.BackColor = System.Drawing.SystemColors.Control;
			this.grpSyosuu.Controls.Add(this.rdoSyosuu1);
			this.grpSyosuu.Controls.Add(this.rdoSyosuu2);
			this.grpSyosuu.Controls.Add(this.rdoSyosuu3);
			this.grpSyosuu.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.grpSyosuu.ForeColor = System.Drawing.SystemColors.ControlText;
			this.grpSyosuu.Location = new System.Drawing.Point(9, 145);
			this.grpSyosuu.Name = "grpSyosuu";
			this.grpSyosuu.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.grpSyosuu.Size = new System.Drawing.Size(191, 86);
			this.grpSyosuu.TabIndex = 5;
			this.grpSyosuu.TabStop = false;
			this.grpSyosuu.Text = "小数点処理";
			// 
			// rdoSyosuu1
			// 
			this.rdoSyosuu1.BackColor = System.Drawing.SystemColors.Control;
			this.rdoSyosuu1.Cursor = System.Windows.Forms.Cursors.Default;
			this.rdoSyosuu1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rdoSyosuu1.Location = new System.Drawing.Point(14, 21);
			this.rdoSyosuu1.Name = "rdoSyosuu1";
			this.rdoSyosuu1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rdoSyosuu1.Size = new System.Drawing.Size(114, 17);
			this.rdoSyosuu1.TabIndex = 6;
			this.rdoSyosuu1.TabStop = true;
			this.rdoSyosuu1.Text = "四捨五入";
			// 
			// rdoSyosuu2
			// 
			this.rdoSyosuu2.BackColor = System.Drawing.SystemColors.Control;
			this.rdoSyosuu2.Cursor = System.Windows.Forms.Cursors.Default;
			this.rdoSyosuu2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rdoSyosuu2.Location = new System.Drawing.Point(14, 38);
			this.rdoSyosuu2.Name = "rdoSyosuu2";
			this.rdoSyosuu2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rdoSyosuu2.Size = new System.Drawing.Size(101, 25);
			this.rdoSyosuu2.TabIndex = 7;
			this.rdoSyosuu2.TabStop = true;
			this.rdoSyosuu2.Text = "切り捨て";
			// 
			// rdoSyosuu3
			// 
			this.rdoSyosuu3.BackColor = System.Drawing.SystemColors.Control;
			this.rdoSyosuu3.Cursor = System.Windows.Forms.Cursors.Default;
			this.rdoSyosuu3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rdoSyosuu3.Location = new System.Drawing.Point(14, 62);
			this.rdoSyosuu3.Name = "rdoSyosuu3";
			this.rdoSyosuu3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rdoSyosuu3.Size = new System.Drawing.Size(82, 18);
			this.rdoSyosuu3.TabIndex = 8;
			this.rdoSyosuu3.TabStop = true;
			this.rdoSyosuu3.Text = "切り上げ";
			// 
			// txtSyosuu
			// 
			this.txtSyosuu.AcceptsReturn = true;
			this.txtSyosuu.AutoSize = false;
			this.txtSyosuu.BackColor = System.Drawing.SystemColors.Window;
			this.txtSyosuu.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtSyosuu.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtSyosuu.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtSyosuu.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.txtSyosuu.Location = new System.Drawing.Point(128, 112);
			this.txtSyosuu.MaxLength = 1;
			this.txtSyosuu.Name = "txtSyosuu";
			this.txtSyosuu.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtSyosuu.Size = new System.Drawing.Size(48, 24);
			this.txtSyosuu.TabIndex = 4;
			this.txtSyosuu.Text = "";
			this.txtSyosuu.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSyosuu_KeyPress);
			// 
			// grpCalc
			// 
			this.grpCalc.BackColor = System.Drawing.SystemColors.Control;
			this.grpCalc.Controls.Add(this.rdoCalcA);
			this.grpCalc.Controls.Add(this.rdoCalcB);
			this.grpCalc.Controls.Add(this.rdoCalcC);
			this.grpCalc.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.grpCalc.ForeColor = System.Drawing.SystemColors.ControlText;
			this.grpCalc.Location = new System.Drawing.Point(8, 9);
			this.grpCalc.Name = "grpCalc";
			this.grpCalc.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.grpCalc.Size = new System.Drawing.Size(192, 97);
			this.grpCalc.TabIndex = 0;
			this.grpCalc.TabStop = false;
			this.grpCalc.Text = "計算方式設定";
			// 
			// rdoCalcA
			// 
			this.rdoCalcA.BackColor = System.Drawing.SystemColors.Control;
			this.rdoCalcA.Cursor = System.Windows.Forms.Cursors.Default;
			this.rdoCalcA.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rdoCalcA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rdoCalcA.Location = new System.Drawing.Point(20, 18);
			this.rdoCalcA.Name = "rdoCalcA";
			this.rdoCalcA.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rdoCalcA.Size = new System.Drawing.Size(159, 21);
			this.rdoCalcA.TabIndex = 1;
			this.rdoCalcA.TabStop = true;
			this.rdoCalcA.Text = "方式A(全ての合計)";
			// 
			// rdoCalcB
			// 
			this.rdoCalcB.BackColor = System.Drawing.SystemColors.Control;
			this.rdoCalcB.Cursor = System.Windows.Forms.Cursors.Default;
			this.rdoCalcB.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rdoCalcB.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rdoCalcB.Location = new System.Drawing.Point(20, 41);
			this.rdoCalcB.Name = "rdoCalcB";
			this.rdoCalcB.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rdoCalcB.Size = new System.Drawing.Size(162, 22);
			this.rdoCalcB.TabIndex = 2;
			this.rdoCalcB.TabStop = true;
			this.rdoCalcB.Text = "方式B(全てを乗じる)";
			// 
			// rdoCalcC
			// 
			this.rdoCalcC.BackColor = System.Drawing.SystemColors.Control;
			this.rdoCalcC.Cursor = System.Windows.Forms.Cursors.Default;
			this.rdoCalcC.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rdoCalcC.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rdoCalcC.Location = new System.Drawing.Point(20, 67);
			this.rdoCalcC.Name = "rdoCalcC";
			this.rdoCalcC.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rdoCalcC.Size = new System.Drawing.Size(126, 18);
			this.rdoCalcC.TabIndex = 3;
			this.rdoCalcC.TabStop = true;
			this.rdoCalcC.Text = "方式C(条件別)";
			// 
			// lblSyosuu
			// 
			this.lblSyosuu.BackColor = System.Drawing.SystemColors.Control;
			this.lblSyosuu.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblSyosuu.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblSyosuu.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSyosuu.Location = new System.Drawing.Point(8, 115);
			this.lblSyosuu.Name = "lblSyosuu";
			this.lblSyosuu.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblSyosuu.Size = new System.Drawing.Size(117, 18);
			this.lblSyosuu.TabIndex = 12;
			this.lblSyosuu.Text = "有効小数点桁数";
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCancel.Location = new System.Drawing.Point(120, 240);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 13;
			this.btnCancel.Text = "キャンセル";
			// 
			// frmSetCalGap
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(206, 269);
			this.ControlBox = false;
			this.Controls.Add(this.btnSet);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSetCalGap";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "格差率計算方式設定";
			this.Load += new System.EventHandler(this.frmSetCalGap_Load);
			this.pnlMain.ResumeLayout(false);
			this.grpSyosuu.ResumeLayout(false);
			this.grpCalc.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 起動時に実行
		/// </summary>
		private void frmSetCalGap_Load(object sender, System.EventArgs e)
		{
			this.Location = CRsnCommon.GetLocation();

			// If reading fails, the message is shown and the mapping switches are never reached,
			// so the radio buttons stay unchecked.
			try
			{
				ReadInfo();
			}
			catch(Exception Err)
			{
				CRsnCommon.ShowErrMessage(Err);
			}
		}

		/// <summary>
		/// 設定ボタンクリック時に実行
		/// </summary>
		private void btnSet_Click(object sender, System.EventArgs e)
		{
			bool bCheck = false;

			try
			{
				this.Cursor = Cursors.WaitCursor;
				bCheck = WriteInfo();
			}
			catch(Exception Err)
			{
				CRsnCommon.ShowErrMessage(Err);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}

			// DialogResult stays unset after a validation failure or an exception, so the dialog
			// stays open for correction.
			if(bCheck == true)
			{
				this.DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// キー押下後の小数点エラーチェック
		/// </summary>
		private void txtSyosuu_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// BackSpace は有効
			if(e.KeyChar == 8)
			{
				// Backspace (character 8) passes through so the single digit can be erased.
				return;
			}

			// 0～9 は有効
			if(e.KeyChar < '0' || e.KeyChar > '9')
			{
				// Handled suppresses every non-digit key; with MaxLength 1 the box holds at most
				// one digit.
				e.Handled = true;
			}
		}

		/// <summary>
		/// 格差率計算方式の取得処理
		/// </summary>
		private void ReadInfo()
		{
			OleDbConnection	cn = new OleDbConnection(CRsnCommon.GetConStr(m_RsnCommon.EditCityCode));
			OleDbDataReader	dr = null;

			// These defaults apply when the table has no row or a column is null: method 1, 0
			// digits, and decimal code 2, which checks rdoSyosuu2.
			int iCalc = 1;
			int iSyosuu = 0;
			int iGetSyosuu = 2;

			// 処理
			try
			{
			cn.Open();

			using (OleDbCommand cm = cn.CreateCommand())
			{
				cm.CommandText = "SELECT * FROM S_格差率計算方式";

				// Only the first row returned is used.
				dr = cm.ExecuteReader();

				try
				{
					//レコードが取得できた時
					if(dr.Read() == true)
					{
						//.計算方式
						if(dr.IsDBNull(dr.GetOrdinal("計算方式")) == false)
						{
							iCalc = Convert.ToInt32(dr["計算方式"]);
						}
						//.小数点桁数
						if(dr.IsDBNull(dr.GetOrdinal("小数点桁数")) == false)
						{
							iSyosuu = Convert.ToInt32(dr["小数点桁数"]);
						}
						//.小数点処理
						if(dr.IsDBNull(dr.GetOrdinal("小数点処理")) == false)
						{
							iGetSyosuu = Convert.ToInt32(dr["小数点処理"]);
						}
					}
				}
				finally
				{
					dr.Close();
				}
			}
			}
			finally
			{
				// The inner finally closes the reader before the connection is disposed here.
				cn.Dispose();
			}

			//取得レコードをフォームに表示
			switch(iCalc)
			{
				case 2:
					rdoCalcB.Checked = true;
					break;
				case 3:
					rdoCalcC.Checked = true;
					break;
				// Any code other than 2 or 3, such as 0 or 9, falls back to method A.
				default:
					rdoCalcA.Checked = true;
					break;
			}

			txtSyosuu.Text = iSyosuu.ToString();

			switch(iGetSyosuu)
			{
				case 2:
					rdoSyosuu2.Checked = true;
					break;
				case 3:
					rdoSyosuu3.Checked = true;
					break;
				default:
					rdoSyosuu1.Checked = true;
					break;
			}
		}

		/// <summary>
		/// 格差率計算方式の登録処理
		/// </summary>
		private bool WriteInfo()
		{
			bool bCheck = false;

			int iSyosuu = 0;

			// チェック
			if(txtSyosuu.Text == "")
			{
				// An empty box is treated as invalid rather than as zero.
				bCheck = true;			
			}
			else
			{
				try
				{
					iSyosuu = int.Parse(txtSyosuu.Text);
				}
				catch
				{
					bCheck = true;
				}
			}

			if(bCheck == true)
			{
				MessageBox.Show("小数点桁数の値が不正です。","路線価等情報公開システムVer4.00",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return false;
			}

			// 処理
			OleDbConnection cn = m_RsnCommon.GetConnection(m_RsnCommon.EditCityCode);

			// The connection comes from GetConnection and is used as returned, with no open or
			// dispose call here.
			using (OleDbCommand cm = cn.CreateCommand())
			{
				// Deleting first leaves exactly one row after the insert, matching ReadInfo, which
				// reads only one.
				cm.CommandText = "DELETE * FROM S_格差率計算方式";

				cm.ExecuteNonQuery();

				// Values go in table column order: method, digits, decimal code. For example,
				// method C with 2 digits and round-up gives VALUES(3,2,3).
				cm.CommandText = "INSERT INTO S_格差率計算方式 VALUES(" + GetCalc().ToString() + "," + iSyosuu.ToString() + "," + GetSyosuu().ToString() + ")";

				cm.ExecuteNonQuery();
			}

			return true;
		}

		/// <summary>
		/// 計算方式の値を取得
		/// </summary>
		private int GetCalc()
		{
			// Method A is the fallback when neither B nor C is checked, so the codes match those
			// ReadInfo maps.
			int iCalc = 1;

			if(rdoCalcB.Checked == true)
			{
				iCalc = 2;				
			}
			else if(rdoCalcC.Checked == true)
			{
				iCalc = 3;				
			}
			return iCalc;
		}

		/// <summary>
		/// 小数点処理の値を取得
		/// </summary>
		private int GetSyosuu()
		{
			int iSyosu = 1;

			if(rdoSyosuu2.Checked == true)
			{
				iSyosu = 2;				
			}
			else if(rdoSyosuu3.Checked == true)
			{
				iSyosu = 3;				
			}
			return iSyosu;
		}
	}
}
