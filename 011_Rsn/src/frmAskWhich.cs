/*
 * A borderless Yes/No dialog that appears near the top centre of the form passed in. Each button
 * sets its DialogResult and closes the dialog, and ChangeMsgString replaces the question. It can
 * be dragged by its background through the hit-test override, and by the label through handlers
 * added in Load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn
{

	public class frmAskWhich : System.Windows.Forms.Form
	{

		public frmAskWhich(Form main)
		{

			InitializeComponent();

			//それぞれにDialogResultがあるのでOKやCancelのボタンは不要。

			//呼び出し元のFormを格納。
			m_Parent = main;
		}

		/// <summary>
		/// Load reads this form's bounds, so the constructor argument must not be null.
		/// </summary>
		private System.Windows.Forms.Form m_Parent;
		private System.Windows.Forms.Label lblAsk;
		private System.Windows.Forms.Button btnYes;
		private System.Windows.Forms.Button btnNo;

		private System.ComponentModel.Container components = null;
		private System.Drawing.Point mousePoint;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblAsk = new System.Windows.Forms.Label();
			this.btnYes = new System.Windows.Forms.Button();
			this.btnNo = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblAsk
			// 
			this.lblAsk.Font = new System.Drawing.Font("MS UI Gothic", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblAsk.Location = new System.Drawing.Point(64, 16);
			this.lblAsk.Name = "lblAsk";
			this.lblAsk.Size = new System.Drawing.Size(264, 40);
			this.lblAsk.TabIndex = 0;
			this.lblAsk.Text = "よろしいですか？";
			this.lblAsk.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnYes
			// 
			this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.btnYes.Font = new System.Drawing.Font("MS UI Gothic", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnYes.Location = new System.Drawing.Point(24, 64);
			this.btnYes.Name = "btnYes";
			this.btnYes.Size = new System.Drawing.Size(128, 48);
			this.btnYes.TabIndex = 1;
			this.btnYes.Text = "はい";
			this.btnYes.Click += new System.EventHandler(btnYes_Click);
			// 
			// btnNo
			// 
			this.btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.btnNo.Font = new System.Drawing.Font("MS UI Gothic", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnNo.Location = new System.Drawing.Point(240, 64);
			this.btnNo.Name = "btnNo";
			this.btnNo.Size = new System.Drawing.Size(128, 48);
			this.btnNo.TabIndex = 2;
			this.btnNo.Text = "いいえ";
			this.btnNo.Click += new System.EventHandler(btnNo_Click);
			// 
			// frmAskWhich
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.PaleTurquoise;
			this.ClientSize = new System.Drawing.Size(400, 128);
			this.ControlBox = false;
			this.Controls.Add(this.btnNo);
			this.Controls.Add(this.btnYes);
			this.Controls.Add(this.lblAsk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "frmAskWhich";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmAskWhich_Load);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(Form1_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(Form1_MouseMove);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnYes_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.Close();
		}

		public void ChangeMsgString(string strMessage)
		{
			lblAsk.Text = strMessage;
		}

		private void btnNo_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.No;
			this.Close();
		}

		private void frmAskWhich_Load(object sender, System.EventArgs e)
		{
			//フォームが読み込まれた後に、mainの上の中心に表示する処理。

			Point mainCenterPoint =
				new System.Drawing.Point(m_Parent.Left + m_Parent.Width / 2, m_Parent.Top + m_Parent.Height / 8);

			// For example, a parent at Left 100, Top 40, sized 800 by 640, gives the point (500,
			// 120), and this 400 by 128 window lands at (300, 56).
			int newX = mainCenterPoint.X - Width / 2;
			int newY = mainCenterPoint.Y - Height / 2;

			this.Location = new System.Drawing.Point(newX, newY);

			//ラベルの上でもドラッグできるようにする
			lblAsk.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
			lblAsk.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);

		}

		/// <summary>
		/// The press offset is stored negated so that MouseMove can add the current offset: a press
		/// at (10, 5) followed by a move to (14, 5) shifts the form 4 pixels right.
		/// </summary>
		private void Form1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//左ボタンが押されている場合
			if ((e.Button & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left)
			{
				//1点を保存しておく
				mousePoint = new System.Drawing.Point(-e.X, -e.Y);
			}
		}

		private void Form1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//左ボタンが押されている場合
			if ((e.Button & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left)
			{
				SetDesktopLocation(this.Left + mousePoint.X + e.X, this.Top + mousePoint.Y + e.Y);
			}
		}


		//フォームをドラッグできるようにする

		protected override void WndProc(ref Message m)
		{
			//フォームのクライアント領域を表すコード
			int HTCLIENT = 0x1;
			//フォームのキャプションを表すコード
			int HT_CAPTION = 0x2;
			//ヒットテストのメッセージ
			const int WM_NCHITTEST = 0x84;

			// The base runs first so that m.Result holds Windows' own hit-test answer. Only a
			// client-area answer is reported as caption, which lets Windows move the form.
			base.WndProc(ref m);

			//ヒットテストのメッセージの場合
			if (m.Msg == WM_NCHITTEST){
				//クライアント領域の場合
				if (m.Result.ToInt32() == HTCLIENT){
					//キャプションとして扱い、ドラッグを可能にする
					m.Result = new IntPtr(HT_CAPTION);
				}
			}
		}
	}
}
