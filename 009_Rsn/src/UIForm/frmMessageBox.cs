/*
 * Four-button overwrite confirmation. Each button's DialogResult closes the dialog and is returned
 * to the ShowDialog caller, and Enter chooses Yes while Esc chooses Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 価格形成要因の入出力で上書きを確認する画面
	/// はい（Yes）：上書き、すべて上書き（Ignore）：以降も確認しない、いいえ（No）：とばす、中止（Cancel）。
	/// mode 1 は出力ファイル名、mode 2 は登録済みの要因名を受け取る。
	/// </summary>
	public class frmMessageBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnYes;
		private System.Windows.Forms.Button btnIgnore;
		private System.Windows.Forms.Button btnNo;
		private System.Windows.Forms.Button btnCancel;

		public frmMessageBox(string target, int mode)
		{
			InitializeComponent();
			// Any mode other than 1 gets the registered-name wording.
			if (mode == 1)
			{
				lblMessage.Text = target + " は既に存在します。\n上書きしますか？";
			}
			else
			{
				lblMessage.Text = target + " として登録されています。\n上書きしますか？";
			}
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnYes = new System.Windows.Forms.Button();
			this.btnIgnore = new System.Windows.Forms.Button();
			this.btnNo = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(12, 12);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(360, 48);
			this.lblMessage.TabIndex = 0;
			// 
			// btnYes
			// 
			this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.btnYes.Location = new System.Drawing.Point(12, 72);
			this.btnYes.Name = "btnYes";
			this.btnYes.Size = new System.Drawing.Size(84, 28);
			this.btnYes.TabIndex = 1;
			this.btnYes.Text = "はい";
			// 
			// btnIgnore
			// 
			this.btnIgnore.DialogResult = System.Windows.Forms.DialogResult.Ignore;
			this.btnIgnore.Location = new System.Drawing.Point(104, 72);
			this.btnIgnore.Name = "btnIgnore";
			this.btnIgnore.Size = new System.Drawing.Size(84, 28);
			this.btnIgnore.TabIndex = 2;
			this.btnIgnore.Text = "すべて上書き";
			// 
			// btnNo
			// 
			this.btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.btnNo.Location = new System.Drawing.Point(196, 72);
			this.btnNo.Name = "btnNo";
			this.btnNo.Size = new System.Drawing.Size(84, 28);
			this.btnNo.TabIndex = 3;
			this.btnNo.Text = "いいえ";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(288, 72);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(84, 28);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "中止";
			// 
			// frmMessageBox
			// 
			this.AcceptButton = this.btnYes;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(384, 112);
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnNo);
			this.Controls.Add(this.btnIgnore);
			this.Controls.Add(this.btnYes);
			this.Controls.Add(this.lblMessage);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmMessageBox";
			this.ShowInTaskbar = false;
			this.Text = "価格形成要因入出力";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
