/*
 * Edits the price and difference limits used for coloring. The constructor loads the first ten
 * rows of S_相続価格色塗り into the grid through the shared adapter da. btn_set_Click checks that both
 * limit columns rise strictly row by row, then rewrites the whole table in one transaction. It
 * also reads the table's eleventh row separately and inserts it again after the ten edited rows.
 * The Load handler replaces the designer's sizes and positions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;

namespace Rsn.UIForm
{
    /// <summary>
    /// 価格色塗り設定価格設定画面です
    /// </summary>
    public class frmSozokKakakuSet : Form
    {
        private CRsnCommon m_Cmn;
        /// <summary>
        /// Created in the constructor, reused by btn_set_Click with its one command set to delete
        /// and insert text, and disposed in Dispose.
        /// </summary>
        private OleDbDataAdapter da;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.Button btn_set;
        public System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.DataGrid grdSozokKakakuSet;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
        private System.ComponentModel.IContainer components;

        public frmSozokKakakuSet(CRsnCommon cmn)
        {
            InitializeComponent();
            m_Cmn = cmn;
            
            // Opened only for the first Fill and closed at the end of the constructor;
            // btn_set_Click reopens it through da.SelectCommand.Connection.
            OleDbConnection cn = new OleDbConnection(CRsnCommon.GetRsnConStr());
            da = new OleDbDataAdapter(cn.CreateCommand());
            da.SelectCommand.CommandText = "SELECT TOP 10 価格, 差額, FillColor FROM S_相続価格色塗り";
            cn.Open();
            
            // The grid's table style maps to the name S_相続価格色塗り, so the DataTable must carry that
            // name for the two column styles to apply.
            System.Data.DataTable colorTbl = new System.Data.DataTable("S_相続価格色塗り");
            da.Fill(colorTbl);
            // Nulls are refused in both limit columns so the int casts in btn_set_Click get
            // values; FillColor is read-only and has no column style.
            colorTbl.Columns[0].AllowDBNull = false;
            colorTbl.Columns[1].AllowDBNull = false;
            colorTbl.Columns[2].ReadOnly=true;
            System.Data.DataView dt = new System.Data.DataView(colorTbl);
            // Rows can be edited but not added or removed, so the saved list holds the loaded rows
            // plus one.
            dt.AllowNew = false;
            dt.AllowDelete = false;

            this.grdSozokKakakuSet.RowHeaderWidth = 20;
            this.grdSozokKakakuSet.DataSource = dt;
            this.grdSozokKakakuSet.Size = new System.Drawing.Size(this.grdSozokKakakuSet.Size.Width, this.grdSozokKakakuSet.Height - 15);
            if (cn.State == System.Data.ConnectionState.Open)
            {
                cn.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            this.da.Dispose();
            if (disposing && components != null)
            {
                components.Dispose();
            }
 	        base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btn_set = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.grdSozokKakakuSet = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grdSozokKakakuSet)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_set
            // 
            this.btn_set.BackColor = System.Drawing.SystemColors.Control;
            this.btn_set.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_set.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_set.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_set.Location = new System.Drawing.Point(72, 272);
            this.btn_set.Name = "btn_set";
            this.btn_set.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btn_set.Size = new System.Drawing.Size(80, 31);
            this.btn_set.TabIndex = 0;
            this.btn_set.Text = "設定";
            this.btn_set.Click += new System.EventHandler(this.btn_set_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Close.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Close.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_Close.Location = new System.Drawing.Point(168, 270);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btn_Close.Size = new System.Drawing.Size(80, 31);
            this.btn_Close.TabIndex = 1;
            this.btn_Close.Text = "キャンセル";
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // grdSozokKakakuSet
            // 
            this.grdSozokKakakuSet.AllowNavigation = false;
            this.grdSozokKakakuSet.BackgroundColor = System.Drawing.SystemColors.Control;
            this.grdSozokKakakuSet.CaptionVisible = false;
            this.grdSozokKakakuSet.DataMember = "";
            this.grdSozokKakakuSet.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.grdSozokKakakuSet.Location = new System.Drawing.Point(11, 10);
            this.grdSozokKakakuSet.Name = "grdSozokKakakuSet";
            this.grdSozokKakakuSet.Size = new System.Drawing.Size(238, 250);
            this.grdSozokKakakuSet.TabIndex = 5;
            this.grdSozokKakakuSet.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle1});
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.DataGrid = this.grdSozokKakakuSet;
            this.dataGridTableStyle1.ForeColor = System.Drawing.Color.Black;
            this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridTextBoxColumn1,
            this.dataGridTextBoxColumn2});
            this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle1.MappingName = "S_相続価格色塗り";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.FormatInfo = null;
            this.dataGridTextBoxColumn1.HeaderText = "価格上限値";
            this.dataGridTextBoxColumn1.MappingName = "価格";
            this.dataGridTextBoxColumn1.Width = 90;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.FormatInfo = null;
            this.dataGridTextBoxColumn2.HeaderText = "差額上限値";
            this.dataGridTextBoxColumn2.MappingName = "差額";
            this.dataGridTextBoxColumn2.Width = 90;
            // 
            // frmSozokKakakuSet
            // 
            this.AcceptButton = this.btn_set;
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
            this.CancelButton = this.btn_Close;
            this.ClientSize = new System.Drawing.Size(260, 316);
            this.ControlBox = false;
            this.Controls.Add(this.grdSozokKakakuSet);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.btn_set);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSozokKakakuSet";
            this.ShowInTaskbar = false;
            this.Text = "相続税路線価の価格色塗り設定";
            this.Load += new System.EventHandler(this.frmSozokKakakuSet_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdSozokKakakuSet)).EndInit();
            this.ResumeLayout(false);
        }

        private void showErr(string str)
        {
            // Shows a fixed message that names the column whose values are out of order.
            MessageBox.Show(str + "の設定が間違っています。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void btn_set_Click(object sender, System.EventArgs e)
        {
            List<CKakakuInfo> saveKakakuList = new List<CKakakuInfo>();
            System.Data.DataTable Mytable = ((System.Data.DataView)this.grdSozokKakakuSet.DataSource).Table;
            try
            {
                //チェック
                System.Collections.ArrayList t_list = new System.Collections.ArrayList();
                // Each value must be larger than the one before it: 100, 200, 300 passes, but 100,
                // 200, 200 stops at the third row and nothing is saved. A cell that is not an int
                // throws InvalidCastException, which is caught below.
                foreach (System.Data.DataRow r in Mytable.Rows)
                {
                    if (t_list.Count == 0)
                    {
                        t_list.Add(r[0]);
                    }
                    else if ((int)t_list[t_list.Count - 1] < (int)r[0])
                    {
                        t_list.Add(r[0]);
                    }
                    else
                    {
                        showErr("価格上限値");
                        return;
                    }
                }
                t_list.Clear();
                foreach (System.Data.DataRow r in Mytable.Rows)
                {
                    if (t_list.Count == 0)
                    {
                        t_list.Add(r[1]);
                    }
                    else if ((int)t_list[t_list.Count - 1] < (int)r[1])
                    {
                        t_list.Add(r[1]);
                    }
                    else
                    {
                        showErr("差額上限値");
                        return;
                    }
                }
            }
            catch (Exception exc)
            {
                // After an exception the method returns without saving.
                CRsnCommon.ShowErrMessage(exc);
                return;
            }
            
            //各行の価格・差額取得
            foreach (System.Data.DataRow row in Mytable.Rows)
            {
                CKakakuInfo tmpKakakuInfo = new CKakakuInfo();
                tmpKakakuInfo.Kakaku = System.Convert.ToInt64(row[0]);
                tmpKakakuInfo.Sagaku = System.Convert.ToInt64(row[1]);
                saveKakakuList.Add(tmpKakakuInfo);
            }
            string sqlStr = "SELECT 価格,差額 FROM S_相続価格色塗り";
            using (System.Data.DataTable tmpTable = CRsnCommon.GetDataTable(sqlStr, CRsnCommon.GetRsnConStr()))
            {
                CKakakuInfo tmpKakakuInfo = new CKakakuInfo();
                // Index 10 is the eleventh row of a query with no ORDER BY, and the grid does not
                // show it; with fewer than eleven rows this throws before anything is deleted.
                tmpKakakuInfo.Kakaku = System.Convert.ToInt64(tmpTable.Rows[10][0]);
                tmpKakakuInfo.Sagaku = System.Convert.ToInt64(tmpTable.Rows[10][1]);
                saveKakakuList.Add(tmpKakakuInfo);
            }

            //S_相続価格色塗りテーブルを更新
            this.da.DeleteCommand = this.da.SelectCommand;
            // All these properties point to the one SelectCommand object, so changing
            // DeleteCommand.CommandText changes what Fill runs, and one Transaction setting covers
            // every statement.
            this.da.UpdateCommand = this.da.SelectCommand;
            this.da.DeleteCommand.CommandText = "Delete From S_相続価格色塗り";
            this.da.SelectCommand.Connection.Open();
            OleDbTransaction tran = this.da.SelectCommand.Connection.BeginTransaction();
            this.da.SelectCommand.Transaction = tran;
            bool saved = true;
            // Fill runs the shared command, which now holds the delete, so this empties the table
            // inside the transaction.
            this.da.Fill(Mytable);

            this.da.InsertCommand = this.da.SelectCommand;
            this.da.InsertCommand.CommandText = "Insert Into S_相続価格色塗り ( 価格, 差額 ) Values ( ?, ? )";
            // Each pass gives the two positional ? parameters their values straight from the list
            // and runs the insert through Fill.
            foreach (CKakakuInfo info in saveKakakuList)
            {
                // The parameters are cleared on every pass, so only indexes 0 and 1 are set.
                this.da.InsertCommand.Parameters.Clear();
                this.da.InsertCommand.Parameters.Add(new OleDbParameter());
                this.da.InsertCommand.Parameters[0].SourceColumn = "価格";
                this.da.InsertCommand.Parameters[0].SourceVersion = System.Data.DataRowVersion.Current;
                this.da.InsertCommand.Parameters[0].OleDbType = OleDbType.Integer;
                this.da.InsertCommand.Parameters[0].Value = info.Kakaku;

                this.da.InsertCommand.Parameters.Add(new OleDbParameter());
                this.da.InsertCommand.Parameters[1].SourceColumn = "差額";
                this.da.InsertCommand.Parameters[1].SourceVersion = System.Data.DataRowVersion.Original;
                this.da.InsertCommand.Parameters[1].OleDbType = OleDbType.Integer;
                this.da.InsertCommand.Parameters[1].Value = info.Sagaku;
                try
                {
                    this.da.Fill(Mytable);
                }
                catch (Exception exc)
                {
                    CRsnCommon.ShowErrMessage(exc);
                    // A failed insert stops the loop, and the delete is rolled back.
                    saved = false;
                    break;
                }
            }
            if (saved)
            {
                // Commits only when every listed row was inserted; otherwise the rollback restores
                // the deleted rows.
                tran.Commit();
            }
            else
            {
                tran.Rollback();
            }
            this.da.SelectCommand.Transaction = null;
            this.da.SelectCommand.Connection.Close();
            this.Close();
        }

        private void btn_Close_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Replaces the designer layout: with a 220x240 client area the grid becomes 204 by 189
        /// (240 - 31 - 20). Close goes to x 135 (215 - 80), y 207, and Set goes 8 pixels to its
        /// left at x 47.
        /// </summary>
        private void frmSozokKakakuSet_Load(object sender, System.EventArgs e)
        {
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(220, 240);
            this.grdSozokKakakuSet.Width = this.ClientSize.Width - 16;
            this.grdSozokKakakuSet.Height = this.ClientSize.Height - this.btn_set.Height - 20;
            this.btn_Close.Location = new System.Drawing.Point(this.grdSozokKakakuSet.Right - this.btn_Close.Width, this.grdSozokKakakuSet.Bottom + 8);
            this.btn_set.Location = new System.Drawing.Point(this.btn_Close.Left - this.btn_set.Width - 8, this.btn_Close.Top);
        }

        /// <summary>
        /// Holds one row's price and difference limits as long values for the insert loop.
        /// </summary>
        private class CKakakuInfo
        {
            public long Kakaku { get; set; }

            public long Sagaku { get; set; }

        }
    }
}
