/*
 * Shows a fixed glossary in a read-only text box on a maximized borderless screen; the Back button
 * and Esc both close it with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 用語の説明画面。画面に出てくる用語の一覧を表示し、「戻る」で OK を返す。
	/// </summary>
	public class frmManual : System.Windows.Forms.Form
	{
		private CRsnCommon m_RsnCommon;
		public System.Windows.Forms.TextBox txtManual;
		public System.Windows.Forms.Button btnBack;
		private System.Windows.Forms.Label lblTitle;

		/// <summary>画面の各欄に出てくる用語と説明</summary>
		private static readonly string[] Terms = new string[]
		{
			"路線価", "道路（路線）に面する標準的な宅地の１平方メートル当たりの価格です。",
			"標準宅地", "路線価を付けるときに基準とする、各地域の代表的な宅地です。",
			"状況類似地域", "道路の状況や利用状況などがほぼ同じと認められる地域のまとまりです。",
			"地価公示・地価調査", "国（地価公示）と都道府県（地価調査）が毎年調べて公表する標準地の価格です。",
			"相続税路線価", "相続税・贈与税の計算に使う路線価で、税務署ごとに定められます。",
			"倍率表", "路線価の定められていない地域で、固定資産税評価額に掛ける倍率を示した表です。",
			"時点修正率", "価格の基準日から別の時点までの価格の変動の割合です。",
			"データ基準日", "表示している各データの価格の基準となる日付です。",
		};

		public frmManual(CRsnCommon RsnCommon)
		{
			m_RsnCommon = RsnCommon;
			InitializeComponent();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Terms holds each term and its description in alternating slots and is read two at a
			// time, so a trailing unpaired entry would be skipped. Each pair becomes 【term】, a new
			// line, an indented description and a blank line.
			for (int i = 0; i + 1 < Terms.Length; i += 2)
			{
				sb.Append("【" + Terms[i] + "】\r\n　" + Terms[i + 1] + "\r\n\r\n");
			}
			txtManual.Text = sb.ToString();
		}

		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.txtManual = new System.Windows.Forms.TextBox();
			this.btnBack = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblTitle.Location = new System.Drawing.Point(20, 12);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(600, 36);
			this.lblTitle.Text = "用語の説明";
			// 
			// txtManual
			// 
			this.txtManual.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtManual.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtManual.Location = new System.Drawing.Point(20, 56);
			this.txtManual.Multiline = true;
			this.txtManual.Name = "txtManual";
			this.txtManual.ReadOnly = true;
			this.txtManual.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtManual.Size = new System.Drawing.Size(760, 420);
			this.txtManual.TabIndex = 1;
			// 
			// btnBack
			// 
			this.btnBack.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnBack.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnBack.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnBack.Location = new System.Drawing.Point(305, 490);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(190, 76);
			this.btnBack.TabIndex = 0;
			this.btnBack.Text = "＜戻る";
			// 
			// frmManual
			// 
			this.BackColor = System.Drawing.Color.PaleTurquoise;
			this.CancelButton = this.btnBack;
			this.ClientSize = new System.Drawing.Size(800, 580);
			this.ControlBox = false;
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.txtManual);
			this.Controls.Add(this.btnBack);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "frmManual";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "路線価等情報公開システムVer4.00";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);
		}
	}
}
