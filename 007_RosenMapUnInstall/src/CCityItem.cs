/*
 * Holds one city selection: the prefecture and city codes, a name, and a size in MB that defaults
 * to 10. It also derives two combined keys, one string and one number, that other code uses to
 * match rows for the city in the databases.
 */
namespace RosenMapUnInstall
{
    /// <summary>
    /// 市区町村情報を格納するクラスです
    /// </summary>
    public class CCityItem
    {
        // メンバ
        private int m_PrefCode;      
        private int m_CityCode;      
        private string m_Name;       
        private int m_Size;          

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CCityItem()
        {
            // Only Size gets a starting value here; both code fields start at 0 and Name starts as
            // null.
            m_Size = 10;
        }

        /// <summary>
        /// 都道府県コードです
        /// </summary>
        public int PrefCode {
            get{ return m_PrefCode; }
            set{ m_PrefCode = value; }
        }

        /// <summary>
        /// 市区町村コードです
        /// </summary>        
        public int CityCode {
            get{ return m_CityCode; }
            set{ m_CityCode = value; }
        }

        /// <summary>
        /// 市区町村名です
        /// </summary>
        public string Name {
            get{ return m_Name; }
            set{ m_Name = value; }
        }

        /// <summary>
        /// 処理先の領域確保の大きさ(MB単位)
        /// </summary>
        /// <remarks>既定値は10MBです</remarks>
        public int Size {
            get{ return m_Size; }
            set{ m_Size = value; }
        }

        /// <summary>
        /// 都道府県市区町村コードを返します
        /// </summary>
        /// <value>都道府県市区町村コードを""で連結した文字列</value>
        public string PrefCityCode {
            // Zero-pads each part, so PrefCode 1 and CityCode 5 give "01005". Wider values are not
            // cut: CityCode 1234 with PrefCode 1 gives "011234".
            get{ return m_PrefCode.ToString("00") + m_CityCode.ToString("000"); }
        }

        /// <summary>
        /// 都道府県市区町村コードを返します
        /// </summary>
        /// <value>都道府県コード * 1000　+　市区町村コードの値</value>
        public int nPrefCityCode {
            // Numeric form of the same key, so 1 and 5 give 1005. It equals the padded string read
            // as a number only while CityCode stays under 1000.
            get{ return m_PrefCode * 1000 + m_CityCode; }
        }
    }
}
