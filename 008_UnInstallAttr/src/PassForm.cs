/*
 * A password dialog that must be passed before Form1 opens. The constructor reads the expected
 * password from DBCommon and fills the year combo from the AttMdb table, ordered by the setting
 * stored in AttMdbSort. When OK is pressed with a matching password, the chosen row sets
 * DBCommon's static AttMdbPath, MapViewTBL and MapViewIdentity. If the combo has no DataTable
 * bound, those statics fall back to an AttMdb2003 folder under the startup path instead. The
 * dialog then hides, shows Form1 modally, and closes when Form1 returns. Load closes it at once
 * when the AttMdb query returned no rows.
 */
namespace UnInstallAttr
{
    using ActiveMap.Map.MapObject;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class PassForm : Form
    {
        private DBCommon m_DBCommon;
        private Form1 m_Form1;
        /// <summary>
        /// Read once in the constructor and compared as exact text in CheckPass.
        /// </summary>
        private string m_Password;
        /// <summary>
        /// Set only when the AttMdb query returned at least one row; PassForm_Load reads it.
        /// </summary>
        private bool m_AttViewFlg;
        private ComboBox cboYear;
        private System.ComponentModel.Container components = null;
        public Button btnCancel;
        public Button btnOK;
        public Label lblPassWord;
        public TextBox txtPassWord;

        public PassForm()
        {
            this.InitializeComponent();
            this.m_DBCommon = new DBCommon();
            // DBCommon must exist before InitComboBox runs, because GetDataGroupTitleList queries
            // through it.
            this.m_Password = this.m_DBCommon.GetPassWord();
            this.InitComboBox();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.CheckPass();
        }

        private void CheckPass()
        {
            // Ordinal, case-sensitive comparison; on mismatch the box is cleared and refocused and
            // the dialog stays open.
            if (this.m_Password != this.txtPassWord.Text)
            {
                MessageBox.Show("入力されたパスワードが不正です。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.txtPassWord.Text = "";
                this.txtPassWord.Select();
            }
            else
            {
                DataView defaultView;
                string str;
                string str2;
                String path;
                // The 'as' cast yields null when the combo's DataSource is not a DataTable.
                DataTable dataSource = this.cboYear.DataSource as DataTable;
                if (dataSource == null)
                {
                    MessageBox.Show("複数年度に未対応です。PellaTia.exeかインストーラで修正できます。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    path = Application.StartupPath + System.IO.Path.DirectorySeparatorChar;
                    try
                    {
                        if (System.IO.Directory.Exists(path + "AttMdb"))
                        {
                            // If the move throws, the catch shows the message and returns, so the
                            // DBCommon statics stay unchanged and Form1 is not opened.
                            System.IO.Directory.Move(path + "AttMdb", path + "AttMdb2003");
                        }
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show(exception.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // Set even when no AttMdb folder existed to rename.
                    DBCommon.AttMdbPath = Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "AttMdb2003";
                    DBCommon.MapViewTBL = "MAP_VIEW";
                    DBCommon.MapViewIdentity = "";
                }
                else
                {
                    defaultView = dataSource.DefaultView;
                    // DataView.Find searches on the sort key, so Sort must be Identity before Find
                    // runs. The choice is read first: re-sorting the bound view moves the combo's
                    // selection, and Find gives a position in the view, not in Rows.
                    object identity = this.cboYear.SelectedValue;
                    defaultView.Sort = "Identity";
                    DataRow row = defaultView[defaultView.Find(identity)].Row;
                    // Columns are read by position. Example: with row[1] = "D:\Data" and row[2] =
                    // "2005", this gives "D:\Data\AttMdb2005", and the next line gives table
                    // "MAP_VIEW2005".
                    str = row[1].ToString() + System.IO.Path.DirectorySeparatorChar + "AttMdb" + row[2].ToString();
                    str2 = "MAP_VIEW" + row[2].ToString();
                    DBCommon.AttMdbPath = str;
                    DBCommon.MapViewTBL = str2;
                    DBCommon.MapViewIdentity = row[2].ToString();
                }
                // The dialog hides while Form1 runs as a modal child owned by it, and closes only
                // after Form1's ShowDialog returns.
                this.Hide();
                this.m_Form1 = new Form1();
                this.m_Form1.Owner = this;
                this.m_Form1.ShowDialog();
                this.m_Form1.Dispose();
                base.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reads the first AttMdbSort row: a How value other than "0" sorts by Date, otherwise by
        /// Title, and AscDesc true sorts ascending. Example: How "1" with AscDesc false gives
        /// "SELECT * FROM AttMdb ORDER BY Date DESC". Any exception, such as an empty table or a
        /// non-bool AscDesc, falls back to the unsorted query.
        /// </summary>
        public DataTable GetDataGroupTitleList()
        {
            DataTable table = null;
            string cmdTxt;
            try
            {
                Boolean Ascflg;
                String How;
                table = this.m_DBCommon.GetDataTable("SELECT * FROM AttMdbSort", this.m_DBCommon.GetRsnKConStr());
                if (table.Rows[0]["How"].ToString() != "0")
                {
                    How = "Date";
                }
                else
                {
                    How = "Title";
                }

                if (!((bool)table.Rows[0]["AscDesc"]))
                {
                    Ascflg = false;
                }
                else
                {
                    Ascflg = true;
                }
                
                String s;

                if (Ascflg){
                    s = " ASC";
                }
                else {
                    s = " DESC";
                }

                cmdTxt = "SELECT * FROM AttMdb ORDER BY " + How + s;
            }
            catch
            {
                cmdTxt = "SELECT * FROM AttMdb";
            }
            // table is still null here when the first GetDataTable call threw.
            if(table != null){
                table.Dispose();
            }
            table = this.m_DBCommon.GetDataTable(cmdTxt, this.m_DBCommon.GetRsnKConStr());
            return table;
        }

        private void InitializeComponent()
        {
            this.lblPassWord = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.txtPassWord = new TextBox();
            this.cboYear = new ComboBox();
            base.SuspendLayout();
            this.lblPassWord.BackColor = SystemColors.Control;
            this.lblPassWord.BorderStyle = BorderStyle.Fixed3D;
            this.lblPassWord.Cursor = Cursors.Default;
            this.lblPassWord.Font = new Font("ＭＳ Ｐゴシック", 12f, FontStyle.Bold, GraphicsUnit.Point, 0x80);
            this.lblPassWord.ForeColor = SystemColors.ControlText;
            this.lblPassWord.Location = new Point(6, 6);
            this.lblPassWord.Name = "lblPassWord";
            this.lblPassWord.RightToLeft = RightToLeft.No;
            this.lblPassWord.Size = new Size(0x11b, 0x15);
            this.lblPassWord.TabIndex = 8;
            this.lblPassWord.Text = "パスワードを入力して下さい。";
            this.lblPassWord.TextAlign = ContentAlignment.TopCenter;
            this.btnOK.BackColor = SystemColors.Control;
            this.btnOK.Cursor = Cursors.Default;
            this.btnOK.ForeColor = SystemColors.ControlText;
            this.btnOK.Location = new Point(0x92, 90);
            this.btnOK.Name = "btnOK";
            this.btnOK.RightToLeft = RightToLeft.No;
            this.btnOK.Size = new Size(0x44, 0x17);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.BackColor = SystemColors.Control;
            this.btnCancel.Cursor = Cursors.Default;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.ForeColor = SystemColors.ControlText;
            this.btnCancel.Location = new Point(0xde, 90);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.RightToLeft = RightToLeft.No;
            this.btnCancel.Size = new Size(0x44, 0x16);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.txtPassWord.AcceptsReturn = true;
            this.txtPassWord.AutoSize = false;
            this.txtPassWord.BackColor = SystemColors.Window;
            this.txtPassWord.Cursor = Cursors.IBeam;
            this.txtPassWord.Font = new Font("ＭＳ Ｐゴシック", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.txtPassWord.ForeColor = SystemColors.WindowText;
            this.txtPassWord.Location = new Point(6, 30);
            this.txtPassWord.MaxLength = 50;
            this.txtPassWord.Name = "txtPassWord";
            this.txtPassWord.PasswordChar = '*';
            this.txtPassWord.RightToLeft = RightToLeft.No;
            this.txtPassWord.Size = new Size(0x11b, 0x16);
            this.txtPassWord.TabIndex = 0;
            this.txtPassWord.Text = "";
            this.txtPassWord.KeyUp += new KeyEventHandler(this.txtPassWord_KeyUp);
            this.cboYear.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboYear.DropDownWidth = 0x80;
            this.cboYear.ItemHeight = 12;
            this.cboYear.Location = new Point(6, 0x3b);
            this.cboYear.MaxDropDownItems = 30;
            this.cboYear.Name = "cboYear";
            this.cboYear.Size = new Size(0x11c, 20);
            this.cboYear.TabIndex = 1;
            base.AcceptButton = this.btnOK;
            base.AutoScaleBaseSize = new Size(5, 12);
            base.CancelButton = this.btnCancel;
            base.ClientSize = new Size(300, 0x75);
            base.ControlBox = false;
            base.Controls.Add(this.cboYear);
            base.Controls.Add(this.lblPassWord);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.txtPassWord);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "PassForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "パスワード";
            base.Load += new EventHandler(this.PassForm_Load);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Binds the rows with Title shown and Identity as the value. The drop-down width becomes
        /// the longest row[0] text times 11 pixels, for example 12 characters gives 132, and it is
        /// changed only when there is at least one row.
        /// </summary>
        private void InitComboBox()
        {
            DataTable list = this.GetDataGroupTitleList();
            this.cboYear.DataSource = list;
            this.cboYear.DisplayMember = "Title";
            this.cboYear.ValueMember = "Identity";
            int num = 0;
            foreach (DataRow row in list.Rows)
            {
                string str = row[0].ToString();
                if (num < str.Length)
                {
                    num = str.Length;
                }
                this.m_AttViewFlg = true;
            }
            if (this.m_AttViewFlg)
            {
                this.cboYear.DropDownWidth = num * 11;
            }
        }

        private void PassForm_Load(object sender, EventArgs e)
        {
            // The flag was already set by the constructor's query, so this check needs no further
            // database access.
            base.Select();
            if (!this.m_AttViewFlg)
            {
                MessageBox.Show("データがインストールされていません。\nデータアンインストールツールを終了します。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Question);
                base.Close();
            }
        }

        private void txtPassWord_KeyUp(object sender, KeyEventArgs e)
        {
        }
    }
}
