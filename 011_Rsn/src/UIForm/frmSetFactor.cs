/*
 * Collects either a number typed in a text box or a choice from a DataTable shown in a combo box.
 * The parameterless constructor gives the text form. The DataTable constructor hides the text box
 * and label and adds a combo bound to the 項目 and CODE columns. OK validates and stores the answer
 * in m_SelectedString, plus m_SelectedIndex for the combo, then closes; Cancel sets
 * m_SelectedIndex to -1 and closes. Callers read those public fields after the form closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Rsn.UIForm
{
	/// <summary>
	/// Summary description for frmSetFactor.
	/// </summary>
	public class frmSetFactor : System.Windows.Forms.Form
	{
        /// <summary>
        /// Set to -1 by Cancel and to the combo's index by OK; text mode leaves it unchanged.
        /// </summary>
        public int m_SelectedIndex;
        /// <summary>
        /// In text mode, the typed text kept as text rather than parsed; in combo mode, the
        /// selected value as a string, or null when nothing is selected.
        /// </summary>
        public string m_SelectedString;        
        private System.Windows.Forms.ComboBox box;
        private System.Windows.Forms.Form m_Parent;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolTip toolTip2;
		public System.Windows.Forms.Button btnCancel;
		public System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TextBox txtVal;
        private System.Windows.Forms.Label lblVal;
		private System.ComponentModel.IContainer components;

		public frmSetFactor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.btnOk.Click += new EventHandler(btnOk_Click);
			this.btnCancel.Click += new EventHandler( btnCancel_Click );
			this.Load += new EventHandler( frmSetFactor_Load );
			// Enter triggers OK and Escape triggers Cancel.
			this.CancelButton = this.btnCancel;
			this.AcceptButton = this.btnOk;
			
		}
        public frmSetFactor(System.Data.DataTable dt)
            : this()
        {
            lblVal.Visible = false;
            txtVal.Visible = false;

            box = new ComboBox();
            // Items show the 項目 column, and SelectedValue returns the CODE column of the table.
            box.DataSource = dt;
            box.Parent = this;
            box.DisplayMember = "項目";
            box.ValueMember = "CODE";
            box.Location = new Point(16, 25);
            box.Size = new Size(128, 19);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Usable only after the DataTable constructor, because box is null otherwise.
        /// </summary>
        public object SelectedValue
        {
            set
            {
                box.SelectedValue = value;
            }
            get
            {
                return box.SelectedValue;
            }
        }


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.txtVal = new System.Windows.Forms.TextBox();
            this.lblVal = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCancel.Location = new System.Drawing.Point(80, 54);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnCancel.Size = new System.Drawing.Size(65, 24);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "キャンセル";
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.SystemColors.Control;
            this.btnOk.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnOk.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOk.Location = new System.Drawing.Point(16, 54);
            this.btnOk.Name = "btnOk";
            this.btnOk.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnOk.Size = new System.Drawing.Size(62, 24);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            // 
            // txtVal
            // 
            this.txtVal.Location = new System.Drawing.Point(16, 25);
            this.txtVal.Name = "txtVal";
            this.txtVal.Size = new System.Drawing.Size(128, 19);
            this.txtVal.TabIndex = 0;
            this.txtVal.Text = "";
            // 
            // lblVal
            // 
            this.lblVal.Location = new System.Drawing.Point(17, 5);
            this.lblVal.Name = "lblVal";
            this.lblVal.Size = new System.Drawing.Size(121, 16);
            this.lblVal.TabIndex = 6;
            this.lblVal.Text = "数値を入力してください";
            this.lblVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmSetFactor
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(168, 86);
            this.ControlBox = false;
            this.Controls.Add(this.lblVal);
            this.Controls.Add(this.txtVal);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetFactor";
            this.ShowInTaskbar = false;
            this.Text = "条件項目設定";
            this.ResumeLayout(false);

		}
		#endregion

		private void btnOk_Click( object sender, EventArgs e )
		{
            if (txtVal.Visible)
            {
                Boolean bOk = true;
                // Empty or non-numeric text such as 'abc' shows a message and keeps the dialog
                // open; '1.5' is accepted and stored as typed.
                if (txtVal.Text == "")
                {
                    bOk = false;
                }
                if (bOk == true)
                {
                    try
                    {
                        Convert.ToDouble(txtVal.Text);
                    }
                    catch
                    {
                        bOk = false;
                    }
                }

                if (bOk == true)
                {
                    m_SelectedString = txtVal.Text;
                }

                if (bOk == false)
                {
                    MessageBox.Show("数値を入力してください。", "路線価等情報公開システムVer4.00", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    return;
                }
            }
            else
            {
                m_SelectedIndex = box.SelectedIndex;
                m_SelectedString = box.SelectedValue == null ? null : box.SelectedValue.ToString();
            }

			this.Close();
		}
		private void btnCancel_Click( object sender, EventArgs e )
		{
            this.m_SelectedIndex = -1;
			this.Close();
		}
		private void frmSetFactor_Load( object sender, EventArgs e )
		{
			if( m_Parent == null )
			{
				return;
			}
			// Puts the top-left corner at the parent's center: a parent at (100, 200) sized 400 by
			// 300 places this form at (300, 350).
			this.Location = new Point( m_Parent.Location.X + m_Parent.Width / 2,
				m_Parent.Location.Y + m_Parent.Height / 2 );
			SetFocus();
		}

		/// <summary>
		/// Focus returns to the text box on every activation, not just on load.
		/// </summary>
		protected override void OnActivated( System.EventArgs e )
		{
			base.OnActivated(e);
			SetFocus();
		}

		public void SetFocus()
		{
			txtVal.Focus();
            txtVal.Select();
		}

	}
}
