/*
 * Holds extraction conditions as plain properties with no checks: four text values and four
 * From/To ranges, two of nullable integers and two of nullable doubles.
 */
using System;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;

namespace Rsn
{
    /// <summary>
    /// 条件による抽出データ伝達クラス
    /// </summary>
    [Serializable]
    public class CMemoDataSettingInfo
    {
        /// <summary>
        /// The class is Serializable, so these private fields are what field-based formatters such
        /// as BinaryFormatter store; renaming or retyping one changes the serialized form.
        /// </summary>
        private string m_SeiriNo;
        private string m_HyojunNo;
        private string m_Jityo;
        private string m_Youto;
        /// <summary>
        /// Each bound is nullable, so a Min or a Max can hold no value independently of its
        /// partner; nothing here checks that Min does not exceed Max.
        /// </summary>
        private int? m_HyojunKakakuAMin;
        private int? m_HyojunKakakuAMax;
        private int? m_KanteiKakakuCMin;
        private int? m_KanteiKakakuCMax;
        /// <summary>
        /// HendouAB and HendouCD are separate ranges even though their summaries read the same;
        /// each value is stored exactly as given.
        /// </summary>
        private double? m_HendouABMin;
        private double? m_HendouABMax;
        private double? m_HendouCDMin;
        private double? m_HendouCDMax;

        /// <summary>整理番号</summary>
        public string SeiriNo { get { return m_SeiriNo; } set { m_SeiriNo = value; } }
        /// <summary>標準宅地No</summary>
        public string HyojunNo { get { return m_HyojunNo; } set { m_HyojunNo = value; } }
        /// <summary>地目</summary>
        public string Jityo { get { return m_Jityo; } set { m_Jityo = value; } }
        /// <summary>用途</summary>
        public string Youto { get { return m_Youto; } set { m_Youto = value; } }
        /// <summary>標準宅地価格From</summary>
        public int? HyojunKakakuAMin { get { return m_HyojunKakakuAMin; } set { m_HyojunKakakuAMin = value; } }
        /// <summary>標準宅地価格To</summary>
        public int? HyojunKakakuAMax { get { return m_HyojunKakakuAMax; } set { m_HyojunKakakuAMax = value; } }
        /// <summary>公示地価格From</summary>
        public int? KanteiKakakuCMin { get { return m_KanteiKakakuCMin; } set { m_KanteiKakakuCMin = value; } }
        /// <summary>公示地価格To</summary>
        public int? KanteiKakakuCMax { get { return m_KanteiKakakuCMax; } set { m_KanteiKakakuCMax = value; } }
        /// <summary>変動率比From</summary>
        public double? HendouABMin { get { return m_HendouABMin; } set { m_HendouABMin = value; } }
        /// <summary>変動率比To</summary>
        public double? HendouABMax { get { return m_HendouABMax; } set { m_HendouABMax = value; } }
        /// <summary>変動率比From</summary>
        public double? HendouCDMin { get { return m_HendouCDMin; } set { m_HendouCDMin = value; } }
        /// <summary>変動率比To</summary>
        public double? HendouCDMax { get { return m_HendouCDMax; } set { m_HendouCDMax = value; } }
    }
}
