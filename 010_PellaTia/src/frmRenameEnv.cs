/*
 * Renames rows of a DataTable supplied by the caller. Each row is listed with its column 0 text as
 * the name and its column 2 value kept in the item's Tag as an ID, with an empty second column for
 * the new name. Clicking an item loads it into the two text boxes, and typing in txtNew writes
 * straight into that item's second column. The Update button asks for confirmation, checks the
 * pending names for duplicates and writes them into column 0 of the rows with the same ID. It then
 * subscribes a handler to AttMdbCommand for one ExcuteCommandProc call, and that handler pushes
 * the changed table to the "AttMdb" table through an OleDbDataAdapter.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace PellaTia
{
	public class frmRenameEnv : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtOld;
		private System.Windows.Forms.TextBox txtNew;
		/// <summary>
		/// The caller's table itself, not a copy, so new names written into column 0 and any
		/// RejectChanges are visible to the caller.
		/// </summary>
		private System.Data.DataTable m_dt;
		/// <summary>
		/// Recomputed in txtNew_LostFocus; when false, btnOK_Click does nothing at all.
		/// </summary>
		private bool m_bEdited;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ListView lvwNewName;
		private System.Windows.Forms.Label lblOld;
		private System.Windows.Forms.Label lblNew;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.Form m_Parent;

		/// <summary>
		/// ID, from the Tag, of the item last activated for editing.
		/// </summary>
		string		m_CurrentID;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Every row of dt needs at least three columns, because indexes 0 and 2 are read for each
		/// row.
		/// </summary>
		public frmRenameEnv(System.Data.DataTable dt,System.Windows.Forms.Form frm)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_Parent = frm;
			txtNew.LostFocus += new System.EventHandler(this.txtNew_LostFocus);
			lvwNewName.ItemActivate += new System.EventHandler(this.lvwNewName_ItemActivate);
			System.EventHandler eh = new System.EventHandler(this.frmRenameEnv_Closed);
			this.Closed += eh;

			m_dt = dt;
			System.Windows.Forms.ListViewItem item;
			foreach(System.Data.DataRow dr in dt.Rows){
				item = new System.Windows.Forms.ListViewItem(dr[0].ToString());
				// Later matching against m_dt compares this string with column 2 of each row, so
				// it still works after the list is re-sorted.
				item.Tag = dr[2].ToString();	//IDを記憶
				// An empty new name means "leave unchanged"; empty entries are skipped by every
				// check in btnOK_Click.
				item.SubItems.Add("");
				lvwNewName.Items.Add(item);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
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

		private void InitializeComponent()
		{
			this.txtOld = new System.Windows.Forms.TextBox();
			this.txtNew = new System.Windows.Forms.TextBox();
			this.lvwNewName = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblOld = new System.Windows.Forms.Label();
			this.lblNew = new System.Windows.Forms.Label();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// txtOld
			// 
			this.txtOld.Location = new System.Drawing.Point(8, 150);
			this.txtOld.Name = "txtOld";
			this.txtOld.ReadOnly = true;
			this.txtOld.Size = new System.Drawing.Size(272, 19);
			this.txtOld.TabIndex = 1;
			this.txtOld.Text = "";
			// 
			// txtNew
			// 
			this.txtNew.Location = new System.Drawing.Point(280, 150);
			this.txtNew.Name = "txtNew";
			this.txtNew.Size = new System.Drawing.Size(312, 19);
			this.txtNew.TabIndex = 0;
			this.txtNew.Text = "";
			this.txtNew.TextChanged += new System.EventHandler(this.txtNew_TextChanged);
			// 
			// lvwNewName
			// 
			this.lvwNewName.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.lvwNewName.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.columnHeader1,
																						 this.columnHeader2});
			this.lvwNewName.FullRowSelect = true;
			this.lvwNewName.HideSelection = false;
			this.lvwNewName.Location = new System.Drawing.Point(8, 11);
			this.lvwNewName.MultiSelect = false;
			this.lvwNewName.Name = "lvwNewName";
			this.lvwNewName.Size = new System.Drawing.Size(584, 112);
			this.lvwNewName.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvwNewName.TabIndex = 1;
			this.lvwNewName.View = System.Windows.Forms.View.Details;
			this.lvwNewName.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwNewName_ColumnClick);
			this.lvwNewName.SelectedIndexChanged += new System.EventHandler(this.lvwNewName_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "名称";
			this.columnHeader1.Width = 271;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "新名称";
			this.columnHeader2.Width = 293;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.btnOK.Enabled = false;
			this.btnOK.Location = new System.Drawing.Point(440, 176);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "更新";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(520, 176);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "閉じる";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblOld
			// 
			this.lblOld.Location = new System.Drawing.Point(8, 130);
			this.lblOld.Name = "lblOld";
			this.lblOld.Size = new System.Drawing.Size(272, 16);
			this.lblOld.TabIndex = 4;
			this.lblOld.Text = "名称";
			this.lblOld.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblNew
			// 
			this.lblNew.Location = new System.Drawing.Point(280, 130);
			this.lblNew.Name = "lblNew";
			this.lblNew.Size = new System.Drawing.Size(272, 16);
			this.lblNew.TabIndex = 5;
			this.lblNew.Text = "新名称";
			this.lblNew.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItem1,
																						 this.menuItem2});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = "名称変更(&T)";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "削除(&D)";
			this.menuItem2.Visible = false;
			// 
			// frmRenameEnv
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(600, 205);
			this.ControlBox = false;
			this.Controls.Add(this.lblNew);
			this.Controls.Add(this.lblOld);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lvwNewName);
			this.Controls.Add(this.txtOld);
			this.Controls.Add(this.txtNew);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "frmRenameEnv";
			this.ShowInTaskbar = false;
			this.Text = "データグループの名称変更";
			this.Load += new System.EventHandler(this.frmRenameEnv_Load);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Applies the pending names only when m_bEdited is set, in three stages: confirmation,
		/// duplicate check across the list, then a write to matching rows followed by the database
		/// update.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if(m_bEdited){

				DialogResult dr = System.Windows.Forms.MessageBox.Show("名称が変更されています。変更を反映しますか?","データグループ管理プログラム",MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				// Choosing No calls RejectChanges on every row, rolling each one back to its last
				// accepted values.
				if(dr == DialogResult.No){
					foreach(System.Data.DataRow dr1 in m_dt.Rows){
						dr1.RejectChanges();
					}
					this.DialogResult = DialogResult.Cancel;
					Show();
					return;
				}

				// Set before validation; each failure path below overwrites it.
				this.DialogResult = DialogResult.OK;

				//新しい名称がセットされているか確認
				System.Collections.ArrayList lst = new ArrayList();
				string newname;
				// First pass: for the new names "A", "B", "A" the third item is already in lst, so
				// the update stops before any row is changed.
				foreach(System.Windows.Forms.ListViewItem item in lvwNewName.Items){
					newname = item.SubItems[1].Text;
					if(newname != ""){
						if(!lst.Contains(newname)){
							lst.Add(newname);	//重複チェックを記憶しておく
						}
						else{
							dr = System.Windows.Forms.MessageBox.Show("名称が重複しています。修正してください",
								"データグループ管理プログラム",MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							// None keeps the dialog open so the duplicate can be corrected.
							this.DialogResult = DialogResult.None;
							return;
						}
					}
				}

				string id,newname1;

				// Second pass: each item is matched to rows by comparing its Tag with column 2,
				// scanning every row for every item.
				foreach(System.Windows.Forms.ListViewItem item in lvwNewName.Items){
					id = item.Tag.ToString();
					string oldname = item.Text;

					foreach(System.Data.DataRow dr1 in m_dt.Rows){
						if(dr1[2].ToString() == id){
							newname1 = item.SubItems[1].Text;
							if(newname1 != ""){
								// A row is renamed only when CheckSameTitle returns true for the
								// new name against m_dt; on failure, rows already renamed earlier
								// in this loop keep their new values.
								if(frmMain.CheckSameTitle(m_dt,newname1)){
									dr1[0] = newname1;
								}
								else{
									dr = System.Windows.Forms.MessageBox.Show("名称が重複しています。修正してください",
										"データグループ管理プログラム",MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									this.DialogResult = DialogResult.Cancel;
									Show();
									return;
								}
							}
						}
					}

				}
				// The event is reached through the type name, so the handler is attached only for
				// this one call and removed immediately afterwards, leaving no reference to this
				// form behind.
				AttMdbCommand.ExcuteCommand += new AttMdbCommand.ExcuteCommandHandler(this.AttMdbCommand_ExcuteCommand);
				AttMdbCommand.ExcuteCommandProc();
				AttMdbCommand.ExcuteCommand -= new AttMdbCommand.ExcuteCommandHandler(this.AttMdbCommand_ExcuteCommand);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Abort is also the DialogResult the designer gives btnOK.
			this.DialogResult = DialogResult.Abort;
			Close();
		}

	
		private void lvwNewName_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			System.Windows.Forms.ListViewItem item = lvwNewName.GetItemAt(e.X,e.Y);
			if(item == null) return;
			item.Selected = true;
			if(e.Button == MouseButtons.Right){
				m_EditPt = new Point(e.X,e.Y);
				contextMenu1.Show(lvwNewName,new Point(e.X,e.Y));
			}
		}

		private void lvwNewName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F2 && lvwNewName.SelectedIndices.Count > 0){
				System.Windows.Forms.ListViewItem item = lvwNewName.SelectedItems[0];
				item.BeginEdit();
			}
		}

		/// <summary>
		/// m_Asc starts false, so the first header click sorts with true and every later click
		/// flips the direction, whichever column is clicked.
		/// </summary>
		private void lvwNewName_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			m_Asc = !m_Asc;
			//項目をソートする
			lvwNewName.ListViewItemSorter =
				new ListViewCompare(e.Column, m_Asc);
		}

		private Point m_EditPt;
		private bool m_Asc;
		private void lvwNewName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
	
		}

		/// <summary>
		/// Activation is OneClick, so a single click loads the item; setting txtNew.Text raises
		/// TextChanged, which copies that text back into the item and enables btnOK.
		/// </summary>
		private void lvwNewName_ItemActivate(object sender, System.EventArgs e)
		{
			txtNew.ReadOnly = false;
			if(lvwNewName.SelectedItems.Count > 0){
				txtOld.Text = lvwNewName.SelectedItems[0].Text;

				m_CurrentID = lvwNewName.SelectedItems[0].Tag.ToString();
				txtNew.Text =  lvwNewName.SelectedItems[0].SubItems[1].Text;
				txtNew.Focus();
			}
		}

		/// <summary>
		/// The flag is rebuilt from scratch: it becomes true when any item has a non-empty new name
		/// or txtNew is non-empty, otherwise false and the button is disabled; with nothing
		/// selected it keeps its old value.
		/// </summary>
		private void txtNew_LostFocus(object sender, System.EventArgs e)
		{
			if(lvwNewName.SelectedItems.Count < 1) return;
			m_bEdited = false;
			foreach(System.Windows.Forms.ListViewItem item in lvwNewName.Items){
				if(item.SubItems[1].Text == ""){
					m_bEdited = m_bEdited || false;
				}
				else{
					m_bEdited = (m_bEdited || true);
				}
			}
			if(txtNew.Text == ""){
				m_bEdited = m_bEdited || false;
			}
			else{
				m_bEdited = (m_bEdited || true);
			}
			btnOK.Enabled = m_bEdited;
			
		}

		/// <summary>
		/// With no selection the box becomes read-only and nothing is stored.
		/// </summary>
		private void txtNew_TextChanged(object sender, System.EventArgs e)
		{
			if(lvwNewName.SelectedItems.Count < 1){
				txtNew.ReadOnly = true;
				return;
			}
			try{
				txtNew.ReadOnly = false;
				if(txtNew.Text.Length > 50){
					System.Windows.Forms.MessageBox.Show("名称は50文字以内に制限されています。","データグループ管理プログラム",MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					// Assigning Text raises this handler again with 50 characters, and that second
					// pass stores the shortened text.
					txtNew.Text = txtNew.Text.Substring(0,50);
					return;
				}
				// The pending name lives only in the list item until btnOK_Click copies it into
				// m_dt.
				lvwNewName.SelectedItems[0].SubItems[1].Text = txtNew.Text;
				btnOK.Enabled = true;
			}
			catch(Exception ex){
				frmMain.ShowErrMessage(ex);
			}
		}

		private void frmRenameEnv_Closed(object sender, System.EventArgs e)
		{

		}

		private void frmRenameEnv_Load(object sender, System.EventArgs e)
		{
			CenterToScreen();
			if(lvwNewName.SelectedItems.Count > 1){
				lvwNewName.Items[0].Selected = true;
			}
			txtNew.Select();
		}

		/// <summary>
		/// Turns the command into a TableDirect read of "AttMdb", builds an adapter with a command
		/// builder, and lets Update send every added, modified or deleted row of m_dt.
		/// </summary>
		private bool AttMdbCommand_ExcuteCommand(OleDbCommand cmd){
			cmd.CommandType = CommandType.TableDirect;
			cmd.CommandText = "AttMdb";
			OleDbDataAdapter da = new OleDbDataAdapter(cmd);
			OleDbCommandBuilder cmdBuilder = new OleDbCommandBuilder(da);   
			da.DeleteCommand = cmdBuilder.GetDeleteCommand();
			try{
				// True only when at least one row was affected; a table with no changes returns
				// false, and an exception is shown and also gives false.
				if(da.Update(m_dt) > 0){
					return true;
				}
				else{
					return false;
				}
			}
			catch(Exception ex){
				frmMain.ShowErrMessage(ex);
			}
			return false;
		}

		private void da_RowUpdated(object sender, System.Data.OleDb.OleDbRowUpdatedEventArgs e)
		{
			if(e.StatementType == System.Data.StatementType.Update){
				OleDbCommand cm = e.Command;
				String origID = e.Row[0,System.Data.DataRowVersion.Original].ToString();
				String newID = e.Row[0,System.Data.DataRowVersion.Current].ToString();
				System.Console.WriteLine(origID + " ⇒ " + newID);
			}
		}

		/// <summary>
		/// With m_EditPt at the origin, the target is the selected item, replaced by the focused
		/// item when one exists; otherwise it is the item under the stored point, and BeginEdit
		/// starts in-place label editing on it.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.ListViewItem item = null;
			if(m_EditPt == new Point(0,0)){
				if(lvwNewName.SelectedItems.Count > 0){
					item = lvwNewName.SelectedItems[0];
				}
				foreach(System.Windows.Forms.ListViewItem i2 in lvwNewName.Items){
					if(i2.Focused){
						item = i2;
						break;
					}
				}
			}
			else{
				item = lvwNewName.GetItemAt(m_EditPt.X,m_EditPt.Y);
			}
			if(item != null)
				item.BeginEdit();
		}
	}
}
