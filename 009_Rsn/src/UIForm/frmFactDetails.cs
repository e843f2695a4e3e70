/*
 * Shows one factor-details table in an editable DataGrid, or read-only when no parent transaction
 * is given, and applies or discards its edits inside a nested OleDb transaction. The main
 * constructor wraps the table in a DataView, starts the child transaction and builds one
 * DataGridTextBoxColumnEx style per column, with widths and read-only flags chosen by the table's
 * runtime type. While the user edits, the grid handlers number rows, fill empty numeric cells with
 * 0 and keep the row count at 30. Save checks for blank key cells and calls CheckDetails, then
 * commits the child transaction. Cancel rolls it back, and Clear deletes the stored rows for this
 * table inside that same transaction.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using Rsn.Factor;

namespace Rsn.UIForm
{
    /// <summary>
    /// 要因明細表詳細用Formクラスです。
    /// </summary>
    public class frmFactDetails : System.Windows.Forms.Form
    {
        private System.Windows.Forms.DataGrid gridFactorTable;
        /// <summary>
        /// Nested transaction begun from the parent's transaction. It stays null in view-only mode,
        /// is committed by a successful save and is rolled back on cancel.
        /// </summary>
        private OleDbTransaction m_ChildTxn;
        /// <summary>
        /// Source table; its runtime type picks the column layout, the blank-cell rule and the
        /// columns left unfilled.
        /// </summary>
        private DataTable m_dt;
        /// <summary>
        /// True only when m_dt's exact type is CCntiQntyFactor; it turns off the automatic row
        /// numbering in column 0.
        /// </summary>
        private bool m_bCntiQnty;
        /// <summary>
        /// Form beside which this form is placed on load; may be null.
        /// </summary>
        private Form m_ParentForm;
        public System.Windows.Forms.Button btnClear;
        public System.Windows.Forms.Button btnClose;
        public System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Panel pnlMain;
        public System.Windows.Forms.Label lblBase;
        public System.Windows.Forms.Label lblOther;
        public ToolTip ttpMsg;
        private System.ComponentModel.IContainer components;

        public frmFactDetails()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 要因明細表を表示します。
        /// </summary>
        /// <param name="dt">ContiQnty, MtrxNmbrなど</param>
        /// <param name="ParentTxn">親OleDbTransaction</param>
        public frmFactDetails(DataTable dt, OleDbTransaction ParentTxn, Form Parent)
            : this()
        {
            // A null ParentTxn puts the form in view-only mode: Clear and Save are hidden, no rows
            // can be added and every column is read-only.
            m_ParentForm = Parent;
            bool bReadOnly = false;
            // The grid is bound to this view rather than to dt, so its AllowNew and AllowDelete
            // flags decide whether rows can be added or removed in the grid.
            DataView dv = new DataView(dt);
            dv.AllowDelete = false;
            if (ParentTxn != null)
            {
                // Every database change made from this form, such as the DELETE in btnClear_Click,
                // runs in this child until Save commits it or Cancel rolls it back.
                m_ChildTxn = ParentTxn.Begin();
                // A table that already has 30 rows gets no new-row line, matching the 30-row limit
                // checked on save.
                if (dv.Table.Rows.Count >= 30)
                {
                    dv.AllowNew = false;
                }
            }
            else //計算式を見るだけ
            {
                this.btnClose.Text = "閉じる";
                this.btnClear.Hide();
                this.btnUpdate.Hide();
                bReadOnly = true;
                this.Text = "比準表";
                dv.AllowNew = false;
                dv.AllowDelete = false;
            }
            m_dt = dt;
            // Uses an exact type comparison, so a class derived from CCntiQntyFactor leaves
            // m_bCntiQnty false.
            if (m_dt.GetType() == typeof(CCntiQntyFactor))
            {
                m_bCntiQnty = true;
            }
            //■グリッドコントロールの作成
            gridFactorTable = new DataGrid();
            pnlMain.Controls.Add(gridFactorTable);
            gridFactorTable.Dock = DockStyle.Fill;
            gridFactorTable.DataSource = dv;
            gridFactorTable.BackgroundColor = SystemColors.Control;
            gridFactorTable.CaptionVisible = false;

            int col = 0;
            DataGridTableStyle myTableStyle = new DataGridTableStyle();
            myTableStyle.AllowSorting = false;

            myTableStyle.MappingName = dt.TableName;
            foreach (DataColumn dc in dt.Columns)
            {
                //★サイズ変更 12/05/14 --------------------------------------START
                DataGridTextBoxColumnEx ex = new DataGridTextBoxColumnEx();
                ex.TextLengthOvered += new EventHandler(this.ex_TextLengthOvered);
                // When dt is a FactorDetailsTBL, its OnLostFocusEx handler is subscribed on every
                // column, so the table hears focus loss from any cell.
                FactorDetailsTBL fdtbl = dt as FactorDetailsTBL;
                if (fdtbl != null)
                    ex.LostFocusEx += new EventHandler(fdtbl.OnLostFocusEx);

                myTableStyle.GridColumnStyles.Add(ex);

                //最後にも使うのでここでセットしておく
                myTableStyle.GridColumnStyles[col].ReadOnly = bReadOnly;
                //幅をある程度狭くする
                myTableStyle.GridColumnStyles[col].Width = 30;
                // Picks widths and read-only flags from the runtime type name. For example, in a
                // CMtrxCodeFactor column 0 is read-only and 40 wide, column 1 is 120 wide and
                // every other column stays 30.
                switch (dt.GetType().Name)
                {
                    #region 要因の種類ごとの列設定
                    case "CMtrxCodeFactor":
                        if (col == 0)
                        {
                            myTableStyle.GridColumnStyles[col].ReadOnly = true;
                            myTableStyle.GridColumnStyles[col].Width = 40;
                        }
                        else if (col == 1)
                        {
                            myTableStyle.GridColumnStyles[col].Width = 120;
                        }
                        break;
                    case "CMtrxNmbrFactor":
                        if (col == 0)
                        {
                            myTableStyle.GridColumnStyles[col].ReadOnly = true;
                            myTableStyle.GridColumnStyles[col].Width = 40;
                        }
                        if (col == 1 || col == 2)
                        {
                            myTableStyle.GridColumnStyles[col].Width = 70;
                        }
                        break;
                    case "CCntiQntyFactor":
                        if (col == 0 || col == 1 || col == 2 || col == 3)
                        {
                            // Reassigns the same bReadOnly already set above, so for this type
                            // only the width changes, to 100 for the first four columns.
                            myTableStyle.GridColumnStyles[col].ReadOnly = bReadOnly;
                            myTableStyle.GridColumnStyles[col].Width = 100;
                        }
                        break;
                    case "CDrctDiffFactor":
                        if (col == 0)
                        {
                            myTableStyle.GridColumnStyles[col].ReadOnly = true;
                            myTableStyle.GridColumnStyles[col].Width = 40;
                        }
                        if (col == 1 || col == 2)
                        {
                            myTableStyle.GridColumnStyles[col].Width = 100;
                        }
                        break;
                    #endregion
                    default:
                        break;
                }
                // 空欄に(null)と表示させない
                myTableStyle.GridColumnStyles[col].NullText = "";


                // Binds the style to the DataColumn by name; the header shows that same column
                // name.
                myTableStyle.GridColumnStyles[col].MappingName = dc.ColumnName;
                myTableStyle.GridColumnStyles[col].HeaderText = dc.ColumnName;
                col++;
                //★サイズ変更 12/05/14 --------------------------------------END
            }

            // The style is added only after every column style has been set up.
            gridFactorTable.TableStyles.Add(myTableStyle);

            //■イベントの追加
            this.btnUpdate.Click += new EventHandler(this.btnUpdate_Click);
            // btnClose is also wired to btn_Close_Click in InitializeComponent. Both handlers run,
            // in registration order, and this one sets Cancel and rolls back the child
            // transaction.
            this.btnClose.Click += new EventHandler(this.btnClose_Click);

            // Numbers rows and zero-fills numeric cells as the user moves between cells;
            // gridFactorTable_MouseDown also calls this handler directly.
            this.gridFactorTable.CurrentCellChanged += new EventHandler(this.gridFactorTable_CurrentCellChanged);
            this.gridFactorTable.MouseDown += new MouseEventHandler(gridFactorTable_MouseDown);
        }

        /// <summary>
        ///後始末をする
        ///Visual Studio によって生成されたコード
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		#region Windows フォーム デザイナで生成されたコード 
		///<summary>
		///デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		///コード エディタで変更しないでください。
		///</summary>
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

        #region ボタン、グリッド等のイベント処理
        /// <summary>
        /// クローズボタンをクリックした時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Close_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 更新ボタンを押した
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
            // Binding manager over the grid's own DataSource and DataMember, so Count and Position
            // follow the rows the grid shows.
            BindingManagerBase MyEnume = this.gridFactorTable.BindingContext[this.gridFactorTable.DataSource, this.gridFactorTable.DataMember];
            int iRowCount = MyEnume.Count;
            if (iRowCount == 0)//入力データチェック
            {
                MessageBox.Show("比準表が入力されていません。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            //行数の上限チェック
            if (iRowCount > 30)
            {
                MessageBox.Show("作成できるのは30行までです。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Turns adding rows back on in case the 30-row limit had turned it off, so the grid
            // can still take rows if the dialog stays open.
            DataView dv = (DataView)gridFactorTable.DataSource;
            if (!dv.AllowNew)
                dv.AllowNew = true;

            string sName = "項目";
            bool bEmptyCell = false;
            // Walks the rows by moving the binding position and stops at the first row that has a
            // blank key cell.
            for (int i = 0; i < MyEnume.Count; i++) //行ごとに未入力のセルを調べる
            {
                if (bEmptyCell)
                    break;

                MyEnume.Position = i;
                DataRowView drv = MyEnume.Current as DataRowView;
                if (drv != null)
                {
                    DataRow dr = drv.Row;
                    for (int col = 0; col < m_dt.Columns.Count; col++)
                    {
                        // The inner loop's index is never used in the test, so each row is judged
                        // by one fixed cell. For CCntiQntyFactor that cell is column 0, and a
                        // non-null value skips the column-1 test below on every pass.
                        if (m_dt is CCntiQntyFactor)
                        {
                            if (!dr.IsNull(0))
                                continue;
                            else
                            {
                                bEmptyCell = true;
                                sName = "近接性下限";
                                break;
                            }
                        }
                        // For all other types only column 1 must be filled; the label names 範囲1
                        // for CMtrxNmbrFactor and 項目 otherwise.
                        if (dr.IsNull(1))
                        {
                            bEmptyCell = true;
                            if (m_dt is CMtrxNmbrFactor)
                                sName = "範囲1";
                            break;
                        }
                    }
                }
            }
            if (bEmptyCell)
            {
                MessageBox.Show(sName + "に値を入力してください。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            FactorDetailsTBL fdtbl = m_dt as FactorDetailsTBL;
            try
            {
                // The child transaction is committed and OK returned only when CheckDetails
                // accepts the table. Any exception from the check or the commit is only shown, and
                // the form stays open.
                if (fdtbl.CheckDetails())
                {
                    if (m_ChildTxn != null)
                        m_ChildTxn.Commit();
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    MessageBox.Show("エラーを解決して下さい。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            catch (Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }

        }

        /// <summary>
        /// クローズボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // Rolling back discards everything done in the child transaction, including a DELETE
            // issued by Clear.
            this.DialogResult = DialogResult.Cancel;
            if (m_ChildTxn != null)
                m_ChildTxn.Rollback();
            this.Close();
        }

        /// <summary>
        /// グリッドのセルを変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridFactorTable_CurrentCellChanged(object sender, System.EventArgs e)
        {
            DataView dv = null;
            BindingManagerBase MyEnume = this.gridFactorTable.BindingContext[this.gridFactorTable.DataSource, this.gridFactorTable.DataMember];
            int iCount = MyEnume.Count;
            if (MyEnume.Position == -1)
                return;

            int intRow;
            int intCol;
            DataGridCell myCell = this.gridFactorTable.CurrentCell;
            intRow = myCell.RowNumber;
            intCol = this.gridFactorTable.CurrentCell.ColumnNumber;
            dv = (DataView)gridFactorTable.DataSource;
            // Keeps the grid at 30 rows. For example, with 30 rows in the table and a 31st new row
            // showing, Count is 31 and the new-row line is turned off.
            if (dv.Table.Rows.Count > 29 && dv.AllowNew && MyEnume.Count > 30) 
            {
				dv.AllowNew = false;
            }
            DataRowView drv = (DataRowView)MyEnume.Current;
            DataRow dr = drv.Row;
            // Except for CCntiQntyFactor, leaving column 0 writes a two-digit row number into it:
            // row index 4 becomes "05" and row index 9 becomes "10".
            if (!m_bCntiQnty && intCol != 0)
                this.gridFactorTable[intRow, 0] = string.Format("{0:D2}", intRow + 1);

            // Columns with an index above iBegNullCol that are still DBNull get 0. For
            // CMtrxNmbrFactor columns 0 to 2 may stay empty, and for the other types columns 0 and
            // 1 may.
            int iBegNullCol = 1;
            if (m_dt is CMtrxNmbrFactor)
                iBegNullCol = 2;
            for (int i = 0; i < m_dt.Columns.Count; i++)
            {
                if (i > iBegNullCol && dr[i] == DBNull.Value)
                    dr[i] = 0;
            }
        }

        /// <summary>
        /// データの初期化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                DataView dv;
                if (MessageBox.Show("実行すると登録されているデータは破棄されます。\n初期化しますか？", "シミュレーションプログラム", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Relies on m_ChildTxn, which the main constructor sets whenever btnClear is
                    // left visible.
                    OleDbConnection myCon = m_ChildTxn.Connection;
                    using (OleDbCommand myCmd = myCon.CreateCommand())
                    {
                        myCmd.Transaction = m_ChildTxn;
                        string sSQL = "";
                        // Splits TableName into its first three characters, used as the table
                        // number, and the rest, used as the factor kind. A name such as "A12要因数値"
                        // gives TableNo "A12" and code "02"; a kind not listed leaves the code
                        // empty.
                        string sTbl = m_dt.TableName.Substring(0, 3);
                        string sTblCode = m_dt.TableName.Substring(3);
                        string sCode = "";
                        switch (sTblCode)
                        {
                            case "要因コード": sCode = "01"; break;
                            case "要因数値": sCode = "02"; break;
                            case "要因計算": sCode = "03"; break;
                            case "直接格差率": sCode = "04"; break;
                        }
                        // OleDb binds "?" placeholders by position, so the parameters must be
                        // added in the same order as they appear in the SQL.
                        sSQL = "DELETE * FROM M_要因 WHERE 要因項目CODE = ?" +
                            " AND 要因項目TableNo = ?";
                        myCmd.CommandText = sSQL;
                        myCmd.Parameters.AddWithValue("@Code", sCode);
                        myCmd.Parameters.AddWithValue("@TableNo", sTbl);
                        myCmd.ExecuteNonQuery();
                    }

                    BindingManagerBase MyEnume = this.gridFactorTable.BindingContext[this.gridFactorTable.DataSource, this.gridFactorTable.DataMember];
                    // Deletes the current row until the view is empty. Deleted rows drop out of
                    // the view, so Position reaches -1 once no row is left.
                    while (true)
                    {
                        if (MyEnume.Position == -1)
                            break;
                        DataRowView drv = MyEnume.Current as DataRowView;
                        drv.Row.Delete();
                    }
                }
                // Runs whether or not the user confirmed, so adding rows is always enabled again
                // afterwards.
                dv = (DataView)gridFactorTable.DataSource;
                if (dv.AllowNew == false)
                    dv.AllowNew = true;
            }
            catch (Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }
        }
        #endregion

        /// <summary>
        /// Places the form with its top-left corner at the parent's top-right corner.
        /// </summary>
        private void frmFactDetails_Load(object sender, System.EventArgs e)
        {
            if (m_ParentForm == null)
                return;
            Point p = new Point(m_ParentForm.Right, m_ParentForm.Top);
            this.Location = p;
        }

        /// <summary>
        /// ラベルの大きさをパネルに合わせる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmFactDetails_Resize(object sender, EventArgs e)
        {
            // Keeps the side label as tall as the grid panel and the top label as wide, so they
            // line up after a resize.
            this.lblBase.Height = this.pnlMain.Height;
            this.lblOther.Width = this.pnlMain.Width;
        }

		/// <summary>
		/// 新規作成１行目をクリックした時の対策
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gridFactorTable_MouseDown(object sender, MouseEventArgs e)
		{
			// Only clicks on a data cell are handled; clicks on headers and empty grid area are
			// ignored.
			DataGrid.HitTestInfo HitTest = this.gridFactorTable.HitTest(e.X,e.Y);
			if (HitTest.Type != DataGrid.HitTestType.Cell) return;
			BindingManagerBase MyEnume = this.gridFactorTable.BindingContext[this.gridFactorTable.DataSource, this.gridFactorTable.DataMember];
			//データが1行の時のみ処理する
			if (MyEnume.Count != 1) return;
				
			//新規作成１行目でGridをクリックした場合は先に更新する
			if(gridFactorTable.CurrentCell.RowNumber == 0)
				this.gridFactorTable_CurrentCellChanged(sender, null);
		}

		/// <summary>
		/// 文字数オーバーのイベントをフック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ex_TextLengthOvered(object sender, EventArgs e)
		{
            DataGridTextBoxColumnEx ex = sender as DataGridTextBoxColumnEx;
			// Keeps only the first 50 characters of the editing TextBox and then tells the user
			// the rest was cut off.
			ex.TextBox.Text = ex.TextBox.Text.Substring(0,50);
			MessageBox.Show(  "50文字以上は切り捨てられます。"
							, "シミュレーションプログラム"
							, MessageBoxButtons.OK
							, MessageBoxIcon.Asterisk
							);
		}
    }
}
