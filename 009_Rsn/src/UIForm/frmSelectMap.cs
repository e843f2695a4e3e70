/*
 * Lets the user pick the city to simulate from the map-view table and marks it as the edited area.
 * Load binds the combo box to that table. OK writes the flag and sets DialogResult.OK only after
 * the write succeeds, so the caller can tell a saved choice from a cancel or an error.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 編集地区（シミュレーション対象の市区町村）の選択画面
	/// 起動時に MAP_VIEW に編集地区がないときに表示し、選んだ市区町村を編集地区として書き込む。
	/// </summary>
	public class frmSelectMap : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblCity;
		private System.Windows.Forms.ComboBox cboCity;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public frmSelectMap()
		{
			InitializeComponent();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblCity = new System.Windows.Forms.Label();
			this.cboCity = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblCity
			// 
			this.lblCity.Location = new System.Drawing.Point(16, 16);
			this.lblCity.Name = "lblCity";
			this.lblCity.Size = new System.Drawing.Size(280, 20);
			this.lblCity.TabIndex = 0;
			this.lblCity.Text = "シミュレーション対象の市区町村を選択してください。";
			// 
			// cboCity
			// 
			this.cboCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCity.Location = new System.Drawing.Point(16, 44);
			this.cboCity.Name = "cboCity";
			this.cboCity.Size = new System.Drawing.Size(280, 20);
			this.cboCity.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(128, 80);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 28);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(216, 80);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 28);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "キャンセル";
			// 
			// frmSelectMap
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(312, 120);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.cboCity);
			this.Controls.Add(this.lblCity);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSelectMap";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "対象地域の指定";
			this.Load += new System.EventHandler(this.frmSelectMap_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmSelectMap_Load(object sender, System.EventArgs e)
		{
			try
			{
				DataTable dt = CRsnCommon.GetDataTable("SELECT * FROM " + CRsnCommon.MapViewTblName + " ORDER BY CODE", CRsnCommon.GetRsnConStr());
				// An expression column joins the prefecture and city names for display, while CODE
				// stays the bound value.
				dt.Columns.Add("表示名", typeof(string), "都道府県名 + 市区町村名");
				cboCity.DisplayMember = "表示名";
				cboCity.ValueMember = "CODE";
				cboCity.DataSource = dt;
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The value is null when the table is empty or failed to load. In that case nothing is
			// written and the form stays open.
			if (cboCity.SelectedValue == null)
			{
				return;
			}
			try
			{
				using (OleDbConnection cn = new OleDbConnection(CRsnCommon.GetRsnConStr()))
				{
					cn.Open();
					using (OleDbCommand cmd = cn.CreateCommand())
					{
						cmd.CommandText = "UPDATE " + CRsnCommon.MapViewTblName + " SET 編集地区 = ? WHERE CODE = ?";
						// The ? parameters are bound by position: the flag first, then CODE.
						cmd.Parameters.AddWithValue("編集地区", true);
						cmd.Parameters.AddWithValue("CODE", cboCity.SelectedValue.ToString());
						cmd.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
				// On failure the form stays open without a result.
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
