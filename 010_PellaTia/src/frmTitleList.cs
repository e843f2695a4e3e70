/*
 * Lists column 0 of each row of dt in row order, so a list index equals the row index in m_dt. OK
 * and Cancel close through their DialogResult. A double-click closes with OK only when an item is
 * selected.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PellaTia
{
	/// <summary>
	/// データグループの名称一覧。選んでOKで閉じる
	/// </summary>
	public class frmTitleList : System.Windows.Forms.Form
	{
		private DataTable m_dt;

		private System.Windows.Forms.ListBox lstTitle;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>名称一覧の元データが変わったとき</summary>
		public event EventHandler DataSourceChanged;

		public frmTitleList( DataTable dt, Form frm )
		{
			InitializeComponent();
			m_dt = dt;
			Owner = frm;
			foreach( DataRow dr in m_dt.Rows )
			{
				// A DBNull value becomes an empty entry through ToString.
				lstTitle.Items.Add( dr[0].ToString() );
			}
		}

		/// <summary>選択した位置(-1:未選択)</summary>
		public int SelectedIndex
		{
			get { return lstTitle.SelectedIndex; }
		}

		/// <summary>選択した名称</summary>
		public string SelectedTitle
		{
			// Null when nothing is selected, which also happens when OK is pressed without a
			// choice.
			get { return lstTitle.SelectedIndex < 0 ? null : lstTitle.SelectedItem.ToString(); }
		}

		private void InitializeComponent()
		{
			this.lstTitle = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lstTitle.ItemHeight = 12;
			this.lstTitle.Location = new System.Drawing.Point(8, 8);
			this.lstTitle.Name = "lstTitle";
			this.lstTitle.Size = new System.Drawing.Size(320, 160);
			this.lstTitle.TabIndex = 0;
			this.lstTitle.DoubleClick += new System.EventHandler(this.lstTitle_DoubleClick);
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(176, 176);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(256, 176);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "キャンセル";
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(336, 208);
			this.ControlBox = false;
			this.Controls.Add(this.lstTitle);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "frmTitleList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "名称一覧";
			this.ResumeLayout(false);
		}

		private void lstTitle_DoubleClick( object sender, System.EventArgs e )
		{
			// A double-click on empty space leaves the dialog open.
			if( lstTitle.SelectedIndex < 0 ) return;
			this.DialogResult = DialogResult.OK;
		}
	}
}
