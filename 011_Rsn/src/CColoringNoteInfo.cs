/*
 * Holds the legend data for mesh coloring: a price array assigned from outside through KakakuNote,
 * and two color tables that are built only when their set methods run. SetRsnPriceColors fills the
 * price-band colors using one alpha supplied by the caller. SetMaxMinColor fills the two
 * upper-limit and lower-limit colors. The indexer, DefaultColorArray, MaxMinColor and
 * GetMaxMinColor all return the arrays as stored, so the matching set method has to be called
 * first or they will find null.
 */
using System;
using System.Drawing;

namespace Rsn
{
	/* --------------------------------------------------------------------
	 * メッシュ色分け情報クラス
	 * 
	 * ・このクラスでは、凡例の分布、凡例の色配列を保持します。
	 * --------------------------------------------------------------------*/
	public class CColoringNoteInfo
	{
		#region フィールド変数
		private const int iSplit = 10;		// 凡例分布の配列の要素数

		private String      m_Caption;            // 凡例のCaption
		private String[]    m_NoteTexts;          // 凡例の説明文A
		private String[]	m_MaxMinNote;	// 凡例の説明文B
		public String[] m_MetaNote;				// 凡例の説明文
		public String[] m_SagakuNote;
		private int[]       m_Kakakus;            // 凡例の価格配列
		private Color[]     m_RsnPriceColors;     // 価格帯の色配列
		private Color[]     m_MaxMinColors;       // 上限値・下限値の色配列
		#endregion

		#region コンストラクタとデストラクタ

		// コンストラクタ
		public CColoringNoteInfo()
		{
		}
		#endregion

		#region プロパティ関数

		// KakakuNote
		public int[] KakakuNote   // 変数.プロパティ
		{
			get
			{
				return m_Kakakus;
			}
			set
			{
				m_Kakakus = value;
			}
		}

		// this
		public Color this[int idx]
        {
			get
            {
				// idx indexes straight into the band array, so any idx outside the array's length
				// throws IndexOutOfRangeException.
				return m_RsnPriceColors[idx];
			}
		}

		// DefalColorArray
		public Color[] DefaultColorArray
		{
			get
            {
				// Returns the array itself rather than a copy, so a caller that changes an element
				// changes the colors every other reader sees.
				return m_RsnPriceColors;
			}
		}

		// MaxMinColor配列のプロパティの取得（2016/5/17）
		public Color[] MaxMinColor
		{
			get
            {
				return m_MaxMinColors;
			}
		}
		#endregion

		#region 関数

		// 価格帯の色配列のセット
		public void SetRsnPriceColors(int Alpha)
		{
			// Each call replaces the whole array and applies one alpha to every band; for example,
			// Alpha 255 gives opaque bands and 128 gives half-transparent ones. Color.FromArgb
			// throws if the alpha is outside 0 to 255.
			m_RsnPriceColors = new Color[20];

            m_RsnPriceColors[0] = Color.FromArgb(Alpha, 255, 128, 128);
            m_RsnPriceColors[1] = Color.FromArgb(Alpha, 255, 128, 0);
            m_RsnPriceColors[2] = Color.FromArgb(Alpha, 0, 255, 0);
            m_RsnPriceColors[3] = Color.FromArgb(Alpha, 0, 128, 128);
            m_RsnPriceColors[4] = Color.FromArgb(Alpha, 0, 64, 128);
            m_RsnPriceColors[5] = Color.FromArgb(Alpha, 102, 0, 204);
            m_RsnPriceColors[6] = Color.FromArgb(Alpha, 128, 0, 0);
            m_RsnPriceColors[7] = Color.FromArgb(Alpha, 255, 0, 128);
            m_RsnPriceColors[8] = Color.FromArgb(Alpha, 128, 128, 192);
            m_RsnPriceColors[9] = Color.FromArgb(Alpha, 33, 142, 154);
            m_RsnPriceColors[10] = Color.FromArgb(Alpha, 0, 128, 192);
            m_RsnPriceColors[11] = Color.FromArgb(Alpha, 0, 128, 192);
		}

		// 上限値・下限値の色の取得
		public Color GetMaxMinColor(int idx)
		{
			// Valid indexes are 0 (HotPink) and 1 (SkyBlue), and only after SetMaxMinColor has
			// run.
			return m_MaxMinColors[idx];
		}

		// 上限値・下限値の色配列のセット
		public void SetMaxMinColor()
		{
			m_MaxMinColors = new Color[2];

			m_MaxMinColors[0] = Color.HotPink;
			m_MaxMinColors[1] = Color.SkyBlue;
		}

		#endregion
	}
}
