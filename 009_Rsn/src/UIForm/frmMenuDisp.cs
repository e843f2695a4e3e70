/*
 * Empty designer-built form titled as the display menu, with no controls, kept out of the taskbar.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm {
	//	表示
	public class frmMenuDisp : System.Windows.Forms.Form {
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components;

		public frmMenuDisp() {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用しているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// The designer container is released only on explicit disposal, not during
			// finalization.
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Name = "frmMenuDisp";
			this.ShowInTaskbar = false;
			this.Text = "表示メニュー";
		}
	}
}
