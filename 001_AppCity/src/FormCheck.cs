/*
 * Modal result list for the number-overlap check: the constructor adds each string of the given
 * list as one row, and the single button closes with DialogResult.OK.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace AppCity
{
	/// <summary>
	/// 番号重複チェックの結果（【A】と【B】、重複の種類、重複番号の行）を一覧表示する
	/// </summary>
	public class FormCheck : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listCheck;
		private System.Windows.Forms.Button btnOK;

		public FormCheck(ArrayList list)
		{
			InitializeComponent();
			foreach(string line in list)
			{
				listCheck.Items.Add(line);
			}
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.listCheck = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listCheck
			// 
			this.listCheck.ItemHeight = 12;
			this.listCheck.Location = new System.Drawing.Point(8, 8);
			this.listCheck.Name = "listCheck";
			this.listCheck.Size = new System.Drawing.Size(344, 268);
			this.listCheck.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(264, 284);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(88, 24);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "閉じる";
			// 
			// FormCheck
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(360, 316);
			this.Controls.Add(this.listCheck);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormCheck";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "番号重複チェック";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
