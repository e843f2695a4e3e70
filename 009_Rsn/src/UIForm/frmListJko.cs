/*
 * Two dialogs for 状況類似地域 numbers. frmListJko shows a read-only grid of a DataTable sorted by JkoNo
 * and keeps the hidden "EL" value of the current row in m_CurLinkCode. Its buttons use that value
 * and m_SelectCityCode to open the attribute dialog, jump the map, print the list, or start an
 * attribute check that recolours map layers. Its city combo reloads the table. frmInputNum takes a
 * number from the user, uppercases it, and rejects it when it contains a space, appears in
 * StrNumsOn, or already exists in stored data without also appearing in StrNumsOff.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

// MapCalc

// MapCommon

// MapCache

// MapObject
using ActiveMap.Map.MapObject;

// MapView

namespace Rsn.UIForm
{
	/// <summary>
	/// frmListJko の概要の説明です。
	/// </summary>
	public class frmListJko : System.Windows.Forms.Form
	{
		/// <summary>
		/// The "EL" value of the selected grid row. GetSelectLinkCode refreshes it, and the
		/// display, map-jump and check buttons read it.
		/// </summary>
		private string m_CurLinkCode;
		/// <summary>
		/// The city used for attribute lookup, map jumps and printing. It starts as EditCityCode
		/// and is replaced by the city overloads or by a combo change.
		/// </summary>
		private int m_SelectCityCode;
		private FormMode m_FormMode;
		public System.Windows.Forms.ToolTip ToolTip1;
		private System.Windows.Forms.DataGrid JkoDataGrid;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		private CRsnCommon		m_RsnCommon;
		private CJkoData		m_JkoData;		// 状況類似地域属性クラス

		private System.Data.DataTable m_tbl;

		private CDataListCommon m_DataListCommon;

		public System.Windows.Forms.Button btnDispAtt;
		public System.Windows.Forms.Button btnDispmap;
		public System.Windows.Forms.Button BtnClose;
		public System.Windows.Forms.Button Printbtn;
		private System.Windows.Forms.ComboBox cboCity;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.Button btnCheckAttr;

		/// <summary>
		/// Builds four grid columns bound to EL, JkoNo, 主要街路路線番号 and 用途, then binds a sorted,
		/// non-editable DataView of tbl.
		/// </summary>
		public frmListJko(CRsnCommon cmn, CJkoData data, DataTable tbl, FormMode mode)
		{
			InitializeComponent();

			this.btnCheckAttr.Visible = false;

			m_RsnCommon = cmn;
			m_JkoData = data;

			m_tbl = tbl;
			m_FormMode = mode;

			m_DataListCommon = new CDataListCommon(m_RsnCommon);

			DataGridTableStyle ts1 = new DataGridTableStyle();
			DataGridColumnStyle TextCol1 = new DataGridTextBoxColumn();
			DataGridColumnStyle TextCol2 = new DataGridTextBoxColumn();
			DataGridColumnStyle TextCol3 = new DataGridTextBoxColumn();
			DataGridColumnStyle TextCol4 = new DataGridTextBoxColumn();

			// カラム設定1
			TextCol1.MappingName = "EL";
			TextCol1.HeaderText = "リンクコード";
			// Width 0 hides the EL column. GetSelectLinkCode still reads EL from the bound row, so
			// the column must stay in the table.
			TextCol1.Width = 0;
			ts1.GridColumnStyles.Add(TextCol1);

			// カラム設定2
			TextCol2.MappingName = "JkoNo";
			TextCol2.HeaderText = "状況類似地域番号";
			TextCol2.NullText = "";
			TextCol2.Width = 100;
			ts1.GridColumnStyles.Add(TextCol2);

			// カラム設定3
			TextCol3.MappingName = "主要街路路線番号";
			TextCol3.HeaderText = "主要な街路の路線番号";
			TextCol3.NullText = "";
			TextCol3.Width = 150;
			ts1.GridColumnStyles.Add(TextCol3);

			// カラム設定4
			TextCol4.MappingName = "用途";
			TextCol4.HeaderText = "用途地区";
			TextCol4.Width = 100;
			TextCol4.NullText = "";
			ts1.GridColumnStyles.Add(TextCol4);

			ts1.SelectionBackColor = System.Drawing.Color.Yellow;
			ts1.SelectionForeColor = System.Drawing.Color.Black;
			ts1.GridLineColor = System.Drawing.Color.RosyBrown;

			this.JkoDataGrid.TableStyles.Add(ts1);

			DataView myView;
			myView = new DataView(m_tbl);

			// The JkoNo sort is also what SelectIndex depends on, because DataView.Find searches
			// the sort column.
			myView.Sort = "JkoNo";
			myView.AllowEdit = false;
			myView.AllowDelete = false;
			myView.AllowNew = false;

			this.JkoDataGrid.DataSource = myView;
			this.JkoDataGrid.Select();
			this.JkoDataGrid.ReadOnly = true;

			// 検索リストの初期選択リンクを設定
			if( m_tbl.Rows.Count > 0 )
				m_CurLinkCode = m_tbl.Rows[ this.JkoDataGrid.CurrentCell.RowNumber ]["EL"].ToString();
			// The city overloads run after this body, so they can overwrite this default.
			this.m_SelectCityCode = m_RsnCommon.EditCityCode;

			SetButtonStyle();

			// In check mode the city selector is hidden, the check button is shown, and the mouse
			// wheel moves the selected row.
			if( mode == FormMode.CheckAttr )
			{
				this.btnCheckAttr.Visible = true;
				this.cboCity.Visible = false;
				this.label1.Visible = false;

				this.AutoScroll = true;

				this.MouseWheel += new MouseEventHandler(frmListJko_MouseWheel);

				myView.Sort = "JkoNo";
			}
		}
		/// <summary>
		/// Runs after the main constructor, so CityCode replaces the EditCityCode default.
		/// </summary>
		public frmListJko(CRsnCommon cmn, CJkoData data, DataTable tbl, int CityCode, FormMode mode) : this( cmn, data, tbl, mode )
		{
			m_SelectCityCode = CityCode;
		}

		/// <summary>
		/// Enables the four action buttons only when the table has rows. It is called again after a
		/// city reload because the new table may be empty. BtnClose is never disabled.
		/// </summary>
		private void SetButtonStyle()
		{
			if(0 < m_tbl.Rows.Count)
			{
				btnCheckAttr.Enabled = true;
				Printbtn.Enabled = true;
				btnDispAtt.Enabled = true;
				btnDispmap.Enabled = true;
			}
			else
			{
				btnCheckAttr.Enabled = false;
				Printbtn.Enabled = false;
				btnDispAtt.Enabled = false;
				btnDispmap.Enabled = false;
			}
		}

		public frmListJko(CRsnCommon cmn, CJkoData data, DataTable tbl, bool citylistflg, FormMode mode) : this( cmn, data, tbl, mode )
		{

			if(citylistflg)
			{
				//MAP市区町村リスト作成
				ArrayList CityList = CRsnAttCmn.GetSelectCityList(cmn);

				// コンボボックスにデータセット
				CRsnAttCmn.SetCmbBoxSelectCityList(cboCity,CityList);

				this.m_SelectCityCode = cmn.EditCityCode;
				// SelectedValue is set before the change handler is attached, so this first
				// assignment does not trigger a reload.
				cboCity.SelectedValue = m_SelectCityCode.ToString();

				// コンボ変更イベント宣言
				cboCity.SelectedValueChanged +=new EventHandler(cboCity_SelectedValueChanged);
				cboCity.KeyPress+= new KeyPressEventHandler(cboCity_KeyPress);

				// Shifts the grid down 32 px and shortens it by 32 px to make room for the combo
				// at the top.
				JkoDataGrid.Location = new Point( JkoDataGrid.Location.X, JkoDataGrid.Location.Y + 32);
				JkoDataGrid.Size = new Size( JkoDataGrid.Size.Width, JkoDataGrid.Size.Height - 32);

				if( m_FormMode == FormMode.CheckAttr )
				{
					// In check mode the combo is hidden, so the 32 px shift is undone and the net
					// change is zero.
					JkoDataGrid.Location = new Point( JkoDataGrid.Location.X, JkoDataGrid.Location.Y - 32);
					JkoDataGrid.Size = new Size( JkoDataGrid.Size.Width, JkoDataGrid.Size.Height + 32);
				}
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
		/// デザイナ サポートに必要なメソッドです。コード エディタでこのメソッドの内容を変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnDispAtt = new System.Windows.Forms.Button();
			this.btnDispmap = new System.Windows.Forms.Button();
			this.BtnClose = new System.Windows.Forms.Button();
			this.JkoDataGrid = new System.Windows.Forms.DataGrid();
			this.Printbtn = new System.Windows.Forms.Button();
			this.cboCity = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnCheckAttr = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.JkoDataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// btnDispAtt
			// 
			this.btnDispAtt.BackColor = System.Drawing.SystemColors.Control;
			this.btnDispAtt.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnDispAtt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnDispAtt.Location = new System.Drawing.Point(184, 248);
			this.btnDispAtt.Name = "btnDispAtt";
			this.btnDispAtt.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnDispAtt.Size = new System.Drawing.Size(118, 25);
			this.btnDispAtt.TabIndex = 5;
			this.btnDispAtt.Text = "状況類似地域属性";
			this.btnDispAtt.Click += new System.EventHandler(this.btnDispAtt_Click);
			// 
			// btnDispmap
			// 
			this.btnDispmap.BackColor = System.Drawing.SystemColors.Control;
			this.btnDispmap.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnDispmap.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnDispmap.Location = new System.Drawing.Point(304, 248);
			this.btnDispmap.Name = "btnDispmap";
			this.btnDispmap.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnDispmap.Size = new System.Drawing.Size(76, 25);
			this.btnDispmap.TabIndex = 4;
			this.btnDispmap.Text = "地図表示";
			this.btnDispmap.Click += new System.EventHandler(this.btnDispmap_Click);
			// 
			// BtnClose
			// 
			this.BtnClose.BackColor = System.Drawing.SystemColors.Control;
			this.BtnClose.Cursor = System.Windows.Forms.Cursors.Default;
			this.BtnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.BtnClose.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BtnClose.Location = new System.Drawing.Point(384, 248);
			this.BtnClose.Name = "BtnClose";
			this.BtnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.BtnClose.Size = new System.Drawing.Size(78, 25);
			this.BtnClose.TabIndex = 8;
			this.BtnClose.Text = "閉じる";
			this.BtnClose.Click += new System.EventHandler(Btn_Close_Click);
			// 
			// JkoDataGrid
			// 
			this.JkoDataGrid.CaptionVisible = false;
			this.JkoDataGrid.DataMember = "";
			this.JkoDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.JkoDataGrid.Location = new System.Drawing.Point(8, 8);
			this.JkoDataGrid.Name = "JkoDataGrid";
			this.JkoDataGrid.Size = new System.Drawing.Size(464, 232);
			this.JkoDataGrid.TabIndex = 9;
			this.JkoDataGrid.CurrentCellChanged += new System.EventHandler(this.JkoDataGrid_CurrentCellChanged);
			// 
			// Printbtn
			// 
			this.Printbtn.BackColor = System.Drawing.SystemColors.Control;
			this.Printbtn.Cursor = System.Windows.Forms.Cursors.Default;
			this.Printbtn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Printbtn.Location = new System.Drawing.Point(104, 248);
			this.Printbtn.Name = "Printbtn";
			this.Printbtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Printbtn.Size = new System.Drawing.Size(78, 25);
			this.Printbtn.TabIndex = 10;
			this.Printbtn.Text = "リスト印刷";
			this.Printbtn.Click += new System.EventHandler(this.Printbtn_Click);
			// 
			// cboCity
			// 
			this.cboCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCity.Location = new System.Drawing.Point(96, 8);
			this.cboCity.Name = "cboCity";
			this.cboCity.Size = new System.Drawing.Size(136, 20);
			this.cboCity.TabIndex = 16;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 16);
			this.label1.TabIndex = 17;
			this.label1.Text = "市区町村名";
			// 
			// btnCheckAttr
			// 
			this.btnCheckAttr.BackColor = System.Drawing.SystemColors.Control;
			this.btnCheckAttr.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCheckAttr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCheckAttr.Location = new System.Drawing.Point(24, 248);
			this.btnCheckAttr.Name = "btnCheckAttr";
			this.btnCheckAttr.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnCheckAttr.Size = new System.Drawing.Size(76, 25);
			this.btnCheckAttr.TabIndex = 18;
			this.btnCheckAttr.Text = "属性チェック";
			this.btnCheckAttr.Click += new System.EventHandler(this.btnCheckAttr_Click);
			// 
			// frmListJko
			// 
			this.AcceptButton = this.btnDispmap;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.BtnClose;
			this.ClientSize = new System.Drawing.Size(484, 279);
			this.ControlBox = false;
			this.Controls.Add(this.btnCheckAttr);
			this.Controls.Add(this.JkoDataGrid);
			this.Controls.Add(this.cboCity);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Printbtn);
			this.Controls.Add(this.btnDispmap);
			this.Controls.Add(this.BtnClose);
			this.Controls.Add(this.btnDispAtt);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmListJko";
			this.ShowInTaskbar = false;
			this.Text = "状況類似地域属性リスト";
			this.Load += new System.EventHandler(this.frmListJko_Load);
			((System.ComponentModel.ISupportInitialize)(this.JkoDataGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// グリッドデータ変更
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataView1_ListChanged(object sender, ListChangedEventArgs e)
		{
		}

		//
		// 閉じるボタン押下イベント
		private void Btn_Close_Click(object sender, System.EventArgs e)
		{
			// Detaches the cell-change handler before disposing the grid, then calls ClearFillMap
			// on the same CDataListCommon that JumpFillMap uses.
			this.JkoDataGrid.CurrentCellChanged -= new System.EventHandler(this.JkoDataGrid_CurrentCellChanged);
			this.JkoDataGrid.Dispose();
			m_DataListCommon.ClearFillMap( true );

			this.Close();
		}

		/// <summary>
		/// 状況類似地域属性表示
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDispAtt_Click(object sender, System.EventArgs e)
		{
			// Refreshes the link code, loads attributes into the shared m_JkoData for the selected
			// city and link, and shows them read-only. Any exception in these steps is reported
			// with one fixed message.
			try
			{
				// リンクコードを取得
				GetSelectLinkCode();

				// 状況類似地域属性のセット
				m_JkoData.GetJkoData( m_SelectCityCode, m_CurLinkCode );

				// 状況類似地域属性ダイアログの表示
				frmAttJko frm = new frmAttJko( FormMode.View, m_JkoData );
				frm.ShowDialog( this );
			}
			catch
			{
				CRsnCommon.ShowErrMessage(new Exception("属性の取得に失敗しました。"));
				this.Visible = true;
			}
		}

		/// <summary>
		/// 地図表示
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDispmap_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Picks the display flag by comparing the list's city with the edit city. The flag
				// is only ever switched on, written to the environment, and followed by a layer
				// redraw.
				if( m_SelectCityCode == m_RsnCommon.EditCityCode )	// 編集都市と検索市町村が同じ場合
				{
					if( !m_RsnCommon.EnvInfo.bDispRij )
					{
						m_RsnCommon.EnvInfo.bDispRij = true;
						m_RsnCommon.EnvInfo.WriteEnvironment();

						m_RsnCommon.EditFigure.SetULayerDraw();
					}
				}
				else
				{
					if( !m_RsnCommon.EnvInfo.bDispOtherRij )
					{
						m_RsnCommon.EnvInfo.bDispOtherRij = true;
						m_RsnCommon.EnvInfo.WriteEnvironment();

						m_RsnCommon.EditFigure.SetULayerDraw();
					}
				}

				// リンクコードを取得
				GetSelectLinkCode();

				// 地図表示
				m_DataListCommon.JumpFillMap( m_CurLinkCode, this.m_SelectCityCode );
				return;
			}
			catch
			{
				// Any failure in the flag update, the link lookup or the jump ends here.
				MessageBox.Show( "地図ジャンプに失敗しました。","シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// グリッドセル変更
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void JkoDataGrid_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// リンクコードの取得
			GetSelectLinkCode();
		}

		/// <summary>
		/// リンクコードの取得
		/// </summary>
		private bool GetSelectLinkCode()
		{
			// Asks BindingContext for the grid source's manager. Current is a DataRowView, so the
			// EL value comes from the underlying row whatever the sort order. On failure it shows
			// an error, returns false, and m_CurLinkCode keeps its previous value.
			try
			{
				BindingManagerBase bmGrid;
				DataRowView drvGrid;
				DataRow drGrid;

				// リンクコードの取得
				bmGrid = JkoDataGrid.BindingContext[ JkoDataGrid.DataSource, JkoDataGrid.DataMember ];
				drvGrid = (DataRowView)bmGrid.Current;
				drGrid = (DataRow)drvGrid.Row;
				m_CurLinkCode = drGrid["EL"].ToString();

				return true;
			}
			catch
			{
				CRsnCommon.ShowErrMessage(new Exception("路線価線属性の取得に失敗しました。"));
			}
			return false;
		}

		//
		// リスト印刷
		private void Printbtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The print dialog receives the grid, the table, DataKind.Rij and the selected
				// city. It is disposed explicitly because a form shown with ShowDialog is not
				// disposed when it closes.
				frmDblistprint frmdbPrint = new frmDblistprint( JkoDataGrid, m_tbl, DataKind.Rij, m_SelectCityCode );
				frmdbPrint.ShowDialog( this );
				frmdbPrint.Dispose();
			}
			catch
			{
				CRsnCommon.ShowErrMessage(new Exception("リスト印刷に失敗しました。"));
			}
		}

		//
		// フォーム起動時
		private void frmListJko_Load(object sender, System.EventArgs e)
		{
			// The start position comes from CRsnCommon.GetLocation.
			this.Location = CRsnCommon.GetLocation();

		}

		//
		// 市区町村選択変更
		private void cboCity_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// 変わっていない
			if( (string)cboCity.SelectedValue == m_SelectCityCode.ToString("00000") )
				return;

			// 選択されている市区町村コードを記憶
			m_SelectCityCode = int.Parse((string)cboCity.SelectedValue);

			// グリッドのデータソースを取り除く
			this.JkoDataGrid.DataSource = null;
			// The handler returns early when the combo value equals m_SelectCityCode formatted as
			// five digits, so code 1234 matches "01234". Otherwise the grid is unbound and
			// DoEvents lets it repaint empty before the reload.
			Application.DoEvents();

			this.Cursor = Cursors.WaitCursor;

			// 状況類似地域リスト取得
			m_tbl = CRsnAttCmn.GetAllJkoList( "M_RUIJI", m_SelectCityCode, m_RsnCommon );

			// グリッドにデータセット
			this.JkoDataGrid.DataSource = m_tbl.DefaultView;

			// 検索リストの初期選択リンクを設定
			if( m_tbl.Rows.Count > 0 )
				m_CurLinkCode = m_tbl.Rows[ this.JkoDataGrid.CurrentCell.RowNumber ]["EL"].ToString();

			// The new table may be empty, so SetButtonStyle runs again after the cursor is
			// restored.
			this.Cursor = Cursors.Default;

			SetButtonStyle();
		}

		private void cboCity_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Marks every key press as handled, so typed characters cannot change the city
			// selection.
			e.Handled = true;
		}

		private void btnCheckAttr_Click(object sender, System.EventArgs e)
		{
			// Sets colouring mode, clears the status text, and looks up the selected link on the
			// map as a Link-type object.
			m_RsnCommon.SetMode(OpMode.DoColoring);

			this.Cursor = Cursors.WaitCursor;
			this.btnCheckAttr.Cursor = Cursors.WaitCursor;

			this.m_RsnCommon.SetMainText( "" );

			// 属性チェック処理
			CAMObject aLinkObj = new CAMObject();

			// リンクコードを取得
			GetSelectLinkCode();

			aLinkObj.LinkCode = m_CurLinkCode;
			aLinkObj.Type = FigureType.Link;      // リンクのみCheck

			// エレメント取得
			CAMObjects aLinkObjs = m_RsnCommon.MapCtrl1.GetItem( aLinkObj );
			// If the map has no such link, the method returns with colouring mode still set and
			// the status text cleared.
			if( aLinkObjs == null || aLinkObjs.Count == 0 )
			{
				this.Cursor = Cursors.Default;
				return;
			}
			aLinkObj = aLinkObjs[ 1 ];

			// 無条件でやっつける
			m_RsnCommon.EditFigure.RijProc( EditOpMode.SearchDataSuccession );

			// 処理結果を受け取りメソッド
			bool isFirstCheck = true;
			// Attaches JkoFound only when EditResultMethods has no method named
			// m_EditFigure_EditResultForAttrCheck, so repeated clicks are meant to avoid stacking
			// handlers.
			if (m_RsnCommon.EditFigure.EventCount > 0) {
				// リストからの結果待ち受けメソッドを削除
				foreach(Delegate method in m_RsnCommon.EditFigure.EditResultMethods.GetInvocationList())
				{
					if(method.Method.Name == "m_EditFigure_EditResultForAttrCheck")
					{
						isFirstCheck = false;
					}
				}
			}

			// 初回のみ登録
			if (isFirstCheck) {
				m_RsnCommon.CheckStart.JkoFound += new EventHandler(this.CheckMediator_JkoFound);
			}

			this.Cursor = Cursors.WaitCursor;

			//属性チェック
			m_RsnCommon.CheckStart.CheckAttr( aLinkObj, m_RsnCommon.EditCityCode );

			// The check just above runs against EditCityCode, not m_SelectCityCode. Then the map
			// jumps to the link.
			m_RsnCommon.MapCtrl1.JumpItem( aLinkObj );
			this.Cursor = Cursors.WaitCursor;

			m_RsnCommon.EditFigure.IsCursorKeep = true;

			// After the steps above, EditCommon must be a CEditCheckAttr. If not, an exception
			// leaves this handler uncaught.
			CEditCheckAttr rij = m_RsnCommon.EditFigure.EditCommon as CEditCheckAttr;
			if(rij == null)
				throw( new Exception("図形の取得に失敗しました。") );

			// CheckCancel is attached only while rij reports no subscribers, so the cancel handler
			// is not added twice.
			if (rij.EventCount < 1) {
				rij.CheckCancel += new EventHandler( m_RsnCommon.CheckStart.editColor_CheckCancel );
			}

			rij.SetCertify();

			m_RsnCommon.SetMapColorLight();

			// Lightens the other data layers (14, 15, 17, 18, 30, 31) so that layer 16 stands out.
			m_RsnCommon.EditFigure.SetULayerColorLight( m_RsnCommon.EditCityCode, DataKind.Rsn, 14 );
			m_RsnCommon.EditFigure.SetULayerColorLight( m_RsnCommon.EditCityCode, DataKind.Hjn, 15 );
			m_RsnCommon.EditFigure.SetULayerColorLight( m_RsnCommon.EditCityCode, DataKind.Tika, 17 );
			m_RsnCommon.EditFigure.SetULayerColorLight( m_RsnCommon.EditCityCode, DataKind.Tika, 18 );
			m_RsnCommon.EditFigure.SetULayerColorLight( m_RsnCommon.EditCityCode, DataKind.Szk, 30 );
			m_RsnCommon.EditFigure.SetULayerColorLight( m_RsnCommon.EditCityCode, DataKind.Bairitu, 31 );

			// Layer 16 is the target. It gets the light fill as a 2D gradation and a 3 px gray
			// border at alpha 64 of 255.
			m_RsnCommon.EditFigure.SetULayerColorLight( m_RsnCommon.EditCityCode, DataKind.Rij, 16 );		// 画面対象レイヤ
			m_RsnCommon.MapCtrl1.SetULayerCommonDisp( 16, UFigureType.Area, CommonDispMode.Color );
			m_RsnCommon.MapCtrl1.SetULayerFillColor( 16, UFigureType.Area, m_RsnCommon.ColorLight );
			m_RsnCommon.MapCtrl1.SetULayerFillStyle( 16, UFigureType.Area, FillStyleEnum.Gradation2D );
			m_RsnCommon.MapCtrl1.SetULayerBorderColor( 16,UFigureType.Area, Color.FromArgb( 64, Color.Gray ) );
			m_RsnCommon.MapCtrl1.SetULayerBorderWidth( 16,UFigureType.Area, 3);

			// The chosen link gets a black border. If it is a group, each text child is filled
			// black and redrawn.
			aLinkObj.BorderColor = Color.Black;
			// 複合図形ケア
			if( aLinkObj.ULayerObject is CUGroup )
			{
				// 附番図形を黒く。
				CUGroup group = aLinkObj.ULayerObject as CUGroup;
				foreach( CAMObject attNum in group.ULayerObjects.Search( UFigureType.Text ) )
				{
					attNum.FillColor = Color.Black;
					m_RsnCommon.MapCtrl1.FillItem( attNum );
				}
			}

			m_RsnCommon.MapCtrl1.FillItem( aLinkObj );
			m_RsnCommon.MapCtrl1.InvalidateCtrl();

			// The status text tells the user that a right-click cancels the check.
			m_RsnCommon.SetMainText( "右クリック：キャンセル" );

			this.Select();

			m_RsnCommon.MapCtrl1.MousePointer = Cursors.Default;
			this.Cursor = Cursors.Default;
			btnCheckAttr.Cursor = Cursors.Default;
		}

		// マウスホイールで選択行を移動
		private void frmListJko_MouseWheel(object sender, MouseEventArgs e)
		{
			// Moves the current row by -Delta/3. One notch of 120 toward the user gives +40, so
			// row 5 becomes 45. A result past the end clamps to the last row, and a negative
			// result leaves the selection unchanged.
			DataView view = this.JkoDataGrid.DataSource as DataView;
			if( view.Table == null )
				return;

			// delta
			int position = this.JkoDataGrid.CurrentRowIndex;
			int sa = -e.Delta / 3;
			position += sa;

			// CurrencyManager
			CurrencyManager cMan = (CurrencyManager)this.JkoDataGrid.BindingContext[view];

			// ratio
			if( position < view.Table.Rows.Count )
			{
				if( position > -1 )
				{
					JkoDataGrid.UnSelect(cMan.Position);
					cMan.Position = position;
					JkoDataGrid.Select( position );
				}
			}
			else
			{
				// Clamps to the last row. With 30 rows, a target of 45 becomes 29.
				int max = view.Table.Rows.Count - 1;
				JkoDataGrid.UnSelect(cMan.Position);
				cMan.Position = max;
				JkoDataGrid.Select( max );
			}
		}

		// 指定された状況類似地域行を選択
		// -> True:Found
		public bool SelectIndex( string JkoNo )
		{
			// Returns false when there is no binding context, no DataView source, or no table.
			// Otherwise it finds JkoNo in the view, selects that row and returns true.
			if(JkoDataGrid.BindingContext == null)
				return false;

			DataView view = this.JkoDataGrid.DataSource as DataView;
			if( view == null )
				return false;
			if( view.Table == null )
				return false;

			// CurrencyManager
			CurrencyManager cMan = (CurrencyManager)this.JkoDataGrid.BindingContext[view];
		
			// 行No.を取得
			int vInd = 0;
			// Find returns the row index in the sorted view, or -1 when no row's JkoNo equals the
			// string.
			vInd = view.Find( JkoNo );
			if( vInd == -1 )
				return false;

			// ratio
			JkoDataGrid.UnSelect(cMan.Position);
			cMan.Position = vInd;
			JkoDataGrid.Select(vInd);

			return true;
		}

		// 属性チェック探し
		private void CheckMediator_JkoFound(object sender, EventArgs e)
		{
			// Raised by CheckStart. Only a CAttrCheckStart sender is handled, and its ActiveJkoNum
			// selects the matching list row.
			CAttrCheckStart start = sender as CAttrCheckStart;
			if( start == null )
				return;

			SelectIndex(start.ActiveJkoNum);
		}
	}

	/// <summary>
	/// frmInputNum の概要の説明です。
	/// </summary>
	public class frmInputNum : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the text shown when the dialog loads and the accepted number after OK.
		/// </summary>
		private string m_strText;
		private CJkoData		m_JkoData;		// 状況類似地域属性クラス
		private CRsnCommon m_RsnCommon;

		/// <summary>
		/// Numbers treated as already in use. Input matching any of them is rejected.
		/// </summary>
		private ArrayList		m_strNumsOn;	// オンメモリ既登録番号リスト
		/// <summary>
		/// Numbers that exist in stored data but may be reused. A match here overrides the
		/// existence check.
		/// </summary>
		private ArrayList		m_strNumsOff;	// オフメモリ既登録番号リスト
		private System.Windows.Forms.Label lblMsg;
		private System.Windows.Forms.TextBox txtNum;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmInputNum( CRsnCommon RsnCommon )
		{
			InitializeComponent();

			m_strText = "";
			this.m_RsnCommon = RsnCommon;
			// A separate CJkoData built from EditFigure, used only for the IsExistNum lookup.
			m_JkoData = new CJkoData( m_RsnCommon.EditFigure );
		}

		/// <summary>
		/// 使用されているリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.lblMsg = new System.Windows.Forms.Label();
			this.txtNum = new System.Windows.Forms.TextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblMsg
			// 
			this.lblMsg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblMsg.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblMsg.Location = new System.Drawing.Point(8, 8);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new System.Drawing.Size(400, 32);
			this.lblMsg.TabIndex = 0;
			this.lblMsg.Text = "状況類似地域番号を入力して下さい。";
			this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtNum
			// 
			this.txtNum.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtNum.Location = new System.Drawing.Point(8, 48);
			this.txtNum.MaxLength = 25;
			this.txtNum.Name = "txtNum";
			this.txtNum.Size = new System.Drawing.Size(400, 23);
			this.txtNum.TabIndex = 1;
			this.txtNum.Text = "";
			this.txtNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNum_KeyPress);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(328, 80);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "キャンセル";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(240, 80);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 24);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// frmInputNum
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(416, 111);
			this.ControlBox = false;
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.txtNum);
			this.Controls.Add(this.lblMsg);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmInputNum";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "状況類似地域番号入力";
			this.Load += new System.EventHandler(this.frmInputNum_Load);
			this.ResumeLayout(false);

		}
		#endregion

		//
		// パブリックプロパティ

		public string InputText
		{
			get { return m_strText; }
			set { m_strText = value; }
		}
		// オンメモリ既登録番号リスト
		public ArrayList StrNumsOn
		{
			get { return m_strNumsOn; }
			set { m_strNumsOn = value; }
		}
		// オフメモリ既登録番号リスト
		public ArrayList StrNumsOff
		{
			get { return m_strNumsOff; }
			set { m_strNumsOff = value; }
		}

		//
		// フォームロード
		//
		private void frmInputNum_Load(object sender, System.EventArgs e)
		{
			// input text
			txtNum.Text = m_strText;

			// Focuses the text box so the user can type immediately.
			txtNum.Select();
		}

		//
		// OKボタン押下イベント
		//
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Empty input is ignored and the dialog stays open.
			if( txtNum.Text.Length < 1 )
				return;

			// WKへセットしない
			if( !CRsnAttCmn.CheckStringSpace( txtNum.Text ) )
			{
				// The dialog stays open after this message, and the text is not uppercased or
				// stored.
				MessageBox.Show( "状況類似地域番号に空白は入力できません。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
				return;
			}

			//入力値を大文字に統一
			txtNum.Text = txtNum.Text.ToUpper();

			// オンメモリ既登録番号リストとの照合
			if( m_strNumsOn != null )
			{
				// Comparison happens after uppercasing, so an entry of "a12" is checked as "A12".
				foreach( string strOn in m_strNumsOn )
				{
					if( txtNum.Text == strOn )
					{
						MessageBox.Show("入力された番号は既に登録されています。" ,
							"シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Question );
						return;
					}
				}
			}

			// 入力した状況類似地域番号の存在チェック
			if( m_JkoData.IsExistNum( m_RsnCommon.EditCityCode, txtNum.Text ) )
			{
				// オフメモリ既登録番号リストとの照合
				bool bFound = false;
				// If the number exists in stored data, it is accepted only when it is also listed
				// in StrNumsOff. For example, an existing "A12" absent from StrNumsOff is
				// rejected.
				if( m_strNumsOff != null )
				{
					foreach( string strOff in m_strNumsOff )
					{
						if( txtNum.Text == strOff )
						{
							// オンメモリの番号がオフにも存在
							bFound = true;
							break;
						}
					}
				}

				// オフになければだめぽ
				if( !bFound )
				{
					MessageBox.Show( "入力された番号は既に登録されています。" ,
						"シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Question );
					return;
				}
		
			}

			// Setting DialogResult closes the modal dialog, and InputText then returns the
			// accepted number.
			m_strText = txtNum.Text;	//状況類似地域番号
			this.DialogResult = DialogResult.OK;
		}
		//
		// テキストボックスキープレスイベント 記号類
		private void txtNum_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Characters that CheckNumChar accepts pass through, and all others are discarded.
			if( CRsnAttCmn.CheckNumChar(e.KeyChar) )
			{
				return;
			}
			e.Handled = true;
		}
	}
}
