/*
 * Lays out a fixed-size dialog with four labelled list boxes side by side, each label above its
 * list, and a set button and a cancel button at the bottom right. The constructor fills in the
 * label texts and one entry in the first list. The load handler takes the form's position from
 * CRsnCommon.GetLocation.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace Rsn.UIForm
{
	public class frmSetDate : System.Windows.Forms.Form
	{
 		
 		/// <summary>
 		/// Label texts are assigned after InitializeComponent because the labels are created there.
 		/// The "\n" breaks each caption into two lines to fit the 176 by 40 label.
 		/// </summary>
 		[System.Diagnostics.DebuggerStepThrough()]
		public frmSetDate()
		{
			this.InitializeComponent();
            this.lblKotei.Text = "固定資産税\n路線価等データ";
            this.lblKouji.Text = "地価公示\n価格データ";
            this.lblChosa.Text = "地価調査\n価格データ";
            this.lblSouzoku.Text = "相続税\n路線価等データ";
            this.lstKotei.Items.Add("平成14年1月1日");
        }
 		#region "Windows フォーム デザイナによって生成されたコード "
 		
 		//Form はコンポーネント一覧に後処理を実行するために dispose をオーバーライドします。
 		protected override void Dispose(bool disposing)
 		{
 			if (disposing) {
 				if ((components != null)) {
 					components.Dispose();
 				}
 			}
 			base.Dispose(disposing);
 		}
 		
 		
 		//Windows フォーム デザイナで必要です。
 		private System.ComponentModel.Container components;
        private System.Windows.Forms.Label lblKotei;
        private System.Windows.Forms.Label lblKouji;
        private System.Windows.Forms.Label lblChosa;
        private System.Windows.Forms.ListBox lstKotei;
        private System.Windows.Forms.Label lblSouzoku;
        private System.Windows.Forms.ListBox lstKouji;
        private System.Windows.Forms.ListBox lstChosa;
        private System.Windows.Forms.ListBox lstSouzoku;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSet;

        [System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent() {
            this.lblKotei = new System.Windows.Forms.Label();
            this.lblKouji = new System.Windows.Forms.Label();
            this.lblChosa = new System.Windows.Forms.Label();
            this.lblSouzoku = new System.Windows.Forms.Label();
            this.lstKotei = new System.Windows.Forms.ListBox();
            this.lstKouji = new System.Windows.Forms.ListBox();
            this.lstChosa = new System.Windows.Forms.ListBox();
            this.lstSouzoku = new System.Windows.Forms.ListBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSet = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblKotei
            // 
            this.lblKotei.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblKotei.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblKotei.Location = new System.Drawing.Point(8, 8);
            this.lblKotei.Name = "lblKotei";
            this.lblKotei.Size = new System.Drawing.Size(176, 40);
            this.lblKotei.TabIndex = 0;
            this.lblKotei.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblKouji
            // 
            this.lblKouji.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblKouji.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblKouji.Location = new System.Drawing.Point(192, 8);
            this.lblKouji.Name = "lblKouji";
            this.lblKouji.Size = new System.Drawing.Size(176, 40);
            this.lblKouji.TabIndex = 1;
            this.lblKouji.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblChosa
            // 
            this.lblChosa.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblChosa.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblChosa.Location = new System.Drawing.Point(376, 8);
            this.lblChosa.Name = "lblChosa";
            this.lblChosa.Size = new System.Drawing.Size(176, 40);
            this.lblChosa.TabIndex = 2;
            this.lblChosa.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSouzoku
            // 
            this.lblSouzoku.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSouzoku.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblSouzoku.Location = new System.Drawing.Point(560, 8);
            this.lblSouzoku.Name = "lblSouzoku";
            this.lblSouzoku.Size = new System.Drawing.Size(176, 40);
            this.lblSouzoku.TabIndex = 3;
            this.lblSouzoku.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lstKotei
            // 
            this.lstKotei.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstKotei.ItemHeight = 19;
            this.lstKotei.Location = new System.Drawing.Point(8, 56);
            this.lstKotei.Name = "lstKotei";
            this.lstKotei.Size = new System.Drawing.Size(176, 175);
            this.lstKotei.TabIndex = 4;
            // 
            // lstKouji
            // 
            this.lstKouji.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstKouji.ItemHeight = 19;
            this.lstKouji.Location = new System.Drawing.Point(192, 56);
            this.lstKouji.Name = "lstKouji";
            this.lstKouji.Size = new System.Drawing.Size(176, 175);
            this.lstKouji.TabIndex = 5;
            // 
            // lstChosa
            // 
            this.lstChosa.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstChosa.ItemHeight = 19;
            this.lstChosa.Location = new System.Drawing.Point(376, 56);
            this.lstChosa.Name = "lstChosa";
            this.lstChosa.Size = new System.Drawing.Size(176, 175);
            this.lstChosa.TabIndex = 6;
            // 
            // lstSouzoku
            // 
            this.lstSouzoku.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstSouzoku.ItemHeight = 19;
            this.lstSouzoku.Location = new System.Drawing.Point(560, 56);
            this.lstSouzoku.Name = "lstSouzoku";
            this.lstSouzoku.Size = new System.Drawing.Size(176, 175);
            this.lstSouzoku.TabIndex = 7;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(656, 240);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 24);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "キャンセル";
            // 
            // btnSet
            // 
            this.btnSet.Location = new System.Drawing.Point(568, 240);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(80, 24);
            this.btnSet.TabIndex = 9;
            this.btnSet.Text = "設定";
            // 
            // frmSetDate
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(746, 275);
            this.ControlBox = false;
            this.Controls.Add(this.btnSet);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lstSouzoku);
            this.Controls.Add(this.lstChosa);
            this.Controls.Add(this.lstKouji);
            this.Controls.Add(this.lstKotei);
            this.Controls.Add(this.lblSouzoku);
            this.Controls.Add(this.lblChosa);
            this.Controls.Add(this.lblKouji);
            this.Controls.Add(this.lblKotei);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetDate";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "データ基準日選択";
            this.Load += new System.EventHandler(this.frmSetDate_Load);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Assigns Location from CRsnCommon.GetLocation when the form loads.
        /// </summary>
        private void frmSetDate_Load(object sender, EventArgs e)
        {
            this.Location = CRsnCommon.GetLocation();
        }
	}
}
