/*
 * A designer-built address-search dialog with a text box for narrowing by 大字, a map-display button
 * and a close button. No event handlers are attached here. Callers reach the controls through the
 * public fields and must hook the button clicks themselves.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 住所検索フォームクラス
	/// </summary>
	public class frmSearchAdr : System.Windows.Forms.Form
	{
		/// <summary>大字－検索テキストボックス</summary>
        public System.Windows.Forms.TextBox txt_Aza;
		/// <summary>地図表示-ボタン</summary>
		public System.Windows.Forms.Button btn_dispmap;
		/// <summary>閉じる-ボタン</summary>
		public System.Windows.Forms.Button btn_close;
		/// <summary>大字-ラベル</summary>
		public System.Windows.Forms.Label Label1;
		/// <summary>ツールヒント</summary>
		public System.Windows.Forms.ToolTip ToolTip1;
		/// <summary>必要なデザイナ変数です。</summary>
		private System.ComponentModel.IContainer components;

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public frmSearchAdr()
		{
			// この呼び出しは、Windows フォーム デザイナで必要です。
			InitializeComponent();
		}
		#endregion

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container owns ToolTip1, so disposing it releases the tooltip along
			// with the form.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            this.txt_Aza = new System.Windows.Forms.TextBox();
            this.btn_dispmap = new System.Windows.Forms.Button();
            this.btn_close = new System.Windows.Forms.Button();
            this.Label1 = new System.Windows.Forms.Label();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // txt_Aza
            // 
            this.txt_Aza.AcceptsReturn = true;
            this.txt_Aza.AutoSize = false;
            this.txt_Aza.BackColor = System.Drawing.SystemColors.Window;
            this.txt_Aza.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txt_Aza.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txt_Aza.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txt_Aza.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.txt_Aza.Location = new System.Drawing.Point(105, 4);
            this.txt_Aza.MaxLength = 0;
            this.txt_Aza.Name = "txt_Aza";
            this.txt_Aza.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txt_Aza.Size = new System.Drawing.Size(126, 22);
            this.txt_Aza.TabIndex = 5;
            this.txt_Aza.Text = "";
            // 
            // btn_dispmap
            // 
            this.btn_dispmap.BackColor = System.Drawing.SystemColors.Control;
            this.btn_dispmap.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_dispmap.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_dispmap.Location = new System.Drawing.Point(79, 295);
            this.btn_dispmap.Name = "btn_dispmap";
            this.btn_dispmap.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btn_dispmap.Size = new System.Drawing.Size(74, 23);
            this.btn_dispmap.TabIndex = 6;
            this.btn_dispmap.Text = "地図表示";
            // 
            // btn_close
            // 
            this.btn_close.BackColor = System.Drawing.SystemColors.Control;
            this.btn_close.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_close.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_close.Location = new System.Drawing.Point(156, 295);
            this.btn_close.Name = "btn_close";
            this.btn_close.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btn_close.Size = new System.Drawing.Size(74, 23);
            this.btn_close.TabIndex = 7;
            this.btn_close.Text = "閉じる";
            // 
            // Label1
            // 
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label1.Location = new System.Drawing.Point(4, 4);
            this.Label1.Name = "Label1";
            this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label1.Size = new System.Drawing.Size(98, 19);
            this.Label1.TabIndex = 8;
            this.Label1.Text = "大字絞込み";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // frmSearchAdr
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(235, 323);
            this.Controls.Add(this.btn_dispmap);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.txt_Aza);
            this.Name = "frmSearchAdr";
            this.ShowInTaskbar = false;
            this.Text = "住所検索";
            this.ResumeLayout(false);

        }
		#endregion

	}
}
