/*
 * Prints each checked map sheet of the division list in turn as soon as the wait dialog is shown,
 * then closes itself. The Shown handler drives the loop, the cancel button only sets a flag that
 * the loop reads between pages, and the printer's page counter is shared state that is reset here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 管内分割印刷の待機画面
	/// 表示されると、区割りリストでチェックされた図郭を順に印刷する。中止ボタンで残りを取りやめる。
	/// </summary>
	public class frmPrintWait : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnCancel;

		private CRsnPrinter m_Printer;
		private CheckedListBox m_KuwariList;
		private bool m_Cancel = false;

		public frmPrintWait(CRsnPrinter printer, CheckedListBox kuwariList)
		{
			InitializeComponent();
			m_Printer = printer;
			m_KuwariList = kuwariList;
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(12, 16);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(276, 20);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.Text = "印刷中です。しばらくお待ちください。";
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(208, 48);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 28);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "中止";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmPrintWait
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(300, 88);
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblMessage);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmPrintWait";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "印刷";
			this.Shown += new System.EventHandler(this.frmPrintWait_Shown);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmPrintWait_Shown(object sender, System.EventArgs e)
		{
			try
			{
				// 区割りリストの項目 i は図郭番号 i+1
				m_Printer.m_PritCnt = 0;
				foreach (int index in m_KuwariList.CheckedIndices)
				{
					// DoEvents lets a click on the cancel button run between pages. A page already
					// passed to Print_Kuwari is finished before the flag is read.
					Application.DoEvents();
					if (m_Cancel) break;
					m_Printer.m_PritCnt++;
					lblMessage.Text = string.Format("印刷中です。（{0}/{1}）", m_Printer.m_PritCnt, m_KuwariList.CheckedIndices.Count);
					m_Printer.Print_Kuwari(index + 1);
				}
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
			// Reached after the last page, after a cancel or after an error alike.
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			m_Cancel = true;
		}
	}
}
