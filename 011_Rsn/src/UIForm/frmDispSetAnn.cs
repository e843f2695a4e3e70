/*
 * Dialog for choosing which item names are shown and which are hidden, using two list boxes. The
 * constructor keeps a copy of the caller's list. On load the shown box is filled from that copy,
 * and the hidden box gets the fixed candidate names for the data kind that are not already shown.
 * The move buttons and double-clicks carry the selected name between the boxes. OK overwrites the
 * copy with the shown box's contents for the caller to read through DispList.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	public class frmDispSetAnn : System.Windows.Forms.Form
	{
		#region Fields
		private System.ComponentModel.IContainer components;

		private System.Collections.ArrayList m_DispList;
		private DataKind m_Kind;

		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.Button btnToOn;
		public System.Windows.Forms.Button btnToOff;
		public System.Windows.Forms.ListBox lstDispOff;
		public System.Windows.Forms.ListBox lstDispOn;
		public System.Windows.Forms.Button btnOK;
		public System.Windows.Forms.Button btnCancel;
		public System.Windows.Forms.Label lblDispOff;
		public System.Windows.Forms.Label lblDispOn;
		#endregion

		public frmDispSetAnn(DataKind Kind, System.Collections.ArrayList DispList)
		{
			InitializeComponent();

			m_Kind = Kind;
			// ArrayList.Clone is a shallow copy, so moving names never alters the caller's list; a
			// null DispList throws here.
			m_DispList = DispList.Clone() as System.Collections.ArrayList;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnToOn = new System.Windows.Forms.Button();
			this.btnToOff = new System.Windows.Forms.Button();
			this.lstDispOff = new System.Windows.Forms.ListBox();
			this.lstDispOn = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblDispOff = new System.Windows.Forms.Label();
			this.lblDispOn = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnToOn
			// 
			this.btnToOn.BackColor = System.Drawing.SystemColors.Control;
			this.btnToOn.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnToOn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnToOn.Location = new System.Drawing.Point(224, 201);
			this.btnToOn.Name = "btnToOn";
			this.btnToOn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnToOn.Size = new System.Drawing.Size(192, 22);
			this.btnToOn.TabIndex = 15;
			this.btnToOn.Text = "≪\u3000表示項目へ";
			this.btnToOn.Click += new System.EventHandler(this.btnToOn_Click);
			// 
			// btnToOff
			// 
			this.btnToOff.BackColor = System.Drawing.SystemColors.Control;
			this.btnToOff.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnToOff.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnToOff.Location = new System.Drawing.Point(15, 201);
			this.btnToOff.Name = "btnToOff";
			this.btnToOff.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnToOff.Size = new System.Drawing.Size(193, 22);
			this.btnToOff.TabIndex = 14;
			this.btnToOff.Text = "非表示項目へ\u3000≫";
			this.btnToOff.Click += new System.EventHandler(this.btnToOff_Click);
			// 
			// lstDispOff
			// 
			this.lstDispOff.BackColor = System.Drawing.SystemColors.Window;
			this.lstDispOff.Cursor = System.Windows.Forms.Cursors.Default;
			this.lstDispOff.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lstDispOff.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lstDispOff.ItemHeight = 15;
			this.lstDispOff.Location = new System.Drawing.Point(223, 26);
			this.lstDispOff.Name = "lstDispOff";
			this.lstDispOff.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lstDispOff.Size = new System.Drawing.Size(192, 169);
			this.lstDispOff.TabIndex = 11;
			this.lstDispOff.DoubleClick += new System.EventHandler(this.lstDispOff_DoubleClick);
			// 
			// lstDispOn
			// 
			this.lstDispOn.BackColor = System.Drawing.SystemColors.Window;
			this.lstDispOn.Cursor = System.Windows.Forms.Cursors.Default;
			this.lstDispOn.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lstDispOn.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lstDispOn.ItemHeight = 15;
			this.lstDispOn.Location = new System.Drawing.Point(14, 26);
			this.lstDispOn.Name = "lstDispOn";
			this.lstDispOn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lstDispOn.Size = new System.Drawing.Size(192, 169);
			this.lstDispOn.TabIndex = 10;
			this.lstDispOn.DoubleClick += new System.EventHandler(this.lstDispOn_DoubleClick);
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.SystemColors.Control;
			this.btnOK.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnOK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnOK.Location = new System.Drawing.Point(224, 232);
			this.btnOK.Name = "btnOK";
			this.btnOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnOK.Size = new System.Drawing.Size(93, 23);
			this.btnOK.TabIndex = 9;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCancel.Location = new System.Drawing.Point(323, 232);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnCancel.Size = new System.Drawing.Size(93, 23);
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "キャンセル";
			// 
			// lblDispOff
			// 
			this.lblDispOff.BackColor = System.Drawing.SystemColors.Control;
			this.lblDispOff.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblDispOff.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDispOff.Location = new System.Drawing.Point(223, 8);
			this.lblDispOff.Name = "lblDispOff";
			this.lblDispOff.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblDispOff.Size = new System.Drawing.Size(132, 16);
			this.lblDispOff.TabIndex = 13;
			this.lblDispOff.Text = "非表示項目";
			// 
			// lblDispOn
			// 
			this.lblDispOn.BackColor = System.Drawing.SystemColors.Control;
			this.lblDispOn.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblDispOn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDispOn.Location = new System.Drawing.Point(14, 8);
			this.lblDispOn.Name = "lblDispOn";
			this.lblDispOn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblDispOn.Size = new System.Drawing.Size(132, 16);
			this.lblDispOn.TabIndex = 12;
			this.lblDispOn.Text = "表示項目";
			// 
			// frmDispSetAnn
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(424, 261);
			this.ControlBox = false;
			this.Controls.Add(this.btnToOff);
			this.Controls.Add(this.lstDispOff);
			this.Controls.Add(this.lstDispOn);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblDispOff);
			this.Controls.Add(this.lblDispOn);
			this.Controls.Add(this.btnToOn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDispSetAnn";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "表示項目選択";
			this.Load += new System.EventHandler(this.frmDispSetAnn_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Holds the initial names until OK replaces them, so after Cancel it still equals what was
		/// passed in.
		/// </summary>
		public System.Collections.ArrayList DispList
		{
			get {return m_DispList;}
		}
	
		private void frmDispSetAnn_Load(object sender, System.EventArgs e)
		{
			try
			{
				SetList();
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		private void btnToOff_Click(object sender, System.EventArgs e)
		{
			// With nothing selected there is nothing to move.
			if (lstDispOn.SelectedItem == null) return;

			try
			{
				// The item is added to the target before it is removed here, because removal
				// clears SelectedItem.
				lstDispOff.Items.Add(lstDispOn.SelectedItem);
				lstDispOn.Items.Remove(lstDispOn.SelectedItem);
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}

			// Selecting the first remaining item lets repeated clicks keep moving names without
			// reselecting.
			if (lstDispOn.Items.Count > 0) lstDispOn.SelectedIndex = 0;
		}

		private void btnToOn_Click(object sender, System.EventArgs e)
		{
			if (lstDispOff.SelectedItem == null) return;

			try
			{
				lstDispOn.Items.Add(lstDispOff.SelectedItem);
				lstDispOff.Items.Remove(lstDispOff.SelectedItem);
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}

			if (lstDispOff.Items.Count > 0) lstDispOff.SelectedIndex = 0;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The result follows the shown box's order, in which names moved back from hidden sit
			// at the end.
			m_DispList.Clear();

			for (int i=0; i<lstDispOn.Items.Count; i++)
			{
				m_DispList.Add(lstDispOn.Items[i]);
			}

			this.DialogResult = DialogResult.OK;
		}

		private void lstDispOff_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking reuses the button handler, so the same null check and reselection
			// apply.
			btnToOn_Click(this.btnToOn, e);
		}

		private void lstDispOn_DoubleClick(object sender, System.EventArgs e)
		{
			btnToOff_Click(this.btnToOff, e);
		}

		private void SetList()
		{
			lstDispOn.Items.Clear();

			// Caller names are shown as given, even ones outside this kind's candidate set.
			for (int i=0; i<m_DispList.Count; i++)
			{
				lstDispOn.Items.Add(m_DispList[i]);
			}

			CRsnCommon.GetRsnConStr();
			System.Collections.ArrayList HyoujiList = new System.Collections.ArrayList();

			// An unlisted kind returns here and leaves the hidden box empty.
			switch (m_Kind)
			{
				case DataKind.Rsn:

					HyoujiList.Add("路線番号");
					HyoujiList.Add("路線価格");
					HyoujiList.Add("用途区分");
					HyoujiList.Add("時点修正率1");
					HyoujiList.Add("時点修正率2");
					HyoujiList.Add("時点修正率3");
					HyoujiList.Add("時点修正1価格");
					HyoujiList.Add("時点修正2価格");
					HyoujiList.Add("時点修正3価格");

					break;

				case DataKind.Hjn:

					HyoujiList.Add("標準宅地番号");
					HyoujiList.Add("価格");
					HyoujiList.Add("地区区分");
					HyoujiList.Add("時点修正率1");
					HyoujiList.Add("時点修正率2");
					HyoujiList.Add("時点修正率3");
					HyoujiList.Add("時点修正1価格");
					HyoujiList.Add("時点修正2価格");
					HyoujiList.Add("時点修正3価格");

					break;

				case DataKind.Tika:

					HyoujiList.Add("標準地番号");
					HyoujiList.Add("地価");
					HyoujiList.Add("法規制");
					HyoujiList.Add("利用現況");

					break;

				default:
					return;
			}

			// Candidates already shown are skipped, so no name appears in both boxes.
			for (int i=0; i<HyoujiList.Count; i++)
			{
				string strHyoujiNm = (string)HyoujiList[i];
				if (IsExist(strHyoujiNm, m_DispList) == false)
				{
					lstDispOff.Items.Add(strHyoujiNm);
				}
			}
		}

		private bool IsExist(string str, System.Collections.ArrayList List)
		{
			bool blnFlg = false;
			// Linear search with ordinal string equality; each element is cast to string as it is
			// read.
			foreach (string val in List)
			{
				if (str == val )
				{
					blnFlg = true;
					break;
				}	
			}
			return blnFlg;
		}
	}
}
