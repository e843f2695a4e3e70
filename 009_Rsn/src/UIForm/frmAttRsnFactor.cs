/*
 * Lists price-forming factor rows from M_要因 in a read-only grid with four columns. The first
 * constructor shows a table supplied by the caller right away. The second stores a CRsnData and
 * labels the form with its number and price; the caller must then call InitForm, which loads the
 * rows whose EL equals the data's LinkCode.
 */
using System;
using System.Drawing;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using Rsn.Factor;

namespace Rsn.UIForm
{
	/// <summary>
	/// 価格形成要因属性
	/// 路線価線（EL）に結び付いた価格形成要因（M_要因）の要因名・条件・要因値・格差率を一覧で表示する。
	/// 路線価属性画面からは読み込んだ M_要因 の行を、路線価一覧からは InitForm で読み込んだ行を表示する。
	/// </summary>
	public class frmAttRsnFactor : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid grdFactor;
		private System.Windows.Forms.Label lblRsn;
		private System.Windows.Forms.Button btnClose;
		/// <summary>
		/// Only the CRsnData constructor assigns this, and InitForm reads it.
		/// </summary>
		private CRsnData m_RsnData;

		public frmAttRsnFactor(DataTable dt, OleDbCommand cmd, Form parent, FormMode mode)
		{
			InitializeComponent();
			SetTable(dt);
		}

		public frmAttRsnFactor(CRsnData data, EGairoType gtype, CCalcExecutor calc, Form parent, FormMode mode)
		{
			InitializeComponent();
			m_RsnData = data;
			lblRsn.Text = "路線価番号 " + data.RsnNum + "　路線価 " + data.RsnPrice;
		}

		/// <summary>
		/// 画面の初期化（0:表示できる　1:価格形成要因がない）
		/// </summary>
		public int InitForm()
		{
			DataTable dt = new DataTable("M_要因");
			using (OleDbCommand cmd = m_RsnData.RsnCommon.GetConnection(m_RsnData.RsnCommon.EditCityCode).CreateCommand())
			{
				cmd.CommandText = "SELECT * FROM M_要因 WHERE EL = ?";
				// A null LinkCode is sent as an empty string.
				cmd.Parameters.AddWithValue("EL", m_RsnData.LinkCode ?? "");
				using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
				{
					da.Fill(dt);
				}
			}
			if (dt.Rows.Count == 0)
			{
				MessageBox.Show("価格形成要因属性がありません", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
				// With no rows, the grid is left unbound and 1 tells the caller not to show the
				// form.
				return 1;
			}
			SetTable(dt);
			return 0;
		}

		private void SetTable(DataTable dt)
		{
			DataGridTableStyle ts = new DataGridTableStyle();
			// The style applies only when this equals the bound table's name; InitForm names its
			// table M_要因 for that reason.
			ts.MappingName = dt.TableName;
			string[,] cols = { { "要因条件名称", "要因" }, { "要因条件項目", "条件" }, { "価格形成要因値", "要因値" }, { "格差率", "格差率" } };
			for (int i = 0; i < cols.GetLength(0); i++)
			{
				DataGridTextBoxColumn cs = new DataGridTextBoxColumn();
				cs.MappingName = cols[i, 0];
				cs.HeaderText = cols[i, 1];
				cs.NullText = "";
				// Two 140-wide name columns and two 80-wide value columns total 440, which fits
				// the 480-wide grid.
				cs.Width = (i < 2) ? 140 : 80;
				ts.GridColumnStyles.Add(cs);
			}
			grdFactor.TableStyles.Clear();
			grdFactor.TableStyles.Add(ts);
			// Editing is blocked on the view as well as on the grid.
			DataView dv = new DataView(dt);
			dv.AllowNew = false;
			dv.AllowEdit = false;
			dv.AllowDelete = false;
			grdFactor.DataSource = dv;
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.grdFactor = new System.Windows.Forms.DataGrid();
			this.lblRsn = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.grdFactor)).BeginInit();
			this.SuspendLayout();
			// 
			// lblRsn
			// 
			this.lblRsn.Location = new System.Drawing.Point(12, 12);
			this.lblRsn.Name = "lblRsn";
			this.lblRsn.Size = new System.Drawing.Size(460, 16);
			// 
			// grdFactor
			// 
			this.grdFactor.CaptionVisible = false;
			this.grdFactor.DataMember = "";
			this.grdFactor.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdFactor.Location = new System.Drawing.Point(12, 32);
			this.grdFactor.Name = "grdFactor";
			this.grdFactor.ReadOnly = true;
			this.grdFactor.Size = new System.Drawing.Size(480, 220);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(412, 262);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 28);
			this.btnClose.TabIndex = 0;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// frmAttRsnFactor
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(504, 300);
			this.Controls.Add(this.lblRsn);
			this.Controls.Add(this.grdFactor);
			this.Controls.Add(this.btnClose);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAttRsnFactor";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "価格形成要因属性";
			((System.ComponentModel.ISupportInitialize)(this.grdFactor)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
