/*
 * Shows the S_地価変動率 table in an editable grid, checks on "設定" that its second and third columns
 * each strictly decrease down the rows, and writes the edits back. The adapter built in the
 * constructor is kept so that the save can reuse its select connection. Before any clicked cell is
 * selected, the grid first moves to row 3, which zeroes that row's two range columns.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace Rsn.UIForm
{
	/// <summary>
	/// frmSetChikaHendo の概要の説明です。
	/// 2004/3/24 アロケーション修正
	/// 2004/6/30 アロケーション修正
	/// </summary>
	public class frmSetChikaHendo : System.Windows.Forms.Form
	{
		/// <summary>
		/// Lives as long as the form; btnOK_Click builds its update command on this adapter's
		/// select connection, and Dispose releases it.
		/// </summary>
		System.Data.OleDb.OleDbDataAdapter da;	//m_Con の代わり
		
		/// <summary>
		/// 変更配列を出力
		/// </summary>
		private System.Windows.Forms.Button btnOK;

		/// <summary>
		/// 共通
		/// </summary>
		private CRsnCommon m_Cmn;

		/// <summary>
		/// 「キャンセル」ボタン
		/// </summary>
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.DataGrid grdChikaHendo;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
	
		public frmSetChikaHendo(CRsnCommon cmn)
		{
			InitializeComponent();

			m_Cmn = cmn;

			OleDbConnection cn = new OleDbConnection(CRsnCommon.GetRsnConStr());
			OleDbCommand command = cn.CreateCommand();
			this.da = new OleDbDataAdapter(command);
			command.CommandText = "S_地価変動率";
			// With TableDirect the command text is a table name, so every row and column of that
			// table is read.
			command.CommandType = CommandType.TableDirect;
			DataTable dt = new DataTable("S_地価変動率");
			this.da.Fill( dt );

			DataView dv = new DataView( dt );
			// Rows can be edited but not added or removed, so the save only has to send modified
			// rows.
			dv.AllowDelete = false;
			dv.AllowNew = false;
		
			this.grdChikaHendo.DataSource = dv;
			
			this.grdChikaHendo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdChikaHendo_MouseDown);
			this.grdChikaHendo.CurrentCellChanged += new System.EventHandler(this.grdChikaHendo_CurrentCellChanged);

		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			this.da.Dispose();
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
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(88, 149);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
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
			this.grdChikaHendo.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																									  this.dataGridTableStyle1});
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.DataGrid = this.grdChikaHendo;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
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

		/// <summary>
		/// Called with a column heading; tells the user which column failed the ordering check.
		/// </summary>
		void showErr( string str )
		{
			MessageBox.Show( "" + str + "の設定が間違っています。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information );
		}

		#region データ保存
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			DataTable dt = ((DataView)this.grdChikaHendo.DataSource).Table;
			
			try
			{
				// Each value must be strictly smaller than the one above it: 10, 5, 0 passes,
				// while 10, 10 fails on the second row.
				ArrayList v = new ArrayList();
				foreach( DataRow dr in dt.Rows )
				{
					if( v.Count == 0 )
						v.Add( dr[1] );
					else if( (double)(v[v.Count-1]) > (double)(dr[1]) )
						v.Add( dr[1] );
					else
					{
						showErr( "以上" );
						return;
					}
				}

					v.Clear();
				foreach( DataRow dr in dt.Rows )
				{
					if( v.Count == 0 )
						v.Add( dr[2] );
					else if( (double)(v[v.Count-1]) > (double)(dr[2]) )
						v.Add( dr[2] );
					else
					{
						showErr( "未満" );
						return;
					}
				}
			}
			catch( Exception e2 )
			{
				// A value that is not a boxed double, such as DBNull, fails the cast and ends up
				// here, so nothing is saved.
				CRsnCommon.ShowErrMessage( e2 );
				return;
			}
			
			da.UpdateCommand = da.SelectCommand.Connection.CreateCommand();
			da.UpdateCommand.CommandText = "UPDATE S_地価変動率 SET 以上=?,未満=? WHERE FillColor = ?";
			string[] s = new string[3]{ "以上", "未満", "FillColor" };
			int i;
			// Parameters are added in the order of the ? placeholders, all typed Double and bound
			// to their source columns.
			for( i=0; i<3; i++ )
			{
				OleDbParameter p = new OleDbParameter();
				p.OleDbType = OleDbType.Double;
				p.SourceColumn = s[i];
				p.SourceVersion = DataRowVersion.Current;
				da.UpdateCommand.Parameters.Add( p );
			}
			// After the loop i is 3, so this targets the FillColor parameter; the original value
			// keeps the WHERE matched to the stored row even if FillColor was edited.
			da.UpdateCommand.Parameters[i-1].SourceVersion = DataRowVersion.Original;
			
			// Sends an UPDATE for each modified row only.
			da.Update( dt );
			this.Close();
		}
		#endregion

		#region キャンセル
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion

		//テーブルスタイルを更新するために一端 行を選択 
		private void grdChikaHendo_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			DataGrid.HitTestInfo hti = this.grdChikaHendo.HitTest( e.X, e.Y );
			if( hti.Type != DataGrid.HitTestType.Cell )	//セルが選択されていなければ帰る
				return;
			int r2 = hti.Row;
			int c2 = hti.Column;
			int c1 = this.grdChikaHendo.CurrentCell.ColumnNumber;
			// Moving to row 3 raises CurrentCellChanged. The direct call below covers the case
			// where row 3 was already current, so no change event fires.
			this.grdChikaHendo.CurrentCell = new DataGridCell( 3, c1 );
			//テーブルスタイルが展開されている状態で違うセルを押された
			//場合の補正
			this.grdChikaHendo_CurrentCellChanged( null, null );
			// Restores the cell the user actually clicked.
			this.grdChikaHendo.CurrentCell = new DataGridCell( r2, c2 );
		}


		//grdChikaHendoのカレントセルが変りました。
		private void grdChikaHendo_CurrentCellChanged(object sender, System.EventArgs e)
		{
			DataGridCell dc = this.grdChikaHendo.CurrentCell;
			int r = dc.RowNumber;
			int c = this.grdChikaHendo.CurrentCell.ColumnNumber;

			// Only row 3 is handled; any other current row leaves the data unchanged.
			if( r != 3 )		//行 3が選択されたときに以下の処理を行う
				return;

			//選択位置にattachされているマネージャを取得(そのままキャストできない型なので注意)
			BindingManagerBase lbm = this.grdChikaHendo.BindingContext[ this.grdChikaHendo.DataSource, this.grdChikaHendo.DataMember ];
			// At this point the binding manager's current item is the DataRowView of the current
			// row.
			DataRowView lrv = (DataRowView)(lbm.Current);
			// Writing to the underlying DataRow marks it modified, so the zeros are saved by the
			// next "設定".
			lrv.Row[1] = 0;
			lrv.Row[2] = 0;
		}

	}
}
