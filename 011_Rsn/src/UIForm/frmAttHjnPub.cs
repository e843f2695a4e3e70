/*
 * Shows standard residential-lot attributes from a CHjnData in the inherited read-only list,
 * replacing the base route rows. The constructor only stores the data, so the caller must call
 * SetData before the list has any rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 標準宅地の属性を表示だけする画面（公開用）。SetData で CHjnData の値を一覧に出す。
	/// </summary>
	public class frmAttHjnPub : frmAttRsnPub
	{
		private CHjnData m_HjnData;

		public frmAttHjnPub(FormMode mode, CHjnData HjnData) : base(mode, null)
		{
			m_HjnData = HjnData;
			this.Name = "frmAttHjnPub";
			this.Text = "標準宅地属性";
		}

		public override void SetData()
		{
			lvAttr.Items.Clear();
			AddRow(lvAttr, "標準宅地番号", m_HjnData.HyojnTakuNo);
			AddRow(lvAttr, "所在", m_HjnData.Jyuusyo);
			AddRow(lvAttr, "価格", m_HjnData.Price);
			AddRow(lvAttr, "状況類似番号", m_HjnData.RuijiNo);
			AddRow(lvAttr, "地区区分", m_HjnData.Tikukubun);
			// Each period is built into the row name; a null Kikan1 simply gives 時点修正率().
			AddRow(lvAttr, "時点修正率(" + m_HjnData.Kikan1 + ")", m_HjnData.Jiten1);
			AddRow(lvAttr, "時点修正価格(" + m_HjnData.Kikan1 + ")", m_HjnData.JitenPrice1);
			AddRow(lvAttr, "時点修正率(" + m_HjnData.Kikan2 + ")", m_HjnData.Jiten2);
			AddRow(lvAttr, "時点修正価格(" + m_HjnData.Kikan2 + ")", m_HjnData.JitenPrice2);
			AddRow(lvAttr, "時点修正率(" + m_HjnData.Kikan3 + ")", m_HjnData.Jiten3);
			AddRow(lvAttr, "時点修正価格(" + m_HjnData.Kikan3 + ")", m_HjnData.JitenPrice3);
		}
	}
}
