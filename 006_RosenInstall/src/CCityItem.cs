/*
 * Combines a prefecture code and a municipality code into one identifier, as a zero-padded string
 * or as an integer, both computed from the two fields on each read.
 */
namespace RosenInstall
{
    /// <summary>
    /// 市区町村コードオブジェクト
    /// </summary>
    public class CCityItem
    {
        private int m_PrefCode;
        private int m_CityCode;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CCityItem()
        {
        }

        /// <summary>
        /// 都道府県コード
        /// </summary>
        public int PrefCode
        {
            set { m_PrefCode = value; }
            get { return m_PrefCode; }
        }

        /// <summary>
        /// 市区町村コード
        /// </summary>
        public int CityCode
        {
            set { m_CityCode = value; }
            get { return m_CityCode; }
        }

        /// <summary>
        /// 都道府県+市区町村コード
        /// </summary>
        public string PrefCityCode
        {
            // Pads the prefecture to two digits and the city to three, so prefecture 1 with city
            // 23 gives "01023".
            get { return m_PrefCode.ToString("00") + m_CityCode.ToString("000"); }
        }

        /// <summary>
        /// 都道府県+市区町村コードの整数値
        /// </summary>
        public int nPrefCityCode
        {
            // Gives the same number without padding: 1*1000+23 = 1023, which matches the string
            // only while the city code stays below 1000.
            get { return m_PrefCode * 1000 + m_CityCode; }
        }
    }
}
