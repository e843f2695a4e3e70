/*
 * Holds the settings of the fill dialog: a visible flag that starts false and is cleared by Hide,
 * the current fill command, and a light-all flag, each exposed through a plain property.
 */
namespace Rsn
{
    /// <summary>
    /// 塗りつぶし設定ダイアログクラスです。
    /// </summary>
    public class CColoringConf
	{
        private CColoringData m_ColoringData;       // 塗りつぶしデータ
        private CColoringCommand m_ColoringCommand; // 塗りつぶしコマンド
        private bool m_bVisible;                    // ビジブルフラグ
        /// <summary>
        /// Read and written through IsLinghtAll, and false until set.
        /// </summary>
        private bool m_bAllLight;                   // 全部を点灯する

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public CColoringConf()
        {
            // Within this class, only Hide and the Visible setter change this flag after
            // construction.
            m_bVisible = false;
        }

        /// <summary>
        /// ビジブルフラグを取得、設定をします。
        /// </summary>
        public bool Visible
        {
            get
            {
                return m_bVisible;
            }
            set
            {
                m_bVisible = value;
            }
        }

        /// <summary>
        /// 設定画面の終了を処理をします。
        /// </summary>
        public void Hide()
        {
            // ダイアログのビジブルをfalseにする
            m_bVisible = false;
        }

		/// <summary>
		/// 塗りつぶしコマンドを取得、設定をします。
		/// </summary>
		public CColoringCommand Command
		{
			get
			{
				return m_ColoringCommand;
			}
			set
			{
				m_ColoringCommand = value;
			}
		}

        /// <summary>
        /// Ｌ型チェックボックスのチェックをセットまたは取得します。
        /// </summary>
        public bool IsLinghtAll
        {
            get
            {
                return m_bAllLight;
            }
            set
            {
                m_bAllLight = value;
            }
        }

    }
}
