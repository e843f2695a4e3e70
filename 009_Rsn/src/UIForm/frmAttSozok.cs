/*
 * Shows a read-only list of one inheritance-tax road price record (CSozokData), using the list
 * view of frmAttRsnPub. Each call to SetData clears lvAttr and refills it, turning tax office and
 * district codes into names.
 */
using System;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 相続税路線価属性表示フォーム（表示のみ）
	/// CSozokData の値を一覧に出す。税務署・地区区分はコードを名称にして表示する。
	/// 地図から別の路線を選ぶと SetData で表示し直す。
	/// </summary>
	public class frmAttSozok : frmAttRsnPub
	{
		private CSozokData m_SozokData;

		/// <summary>
		/// View mode is passed with no data object; all values come from m_SozokData.
		/// </summary>
		public frmAttSozok(CSozokData data) : base(FormMode.View, null)
		{
			m_SozokData = data;
			this.Name = "frmAttSozok";
			this.Text = "相続税路線価属性";
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Location = CRsnCommon.GetLocation();
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			SetData();
		}

		public override void SetData()
		{
			lvAttr.Items.Clear();
			AddRow(lvAttr, "税務署", CRsnAttCmn.GetZCodeToZeimuName(m_SozokData.m_Zcode));
			AddRow(lvAttr, "リンクNo", m_SozokData.m_LinkNo);
			string[] price = { m_SozokData.m_RosenK1, m_SozokData.m_RosenK2, m_SozokData.m_RosenK3 };
			string[] shakuchi = { m_SozokData.m_Shakuchi1, m_SozokData.m_Shakuchi2, m_SozokData.m_Shakuchi3 };
			string[] chiku = { m_SozokData.m_ChikakuK1, m_SozokData.m_ChikakuK2, m_SozokData.m_ChikakuK3 };
			for (int i = 0; i < 3; i++)
			{
				// ２つ目・３つ目の路線価は設定されているときだけ出す
				if (i > 0 && price[i] == "" && shakuchi[i] == "" && chiku[i] == "") continue;
				// The first set has no suffix, so its labels are 路線価, 路線価2 and 路線価3.
				string no = (i == 0) ? "" : (i + 1).ToString();
				AddRow(lvAttr, "路線価" + no, price[i]);
				AddRow(lvAttr, "借地権割合" + no, shakuchi[i]);
				AddRow(lvAttr, "地区区分" + no, CRsnAttCmn.ChikakuKCodeToString(chiku[i]));
			}
			AddRow(lvAttr, "備考", m_SozokData.m_Comment);
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
