/*
 * Read-only attribute screen with a two-column list of item and value. It is used directly for
 * route-price data and as the base of the standard-lot and survey screens, which override SetData
 * and reuse AddRow and ListName. Subclasses set their own Text after this constructor has set the
 * route-price title.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 路線価の属性を表示だけする画面（公開用）。SetData で CRsnData の値を一覧に出す。
	/// </summary>
	public class frmAttRsnPub : System.Windows.Forms.Form
	{
		private CRsnData m_RsnData;
		private FormMode m_Mode;
		public System.Windows.Forms.ListView lvAttr;
		public System.Windows.Forms.Button btnClose;

		public frmAttRsnPub(FormMode mode, CRsnData RsnData)
		{
			m_Mode = mode;
			m_RsnData = RsnData;
			InitializeComponent();
			this.Text = "路線価属性";
		}

		private void InitializeComponent()
		{
			this.lvAttr = new System.Windows.Forms.ListView();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lvAttr.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lvAttr.FullRowSelect = true;
			this.lvAttr.GridLines = true;
			this.lvAttr.Location = new System.Drawing.Point(12, 12);
			this.lvAttr.Name = "lvAttr";
			this.lvAttr.Size = new System.Drawing.Size(456, 330);
			this.lvAttr.View = System.Windows.Forms.View.Details;
			this.lvAttr.Columns.Add("項目", 200, HorizontalAlignment.Left);
			this.lvAttr.Columns.Add("内容", 250, HorizontalAlignment.Left);
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnClose.Location = new System.Drawing.Point(168, 352);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(144, 48);
			this.btnClose.Text = "閉じる";
			this.AcceptButton = this.btnClose;
			this.CancelButton = this.btnClose;
			this.BackColor = System.Drawing.Color.PaleTurquoise;
			this.ClientSize = new System.Drawing.Size(480, 412);
			this.Controls.Add(this.lvAttr);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAttRsnPub";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// 一覧の表示名をコードから引く（見つからなければコードのまま）
		/// </summary>
		internal static string ListName(ArrayList list, string code)
		{
			// A null list, or a code that matches no ValueMember, returns the code itself, so an
			// unknown code 9 is shown as 9.
			if (list != null)
			{
				foreach (CAttDataListItem item in list)
				{
					if (item.ValueMember == code)
						return item.DisplayMember;
				}
			}
			return code;
		}

		internal static void AddRow(ListView lv, string name, string val)
		{
			// A null value becomes an empty cell.
			lv.Items.Add(new ListViewItem(new string[] { name, val == null ? "" : val }));
		}

		public virtual void SetData()
		{
			// Needs a non-null m_RsnData; the subclasses that pass null override this method.
			lvAttr.Items.Clear();
			AddRow(lvAttr, "路線番号", m_RsnData.RsnNum);
			AddRow(lvAttr, "路線価格", m_RsnData.RsnPrice);
			AddRow(lvAttr, "状況類似番号", m_RsnData.RuijiNum);
			AddRow(lvAttr, "用途区分", ListName(m_RsnData.m_YoutoList, m_RsnData.Youto));
			AddRow(lvAttr, "主要街路", ListName(m_RsnData.m_GairoList, m_RsnData.GairoFlg));
			AddRow(lvAttr, "時点修正率(" + m_RsnData.Kikan1 + ")", m_RsnData.Jiten1);
			AddRow(lvAttr, "時点修正価格(" + m_RsnData.Kikan1 + ")", m_RsnData.JitenPrice1);
			AddRow(lvAttr, "時点修正率(" + m_RsnData.Kikan2 + ")", m_RsnData.Jiten2);
			AddRow(lvAttr, "時点修正価格(" + m_RsnData.Kikan2 + ")", m_RsnData.JitenPrice2);
			AddRow(lvAttr, "時点修正率(" + m_RsnData.Kikan3 + ")", m_RsnData.Jiten3);
			AddRow(lvAttr, "時点修正価格(" + m_RsnData.Kikan3 + ")", m_RsnData.JitenPrice3);
		}
	}
}
