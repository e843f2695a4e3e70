/*
 * Lists the tax offices for one municipality code in a read-only grid. On selection, it narrows
 * the shared file list to the chosen office and opens frmBairitsu on it. The three-argument
 * constructor fills the grid through SetZemuList. The municipality name comes from the map view
 * table and the office code and name pairs come from R_ZEIMUSYO through CRsnCommon.GetDataTable.
 * Both are merged into a display table named DISP. The select button reads the hidden CODE column
 * of the grid's current row, and only after that does Resulut become true.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace Rsn.UIForm
{
	/// <summary>
	/// 税務署を選択するフォームです。
	/// </summary>
	public class frmListZeimu2 : System.Windows.Forms.Form
	{
		#region 定数

		#endregion
		#region メンバー変数
		private CRsnCommon					m_RsnCommon;
		/// <summary>
		/// Cleared at the start of SetZemuList and set only in the select handler; the caller reads
		/// it through Resulut after the form closes.
		/// </summary>
		private bool          m_Resulut;
		private int				m_CityCode;
		/// <summary>
		/// Passed to CutFiles with the chosen office code and then handed unchanged to frmBairitsu.
		/// </summary>
		private CBairitsuFileList	m_FileList;
		#endregion

		#region プロパティ
		public bool Resulut
		{
			get{return m_Resulut;}
		} 
		#endregion

		#region コンストラクタ
		/// <summary>
		/// Chaining to this() runs InitializeComponent first, so dataGrid1 exists before
		/// SetZemuList binds data and styles to it.
		/// </summary>
		public frmListZeimu2(CRsnCommon  RsnCommon  , int CityCode, CBairitsuFileList FileList )  : this()  
		{
			m_RsnCommon = RsnCommon;
			m_CityCode = CityCode;
			m_FileList = FileList;
			SetZemuList(CityCode);
		}

		#endregion
		#region コンストラクタ

		public frmListZeimu2()
		{

			InitializeComponent();
		}

		/// <summary>
		/// 税務署リストをセット
		/// </summary>
		/// <param name="CityCode">市町村コード</param>
		/// <returns>処理結果</returns>
		public bool SetZemuList(int CityCode)
		{
			m_Resulut = false;
			string SQL;
			OleDbDataReader dr;
			DataTable dt;
			string strCityName;
			//DB接続
			//SQL作成+ 検索実行
			using(OleDbConnection cn = new OleDbConnection(CRsnCommon.GetRsnConStr()))
			{
				using(OleDbCommand cmd = cn.CreateCommand())
				{
					cn.Open();
					// The code is padded to five digits to match the text column, e.g. 1101
					// becomes "01101"; only column 1 (市区町村名) is read afterwards.
					SQL = "SELECT 都道府県名, 市区町村名 FROM " + CRsnCommon.MapViewTblName + " WHERE CODE = '" +  CityCode.ToString("00000") + "'";
					cmd.CommandText = SQL;
					dr = cmd.ExecuteReader();
					dr.Read();
					strCityName = dr.GetString(1);
					dr.Close();
					cn.Close();
				}
			}

			// Uses the same five-digit text form of the code to select office code and name pairs
			// for this area.
			SQL = "SELECT DISTINCT CODE,NAME FROM R_ZEIMUSYO WHERE AREACODE = '" +  CityCode.ToString("00000") + "'" ;
			dt = CRsnCommon.GetDataTable(SQL, CityCode);

			//表示用DataTableの作成
			DataTable  	dispDt = new DataTable("DISP");
			dispDt.Columns.Add("CODE", typeof(string));
			dispDt.Columns.Add("市区町村名", typeof(string));
			dispDt.Columns.Add("税務署名", typeof(string));

			// Every office row gets the same municipality name, so the grid shows one line per
			// office.
			foreach(DataRow row in dt.Rows)
			{
				DataRow drdisp = dispDt.NewRow();
				drdisp["CODE"] = row["CODE"].ToString();
				drdisp["市区町村名"] = strCityName;
				drdisp["税務署名"] = row["NAME"].ToString();

				dispDt.Rows.Add(drdisp);
			}

			DataGridTableStyle tablestyle = new DataGridTableStyle();
			// The style applies only when MappingName equals the bound list name, which for a
			// DataView over dispDt is its table name "DISP".
			tablestyle.MappingName = (dispDt.TableName);

			//DataViewStyleの作成
			DataGridColumnStyle column;

			//コードカラムの作成
			column = new DataGridTextBoxColumn();
			column.MappingName = ("CODE");
			column.HeaderText = "CODE";
			// Width 0 hides the code from the user but keeps it in each row so btn_excute_Click
			// can read it.
			column.Width = 0;
			tablestyle.GridColumnStyles.Add(column);

			//市区町村名カラムの作成
			column = new DataGridTextBoxColumn();
			column.MappingName = ("市区町村名");
			column.HeaderText = "市区町村名";
			column.Width = 120;	
			column.NullText = "";
			tablestyle.GridColumnStyles.Add(column);

			//税務署名カラムの作成
			column = new DataGridTextBoxColumn();
			column.MappingName = ("税務署名");
			column.HeaderText = "税務署名";
			column.Width = 100;	
			column.NullText = "";
			tablestyle.GridColumnStyles.Add(column);


			tablestyle.SelectionBackColor = System.Drawing.Color.Yellow;
			tablestyle.SelectionForeColor = System.Drawing.Color.Black;
			tablestyle.GridLineColor = Color.RosyBrown;
		
			//dataGridに表示
			DataView dataView = new DataView(dispDt);			
			// The view forbids edits, deletes and new rows, and the grid is also set ReadOnly
			// below, so the rows stay as built here.
			dataView.AllowEdit = false;
			dataView.AllowDelete = false;
			dataView.AllowNew = false;
			
			this.dataGrid1.DataSource = dataView;
			this.dataGrid1.Select();
			this.dataGrid1.ReadOnly = true;
			this.dataGrid1.TableStyles.Add(tablestyle);
			// Only the source table is disposed; the grid stays bound to dispDt, which holds
			// copies of the needed values.
			dt.Dispose();
			return true;
		}

		#endregion

		#region Windows フォーム デザイナによって生成されたコード 
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnExcute = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// btnExcute
			// 
			this.btnExcute.BackColor = System.Drawing.SystemColors.Control;
			this.btnExcute.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnExcute.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnExcute.Location = new System.Drawing.Point(160, 96);
			this.btnExcute.Name = "btnExcute";
			this.btnExcute.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnExcute.Size = new System.Drawing.Size(56, 22);
			this.btnExcute.TabIndex = 6;
			this.btnExcute.Text = "選択";
			this.btnExcute.Click += new System.EventHandler(this.btn_excute_Click);
			// 
			// btnClose
			// 
			this.btnClose.BackColor = System.Drawing.SystemColors.Control;
			this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnClose.Location = new System.Drawing.Point(216, 96);
			this.btnClose.Name = "btnClose";
			this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnClose.Size = new System.Drawing.Size(56, 22);
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btn_Close_Click);
			// 
			// dataGrid1
			// 
			this.dataGrid1.CaptionVisible = false;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(8, 8);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.Size = new System.Drawing.Size(264, 80);
			this.dataGrid1.TabIndex = 7;
			// 
			// frmListZeimu
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(282, 123);
			this.ControlBox = false;
			this.Controls.Add(this.dataGrid1);
			this.Controls.Add(this.btnExcute);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmListZeimu";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "税務署選択";
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region イベントハンドラ

		private void btn_Close_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btn_excute_Click(object sender, System.EventArgs e)
		{
			string selCode;

			//選択行から税務署コードを取得する
			System.Windows.Forms.BindingManagerBase bm;
			// Asking the form's BindingContext with the grid's own source and member returns the
			// manager that tracks the grid's current row.
			bm = dataGrid1.BindingContext[dataGrid1.DataSource, dataGrid1.DataMember];

			System.Data.DataRowView rowView;
			// Current is a DataRowView because the grid is bound to a DataView.
			rowView = (System.Data.DataRowView) bm.Current;
			System.Data.DataRow row;
			row = rowView.Row;         
			selCode   = row["CODE"].ToString();

			// A positive count from CutFiles opens the ratio form modally on the same list; zero
			// or less shows the missing-file error instead.
			if(0 < m_FileList.CutFiles(selCode))
			{
				frmBairitsu frmBai;
				frmBai = new frmBairitsu(m_FileList);
				frmBai.ShowDialog();
				frmBai.Dispose();
				frmBai = null;
			}
			else
			{
				CRsnCommon.ShowErrMessage(new Exception("税務署属性ファイルが見つかりません。"));
			}

			// Set in both branches, so Resulut reports that a selection was made, not that files
			// were found.
			m_Resulut = true;
			Close();
		}
		#endregion

		#region コントロール
		public System.Windows.Forms.Button btnExcute;
		public System.Windows.Forms.Button btnClose;
		public System.Windows.Forms.ToolTip	ToolTip1;
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.ComponentModel.IContainer components; 
		#endregion
	
	}
}
