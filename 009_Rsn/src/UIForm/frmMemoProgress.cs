/*
 * Progress dialog whose state is set through plain properties and reaches the controls only when
 * UpdateForm runs. Cancel is set either by the stop button or by a close attempt that
 * FormCloseCancel blocks. The caller reads it to stop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn
{
	/// <summary>
	/// 標準宅地メモ価格の取込・出力の進行状況画面
	/// 処理スレッドが Max/Value/Message を設定して UpdateForm を呼ぶ。中止ボタンで Cancel が立つ。
	/// FormCloseCancel の間は、利用者が画面を閉じようとしても閉じない（中止として扱う）。
	/// </summary>
	public class frmMemoProgress : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ProgressBar prgMain;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnCancel;

		private int m_Max = 0;
		private int m_Value = 0;
		private string m_Message = "";
		private bool m_Cancel = false;
		private bool m_FormCloseCancel = false;

		public frmMemoProgress()
		{
			InitializeComponent();
			// 処理スレッドは ShowDialog の前に開始されて Invoke するので、ウィンドウハンドルを先に作っておく
			CreateHandle();
		}

		public int Max
		{
			get { return m_Max; }
			set { m_Max = value; }
		}

		public int Value
		{
			get { return m_Value; }
			set { m_Value = value; }
		}

		public string Message
		{
			get { return m_Message; }
			set { m_Message = value; }
		}

		/// <summary>中止が要求されたか</summary>
		public bool Cancel
		{
			get { return m_Cancel; }
			set { m_Cancel = value; }
		}

		/// <summary>画面を閉じる操作を止めるか</summary>
		public bool FormCloseCancel
		{
			get { return m_FormCloseCancel; }
			set { m_FormCloseCancel = value; }
		}

		/// <summary>進行状況を画面に反映する</summary>
		public void UpdateForm()
		{
			// ProgressBar rejects a negative Maximum or a Value outside its range. Max -5 becomes
			// 0, and with Max 100 a Value of 130 becomes 100.
			prgMain.Maximum = Math.Max(m_Max, 0);
			prgMain.Value = Math.Max(0, Math.Min(m_Value, prgMain.Maximum));
			lblMessage.Text = m_Message;
			// Refresh repaints at once instead of waiting for the message loop.
			this.Refresh();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.prgMain = new System.Windows.Forms.ProgressBar();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// prgMain
			// 
			this.prgMain.Location = new System.Drawing.Point(12, 40);
			this.prgMain.Name = "prgMain";
			this.prgMain.Size = new System.Drawing.Size(360, 20);
			this.prgMain.TabIndex = 0;
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(12, 12);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(360, 20);
			this.lblMessage.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(292, 72);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 28);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "中止";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmMemoProgress
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(384, 112);
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.prgMain);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmMemoProgress";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "標準宅地メモ価格";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMemoProgress_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Only sets the flag; the dialog stays open until the caller closes it.
			m_Cancel = true;
		}

		private void frmMemoProgress_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// When FormCloseCancel is false, the close goes ahead and m_Cancel is left unchanged.
			if (m_FormCloseCancel)
			{
				m_Cancel = true;
				e.Cancel = true;
			}
		}
	}
}
