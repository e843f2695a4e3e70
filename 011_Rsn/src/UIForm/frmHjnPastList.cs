/*
 * Form that lays out a list box under a fixed header label, with a close button and an attribute
 * button. Its controls are public fields, and the form attaches no click handlers of its own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	public class frmHjnPastList : System.Windows.Forms.Form
	{
		#region 開発者コード
		public System.Windows.Forms.Button btn_close;
		public System.Windows.Forms.ListBox List_Hjn;
		public System.Windows.Forms.Button btn_dispAtt;
		public System.Windows.Forms.Label Label1;
		public System.Windows.Forms.ToolTip ToolTip1;
		private System.ComponentModel.IContainer components;
		#endregion

		public frmHjnPastList()
		{
			InitializeComponent();
		}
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

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。 
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btn_close = new System.Windows.Forms.Button();
			this.List_Hjn = new System.Windows.Forms.ListBox();
			this.btn_dispAtt = new System.Windows.Forms.Button();
			this.Label1 = new System.Windows.Forms.Label();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// btn_close
			// 
			this.btn_close.BackColor = System.Drawing.SystemColors.Control;
			this.btn_close.Cursor = System.Windows.Forms.Cursors.Default;
			this.btn_close.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_close.Location = new System.Drawing.Point(318, 144);
			this.btn_close.Name = "btn_close";
			this.btn_close.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btn_close.Size = new System.Drawing.Size(72, 28);
			this.btn_close.TabIndex = 6;
			this.btn_close.Text = "閉じる";
			// 
			// List_Hjn
			// 
			this.List_Hjn.BackColor = System.Drawing.SystemColors.Window;
			this.List_Hjn.Cursor = System.Windows.Forms.Cursors.Default;
			this.List_Hjn.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.List_Hjn.ForeColor = System.Drawing.SystemColors.WindowText;
			this.List_Hjn.ItemHeight = 15;
			this.List_Hjn.Location = new System.Drawing.Point(9, 25);
			this.List_Hjn.Name = "List_Hjn";
			this.List_Hjn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.List_Hjn.Size = new System.Drawing.Size(380, 109);
			this.List_Hjn.TabIndex = 5;
			// 
			// btn_dispAtt
			// 
			this.btn_dispAtt.BackColor = System.Drawing.SystemColors.Control;
			this.btn_dispAtt.Cursor = System.Windows.Forms.Cursors.Default;
			this.btn_dispAtt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_dispAtt.Location = new System.Drawing.Point(214, 144);
			this.btn_dispAtt.Name = "btn_dispAtt";
			this.btn_dispAtt.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btn_dispAtt.Size = new System.Drawing.Size(98, 28);
			this.btn_dispAtt.TabIndex = 4;
			this.btn_dispAtt.Text = "標準宅地属性";
			// 
			// Label1
			// 
			this.Label1.BackColor = System.Drawing.SystemColors.Window;
			this.Label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label1.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.Label1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Label1.Location = new System.Drawing.Point(9, 5);
			this.Label1.Name = "Label1";
			this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label1.Size = new System.Drawing.Size(380, 20);
			this.Label1.TabIndex = 7;
			this.Label1.Text = "データNo      標準宅地番号　　基準宅地　　　　  　　価格";
			// 
			// frmHjnPastList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(398, 177);
			this.Controls.Add(this.List_Hjn);
			this.Controls.Add(this.btn_dispAtt);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.btn_close);
			this.Name = "frmHjnPastList";
			this.ShowInTaskbar = false;
			this.Text = "標準宅地属性リスト";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
