/*
 * Defines a dialog form with no controls: it sets only size, name and caption and stays out of the
 * taskbar.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rsn.UIForm {
	/// <summary>
	/// frmAddAnn の概要の説明です。
	/// </summary>
	public class frmAddAnn : System.Windows.Forms.Form {
		private System.ComponentModel.Container components;
		public frmAddAnn() {
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているすべてのリソースをクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// components is never created by InitializeComponent, so only the base form has
			// resources to release.
			if( disposing ) {
				if(components != null) {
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
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Name = "frmAddAnn";
			this.ShowInTaskbar=false;
			this.Text = "追加文字登録";
		}
		#endregion
	}
}
