/*
 * Shows a CDispSample control in a fixed, non-taskbar tool window, passing the shared CRsnCommon
 * to it at construction and forwarding SetSample calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm {
	public class frmDispSample : System.Windows.Forms.Form {

        private CDispSample cDispSample1;
    
		public frmDispSample(CRsnCommon cmn) {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
            // This must follow InitializeComponent, which creates cDispSample1; until then the
            // field is null.
            cDispSample1.InitSymbol(cmn);
		}

        public void SetSample() {
            cDispSample1.SetSample();
        }

        private void frmDispSample_Load(object sender, System.EventArgs e) {
            // The position comes from CRsnCommon.GetLocation when the form loads, replacing the
            // default placement.
            this.Location = CRsnCommon.GetLocation();
        }

		private void InitializeComponent() {
            this.cDispSample1 = new Rsn.CDispSample();
            this.SuspendLayout();
            // 
            // cDispSample1
            // 
            this.cDispSample1.Location = new System.Drawing.Point(8, 8);
            this.cDispSample1.Name = "cDispSample1";
            this.cDispSample1.Size = new System.Drawing.Size(264, 632);
            this.cDispSample1.TabIndex = 0;
            this.cDispSample1.Load += new System.EventHandler(this.cDispSample1_Load);
            // 
            // frmDispSample
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(282, 651);
            this.Controls.Add(this.cDispSample1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDispSample";
            this.ShowInTaskbar = false;
            this.Text = "凡例表示";
            this.Load += new System.EventHandler(this.frmDispSample_Load);
            this.ResumeLayout(false);
		}

        private void cDispSample1_Load(object sender, System.EventArgs e)
        {
        
        }
	}
}
