/*
 * Defines a fixed-size dialog titled 発生注記選択 with no controls. Its constructor only runs
 * InitializeComponent, which sets the size and title and keeps the dialog out of the taskbar, and
 * Dispose releases the designer container.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using Microsoft.Win32;

namespace Rsn.UIForm
{
	// frmShpAtrSelect の概要の説明です。
	public class frmShpAtrSelect : Form
	{
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmShpAtrSelect()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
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

		#region Windows フォーム デザイナで生成されたコード
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			//
			// frmShpAtrSelect
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Name = "frmShpAtrSelect";
			this.ShowInTaskbar = false;
			this.Text = "発生注記選択";

		}
		#endregion
	}
}
