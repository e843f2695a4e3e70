/*
 * Dialog for choosing the rounding unit (100, 1,000 or 10,000 yen) and rounding method for route
 * prices. On Load it checks the buttons that match the shared environment info. On OK it replaces
 * the row in S_路線価格端数処理 in the edit city's database, then copies the choice into that environment
 * info.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using Rsn.Factor;

namespace Rsn.UIForm
{
	/// <summary>
	/// 路線価の端数処理の設定画面
	/// 端数の単位（100円・1000円・10000円）と処理方法（四捨五入・切り捨て・切り上げ）を選び、
	/// 環境情報と編集地区の S_路線価格端数処理（単位、処理方法の順の１行）に書き込む。
	/// </summary>
	public class frmSetKakakuFraction : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox grpFraction;
		private System.Windows.Forms.RadioButton rdoF100;
		private System.Windows.Forms.RadioButton rdoF1000;
		private System.Windows.Forms.RadioButton rdoF10000;
		private System.Windows.Forms.GroupBox grpFormat;
		private System.Windows.Forms.RadioButton rdoRoundOff;
		private System.Windows.Forms.RadioButton rdoRoundDown;
		private System.Windows.Forms.RadioButton rdoRoundUp;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		private CRsnCommon m_RsnCommon;

		public frmSetKakakuFraction(CRsnCommon cmn)
		{
			InitializeComponent();
			m_RsnCommon = cmn;
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.grpFraction = new System.Windows.Forms.GroupBox();
			this.rdoF100 = new System.Windows.Forms.RadioButton();
			this.rdoF1000 = new System.Windows.Forms.RadioButton();
			this.rdoF10000 = new System.Windows.Forms.RadioButton();
			this.grpFormat = new System.Windows.Forms.GroupBox();
			this.rdoRoundOff = new System.Windows.Forms.RadioButton();
			this.rdoRoundDown = new System.Windows.Forms.RadioButton();
			this.rdoRoundUp = new System.Windows.Forms.RadioButton();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpFraction.SuspendLayout();
			this.grpFormat.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpFraction
			// 
			this.grpFraction.Controls.Add(this.rdoF100);
			this.grpFraction.Controls.Add(this.rdoF1000);
			this.grpFraction.Controls.Add(this.rdoF10000);
			this.grpFraction.Location = new System.Drawing.Point(12, 8);
			this.grpFraction.Name = "grpFraction";
			this.grpFraction.Size = new System.Drawing.Size(140, 104);
			this.grpFraction.TabIndex = 0;
			this.grpFraction.TabStop = false;
			this.grpFraction.Text = "端数の単位";
			// 
			// rdoF100
			// 
			this.rdoF100.Location = new System.Drawing.Point(12, 20);
			this.rdoF100.Name = "rdoF100";
			this.rdoF100.Size = new System.Drawing.Size(120, 24);
			this.rdoF100.TabIndex = 0;
			this.rdoF100.Text = "100円";
			// 
			// rdoF1000
			// 
			this.rdoF1000.Location = new System.Drawing.Point(12, 46);
			this.rdoF1000.Name = "rdoF1000";
			this.rdoF1000.Size = new System.Drawing.Size(120, 24);
			this.rdoF1000.TabIndex = 1;
			this.rdoF1000.Text = "1,000円";
			// 
			// rdoF10000
			// 
			this.rdoF10000.Location = new System.Drawing.Point(12, 72);
			this.rdoF10000.Name = "rdoF10000";
			this.rdoF10000.Size = new System.Drawing.Size(120, 24);
			this.rdoF10000.TabIndex = 2;
			this.rdoF10000.Text = "10,000円";
			// 
			// grpFormat
			// 
			this.grpFormat.Controls.Add(this.rdoRoundOff);
			this.grpFormat.Controls.Add(this.rdoRoundDown);
			this.grpFormat.Controls.Add(this.rdoRoundUp);
			this.grpFormat.Location = new System.Drawing.Point(160, 8);
			this.grpFormat.Name = "grpFormat";
			this.grpFormat.Size = new System.Drawing.Size(140, 104);
			this.grpFormat.TabIndex = 1;
			this.grpFormat.TabStop = false;
			this.grpFormat.Text = "処理方法";
			// 
			// rdoRoundOff
			// 
			this.rdoRoundOff.Location = new System.Drawing.Point(12, 20);
			this.rdoRoundOff.Name = "rdoRoundOff";
			this.rdoRoundOff.Size = new System.Drawing.Size(120, 24);
			this.rdoRoundOff.TabIndex = 0;
			this.rdoRoundOff.Text = "四捨五入";
			// 
			// rdoRoundDown
			// 
			this.rdoRoundDown.Location = new System.Drawing.Point(12, 46);
			this.rdoRoundDown.Name = "rdoRoundDown";
			this.rdoRoundDown.Size = new System.Drawing.Size(120, 24);
			this.rdoRoundDown.TabIndex = 1;
			this.rdoRoundDown.Text = "切り捨て";
			// 
			// rdoRoundUp
			// 
			this.rdoRoundUp.Location = new System.Drawing.Point(12, 72);
			this.rdoRoundUp.Name = "rdoRoundUp";
			this.rdoRoundUp.Size = new System.Drawing.Size(120, 24);
			this.rdoRoundUp.TabIndex = 2;
			this.rdoRoundUp.Text = "切り上げ";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(132, 124);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 28);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(220, 124);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 28);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "キャンセル";
			// 
			// frmSetKakakuFraction
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(312, 164);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.grpFormat);
			this.Controls.Add(this.grpFraction);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSetKakakuFraction";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "路線価の端数処理の設定";
			this.Load += new System.EventHandler(this.frmSetKakakuFraction_Load);
			this.grpFraction.ResumeLayout(false);
			this.grpFormat.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmSetKakakuFraction_Load(object sender, System.EventArgs e)
		{
			CEnvInfo EnvInfo = m_RsnCommon.EnvInfo;
			// If a stored value matches none of the three cases, no button in the group is
			// checked, and OK then falls back to the defaults below.
			rdoF100.Checked = (EnvInfo.Fraction == EFraction.F100);
			rdoF1000.Checked = (EnvInfo.Fraction == EFraction.F1000);
			rdoF10000.Checked = (EnvInfo.Fraction == EFraction.F10000);
			rdoRoundOff.Checked = (EnvInfo.Format == EFractionFormat.RoundOff);
			rdoRoundDown.Checked = (EnvInfo.Format == EFractionFormat.RoundDown);
			rdoRoundUp.Checked = (EnvInfo.Format == EFractionFormat.RoundUp);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The checks run in order: 10,000 first, then 1,000, otherwise 100. With nothing
			// checked, the unit becomes F100.
			EFraction fraction = rdoF10000.Checked ? EFraction.F10000 : (rdoF1000.Checked ? EFraction.F1000 : EFraction.F100);
			// With nothing checked, the method becomes RoundDown.
			EFractionFormat format = rdoRoundUp.Checked ? EFractionFormat.RoundUp : (rdoRoundOff.Checked ? EFractionFormat.RoundOff : EFractionFormat.RoundDown);
			try
			{
				using (OleDbConnection cn = new OleDbConnection(CRsnCommon.GetConStr(m_RsnCommon.EditCityCode)))
				{
					cn.Open();
					using (OleDbCommand cmd = cn.CreateCommand())
					{
						// 読込（CEnvInfo.ReadFraction）は列の位置で読むので、１行を位置で書く
						cmd.CommandText = "DELETE * FROM S_路線価格端数処理";
						// Deleting first means each save leaves only the row inserted next.
						cmd.ExecuteNonQuery();
						cmd.CommandText = "INSERT INTO S_路線価格端数処理 VALUES (?, ?)";
						// OleDb binds parameters by position, not by name, so these two adds must
						// stay in unit-then-method order.
						cmd.Parameters.AddWithValue("端数", (int)fraction);
						cmd.Parameters.AddWithValue("処理", (int)format);
						cmd.ExecuteNonQuery();
					}
				}
				// These lines run only after both statements succeed, so a failure leaves EnvInfo
				// unchanged.
				m_RsnCommon.EnvInfo.Fraction = fraction;
				m_RsnCommon.EnvInfo.Format = format;
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
				// Returning here skips setting OK, so the dialog stays open after the error
				// message.
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
