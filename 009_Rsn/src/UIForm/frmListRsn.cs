/*
 * A dialog that shows a supplied DataTable in a read-only grid and acts on the row the user
 * selects. The constructor styles the columns, binds a DataView sorted on "主要街路FLG", takes the
 * first row's "EL" value as the current link code, and enables the buttons only when rows exist.
 * Each grid cell change calls GetSelectLinkCode, which refreshes m_CurLinkCode and
 * m_SelectCityCode. The attribute, map and print handlers read those fields. With the city-list
 * overload, a combo box replaces the table with one loaded by CRsnAttCmn.GetAllRsnList whenever a
 * different city is picked.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Rsn.UIForm
{
	/// <summary>
	/// 路線価線属性リスト画面です。
	/// </summary>
	public class frmListRsn : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Button cmb_dispatt;
		public System.Windows.Forms.Button btn_dispmap;
		public System.Windows.Forms.Button btn_close;
		private System.ComponentModel.IContainer components;
		private Rsn.CDataListCommon m_DataListCommon;
		public System.Windows.Forms.Button btnAttFactor;
		private System.Windows.Forms.DataGrid RsnDataGrid;
		public System.Windows.Forms.Button Prnbtn;
		private System.Windows.Forms.ComboBox cboCity;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// "EL" value of the selected row; passed to GetRsnData and JumpFillMap. It stays null
		/// while the table is empty.
		/// </summary>
		private string m_CurLinkCode;
		/// <summary>
		/// City used for lookups. It starts as cmn.EditCityCode and is overwritten by the CityCode
		/// overload, by a "CODE" column in the selected row, or by the combo box.
		/// </summary>
		private int m_SelectCityCode;
		private CRsnCommon m_RsnCommon;
		private CRsnData m_RsnData;
		public System.Windows.Forms.ToolTip ttpMsg;
		/// <summary>
		/// Table on display. Dispose releases it, and it is replaced when the city changes.
		/// </summary>
		private DataTable m_tbl;

		public frmListRsn(CRsnCommon cmn, CRsnData data,DataTable tbl)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// 編集対象のデータの格納
			m_RsnCommon = cmn;
			m_RsnData = data;
			m_tbl = tbl;
			m_DataListCommon = new CDataListCommon(cmn);

			// データグリッドの体裁を整える
			DataGridTableStyle ts = new DataGridTableStyle();

			DataGridColumnStyle cs0 = new DataGridTextBoxColumn();
			cs0.MappingName = "EL";
			cs0.HeaderText = "リンクコード";
			// Width 0 hides the link code, but it stays grid column 0, which btnAttFactor_Click
			// reads by index.
			cs0.Width = 0;
			ts.GridColumnStyles.Add(cs0);

			DataGridColumnStyle cs1 = new DataGridTextBoxColumn();
			cs1.MappingName = "路線番号";
			cs1.HeaderText = "路線価番号";
			cs1.Width = 120;
			cs1.NullText = "";
			ts.GridColumnStyles.Add(cs1);

			DataGridColumnStyle cs2 = new DataGridTextBoxColumn();
			cs2.MappingName = "項目";
			cs2.HeaderText = "街路種別";
			cs2.Width = 100;
			cs2.NullText = "";
			ts.GridColumnStyles.Add(cs2);

			DataGridColumnStyle cs3 = new DataGridTextBoxColumn();
			cs3.MappingName = "状況類似番号";
			cs3.HeaderText = "状況類似地域番号";
			cs3.NullText = "";
			cs3.Width = 120;
			cs3.NullText = "";
			ts.GridColumnStyles.Add(cs3);

            DataGridColumnStyle cs4 = new DataGridTextBoxColumn();
			cs4.MappingName = "路線価格";
			cs4.HeaderText = "路線価(円/㎡)";
			cs4.NullText = "";
			cs4.Width = 100;
			((DataGridTextBoxColumn)cs4).Format = "#,#";
			ts.GridColumnStyles.Add(cs4);

			ts.SelectionBackColor = System.Drawing.Color.Yellow;
			ts.SelectionForeColor = System.Drawing.Color.Black;
			ts.GridLineColor = System.Drawing.Color.RosyBrown;

			RsnDataGrid.TableStyles.Add(ts);

			// データソース設定
			DataView dv = new DataView(tbl);
			// Sorting applies to the view only, so grid order can differ from the order of
			// m_tbl.Rows.
			dv.Sort = "主要街路FLG";
			dv.AllowEdit = false;
			dv.AllowDelete = false;
			dv.AllowNew = false;
			RsnDataGrid.DataSource = dv;

			RsnDataGrid.Select();
			RsnDataGrid.ReadOnly = true;

			// An empty table has no current row, so the link code is left unset here and
			// SetButtonStyle disables the buttons.
			if ( m_tbl.Rows.Count > 0 )
			{
				m_CurLinkCode = m_tbl.Rows[RsnDataGrid.CurrentCell.RowNumber]["EL"].ToString();
			}
			m_SelectCityCode = cmn.EditCityCode;

			Init();
			SetButtonStyle();
		}

		/// <summary>
		/// Enables or disables the four row-dependent buttons together, based on whether the
		/// current table has any rows. It runs after construction and after each city reload.
		/// </summary>
		private void SetButtonStyle()
		{
			if ( 0 < m_tbl.Rows.Count )
			{
				btnAttFactor.Enabled = true;
				Prnbtn.Enabled = true;
				cmb_dispatt.Enabled = true;
				btn_dispmap.Enabled = true;
			}
			else
			{
				btnAttFactor.Enabled = false;
				Prnbtn.Enabled = false;
				cmb_dispatt.Enabled = false;
				btn_dispmap.Enabled = false;
			}
		}

		/// <summary>
		/// btnAttFactor is hidden by the designer. This only ever shows it, in the two factor
		/// modes, and never hides it again.
		/// </summary>
		private void Init()
		{
			// 価格形成要因の設定
			if ((m_RsnData.Mode == FormMode.AddFactor)
				|| (m_RsnData.Mode == FormMode.AddFactorView)
				)
			{
				btnAttFactor.Visible = true;
			}
		}

		/// <summary>
		/// The chained constructor runs first, so CityCode replaces the EditCityCode value it
		/// stored.
		/// </summary>
		public frmListRsn(CRsnCommon cmn, CRsnData data, DataTable tbl, int CityCode) : this (cmn,data,tbl)
		{
			m_SelectCityCode = CityCode;
			Init();
		}

		/// <summary>
		/// When citylistflg is false, the combo box stays empty and unwired. When it is true, the
		/// combo is filled and the grid moves down 32 px and shrinks by the same amount to clear
		/// the combo and label at y=8.
		/// </summary>
		public frmListRsn(CRsnCommon cmn, CRsnData data, DataTable tbl, bool citylistflg) : this(cmn,data,tbl)
		{
			// 都市一覧使用の場合
			if (citylistflg)
			{
				ArrayList al = CRsnAttCmn.GetSelectCityList(cmn);
				CRsnAttCmn.SetCmbBoxSelectCityList(cboCity, al);
				m_SelectCityCode = cmn.EditCityCode;
				cboCity.SelectedValue = m_SelectCityCode.ToString();
				// Handlers are attached after SelectedValue is set, so the initial selection does
				// not trigger a reload.
				cboCity.SelectedValueChanged += new System.EventHandler(cboCity_SelectedValueChanged);
				cboCity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(cboCity_KeyPress);
				RsnDataGrid.Location = new System.Drawing.Point(RsnDataGrid.Location.X, RsnDataGrid.Location.Y+32);
				RsnDataGrid.Size = new System.Drawing.Size(RsnDataGrid.Size.Width, RsnDataGrid.Size.Height-32);

				Init();
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The table is disposed whether or not disposing is true, so callers must not reuse
			// the table they passed in.
			if(m_tbl != null) m_tbl.Dispose();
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
			this.ttpMsg = new System.Windows.Forms.ToolTip(this.components);
			this.RsnDataGrid = new System.Windows.Forms.DataGrid();
			this.btnAttFactor = new System.Windows.Forms.Button();
			this.cmb_dispatt = new System.Windows.Forms.Button();
			this.btn_dispmap = new System.Windows.Forms.Button();
			this.btn_close = new System.Windows.Forms.Button();
			this.Prnbtn = new System.Windows.Forms.Button();
			this.cboCity = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.RsnDataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// RsnDataGrid
			// 
			this.RsnDataGrid.CaptionVisible = false;
			this.RsnDataGrid.DataMember = "";
			this.RsnDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.RsnDataGrid.Location = new System.Drawing.Point(8, 8);
			this.RsnDataGrid.Name = "RsnDataGrid";
			this.RsnDataGrid.Size = new System.Drawing.Size(504, 280);
			this.RsnDataGrid.TabIndex = 10;
			this.ttpMsg.SetToolTip(this.RsnDataGrid, "項目をクリックすると並び替えを行います。");
			this.RsnDataGrid.CurrentCellChanged += new System.EventHandler(this.JkoDataGrid_CurrentCellChanged);
			// 
			// btnAttFactor
			// 
			this.btnAttFactor.BackColor = System.Drawing.SystemColors.Control;
			this.btnAttFactor.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnAttFactor.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnAttFactor.Location = new System.Drawing.Point(8, 296);
			this.btnAttFactor.Name = "btnAttFactor";
			this.btnAttFactor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnAttFactor.Size = new System.Drawing.Size(113, 24);
			this.btnAttFactor.TabIndex = 7;
			this.btnAttFactor.Text = "価格形成要因属性";
			this.btnAttFactor.Visible = false;
			this.btnAttFactor.Click += new System.EventHandler(this.btnAttFactor_Click);
			// 
			// cmb_dispatt
			// 
			this.cmb_dispatt.BackColor = System.Drawing.SystemColors.Control;
			this.cmb_dispatt.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmb_dispatt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmb_dispatt.Location = new System.Drawing.Point(232, 296);
			this.cmb_dispatt.Name = "cmb_dispatt";
			this.cmb_dispatt.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmb_dispatt.Size = new System.Drawing.Size(110, 24);
			this.cmb_dispatt.TabIndex = 6;
			this.cmb_dispatt.Text = "路線価線属性";
			this.cmb_dispatt.Click += new System.EventHandler(this.cmb_dispatt_Click);
			// 
			// btn_dispmap
			// 
			this.btn_dispmap.BackColor = System.Drawing.SystemColors.Control;
			this.btn_dispmap.Cursor = System.Windows.Forms.Cursors.Default;
			this.btn_dispmap.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_dispmap.Location = new System.Drawing.Point(344, 296);
			this.btn_dispmap.Name = "btn_dispmap";
			this.btn_dispmap.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btn_dispmap.Size = new System.Drawing.Size(85, 24);
			this.btn_dispmap.TabIndex = 5;
			this.btn_dispmap.Text = "地図表示";
			this.btn_dispmap.Click += new System.EventHandler(this.btn_dispmap_Click);
			// 
			// btn_close
			// 
			this.btn_close.BackColor = System.Drawing.SystemColors.Control;
			this.btn_close.Cursor = System.Windows.Forms.Cursors.Default;
			this.btn_close.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_close.Location = new System.Drawing.Point(432, 296);
			this.btn_close.Name = "btn_close";
			this.btn_close.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btn_close.Size = new System.Drawing.Size(85, 24);
			this.btn_close.TabIndex = 4;
			this.btn_close.Text = "閉じる";
			this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
			// 
			// Prnbtn
			// 
			this.Prnbtn.BackColor = System.Drawing.SystemColors.Control;
			this.Prnbtn.Cursor = System.Windows.Forms.Cursors.Default;
			this.Prnbtn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Prnbtn.Location = new System.Drawing.Point(136, 296);
			this.Prnbtn.Name = "Prnbtn";
			this.Prnbtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Prnbtn.Size = new System.Drawing.Size(88, 24);
			this.Prnbtn.TabIndex = 11;
			this.Prnbtn.Text = "リスト印刷";
			this.Prnbtn.Click += new System.EventHandler(this.Prnbtn_Click);
			// 
			// cboCity
			// 
			this.cboCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCity.Location = new System.Drawing.Point(88, 8);
			this.cboCity.Name = "cboCity";
			this.cboCity.Size = new System.Drawing.Size(136, 20);
			this.cboCity.TabIndex = 12;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 24);
			this.label1.TabIndex = 13;
			this.label1.Text = "市区町村名";
			// 
			// frmListRsn
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(520, 327);
			this.ControlBox = false;
			this.Controls.Add(this.RsnDataGrid);
			this.Controls.Add(this.cboCity);
			this.Controls.Add(this.Prnbtn);
			this.Controls.Add(this.cmb_dispatt);
			this.Controls.Add(this.btn_dispmap);
			this.Controls.Add(this.btn_close);
			this.Controls.Add(this.btnAttFactor);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmListRsn";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ShowInTaskbar = false;
			this.Text = "路線価線属性リスト";
			this.Load += new System.EventHandler(this.frmListRsn_Load);
			((System.ComponentModel.ISupportInitialize)(this.RsnDataGrid)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void frmListRsn_Load(object sender, System.EventArgs e)
		{
			// 初期位置を右端・上端に合わせる。
			Location = CRsnCommon.GetLocation();
		}


		/// <summary>
		/// Refreshes the selection, loads that record into m_RsnData and shows it in view mode. Any
		/// exception ends in one generic error message.
		/// </summary>
		private void cmb_dispatt_Click(object sender, System.EventArgs e)
		{
			try
			{
				//選択リンクコードの取得
				GetSelectLinkCode();
				m_RsnData.GetRsnData(m_SelectCityCode, m_CurLinkCode);
				frmAttRsn frm = new frmAttRsn(FormMode.View, m_RsnData);
				frm.ShowDialog(this);
			}
			catch
			{
				// エラーメッセージ出力
				CRsnCommon.ShowErrMessage (new Exception("属性の取得に失敗しました。"));
			}
		}

		private void btn_dispmap_Click(object sender, System.EventArgs e)
		{
			m_RsnCommon.SetMainText ("");
			// 地図表示をチェックボタンに依存させる
			try
			{
				// Rows of the editing city and rows of other cities depend on separate display
				// flags. The flag is switched on, saved and the layer redrawn only when it was
				// off, and then the map jumps to the link.
				if ( m_SelectCityCode == m_RsnCommon.EditCityCode )
				{
					if ( !m_RsnCommon.EnvInfo.bDispRsn )
					{
						m_RsnCommon.EnvInfo.bDispRsn = true;
						m_RsnCommon.EnvInfo.WriteEnvironment();

						m_RsnCommon.EditFigure.SetULayerDraw();
					}
				}
				else
				{
					if ( !m_RsnCommon.EnvInfo.bDispOtherRsn )
					{
						m_RsnCommon.EnvInfo.bDispOtherRsn = true;
						m_RsnCommon.EnvInfo.WriteEnvironment();

						m_RsnCommon.EditFigure.SetULayerDraw();
					}
				}

				//選択リンクコードの取得
				GetSelectLinkCode();
				m_DataListCommon.JumpFillMap( m_CurLinkCode, m_SelectCityCode );
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show("地図ジャンプに失敗しました。", "シミュレーションプログラム", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
			}
		}

		private void btn_close_Click(object sender, System.EventArgs e)
		{
			if (m_RsnCommon.Mode == OpMode.EditFigure)
			{
				m_RsnCommon.SetMainText("図形を指示して下さい。右クリック：キャンセル");
			}
			// The grid is disposed before closing, and the cell-change handler is detached.
			// ClearFillMap(true) then clears the map highlight left by map jumps.
			RsnDataGrid.Dispose();				// ちらつき防止
			RsnDataGrid.CurrentCellChanged -= new System.EventHandler(this.JkoDataGrid_CurrentCellChanged);
			m_DataListCommon.ClearFillMap(true);
			Close();
		}

		private void JkoDataGrid_CurrentCellChanged(object sender, System.EventArgs e)
		{
			//選択リンクコードの取得
			GetSelectLinkCode();
		}

		// 選択リンクコード等の取得
		private bool GetSelectLinkCode()
		{
			try
			{
				// 選択行のデータを取得して、編集対象データクラスに設定する
				DataRowView drv;
				DataRow dr;
				BindingManagerBase bindingmanagerbase = RsnDataGrid.BindingContext[RsnDataGrid.DataSource,RsnDataGrid.DataMember];
				drv = (DataRowView)bindingmanagerbase.Current;
				dr = drv.Row;

				// 現在値
				m_CurLinkCode = dr["EL"].ToString();
				// Only tables that have a "CODE" column change the city code, for example a list
				// spanning several cities.
				foreach ( DataColumn dc in dr.Table.Columns )
				{
					if ( dc.ColumnName.CompareTo( "CODE" ) == 0 )
					{
						m_SelectCityCode = int.Parse(dr["CODE"].ToString());
					}
				}
			}
			catch
			{
				// エラーメッセージ出力
				CRsnCommon.ShowErrMessage (new Exception("リンクコードの取得に失敗しました。"));
				return false;
			}

			return true;
		}

		// 活用種別価格形成要因ダイアログ表示処理
		private void btnAttFactor_Click(object sender, System.EventArgs e)
		{
			//フォームインスタンス生成に必要なデータを格納
			try
			{
				//選択した路線価線のリンクコード、路線価、路線価番号を保持
				//影響要因格納用クラスにとりあえず入れる
				m_RsnData.LinkCode = this.RsnDataGrid[this.RsnDataGrid.CurrentRowIndex,0].ToString();
				// Cells are read by grid column index as styled in the constructor: 0 link code, 1
				// number, 2 street type, 4 price. Column 3 is not used.
				m_RsnData.RsnNum = this.RsnDataGrid[this.RsnDataGrid.CurrentRowIndex,1].ToString();
				m_RsnData.GairoFlg = this.RsnDataGrid[this.RsnDataGrid.CurrentRowIndex,2].ToString();
				m_RsnData.RsnPrice = this.RsnDataGrid[this.RsnDataGrid.CurrentRowIndex,4].ToString();

				// Only the exact text "主要な街路" selects Base; every other value stays Other.
				Rsn.Factor.EGairoType gtype = Rsn.Factor.EGairoType.Other;
				if (m_RsnData.GairoFlg == "主要な街路")
				{					
					gtype = Rsn.Factor.EGairoType.Base;
				}

				// 基本属性変更
				Rsn.Factor.CCalcExecutor calc = new Rsn.Factor.CCalcExecutor(gtype, m_RsnCommon);

				frmAttRsnFactor frmfactor = null;
				if (m_RsnData.Mode == FormMode.AddFactorView)
				{
					// 価格形成要因ボタンのみ押された場合
					frmfactor = new frmAttRsnFactor(m_RsnData, gtype, calc, this, m_RsnData.Mode);
				}
				else
				{
					frmfactor = new frmAttRsnFactor(m_RsnData, gtype, calc, this, m_RsnData.Mode);
				}
				frmfactor.Owner = (Form)m_RsnCommon.MainForm;

				// The dialog has already been constructed at this point. A Base street whose price
				// cell reads empty stops here with a notice.
				if (gtype == Rsn.Factor.EGairoType.Base && m_RsnData.RsnPrice == "")
				{
					System.Windows.Forms.MessageBox.Show("主要な街路の路線価が設定されていません。", "シミュレーションプログラム", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					return;
				}
						
				// 初期化処理
				if(frmfactor.InitForm() == 0)
				{
					// The dialog opens only when InitForm returns 0, and Activate then brings the
					// list back to the front.
					frmfactor.ShowDialog();
					this.Activate();
					return;
				}
				else
				{
					return;
				}
			}
			catch(Exception err)
			{
				// エラーメッセージ出力
				CRsnCommon.ShowErrMessage(err);
			}
		}

		// 一覧印刷処理
		private void Prnbtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The print dialog receives the grid, the current table and the city code, and is
				// disposed once it closes.
				frmDblistprint frmprint = new frmDblistprint(RsnDataGrid, m_tbl, DataKind.Rsn, m_SelectCityCode);
				frmprint.ShowDialog(this);
				frmprint.Dispose();
			}
			catch
			{
				// リスト印刷に失敗
				CRsnCommon.ShowErrMessage(new Exception("リスト印刷に失敗しました。"));
			}
		}

		private void cboCity_SelectedValueChanged(object sender, System.EventArgs e)
		{
			//ユーザーの都市コード切替の場合
			//市区町村コードが以前のものと違っていたら
			//再描画（再表示）を行う
			if ( (string)cboCity.SelectedValue == m_SelectCityCode.ToString("00000") )
			{
				// Compares against a five-digit zero-padded code: city 1100 becomes "01100", so
				// picking the same city again does nothing.
				return;
			}

			m_SelectCityCode = int.Parse((string)cboCity.SelectedValue);
			//画面再表示上の明示
			this.RsnDataGrid.DataSource = null;
			// Lets the emptied grid repaint before the reload begins.
			System.Windows.Forms.Application.DoEvents();		// gdi+のエラー対策
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			//リストデータの展開
			m_tbl = CRsnAttCmn.GetAllRsnList("M_ROSEN",m_SelectCityCode,m_RsnCommon);
			//画面への展開
			this.RsnDataGrid.DataSource = m_tbl;
			// The new table is bound directly instead of through a sorted view, so its rows appear
			// in table order.
			if ( m_tbl.Rows.Count > 0 )
			{
				m_CurLinkCode = m_tbl.Rows[RsnDataGrid.CurrentCell.RowNumber]["EL"].ToString();
			}
			this.Cursor = System.Windows.Forms.Cursors.Default;
			SetButtonStyle();
		}
		// 市区町村一覧のキー入力を抑止する。
		private void cboCity_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Character keys are swallowed, so typing never changes the selected city.
			e.Handled = true;
		}
	}
}
