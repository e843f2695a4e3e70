/*
 * A grid dialog for viewing or editing one factor comparison table (a DataTable). Given a parent
 * transaction, the constructor opens a nested transaction and makes the grid editable. Without
 * one, the grid is read-only and the clear and save buttons are hidden. Current-cell changes
 * number rows and fill blank columns with 0. Save checks the row count and the required columns,
 * then asks the table's CheckDetails before committing the nested transaction. Cancel rolls the
 * nested transaction back, and clear deletes the table's rows from M_要因 inside the same nested
 * transaction.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Rsn.Factor;

namespace Rsn.UIForm
{
	/// <summary>
	/// frmDirectFact の概要の説明です。
	/// </summary>
	public class frmFactDetails : System.Windows.Forms.Form
	{
		// デザイナからコントロールに直接呼べるようにpublic
		public System.Windows.Forms.Button btnClear;
		/// <summary>
		/// Built in the data constructor rather than InitializeComponent, so a form made with the
		/// parameterless constructor has no grid and its grid handlers are never attached.
		/// </summary>
		private System.Windows.Forms.DataGrid gridFactorTable;
		public System.Windows.Forms.Button btnClose;
		public System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.Panel pnlMain;
		public System.Windows.Forms.Label lblBase;
		public System.Windows.Forms.Label lblOther;
		public System.Windows.Forms.ToolTip ttpMsg;

		/// <summary>
		/// コードを走らせるときだけ、親孫トランザクションあり
		/// デザイン上ではなし。
		/// </summary>
		OleDbTransaction m_ChildTxn;
		DataTable m_dt;
		/// <summary>
		/// True only when the table's exact runtime type is CCntiQntyFactor; it turns off the
		/// serial numbering in column 0.
		/// </summary>
		bool m_bCntiQnty = false;	//近接性格差
		Form m_ParentForm;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
			
		//要因コードなどとかの画面
		public frmFactDetails()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// 比準表と親のトランザクションを受け取って画面を作る。
		/// トランザクションがなければ参照のみ。
		/// </summary>
		public frmFactDetails(DataTable dt, OleDbTransaction ParentTxn, Form Parent) : this()
		{
			m_ParentForm = Parent;
			bool ReadOnlyFlg = false;
			// Bound through a DataView so AllowNew and AllowDelete can be set without touching the
			// table; rows can never be deleted from the grid.
			DataView dv = new DataView(dt);
			dv.AllowDelete = false;

			if(ParentTxn != null)
			{
				// 孫を更新するのでBegin
				m_ChildTxn = ParentTxn.Begin();
				// At 30 or more rows no new-row line is offered, matching the 30-row limit checked
				// on save.
				if(dv.Table.Rows.Count >= 30) dv.AllowNew = false;
			}
			// デザイン上でMainＦｏｒｍをいじるとき
			else
			{
				btnClose.Text = "閉じる";
				// 参照なので、完全に隠しておかないとさわれるが記録されない
				btnClear.Hide();
				btnUpdate.Hide();
				ReadOnlyFlg = true;
				this.Text = "比準表";
				dv.AllowNew = false;
				dv.AllowDelete = false;
			}
			
			m_dt = dt;
			// An exact type comparison, so a subclass of CCntiQntyFactor does not set the flag,
			// whereas the save validation's "as" test would match it.
			if(m_dt.GetType() == typeof(Rsn.Factor.CCntiQntyFactor))
			{
				m_bCntiQnty = true;
			}
			// イベント登録前にデータセットしておく
			// --------- grid設定 ---------
			gridFactorTable = new DataGrid();
			pnlMain.Controls.Add(gridFactorTable);
			gridFactorTable.Dock = DockStyle.Fill;
			gridFactorTable.DataSource = dv;

			gridFactorTable.BackgroundColor = SystemColors.Control;
			gridFactorTable.CaptionVisible = false;
		
			int i = 0;
			DataGridTableStyle ts = new DataGridTableStyle();
			ts.AllowSorting = false;
			ts.MappingName = dt.TableName;
			DataGridTextBoxColumnEx TextQbanColum;
			// Builds one column style per table column, in column order, so style index i matches
			// column i in the type-specific switch below.
			foreach(DataColumn dc in dt.Columns)
			{
				TextQbanColum = new DataGridTextBoxColumnEx();  //触っても↓でupdate登録する場合
				// Every column style reports text that is too long to ex_TextLengthOvered.
				TextQbanColum.TextLengthOvered +=new EventHandler(ex_TextLengthOvered);
				if(dt as FactorDetailsTBL != null)
				{
					// For FactorDetailsTBL tables, a cell losing focus is passed straight to the
					// table's own OnLostFocusEx handler.
					TextQbanColum.LostFocusEx += new EventHandler( (dt as FactorDetailsTBL).OnLostFocusEx);
				}
				
				ts.GridColumnStyles.Add(TextQbanColum);
				ts.GridColumnStyles[i].ReadOnly = ReadOnlyFlg;
				// Default width 30, widened per table type below; for example, in CMtrxCodeFactor
				// column 0 becomes read-only at width 40 and column 1 becomes width 120.
				ts.GridColumnStyles[i].Width = 30;
				switch(dt.GetType().Name)
				{
					case "CMtrxCodeFactor":
						if(i == 0) 
						{
							ts.GridColumnStyles[i].ReadOnly = true;
							ts.GridColumnStyles[i].Width = 40;
						}
						if(i == 1) ts.GridColumnStyles[i].Width = 120;
						break;
					case "CMtrxNmbrFactor":
						if(i == 0)
						{
							ts.GridColumnStyles[i].ReadOnly = true;
							ts.GridColumnStyles[i].Width = 40;
						}
						else if(i == 1 || i == 2) ts.GridColumnStyles[i].Width = 70;
						break;
					case "CCntiQntyFactor":
						if(i == 0 || i == 1 || i == 2 || i == 3)
						{
							ts.GridColumnStyles[i].ReadOnly = ReadOnlyFlg;
							ts.GridColumnStyles[i].Width = 100;
						}
						break;
					case "CDrctDiffFactor":
						if(i == 0) 
						{
							ts.GridColumnStyles[i].ReadOnly = true;
							ts.GridColumnStyles[i].Width = 40;
						}
						else if(i == 1 ||i == 2) ts.GridColumnStyles[i].Width = 100;
						break;
				}
				ts.GridColumnStyles[i].NullText = "";
				ts.GridColumnStyles[i].MappingName = dc.ColumnName;
				ts.GridColumnStyles[i].HeaderText = dc.ColumnName;
				i++;
			}
			gridFactorTable.TableStyles.Add(ts);
			
			// --------- イベント登録 ---------
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			// The designer already attached btn_Close_Click, so this button runs both handlers:
			// first the plain Close, then cancel and rollback.
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			
			// MouseDown用は広いテーブル（多い比準表）のときの追加行のため
			this.gridFactorTable.CurrentCellChanged += new System.EventHandler(this.gridFactorTable_CurrentCellChanged);
			this.gridFactorTable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridFactorTable_MouseDown);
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
			this.btnClear = new System.Windows.Forms.Button();
			this.ttpMsg = new System.Windows.Forms.ToolTip(this.components);
			this.btnClose = new System.Windows.Forms.Button();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.lblBase = new System.Windows.Forms.Label();
			this.lblOther = new System.Windows.Forms.Label();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// btnClear
			// 
			this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnClear.BackColor = System.Drawing.SystemColors.Control;
			this.btnClear.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnClear.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnClear.Location = new System.Drawing.Point(34, 278);
			this.btnClear.Name = "btnClear";
			this.btnClear.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnClear.Size = new System.Drawing.Size(88, 29);
			this.btnClear.TabIndex = 6;
			this.btnClear.Text = "初期化";
			this.ttpMsg.SetToolTip(this.btnClear, "実行すると登録されているデータは破棄されます。");
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.BackColor = System.Drawing.SystemColors.Control;
			this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnClose.Location = new System.Drawing.Point(488, 278);
			this.btnClose.Name = "btnClose";
			this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnClose.Size = new System.Drawing.Size(88, 29);
			this.btnClose.TabIndex = 8;
			this.btnClose.Text = "キャンセル";
			this.ttpMsg.SetToolTip(this.btnClose, "変更点は取り消されます。");
			this.btnClose.Click += new System.EventHandler(this.btn_Close_Click);
			// 
			// btnUpdate
			// 
			this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUpdate.BackColor = System.Drawing.SystemColors.Control;
			this.btnUpdate.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnUpdate.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnUpdate.Location = new System.Drawing.Point(400, 278);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnUpdate.Size = new System.Drawing.Size(88, 29);
			this.btnUpdate.TabIndex = 7;
			this.btnUpdate.Text = "保存";
			// 
			// lblBase
			// 
			this.lblBase.BackColor = System.Drawing.Color.Transparent;
			this.lblBase.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblBase.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblBase.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblBase.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblBase.Location = new System.Drawing.Point(12, 31);
			this.lblBase.Name = "lblBase";
			this.lblBase.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblBase.Size = new System.Drawing.Size(22, 232);
			this.lblBase.TabIndex = 10;
			this.lblBase.Text = "           主要な街路";
			this.lblBase.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblOther
			// 
			this.lblOther.BackColor = System.Drawing.SystemColors.Control;
			this.lblOther.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblOther.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblOther.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblOther.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblOther.Location = new System.Drawing.Point(37, 6);
			this.lblOther.Name = "lblOther";
			this.lblOther.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblOther.Size = new System.Drawing.Size(539, 19);
			this.lblOther.TabIndex = 9;
			this.lblOther.Text = "その他の街路";
			this.lblOther.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// pnlMain
			// 
			this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlMain.Location = new System.Drawing.Point(40, 32);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(536, 232);
			this.pnlMain.TabIndex = 11;
			// 
			// frmFactDetails
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(592, 312);
			this.ControlBox = false;
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnUpdate);
			this.Controls.Add(this.lblBase);
			this.Controls.Add(this.lblOther);
			this.Controls.Add(this.btnClear);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmFactDetails";
			this.ShowInTaskbar = false;
			this.Text = "比準表";
			this.Resize += new System.EventHandler(this.frmFactDetails_Resize);
			this.Load += new System.EventHandler(this.frmFactDetails_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void btn_Close_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnUpdate_Click(object sender, EventArgs e)
		{
			// The binding manager's Count includes the pending new row while one is being edited.
			BindingManagerBase bm = gridFactorTable.BindingContext[gridFactorTable.DataSource,gridFactorTable.DataMember];
			int nCount = bm.Count;
			if(nCount == 0)
			{
				MessageBox.Show("比準表が入力されていません。","路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			else if(nCount > 30)
			{
				MessageBox.Show("作成できるのは30行までです。","路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			DataView dv = (DataView)gridFactorTable.DataSource;
			// Re-enabled before validation, so after a failed check the grid again offers a new
			// row even when it holds 30 rows.
			if(!dv.AllowNew)
			{
				dv.AllowNew = true;
			}
			
			// ここからバリデーション
			// DataGridTextboxColum が取れないのでcellを使えない（typeには入っているがそんなインスタンス化できない）
			
			string strMsg = "項目";
			bool bErr = false;

			// Moving bm.Position walks through every row, which also moves the grid's current row.
			for(int i = 0;i < bm.Count; i++)
			{
				if(bErr) break;
				bm.Position = i;
				DataRowView drv = bm.Current as DataRowView;
				if(drv != null)
				{
					DataRow dr = drv.Row;
					for(int j = 0;j < m_dt.Columns.Count; j++)
					{	
						// 近接性では0列目が必要
						if((m_dt as CCntiQntyFactor) != null)
						{
							// Continuous-quantity tables require column 0 (the lower bound); other
							// tables require column 1, and only CMtrxNmbrFactor gets a specific
							// field name in the message.
							if(dr[0] != System.DBNull.Value) continue;
							bErr = true;
							strMsg = "近接性下限";
							break;
						}
						// 近接性以外で必要な1列目
						else if(dr[1] == System.DBNull.Value)
						{
							bErr = true;
							if((m_dt as CMtrxNmbrFactor) != null) strMsg = "範囲1";
							break;
						}
					}
				}
			}
			
			if(bErr)
			{
				MessageBox.Show(strMsg + "に値を入力してください。","路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Information);	
				return;
			}

			FactorDetailsTBL fdtbl = m_dt as FactorDetailsTBL;
			try 
			{
				// Any rule failure reported by the table leaves the transaction open and the
				// dialog showing, so the user can correct the data and save again.
				if(fdtbl.CheckDetails())
				{
					if(m_ChildTxn != null) m_ChildTxn.Commit();
					DialogResult = DialogResult.OK;
					Close();
				}
				else
				{
					MessageBox.Show("エラーを解決して下さい。","路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Information);	
					return;
				}
			} 
			catch (Exception ex)
			{
				// An exception is only displayed; the transaction is neither committed nor rolled
				// back, and the dialog stays open.
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			if(m_ChildTxn != null) m_ChildTxn.Rollback();
			Close();
		}

		private void gridFactorTable_CurrentCellChanged(object sender, EventArgs e)
		{
			DataView dv = null;
			BindingManagerBase bm = gridFactorTable.BindingContext[gridFactorTable.DataSource,gridFactorTable.DataMember];
			int nRows = bm.Count;
			// Position -1 means no current row, so there is nothing to number or fill.
			if(bm.Position == -1) return;	// 上書きするとき
			// データグリッドの編集中の配列のセルの行列取得
			DataGridCell cResult = gridFactorTable.CurrentCell;
			int i = cResult.RowNumber;
			int j = gridFactorTable.CurrentCell.ColumnNumber;
			dv = (DataView)gridFactorTable.DataSource;

			// Stops new-row entry once the table holds 30 rows and the binding count (which
			// includes the new row) passes 30.
			if(dv.Table.Rows.Count > 29 && dv.AllowNew && bm.Count > 30)
			{
				dv.AllowNew = false;
			}

			DataRowView drv = (DataRowView)bm.Current;
			DataRow dr = drv.Row;

			if(!m_bCntiQnty && j != 0)	// 近隣性補正は通し番号必要なし
			{
				// Writes a two-digit serial number into column 0, for example grid row index 4
				// becomes "05"; it is skipped when editing column 0 itself.
				gridFactorTable[i, 0] = string.Format("{0:D2}", i +1);
			}
			
			int nNmberLimit = 1;
			// Columns up to nNmberLimit are left as entered: columns 0–1 normally, 0–2 for
			// CMtrxNmbrFactor; every later null becomes 0.
			if(m_dt as CMtrxNmbrFactor!=null) nNmberLimit = 2;

			for(int l = 0;l < m_dt.Columns.Count; l++)
			{
				if(l > nNmberLimit && dr[l] == System.DBNull.Value)
				{
					// Isで一括判定できないので配列ごとにチェック
					dr[l] = 0;
				}
			}
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			try
			{
				if(MessageBox.Show("実行すると登録されているデータは破棄されます。\n" +
					"初期化しますか？", "路線価等情報公開システムVer4.00", MessageBoxButtons.YesNo, MessageBoxIcon.Question) 
					== DialogResult.Yes)
				{
					OleDbConnection cn = m_ChildTxn.Connection;
					// データベースの初期化
					using (OleDbCommand cmd = cn.CreateCommand())
					{
						cmd.Transaction = m_ChildTxn;
						string strCommandText = "";
						// The table name is read as a three-character table number followed by the
						// factor kind, for example a name ending in 要因数値 gives code "02"; an
						// unknown kind leaves the code empty.
						string strTableNo = m_dt.TableName.Substring(0, 3);
						string strFactor = m_dt.TableName.Substring(3);
						string strCode = "";
						switch(strFactor)
						{
							case "要因コード" :
								strCode = "01";
								break;
							case "要因数値" :
								strCode = "02";
								break;
							case "要因計算" :
								strCode = "03";
								break;
							case "直接格差率" :
								strCode = "04";
								break;
						}
						strCommandText = "DELETE * FROM M_要因 WHERE 要因項目CODE = ?" +
							" AND 要因項目TableNo = ?";
						
						cmd.CommandText = strCommandText;
						// OleDb binds ? placeholders by position, not by name, so these two Add
						// calls must stay in the same order as the placeholders.
						cmd.Parameters.Add("@要因項目CODE", OleDbType.VarWChar).Value = strCode;
						cmd.Parameters.Add("@要因項目TableNo", OleDbType.VarWChar).Value = strTableNo;
						cmd.ExecuteNonQuery();
					}
					
					// 画面クリア
					BindingManagerBase bm = gridFactorTable.BindingContext[gridFactorTable.DataSource,gridFactorTable.DataMember];
					// Deleting the current row moves the position, so the loop runs until no rows
					// remain and the position is -1.
					while(bm.Position != -1) 
					{ 
						DataRowView drv = bm.Current as DataRowView;
						drv.Row.Delete(); 
					}
				}
				
				// Runs even when the user answers No, so new-row entry is always allowed again
				// after the button is pressed.
				DataView dv = (DataView)gridFactorTable.DataSource;
				if(!dv.AllowNew)
				{
					dv.AllowNew = true;
				}
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		private void frmFactDetails_Load(object sender, EventArgs e)
		{
			if(m_ParentForm == null) return;
			// Places the dialog against the parent's right edge, aligned with its top.
			Point LOC = new Point(m_ParentForm.Right, m_ParentForm.Top);
			this.Location = LOC;
		}

		private void frmFactDetails_Resize(object sender, EventArgs e)
		{
			// Keeps the vertical and horizontal header labels the same size as the grid panel.
			lblBase.Height = pnlMain.Height;
			lblOther.Width = pnlMain.Width;
		}

		private void gridFactorTable_MouseDown(object sender, MouseEventArgs e)
		{
			DataGrid.HitTestInfo Hit = gridFactorTable.HitTest(e.X, e.Y);
			if(Hit.Type != DataGrid.HitTestType.Cell) return;
			
			BindingManagerBase bm = gridFactorTable.BindingContext[gridFactorTable.DataSource,gridFactorTable.DataMember];
			// With only one row, a click in row 0 may not change the current cell; calling the
			// handler directly still numbers and zero-fills that row.
			if(bm.Count != 1) return;
			if(gridFactorTable.CurrentCell.RowNumber == 0)
			{
				gridFactorTable_CurrentCellChanged(sender, null);
			}
		}

		private void ex_TextLengthOvered(object sender, System.EventArgs e)
		{
			DataGridTextBoxColumnEx ex = sender as DataGridTextBoxColumnEx;
			// Keeps only the first 50 characters of the editing text box.
			ex.TextBox.Text = ex.TextBox.Text.Substring(0,50);
			MessageBox.Show("50文字以上は切り捨てられます。","路線価等情報公開システムVer4.00",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
		}
	}
}
