/*
 * Shows a read-only grid of records from a DataTable and lets the user print the list, open an
 * attribute dialog for the selected record, or jump the map to it. The grid is built in the
 * three-argument constructor, which the other two constructors run first before adding their own
 * setup. Two fields carry state between handlers: m_CurLinkCode holds the "EL" value of the
 * current row and m_SelectCityCode holds the city code that every action uses. The bool overload
 * can also add a city combo box whose change handler reloads the table for another city.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Rsn.UIForm;


namespace Rsn.UIForm
{
	/// <summary>
	/// frmListSozok の概要の説明です。
	/// </summary>
	public class frmListSozok : System.Windows.Forms.Form
	{
		public System.Windows.Forms.ToolTip ToolTip1;
		private System.Windows.Forms.DataGrid DataGrid1;
		public System.Windows.Forms.Button btnDispAtt;
		public System.Windows.Forms.Button btnDispmap;
		public System.Windows.Forms.Button BtnClose;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		//相続税路線価線データクラス
		private CRsnCommon m_RsnCommon;//データアクセスクラスオブジェクト
		/// <summary>
		/// Filled by GetSozokData for the chosen city and link code, then handed to the attribute
		/// dialog.
		/// </summary>
		private CSozokData m_AttrData;
		/// <summary>
		/// Source rows for the grid; replaced when the city changes, and its row count decides
		/// which buttons are enabled.
		/// </summary>
		private System.Data.DataTable m_tbl;
		private CDataListCommon m_DataListCommon;
		public System.Windows.Forms.Button Printbtn;
		private System.Windows.Forms.ComboBox cboCity;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// "EL" value of the grid's current row, read by the map jump and the attribute display.
		/// </summary>
		private string m_CurLinkCode;
		/// <summary>
		/// City code passed to every lookup, jump and print. It defaults to cmn.EditCityCode and is
		/// compared against it to pick which display flag to turn on.
		/// </summary>
		private int m_SelectCityCode;

		/// <summary>
		/// リストダイアログ表示
		/// </summary>
		/// <param name="cmn">共通クラス</param>
		/// <param name="data">相続税路線価線データ</param>
		/// <param name="tbl">データテーブル</param>
		public frmListSozok(CRsnCommon cmn,CSozokData data,System.Data.DataTable tbl)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			m_DataListCommon = new CDataListCommon(cmn);
			m_RsnCommon = cmn;
			m_AttrData	= data;
			m_tbl		= tbl;
		
			DataGridTableStyle tableStyle = new DataGridTableStyle();
			DataGridColumnStyle tabelcolumn0	= new DataGridTextBoxColumn();
			tabelcolumn0.MappingName	= "M_SOUZOKU.EL";//Mapping Name
			tabelcolumn0.HeaderText		= "リンクコード";//Header Text
			tabelcolumn0.NullText		= "";
			// Width 0 keeps the link code column in the style but hides it from view.
			tabelcolumn0.Width			= 0;//リンクコード
			tableStyle.GridColumnStyles.Add(tabelcolumn0);

			DataGridColumnStyle tabelcolumn1	= new DataGridTextBoxColumn();
			tabelcolumn1.MappingName	= "R_ZEIMUSYO.NAME";//Mapping Name
			tabelcolumn1.HeaderText		= "管轄税務署";//Header Text
			tabelcolumn1.Width			=100;//管轄税務署
			tabelcolumn1.NullText		= "";
			tableStyle.GridColumnStyles.Add(tabelcolumn1);

			DataGridColumnStyle tabelcolumn2	= new DataGridTextBoxColumn();
			tabelcolumn2.MappingName	= "LINKNO";//Mapping Name
			tabelcolumn2.HeaderText		= "管理番号";//Header Text
			tabelcolumn2.Width			=100;//管理番号
			tabelcolumn2.NullText		= "";
			tableStyle.GridColumnStyles.Add(tabelcolumn2);

			DataGridColumnStyle tabelcolumn3	= new DataGridTextBoxColumn();
			tabelcolumn3.MappingName	= "R_CHIKU_K.NAME";//Mapping Name
			tabelcolumn3.HeaderText		= "地区区分";//Header Text
			tabelcolumn3.Width			=100;//地区区分
			tabelcolumn3.NullText		= "";
			tableStyle.GridColumnStyles.Add(tabelcolumn3);

			DataGridColumnStyle tabelcolumn4	= new DataGridTextBoxColumn();
			tabelcolumn4.MappingName	= "ROSEN_K";//Mapping Name
			tabelcolumn4.HeaderText		= "路線価格(円/㎡)";//Header Text
			tabelcolumn4.Width			= 100;//路線価格
			tabelcolumn4.NullText		= "";
			((DataGridTextBoxColumn)tabelcolumn4).Format ="#,#";
			tableStyle.GridColumnStyles.Add(tabelcolumn4);


			tableStyle.SelectionBackColor = Color.Yellow;
			tableStyle.SelectionForeColor = Color.Black;
			tableStyle.GridLineColor	= System.Drawing.Color.RosyBrown;
			DataGrid1.TableStyles.Add(tableStyle);
			// Binds through a view sorted by LINKNO with edit, delete and add all turned off, so
			// the grid lists rows by management number and cannot change the table.
			System.Data.DataView DataSet;		
			DataSet		= new System.Data.DataView(tbl);
			DataSet.Sort="LINKNO";
			DataSet.AllowEdit	=false;
			DataSet.AllowDelete	=false;
			DataSet.AllowNew	=false;
			DataGrid1.DataSource=DataSet;
			DataGrid1.ReadOnly =true;

			// Reading CurrentCell is only attempted when there is at least one row.
			if(m_tbl.Rows.Count>0)
			{
				m_CurLinkCode =m_tbl.Rows[DataGrid1.CurrentCell.RowNumber]["EL"].ToString();
			}
			
			// 2005.10.21  地図表示中の市区町村コードの取得追加
			m_SelectCityCode = m_RsnCommon.EditCityCode;

			// データ数によるボタン制御
			SetButtonStyle();
		}

		/// <summary>
		/// データ数によるボタン制御
		/// </summary>
		private void SetButtonStyle()
		{
			// Print, attribute and map buttons are only usable when the table has rows.
			if (0 < m_tbl.Rows.Count)
			{
				// 印刷ﾎﾞﾀﾝ
				Printbtn.Enabled = true;
				btnDispAtt.Enabled = true;
				btnDispmap.Enabled = true;
			}
			else
			{
				Printbtn.Enabled = false;
				btnDispAtt.Enabled = false;
				btnDispmap.Enabled = false;
			}
		}

		/// <summary>
		/// リストダイアログ表示
		/// </summary>
		/// <param name="cmn">共通クラス</param>
		/// <param name="data">相続税路線価線データ</param>
		/// <param name="tbl">データテーブル</param>
		/// <param name="CityCode">市区町村コード</param>
		public frmListSozok(CRsnCommon cmn,CSozokData data,System.Data.DataTable tbl,int CityCode) : this(cmn,data,tbl)
		{
			// The chained constructor has already set the code from EditCityCode, so this
			// assignment replaces that default.
			m_SelectCityCode = CityCode;
		}

		/// <summary>
		/// リストダイアログ表示
		/// </summary>
		/// <param name="cmn">共通クラス</param>
		/// <param name="data">相続税路線価線データ</param>
		/// <param name="tbl">データテーブル</param>
		/// <param name="citylistflg">市区町村コンボボックス表示</param>
		public frmListSozok(CRsnCommon cmn,CSozokData data,System.Data.DataTable tbl,bool citylistflg) : this(cmn,data,tbl)
		{
			if(citylistflg)
			{
				// 現在の市区町村選択リスト取得
				System.Collections.ArrayList ary = CRsnAttCmn.GetSelectCityList(cmn);
				// 市区町村コンボボックスのセット
				CRsnAttCmn.SetCmbBoxSelectCityList(cboCity,ary);
				// The combo starts on the edit city; the handlers are attached only after the
				// value is set, so this initial selection does not trigger a reload.
				m_SelectCityCode = cmn.EditCityCode;
				cboCity.SelectedValue = m_SelectCityCode.ToString();
				// コンポーネントの追加
				this.cboCity.SelectedValueChanged +=new System.EventHandler(this.cboCity_SelectedValueChanged);
				this.cboCity.KeyPress +=new System.Windows.Forms.KeyPressEventHandler(this.cboCity_KeyPress);
				// Moves the grid down 32 pixels and shortens it by 32 so the combo row above it
				// shows while the grid's bottom edge stays in place.
				DataGrid1.Location = new Point(DataGrid1.Location.X,DataGrid1.Location.Y + 32);
				DataGrid1.Size = new Size(DataGrid1.Size.Width,DataGrid1.Size.Height - 32);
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
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnDispAtt = new System.Windows.Forms.Button();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnDispmap = new System.Windows.Forms.Button();
			this.BtnClose = new System.Windows.Forms.Button();
			this.DataGrid1 = new System.Windows.Forms.DataGrid();
			this.Printbtn = new System.Windows.Forms.Button();
			this.cboCity = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.DataGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// btnDispAtt
			// 
			this.btnDispAtt.BackColor = System.Drawing.SystemColors.Control;
			this.btnDispAtt.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnDispAtt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnDispAtt.Location = new System.Drawing.Point(216, 280);
			this.btnDispAtt.Name = "btnDispAtt";
			this.btnDispAtt.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnDispAtt.Size = new System.Drawing.Size(124, 25);
			this.btnDispAtt.TabIndex = 5;
			this.btnDispAtt.Text = "相続税路線価線属性";
			this.btnDispAtt.Click += new System.EventHandler(this.btnDispAtt_Click);
			// 
			// btnDispmap
			// 
			this.btnDispmap.BackColor = System.Drawing.SystemColors.Control;
			this.btnDispmap.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnDispmap.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnDispmap.Location = new System.Drawing.Point(344, 280);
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
			this.BtnClose.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BtnClose.Location = new System.Drawing.Point(416, 280);
			this.BtnClose.Name = "BtnClose";
			this.BtnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.BtnClose.Size = new System.Drawing.Size(78, 25);
			this.BtnClose.TabIndex = 3;
			this.BtnClose.Text = "閉じる";
			this.BtnClose.Click += new System.EventHandler(this.Btn_Close_Click);
			// 
			// DataGrid1
			// 
			this.DataGrid1.CaptionVisible = false;
			this.DataGrid1.DataMember = "";
			this.DataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.DataGrid1.Location = new System.Drawing.Point(8, 8);
			this.DataGrid1.Name = "DataGrid1";
			this.DataGrid1.Size = new System.Drawing.Size(496, 264);
			this.DataGrid1.TabIndex = 11;
			this.DataGrid1.CurrentCellChanged += new System.EventHandler(this.DataGrid1_CurrentCellChanged);
			// 
			// Printbtn
			// 
			this.Printbtn.BackColor = System.Drawing.SystemColors.Control;
			this.Printbtn.Cursor = System.Windows.Forms.Cursors.Default;
			this.Printbtn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Printbtn.Location = new System.Drawing.Point(120, 280);
			this.Printbtn.Name = "Printbtn";
			this.Printbtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Printbtn.Size = new System.Drawing.Size(80, 25);
			this.Printbtn.TabIndex = 12;
			this.Printbtn.Text = "リスト印刷";
			this.Printbtn.Click += new System.EventHandler(this.Printbtn_Click);
			// 
			// cboCity
			// 
			this.cboCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCity.Location = new System.Drawing.Point(96, 8);
			this.cboCity.Name = "cboCity";
			this.cboCity.Size = new System.Drawing.Size(136, 20);
			this.cboCity.TabIndex = 18;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 16);
			this.label1.TabIndex = 19;
			this.label1.Text = "市区町村名";
			// 
			// frmListSozok
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(509, 311);
			this.ControlBox = false;
			this.Controls.Add(this.DataGrid1);
			this.Controls.Add(this.cboCity);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Printbtn);
			this.Controls.Add(this.btnDispmap);
			this.Controls.Add(this.BtnClose);
			this.Controls.Add(this.btnDispAtt);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "frmListSozok";
			this.ShowInTaskbar = false;
			this.Text = "相続税路線価線属性リスト";
			this.Load += new System.EventHandler(this.frmListSozok_Load);
			((System.ComponentModel.ISupportInitialize)(this.DataGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		//フォームロード
		private void frmListSozok_Load(object sender, System.EventArgs e)
		{
			// The form opens at the position returned by CRsnCommon.GetLocation.
			this.Location = CRsnCommon.GetLocation();
		}

		//閉じる
		private void Btn_Close_Click(object sender, System.EventArgs e)
		{
			// The cell-change handler is detached first so that no further link-code reads happen
			// while the map fill is cleared and the form closes.
			DataGrid1.CurrentCellChanged	-= new System.EventHandler(this.DataGrid1_CurrentCellChanged);
			m_DataListCommon.ClearFillMap(true);
			this.Close();
		}

		//地図表示
		private void btnDispmap_Click(object sender, System.EventArgs e)
		{
			try
			{
				//----------------------------------------------------------------------
				//対象地区処理判別
				if (m_SelectCityCode == m_RsnCommon.EditCityCode)
				{
					//編集地区の場合
					if(!m_RsnCommon.EnvInfo.bDispSzk)
					{
						m_RsnCommon.EnvInfo.bDispSzk = true;
						m_RsnCommon.EnvInfo.WriteEnvironment();
						m_RsnCommon.EditFigure.SetULayerDraw();
					}
				}
				else
				{
					//他地区の場合
					if(!m_RsnCommon.EnvInfo.bDispOtherSzk)
					{
						m_RsnCommon.EnvInfo.bDispOtherSzk	= true;
						m_RsnCommon.EnvInfo.WriteEnvironment();
						m_RsnCommon.EditFigure.SetULayerDraw();
					}
				}

				// Refreshes the link code from the grid's current row just before the jump.
				GetSelectLinkCode();
				// 2005.10.21 市区町村を指定してジャンプ
				m_DataListCommon.JumpFillMap(m_CurLinkCode,m_SelectCityCode);
			}
			catch
			{
				// Any exception from the flag update or the jump ends up here as a single
				// information message.
				MessageBox.Show("地図ジャンプに失敗しました。","シミュレーションプログラム",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}

		//属性表示
		private void btnDispAtt_Click(object sender, System.EventArgs e)
		{
			try
			{
				//リンクコードの取得
				GetSelectLinkCode();
				// 2005.10.19 選択された市区町村コードを指定
				m_AttrData.GetSozokData(m_SelectCityCode, m_CurLinkCode);
				frmAttSozok frmAttr = new frmAttSozok(m_AttrData);
				frmAttr.ShowDialog(this);
			}
			catch
			{
				CRsnCommon.ShowErrMessage(new Exception("属性の取得に失敗しました。"));
			}
		}

		//セルカーソル位置の変更
		private void DataGrid1_CurrentCellChanged(object sender, System.EventArgs e)
		{

			GetSelectLinkCode();

		}

		/// <summary>
		/// 選択対象のリンクコードの代入
		/// </summary>
		/// <returns></returns>
		private bool GetSelectLinkCode()
		{
			try
			{
				//リンクコードの取得
				System.Windows.Forms.BindingManagerBase bmb = DataGrid1.BindingContext[DataGrid1.DataSource, DataGrid1.DataMember];
				System.Data.DataRowView rowview =  (System.Data.DataRowView)bmb.Current;
				System.Data.DataRow CurRow = rowview.Row;
				m_CurLinkCode	= CurRow["EL"].ToString();												
				return true;
			}
			catch
			{
				// On any failure a message is shown and false is returned; m_CurLinkCode keeps its
				// previous value.
				CRsnCommon.ShowErrMessage(new Exception("リンクコードの取得に失敗しました。"));
			}
			return false;
		}


		//====================================================================================
		// プロシージャ名　：　【 frmListSozok. Printbtn_Click 】
		// 名　　　　称　：　リストを印刷する
		// 関　連　付　け　：　なし
		// 引　　　　数　：　sender/イベントの引数
		//                                     e/イベントの引数
		// 戻　　り　　値　：　なし
		// 機　　　　能　：　リストを印刷する
		// 備　　　　考　　：　なし
		//====================================================================================
		private void Printbtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The print dialog receives the grid, the table and the selected city. It is
				// disposed once ShowDialog returns.
				frmDblistprint Dblistprint = new frmDblistprint(DataGrid1,m_tbl,DataKind.Szk,m_SelectCityCode);
				Dblistprint.ShowDialog(this);
				Dblistprint.Dispose();
			}
			catch
			{
				CRsnCommon.ShowErrMessage(new Exception("リスト印刷に失敗しました。"));
			}

		}

		//====================================================================================
		// プロシージャ名　：　【 frmListSozok. cboCity_SelectedValueChanged 】
		// 名　　　　称　：　対象市区町村変更イベント
		// 関　連　付　け　：　なし
		// 引　　　　数　：　sender/イベントの引数
		//                                     e/イベントの引数
		// 戻　　り　　値　：　なし
		// 機　　　　能　：　対象市区町村を変更し、データテーブルを更新し、画面を再表示する
		// 備　　　　考　　：　なし
		//====================================================================================
		private void cboCity_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// The comparison uses a five-digit zero-padded form, so code 1234 compares as "01234";
			// picking the same city returns without reloading.
			if ((string)cboCity.SelectedValue == m_SelectCityCode.ToString("00000"))
				return;
			m_SelectCityCode = int.Parse((string)cboCity.SelectedValue);

			// 再描画を防ぐためにDataSourceにNULLを設定
			DataGrid1.DataSource = null;
			Application.DoEvents();
			this.Cursor = Cursors.WaitCursor;
			// テーブルの取得
			m_tbl = CRsnAttCmn.GetAllSozokList("M_SOUZOKU", m_SelectCityCode);
			DataGrid1.DataSource = m_tbl;

			if(m_tbl.Rows.Count>0)
			{
				m_CurLinkCode =m_tbl.Rows[DataGrid1.CurrentCell.RowNumber]["EL"].ToString();
			}

			this.Cursor = Cursors.Default;
			// データ数によるボタン制御
			SetButtonStyle();
		}

		private void cboCity_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Marking each key press as handled stops typed characters from choosing an item.
			// Arrow keys do not raise KeyPress, so they still move the selection.
			e.Handled = true;
		}
	}
}
