/*
 * Shows the correction-rate table R_SYUUSEIRITU in two grids and writes edits back to the
 * database. The constructor runs a schema-only query to build the grid columns, then fills the top
 * grid with the row of highest CODE and the lower grid with the next one. Both grids are bound to
 * DataViews that forbid adding or deleting rows. The set button saves every edited row of both
 * tables through one adapter, then closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;

namespace Rsn.UIForm
{
	/// <summary>
	/// frmSetRlnTable の概要の説明です。
	/// </summary>
	public class frmSetRlnTable : System.Windows.Forms.Form
	{
		/// <summary>
		/// Adapter for the newest row. Its SelectCommand is the same command object as daPast's,
		/// and its UpdateCommand is built on each save.
		/// </summary>
		private OleDbDataAdapter da;
		private OleDbDataAdapter daPast;
		public System.Windows.Forms.ToolTip ToolTip1;

		private string m_NewSyuseiText;
		private string m_OldSyuseiText;
		public System.Windows.Forms.Button btnCancel;
		public System.Windows.Forms.Button btnUpdateSyusei;
		private System.Windows.Forms.DataGrid grdCurrent;
		private System.Windows.Forms.DataGrid grdPast;
		private System.Windows.Forms.Label lblCurrent;
		private System.Windows.Forms.Label lblPast;
		private System.ComponentModel.IContainer components;
	
		#region フォーム開始

		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		public frmSetRlnTable()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// Any exception while loading is reported in a message box and leaves the form open,
		/// possibly with empty grids.
		/// </summary>
		public frmSetRlnTable(CRsnCommon cmn) : this()
		{
			try
			{
				OleDbConnection dbConn = new OleDbConnection(CRsnCommon.GetConStr(cmn.EditCityCode));
				OleDbCommand dbCmd = dbConn.CreateCommand();
				da = new OleDbDataAdapter(dbCmd);
				DataTable dt = new DataTable();

				dbCmd.CommandText = "SELECT TOP 1 * FROM R_SYUUSEIRITU ORDER BY CODE DESC";
				dbConn.Open();
				// SchemaOnly returns column metadata without row data; each schema row describes
				// one column, with the column name in field 0.
				OleDbDataReader reader = dbCmd.ExecuteReader(CommandBehavior.SchemaOnly);
				dt = reader.GetSchemaTable();
				reader.Close();
				dbConn.Close();

				grdCurrent.TableStyles.Add(new DataGridTableStyle());
				grdCurrent.TableStyles[0].MappingName = "R_SYUUSEIRITU";
				grdCurrent.TableStyles[0].PreferredRowHeight = 25;
				DataGridTextBoxColumn dtCtrl = new DataGridTextBoxColumn();
				dtCtrl.TextBox.Font = new Font("ＭＳ ゴシック", 10F);
				int i;
				for(i = 0; i < dt.Rows.Count; i++)
				{
					DataRow dtRow;
					dtRow = dt.Rows[i];
					grdCurrent.TableStyles[0].GridColumnStyles.Add(new DataGridTextBoxColumn());
					// The MappingName must equal the DataTable column name, or the grid does not
					// show the column.
					grdCurrent.TableStyles[0].GridColumnStyles[i].MappingName = dtRow[0].ToString();
					grdCurrent.TableStyles[0].GridColumnStyles[i].HeaderText = dtRow[0].ToString();
					grdCurrent.TableStyles[0].GridColumnStyles[i].Width = 140;
				}
				// After the loop, i equals the column count, so i-1 is the last column. Width 0
				// hides the first and last columns while keeping them in the bound table.
				grdCurrent.TableStyles[0].GridColumnStyles[0].Width = 0;
				grdCurrent.TableStyles[0].GridColumnStyles[i-1].Width = 0;
				grdCurrent.RowHeaderWidth = 20;

				DataTable dataTab = new DataTable();
				dataTab.TableName = "R_SYUUSEIRITU";
				// The table name matches the table style's MappingName, so the styled columns
				// apply. TOP 1 with CODE DESC loads only the row with the highest CODE.
				da.Fill(dataTab);
				m_NewSyuseiText = dataTab.Rows[0]["期間１"].ToString();
				DataView dataView = new DataView(dataTab);
				dataView.AllowDelete = false;
				dataView.AllowNew = false;
				grdCurrent.SetDataBinding(dataView,null);

				DataTable dt2 = new DataTable();
				// dbCmd is also da's SelectCommand, so from here on da would select two rows as
				// well.
				dbCmd.CommandText = "SELECT TOP 2 * FROM R_SYUUSEIRITU ORDER BY CODE DESC";
				daPast = new OleDbDataAdapter(dbCmd);
				dbConn.Open();
				reader = dbCmd.ExecuteReader(CommandBehavior.SchemaOnly);
				dt2 = reader.GetSchemaTable();
				reader.Close();
				dbConn.Close();

				grdPast.TableStyles.Add(new DataGridTableStyle());
				grdPast.TableStyles[0].MappingName = "R_SYUUSEIRITU";
				grdPast.TableStyles[0].PreferredRowHeight = 25;
				DataGridTextBoxColumn dtCtrl2 = new DataGridTextBoxColumn();
				dtCtrl2.TextBox.Font = new Font("ＭＳ ゴシック", 10F);
				for(i = 0; i < dt2.Rows.Count; i++)
				{
					DataRow dtRow2;
					dtRow2 = dt2.Rows[i];
					grdPast.TableStyles[0].GridColumnStyles.Add(new DataGridTextBoxColumn());
					grdPast.TableStyles[0].GridColumnStyles[i].MappingName = dtRow2[0].ToString();
					grdPast.TableStyles[0].GridColumnStyles[i].HeaderText = dtRow2[0].ToString();
					grdPast.TableStyles[0].GridColumnStyles[i].Width = 140;
				}
				grdPast.TableStyles[0].GridColumnStyles[0].Width = 0;
				grdPast.TableStyles[0].GridColumnStyles[i-1].Width = 0;
				grdPast.RowHeaderWidth = 20;

				DataTable dataTabPast = new DataTable();
				dataTabPast = new DataTable();
				dataTabPast.TableName = "R_SYUUSEIRITU";
				daPast.Fill(dataTabPast);
				// TOP 2 loads the two highest CODE rows. Removing row 0 drops the row already
				// shown above and leaves the second-newest. RemoveAt takes the row out of the
				// table rather than marking it deleted, so a later Update issues no DELETE for it.
				dataTabPast.Rows.RemoveAt(0);
				m_OldSyuseiText = dataTabPast.Rows[0]["期間１"].ToString();
				DataView dataViewPast = new DataView(dataTabPast);
				dataViewPast.AllowDelete = false;
				dataViewPast.AllowNew = false;
				grdPast.SetDataBinding(dataViewPast,null);

				// 表示上の調整
				if(m_NewSyuseiText.Substring(0,3)=="H11")
				{
					// Swaps the designer positions so the past grid sits above the current one.
					this.grdPast.Location = new System.Drawing.Point(16, 29);
					this.grdCurrent.Location = new System.Drawing.Point(16, 114);
				}
			}
			catch(Exception e)
			{
				// Allows saving only if the current grid was bound before the failure.
				btnUpdateSyusei.Enabled = null != grdCurrent.DataSource;
				MessageBox.Show(e.Message);
			}
		}
		#endregion

		#region UsedItem
		/// <summary>
		/// 使われているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Runs for both explicit disposal and finalization.
			if (da != null)
			{
				da.Dispose();
			}

			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region コンポーネント デザイナで生成されたコード 
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnCancel = new System.Windows.Forms.Button();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnUpdateSyusei = new System.Windows.Forms.Button();
			this.grdCurrent = new System.Windows.Forms.DataGrid();
			this.grdPast = new System.Windows.Forms.DataGrid();
			this.lblCurrent = new System.Windows.Forms.Label();
			this.lblPast = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.grdCurrent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdPast)).BeginInit();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCancel.Location = new System.Drawing.Point(400, 200);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnCancel.Size = new System.Drawing.Size(76, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// btnUpdateSyusei
			// 
			this.btnUpdateSyusei.BackColor = System.Drawing.SystemColors.Control;
			this.btnUpdateSyusei.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnUpdateSyusei.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnUpdateSyusei.Location = new System.Drawing.Point(312, 200);
			this.btnUpdateSyusei.Name = "btnUpdateSyusei";
			this.btnUpdateSyusei.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnUpdateSyusei.Size = new System.Drawing.Size(81, 23);
			this.btnUpdateSyusei.TabIndex = 5;
			this.btnUpdateSyusei.Text = "設定";
			this.btnUpdateSyusei.Click += new System.EventHandler(this.btn_UpdateSyusei_Click);
			// 
			// grdCurrent
			// 
			this.grdCurrent.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grdCurrent.CaptionVisible = false;
			this.grdCurrent.DataMember = "";
			this.grdCurrent.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdCurrent.Location = new System.Drawing.Point(16, 29);
			this.grdCurrent.Name = "grdCurrent";
			this.grdCurrent.Size = new System.Drawing.Size(456, 57);
			this.grdCurrent.TabIndex = 7;
			// 
			// grdPast
			// 
			this.grdPast.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grdPast.CaptionVisible = false;
			this.grdPast.DataMember = "";
			this.grdPast.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdPast.Location = new System.Drawing.Point(16, 114);
			this.grdPast.Name = "grdPast";
			this.grdPast.Size = new System.Drawing.Size(456, 57);
			this.grdPast.TabIndex = 8;
			// 
			// lblCurrent
			// 
			this.lblCurrent.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblCurrent.Location = new System.Drawing.Point(16, 6);
			this.lblCurrent.Name = "lblCurrent";
			this.lblCurrent.Size = new System.Drawing.Size(136, 23);
			this.lblCurrent.TabIndex = 9;
			this.lblCurrent.Text = "◆現年度データ";
			this.lblCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPast
			// 
			this.lblPast.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblPast.Location = new System.Drawing.Point(16, 91);
			this.lblPast.Name = "lblPast";
			this.lblPast.Size = new System.Drawing.Size(136, 23);
			this.lblPast.TabIndex = 10;
			this.lblPast.Text = "◆過年度データ";
			this.lblPast.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// frmSetRlnTable
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(490, 231);
			this.ControlBox = false;
			this.Controls.Add(this.lblPast);
			this.Controls.Add(this.lblCurrent);
			this.Controls.Add(this.grdPast);
			this.Controls.Add(this.grdCurrent);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnUpdateSyusei);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSetRlnTable";
			this.ShowInTaskbar = false;
			this.Text = "時点修正率設定";
			((System.ComponentModel.ISupportInitialize)(this.grdCurrent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdPast)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// 時点修正率設定コマンドボタンをクリックした時のイベントハンドラです。
		/// </summary>
		private void btn_UpdateSyusei_Click(System.Object sender, System.EventArgs e)
		{
			System.Windows.Forms.DialogResult r;
			r = MessageBox.Show("時点修正率を設定します。よろしいですか？", 
				"路線価等情報公開システムVer4.00",
				MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			if(r == DialogResult.No)
				return;
			// A new command is built on each click, so parameters do not pile up across saves.
			da.UpdateCommand = da.SelectCommand.Connection.CreateCommand();
			// OleDb binds ? markers by position, so the order of strNames must match the order of
			// the markers.
			da.UpdateCommand.CommandText = "UPDATE R_SYUUSEIRITU SET 期間１=?,期間2=? ,期間3=? ";
			da.UpdateCommand.CommandText += "WHERE CODE = ?";
			string[] strNames = {"期間１","期間2","期間3","CODE"};
			int i;
			for (i=0; i < 4; i++)
			{
				da.UpdateCommand.Parameters.Add(new OleDbParameter());
				da.UpdateCommand.Parameters[i].OleDbType = OleDbType.WChar;
				da.UpdateCommand.Parameters[i].Size = 20;
				da.UpdateCommand.Parameters[i].SourceColumn = strNames[i];
				da.UpdateCommand.Parameters[i].SourceVersion = DataRowVersion.Current;
			}
			// Parameter 3 is CODE. It reads the Original row version, so the WHERE clause finds
			// the row by the key it was loaded with even if CODE was edited in the grid.
			da.UpdateCommand.Parameters[3].Size = 1;
			da.UpdateCommand.Parameters[i-1].SourceVersion = DataRowVersion.Original;

			DataTable curTable = ((DataView)grdCurrent.DataSource).Table;
			// Update sends only rows whose state is Modified. Because the past table has the same
			// columns, the same UpdateCommand serves both tables.
			da.Update(curTable);
			DataView pastView = grdPast.DataSource as DataView;
			if (null != pastView)
				da.Update(pastView.Table);
			MessageBox.Show("設定しました。",
				"路線価等情報公開システムVer4.00",
				MessageBoxButtons.OK, 
				MessageBoxIcon.Information);
			this.Close();
		}
		/// <summary>
		/// [キャンセル]コマンドボタンをクリックした時のイベントハンドラです。
		/// </summary>
		private void btn_Cancel_Click(System.Object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
