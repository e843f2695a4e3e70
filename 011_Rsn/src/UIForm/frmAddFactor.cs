/*
 * A dialog that lets the user attach pricing-factor entries to one record, or detach them, keyed
 * by a link code and one of four factor kinds chosen by radio button. After construction, InitForm
 * must run before the grid is used: it loads M_要因 and four source tables into a DSFactor, builds
 * the grid styles and wires the kind buttons. The add and delete buttons read the selected grid
 * row, check M_要因 for an existing entry and ask for confirmation. They then call m_Factor, reload
 * M_要因 and refilter the grid so it shows only the rows still addable or removable. Save calls
 * Commit and cancel calls Rollback on m_Factor, and both close the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;

using Rsn.Factor;


namespace Rsn.UIForm
{
	/// <summary>
	/// frmAddFactor の概要の説明です。
	/// </summary>
	public class frmAddFactor : System.Windows.Forms.Form
	{
		#region Private Members

		///<summary>請求対象 地経情報</summary>
		private CJkoData		m_JkyoData ;

		///<summary>基本路線実相用リンク用コード</summary>
		private string			m_BaseRsnLinkCode ;

		///<summary>価格形成要因管理クラス</summary>
		private CPricingFactor	m_Factor = null ;

		///<summary>価格形成要因データ束</summary>
		private DataTable		m_FactorData ;

		///<summary>価格形成要因データセット</summary>
		private DSFactor		m_ds = null ;

		///<summary>規定要因リスト</summary>
		private System.Windows.Forms.DataGrid grdFactorList ;

		///<summary>親画面（地経属性）</summary>
		private frmAttJko		m_Parent ;

		///<summary>価格形成要因属性のテーブルにアクセスするためのID</summary>
		private EFactorType		m_FType = EFactorType.MtrxCode ;

		/// <summary>現在選択しているrdoButton</summary>
		private RadioButton		m_CheckedRadio ;
		#endregion
	
		#region WindowsForms Designer Defined Variables
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
		#endregion
		public System.Windows.Forms.GroupBox grpAdd;
		public System.Windows.Forms.RadioButton rdoDel;
		public System.Windows.Forms.RadioButton rdoAdd;
		public System.Windows.Forms.GroupBox glpFactor;
		private System.Windows.Forms.RadioButton rdoCalculation;
		private System.Windows.Forms.RadioButton rdoNumeric;
		private System.Windows.Forms.RadioButton rdoCode;
		public System.Windows.Forms.Button btnUpdate;
		public System.Windows.Forms.Button btnAddFactor;
		public System.Windows.Forms.Button btnClose;
		public System.Windows.Forms.Label lblMsg;
		public System.Windows.Forms.Button btnDelFactor;
		private System.Windows.Forms.RadioButton rdoDirect;
		private System.Windows.Forms.Panel pnlGrid;

		#region public メソッド
		public frmAddFactor()
		{
			 InitializeComponent();

			// Setting this fires rdoAddDel_CheckedChanged before grdFactorList exists, so that
			// handler only toggles the buttons and skips its refresh; m_CheckedRadio matches the
			// designer's default of rdoCode.Checked.
			rdoAdd.Checked = true ;
			m_CheckedRadio = rdoCode ;

			// The grid is built in code and takes the hidden placeholder panel's size and
			// location; it is only added to Controls in InitForm.
			grdFactorList = new System.Windows.Forms.DataGrid();
			pnlGrid.Visible = false ;
			grdFactorList.Size = pnlGrid.Size ;
			grdFactorList.Location = pnlGrid.Location ;
		}

		/// <summary>
		/// Runs the default constructor first, then keeps the data, link code and parent;
		/// m_JkyoData.JkoNo, m_BaseRsnLinkCode and m_Parent are read later by the add, filter and
		/// Load code.
		/// </summary>
		public frmAddFactor(CJkoData data,string LinkCode,int citycode,frmAttJko Parent):this()
		{
			m_Factor		= new CPricingFactor(citycode) ;
			m_JkyoData		= data ;
			m_BaseRsnLinkCode = LinkCode;
			m_Parent		= Parent ;
		}
		#endregion


		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (m_Factor != null)
			{	// CPricingFactorは自分でDispose()を呼ばないと開放されない！
				m_Factor.Dispose();
			}

			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.grpAdd = new System.Windows.Forms.GroupBox();
            this.rdoDel = new System.Windows.Forms.RadioButton();
            this.rdoAdd = new System.Windows.Forms.RadioButton();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.glpFactor = new System.Windows.Forms.GroupBox();
            this.rdoCalculation = new System.Windows.Forms.RadioButton();
            this.rdoNumeric = new System.Windows.Forms.RadioButton();
            this.rdoCode = new System.Windows.Forms.RadioButton();
            this.rdoDirect = new System.Windows.Forms.RadioButton();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnAddFactor = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblMsg = new System.Windows.Forms.Label();
            this.btnDelFactor = new System.Windows.Forms.Button();
            this.pnlGrid = new System.Windows.Forms.Panel();
            this.grpAdd.SuspendLayout();
            this.glpFactor.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpAdd
            // 
            this.grpAdd.BackColor = System.Drawing.SystemColors.Control;
            this.grpAdd.Controls.Add(this.rdoDel);
            this.grpAdd.Controls.Add(this.rdoAdd);
            this.grpAdd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grpAdd.Location = new System.Drawing.Point(8, 7);
            this.grpAdd.Name = "grpAdd";
            this.grpAdd.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.grpAdd.Size = new System.Drawing.Size(88, 33);
            this.grpAdd.TabIndex = 17;
            this.grpAdd.TabStop = false;
            // 
            // rdoDel
            // 
            this.rdoDel.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoDel.BackColor = System.Drawing.SystemColors.Control;
            this.rdoDel.Cursor = System.Windows.Forms.Cursors.Default;
            this.rdoDel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoDel.Location = new System.Drawing.Point(44, 8);
            this.rdoDel.Name = "rdoDel";
            this.rdoDel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdoDel.Size = new System.Drawing.Size(42, 22);
            this.rdoDel.TabIndex = 1;
            this.rdoDel.TabStop = true;
            this.rdoDel.Text = "削除";
            this.rdoDel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoDel.CheckedChanged += new System.EventHandler(this.rdoAddDel_CheckedChanged);
            // 
            // rdoAdd
            // 
            this.rdoAdd.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoAdd.BackColor = System.Drawing.SystemColors.Control;
            this.rdoAdd.Cursor = System.Windows.Forms.Cursors.Default;
            this.rdoAdd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoAdd.Location = new System.Drawing.Point(3, 8);
            this.rdoAdd.Name = "rdoAdd";
            this.rdoAdd.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdoAdd.Size = new System.Drawing.Size(42, 22);
            this.rdoAdd.TabIndex = 0;
            this.rdoAdd.TabStop = true;
            this.rdoAdd.Text = "追加";
            this.rdoAdd.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdoAdd.CheckedChanged += new System.EventHandler(this.rdoAddDel_CheckedChanged);
            // 
            // glpFactor
            // 
            this.glpFactor.BackColor = System.Drawing.SystemColors.Control;
            this.glpFactor.Controls.Add(this.rdoCalculation);
            this.glpFactor.Controls.Add(this.rdoNumeric);
            this.glpFactor.Controls.Add(this.rdoCode);
            this.glpFactor.Controls.Add(this.rdoDirect);
            this.glpFactor.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.glpFactor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.glpFactor.Location = new System.Drawing.Point(96, 7);
            this.glpFactor.Name = "glpFactor";
            this.glpFactor.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.glpFactor.Size = new System.Drawing.Size(416, 33);
            this.glpFactor.TabIndex = 13;
            this.glpFactor.TabStop = false;
            // 
            // rdoCalculation
            // 
            this.rdoCalculation.BackColor = System.Drawing.SystemColors.Control;
            this.rdoCalculation.Cursor = System.Windows.Forms.Cursors.Default;
            this.rdoCalculation.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoCalculation.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoCalculation.Location = new System.Drawing.Point(233, 10);
            this.rdoCalculation.Name = "rdoCalculation";
            this.rdoCalculation.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdoCalculation.Size = new System.Drawing.Size(89, 19);
            this.rdoCalculation.TabIndex = 5;
            this.rdoCalculation.Text = "連続量型";
            // 
            // rdoNumeric
            // 
            this.rdoNumeric.BackColor = System.Drawing.SystemColors.Control;
            this.rdoNumeric.Cursor = System.Windows.Forms.Cursors.Default;
            this.rdoNumeric.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoNumeric.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoNumeric.Location = new System.Drawing.Point(120, 10);
            this.rdoNumeric.Name = "rdoNumeric";
            this.rdoNumeric.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdoNumeric.Size = new System.Drawing.Size(113, 19);
            this.rdoNumeric.TabIndex = 4;
            this.rdoNumeric.Text = "ﾏﾄﾘｯｸｽ型(数値)";
            // 
            // rdoCode
            // 
            this.rdoCode.BackColor = System.Drawing.SystemColors.Control;
            this.rdoCode.Checked = true;
            this.rdoCode.Cursor = System.Windows.Forms.Cursors.Default;
            this.rdoCode.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoCode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoCode.Location = new System.Drawing.Point(11, 13);
            this.rdoCode.Name = "rdoCode";
            this.rdoCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdoCode.Size = new System.Drawing.Size(109, 16);
            this.rdoCode.TabIndex = 3;
            this.rdoCode.TabStop = true;
            this.rdoCode.Text = "ﾏﾄﾘｯｸｽ型(項目)";
            // 
            // rdoDirect
            // 
            this.rdoDirect.BackColor = System.Drawing.SystemColors.Control;
            this.rdoDirect.Cursor = System.Windows.Forms.Cursors.Default;
            this.rdoDirect.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoDirect.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoDirect.Location = new System.Drawing.Point(322, 10);
            this.rdoDirect.Name = "rdoDirect";
            this.rdoDirect.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdoDirect.Size = new System.Drawing.Size(87, 19);
            this.rdoDirect.TabIndex = 24;
            this.rdoDirect.Text = "直接格差率";
            // 
            // btnUpdate
            // 
            this.btnUpdate.BackColor = System.Drawing.SystemColors.Control;
            this.btnUpdate.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnUpdate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnUpdate.Location = new System.Drawing.Point(358, 280);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnUpdate.Size = new System.Drawing.Size(76, 25);
            this.btnUpdate.TabIndex = 22;
            this.btnUpdate.Text = "保存";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnAddFactor
            // 
            this.btnAddFactor.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddFactor.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnAddFactor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAddFactor.Location = new System.Drawing.Point(240, 280);
            this.btnAddFactor.Name = "btnAddFactor";
            this.btnAddFactor.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnAddFactor.Size = new System.Drawing.Size(116, 25);
            this.btnAddFactor.TabIndex = 19;
            this.btnAddFactor.Text = "価格形成要因追加";
            this.btnAddFactor.Click += new System.EventHandler(this.btnAddFactor_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Location = new System.Drawing.Point(435, 280);
            this.btnClose.Name = "btnClose";
            this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnClose.Size = new System.Drawing.Size(76, 25);
            this.btnClose.TabIndex = 20;
            this.btnClose.Text = "キャンセル";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblMsg
            // 
            this.lblMsg.BackColor = System.Drawing.SystemColors.Control;
            this.lblMsg.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblMsg.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblMsg.Location = new System.Drawing.Point(15, 280);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblMsg.Size = new System.Drawing.Size(112, 22);
            this.lblMsg.TabIndex = 21;
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnDelFactor
            // 
            this.btnDelFactor.BackColor = System.Drawing.SystemColors.Control;
            this.btnDelFactor.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnDelFactor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDelFactor.Location = new System.Drawing.Point(241, 280);
            this.btnDelFactor.Name = "btnDelFactor";
            this.btnDelFactor.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnDelFactor.Size = new System.Drawing.Size(116, 25);
            this.btnDelFactor.TabIndex = 23;
            this.btnDelFactor.Text = "価格形成要因削除";
            this.btnDelFactor.Click += new System.EventHandler(this.btnDelFactor_Click);
            // 
            // pnlGrid
            // 
            this.pnlGrid.Location = new System.Drawing.Point(8, 48);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Size = new System.Drawing.Size(504, 216);
            this.pnlGrid.TabIndex = 24;
            // 
            // frmAddFactor
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(528, 326);
            this.ControlBox = false;
            this.Controls.Add(this.pnlGrid);
            this.Controls.Add(this.btnDelFactor);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnAddFactor);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.grpAdd);
            this.Controls.Add(this.glpFactor);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddFactor";
            this.ShowInTaskbar = false;
            this.Text = "価格形成要因属性設定";
            this.Load += new System.EventHandler(this.frmAddFactor_Load);
            this.grpAdd.ResumeLayout(false);
            this.glpFactor.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region プライベート メソッド

		/// <summary>
		/// 価格形成要因属性を追加する
		/// </summary>
		/// <param name="info"></param>
		private void AddFactor(CRsnFactorBase info)
		{

			// The success message and the M_要因 reload happen only when AddFactor returns true; on
			// false nothing is shown.
			if(m_Factor.AddFactor(m_JkyoData.JkoNo ,info))
			{
				MessageBox.Show("追加しました。","路線価等情報公開システムVer4.00",MessageBoxButtons.OK,MessageBoxIcon.Information);
				FillChunk();
			}
		}
		/// <summary>
		/// 価格形成要因属性を削除する
		/// </summary>
		/// <param name="info"></param>
		private void DelFactor(CRsnFactorBase info)
		{
			// M_要因の削除
			m_Factor.RemoveFactor(m_JkyoData.JkoNo,info);

			// Reloads M_要因 whatever RemoveFactor did, so GetView filters against current rows.
			FillChunk();
		}

		/// <summary>
		/// 規定要因から情報をピッキングし、基本情報を返す
		/// </summary>
		/// <returns>要因情報基本クラス</returns>
		private CRsnFactorBase GetBaseInfo()
		{
			int index ;

			// CurrentRowIndex is -1 when no row is current; the four cells are read by position,
			// matching the first four columns in the grid's table style.
			index = grdFactorList.CurrentRowIndex ;

			if(index == -1)
				return null ;

			CRsnFactorBase info = new CRsnFactorBase();

			info.CodeNo = grdFactorList[index,0].ToString();
			info.FactorName = grdFactorList[index,1].ToString(); 
			info.CategoryCode = grdFactorList[index,2].ToString(); 
			info.Category = grdFactorList[index,3].ToString() ;
			info.FType = m_FType ;

			return info ;
		}

		/// <summary>
		/// DSに表示データを返す
		/// </summary>
		/// <returns></returns>
		private int FillChunk()
		{
			int			n=0;

			// m_FactorData is the same table as m_ds.M_要因, so this full reload is what GetView's
			// Select sees; the return value is the row count from Fill.
			m_FactorData.Clear() ;
			string	strSql = "SELECT * FROM M_要因" ;
			using(OleDbCommand cm = m_Factor.CreateCommand(strSql))
			{
				OleDbDataAdapter adp		= new OleDbDataAdapter(cm) ;
				n			= adp.Fill(m_FactorData) ;
			}
			return n ;
		}

		/// <summary>
		/// フォームのイニシャライズ
		/// </summary>
		/// <returns></returns>
		public int InitForm()
		{
				// FillChunk needs m_FactorData, so the dataset must be created before it runs.
				m_ds		= new DSFactor() ;
				m_FactorData	= m_ds.M_要因 ;
				FillChunk();

				string[] tableNames = new string[]{m_ds.M_要因コード.TableName,m_ds.M_要因数値.TableName,
					m_ds.M_要因計算.TableName,m_ds.M_直接格差率.TableName};
				foreach(string tn in tableNames)
				{
					// Each table is filled, and then 名称 and 条件CODE become required, so rows
					// without them are rejected later.
					m_Factor.Adapter(tn).Fill(m_ds,tn);
					//名称⇔条件ＣＯＤＥの必須制限をかける
					m_ds.Tables[tn].Columns["名称"].AllowDBNull		=false;
					m_ds.Tables[tn].Columns["条件CODE"].AllowDBNull	=false;
				}

				DataGridTableStyle tstyle = new DataGridTableStyle();
				tstyle.MappingName = "M_要因コード";

				// Only the first four columns are styled; the loop breaks when i reaches 4, which
				// matches the four entries in tWidth, and a width of 0 hides columns 0 and 2.
				int i=0 ;
				int[] tWidth = new int[]{0,280,0,130} ;
				foreach( DataColumn dc in m_ds.Tables["M_要因コード"].Columns)
				{
					tstyle.GridColumnStyles.Add(new DataGridTextBoxColumn());
					tstyle.GridColumnStyles[i].MappingName = dc.ColumnName ;
					tstyle.GridColumnStyles[i].HeaderText = dc.ColumnName ;
					tstyle.GridColumnStyles[i].Width = tWidth[i];
					tstyle.GridColumnStyles[i].ReadOnly = true ;
					if( 4 == ++i)
						break;
				}
				tstyle.SelectionBackColor	= Color.Yellow ;
				tstyle.SelectionForeColor	= Color.Black ;
				tstyle.GridLineColor		= Color.RosyBrown ;
				grdFactorList.TableStyles.Add(tstyle) ;

				// Ten widths are given, so M_要因 may have at most ten columns or tmpWidth[i]
				// throws.
				int[] tmpWidth = new int[]{0,0,0,280,130,0,0,0,0,0};
				grdFactorList.TableStyles.Add(new DataGridTableStyle());
				grdFactorList.TableStyles[1].MappingName = "M_要因";
				i=0 ;
				foreach( DataColumn dc in m_ds.M_要因.Columns)
				{
					grdFactorList.TableStyles[1].GridColumnStyles.Add(new DataGridTextBoxColumn());
					grdFactorList.TableStyles[1].GridColumnStyles[i].MappingName = dc.ColumnName ;
					grdFactorList.TableStyles[1].GridColumnStyles[i].HeaderText = dc.ColumnName ;
					grdFactorList.TableStyles[1].GridColumnStyles[i].Width = tmpWidth[i];
					grdFactorList.TableStyles[1].GridColumnStyles[i].ReadOnly = true ;
					i++ ;
				}
				// The first view uses M_要因コード because rdoCode is the default kind.
				DataView vw = GetView("M_要因コード",rdoAdd.Checked);

				grdFactorList.CaptionVisible = false ;
				grdFactorList.BackgroundColor = SystemColors.Control ;
				vw.AllowNew		= false ;
				vw.AllowDelete	= false ;
				vw.AllowEdit	= false ;
				grdFactorList.DataSource = vw ;
				grdFactorList.Parent = this ;
				this.Controls.Add(grdFactorList);

				// Each button is renamed to its table name, so UpdateDataView can use btn.Name
				// both as the table to filter and as the style mapping name.
				rdoCode.Name = "M_要因コード";
				rdoNumeric.Name= "M_要因数値";
				rdoDirect.Name = "M_直接格差率";
				rdoCalculation.Name = "M_要因計算";

				RadioButton[] rdbtn = new RadioButton[]{rdoCode,rdoNumeric,rdoCalculation,rdoDirect};
				foreach(RadioButton varRdo in rdbtn)
				{
					// ChangeFactorType is registered first, so m_FType is updated before
					// UpdateDataView builds its filter from it.
					varRdo.CheckedChanged += new EventHandler(this.ChangeFactorType) ;
					varRdo.CheckedChanged += new EventHandler(this.UpdateDataView) ;
				}

				return 0;
		}

		/// <summary>
		/// 追加か削除かに応じて表示を変える
		/// </summary>
		/// <param name="mode">追加=true</param>
		private void SetAddModeStyle(bool mode)
		{
			if(mode)
			{
				btnAddFactor.Visible = true ;
				btnDelFactor.Visible = false ;
			}
			else
			{
				// Delボタンを表示
				btnAddFactor.Visible = false ;
				btnDelFactor.Visible = true ;
			}
		}

		/// <summary>
		/// 選択要因コードが変更されたとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ChangeFactorType(object sender,EventArgs e)
		{
			RadioButton btn;
			btn = sender as RadioButton ;
			// CheckedChanged fires on the button being unchecked as well; only the newly checked
			// one goes on.
			if(!btn.Checked)
				return ;

			m_CheckedRadio = btn ;

			// 数量型割れの切換
			if(rdoCode.Checked)
			{
				m_FType = EFactorType.MtrxCode ;
			}
			else if(rdoNumeric.Checked)
			{
				m_FType = EFactorType.MtrxNmbr ;
			}
			else if(rdoCalculation.Checked)
			{
				m_FType = EFactorType.CntiQnty ;
			}
			else if(rdoDirect.Checked)
			{
				m_FType = EFactorType.DrctDiff;
			}
		}

		/// <summary>
		/// 価格形成要因属性を追加するボタンが押されたとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAddFactor_Click(object sender, System.EventArgs e)
		{
			CRsnFactorBase info;

			info = GetBaseInfo();
			if(info == null)
				return ;

			// Positional ? parameters must be added in this order. The code is m_FType as two
			// digits (a byte of 3 becomes "03"), and a null link code is sent as "". The check
			// runs only if the connection is already open, otherwise it goes straight to
			// confirmation.
			string strSql = "SELECT COUNT(*) FROM M_要因 " +"WHERE 要因項目CODE = ? "+"AND 要因項目TableNo = ? "+"AND EL = ? ";
			using(OleDbCommand cm = m_Factor.CreateCommand(strSql))
			{
				cm.Parameters.AddWithValue("@code", ((byte)m_FType).ToString("D2"));
				cm.Parameters.AddWithValue("@tableNo", info.CodeNo);
				cm.Parameters.AddWithValue("@el", m_BaseRsnLinkCode ?? "");
				if(cm.Connection.State == ConnectionState.Open)
				{
					if((int)cm.ExecuteScalar() > 0)
					{
						MessageBox.Show("既に要因が登録されています。","",MessageBoxButtons.OK,
							MessageBoxIcon.Information);
						return ;
					}
				}
			}
			if(DialogResult.Yes ==
				MessageBox.Show("価格形成要因属性を追加しますか？","路線価等情報公開システムVer4.00",
				MessageBoxButtons.YesNo,MessageBoxIcon.Question))
				//ここで要因の追加を行う
				AddFactor(info);

			// The view is refreshed even when the user answers No.
			UpdateDataView(m_CheckedRadio,null);
		}

		/// <summary>
		/// 価格形成要因属性削除ボタンが押されたとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDelFactor_Click(object sender, System.EventArgs e)
		{
			// 表から規定要因を選択
			CRsnFactorBase info ;

			info = GetBaseInfo();
			if(info == null)
				return ;
			string strSql = "SELECT COUNT(*) FROM M_要因 "+"WHERE 要因項目CODE = ? "+"AND 要因項目TableNo = ? "+"AND EL = ? ";
			using(OleDbCommand cm = m_Factor.CreateCommand(strSql))
			{
				// Same lookup as in the add handler, but here it stops when no entry exists.
				cm.Parameters.AddWithValue("@code", ((byte)m_FType).ToString("D2"));
				cm.Parameters.AddWithValue("@tableNo", info.CodeNo);
				cm.Parameters.AddWithValue("@el", m_BaseRsnLinkCode ?? "");
				if(cm.Connection.State == ConnectionState.Open)
				{
					if((int)cm.ExecuteScalar() == 0)
					{
						MessageBox.Show("要因が登録されていません。","",MessageBoxButtons.OK,
							MessageBoxIcon.Information);
						return ;
					}
				}
			}

			if(DialogResult.Yes ==
				MessageBox.Show("価格形成要因属性を削除しますか？","路線価等情報公開システムVer4.00",
				MessageBoxButtons.YesNo,MessageBoxIcon.Question))
			// ここで価格形成要因属性を削除
				DelFactor(info);

			// The view is refreshed even when the user answers No.
			UpdateDataView(m_CheckedRadio,null);
		}

		/// <summary>保存ボタンが押されたとき</summary>
		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			m_Factor.Commit();
			Close() ;
		}

		/// <summary>キャンセルボタンが押されたとき</summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			m_Factor.Rollback();
			Close() ;
		}

		/// <summary>価格形成要因属性追加削除ラジオボタンが変更されたら</summary>
		private void rdoAddDel_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton btn;
			btn = sender as RadioButton ;
			if(!btn.Checked)
				return ;

			if(rdoAdd.Checked)
			{
				btnAddFactor.Show() ;
				btnDelFactor.Hide() ;
			}
			else 
			{
				btnDelFactor.Show();
				btnAddFactor.Hide() ;
			}

			// grdFactorList is null only during the constructor's rdoAdd.Checked assignment.
			if(grdFactorList != null)
				UpdateDataView(m_CheckedRadio,null);
		}

		/// <summary>
		/// M_要因に採用されている要素IDから元テーブルから抽出しなおすためにView取得
		/// </summary>
		private DataView GetView(string TBLName,bool bAdd)
		{
			if(m_ds == null)
				return null ;

			// The rows are picked by link code and the current kind as two digits, so m_FType must
			// already be set for the button being shown.
			string  filter = string.Format("EL = '{0}' AND 要因項目CODE = '{1:D2}'"
				,m_BaseRsnLinkCode,(byte)m_FType);
			DataRow[] drAry = m_ds.M_要因.Select(filter);

			filter = "";
			
			if(drAry.Length>0) 
			{
				filter = "";
				// In add mode the used codes are excluded, and in delete mode only they are shown.
				// With rows whose column 2 is 001 and 005, add mode gives "CodeNo NOT IN ( '001',
				// '005')".
				if(bAdd)	{ filter = "CodeNo NOT IN ( ";	}
				else		{ filter = "CodeNo IN ( ";}

				DataRow[] drzys = m_ds.M_要因.Select(string.Format("EL = '{0}' AND 要因項目CODE = '{1:D2}'",m_BaseRsnLinkCode,(byte)m_FType));
				foreach(DataRow dr in drzys)
				{
					filter += "'"; 
					filter += dr[2].ToString();
					filter += "', ";
				}
				// Strips the trailing ", " left by the loop before closing the list.
				filter = filter.TrimEnd(' ', ',') + ")";
			}
			else
			{
				// With no used codes, add mode shows every row, and delete mode applies the filter
				// CodeNo = 000 instead of an empty IN list.
				if(bAdd)	{ filter = "";}	else { filter = " CodeNo = 000" ; }
			}
			
			// Rows are sorted by CodeNo; only unchanged and added rows appear.
			DataView	vw	= new DataView(m_ds.Tables[TBLName],filter,"CodeNo",DataViewRowState.Unchanged|DataViewRowState.Added);

			return vw ;
		}

		/// <summary>
		/// 規定要因割れの切換
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UpdateDataView(object sender,EventArgs e)
		{
			if(grdFactorList == null)
				return ;
			
			DataView vw = null;
			RadioButton btn;
			btn = sender as RadioButton ;
			// A null sender or an unchecked button leaves the grid as it is; the click handlers
			// pass m_CheckedRadio to redisplay the current kind.
			if(btn == null)
				return ;

			if(!btn.Checked)
				return ;

			bool bAdd = rdoAdd.Checked;

			vw = GetView(btn.Name,bAdd);
			grdFactorList.DataSource = vw;
			// The four-column style is pointed at the current table so it applies to whichever
			// table is bound.
			grdFactorList.TableStyles[0].MappingName = btn.Name; 
			if(vw != null)
			{
				vw.AllowNew = false ;
				vw.AllowDelete = false ;
				vw.AllowEdit = false ;
			}
		}

		/// <summary>
		/// 画面表示の際、地経属性の下につける
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmAddFactor_Load(object sender, System.EventArgs e)
		{
			Point	ptr, move;
			ptr = m_Parent.Location ;
			// Places this dialog directly below the parent form, with the left edges aligned.
			move = new Point(ptr.X,m_Parent.Location.Y + m_Parent.Height);
			this.Location = move ;
		}
		#endregion

	}
}
