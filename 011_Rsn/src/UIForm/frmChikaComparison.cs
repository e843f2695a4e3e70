/*
 * Shows the non-null keys of the given dictionary, sorted, as a checkable list. The dialog closes
 * with OK from the Execute button or No from the Close button. Execute is enabled only while at
 * least one item is checked, and three list handlers keep that state current.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// frmChikaComparison の概要の説明です。
	/// </summary>
	public class frmChikaComparison : Form
	{
		public ToolTip		ttpNendo ;
		public CheckedListBox	lstNendo;
		public Button		btnExecute ;
		public Button		btnClose ;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// lstNendo_ChangeUICues appends the list's selected index here each time it runs; entries
		/// accumulate and nothing here clears them.
		/// </summary>
		public System.Collections.ArrayList SelectedIndex=new ArrayList();

		public frmChikaComparison(IDictionary sortedList)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			//
			this.lstNendo.Items.Clear();
			ArrayList arr = new ArrayList();
			// Each key is cast to string, so a key of any other type throws InvalidCastException
			// here.
			foreach(string sKey in sortedList.Keys) 
			{
				if(sKey != null)
					arr.Add(sKey);
			}
			// ArrayList.Sort uses the default comparer, so entries appear in culture-aware string
			// order, for example "2010" before "2011".
			arr.Sort();
			foreach(string sKey in arr)
			{
				this.lstNendo.Items.Add(sKey);
			}
			// Nothing is checked yet, so Execute starts disabled.
			this.btnExecute.Enabled=false;
		}

		/// <summary>
		///  使用されているリソースに後処理を実行します。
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
            this.components = new System.ComponentModel.Container();
            this.ttpNendo = new System.Windows.Forms.ToolTip(this.components);
            this.lstNendo = new System.Windows.Forms.CheckedListBox();
            this.btnExecute = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lstNendo
            // 
            this.lstNendo.BackColor = System.Drawing.SystemColors.Window;
            this.lstNendo.CheckOnClick = true;
            this.lstNendo.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstNendo.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstNendo.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstNendo.Location = new System.Drawing.Point(4, 4);
            this.lstNendo.Name = "lstNendo";
            this.lstNendo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lstNendo.Size = new System.Drawing.Size(180, 109);
            this.lstNendo.TabIndex = 5;
            this.lstNendo.SelectedIndexChanged += new System.EventHandler(this.lstNendo_SelectedIndexChanged_1);
            this.lstNendo.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstNendo_ItemCheck);
            this.lstNendo.DoubleClick += new System.EventHandler(this.lstNendo_DoubleClick);
            // 
            // btnExecute
            // 
            this.btnExecute.BackColor = System.Drawing.SystemColors.Control;
            this.btnExecute.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnExecute.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnExecute.Location = new System.Drawing.Point(4, 126);
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnExecute.Size = new System.Drawing.Size(89, 21);
            this.btnExecute.TabIndex = 4;
            this.btnExecute.Text = "実行";
            this.btnExecute.UseVisualStyleBackColor = false;
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Location = new System.Drawing.Point(96, 126);
            this.btnClose.Name = "btnClose";
            this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnClose.Size = new System.Drawing.Size(89, 21);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmChikaComparison
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(189, 157);
            this.ControlBox = false;
            this.Controls.Add(this.btnExecute);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lstNendo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChikaComparison";
            this.ShowInTaskbar = false;
            this.Text = "地価　年度選択";
            this.ResumeLayout(false);

		}
		#endregion

		private void btnExecute_Click(object sender, System.EventArgs e)
		{
			this.DialogResult=DialogResult.OK;
			Close();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.DialogResult=DialogResult.No;
			Close();
		}

		private void lstNendo_SelectedIndexChanged_1(object sender, System.EventArgs e)
		{

			if(this.lstNendo.CheckedItems == null)
				return;
			if(this.lstNendo.CheckedItems.Count<1)
			{
				this.btnExecute.Enabled=false;
				return;
			}
			this.btnExecute.Enabled=true;
		}

		private void lstNendo_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// The check state has not changed yet, so count it with the new value.
			int count = this.lstNendo.CheckedItems.Count;
			if(e.CurrentValue != CheckState.Unchecked)
				count--;
			if(e.NewValue != CheckState.Unchecked)
				count++;
			// For example, with one item checked and that item being unchecked, count is 1 - 1 + 0
			// = 0, so Execute is disabled.
			this.btnExecute.Enabled = count > 0;
		}

		private void lstNendo_ChangeUICues(object sender, System.Windows.Forms.UICuesEventArgs e)
		{
			this.SelectedIndex.Add(this.lstNendo.SelectedIndex);
		}

		private void lstNendo_DoubleClick(object sender, System.EventArgs e)
		{
			if(this.lstNendo.CheckedItems.Count<1)
			{
				this.btnExecute.Enabled=false;
				return;
			}
			this.btnExecute.Enabled=true;
		}
	}
}
