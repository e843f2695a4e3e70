/*
 * Loads the price-band colour settings, ordered by FillColor, into a grid where only the price and
 * difference limits can be edited, then writes them back row by row keyed on FillColor. The grid
 * edits m_Table through a view that forbids adding or deleting rows, so the rows read are exactly
 * the rows written back. Saving first checks that both columns rise strictly from top to bottom.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 価格色塗り設定
	/// 路線価の価格帯の色塗りが使う価格上限値と差額上限値（S_価格色塗りの１１行、帯番号 FillColor 順）を編集する。
	/// </summary>
	public class frmRsnKakakuSet : System.Windows.Forms.Form
	{
		private CRsnCommon m_RsnCommon;
		private frmMain m_MainForm;
		private DataTable m_Table;
		private System.Windows.Forms.Button btn_set;
		private System.Windows.Forms.Button btn_Close;
		private System.Windows.Forms.DataGrid grdKakakuSet;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;

		public frmRsnKakakuSet(CRsnCommon cmn, frmMain main)
		{
			InitializeComponent();
			m_RsnCommon = cmn;
			m_MainForm = main;

			m_Table = CRsnCommon.GetDataTable("SELECT 価格, 差額, FillColor FROM S_価格色塗り ORDER BY FillColor", CRsnCommon.GetRsnConStr());
			m_Table.TableName = "S_価格色塗り";
			// Rejecting nulls keeps every cell convertible to a number when CheckRising and the
			// save read it.
			m_Table.Columns[0].AllowDBNull = false;
			m_Table.Columns[1].AllowDBNull = false;
			// FillColor is the key for the UPDATE, so it must not change in the grid.
			m_Table.Columns[2].ReadOnly = true;
			DataView dv = new DataView(m_Table);
			dv.AllowNew = false;
			dv.AllowDelete = false;
			this.grdKakakuSet.DataSource = dv;
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.btn_set = new System.Windows.Forms.Button();
			this.btn_Close = new System.Windows.Forms.Button();
			this.grdKakakuSet = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.grdKakakuSet)).BeginInit();
			this.SuspendLayout();
			// 
			// btn_set
			// 
			this.btn_set.Location = new System.Drawing.Point(52, 296);
			this.btn_set.Name = "btn_set";
			this.btn_set.Size = new System.Drawing.Size(80, 28);
			this.btn_set.TabIndex = 0;
			this.btn_set.Text = "設定";
			this.btn_set.Click += new System.EventHandler(this.btn_set_Click);
			// 
			// btn_Close
			// 
			this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Close.Location = new System.Drawing.Point(140, 296);
			this.btn_Close.Name = "btn_Close";
			this.btn_Close.Size = new System.Drawing.Size(80, 28);
			this.btn_Close.TabIndex = 1;
			this.btn_Close.Text = "キャンセル";
			this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
			// 
			// grdKakakuSet
			// 
			this.grdKakakuSet.AllowNavigation = false;
			this.grdKakakuSet.CaptionVisible = false;
			this.grdKakakuSet.DataMember = "";
			this.grdKakakuSet.Location = new System.Drawing.Point(8, 8);
			this.grdKakakuSet.Name = "grdKakakuSet";
			this.grdKakakuSet.RowHeaderWidth = 20;
			this.grdKakakuSet.Size = new System.Drawing.Size(212, 280);
			this.grdKakakuSet.TabIndex = 2;
			this.grdKakakuSet.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
			this.dataGridTableStyle1});
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.DataGrid = this.grdKakakuSet;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
			this.dataGridTextBoxColumn1,
			this.dataGridTextBoxColumn2});
			this.dataGridTableStyle1.MappingName = "S_価格色塗り";
			// 
			// dataGridTextBoxColumn1
			// 
			this.dataGridTextBoxColumn1.HeaderText = "価格上限値";
			this.dataGridTextBoxColumn1.MappingName = "価格";
			this.dataGridTextBoxColumn1.Width = 90;
			// 
			// dataGridTextBoxColumn2
			// 
			this.dataGridTextBoxColumn2.HeaderText = "差額上限値";
			this.dataGridTextBoxColumn2.MappingName = "差額";
			this.dataGridTextBoxColumn2.Width = 90;
			// 
			// frmRsnKakakuSet
			// 
			this.AcceptButton = this.btn_set;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btn_Close;
			this.ClientSize = new System.Drawing.Size(228, 332);
			this.Controls.Add(this.grdKakakuSet);
			this.Controls.Add(this.btn_Close);
			this.Controls.Add(this.btn_set);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRsnKakakuSet";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "価格色塗り設定";
			((System.ComponentModel.ISupportInitialize)(this.grdKakakuSet)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 価格上限値・差額上限値は上の行から順に大きくなっていなければならない。
		/// </summary>
		private bool CheckRising(int col, string name)
		{
			// Starting at long.MinValue lets the first row always pass. For 100, 200, 200 the
			// third row fails, because equal values are not allowed.
			long before = long.MinValue;
			foreach (DataRow r in m_Table.Rows)
			{
				long v = Convert.ToInt64(r[col]);
				if (v <= before)
				{
					MessageBox.Show(name + "の設定が間違っています。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
				before = v;
			}
			return true;
		}

		private void btn_set_Click(object sender, System.EventArgs e)
		{
			// Short-circuit evaluation reports only the first failing column.
			if (!CheckRising(0, "価格上限値") || !CheckRising(1, "差額上限値")) return;
			try
			{
				using (OleDbConnection cn = new OleDbConnection(CRsnCommon.GetRsnConStr()))
				using (OleDbCommand cmd = cn.CreateCommand())
				{
					cn.Open();
					// OleDb binds ? parameters by position, so the three values must be added in
					// this order.
					cmd.CommandText = "UPDATE S_価格色塗り SET 価格 = ?, 差額 = ? WHERE FillColor = ?";
					foreach (DataRow r in m_Table.Rows)
					{
						cmd.Parameters.Clear();
						cmd.Parameters.AddWithValue("価格", Convert.ToInt32(r[0]));
						cmd.Parameters.AddWithValue("差額", Convert.ToInt32(r[1]));
						cmd.Parameters.AddWithValue("FillColor", r[2]);
						cmd.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
				// On failure the form stays open with the edits still in the grid.
				return;
			}
			this.Close();
		}

		private void btn_Close_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
