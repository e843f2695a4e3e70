/*
 * Shows a fixed-size dialog that lists a DataTable in a read-only DataGrid. It tracks the current
 * row's "EL" link code and a city code, and its buttons use those two values to open the attribute
 * dialog, jump the map or print the list. The constructor overloads all run the base constructor
 * first and then adjust the city code; one of them also adds a city combo that reloads the table
 * through CRsnAttCmn.GetAllHjnList. GetSelectLinkCode refreshes both values from the grid's
 * current row, and each action handler calls it before it uses them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ActiveMap.Map.MapObject;

namespace Rsn.UIForm
{
	public class frmListHjn : System.Windows.Forms.Form
	{
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.Button btn_close;
		public System.Windows.Forms.Button btn_dispmap;
		public System.Windows.Forms.Button cmb_dispatt;
		private System.Windows.Forms.DataGrid JkoDataGrid;

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.Button Printbtn;
		private System.Windows.Forms.ComboBox cboCity;
		private System.Windows.Forms.Label label1;

		private  CRsnCommon m_RsnCommon;
		private  CHjnData m_HjnData;
		private  DataTable m_tbl;
		private  CDataListCommon m_DataListCommon;

		/// <summary>
		/// "EL" value of the current row. It stays null when the table is empty, because no code
		/// path assigns it then.
		/// </summary>
		private  string m_CurLinkCode;
        /// <summary>
        /// City code passed to GetHjnData, JumpFillMap and frmDblistprint, and compared with
        /// EditCityCode to choose which map layer flag to switch on.
        /// </summary>
        private  int m_SelectCityCode;


		/// <summary>
		/// The form keeps the table it is given and disposes it in Dispose, so the table's lifetime
		/// ends with the form's.
		/// </summary>
		public frmListHjn(CRsnCommon cmn,CHjnData data,DataTable tbl)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			m_RsnCommon = cmn;
			m_HjnData = data;
			m_tbl = tbl;
			m_DataListCommon = new CDataListCommon( cmn);


			//データグリッドテーブルスタイルセット

			DataGridTableStyle ts = new DataGridTableStyle();

			DataGridColumnStyle cs1 = new DataGridTextBoxColumn();
			cs1.MappingName = "EL";
			cs1.HeaderText = "リンクコード";
			// Width 0 keeps the link code column in the style but hides it; GetSelectLinkCode
			// reads "EL" from the bound row, not from a visible cell.
			cs1.Width = 0;
			ts.GridColumnStyles.Add(cs1);

			DataGridColumnStyle cs2 = new DataGridTextBoxColumn();
			cs2.MappingName = "標準宅地番号";
			cs2.HeaderText = "標準宅地番号";
			cs2.Width = 100;
			cs2.NullText="";
			ts.GridColumnStyles.Add(cs2);

			DataGridColumnStyle cs3 = new DataGridTextBoxColumn();
			cs3.MappingName = "項目";
			cs3.HeaderText = "基準・標準宅地";
			cs3.NullText="";
			cs3.Width = 100;
			ts.GridColumnStyles.Add(cs3);

			DataGridColumnStyle cs4 = new DataGridTextBoxColumn();
			cs4.MappingName = "価格";
			cs4.HeaderText = "価格(円/㎡)";
			cs4.NullText="";
			cs4.Width = 100;
			((DataGridTextBoxColumn)cs4).Format = "#,#";
			ts.GridColumnStyles.Add(cs4);

			ts.SelectionBackColor = Color.Yellow;
			ts.SelectionForeColor = Color.Black;
			ts.GridLineColor = Color.RosyBrown;

			JkoDataGrid.TableStyles.Add(ts);

			DataView dv = new DataView(tbl);
			// Sorting the view means the grid's row order follows 標準宅地番号 rather than the table's
			// own order.
			dv.Sort = "標準宅地番号";	
			dv.AllowEdit = false;
			dv.AllowDelete = false;
			dv.AllowNew = false;

			JkoDataGrid.DataSource = dv;


			JkoDataGrid.Select();
			JkoDataGrid.ReadOnly = true;


			//ボタンスタイル
			if(  m_tbl.Rows.Count > 0 )
			{
				// Only done when rows exist; with an empty table m_CurLinkCode stays unset and
				// SetButtonStyle disables every action button.
				m_CurLinkCode = m_tbl.Rows[JkoDataGrid.CurrentCell.RowNumber]["EL" ].ToString();
			}

			m_SelectCityCode = cmn.EditCityCode;

			SetButtonStyle();
		}

		public frmListHjn(CRsnCommon cmn,CHjnData data,DataTable tbl, int CityCode) : this(cmn, data, tbl)
		{
			// Runs after the base constructor, so this code replaces the EditCityCode default set
			// there.
			m_SelectCityCode = CityCode;
		}


		public frmListHjn(CRsnCommon cmn,CHjnData data,DataTable tbl, bool citylistflg) : this(cmn, data, tbl)
		{
			if(citylistflg)
			{
				ArrayList arrcity = CRsnAttCmn.GetSelectCityList (cmn);
				CRsnAttCmn.SetCmbBoxSelectCityList(cboCity,arrcity);
				m_SelectCityCode = cmn.EditCityCode;
				cboCity.SelectedValue = m_SelectCityCode.ToString();
				// The handlers are attached only after SelectedValue is set, so the initial
				// selection does not trigger a reload.
				this.cboCity.SelectedValueChanged += new System.EventHandler(this.cboCity_SelectedValueChanged);
				this.cboCity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cboCity_KeyPress);
				// The grid normally starts at (8,8) and overlaps the label and combo, so it is
				// moved down and shrunk by 32 pixels to uncover them.
				JkoDataGrid.Location = new Point( JkoDataGrid.Location.X, JkoDataGrid.Location.Y + 32);
				JkoDataGrid.Size = new Size( JkoDataGrid.Size.Width, JkoDataGrid.Size.Height - 32);
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes whichever table is held now, which after a city change is the one loaded by
			// GetAllHjnList.
			if(m_tbl!=null){m_tbl.Dispose();}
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
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btn_close = new System.Windows.Forms.Button();
			this.btn_dispmap = new System.Windows.Forms.Button();
			this.cmb_dispatt = new System.Windows.Forms.Button();
			this.JkoDataGrid = new System.Windows.Forms.DataGrid();
			this.Printbtn = new System.Windows.Forms.Button();
			this.cboCity = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.JkoDataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// btn_close
			// 
			this.btn_close.BackColor = System.Drawing.SystemColors.Control;
			this.btn_close.Cursor = System.Windows.Forms.Cursors.Default;
			this.btn_close.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_close.Location = new System.Drawing.Point(288, 280);
			this.btn_close.Name = "btn_close";
			this.btn_close.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btn_close.Size = new System.Drawing.Size(80, 24);
			this.btn_close.TabIndex = 5;
			this.btn_close.Text = "閉じる";
			this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
			// 
			// btn_dispmap
			// 
			this.btn_dispmap.BackColor = System.Drawing.SystemColors.Control;
			this.btn_dispmap.Cursor = System.Windows.Forms.Cursors.Default;
			this.btn_dispmap.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_dispmap.Location = new System.Drawing.Point(216, 280);
			this.btn_dispmap.Name = "btn_dispmap";
			this.btn_dispmap.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btn_dispmap.Size = new System.Drawing.Size(72, 24);
			this.btn_dispmap.TabIndex = 4;
			this.btn_dispmap.Text = "地図表示";
			this.btn_dispmap.Click += new System.EventHandler(this.btn_dispmap_Click);
			// 
			// cmb_dispatt
			// 
			this.cmb_dispatt.BackColor = System.Drawing.SystemColors.Control;
			this.cmb_dispatt.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmb_dispatt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmb_dispatt.Location = new System.Drawing.Point(120, 280);
			this.cmb_dispatt.Name = "cmb_dispatt";
			this.cmb_dispatt.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmb_dispatt.Size = new System.Drawing.Size(96, 24);
			this.cmb_dispatt.TabIndex = 3;
			this.cmb_dispatt.Text = "標準宅地属性";
			this.cmb_dispatt.Click += new System.EventHandler(this.cmb_dispatt_Click);
			// 
			// JkoDataGrid
			// 
			this.JkoDataGrid.CaptionVisible = false;
			this.JkoDataGrid.DataMember = "";
			this.JkoDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.JkoDataGrid.Location = new System.Drawing.Point(8, 8);
			this.JkoDataGrid.Name = "JkoDataGrid";
			this.JkoDataGrid.Size = new System.Drawing.Size(360, 264);
			this.JkoDataGrid.TabIndex = 10;
			this.JkoDataGrid.CurrentCellChanged += new System.EventHandler(this.JkoDataGrid_CurrentCellChanged);
			// 
			// Printbtn
			// 
			this.Printbtn.BackColor = System.Drawing.SystemColors.Control;
			this.Printbtn.Cursor = System.Windows.Forms.Cursors.Default;
			this.Printbtn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Printbtn.Location = new System.Drawing.Point(48, 280);
			this.Printbtn.Name = "Printbtn";
			this.Printbtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Printbtn.Size = new System.Drawing.Size(72, 24);
			this.Printbtn.TabIndex = 11;
			this.Printbtn.Text = "リスト印刷";
			this.Printbtn.Click += new System.EventHandler(this.Printbtn_Click);
			// 
			// cboCity
			// 
			this.cboCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCity.Location = new System.Drawing.Point(96, 8);
			this.cboCity.Name = "cboCity";
			this.cboCity.Size = new System.Drawing.Size(136, 20);
			this.cboCity.TabIndex = 14;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 16);
			this.label1.TabIndex = 15;
			this.label1.Text = "市区町村名";
			// 
			// frmListHjn
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(378, 311);
			this.ControlBox = false;
			this.Controls.Add(this.JkoDataGrid);
			this.Controls.Add(this.cboCity);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Printbtn);
			this.Controls.Add(this.btn_dispmap);
			this.Controls.Add(this.cmb_dispatt);
			this.Controls.Add(this.btn_close);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmListHjn";
			this.ShowInTaskbar = false;
			this.Text = "標準宅地属性リスト";
			this.Load += new System.EventHandler(this.frmListHjn_Load);
			((System.ComponentModel.ISupportInitialize)(this.JkoDataGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		private void btn_close_Click(object sender, System.EventArgs e)
		{
			// The handler is detached before the grid is disposed, so no cell change during
			// teardown runs GetSelectLinkCode.
			JkoDataGrid.CurrentCellChanged -= new System.EventHandler(this.JkoDataGrid_CurrentCellChanged);
			JkoDataGrid.Dispose();

			// Removes the map fill, presumably drawn by JumpFillMap, before closing.
			m_DataListCommon.ClearFillMap( true);
			this.Close();
		}

		private void JkoDataGrid_CurrentCellChanged(object sender, System.EventArgs e)
		{
			GetSelectLinkCode();
		}


		//フォームボタンスタイルをセットする
		private void SetButtonStyle()
		{
			// All three action buttons need a current row, so they are enabled only when the table
			// has at least one.
			if( 0 < m_tbl.Rows.Count )
			{
				Printbtn.Enabled = true;
				cmb_dispatt.Enabled = true;
				btn_dispmap.Enabled = true;
			}
			else
			{
				Printbtn.Enabled = false;
				cmb_dispatt.Enabled = false;
				btn_dispmap.Enabled = false;
			}
		}


		////////////////////////////////////////////////////////////////
		///
		///         選択リンクコードセット
		/// 
		///////////////////////////////////////////////////////////////
		//JKOデータグリッドのクリック位置からリンクコード取得する
		//グリッドデータより取得するしました
		private bool GetSelectLinkCode()
		{

			try{

				// The currency manager's Current follows the position in the bound list, so with
				// the sorted DataView it yields the row the user is on.
				BindingManagerBase b = JkoDataGrid.BindingContext[JkoDataGrid.DataSource, JkoDataGrid.DataMember];
				DataRowView d = (DataRowView)b.Current;
				DataRow r = d.Row;

				m_CurLinkCode = r["EL"].ToString();

				foreach( DataColumn c in r.Table.Columns)
				{
					if( c.ColumnName.CompareTo( "CODE") == 0)
					{
						// Only tables with a "CODE" column change the city. A parse failure lands
						// in the catch after m_CurLinkCode has already been updated, leaving the
						// old city code; every caller ignores the bool result.
						m_SelectCityCode = int.Parse(r["CODE"].ToString());
					}
				}
			}catch{
				CRsnCommon.ShowErrMessage( new Exception("リンクコードの取得に失敗しました。"));
				return false;
			}

			return true;
		}


		//属性情報画面表示
		private void cmb_dispatt_Click(object sender, System.EventArgs e)
		{

				try{
					GetSelectLinkCode();
					// Loads the record for the selected city and link code into the shared
					// m_HjnData, which frmAttHjn then shows in View mode.
					m_HjnData.GetHjnData( m_SelectCityCode, m_CurLinkCode );
					frmAttHjn frmAttHjn1 = new frmAttHjn(FormMode.View,m_HjnData);
					frmAttHjn1.ShowDialog(this);
				}catch{
					CRsnCommon.ShowErrMessage( new Exception("属性の取得に失敗しました。"));
					this.Visible = true;
				}

		}

		//地図ジャンプ
		private void btn_dispmap_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Rows of the edit city need bDispHjn, and rows of any other city need
				// bDispOtherHjn. Each flag is saved and the layers redrawn only when it was off,
				// so repeated jumps skip the rewrite.
				if(this.m_SelectCityCode == m_RsnCommon.EditCityCode)
				{
					if(!m_RsnCommon.EnvInfo.bDispHjn)
					{
						m_RsnCommon.EnvInfo.bDispHjn = true;
						m_RsnCommon.EnvInfo.WriteEnvironment();
						m_RsnCommon.EditFigure.SetULayerDraw();
					}
				}
				else
				{
					if(!m_RsnCommon.EnvInfo.bDispOtherHjn)
					{
						m_RsnCommon.EnvInfo.bDispOtherHjn = true;
						m_RsnCommon.EnvInfo.WriteEnvironment();
						m_RsnCommon.EditFigure.SetULayerDraw();
					}
				}


				GetSelectLinkCode();
				m_DataListCommon.JumpFillMap( m_CurLinkCode, m_SelectCityCode);


			}
			catch 
			{
				MessageBox.Show( "地図ジャンプに失敗しました。","シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}


		//リスト印刷
		private void Printbtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				frmDblistprint frmprint = new frmDblistprint( JkoDataGrid, m_tbl, DataKind.Hjn, this.m_SelectCityCode);
				// Forms shown with ShowDialog are not disposed on close, so the dialog is disposed
				// explicitly.
				frmprint.ShowDialog(this);
				frmprint.Dispose();
			}
			catch
			{
				CRsnCommon.ShowErrMessage( new Exception("リスト印刷に失敗しました。"));
			}

		}

		private void frmListHjn_Load(object sender, System.EventArgs e)
		{
			this.Location = CRsnCommon.GetLocation();
		}

		private void cboCity_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if(cboCity.SelectedIndex == -1)
			{
				return;
			}
			// The selected value is compared with the city code padded to five digits (1234
			// becomes "01234"), and reselecting the current city skips the reload.
			if((string)cboCity.SelectedValue == m_SelectCityCode.ToString("00000"))
			{
				return;
			}
			m_SelectCityCode = Int32.Parse((string)cboCity.SelectedValue);
			this.JkoDataGrid.DataSource = null;
			Application.DoEvents();
			this.Cursor = Cursors.WaitCursor;
			m_tbl = CRsnAttCmn.GetAllHjnList("M_HYOJN", m_SelectCityCode, m_RsnCommon);
			// Binds the new DataTable directly instead of the sorted read-only DataView made in
			// the constructor, so the rows appear in the order GetAllHjnList returns them.
			this.JkoDataGrid.DataSource = m_tbl;
			if(m_tbl.Rows.Count > 0 )
			{
				m_CurLinkCode = m_tbl.Rows[JkoDataGrid.CurrentCell.RowNumber]["EL"].ToString();
			}
			SetButtonStyle();
			this.Cursor = Cursors.Default;
		}

		private void cboCity_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Every key press is marked handled, so typed characters cannot pick a city.
			e.Handled = true;
		}

		public void SetCityCode(int CityCode)
		{
			// Only stores the code; it reloads neither the grid nor the combo selection.
			m_SelectCityCode = CityCode;
		}
	}
}
