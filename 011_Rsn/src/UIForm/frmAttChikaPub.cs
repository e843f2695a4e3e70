/*
 * Fills the inherited read-only attribute list with land-price survey fields from a CChikaData,
 * one row per field in a fixed order. It passes null as the route data to the base, so the base
 * SetData must never run, and this override replaces it. Unlike the other attribute screens, it
 * calls SetData from its own constructor. This works because the base constructor has already
 * built lvAttr.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 地価公示・地価調査の属性を表示だけする画面（公開用）。作成時に CChikaData の値を一覧に出す。
	/// </summary>
	public class frmAttChikaPub : frmAttRsnPub
	{
		private CChikaData m_ChikaData;
		private CRsnCommon m_RsnCommon;

		public frmAttChikaPub(CChikaData ChikaData, CRsnCommon RsnCommon) : base(FormMode.View, null)
		{
			m_ChikaData = ChikaData;
			m_RsnCommon = RsnCommon;
			this.Name = "frmAttChikaPub";
			this.Text = "地価公示・地価調査属性";
			SetData();
		}

		public override void SetData()
		{
			// Clearing first lets SetData run again without duplicating rows.
			lvAttr.Items.Clear();
			AddRow(lvAttr, "標準地番号", m_ChikaData.m_HyojnTakuNo);
			AddRow(lvAttr, "調査年", m_ChikaData.m_TyosaYear);
			AddRow(lvAttr, "所在", m_ChikaData.m_Syozai);
			AddRow(lvAttr, "地価", m_ChikaData.m_Tika);
			AddRow(lvAttr, "地積", m_ChikaData.m_Tiseki);
			AddRow(lvAttr, "形状", m_ChikaData.m_Keijyo);
			AddRow(lvAttr, "利用区分構造", m_ChikaData.m_Riyoukouzo);
			AddRow(lvAttr, "前面道路", m_ChikaData.m_ZenmenLord);
			AddRow(lvAttr, "側面道路", m_ChikaData.m_Sokumen);
			AddRow(lvAttr, "給排水", m_ChikaData.m_Kyuhaisui);
			AddRow(lvAttr, "最寄駅", m_ChikaData.m_MoyoriEki);
			AddRow(lvAttr, "法規制", m_ChikaData.m_Houkisei);
			AddRow(lvAttr, "建ぺい率・容積率", m_ChikaData.m_Kenpeiritu);
			AddRow(lvAttr, "区域区分", m_ChikaData.m_Kuikikubun);
			AddRow(lvAttr, "利用現況", m_ChikaData.m_RiyoGenkyo);
			AddRow(lvAttr, "周辺の利用現況", m_ChikaData.m_SyuhenRiyoGenkyo);
			AddRow(lvAttr, "建物", m_ChikaData.m_Tatemono);
			AddRow(lvAttr, "変動率", m_ChikaData.m_Hendouritu);
		}
	}
}
