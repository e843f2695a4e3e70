/*
 * A dialog for editing the list of pricing-factor tables of one kind, where the kind is chosen by
 * the text of the menu item that opened it. The constructor picks a CPricingManager and a grid
 * table style from that text, loads ListTable through the manager and binds it to the grid, hiding
 * the code columns 0 and 2. Entering or clicking column 3 opens a frmSetFactor picker, which
 * writes both the item text and its code. The create button saves the list and edits a copied
 * detail table in frmFactDetails, and delete drops the detail table and removes the row's records.
 * Save checks every row, updates M_要因 for modified rows, stores the list and commits m_Factor's
 * transaction, while cancel rolls that transaction back.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

using Rsn.Factor;

namespace Rsn.UIForm
{
	/// <summary>
	/// Summary description for frmSetFactorCode.
	/// </summary>
	public class frmSetFactorCode :System.Windows.Forms.Form
	{
        /// <summary>
        /// The factor object handed in by the caller. It supplies the connection, transaction,
        /// adapters and condition lookup, and this form disposes it.
        /// </summary>
        CPricingFactor	    m_Factor;
		/// <summary>
		/// Lookup of condition categories filled from m_Factor and used as the picker's source. Its
		/// rows are addressed by index and read through the columns "項目" and "CODE".
		/// </summary>
		DataTable  m_comboSorce;
		private System.Data.OleDb.OleDbDataAdapter daFactor;
		private System.Data.OleDb.OleDbConnection conFactor;
		private System.Data.OleDb.OleDbCommand cmdSelect;
		private DSFactor dsFactor;
		private System.Data.OleDb.OleDbCommand cmdCreateTable;
		CRsnCommon		m_Cmn;
		/// <summary>
		/// Keyed by a row's table number (column 0), with the detail table name as the value. A row
		/// whose number is present here cannot be deleted.
		/// </summary>
		IDictionary		m_ChangedTBLName;
		/// <summary>
		/// Created in the constructor for one factor type. It owns ListTable and the Suffix that,
		/// appended to a row's number, names that row's detail table.
		/// </summary>
		CPricingManager m_mngr;
		int m_CurrentRowIndex;

		/// <summary>
		/// テーブルの取得
		/// </summary>
		public DataTable ListTable{
			// Delegates to the manager, so it is usable only after the constructor has assigned
			// m_mngr.
			get{ return m_mngr.ListTable;}
		}
		public int CurrentActiveRowIndex{
			get { return m_CurrentRowIndex; }
		}
		
		private System.Windows.Forms.DataGrid grdFactorList;
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="fac">ページ設定クラスのコピー</param>
		/// <param name="Cmn">路線価共通クラス</param>
		public frmSetFactorCode(MenuItem sender,CPricingFactor fac ,CRsnCommon Cmn)
		{
			//
			// Windows フォーム デザイナ必須のコンストラクタです。
			//
			InitializeComponent();
			// Hashtable's indexer returns null for a missing key, and the cell-change handler
			// relies on that to decide whether deletion is allowed.
			m_ChangedTBLName = new System.Collections.Hashtable();
			m_Cmn = Cmn;
			m_Factor = fac;
        new DSFactor();
			AcceptButton = btnSave;
			DataGridTableStyle ts = new DataGridTableStyle();
			Text = "価格形成要因設定 ";
			// The menu caption selects the factor type, the style's mapping name and the title
			// suffix. A caption that matches none of the four cases leaves m_mngr null, so the
			// ListTable access below throws.
			switch( sender.Text)
			{
				case "マトリックス型(項目)(&C)":
					ts.MappingName = "M_要因コード";
					Text += "マトリックス型(項目)";
					m_mngr = new CPricingManager(EFactorType.MtrxCode);
					break;
				case "マトリックス型(数値)(&N)":
					ts.MappingName = "M_要因数値";
					m_mngr = new CPricingManager(EFactorType.MtrxNmbr);
					Text += "マトリックス型(数値)";
					break;
				case "直接格差率(&L)":
					ts.MappingName = "M_直接格差率";
					m_mngr = new CPricingManager(EFactorType.DrctDiff);
					Text += "直接格差率";
					break;
				case "連続量型(&S)":
					ts.MappingName = "M_要因計算";
					m_mngr = new CPricingManager(EFactorType.CntiQnty);
					Text += "連続量型";
					break;
			}
			
			// Name and condition code may be empty while a row is being typed. The picker fills
			// the code later, and save refuses rows that still lack it.
			m_mngr.ListTable.Columns["名称"].AllowDBNull = true;	
			m_mngr.ListTable.Columns["条件CODE"].AllowDBNull = true;	
			//データテーブルの設定

			m_mngr.Connection   = m_Factor.EditCityConnection;
			// The manager gets the factor object and fills ListTable before the grid binds to it.
			// UI is assigned afterwards so the manager can reach this form.
			m_mngr.FactorMain   = m_Factor;
			m_mngr.FillTBL();
			m_mngr.UI = this;

			// The picker reads this lookup by row index, so the row order produced by Fill decides
			// which entry each selection maps to.
			m_comboSorce = new DataTable("R_要因条件区分");
			m_Factor.Fill(m_comboSorce);
			int iCol = 0;
            // Only the first four columns receive a style, in ListTable's column order. With six
            // columns, for example, only indexes 0 to 3 are shown.
            foreach(DataColumn one in m_mngr.ListTable.Columns)
			{
				ts.GridColumnStyles.Add(new DataGridTextBoxColumn());
				ts.GridColumnStyles[ iCol ].MappingName = one.ColumnName;
				ts.GridColumnStyles[ iCol ].HeaderText = one.ColumnName;

				// Width 0 hides CodeNo (index 0) and 条件CODE (index 2). The user sees only the name
				// and the condition item, and the code is kept in step through the picker.
				switch ( iCol )
				{
					case 0:					//CodeNo
						ts.GridColumnStyles[ iCol ].Width = 0;
						break;
					case 1:					//名称
						ts.GridColumnStyles[ iCol ].Width = 280;
						ts.GridColumnStyles[ iCol ].NullText = "   比準表の名称を入力して下さい。";
						break;
					case 2:					//条件CODE
						ts.GridColumnStyles[ iCol ].Width = 0;
						break;
					case 3:					//条件項目
						ts.GridColumnStyles[ iCol ].Width = 130;
						ts.GridColumnStyles[ iCol ].NullText = "";
						break;
					default:
						break;
				}
				// The test uses iCol's value before the increment, so the loop stops right after
				// index 3 has been styled.
				if ( iCol++ == 3 ) break;
			}

			//表示方法の設定
			ts.SelectionBackColor = System.Drawing.Color.Yellow;
			ts.SelectionForeColor = System.Drawing.Color.Black;
			ts.GridLineColor = System.Drawing.Color.RosyBrown;
			// A DataGrid applies a table style only when its MappingName equals the bound table's
			// name.
			grdFactorList.TableStyles.Add(ts);
			//デ－タソ－スの設定
			grdFactorList.DataSource = (DataTable)m_mngr.ListTable;
			grdFactorList.Parent = this ;
			// Cell-change and mouse-up both lead to the picker for column 3. Cell-change also
			// redirects focus away from the hidden columns and numbers new rows.
			grdFactorList.CurrentCellChanged += new EventHandler(grdFactorList_CurrentCellChanged);
			grdFactorList.Enter += new EventHandler(grdFactorList_Enter);
			grdFactorList.MouseUp+=new MouseEventHandler(grdFactorList_MouseUp);
			grdFactorList.LostFocus+=new EventHandler(grdFactorList_LostFocus);

			// When a row is added, this handler scans the list for rows whose condition code is
			// still empty.
			m_mngr.ListTable.RowChanged+=new DataRowChangeEventHandler(m_ListTable_RowChanged);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// m_Factor is disposed on every call, whether or not disposing is true.
			if( m_Factor != null )m_Factor.Dispose();
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// テーブルリストを取得
		/// </summary>
		public DataGrid FactorList
		{
			get{ return grdFactorList; }
		}

		#region Windows フォーム デザイナで生成されたコード 
		public System.Windows.Forms.Button btnDelFactor;
		public System.Windows.Forms.ToolTip ttpFactor;
		public System.Windows.Forms.Button btnFactDetails;
		public System.Windows.Forms.Button btnSave;
		public System.Windows.Forms.Button btnCancel;
		public System.Windows.Forms.Label lblMsg;
		/// <summary>
		/// 必須のデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnDelFactor = new System.Windows.Forms.Button();
			this.ttpFactor = new System.Windows.Forms.ToolTip(this.components);
			this.btnFactDetails = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.conFactor = new System.Data.OleDb.OleDbConnection();
			this.daFactor = new System.Data.OleDb.OleDbDataAdapter();
			this.cmdSelect = new System.Data.OleDb.OleDbCommand();
			this.dsFactor = new DSFactor();
			this.grdFactorList = new System.Windows.Forms.DataGrid();
			this.cmdCreateTable = new System.Data.OleDb.OleDbCommand();
			this.lblMsg = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dsFactor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdFactorList)).BeginInit();
			this.SuspendLayout();
			// 
			// btnDelFactor
			// 
			this.btnDelFactor.BackColor = System.Drawing.SystemColors.Control;
			this.btnDelFactor.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnDelFactor.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnDelFactor.Location = new System.Drawing.Point(160, 264);
			this.btnDelFactor.Name = "btnDelFactor";
			this.btnDelFactor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnDelFactor.Size = new System.Drawing.Size(80, 26);
			this.btnDelFactor.TabIndex = 7;
			this.btnDelFactor.Text = "比準表削除";
			this.btnDelFactor.Click += new System.EventHandler(this.btnDelFactor_Click);
			// 
			// btnFactDetails
			// 
			this.btnFactDetails.BackColor = System.Drawing.SystemColors.Control;
			this.btnFactDetails.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnFactDetails.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnFactDetails.Location = new System.Drawing.Point(240, 264);
			this.btnFactDetails.Name = "btnFactDetails";
			this.btnFactDetails.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnFactDetails.Size = new System.Drawing.Size(80, 26);
			this.btnFactDetails.TabIndex = 6;
			this.btnFactDetails.Text = "比準表作成";
			this.btnFactDetails.Click += new System.EventHandler(this.btnFactDetails_Click);
			// 
			// btnSave
			// 
			this.btnSave.BackColor = System.Drawing.SystemColors.Control;
			this.btnSave.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnSave.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnSave.Location = new System.Drawing.Point(320, 264);
			this.btnSave.Name = "btnSave";
			this.btnSave.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnSave.Size = new System.Drawing.Size(80, 26);
			this.btnSave.TabIndex = 8;
			this.btnSave.Text = "保存";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCancel.Location = new System.Drawing.Point(400, 263);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnCancel.Size = new System.Drawing.Size(80, 27);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.Click += new System.EventHandler(this.btn_Close_Click);
			// 
			// conFactor
			// 
			this.conFactor.ConnectionString = @"Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet OLEDB:Database Locking Mode=1;Data Source=""D:\dev\RsnProj\rsn\bin\Debug\AttMdb\14000.mdb"";Jet OLEDB:Engine Type=5;Provider=""Microsoft.Jet.OLEDB.4.0"";Jet OLEDB:System database=;Jet OLEDB:SFP=False;persist security info=False;Extended Properties=;Mode=Share Deny None;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Create System Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;User ID=Admin;Jet OLEDB:Global Bulk Transactions=1";
			// 
			// daFactor
			// 
			this.daFactor.SelectCommand = this.cmdSelect;
			this.daFactor.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "M_要因", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("Expr1", "Expr1"),
                        new System.Data.Common.DataColumnMapping("Expr2", "Expr2"),
                        new System.Data.Common.DataColumnMapping("Expr3", "Expr3"),
                        new System.Data.Common.DataColumnMapping("Expr4", "Expr4"),
                        new System.Data.Common.DataColumnMapping("Expr5", "Expr5"),
                        new System.Data.Common.DataColumnMapping("Expr6", "Expr6"),
                        new System.Data.Common.DataColumnMapping("Expr7", "Expr7"),
                        new System.Data.Common.DataColumnMapping("Expr8", "Expr8"),
                        new System.Data.Common.DataColumnMapping("Expr9", "Expr9"),
                        new System.Data.Common.DataColumnMapping("Expr10", "Expr10"),
                        new System.Data.Common.DataColumnMapping("Expr11", "Expr11"),
                        new System.Data.Common.DataColumnMapping("Expr12", "Expr12"),
                        new System.Data.Common.DataColumnMapping("Expr13", "Expr13"),
                        new System.Data.Common.DataColumnMapping("Expr14", "Expr14"),
                        new System.Data.Common.DataColumnMapping("Expr15", "Expr15"),
                        new System.Data.Common.DataColumnMapping("Expr16", "Expr16"),
                        new System.Data.Common.DataColumnMapping("Expr17", "Expr17"),
                        new System.Data.Common.DataColumnMapping("Expr18", "Expr18"),
                        new System.Data.Common.DataColumnMapping("Expr19", "Expr19"),
                        new System.Data.Common.DataColumnMapping("Expr20", "Expr20"),
                        new System.Data.Common.DataColumnMapping("Expr21", "Expr21"),
                        new System.Data.Common.DataColumnMapping("CodeNo", "CodeNo"),
                        new System.Data.Common.DataColumnMapping("名称", "名称"),
                        new System.Data.Common.DataColumnMapping("条件CODE", "条件CODE"),
                        new System.Data.Common.DataColumnMapping("条件項目", "条件項目"),
                        new System.Data.Common.DataColumnMapping("コード", "コード"),
                        new System.Data.Common.DataColumnMapping("直接格差率", "直接格差率"),
                        new System.Data.Common.DataColumnMapping("項目", "項目"),
                        new System.Data.Common.DataColumnMapping("01", "01"),
                        new System.Data.Common.DataColumnMapping("02", "02"),
                        new System.Data.Common.DataColumnMapping("03", "03"),
                        new System.Data.Common.DataColumnMapping("04", "04"),
                        new System.Data.Common.DataColumnMapping("05", "05"),
                        new System.Data.Common.DataColumnMapping("06", "06"),
                        new System.Data.Common.DataColumnMapping("07", "07"),
                        new System.Data.Common.DataColumnMapping("08", "08"),
                        new System.Data.Common.DataColumnMapping("09", "09"),
                        new System.Data.Common.DataColumnMapping("10", "10"),
                        new System.Data.Common.DataColumnMapping("11", "11"),
                        new System.Data.Common.DataColumnMapping("12", "12"),
                        new System.Data.Common.DataColumnMapping("13", "13"),
                        new System.Data.Common.DataColumnMapping("14", "14"),
                        new System.Data.Common.DataColumnMapping("15", "15"),
                        new System.Data.Common.DataColumnMapping("16", "16"),
                        new System.Data.Common.DataColumnMapping("17", "17"),
                        new System.Data.Common.DataColumnMapping("18", "18"),
                        new System.Data.Common.DataColumnMapping("19", "19"),
                        new System.Data.Common.DataColumnMapping("20", "20"),
                        new System.Data.Common.DataColumnMapping("21", "21"),
                        new System.Data.Common.DataColumnMapping("22", "22"),
                        new System.Data.Common.DataColumnMapping("23", "23"),
                        new System.Data.Common.DataColumnMapping("24", "24"),
                        new System.Data.Common.DataColumnMapping("25", "25"),
                        new System.Data.Common.DataColumnMapping("26", "26"),
                        new System.Data.Common.DataColumnMapping("27", "27"),
                        new System.Data.Common.DataColumnMapping("28", "28"),
                        new System.Data.Common.DataColumnMapping("29", "29"),
                        new System.Data.Common.DataColumnMapping("30", "30"),
                        new System.Data.Common.DataColumnMapping("Expr22", "Expr22"),
                        new System.Data.Common.DataColumnMapping("Expr23", "Expr23"),
                        new System.Data.Common.DataColumnMapping("格差指数1", "格差指数1"),
                        new System.Data.Common.DataColumnMapping("格差指数2", "格差指数2"),
                        new System.Data.Common.DataColumnMapping("近接性上限", "近接性上限"),
                        new System.Data.Common.DataColumnMapping("近接性下限", "近接性下限"),
                        new System.Data.Common.DataColumnMapping("Expr24", "Expr24"),
                        new System.Data.Common.DataColumnMapping("Expr25", "Expr25"),
                        new System.Data.Common.DataColumnMapping("Expr26", "Expr26"),
                        new System.Data.Common.DataColumnMapping("Expr27", "Expr27"),
                        new System.Data.Common.DataColumnMapping("Expr28", "Expr28"),
                        new System.Data.Common.DataColumnMapping("Expr29", "Expr29"),
                        new System.Data.Common.DataColumnMapping("Expr30", "Expr30"),
                        new System.Data.Common.DataColumnMapping("Expr31", "Expr31"),
                        new System.Data.Common.DataColumnMapping("Expr32", "Expr32"),
                        new System.Data.Common.DataColumnMapping("Expr33", "Expr33"),
                        new System.Data.Common.DataColumnMapping("Expr34", "Expr34"),
                        new System.Data.Common.DataColumnMapping("Expr35", "Expr35"),
                        new System.Data.Common.DataColumnMapping("Expr36", "Expr36"),
                        new System.Data.Common.DataColumnMapping("Expr37", "Expr37"),
                        new System.Data.Common.DataColumnMapping("Expr38", "Expr38"),
                        new System.Data.Common.DataColumnMapping("Expr39", "Expr39"),
                        new System.Data.Common.DataColumnMapping("Expr40", "Expr40"),
                        new System.Data.Common.DataColumnMapping("Expr41", "Expr41"),
                        new System.Data.Common.DataColumnMapping("Expr42", "Expr42"),
                        new System.Data.Common.DataColumnMapping("Expr43", "Expr43"),
                        new System.Data.Common.DataColumnMapping("Expr44", "Expr44"),
                        new System.Data.Common.DataColumnMapping("Expr45", "Expr45"),
                        new System.Data.Common.DataColumnMapping("Expr46", "Expr46"),
                        new System.Data.Common.DataColumnMapping("Expr47", "Expr47"),
                        new System.Data.Common.DataColumnMapping("Expr48", "Expr48"),
                        new System.Data.Common.DataColumnMapping("Expr49", "Expr49"),
                        new System.Data.Common.DataColumnMapping("Expr50", "Expr50"),
                        new System.Data.Common.DataColumnMapping("Expr51", "Expr51"),
                        new System.Data.Common.DataColumnMapping("Expr52", "Expr52"),
                        new System.Data.Common.DataColumnMapping("Expr53", "Expr53"),
                        new System.Data.Common.DataColumnMapping("Expr54", "Expr54"),
                        new System.Data.Common.DataColumnMapping("範囲1", "範囲1"),
                        new System.Data.Common.DataColumnMapping("範囲2", "範囲2")})});
			this.daFactor.RowUpdated += new System.Data.OleDb.OleDbRowUpdatedEventHandler(this.da_RowUpdated);
			// 
			// cmdSelect
			// 
			this.cmdSelect.CommandText = @"SELECT [M_要因].EL AS Expr1, [M_要因].価格形成要因CODE AS Expr2, [M_要因].価格形成要因値 AS Expr3, [M_要因].格差率 AS Expr4, [M_要因].要因条件名称 AS Expr5, [M_要因].要因条件項目 AS Expr6, [M_要因].要因条件項目CODE AS Expr7, [M_要因].要因項目CODE AS Expr8, [M_要因].要因項目TableNo AS Expr9, [M_直接格差率].CodeNo AS Expr10, [M_直接格差率].名称 AS Expr11, [M_直接格差率].条件CODE AS Expr12, [M_直接格差率].条件項目 AS Expr13, [M_要因計算].CodeNo AS Expr14, [M_要因計算].名称 AS Expr15, [M_要因計算].条件CODE AS Expr16, [M_要因計算].条件項目 AS Expr17, [M_要因コード].CodeNo AS Expr18, [M_要因コード].名称 AS Expr19, [M_要因コード].条件CODE AS Expr20, [M_要因コード].条件項目 AS Expr21, [M_要因数値].CodeNo, [M_要因数値].名称, [M_要因数値].条件CODE, [M_要因数値].条件項目, [001直接格差率].[コード], [001直接格差率].直接格差率, [001直接格差率].項目, [001要因コード].[01], [001要因コード].[02], [001要因コード].[03], [001要因コード].[04], [001要因コード].[05], [001要因コード].[06], [001要因コード].[07], [001要因コード].[08], [001要因コード].[09], [001要因コード].[10], [001要因コード].[11], [001要因コード].[12], [001要因コード].[13], [001要因コード].[14], [001要因コード].[15], [001要因コード].[16], [001要因コード].[17], [001要因コード].[18], [001要因コード].[19], [001要因コード].[20], [001要因コード].[21], [001要因コード].[22], [001要因コード].[23], [001要因コード].[24], [001要因コード].[25], [001要因コード].[26], [001要因コード].[27], [001要因コード].[28], [001要因コード].[29], [001要因コード].[30], [001要因コード].[コード] AS Expr22, [001要因コード].項目 AS Expr23, [001要因計算].格差指数1, [001要因計算].格差指数2, [001要因計算].近接性上限, [001要因計算].近接性下限, [001要因数値].[01] AS Expr24, [001要因数値].[02] AS Expr25, [001要因数値].[03] AS Expr26, [001要因数値].[04] AS Expr27, [001要因数値].[05] AS Expr28, [001要因数値].[06] AS Expr29, [001要因数値].[07] AS Expr30, [001要因数値].[08] AS Expr31, [001要因数値].[09] AS Expr32, [001要因数値].[10] AS Expr33, [001要因数値].[11] AS Expr34, [001要因数値].[12] AS Expr35, [001要因数値].[13] AS Expr36, [001要因数値].[14] AS Expr37, [001要因数値].[15] AS Expr38, [001要因数値].[16] AS Expr39, [001要因数値].[17] AS Expr40, [001要因数値].[18] AS Expr41, [001要因数値].[19] AS Expr42, [001要因数値].[20] AS Expr43, [001要因数値].[21] AS Expr44, [001要因数値].[22] AS Expr45, [001要因数値].[23] AS Expr46, [001要因数値].[24] AS Expr47, [001要因数値].[25] AS Expr48, [001要因数値].[26] AS Expr49, [001要因数値].[27] AS Expr50, [001要因数値].[28] AS Expr51, [001要因数値].[29] AS Expr52, [001要因数値].[30] AS Expr53, [001要因数値].[コード] AS Expr54, [001要因数値].範囲1, [001要因数値].範囲2 FROM [M_要因], [M_直接格差率], [M_要因コード], [M_要因計算], [M_要因数値], [001直接格差率], [001要因コード], [001要因計算], [001要因数値]";
			this.cmdSelect.Connection = this.conFactor;
			// 
			// dsFactor
			// 
			this.dsFactor.DataSetName = "DSFactor";
			this.dsFactor.Locale = new System.Globalization.CultureInfo("ja-JP");
			// 
			// grdFactorList
			// 
			this.grdFactorList.AllowDrop = true;
			this.grdFactorList.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grdFactorList.CaptionVisible = false;
			this.grdFactorList.DataMember = "";
			this.grdFactorList.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdFactorList.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.grdFactorList.Location = new System.Drawing.Point(8, 8);
			this.grdFactorList.Name = "grdFactorList";
			this.grdFactorList.Size = new System.Drawing.Size(472, 248);
			this.grdFactorList.TabIndex = 11;
			// 
			// cmdCreateTable
			// 
			this.cmdCreateTable.CommandText = "SELECT [000要因コード].* INTO [003要因コード] FROM [000要因コード]";
			this.cmdCreateTable.Connection = this.conFactor;
			// 
			// lblMsg
			// 
			this.lblMsg.AutoSize = true;
			this.lblMsg.BackColor = System.Drawing.SystemColors.Control;
			this.lblMsg.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblMsg.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.lblMsg.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblMsg.ForeColor = System.Drawing.Color.Blue;
			this.lblMsg.Location = new System.Drawing.Point(14, 266);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblMsg.Size = new System.Drawing.Size(0, 15);
			this.lblMsg.TabIndex = 10;
			this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// frmSetFactorCode
			// 
			this.AcceptButton = this.btnSave;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(492, 294);
			this.ControlBox = false;
			this.Controls.Add(this.btnFactDetails);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblMsg);
			this.Controls.Add(this.btnDelFactor);
			this.Controls.Add(this.grdFactorList);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSetFactorCode";
			this.ShowInTaskbar = false;
			this.Text = "価格形成要因設定";
			this.Load += new System.EventHandler(this.frmSetFactorCode_Load);
			((System.ComponentModel.ISupportInitialize)(this.dsFactor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdFactorList)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 条件項目が入力されているか
		/// </summary>
		/// <returns></returns>
		private bool CheckJyokenKmk(out int NullRowNo )
		{
			// Stays -1 when every row has a condition code.
			NullRowNo = -1;
			int idx = 0;
			// Select() with no filter skips deleted rows. The first row with a DBNull code stops
			// the scan after a message, and its zero-based position in that sequence is returned
			// through NullRowNo.
			foreach(DataRow Row in m_mngr.ListTable.Select())
			{
				if( Row[2] == System.DBNull.Value)
				{
					MessageBox.Show("条件項目 の入力が終了していません。", "路線価等情報公開システムVer4.00",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk );
					NullRowNo = idx;
					return false;
				}
				idx++;
			}
			return true;
		}
		/// <summary>
		/// イベント／カレントセル変更
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void grdFactorList_CurrentCellChanged(object sender, EventArgs e)
		{
			BindingManagerBase bmb = grdFactorList.BindingContext [grdFactorList.DataSource, grdFactorList.DataMember];
			// Position -1 means the list has no current row, so there is nothing to redirect or
			// number.
			if (bmb.Position == -1) 
				return;
			try
			{
				// Despite the names, aRowNumber holds the column and bRowNumber holds the row of
				// the current cell.
				int	aRowNumber = grdFactorList.CurrentCell.ColumnNumber,
					bRowNumber = grdFactorList.CurrentCell.RowNumber;
				// Focus landing on a hidden column moves to the visible column on its right, so 0
				// goes to 1 and 2 goes to 3. Assigning CurrentCell raises this handler again for
				// the new cell.
				if(aRowNumber==0)
				{
					grdFactorList.CurrentCell = new DataGridCell(bRowNumber,1);
				}
				if(aRowNumber==2)
				{
					grdFactorList.CurrentCell = new DataGridCell(bRowNumber,3);
				}
				// Reaching column 3 opens the picker. The picker then moves the cell to column 0,
				// which re-enters this handler and lands on column 1.
				if(aRowNumber==3)
				{
					ShowFactorCtgySelect(bRowNumber,aRowNumber);			// 比較準則区分一覧選択ウィンドウの起動
				}
				int count = bmb.Count;

				DataRowView current = (DataRowView)bmb.Current;

				DataRow row = current.Row;

				// Deletion is blocked for a row whose table number was recorded after its detail
				// table was updated.
				if( null != m_ChangedTBLName[row[0].ToString()])
				{
					btnDelFactor.Enabled = false;
				}
				else
				{
					btnDelFactor.Enabled = true;
				}
				// 比準表名称がnullの場合、ここで表名称が付加される。
				string name;
				// A row without a number gets one from the manager. If GetTableNo yields "000",
				// the row is left unnumbered and the handler stops here.
				if(grdFactorList[bRowNumber ,0] == System.DBNull.Value)
				{
					m_mngr.GetTableNo(out name,true);
					if(name == "000")return;
					grdFactorList[bRowNumber,0] = name;
				}
			}
			catch(Exception Exp)
			{
				// 汎用エラー処理
				CRsnCommon.ShowErrMessage(Exp);
			}
		}

		private void grdFactorList_LostFocus(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// イベント／マウスクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void grdFactorList_MouseUp( object sender, MouseEventArgs e)
		{
			try
			{
				DataGrid.HitTestInfo hti = grdFactorList.HitTest(e.X,e.Y);
				// Only clicks on a data cell count. Because the check is on mouse-up, clicking a
				// column-3 cell that is already current still opens the picker.
				if(hti.Type != DataGrid.HitTestType.Cell)return;	
				int r = hti.Row;
				int c = hti.Column;
				if( c==3 ) ShowFactorCtgySelect(r,c);			// 比較準則区分一覧選択ウィンドウの起動
			}
			catch(Exception Exp)
			{
				// 汎用エラー処理
				CRsnCommon.ShowErrMessage(Exp);
			}
		}

		/// <summary>
		/// 一覧の選択要素
		/// </summary>
		/// <param name="row"></param>
		/// <param name="col"></param>
		private void ShowFactorCtgySelect(int row, int col )
		{
			frmSetFactor frmcircum = new frmSetFactor(m_comboSorce);
			frmcircum.Owner = this ;
			frmcircum.StartPosition = FormStartPosition.CenterParent;
			// The hidden code in the column to the left preselects the picker. DBNull converts to
			// an empty string, which falls back to "01".
			string str = grdFactorList[row,col-1].ToString();	// cellの設定
			if(string.IsNullOrEmpty( str ))str = "01";
			frmcircum.SelectedValue = str;	
			frmcircum.ShowDialog();
			// An index of -1 means nothing was chosen. Otherwise the item text goes to column 3
			// and its CODE to column 2, both taken from the same lookup row.
			if(frmcircum.m_SelectedIndex != -1)
			{
				grdFactorList[row, col] = m_comboSorce.Rows[(int)frmcircum.m_SelectedIndex]["項目"];
				grdFactorList[row, col-1] = m_comboSorce.Rows[(int)frmcircum.m_SelectedIndex]["CODE"];
			}
			// Leaving column 3 keeps the next focus change from reopening the picker, and
			// cell-change redirects column 0 to column 1.
			grdFactorList.CurrentCell = new DataGridCell(row ,0 );
			frmcircum.Dispose();
			grdFactorList.Update();
		}

		private void grdFactorList_Enter(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// イベント／btn 比準表作成
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnFactDetails_Click(object sender ,EventArgs e)
		{
			BindingManagerBase bmb = grdFactorList.BindingContext [grdFactorList.DataSource];
			// An empty list has no current row to build a detail table for.
			if(0 >= bmb.Count)
			{
				// 汎用エラー処理
				MessageBox.Show( "価格形成要因の名称を入力して下さい。", "路線価等情報公開システムVer4.00",System.Windows.Forms.MessageBoxButtons.OK, 
					MessageBoxIcon.Asterisk ); 
				return;
			}

			DataRowView	current = (DataRowView)bmb.Current;
			string	TableNo = current.Row[0].ToString();
			// The detail table's name is the row's number followed by the manager's Suffix. The
			// same rule is used by delete and save.
			string dstTableName = TableNo + m_mngr.Suffix;

			try
			{
				// テーブル複製
				string FactorName = "要因詳細設定（価格形成要因設定 ";
				// The detail table is built first, and the manager's caption is added to the
				// dialog title only afterwards.
				DataTable tbl = m_mngr.CreatFactorDetail(dstTableName, FactorName);

				FactorName += m_mngr.EachFactorList.Caption;
				FactorName += ")";

                // The list is written before the detail dialog opens. SetParamsForList is attached
                // only for this Update and then removed, so it does not fire on other updates
                // through m_Factor.
                using (this.m_Factor.SelectAllDA(ListTable.TableName))
				{
					m_Factor.SetParams += new CPricingFactor.SetCommandParameters(m_mngr.SetParamsForList);
					m_Factor.Update(this.ListTable);
					m_Factor.SetParams -= new CPricingFactor.SetCommandParameters(m_mngr.SetParamsForList);
				}

				// The detail dialog receives m_Factor's transaction, so its writes are committed
				// or rolled back together with this form's save or cancel.
				using(frmFactDetails frm = new frmFactDetails(tbl,this.m_Factor.Tranxn, this ) )
				{
					frm.Text = FactorName;
					frm.ShowDialog();
					lblMsg.Text = "";
					btnFactDetails.ForeColor  = Color.Black;
					if(frm.DialogResult==DialogResult.OK)
					{
                        m_Factor.SetParams += new CPricingFactor.SetCommandParameters(m_mngr.SetDAParamForSave);
					    // 更新があり、まだ変更済みとして登録されていない場合
						if( m_Factor.Update(tbl) != 0 && false == this.m_ChangedTBLName.Contains(TableNo) )
						{
							this.m_ChangedTBLName.Add(TableNo,tbl.TableName);
							// 比準表属性一覧を削除できないようにする。
							this.btnDelFactor.Enabled = false;
						}
						m_Factor.SetParams -= new CPricingFactor.SetCommandParameters(m_mngr.SetDAParamForSave);
					}
				}
			}
			catch(ArgumentNullException Exp)
			{
				CRsnCommon.ShowErrMessage(Exp);
				return;
			}
			catch(InvalidOperationException Exp)
			{
				// 汎用エラー処理
				CRsnCommon.ShowErrMessage(Exp);
				return;
			}
			catch(DBConcurrencyException Exp)
			{
				CRsnCommon.ShowErrMessage(Exp);
				return;
			}
			catch(Exception Exp)
			{
				// 汎用エラー処理
				CRsnCommon.ShowErrMessage(Exp);
			}
	}

		/// <summary>
		/// イベント／比準表削除
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDelFactor_Click(object sender, EventArgs e)
		{
			// グリッドに要因が登録されていない場合
			if(m_mngr.ListTable.Rows.Count==0)
			{
				// 汎用エラー処理
				MessageBox.Show( "削除する比準表がありません。", "路線価等情報公開システムVer4.00",System.Windows.Forms.MessageBoxButtons.OK, 
					MessageBoxIcon.Asterisk ); 
				return;
			}
			// Taken before the confirmation so that the current row, and the position used after
			// deletion, refer to the row that was selected when the button was pressed.
			BindingManagerBase bmb = grdFactorList.BindingContext [grdFactorList.DataSource, grdFactorList.DataMember];

			// 確認メッセージの表示
			if ( MessageBox.Show("削除すると関連付いている属性は破棄されます。\n比準表を削除しますか？",
				"路線価等情報公開システムVer4.00",MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question ) == DialogResult.Yes )
			{
				try
				{
					DataRowView	current = (DataRowView)bmb.Current;
					DataRow row = current.Row;
					string szDeleteSql = "";
					// The factor type's enum value is formatted as two digits, so a value of 1
					// becomes "01". That string is matched against 要因項目CODE.
					string szFctyKmkCode = String.Format("{0:D2}",(int)m_mngr.Type);
					string TableNo = row[0].ToString();
					//マトリックス型(項目)・マトリックス型(数値)						要因要素・要因値値
					//M_要因コード				M_要因数値				M_要因
					//-----------------------------------------------------
					//1001CODE					10_CodeNo				CodeNo
					//1001項目					10_名称					要因条件１
					//1001CODE1					10_条件CODE				要因条件CODE１
					//0000項目(Size2)			10_条件項目				要因条件項目１
					//0001項目(Size1)			1001項目(size10)		要因項目名称				
					//1001標準型テーブル名		10_TableName			要因項目テーブル名
					//00						00						要因項目CODE
					//-----------------------------------------------------
				
					DataTable tbl;
	                using (OleDbCommand command = this.m_Factor.CreateCommand(""))
	                {
	                    // The schema query is restricted to the single table name number+Suffix,
	                    // and the table is dropped only if that query finds it.
	                    tbl = m_Factor.EditCityConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, row[0].ToString() + m_mngr.Suffix });

	                    // テーブルが存在する場合
	                    if (0 != tbl.Rows.Count)
	                    {
	                        szDeleteSql = "DROP TABLE " + TableNo + m_mngr.Suffix;
	                        command.CommandText = szDeleteSql;
	                        command.ExecuteNonQuery();
	                    }

	                    // OLEDBDBからレコードを削除
	                    szDeleteSql =
	                        "DELETE * FROM M_要因 " +
	                        "WHERE 要因項目CODE = ? " +
	                        "AND 要因項目TableNo = ?";
	                    // Removes the M_要因 records that belong to this factor type and table
	                    // number.
	                    command.CommandText = szDeleteSql;
	                    command.Parameters.Clear();
	                    command.Parameters.AddWithValue("@要因項目CODE", szFctyKmkCode);
	                    command.Parameters.AddWithValue("@要因項目TableNo", TableNo);
	                    command.ExecuteNonQuery();

	                    // Removes the list record from the database directly rather than through
	                    // the adapter.
	                    command.CommandText = "DELETE FROM " + m_mngr.ListTable.TableName + " Where CodeNo = ?";
	                    command.Parameters.Clear();
	                    command.Parameters.AddWithValue("@CodeNo", TableNo);
	                    command.ExecuteNonQuery();

	                    try
	                    {
	                        // Deleting an Added row detaches it. Any other row is marked Deleted
	                        // and then accepted, so a later adapter Update of ListTable does not
	                        // issue the DELETE a second time.
	                        row.Delete();
	                        if (row.RowState != DataRowState.Detached)
	                        {
	                            row.AcceptChanges();
	                        }
	                    }
	                    catch (RowNotInTableException Exp)
	                    {
	                        System.Console.WriteLine(Exp.Message);
	                    }
	                }
				}
				catch(Exception Exp)
				{
					// 汎用エラー処理
					CRsnCommon.ShowErrMessage(Exp);
				}
			}
			// Refreshes the delete button and numbering for whichever row is now current. The
			// handler does not use its sender or event arguments.
			grdFactorList_CurrentCellChanged(null,null);

			grdFactorList.Select(bmb.Position);

			lblMsg.Text = "";
			btnFactDetails.ForeColor  = Color.Black;
		}
		/// <summary>
		/// イベント／比準表保存
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSave_Click(object sender, EventArgs e)
		{
			if( 0 < m_mngr.ListTable.Rows.Count )
			{
				// Moving the current cell ends any pending grid edit so its value reaches
				// ListTable before the checks run.
				grdFactorList.CurrentCell = new DataGridCell(0, 0);
			}
			int NullRowNo;
			if(!CheckJyokenKmk(out NullRowNo))return;

			// The connection is opened here if needed so the schema lookups and ExecuteScalar
			// calls below can run.
			if(m_Factor.EditCityConnection.State == ConnectionState.Closed)
				m_Factor.EditCityConnection.Open();
			//==========================================
			// テーブルの更新
			//==========================================
            using (OleDbCommand DBCommand = m_Factor.EditCityConnection.CreateCommand())
            {
                // Joins m_Factor's transaction, so the M_要因 updates commit or roll back together
                // with the rest of this dialog's work.
                DBCommand.Transaction = m_Factor.Tranxn;
                int idx = 0;
                try
                {
                    // Deleted rows are skipped. idx counts only the remaining rows, which matches
                    // the grid's row positions because the bound view hides deleted rows.
                    foreach (DataRow Row in m_mngr.ListTable.Rows)
                    {
                        if (Row.RowState == DataRowState.Deleted)
                        {
                            continue;
                        }
                        else
                        {
                            if (idx > 0) grdFactorList.UnSelect(idx - 1);
                            grdFactorList.Select(idx);
                            grdFactorList.CurrentRowIndex = idx ;
                            lblMsg.Text = "データをチェックしています。";
                            DataTable tblTableCheck = m_Factor.EditCityConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, Row[0].ToString() + m_mngr.Suffix });

                            // Each failing check below returns without saving the list or
                            // committing, which leaves the transaction open so the user can
                            // correct the row and save again.
                            if (Row[3].ToString().Equals("") || DBNull.Value == Row[2])
                            {
                                // 汎用エラー処理
                                MessageBox.Show("名称が未入力です。", "路線価等情報公開システムVer4.00", System.Windows.Forms.MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                                grdFactorList.UnSelect(idx);
                                lblMsg.Text = "名称を入力して下さい。";
                                grdFactorList.CurrentCell = new DataGridCell(idx, 3);
                                return;
                            }
                            else if (tblTableCheck.Rows.Count == 0)
                            {
                                // 汎用エラー処理
                                MessageBox.Show("比準表が作成されていません。",
                                    "路線価等情報公開システムVer4.00", System.Windows.Forms.MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                                grdFactorList.UnSelect(idx);
                                lblMsg.Text = "比準表を作成してください。";
                                this.btnFactDetails.ForeColor = Color.Blue;
                                btnFactDetails.Focus();
                                return;
                            }
                            else
                            {
                                // A detail table that exists but holds no rows is treated the same
                                // as a missing one.
                                DBCommand.CommandText = "Select count(*) FROM " + Row[0].ToString() + m_mngr.Suffix;

                                System.Int32 iRow = (int)DBCommand.ExecuteScalar();
                                if (iRow == 0)
                                {
                                    // 汎用エラー処理
                                    MessageBox.Show("比準表が作成されていません。",
                                        "路線価等情報公開システムVer4.00", System.Windows.Forms.MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk);
                                    grdFactorList.UnSelect(idx);
                                    lblMsg.Text = "比準表を作成してください。";
                                    this.btnFactDetails.Focus();
                                    this.btnFactDetails.ForeColor = Color.Blue;
                                    return;
                                }
                            }
                            ++idx;
                            // 変更有の場合
                            if (DataRowState.Modified == Row.RowState)
                            {
                                DBCommand.CommandText =
                                    "Update M_要因 SET " +
                                    " 要因条件名称=?," +
                                    " 要因条件項目CODE=?," +
                                    " 要因条件項目=?" +
                                    " Where 要因項目TableNo =?" +
                                    " AND 要因条件名称=?" +
                                    " AND 要因条件項目CODE=?" +
                                    " AND 要因条件項目=?";
                                DBCommand.Parameters.Clear();
                                DBCommand.Parameters.AddWithValue("@要因条件名称", Row[1].ToString());
                                DBCommand.Parameters.AddWithValue("@要因条件項目CODE", Row[2].ToString());
                                DBCommand.Parameters.AddWithValue("@要因条件項目", Row[3].ToString());
                                DBCommand.Parameters.AddWithValue("@要因項目TableNo", Row[0].ToString());
                                DBCommand.Parameters.AddWithValue("@旧要因条件名称", Row[1, DataRowVersion.Original].ToString());
                                DBCommand.Parameters.AddWithValue("@旧要因条件項目CODE", Row[2, DataRowVersion.Original].ToString());
                                DBCommand.Parameters.AddWithValue("@旧要因条件項目", Row[3, DataRowVersion.Original].ToString());
                                DBCommand.ExecuteNonQuery();
                                DBCommand.Parameters.Clear();
                            }
                        }
                    }
                }
                catch (Exception Exp)
                {
                    // 汎用エラー処理
                    CRsnCommon.ShowErrMessage(Exp);
                    return;
                }
            }
            // The list table is saved and the transaction committed only when the validation
            // loop finished without an exception.
            using (this.m_Factor.SelectAllDA(m_mngr.ListTable.TableName))
            {
                m_Factor.SetParams += new CPricingFactor.SetCommandParameters(m_mngr.SetParamsForList);
                m_Factor.Update(m_mngr.ListTable);
                m_Factor.SetParams -= new CPricingFactor.SetCommandParameters(m_mngr.SetParamsForList);
            }
            // Commit is reached only when every row has passed its checks and the list has been
            // saved.
            m_Factor.Commit();
            this.Close();
    }

    /// <summary>
    /// キャンセル
    /// </summary>
    private void btn_Close_Click( object sender, EventArgs e )
	{
		// Discards everything done under m_Factor's transaction while this dialog was open,
		// including detail-table updates made through frmFactDetails.
		this.m_Factor.Rollback();
		this.Close();
	}

	private void m_ListTable_RowChanged(object sender, DataRowChangeEventArgs e)
	{
		// On an add, every row is visited by moving the binding position. The first row with a
		// null condition code shows a message and leaves the position on that row.
		if(e.Action == DataRowAction.Add)
		{
			try
			{
				BindingManagerBase bmd = grdFactorList.BindingContext[grdFactorList.DataSource, grdFactorList.DataMember];
				for (int iCount = bmd.Count, i = 0; i < iCount; ++i)
				{
					// 現行のポジションを変更
					bmd.Position = i;
					DataRowView row = bmd.Current as DataRowView;
					if (row != null)
					{
						// 条件項目がnullの場合
						if (row.Row.IsNull(2))
						{
							// 汎用エラー処理
							MessageBox.Show( "条件項目 の入力が終了していません。", "路線価等情報公開システムVer4.00",System.Windows.Forms.MessageBoxButtons.OK, 
																						MessageBoxIcon.Asterisk );
							grdFactorList.Select();
							return;
						}
					}
				}
			}
			catch(Exception Exp)
			{
				// 汎用エラー処理
				CRsnCommon.ShowErrMessage(Exp);
			}
		}
	}
	public void da_RowUpdated(object sender, OleDbRowUpdatedEventArgs e)
	{
		if( e.Row.RowState == DataRowState.Deleted ) 
		{
			string tableName = e.Command.Parameters[0].Value.ToString();	// 削除した要因のTableNo
			m_mngr.AddDeleteTableList( tableName );								// 削除リストに要因のTableNoを追加
		}
	}

		private void frmSetFactorCode_Load(object sender, System.EventArgs e)
		{
			// 地図コントロールの左上(座標)にこのダイアログを表示する。
			var pt = new Point( m_Cmn.MapCtrl1.Left, m_Cmn.MapCtrl1.Top );
			pt = m_Cmn.MainForm.PointToScreen( pt );
			Location = pt;
		}

	}
}
