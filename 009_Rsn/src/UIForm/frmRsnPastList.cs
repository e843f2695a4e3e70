/*
 * Shows the records of one data kind (Rsn, Hjn or Szk) in a read-only DataGrid and opens the
 * matching attribute form for the selected row. The constructor stores its arguments and applies a
 * column style for the kind. Load positions the window and binds the table through SetData, which
 * can be called again to rebind. Attbtn_Click reads the current row, chooses the mode and loader
 * from its No value, hides the list and shows the attribute form. Each attribute form's Closed
 * handler releases it and shows the list again, and closing the list closes any attribute form
 * still open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Rsn.UIForm
{
	public class frmRsnPastList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.Button btnclose;
		private System.Windows.Forms.Button Attbtn;
		private System.ComponentModel.Container components = null;

		//データの種類
		DataKind m_Kind;
		//編集レイヤIF
		CEditFigure m_EditFigure;
		//属性フォーム用のデータ
		string m_LinkCode;
		/// <summary>
		/// Table bound at Load; each SetData call replaces it with the new table.
		/// </summary>
		System.Data.DataTable m_Tb;
		//市町村コード
		int m_CityCode;
		//属性フォーム
		frmAttRsn m_frmAttrsn;
		frmAttHjn m_frmAtthjn;
		frmAttSozok m_frmAttSozok;
		//フォームの属性
		FormMode m_Mode;

		/// <summary>
		/// InitializeComponent must run first because the per-kind setting methods write to Attbtn
		/// and dataGrid1. EditFigure must be non-null, since RsnCommon is read from it.
		/// </summary>
		public frmRsnPastList(DataKind kind,CEditFigure EditFigure,System.Data.DataTable tb,FormMode mode)
		{
			InitializeComponent();

			m_Mode = mode;
			m_Kind = kind;
			m_EditFigure = EditFigure;
			m_Tb = tb;

			m_CityCode = EditFigure.RsnCommon.EditCityCode;
			
			// The kind sets the button text, the window title and the grid columns; a kind with no
			// case closes the form.
			switch(m_Kind)
			{
				case DataKind.Rsn:
					RsnSetting();
					break;
				case DataKind.Hjn:
					HjnSettting();
					break;
				case DataKind.Szk:
					SzkSettting();
					break;
				default:
					this.Close();
					break;

			}
		}

		private void SzkSettting()
		{
			Attbtn.Text = "路線価線属性";
			this.Text = "相続税路線価線リスト";
			System.Windows.Forms.DataGridTableStyle dgStyleSozok = new System.Windows.Forms.DataGridTableStyle();
			// 背景色を指定する。
			dgStyleSozok.SelectionBackColor = System.Drawing.Color.Yellow;
			dgStyleSozok.SelectionForeColor = System.Drawing.Color.Black;
			dgStyleSozok.BackColor = System.Drawing.Color.White;
			
			System.Windows.Forms.DataGridTextBoxColumn Column1 = new System.Windows.Forms.DataGridTextBoxColumn();
			Column1.TextBox.BackColor = Color.White;
			System.Windows.Forms.DataGridTextBoxColumn Column2 = new System.Windows.Forms.DataGridTextBoxColumn();
			Column2.TextBox.BackColor = Color.White;
			System.Windows.Forms.DataGridTextBoxColumn Column3 = new System.Windows.Forms.DataGridTextBoxColumn();
			Column3.TextBox.BackColor = Color.White;
			System.Windows.Forms.DataGridTextBoxColumn Column4 = new System.Windows.Forms.DataGridTextBoxColumn();
			Column4.TextBox.BackColor = Color.White;

			// Each MappingName must equal a column name in the bound table, or that grid column
			// shows no data.
			Column1.MappingName= "データNo";
			Column1.HeaderText = "データNo";
			Column1.Width = 100;
			dgStyleSozok.GridColumnStyles.Add(Column1);

			Column2.MappingName = "LINKNO";
			Column2.HeaderText = "管理番号";
			Column2.NullText = "";
			Column2.Width = 100;
			dgStyleSozok.GridColumnStyles.Add(Column2);

			Column3.MappingName= "管轄税務署";
			Column3.HeaderText = "管轄税務署";
			Column3.Width = 80;
			Column3.NullText = "";
			dgStyleSozok.GridColumnStyles.Add(Column3);

			Column4.MappingName= "ROSEN_K";
			Column4.HeaderText = "価格(円/㎡)";
			Column4.Width = 100;
			Column4.NullText = "";
			// Custom format "#,#" adds thousands separators, so 1234567 shows as 1,234,567, while
			// a value of 0 shows as an empty cell.
			Column4.Format = "#,#";
			dgStyleSozok.GridColumnStyles.Add(Column4);

			// 列フォーマットスタイルを持った、テーブルフォーマットスタイルをDataGridに追加する。
			dataGrid1.TableStyles.Add(dgStyleSozok);
		}
		/// <summary>
		/// Same layout as the Szk style, but column 2 is the standard lot number and column 3 reads
		/// the 項目 column.
		/// </summary>
		private void HjnSettting()
		{
			Attbtn.Text = "標準宅地属性";
			this.Text = "標準宅地属性リスト";
			System.Windows.Forms.DataGridTableStyle dgStyleHjn = new System.Windows.Forms.DataGridTableStyle();
			// 背景色を指定する。
			dgStyleHjn.SelectionBackColor = System.Drawing.Color.Yellow;
			dgStyleHjn.SelectionForeColor = System.Drawing.Color.Black;
			dgStyleHjn.BackColor = System.Drawing.Color.White;
			
			System.Windows.Forms.DataGridTextBoxColumn Column1 = new System.Windows.Forms.DataGridTextBoxColumn();
			Column1.TextBox.BackColor = Color.White;
			System.Windows.Forms.DataGridTextBoxColumn Column2 = new System.Windows.Forms.DataGridTextBoxColumn();
			Column2.TextBox.BackColor = Color.White;
			System.Windows.Forms.DataGridTextBoxColumn Column3 = new System.Windows.Forms.DataGridTextBoxColumn();
			Column3.TextBox.BackColor = Color.White;
			System.Windows.Forms.DataGridTextBoxColumn Column4 = new System.Windows.Forms.DataGridTextBoxColumn();
			Column4.TextBox.BackColor = Color.White;

			Column1.MappingName= "データNo";
			Column1.HeaderText = "データNo";
			Column1.Width = 100;
			dgStyleHjn.GridColumnStyles.Add(Column1);

			Column2.MappingName = "標準宅地番号";
			Column2.HeaderText = "標準宅地番号";
			Column2.NullText = "";
			Column2.Width = 100;
			dgStyleHjn.GridColumnStyles.Add(Column2);

			Column3.MappingName= "項目";
			Column3.HeaderText = "基準・標準宅地";
			Column3.Width = 80;
			Column3.NullText = "";
			dgStyleHjn.GridColumnStyles.Add(Column3);

			Column4.MappingName= "価格";
			Column4.HeaderText = "価格(円/㎡)";
			Column4.Width = 100;
			Column4.NullText = "";
			Column4.Format = "#,#";
			dgStyleHjn.GridColumnStyles.Add(Column4);

			// 列フォーマットスタイルを持った、テーブルフォーマットスタイルをDataGridに追加する。
			dataGrid1.TableStyles.Add(dgStyleHjn);
		}
		/// <summary>
		/// Same layout as the other kinds, and it also turns off grid sorting when the form is
		/// built.
		/// </summary>
		private void RsnSetting()
		{
			Attbtn.Text = "路線価線属性";
			this.Text = "路線価線属性リスト";
			System.Windows.Forms.DataGridTableStyle dgStyleRsn = new System.Windows.Forms.DataGridTableStyle();
			// 背景色を指定する。
			dgStyleRsn.SelectionBackColor = System.Drawing.Color.Yellow;
			dgStyleRsn.SelectionForeColor = System.Drawing.Color.Black;
			dgStyleRsn.BackColor = System.Drawing.Color.White;
			
			System.Windows.Forms.DataGridTextBoxColumn Column1 = new System.Windows.Forms.DataGridTextBoxColumn();
			Column1.TextBox.BackColor = Color.White;
			System.Windows.Forms.DataGridTextBoxColumn Column2 = new System.Windows.Forms.DataGridTextBoxColumn();
			Column2.TextBox.BackColor = Color.White;
			System.Windows.Forms.DataGridTextBoxColumn Column3 = new System.Windows.Forms.DataGridTextBoxColumn();
			Column3.TextBox.BackColor = Color.White;
			System.Windows.Forms.DataGridTextBoxColumn Column4 = new System.Windows.Forms.DataGridTextBoxColumn();
			Column4.TextBox.BackColor = Color.White;

			Column1.MappingName= "データNo";
			Column1.HeaderText = "データNo";
			Column1.Width = 100;
			dgStyleRsn.GridColumnStyles.Add(Column1);

			Column2.MappingName = "路線番号";
			Column2.HeaderText = "路線価番号";
			Column2.NullText = "";
			Column2.Width = 100;
			dgStyleRsn.GridColumnStyles.Add(Column2);

			Column3.MappingName= "項目";
			Column3.HeaderText = "街路種別";
			Column3.Width = 80;
			Column3.NullText = "";
			dgStyleRsn.GridColumnStyles.Add(Column3);

			Column4.MappingName= "路線価格";
			Column4.HeaderText = "路線価格(円/㎡)";
			Column4.Width = 100;
			Column4.NullText = "";
			Column4.Format = "#,#";
			dgStyleRsn.GridColumnStyles.Add(Column4);

			// 列フォーマットスタイルを持った、テーブルフォーマットスタイルをDataGridに追加する。
			dataGrid1.TableStyles.Add(dgStyleRsn);

			// 設定表で路線価線と街路が2つあり、表示位置でのソートを避けるためソートを固定。
			dataGrid1.AllowSorting = false;
		}

		/// <summary>
		/// Closes any open attribute form first, so no form stays open for a row of the old table,
		/// then binds the new table through a view.
		/// </summary>
		public void SetData(System.Data.DataTable tb)
		{
			if(m_frmAttrsn!=null)
			{
				m_frmAttrsn.Close();
			}
			if(m_frmAtthjn!=null)
			{
				m_frmAtthjn.Close();
			}
			if(m_frmAttSozok!=null)
			{
				m_frmAttSozok.Close();
			}
			m_Tb = tb;
			// The view blocks edit, delete and new rows, so the grid shows no blank append row and
			// cannot change the table.
			System.Data.DataView  tbView = new DataView(tb);
			tbView.AllowEdit = false;

			tbView.AllowDelete = false;
			tbView.AllowNew = false;
			// 設定表で路線価線と街路が2つあり、表示位置でのソートを避けるためソートを固定。
			tbView.ApplyDefaultSort = false;
			dataGrid1.DataSource = tbView;
			dataGrid1.Select();

			// Set here for every kind, not only Rsn, so each rebinding keeps rows in table order.
			dataGrid1.AllowSorting = false;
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
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.btnclose = new System.Windows.Forms.Button();
			this.Attbtn = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGrid1
			// 
			this.dataGrid1.CaptionBackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.dataGrid1.CaptionVisible = false;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(8, 8);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.Size = new System.Drawing.Size(496, 136);
			this.dataGrid1.TabIndex = 0;
			// 
			// btnclose
			// 
			this.btnclose.Location = new System.Drawing.Point(416, 152);
			this.btnclose.Name = "btnclose";
			this.btnclose.Size = new System.Drawing.Size(80, 24);
			this.btnclose.TabIndex = 1;
			this.btnclose.Text = "閉じる";
			this.btnclose.Click += new System.EventHandler(this.btnclose_Click);
			// 
			// Attbtn
			// 
			this.Attbtn.Location = new System.Drawing.Point(288, 152);
			this.Attbtn.Name = "Attbtn";
			this.Attbtn.Size = new System.Drawing.Size(120, 24);
			this.Attbtn.TabIndex = 2;
			this.Attbtn.Text = "属性";
			this.Attbtn.Click += new System.EventHandler(this.Attbtn_Click);
			// 
			// frmRsnPastList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(506, 183);
			this.ControlBox = false;
			this.Controls.Add(this.Attbtn);
			this.Controls.Add(this.btnclose);
			this.Controls.Add(this.dataGrid1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRsnPastList";
			this.ShowInTaskbar = false;
			this.Text = "frmRsnPastList";
			this.Load += new System.EventHandler(this.frmRsnPastList_Load);
			this.Closed += new System.EventHandler(this.frmRsnPastList_Closed);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void btnclose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Load binds the constructor's table for the first time; later rebinding goes through
		/// SetData.
		/// </summary>
		private void frmRsnPastList_Load(object sender, System.EventArgs e)
		{
			Location = CRsnCommon.GetLocation();
			SetData(m_Tb);
		}

		/// <summary>
		/// 属性ボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Attbtn_Click(object sender, System.EventArgs e)
		{
			string linkCode,mdb;
			int no;
			FormMode mode = m_Mode;

			// Gives the grid's current position in its bound view; Count 0 means an empty table,
			// so nothing opens.
			System.Windows.Forms.BindingManagerBase bManager = dataGrid1.BindingContext[dataGrid1.DataSource,dataGrid1.DataMember];
			if(bManager.Count == 0)
			{
				return;
			}
			System.Data.DataRowView curRowView = (DataRowView)bManager.Current;

			DataRow curRow = curRowView.Row;
			// The table must also hold EL, 名前 and No columns, though the grid does not show them.
			// No must hold a boxed int, or the cast throws.
			linkCode = curRow["EL"].ToString();
			mdb = curRow["名前"].ToString();
			no = (int)curRow["No"];

			// Example: with m_Mode passed in and No = 0, m_Mode is kept; with No = 3, the form
			// opens view-only.
			if(no!=0)
			{
				mode = FormMode.OnlyView;
			}

			switch(m_Kind)
			{
				case DataKind.Rsn:
					frmAttRsnOpen(linkCode,mdb,mode,no);
					break;
				case DataKind.Hjn:
					frmAttHjnOpen(linkCode,mdb,mode,no);
					break;
				case DataKind.Szk:
					frmAttSzkOpen(linkCode,mdb,mode,no);
					break;
				default:
					this.Close();
					break;
			}
		}

		/// <summary>
		/// Loads the data before the list is hidden, so on failure an error shows, the list stays
		/// visible and no form opens. No = 0 uses GetRsnDataMdb and any other No uses
		/// GetRsnReferDataMdb.
		/// </summary>
		private void frmAttRsnOpen(string linkCode,string mdb,FormMode mode,int no)
		{
			CRsnData RsnData = new CRsnData(m_EditFigure);
			try
			{
				if(no==0)
				{
					RsnData.GetRsnDataMdb(linkCode,mdb);
				}
				else
				{
					RsnData.GetRsnReferDataMdb(linkCode,mdb);
				}
			}
			catch
			{
				CRsnCommon.ShowErrMessage(new Exception("路線価線属性の取得に失敗しました。"));
				return;
			}

			// The list hides while the attribute form is open. The attribute form is modeless and
			// owned by the list, and its Closed handler shows the list again.
			this.Visible = false;
			m_frmAttrsn = new frmAttRsn(mode,RsnData);
			m_frmAttrsn.Closed +=new EventHandler(m_frmAttrsn_Closed);
			m_frmAttrsn.Owner = this;
			m_frmAttrsn.Show();
		}

		/// <summary>
		/// Unhooks, disposes and nulls the field before showing the list, so a later SetData or
		/// list close finds no open form.
		/// </summary>
		private void m_frmAttrsn_Closed(object sender, System.EventArgs e)
		{
			m_frmAttrsn.Closed -=new EventHandler(m_frmAttrsn_Closed);
			m_frmAttrsn.Dispose();
			m_frmAttrsn=null;

			this.Visible = true;
		}

		/// <summary>
		/// Works like frmAttRsnOpen, using GetHjnDataMdb for No = 0 and GetHjnReferDataMdb
		/// otherwise.
		/// </summary>
		private void frmAttHjnOpen(string linkCode,string mdb,FormMode mode,int no)
		{
			CHjnData HjnData = new CHjnData(m_EditFigure);

			try
			{
				if(no==0)
				{
					HjnData.GetHjnDataMdb(linkCode,mdb);
				}
				else
				{
					HjnData.GetHjnReferDataMdb(linkCode,mdb);
				}
			}
			catch
			{
				CRsnCommon.ShowErrMessage(new Exception("路線価線属性の取得に失敗しました。"));
				return;
			}

			this.Visible = false;
			m_frmAtthjn = new frmAttHjn(mode,HjnData);
			m_frmAtthjn.Closed +=new EventHandler(m_frmAtthjn_Closed);
			m_frmAtthjn.Owner = this;
			m_frmAtthjn.Show();
		}
		private void m_frmAtthjn_Closed(object sender, System.EventArgs e)
		{
			m_frmAtthjn.Closed -=new EventHandler(m_frmAtthjn_Closed);
			m_frmAtthjn.Dispose();
			m_frmAtthjn=null;

			this.Visible = true;
		}

		/// <summary>
		/// Unlike the other two kinds, the Szk form is built without a mode argument, so the mode
		/// chosen in Attbtn_Click does not reach it.
		/// </summary>
		private void frmAttSzkOpen(string linkCode,string mdb,FormMode mode,int no)
		{
			CSozokData szkData = new CSozokData(m_EditFigure);
			
			try
			{
				if(no==0)
				{
					szkData.GetSozokDataMdb(linkCode,mdb);
				}
				else
				{
					szkData.GetSozokDataMdb(linkCode,mdb);
				}
			}
			catch
			{
				CRsnCommon.ShowErrMessage(new Exception("路線価線属性の取得に失敗しました。"));
				return;
			}

			this.Visible = false;
			m_frmAttSozok = new frmAttSozok(szkData);
			m_frmAttSozok.Closed +=new EventHandler(m_frmAttSozok_Closed);
			m_frmAttSozok.Owner = this;
			m_frmAttSozok.Show();
		}

		private void m_frmAttSozok_Closed(object sender, System.EventArgs e)
		{
			m_frmAttSozok.Closed -=new EventHandler(m_frmAttSozok_Closed);
			m_frmAttSozok.Dispose();
			m_frmAttSozok=null;

			this.Visible = true;
		}

		/// <summary>
		/// Closing the list closes any attribute form still open; that form's own Closed handler
		/// then disposes it and clears its field.
		/// </summary>
		private void frmRsnPastList_Closed(object sender, System.EventArgs e)
		{
			if(m_frmAttrsn!=null)
			{
				m_frmAttrsn.Close();
			}
			if(m_frmAtthjn!=null)
			{
				m_frmAtthjn.Close();
			}
			if(m_frmAttSozok!=null)
			{
				m_frmAttSozok.Close();
			}
		}
	}
}
