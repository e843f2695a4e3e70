/*
 * A borderless message form that shows the given text in a read-only multiline box. On load it
 * centres itself over the parent form, and OK closes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rsn
{
	/// <summary>
	/// frmMessageFormを実現
	/// 継承してつくるUIForm
	/// </summary>
	public class frmMessageForm : System.Windows.Forms.Form
	{
		private Form m_Parent;

		#region UI	
		public System.Windows.Forms.Label lblMsg;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.TextBox txtMsg;
		#endregion

		private System.Windows.Forms.Panel pnlMain;
		private System.ComponentModel.IContainer components;

		public frmMessageForm(Form view, string Msgs)
		{
			InitializeComponent();

			txtMsg.Text = Msgs;
			// m_Parent is read in the Load handler, so view must not be null.
			m_Parent = view;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMessageForm));
			this.lblMsg = new System.Windows.Forms.Label();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnOK = new System.Windows.Forms.Button();
			this.txtMsg = new System.Windows.Forms.TextBox();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.pnlMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblMsg
			// 
			this.lblMsg.AutoSize = true;
			this.lblMsg.BackColor = System.Drawing.Color.Transparent;
			this.lblMsg.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblMsg.Font = new System.Drawing.Font("MS UI Gothic", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblMsg.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblMsg.Location = new System.Drawing.Point(-102, -1);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblMsg.Size = new System.Drawing.Size(0, 38);
			this.lblMsg.TabIndex = 9;
			this.lblMsg.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.SystemColors.Control;
			this.btnOK.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnOK.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnOK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnOK.Location = new System.Drawing.Point(228, 240);
			this.btnOK.Name = "btnOK";
			this.btnOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnOK.Size = new System.Drawing.Size(173, 75);
			this.btnOK.TabIndex = 7;
			this.btnOK.Text = "ＯＫ";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// txtMsg
			// 
			this.txtMsg.BackColor = System.Drawing.Color.PaleTurquoise;
			this.txtMsg.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtMsg.Font = new System.Drawing.Font("MS UI Gothic", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtMsg.Location = new System.Drawing.Point(12, 24);
			this.txtMsg.Multiline = true;
			this.txtMsg.Name = "txtMsg";
			this.txtMsg.ReadOnly = true;
			this.txtMsg.Size = new System.Drawing.Size(604, 200);
			this.txtMsg.TabIndex = 10;
			this.txtMsg.Text = "";
			this.txtMsg.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// pnlMain
			// 
			this.pnlMain.BackColor = System.Drawing.Color.PaleTurquoise;
			this.pnlMain.Controls.Add(this.btnOK);
			this.pnlMain.Controls.Add(this.txtMsg);
			this.pnlMain.Location = new System.Drawing.Point(2, 2);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(629, 335);
			this.pnlMain.TabIndex = 11;
			// 
			// frmMessageForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(633, 339);
			this.ControlBox = false;
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.lblMsg);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmMessageForm";
			this.ShowInTaskbar = false;
			this.Text = "frmNoCityCode";
			this.Load += new System.EventHandler(this.frmNoCityCode_Load);
			this.pnlMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void frmNoCityCode_Load(object sender, System.EventArgs e)
		{
			// Centres this form on the parent's centre, e.g. parent at (100,50) sized 800×600 has
			// its centre at (500,350), so a 633×339 form is placed at (184,181).
			Point k = new Point(m_Parent.Left + (m_Parent.Width / 2), m_Parent.Top + (m_Parent.Height / 2 ));
			int x = k.X - (this.Width / 2 );
			int y = k.Y - (this.Height / 2 );
			this.Location = new Point(x, y);
		}
	}//end class
}//end namespace
