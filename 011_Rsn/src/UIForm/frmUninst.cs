/*
 * Builds a dialog with a checked list and four buttons along the bottom. All controls are public
 * fields, so the code that opens the form fills the list and attaches the button handlers. The
 * constructor only creates and places the controls.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	public class frmUninst : System.Windows.Forms.Form
	{
        public System.Windows.Forms.Button btn_Clr;
        public ToolTip ToolTip1;
        public System.Windows.Forms.Button btn_Sel;
        public System.Windows.Forms.Button btn_Do;
        public System.Windows.Forms.Button btn_close;
        public System.Windows.Forms.CheckedListBox list_Data;

        [System.Diagnostics.DebuggerStepThrough()]
		public frmUninst()
		{
			this.InitializeComponent();
		}
 		#region "Windows フォーム デザイナによって生成されたコード "
 		
 		//Form はコンポーネント一覧に後処理を実行するために dispose をオーバーライドします。
 		protected override void Dispose(bool disposing)
 		{
 			// components owns ToolTip1, so disposing it also releases the tooltip.
 			if (disposing) {
 				if ((components != null)) {
 					components.Dispose();
 				}
 			}
 			base.Dispose(disposing);
 		}
 		
 		
 		//Windows フォーム デザイナで必要です。
 		private System.ComponentModel.IContainer components;
 		
        //メモ : 以下のプロシージャは Windows フォーム デザイナで必要です。
 		//Windows フォーム デザイナを使用して変更してください。  
 		//コード エディタは使用しないでください。
        [System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.btn_Clr = new System.Windows.Forms.Button();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btn_Sel = new System.Windows.Forms.Button();
            this.btn_Do = new System.Windows.Forms.Button();
            this.btn_close = new System.Windows.Forms.Button();
            this.list_Data = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // btn_Clr
            // 
            this.btn_Clr.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Clr.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_Clr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_Clr.Location = new System.Drawing.Point(82, 286);
            this.btn_Clr.Name = "btn_Clr";
            this.btn_Clr.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btn_Clr.Size = new System.Drawing.Size(68, 24);
            this.btn_Clr.TabIndex = 9;
            this.btn_Clr.Text = "全て解除";
            // 
            // btn_Sel
            // 
            this.btn_Sel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Sel.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_Sel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_Sel.Location = new System.Drawing.Point(13, 286);
            this.btn_Sel.Name = "btn_Sel";
            this.btn_Sel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btn_Sel.Size = new System.Drawing.Size(68, 24);
            this.btn_Sel.TabIndex = 8;
            this.btn_Sel.Text = "全て選択";
            // 
            // btn_Do
            // 
            this.btn_Do.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Do.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_Do.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_Do.Location = new System.Drawing.Point(274, 286);
            this.btn_Do.Name = "btn_Do";
            this.btn_Do.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btn_Do.Size = new System.Drawing.Size(68, 24);
            this.btn_Do.TabIndex = 7;
            this.btn_Do.Text = "実行";
            // 
            // btn_close
            // 
            this.btn_close.BackColor = System.Drawing.SystemColors.Control;
            this.btn_close.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_close.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_close.Location = new System.Drawing.Point(343, 286);
            this.btn_close.Name = "btn_close";
            this.btn_close.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btn_close.Size = new System.Drawing.Size(68, 24);
            this.btn_close.TabIndex = 6;
            this.btn_close.Text = "キャンセル";
            // 
            // list_Data
            // 
            this.list_Data.BackColor = System.Drawing.SystemColors.Window;
            this.list_Data.Cursor = System.Windows.Forms.Cursors.Default;
            this.list_Data.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.list_Data.ForeColor = System.Drawing.SystemColors.WindowText;
            this.list_Data.Location = new System.Drawing.Point(7, 4);
            this.list_Data.Name = "list_Data";
            this.list_Data.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.list_Data.Size = new System.Drawing.Size(408, 256);
            this.list_Data.TabIndex = 5;
            // 
            // frmUninst
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(423, 315);
            this.ControlBox = false;
            this.Controls.Add(this.btn_Sel);
            this.Controls.Add(this.btn_Do);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.list_Data);
            this.Controls.Add(this.btn_Clr);
            this.Name = "frmUninst";
            this.ShowInTaskbar = false;
            this.Text = "データアンインストール";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
