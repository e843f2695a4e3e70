/*
 * Lets the user edit the two bound columns of the S_地価変動率 table in a grid with a fixed number of
 * rows, then writes the edits back. The constructor fills a DataTable through the adapter kept in
 * da and binds a view of it to the grid. The OK handler checks that 以上 and 未満 each fall strictly
 * from row to row. It then builds an update command on da's connection and calls Update. The mouse
 * and current-cell handlers keep the fourth row (index 3) at 0 in both columns.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;

namespace Rsn.UIForm
{
	/// <summary>
	/// frmSetChikaHendo の概要の説明です。
	/// </summary>
	public class frmSetChikaHendo : System.Windows.Forms.Form
	{
		/// <summary>
		/// Kept for the form's lifetime: btnOK_Click builds its UpdateCommand on the
		/// SelectCommand's connection, and Dispose releases it.
		/// </summary>
		private System.Data.OleDb.OleDbDataAdapter da;
		private CRsnCommon m_Cmn;

		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.DataGrid grdChikaHendo;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;

		public frmSetChikaHendo(CRsnCommon cmn)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			m_Cmn = cmn;
			OleDbConnection con = new OleDbConnection(CRsnCommon.GetRsnConStr());
			OleDbCommand cmd = con.CreateCommand();
			da = new OleDbDataAdapter(cmd);
			// TableDirect reads the whole table by name without SQL.
			cmd.CommandText = "S_地価変動率";
			cmd.CommandType = CommandType.TableDirect;
			// The DataTable takes the same name as dataGridTableStyle1's MappingName, so that
			// style and its two columns are applied to the grid.
			DataTable tbl = new DataTable("S_地価変動率");
			// The connection is never opened here; Fill opens and closes it itself.
			da.Fill(tbl);
			DataView view = new DataView(tbl);
			// Blocking add and delete keeps the row count fixed, which the handlers' hard-coded
			// row index 3 relies on.
			view.AllowDelete = false;
			view.AllowNew = false;
			grdChikaHendo.DataSource = view;
			grdChikaHendo.MouseDown += new MouseEventHandler(grdChikaHendo_MouseDown);
			grdChikaHendo.CurrentCellChanged += new EventHandler(grdChikaHendo_CurrentCellChanged);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			da.Dispose();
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
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grdChikaHendo = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.grdChikaHendo)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(8, 149);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "設定";
            this.btnOK.Click += new EventHandler(btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(88, 149);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "キャンセル";
            this.btnCancel.Click += new EventHandler(btnCancel_Click);
			// 
			// grdChikaHendo
			// 
			this.grdChikaHendo.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grdChikaHendo.CaptionVisible = false;
			this.grdChikaHendo.DataMember = "";
			this.grdChikaHendo.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdChikaHendo.Location = new System.Drawing.Point(8, 0);
			this.grdChikaHendo.Name = "grdChikaHendo";
			this.grdChikaHendo.PreferredRowHeight = 20;
			this.grdChikaHendo.Size = new System.Drawing.Size(155, 138);
			this.grdChikaHendo.TabIndex = 2;
			this.grdChikaHendo.TableStyles.AddRange(new DataGridTableStyle[] {
																				 this.dataGridTableStyle1});
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.DataGrid = this.grdChikaHendo;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new DataGridColumnStyle[] {
																							 this.dataGridTextBoxColumn1,
																							 this.dataGridTextBoxColumn2});
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle1.MappingName = "S_地価変動率";
			// 
			// dataGridTextBoxColumn1
			// 
			this.dataGridTextBoxColumn1.Format = "";
			this.dataGridTextBoxColumn1.FormatInfo = null;
			this.dataGridTextBoxColumn1.HeaderText = "以上";
			this.dataGridTextBoxColumn1.MappingName = "以上";
			this.dataGridTextBoxColumn1.Width = 55;
			// 
			// dataGridTextBoxColumn2
			// 
			this.dataGridTextBoxColumn2.Format = "";
			this.dataGridTextBoxColumn2.FormatInfo = null;
			this.dataGridTextBoxColumn2.HeaderText = "未満";
			this.dataGridTextBoxColumn2.MappingName = "未満";
			this.dataGridTextBoxColumn2.Width = 55;
			// 
			// frmSetChikaHendo
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(168, 181);
			this.ControlBox = false;
			this.Controls.Add(this.grdChikaHendo);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSetChikaHendo";
			this.ShowInTaskbar = false;
			this.Text = "地価変動率設定";
			((System.ComponentModel.ISupportInitialize)(this.grdChikaHendo)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		// *********************************************
		// テーブルエラー
		// *********************************************
		private void showErr(string str)
		{
			MessageBox.Show(str + "の設定が間違っています。", "路線価等情報公開システムVer4.00",
				MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		// *********************************************
		// 設定ボタンClick
		// *********************************************
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The view built in the constructor; its Table holds the grid edits as current row
			// versions.
			DataTable tbl = ((DataView)grdChikaHendo.DataSource).Table;

			try
			{
				ArrayList lst = new ArrayList();
				// Each row after the first must be strictly smaller than the one before it. For
				// example, 以上 values 10, 5, 2, 0 pass, but 10, 5, 5 stops at the third row and
				// reports 以上.
				foreach(DataRow row in tbl.Rows)
				{
					if(lst.Count == 0)
					{
						lst.Add(row[1]);
						continue;
					}
					// Cells are cast straight to double, so a null or non-double cell throws; the
					// catch below shows it through ShowErrMessage and nothing is written.
					if((double)lst[lst.Count-1] > (double)row[1])
					{
						lst.Add(row[1]);
						continue;
					}
					showErr("以上");
					return;
				}
				lst.Clear();
				// The same descending check, repeated for column 2 (未満).
				foreach(DataRow row in tbl.Rows)
				{
					if(lst.Count == 0)
					{
						lst.Add(row[2]);
						continue;
					}
					if((double)lst[lst.Count-1] > (double)row[2])
					{
						lst.Add(row[2]);
						continue;
					}
					showErr("未満");
					return;
				}
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
				return;
			}
			//ここからDBへの書き込み
			da.UpdateCommand = da.SelectCommand.Connection.CreateCommand();
			// OleDb binds ? markers by position, so the three parameters built below must stay in
			// the order 以上, 未満, FillColor.
			da.UpdateCommand.CommandText =
				"UPDATE S_地価変動率 SET 以上=?,未満=? WHERE FillColor = ?";

			string [] clmnName = {"以上","未満","FillColor"};
			int i;
			for(i=0; i<clmnName.Length; i++)
			{
				da.UpdateCommand.Parameters.Add(new OleDbParameter());
				da.UpdateCommand.Parameters[i].OleDbType = OleDbType.Double;
				da.UpdateCommand.Parameters[i].SourceColumn = clmnName[i];
				da.UpdateCommand.Parameters[i].SourceVersion = DataRowVersion.Current;
			}
			// After the loop i is 3, so this targets FillColor: the WHERE matches on the row's
			// original value, while the SET values use the current version.
			da.UpdateCommand.Parameters[i-1].SourceVersion = DataRowVersion.Original;
            //2005.1.25 DB書込み修正
            da.Update(tbl);
			this.Close();
		}

		// *********************************************
		// キャンセルボタンClick
		// *********************************************
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		// *********************************************
		// DataGrid::MouseDown
		// *********************************************
		private void grdChikaHendo_MouseDown(object sender, MouseEventArgs e)
		{
			// Only clicks on a cell go further; headers and empty space are ignored.
			DataGrid.HitTestInfo ht = grdChikaHendo.HitTest(e.X, e.Y);
			if(ht.Type != DataGrid.HitTestType.Cell)
				return;
			int row = ht.Row;
			int col = ht.Column;
			// Moves to row 3 in the current column and runs the change handler directly to zero
			// that row, then restores the clicked cell.
			int c = grdChikaHendo.CurrentCell.ColumnNumber;
			grdChikaHendo.CurrentCell = new DataGridCell(3, c);
			grdChikaHendo_CurrentCellChanged(null, null);
			grdChikaHendo.CurrentCell = new DataGridCell(row, col);
		}

		//2005.1.28 DataGrid 変更時に以上・以下フィールドに０を代入しなければならない
		// *********************************************
		// DataGrid::CurrentCellChanged
		// *********************************************
		private void grdChikaHendo_CurrentCellChanged(object sender, System.EventArgs e)
		{
			//DataGridで現在表示しているマス
			DataGridCell cell = this.grdChikaHendo.CurrentCell;
			//↑のマスから座標をとってくる
			int row = cell.RowNumber;
			int clmn = this.grdChikaHendo.CurrentCell.ColumnNumber;

			// The binding manager's Current is the fourth row here, so both value columns of that
			// row are forced to 0 whenever it becomes current.
			if(row == 3)
			{
				//その他用行
				//バインディング情報を使って、グリッドの編集されたデータのセットを無視できる。
				BindingManagerBase m = grdChikaHendo.BindingContext[grdChikaHendo.DataSource, grdChikaHendo.DataMember];
				DataRowView view = (DataRowView)m.Current;
				view.Row[1] = 0;
				view.Row[2] = 0;
			}
		}
	}
}
