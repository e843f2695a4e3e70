/*
 * Lays out a fixed-size selection screen with a prefecture drop-down list, a municipality list box
 * below it, and back and display-map buttons. All controls are public, and this class adds no
 * items or event handlers, so the lists stay empty until other code fills them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm {
	#region 地図表示市町村選択画面クラス定義
	/// <summary>
	///		frmMapSearchAdr の概要の説明です。
	/// </summary>
	public class frmMapSearchAdr : System.Windows.Forms.Form
	{
		#region コンポーネント コード 
		public System.Windows.Forms.Button btn_DispMap;
        public System.Windows.Forms.ListBox List_Sityouson;
		public System.Windows.Forms.Button btn_back;
        public System.Windows.Forms.ComboBox cmb_Todohuken;
		public System.Windows.Forms.Label Label3;
		public System.Windows.Forms.Label Label2;
		public System.Windows.Forms.Label Label1;
		public System.Windows.Forms.ToolTip ToolTip1;
		/// <summary>
		/// Created in InitializeComponent to own ToolTip1, so Dispose releases the tooltip through
		/// it.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public frmMapSearchAdr() {
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();
		}

		// コンポーネントに対して Dispose() を呼び出して、
		// このフォームで使用されているリソースをアプリケーションで記録する必要があるかどうかを
		// 指定します。[False] に設定されている InitializeComponent で追加されたコンポーネントは、ここで
		// リソースを記録する必要があります。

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

		// メモ : InitializeComponent のためのコード部分を変更するには、テキスト
		// エディタで、.resx ファイルに付随している
		// '%InstallPath%\SharedSource\VsTools\CSharp\FormCS.resx' を使って
		// メンテナンスを行います。

		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			this.btn_DispMap = new System.Windows.Forms.Button();
			this.List_Sityouson = new System.Windows.Forms.ListBox();
			this.btn_back = new System.Windows.Forms.Button();
			this.cmb_Todohuken = new System.Windows.Forms.ComboBox();
			this.Label3 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.Label1 = new System.Windows.Forms.Label();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// btn_DispMap
			// 
			this.btn_DispMap.BackColor = System.Drawing.SystemColors.Control;
			this.btn_DispMap.Cursor = System.Windows.Forms.Cursors.Default;
			this.btn_DispMap.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btn_DispMap.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_DispMap.Location = new System.Drawing.Point(565, 472);
			this.btn_DispMap.Name = "btn_DispMap";
			this.btn_DispMap.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btn_DispMap.Size = new System.Drawing.Size(204, 40);
			this.btn_DispMap.TabIndex = 12;
			this.btn_DispMap.Text = "地図を表示＞";
			// 
			// List_Sityouson
			// 
			this.List_Sityouson.BackColor = System.Drawing.SystemColors.Window;
			this.List_Sityouson.Cursor = System.Windows.Forms.Cursors.Default;
			this.List_Sityouson.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.List_Sityouson.ForeColor = System.Drawing.SystemColors.WindowText;
			this.List_Sityouson.ItemHeight = 27;
			this.List_Sityouson.Location = new System.Drawing.Point(46, 160);
			this.List_Sityouson.Name = "List_Sityouson";
			this.List_Sityouson.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.List_Sityouson.Size = new System.Drawing.Size(712, 274);
			this.List_Sityouson.TabIndex = 10;
			// 
			// btn_back
			// 
			this.btn_back.BackColor = System.Drawing.SystemColors.Control;
			this.btn_back.Cursor = System.Windows.Forms.Cursors.Default;
			this.btn_back.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btn_back.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_back.Location = new System.Drawing.Point(43, 472);
			this.btn_back.Name = "btn_back";
			this.btn_back.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btn_back.Size = new System.Drawing.Size(149, 40);
			this.btn_back.TabIndex = 9;
			this.btn_back.Text = "＜戻る";
			// 
			// cmb_Todohuken
			// 
			this.cmb_Todohuken.BackColor = System.Drawing.SystemColors.Window;
			this.cmb_Todohuken.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmb_Todohuken.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_Todohuken.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.cmb_Todohuken.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmb_Todohuken.Location = new System.Drawing.Point(46, 92);
			this.cmb_Todohuken.Name = "cmb_Todohuken";
			this.cmb_Todohuken.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmb_Todohuken.Size = new System.Drawing.Size(711, 35);
			this.cmb_Todohuken.TabIndex = 7;
			// 
			// Label3
			// 
			this.Label3.BackColor = System.Drawing.SystemColors.Control;
			this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label3.Font = new System.Drawing.Font("MS UI Gothic", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.Label3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label3.Location = new System.Drawing.Point(19, 13);
			this.Label3.Name = "Label3";
			this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label3.Size = new System.Drawing.Size(741, 30);
			this.Label3.TabIndex = 13;
			this.Label3.Text = "表示する市町村を選択して下さい。";
			this.Label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// Label2
			// 
			this.Label2.BackColor = System.Drawing.SystemColors.Control;
			this.Label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label2.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.Label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label2.Location = new System.Drawing.Point(47, 129);
			this.Label2.Name = "Label2";
			this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label2.Size = new System.Drawing.Size(711, 30);
			this.Label2.TabIndex = 11;
			this.Label2.Text = "市町村選択";
			this.Label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// Label1
			// 
			this.Label1.BackColor = System.Drawing.SystemColors.Control;
			this.Label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label1.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label1.Location = new System.Drawing.Point(46, 61);
			this.Label1.Name = "Label1";
			this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label1.Size = new System.Drawing.Size(710, 29);
			this.Label1.TabIndex = 8;
			this.Label1.Text = "都道府県選択";
			this.Label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// frmMapSearchAdr
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(788, 524);
			this.Controls.Add(this.List_Sityouson);
			this.Controls.Add(this.btn_back);
			this.Controls.Add(this.cmb_Todohuken);
			this.Controls.Add(this.Label3);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.btn_DispMap);
			this.Name = "frmMapSearchAdr";
			this.ShowInTaskbar = false;
			this.Text = "路線価等業務管理システム（表示地図選択）";
			this.ResumeLayout(false);
		}
		#endregion
	}
	#endregion
}
