/*
 * Sets up the layout for a list dialog: a read-only text box above a list box, plus two buttons.
 * The controls are public fields and the class attaches no event handlers, so the code that shows
 * the form fills them and reacts to the buttons.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace Rsn.UIForm
{
    public class frmSozokPastList : System.Windows.Forms.Form
    {
        public System.Windows.Forms.Button btn_dispAtt;
        public System.Windows.Forms.TextBox Txt_Rsn;
        public System.Windows.Forms.ListBox List_Rsn;
        public System.Windows.Forms.Button btn_close;
        public System.Windows.Forms.ToolTip ToolTip1;
        private System.ComponentModel.IContainer components;

        public frmSozokPastList()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
        }

        /// <summary>
        /// Disposing the container also frees ToolTip1, which was created inside it.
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
        #region Windows Form Designer generated code
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.btn_dispAtt = new System.Windows.Forms.Button();
            this.Txt_Rsn = new System.Windows.Forms.TextBox();
            this.List_Rsn = new System.Windows.Forms.ListBox();
            this.btn_close = new System.Windows.Forms.Button();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // btn_dispAtt
            // 
            this.btn_dispAtt.BackColor = System.Drawing.SystemColors.Control;
            this.btn_dispAtt.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_dispAtt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_dispAtt.Location = new System.Drawing.Point(215, 146);
            this.btn_dispAtt.Name = "btn_dispAtt";
            this.btn_dispAtt.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btn_dispAtt.Size = new System.Drawing.Size(96, 28);
            this.btn_dispAtt.TabIndex = 7;
            this.btn_dispAtt.Text = "路線価線属性";
            // 
            // Txt_Rsn
            // 
            this.Txt_Rsn.AcceptsReturn = true;
            this.Txt_Rsn.AutoSize = false;
            this.Txt_Rsn.BackColor = System.Drawing.SystemColors.Window;
            this.Txt_Rsn.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Txt_Rsn.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.Txt_Rsn.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Txt_Rsn.Location = new System.Drawing.Point(8, 4);
            this.Txt_Rsn.MaxLength = 0;
            this.Txt_Rsn.Name = "Txt_Rsn";
            this.Txt_Rsn.ReadOnly = true;
            this.Txt_Rsn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Txt_Rsn.Size = new System.Drawing.Size(380, 22);
            this.Txt_Rsn.TabIndex = 6;
            this.Txt_Rsn.Text = "";
            // 
            // List_Rsn
            // 
            this.List_Rsn.BackColor = System.Drawing.SystemColors.Window;
            this.List_Rsn.Cursor = System.Windows.Forms.Cursors.Default;
            this.List_Rsn.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.List_Rsn.ForeColor = System.Drawing.SystemColors.WindowText;
            this.List_Rsn.ItemHeight = 15;
            this.List_Rsn.Location = new System.Drawing.Point(8, 27);
            this.List_Rsn.Name = "List_Rsn";
            this.List_Rsn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.List_Rsn.Size = new System.Drawing.Size(380, 109);
            this.List_Rsn.TabIndex = 5;
            // 
            // btn_close
            // 
            this.btn_close.BackColor = System.Drawing.SystemColors.Control;
            this.btn_close.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_close.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_close.Location = new System.Drawing.Point(317, 146);
            this.btn_close.Name = "btn_close";
            this.btn_close.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btn_close.Size = new System.Drawing.Size(72, 28);
            this.btn_close.TabIndex = 4;
            this.btn_close.Text = "閉じる";
            // 
            // frmSozokPastList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(397, 179);
            this.ControlBox = false;
            this.Controls.Add(this.Txt_Rsn);
            this.Controls.Add(this.List_Rsn);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.btn_dispAtt);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSozokPastList";
            this.ShowInTaskbar = false;
            this.Text = "相続税路線価線属性リスト";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
