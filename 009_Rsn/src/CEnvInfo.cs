/*
 * Loads the map's display settings from the single-row table S_環境設定 into private fields and writes
 * them back through a data adapter whose UPDATE uses positional parameters. It also reads and
 * writes the data base-date table, reads per-annotation font styles, the price-fraction setting,
 * the font-name list and the price-unit list. Several drawing helpers turn the stored style modes
 * into border styles and colors. Call ReadEnvironment before GetKakakuTani, and ReadUserAnn before
 * GetUserFontStyle, because those lookups only search what the matching read left in memory.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;

using System.Windows.Forms;

using ActiveMap.Map.MapObject;


using Rsn.Factor;

namespace Rsn {
    /// <summary>
    /// Settings holder with no database state of its own: each Read/Write method either opens a
    /// connection from CRsnCommon.GetRsnConStr or uses one the caller has already opened, and
    /// returns with the reader or adapter it created closed.
    /// </summary>
    public class CEnvInfo {
        // レイアウトサイズ
        public const int RSN_SIZE = 3;				// 路線価表示サイズ（割合）
        /// <summary>
        /// Border width in pixels, kept separate from RIJ_BORDER_COLOR at the bottom of the class.
        /// </summary>
        public const int RIJ_BORDER_WIDTH = 3;		// 条件外路線価表示枠幅（ピクセル）

        // 文字サイズ，（toolStripComboBoxItem）
        public const int RSN_TEXT_SIZE = 30;
        public const int RIJ_TEXT_SIZE = 160;

        // 倍率max
        public const int ZOOM_MAX = 2000;
        // 倍率min
        public const int ZOOM_MIN = 1;

		#region private変数の宣言
        // 路線価
        private bool m_bDispRsn;					// 路線価表示
		/// <summary>
		/// Chosen on read by the first true flag among DispRsnNo, DispRsnNoKakaku, DispRsnKakaku
		/// and DispRsnFld, and written back as exactly one of those flags set to true.
		/// </summary>
		private RsnDispMode m_RsnMode;				// 表示モード[0]価格2回[1]番号2回[2]番号価格2回[3]価格[4]項目
		private int m_RsnPrice;						// 表示価格
		private bool m_bRsnTani;					// 千円単位表示
		private bool m_bRsnDan;						// 改段
		/// <summary>
		/// Holds strings split from the comma-separated column RsnFld; on write they are joined
		/// back with commas in list order.
		/// </summary>
		private System.Collections.ArrayList m_RsnKoumoku;	// 路線価項目リスト
        private CFontStyle m_RsnFont;				// 表示文字

        // 標準地価格
        private bool m_bDispHjn;					// 標準価格表示
		private RsnDispMode m_HjnMode;				// 表示モード[0]価格2回[1]番号2回[2]番号価格2回[3]価格[4]項目
		private int m_HjnPrice;						// 表示価格
		private bool m_bHjnTani;					// 千円単位表示
		private bool m_bHjnDan;						// 改段
		private System.Collections.ArrayList m_HjnKoumoku;	// 路線価項目リスト
        private CFontStyle m_HjnFont;				// 表示文字

        // 地価調査地価格
        private bool m_bDispTika;					// 地価調査地価格表示
		private RsnDispMode m_TikaMode;				// 表示モード[0]価格2回[1]番号2回[2]番号価格2回[3]価格[4]項目
		private int m_TikaPrice;					// 表示価格
		private bool m_bTikaTani;					// 千円単位表示
		private bool m_bTikaDan;					// 改段
		private System.Collections.ArrayList m_TikaKoumoku;	// 路線価項目リスト
        private CFontStyle m_TikaFont;				// 表示文字

        // 条件外路線価
        private bool m_bDispRij;					// 条件外路線価表示

        /// <summary>条件外路線価番号と補足説明をセットで表示。</summary>
        private bool m_bDispRijMem;

        /// <summary>他地類似地区路線価番号と補足説明をセットで表示。</summary>
        private bool m_bDispOtherRijMem;        

        private CFontStyle m_RijFont;				// 表示文字

        // 相続税路線価
		private bool m_bDispSzk;					// 相続税評価額表示
		private bool m_bSzkDan;						// 改段
		/// <summary>
		/// Unlike the other modes this one has no Koumoku flag column, so only Num, NumPrice and
		/// Price survive a write and read.
		/// </summary>
		private RsnDispMode m_SzkMode;				// 表示モード[]価格2回[]番号2回[]番号価格2回[0]価格
        private CFontStyle m_SzkFont;				// 表示文字

		// 補正・倍率地区
        private bool m_bDispBai;					// 補正・倍率地区表示

        // 標示編集用スタイル
        private System.Collections.IDictionary m_UserTextStyles;

        // 評価対象地
        // 線種
        private CLineAttrInfos m_MapLineAttrs;
        // 背景色
        private CPolyAttrInfos m_MapPolyAttrs;
        /// <summary>
        /// The five style modes are stored in the database as integer codes and mapped in both
        /// directions by the switch blocks in ReadEnvironment and WriteEnvironment.
        /// </summary>
        private RsnStyleMode m_RsnOtherStyle;
        private RsnStyleMode m_RsnStyle;
        private RsnStyleMode m_HjnStyle;
        private RsnStyleMode m_KjnStyle;
        private RsnStyleMode m_SzkStyle;

        // 地図表示
        private bool m_bDispBuilding;				// 建物を白で表示
        private bool m_bDispTimei;					// 地区名表示
        private bool m_bDispMapScale;               // 公職地図のスケール表示
        private bool m_bDispTown;					// 大字名以下の最下層地名表示
        private bool m_bDisp25000;					// 公職地図表示
        private bool m_bDisp200000;					// 公示地価地図表示

        // 照合
        private bool m_bDispKobetu;					// 側道・裏面補正表示
        private bool m_bDispShapeMap;				// SHAPE地図表示
        private bool m_bDispOtherRsn;				// 他地類似路線価表示
        private bool m_bDispOtherHjn;				// 他地類似地区標準価格表示
        private bool m_bDispOtherRij;				// 他地類似地区条件外路線価表示
        private bool m_bDispOtherTika;				// 他地類似地区地価調査価格表示
        private bool m_bDispOtherSzk;				// 他地類似地区相続税評価替率表示
        private bool m_bDispOtherBai;				// 他地類似地区倍率適用地域表示
        private bool m_bDispOtherKobetu;			// 他地類似地区側道・裏面補正表示
        private bool m_bDispJiten;					// 他地点参照表示
        private bool m_bDispEditMap;
        private bool m_bDispJtnResult;              // 他地点参照結果表示
        /// <summary>
        /// Read from and written to column HyoukaJiten unchanged, as a plain integer.
        /// </summary>
        private int m_HyokaJiten;					// 評価対象地の新標準地との距離(m)

		// 価格リスト
        private System.Collections.ArrayList m_KakakuList;

        // データ基準日
        private string m_KoteiDay;
        /// <summary>
        /// The four base-date strings are read by ReadDataDay and written by WriteDataDay; they are
        /// not part of S_環境設定.
        /// </summary>
        private string m_KoujiDay;
        private string m_ChosaDay;
        private string m_SouzokuDay;

        // 価格端数
        private Rsn.Factor.EFractionFormat m_format = EFractionFormat.RoundDown;
        /// <summary>
        /// Defaults that stay in force until ReadFraction finds a row with non-null values.
        /// </summary>
        private EFraction m_fraction = EFraction.F100;
		#endregion

        // コンストラクタ
        public CEnvInfo(){
			// Every list, font and attribute object is created here so the getters never return
			// null before a Read call and the Read methods can Clear or fill them in place.
			m_RsnKoumoku = new System.Collections.ArrayList();
			m_HjnKoumoku = new System.Collections.ArrayList();
			m_TikaKoumoku = new System.Collections.ArrayList();
			m_RsnFont = new CFontStyle();
			m_HjnFont = new CFontStyle();
			m_TikaFont = new CFontStyle();
			m_SzkFont = new CFontStyle();
			m_RijFont = new CFontStyle();
            m_MapLineAttrs = new CLineAttrInfos();
            m_MapPolyAttrs = new CPolyAttrInfos();
            // The condition-exempt font gets a concrete default; ReadEnvironment falls back to
            // these same three values if reading FontJko throws.
            m_RijFont.FontName = "ＭＳ ゴシック";
            m_RijFont.FontSize = 16;
            m_RijFont.ForeColor = System.Drawing.Color.Black;

            // Empty until ReadEnvironment(con) replaces it with the list built by ReadKakaku.
            m_KakakuList = new System.Collections.ArrayList();

            // Hashtable returns null for a missing key, which GetUserFontStyle relies on.
            m_UserTextStyles = new System.Collections.Hashtable();
        }

        #region プロパティの定義
        public bool bDispRsn{ get{ return this.m_bDispRsn; } set{ this.m_bDispRsn = value; } }
        public RsnDispMode RsnMode{ get{ return this.m_RsnMode; } set{ this.m_RsnMode = value; } }
        public int RsnPrice{ get{ return this.m_RsnPrice; } set{ this.m_RsnPrice = value; } }
        public bool bRsnTani{ get{ return this.m_bRsnTani; } set{ this.m_bRsnTani = value; } }
        public bool bRsnDan{ get{ return this.m_bRsnDan; } set{ this.m_bRsnDan = value; } }
        /// <summary>
        /// The setter swaps in the caller's list object; ReadEnvironment then clears and fills
        /// whichever list is current.
        /// </summary>
        public System.Collections.ArrayList RsnKoumoku{ get{ return this.m_RsnKoumoku; } set{ this.m_RsnKoumoku = value; } }
        public CFontStyle RsnFont{ get{ return this.m_RsnFont; } set{ this.m_RsnFont = value; } }

        public bool bDispHjn{ get{ return this.m_bDispHjn; } set{ this.m_bDispHjn = value; } }
        public RsnDispMode HjnMode{ get{ return this.m_HjnMode; } set{ this.m_HjnMode = value; } }
        public int HjnPrice{ get{ return this.m_HjnPrice; } set{ this.m_HjnPrice = value; } }
        public bool bHjnTani{ get{ return this.m_bHjnTani; } set{ this.m_bHjnTani = value; } }
        public bool bHjnDan{ get{ return this.m_bHjnDan; } set{ this.m_bHjnDan = value; } }
        public System.Collections.ArrayList HjnKoumoku{ get{ return this.m_HjnKoumoku; } set{ this.m_HjnKoumoku = value; } }
        public CFontStyle HjnFont{ get{ return this.m_HjnFont; } set{ this.m_HjnFont = value; } }

        public bool bDispTika{ get{ return this.m_bDispTika; } set{ this.m_bDispTika = value; } }
        public RsnDispMode TikaMode{ get{ return this.m_TikaMode; } set{ this.m_TikaMode = value; } }
        public int TikaPrice{ get{ return this.m_TikaPrice; } set{ this.m_TikaPrice = value; } }
        public bool bTikaTani{ get{ return this.m_bTikaTani; } set{ this.m_bTikaTani = value; } }
        public bool bTikaDan{ get{ return this.m_bTikaDan; } set{ this.m_bTikaDan = value; } }
        public System.Collections.ArrayList TikaKoumoku{ get{ return this.m_TikaKoumoku; } set{ this.m_TikaKoumoku = value; } }
        public CFontStyle TikaFont{ get{ return this.m_TikaFont; } set{ this.m_TikaFont = value; } }

        public bool bDispRij{ get{ return this.m_bDispRij; } set{ this.m_bDispRij = value; } }

        /// <summary>フラグ: 条件外路線価番号と補足説明をセットで表示。</summary>
        public bool bDispRijMem { get { return this.m_bDispRijMem; } set { this.m_bDispRijMem = value; } }

        /// <summary>フラグ: 他地類似地区条件外路線価番号と補足説明をセットで表示。</summary>
        public bool bDispOtherRijMem { get { return this.m_bDispOtherRijMem; } set { this.m_bDispOtherRijMem = value; } }


        public CFontStyle RijFont{ get{ return this.m_RijFont; } set{ this.m_RijFont = value; } }

        public bool bDispSzk{ get{ return this.m_bDispSzk; } set{ this.m_bDispSzk = value; } }
        public bool bSzkDan{ get{ return this.m_bSzkDan; } set{ this.m_bSzkDan = value; } }
        public RsnDispMode SzkMode{ get{ return this.m_SzkMode; } set{ this.m_SzkMode = value; } }
        public CFontStyle SzkFont{ get{ return this.m_SzkFont; } set{ this.m_SzkFont = value; } }

        public bool bDispBai{ get{ return this.m_bDispBai; } set{ this.m_bDispBai = value; } }

        /// <summary>
        /// These two have getters only, so the instances created in the constructor are the ones
        /// callers get and change.
        /// </summary>
        public CLineAttrInfos MapLineAttrs{ get{ return this.m_MapLineAttrs; } }
        public CPolyAttrInfos MapPolyAttrs{ get{ return this.m_MapPolyAttrs; } }
        public RsnStyleMode RsnStyle { get { return m_RsnStyle; } set { m_RsnStyle = value; } }
        public RsnStyleMode RsnOtherStyle { get { return m_RsnOtherStyle; } set { m_RsnOtherStyle = value; } }

        public RsnStyleMode HjnStyle { get { return m_HjnStyle; } set { m_HjnStyle = value; } }
        public RsnStyleMode KjnStyle { get { return m_KjnStyle; } set { m_KjnStyle = value; } }
        public RsnStyleMode SzkStyle { get { return m_SzkStyle; } set { m_SzkStyle = value; } }

        public bool bDispBuilding{ get{ return this.m_bDispBuilding; } set{ this.m_bDispBuilding = value; } }
        public bool bDispTimei{ get{ return this.m_bDispTimei; } set{ this.m_bDispTimei = value; } }
        public bool bDispTown { get { return m_bDispTown; } set { m_bDispTown = value; } }
        public bool bDisp25000{ get{ return this.m_bDisp25000; } set{ this.m_bDisp25000 = value; } }
        public bool bDisp200000 { get { return m_bDisp200000; } set { m_bDisp200000 = value; } }
        public bool bDispKobetu { get { return m_bDispKobetu; } set { m_bDispKobetu = value; } }

        public bool bDispShapeMap { get { return m_bDispShapeMap; } set { m_bDispShapeMap = value; } }
        public bool bDispOtherRsn { get { return m_bDispOtherRsn; } set { m_bDispOtherRsn = value; } }
        public bool bDispOtherHjn { get { return m_bDispOtherHjn; } set { m_bDispOtherHjn = value; } }
        public bool bDispOtherRij { get { return m_bDispOtherRij; } set { m_bDispOtherRij = value; } }
        public bool bDispOtherTika { get { return m_bDispOtherTika; } set { m_bDispOtherTika = value; } }
        public bool bDispOtherSzk { get { return m_bDispOtherSzk; } set { m_bDispOtherSzk = value; } }
        public bool bDispOtherBai { get { return m_bDispOtherBai; } set { m_bDispOtherBai = value; } }
        public bool bDispOtherKobetu { get { return m_bDispOtherKobetu; } set { m_bDispOtherKobetu = value; } }
        public bool bDispMapScalse { get { return m_bDispMapScale; } set { m_bDispMapScale = value; } }
        public bool bDispJiten { get { return m_bDispJiten; } set { m_bDispJiten = value; } }
        public bool bDispEditMap { get { return m_bDispEditMap; } set { m_bDispEditMap = value; } }
        /// <summary>
        /// ReadEnvironment assigns a new ArrayList, so a reference taken from this getter before a
        /// reload keeps pointing to the old list.
        /// </summary>
        public System.Collections.ArrayList KakakuList { get { return this.m_KakakuList; } }

        public string KoteiDay {
            get { return m_KoteiDay; }
            set { m_KoteiDay = value; }
        }
        public string KoujiDay {
            get { return m_KoujiDay; }
            set { m_KoujiDay = value; }
        }
        public string ChosaDay {
            get { return m_ChosaDay; }
            set { m_ChosaDay = value; }
        }
        public string SouzokuDay {
            get { return m_SouzokuDay; }
            set { m_SouzokuDay = value; }
        }

        /// <summary>
        /// EFraction and EFractionFormat are only loaded by ReadFraction; WriteEnvironment does not
        /// store them.
        /// </summary>
        public EFraction Fraction {
            get { return m_fraction; }
            set { m_fraction = value; }
        }
        public EFractionFormat Format {
            get { return m_format; }
            set { m_format = value; }
        }

        public bool bDispJitenResult {
            get { return false; }
            set { m_bDispJtnResult = false; }
        }
        /// <summary>
        /// The value is not checked for range; whatever integer is set is written to HyoukaJiten.
        /// </summary>
        public int HyokaJiten {
            get { return m_HyokaJiten; }
            set { m_HyokaJiten = value; }
        }
        #endregion

        // 環境情報読込
        public void ReadEnvironment(){
			System.Data.OleDb.OleDbConnection con;
			// Convenience overload: opens its own connection and always closes and disposes it in
			// finally, even when the read throws.
			string ConStr = CRsnCommon.GetRsnConStr();

			// 接続文字列をセットする
            con = new System.Data.OleDb.OleDbConnection(ConStr);

			// データベースをオープン
			try{
				// If Open throws, the finally block still runs; Close on a connection that never
				// opened does nothing.
				con.Open();
				ReadEnvironment( con );
			} finally {
				// データベースをクローズ
				con.Close();
				con.Dispose();
			}
		}
        /// <summary>
        /// Reads only the first row of S_環境設定; if the table is empty every field keeps its current
        /// value, but the price list is still reloaded.
        /// </summary>
        public void ReadEnvironment( System.Data.OleDb.OleDbConnection con ){
            string sql;
			System.Data.OleDb.OleDbCommand Command;
			System.Data.OleDb.OleDbDataReader reader;

			sql = @"SELECT * FROM S_環境設定";
			// SQLコマンドのオブジェクトを作成
			Command = con.CreateCommand();
			Command.CommandText = sql;

			// 接続する
			reader = Command.ExecuteReader();

			// データベースレコードの読み込み
			try {
				// tmp and array are reused for each of the three comma lists below.
				string tmp = null;
				string[] array = null;
				if( reader.Read() )	{
				// 路線価
					// 路線価表示判定
					m_bDispRsn = Convert.ToBoolean( reader[ "DispRsn" ] );
					// The order of this chain sets precedence: if several flags are true, the
					// number-only mode wins; if none is true, m_RsnMode keeps its previous value.
					if( Convert.ToBoolean( reader[ "DispRsnNo" ] ) ){
						m_RsnMode = RsnDispMode.Num;
					}else if( Convert.ToBoolean( reader[ "DispRsnNoKakaku" ] ) ){
						m_RsnMode = RsnDispMode.NumPrice;
					}else if( Convert.ToBoolean( reader[ "DispRsnKakaku" ] ) ){
						m_RsnMode = RsnDispMode.Price;
					}else if( Convert.ToBoolean( reader[ "DispRsnFld" ] ) ){
						m_RsnMode = RsnDispMode.Koumoku;
					}
					// A null price column leaves the previous value in place rather than resetting
					// it to zero.
					if( !reader.IsDBNull( reader.GetOrdinal( "CmbRsnKakaku" ) ) ){
						m_RsnPrice = System.Convert.ToInt32( reader[ "CmbRsnKakaku" ] );
					}
                    // Convert.ToBoolean throws InvalidCastException on DBNull, so these flag
                    // columns must not be null.
                    m_bRsnTani = System.Convert.ToBoolean( reader[ "ChkRsnKakakuTani" ] );
                    m_bRsnDan = System.Convert.ToBoolean( reader[ "RsnDan" ] );
					// Cleared before filling so a reload does not append to the old items.
					m_RsnKoumoku.Clear();
					if( !reader.IsDBNull( reader.GetOrdinal( "RsnFld" ) ) ){
						// Split keeps empty entries, so "A,,B" yields three items, the middle one
						// empty; an empty string adds nothing.
						tmp = (string) reader[ "RsnFld" ];
						if( tmp.Length > 0 ){
							array = tmp.Split(',');
							foreach( string item in array ){ m_RsnKoumoku.Add( item ); }
						}
					}
                    // Unlike FontJko below, errors from this parse are not caught and abort the
                    // rest of the read.
                    if (!reader.IsDBNull(reader.GetOrdinal("FontRsn"))) {
                        this.m_RsnFont.SepFontString((string)reader["FontRsn"]);
                    }

				// 標準価格
					m_bDispHjn = Convert.ToBoolean( reader[ "DispHjn" ] );
					if( Convert.ToBoolean( reader[ "DispHjnNo" ] ) ){
						m_HjnMode = RsnDispMode.Num;
					}else if( Convert.ToBoolean( reader[ "DispHjnNoKakaku" ] ) ){
						m_HjnMode = RsnDispMode.NumPrice;
					}else if( Convert.ToBoolean( reader[ "DispHjnKakaku" ] ) ){
						m_HjnMode = RsnDispMode.Price;
					}else if( Convert.ToBoolean( reader[ "DispHjnFld" ] ) ){
						m_HjnMode = RsnDispMode.Koumoku;
					}
					if( !reader.IsDBNull( reader.GetOrdinal( "CmbHjnKakaku" ) ) ){
						m_HjnPrice = System.Convert.ToInt32( reader[ "CmbHjnKakaku" ] );
					}
                    m_bHjnTani = System.Convert.ToBoolean( reader[ "ChkHjnKakakuTani" ] );
                    m_bHjnDan = System.Convert.ToBoolean( reader[ "HjnDan" ] );
					m_HjnKoumoku.Clear();
					if( !reader.IsDBNull( reader.GetOrdinal( "HjnFld" ) ) ){
						tmp = (string) reader[ "HjnFld" ];
						if( tmp.Length > 0 ){
							array = tmp.Split(',');
							foreach( string item in array ){ m_HjnKoumoku.Add( item ); }
						}
					}
                    if (!reader.IsDBNull(reader.GetOrdinal("FontHjn"))) {
                        this.m_HjnFont.SepFontString((string)reader["FontHjn"]);
                    }

				// 地価調査価格
					m_bDispTika = Convert.ToBoolean( reader[ "DispChika" ] );
					if( Convert.ToBoolean( reader[ "DispChikaNo" ] ) ){
						m_TikaMode = RsnDispMode.Num;
					}else if( Convert.ToBoolean( reader[ "DispChikaNoKakaku" ] ) ){
						m_TikaMode = RsnDispMode.NumPrice;
					}else if( Convert.ToBoolean( reader[ "DispChikaKakaku" ] ) ){
						m_TikaMode = RsnDispMode.Price;
					}else if( Convert.ToBoolean( reader[ "DispChikaFld" ] ) ){
						m_TikaMode = RsnDispMode.Koumoku;
					}
					if( !reader.IsDBNull( reader.GetOrdinal( "CmbChikaKakaku" ) ) ){
						m_TikaPrice = System.Convert.ToInt32( reader[ "CmbChikaKakaku" ] );
					}
                    m_bTikaTani = System.Convert.ToBoolean( reader[ "ChkChikaKakakuTani" ] );
                    m_bTikaDan = System.Convert.ToBoolean( reader[ "ChikaDan" ] );
					m_TikaKoumoku.Clear();
					if( !reader.IsDBNull( reader.GetOrdinal( "ChikaFld" ) ) ){
						tmp = (string) reader[ "ChikaFld" ];
						if( tmp.Length > 0 ){
							array = tmp.Split(',');
                            foreach (string item in array) { m_TikaKoumoku.Add(item); }
						}
					}
                    if (!reader.IsDBNull(reader.GetOrdinal("FontChika"))) {
                        this.m_TikaFont.SepFontString((string)reader["FontChika"]);
                    }

				// 条件外路線価
					this.m_bDispRij = System.Convert.ToBoolean( reader[ "DispJko" ] );
					// Only this font read is wrapped: a failure here resets the font to the
					// constructor defaults instead of stopping the whole load.
					try{
                        if (!reader.IsDBNull(reader.GetOrdinal("FontJko"))) {
                            this.m_RijFont.SepFontString((string)reader["FontJko"]);
                        }
					}
					catch{
						// Same three values the constructor assigns.
						this.m_RijFont.FontName = "ＭＳ ゴシック";
                        this.m_RijFont.FontSize = 16;
                        this.m_RijFont.ForeColor = System.Drawing.Color.Black;
					}

				// 相続税路線価
                    this.m_bDispSzk = System.Convert.ToBoolean(reader["DispSozok"]);
                    this.m_bSzkDan = Convert.ToBoolean(reader["SozokDan"]);
					// There is no field-list column for this kind, so the chain stops at Price and
					// Koumoku is never chosen here.
					if( Convert.ToBoolean( reader[ "DispSozokNo" ] ) ){
						m_SzkMode = RsnDispMode.Num;
					}else if( Convert.ToBoolean( reader[ "DispSozokNoKakaku" ] ) ){
						m_SzkMode = RsnDispMode.NumPrice;
					}else if( Convert.ToBoolean( reader[ "DispSozokKakaku" ] ) ){
						m_SzkMode = RsnDispMode.Price;
					}
                    if (!reader.IsDBNull(reader.GetOrdinal("FontSozok"))) {
                        this.m_SzkFont.SepFontString((string)reader["FontSozok"]);
                    }

				// 補正・倍率地域
                    this.m_bDispBai = Convert.ToBoolean(reader["DispBairitsu"]);

                // 評価対象地選択オプション保存
                switch( Convert.ToInt32( reader[ "DispRsnEtcStyle" ] ) ){
                    // Codes -1 and -2 map to Type2 and Type3; 0 and any other value fall to Type1.
                    // WriteEnvironment writes the same codes back, so the mapping round-trips.
                    case -1: this.m_RsnOtherStyle = RsnStyleMode.Type2; break;
                    case -2: this.m_RsnOtherStyle = RsnStyleMode.Type3; break;
                    case 0: default: this.m_RsnOtherStyle = RsnStyleMode.Type1; break;
                }
                // This column uses its own codes -3 and -4 for Type2 and Type3, distinct from the
                // -1 and -2 of DispRsnEtcStyle.
                switch( Convert.ToInt32( reader[ "DispRsnMainStyle" ] ) ){
                    case -3:    this.m_RsnStyle = RsnStyleMode.Type2; break;
                    case -4:    this.m_RsnStyle = RsnStyleMode.Type3; break;
                    case 0: default:     this.m_RsnStyle = RsnStyleMode.Type1; break;
                }

                // Any stored value other than the two listed codes, including an unknown one,
                // reads as Type1, and WriteEnvironment then writes it back as 0.
                switch( Convert.ToInt32( reader[ "DispHyoujyunColor" ] ) ){
                    case 0xFF00:     this.m_HjnStyle = RsnStyleMode.Type3; break;
                    case 0xFF0000:  this.m_HjnStyle = RsnStyleMode.Type2; break;
                    case 0: default:    this.m_HjnStyle = RsnStyleMode.Type1; break;
                }
                switch( Convert.ToInt32( reader[ "DispKijyunColor" ] ) ){
                    case 0xFF00:    this.m_KjnStyle = RsnStyleMode.Type3; break;
                    case 0xFF0000:  this.m_KjnStyle = RsnStyleMode.Type2; break;
                    case 0: default:    this.m_KjnStyle = RsnStyleMode.Type1; break;
                }
                switch( Convert.ToInt32( reader[ "DispSozokColor" ] ) ){
                    case 0x808000:    this.m_SzkStyle = RsnStyleMode.Type2; break;
                    case 0xFF0080:  this.m_SzkStyle = RsnStyleMode.Type3; break;
                    case 0: default:    this.m_SzkStyle = RsnStyleMode.Type1; break;
                }

				// 地図表示
                this.m_bDispBuilding = System.Convert.ToBoolean(reader["DispKaoku"]);
                this.m_bDispTimei = System.Convert.ToBoolean(reader["DispChimei"]);
                // Convert.ToInt32 also throws on DBNull, so this column must hold a value.
                this.m_HyokaJiten = Convert.ToInt32(reader["HyoukaJiten"]);
                this.bDispJitenResult = Convert.ToBoolean(reader["DispJitenResult"]);
                this.m_bDispMapScale = Convert.ToBoolean(reader["DispMapScale"]);

                this.m_bDispTown = Convert.ToBoolean(reader["DispTown"]);
                this.m_bDisp25000 = Convert.ToBoolean(reader["Disp25000"]);
                this.m_bDisp200000 = Convert.ToBoolean( reader[ "Disp200000" ] );
                m_bDispKobetu = Convert.ToBoolean( reader[ "DispKobetu" ] );

                this.m_bDispShapeMap = Convert.ToBoolean(reader["DispShapeMap"]);
                this.m_bDispOtherRsn = Convert.ToBoolean(reader["DispOtherRsn"]);
                this.m_bDispOtherHjn = Convert.ToBoolean(reader["DispOtherHjn"]);
                this.m_bDispOtherRij = Convert.ToBoolean(reader["DispOtherRij"]);
                this.m_bDispOtherTika = System.Convert.ToBoolean(reader["DispOtherTika"]);
                this.m_bDispOtherSzk = System.Convert.ToBoolean(reader["DispOtherSzk"]);
                this.m_bDispOtherBai = System.Convert.ToBoolean(reader["DispOtherBai"]);
                this.m_bDispOtherKobetu = System.Convert.ToBoolean(reader["DispOtherKobetu"]);
                this.m_bDispJiten = System.Convert.ToBoolean(reader["DispJiten"]);
                this.m_bDispEditMap = System.Convert.ToBoolean(reader["DispEditMap"]);

			}
			} finally {
				// データベースをクローズ
				reader.Close();
				// The reader is closed here, before ReadKakaku below issues a second command on
				// the same connection.
				Command.Dispose();
			}
            // Runs only after the settings row was read without error; an exception above skips it
            // and leaves the previous price list.
            this.m_KakakuList = ReadKakaku(con);
        }

        /// <summary>S_標示を読込。</summary>
        public void ReadUserAnn() {
            // Same open, delegate, always close pattern as ReadEnvironment().
            string ConStr = CRsnCommon.GetRsnConStr();
            OleDbConnection con = new OleDbConnection(ConStr);

            // データベースをオープン
            try {
                con.Open();
                ReadUserAnn(con);
            } finally {
                // データベースをクローズ
                con.Close();
                con.Dispose();
            }

        }

        #region ReadMarkStyle 標示編集用のフォント名・スタイルを読込
        /// <summary>
        /// 標示編集用のフォント名・スタイルを読込。
        /// </summary>
        public void ReadUserAnn( OleDbConnection con ){
            // Cleared first, so a number missing from the table afterwards has no style and
            // GetUserFontStyle returns null for it.
            this.m_UserTextStyles.Clear();
			OleDbCommand cmd = con.CreateCommand();
			cmd.CommandText = "SELECT * FROM S_UserAnn";

            // Both ordinals are taken once before the loop; GetOrdinal throws if either column is
            // missing, before any row is read.
            OleDbDataReader r = cmd.ExecuteReader();
            try {
                // The number column may be of any type; it is turned into a string key with
                // ToString, and GetUserFontStyle must be called with that same text.
                int NoOffset = r.GetOrdinal( "UserLTP" );
                int FontOffset = r.GetOrdinal( "FONT" );

                string no = "";
                CFontStyle style = null;
                string[] strA;
                // Rows with a null number or null font are skipped silently.
                while( r.Read() ) {
                    if( r.IsDBNull( NoOffset ) == false &&
                        r.IsDBNull( FontOffset ) == false ) {
                        no = r[ NoOffset ].ToString();

                        string font = (string)r[ FontOffset ];
                        // The FONT text is "name,size,color", for example "X,12,255": FontName
                        // "X", FontSize 12, and color from the Win32 value 255, which
                        // ColorTranslator.FromWin32 reads as 0x00BBGGRR, giving pure red.
                        strA = font.Split( ',' );
                        // Fewer than three parts means the row is skipped; parts beyond the third
                        // are ignored.
                        if( strA.Length >= 3 ) {
                            style = new CFontStyle();
                            style.FontName = strA[ 0 ];
                            style.FontSize = int.Parse( strA[ 1 ] );
                            // int.Parse throws FormatException on a non-numeric size or color,
                            // which ends the loop; entries already added stay in the table.
                            style.ForeColor = System.Drawing.ColorTranslator.FromWin32( int.Parse( strA[ 2 ] ) );
                            // Indexer assignment, so a repeated number overwrites the earlier
                            // style and the last row read wins.
                            this.m_UserTextStyles[ no ] = style;
                        }
                    }
                }
            } finally {
                r.Close();
                cmd.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// データ基準日を読み込む。
        /// </summary>
        /// <param name="con"></param>
        public void ReadDataDay(OleDbConnection con) {
            // Reads only the first row; if there is none, or a column is null, the matching field
            // keeps its previous value.
            using (OleDbCommand _cmd = con.CreateCommand()) {
                _cmd.CommandText = "SELECT * FROM S_データ基準日";
                OleDbDataReader reader = _cmd.ExecuteReader();

                try {
                    if (reader.Read()) {
                        // The cast needs a text column; any other stored type throws
                        // InvalidCastException.
                        if (!reader.IsDBNull(reader.GetOrdinal("固定資産税"))) {
                            m_KoteiDay = (string)reader["固定資産税"];
                        }
                        if (!reader.IsDBNull(reader.GetOrdinal("地価公示"))) {
                            m_KoujiDay = (string)reader["地価公示"];
                        }
                        if (!reader.IsDBNull(reader.GetOrdinal("地価調査"))) {
                            m_ChosaDay = (string)reader["地価調査"];
                        }
                        if (!reader.IsDBNull(reader.GetOrdinal("相続税"))) {
                            m_SouzokuDay = (string)reader["相続税"];
                        }
                    }
                } finally {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// テーブルS_路線価格端数処理を読込む
        /// </summary>
        /// <param name="con"></param>
        public void ReadFraction( OleDbConnection con ){
            // Uses the caller's already open connection and only disposes the command.
            using( OleDbCommand _cmd = con.CreateCommand() ){
                _cmd.CommandText = "S_路線価格端数処理";
                // TableDirect opens the whole table by name, so the columns are read by position:
                // column 0 is the fraction unit, column 1 the rounding format.
                _cmd.CommandType = System.Data.CommandType.TableDirect;
                System.Data.OleDb.OleDbDataReader reader = _cmd.ExecuteReader();

                try{
                    if( reader.Read() ){
                        // GetInt32 does not convert, so both columns must be 32-bit integers; each
                        // value is then narrowed to byte before the enum cast.
                        if( !reader.IsDBNull( 0 ) ) m_fraction = (EFraction)(byte)reader.GetInt32( 0 );
                        if( !reader.IsDBNull( 1 ) ) m_format = (EFractionFormat)(byte)reader.GetInt32( 1 );
                    }
                } finally { reader.Close(); }
            }
        }

        /// <summary>
        /// フォント名を読込む
        /// </summary>
        /// <param name="con"></param>
        /// <param name="FontNames"></param>
        public static void ReadFontName(OleDbConnection con, System.Collections.ArrayList FontNames) {
                // Static and instance-free: it appends to the list the caller passes in and does
                // not clear it, so calling it twice adds every name twice.
                using (OleDbCommand _cmd = con.CreateCommand()) {
                _cmd.CommandText = @"SELECT * FROM R_フォント";
                OleDbDataReader reader = _cmd.ExecuteReader();

                try {
                    // GetOrdinal throws if the column is missing; null names are skipped.
                    int offset = reader.GetOrdinal( "フォント");
                    while (reader.Read()) {
                        if (!reader.IsDBNull(offset)) {
                            FontNames.Add((string)reader[offset]);
                        }
                    }
                } finally {
                    reader.Close();
                }
            }
        }

        // 環境情報を更新
		public void WriteEnvironment(){
			OleDbConnection con;
			// Opens its own connection, writes, and always closes and disposes it.
			string ConStr = CRsnCommon.GetRsnConStr();
			
			// 接続文字列をセットする
			con = new System.Data.OleDb.OleDbConnection(ConStr);

			// データベースをオープン
			try{
				// An exception from the write still goes through the finally block, so the
				// connection never stays open.
				con.Open();
				this.WriteEnvironment( con );
				} finally {
				// データベースをクローズ
				con.Close();
				con.Dispose();
				}
		}
        public void WriteEnvironment( System.Data.OleDb.OleDbConnection con ){
			int i;
			string SQL = @"SELECT * FROM S_環境設定" ;
            // The SELECT fills the table so the adapter has a current row to change; the UPDATE
            // built by SetUpdateParam is what actually writes.
            System.Data.OleDb.OleDbDataAdapter adpt = new System.Data.OleDb.OleDbDataAdapter( SQL, con );
			System.Data.DataTable dt = new System.Data.DataTable( "S_環境設定" );
			System.Data.DataRow row = null;
			string tmp = null;

			// Only an UpdateCommand is set, so the adapter can only send changes to existing rows,
			// not insert or delete them.
			adpt.UpdateCommand = con.CreateCommand();
            SetUpdateParam(adpt.UpdateCommand);

            try {
				// Filling needs at least one row: Rows[0] on an empty table throws
				// IndexOutOfRangeException and nothing is written.
				adpt.Fill( dt );

				// Only the first filled row is changed. adpt.Update at the end sends it with the
				// positional UPDATE, which has no WHERE clause, so its values apply to every row
				// of S_環境設定.
				row = dt.Rows[ 0 ];

			// 路線価
				// 路線価表示判定
                row[ "DispRsn" ] = this.m_bDispRsn;
				// All four flags are cleared before the switch sets one, so exactly one mode flag
				// is stored unless the mode is none of the four listed.
				row[ "DispRsnNo" ] = false;
				row[ "DispRsnNoKakaku" ] = false;
				row[ "DispRsnKakaku" ] = false;
				row[ "DispRsnFld" ] = false;
				switch( this.m_RsnMode ){
					case RsnDispMode.Num:	row[ "DispRsnNo" ] = true; break;
					case RsnDispMode.NumPrice:	row[ "DispRsnNoKakaku" ] =  true; break;
					case RsnDispMode.Price: row[ "DispRsnKakaku" ] = true; break;
					case RsnDispMode.Koumoku:	row[ "DispRsnFld" ] = true; break;
					}
                row[ "CmbRsnKakaku" ] = this.m_RsnPrice;
                row[ "ChkRsnKakakuTani" ] = this.m_bRsnTani;
                row[ "RsnDan" ] = this.m_bRsnDan;
                // Joins the items with commas, the reverse of the split in ReadEnvironment:
                // ["A","B","C"] becomes "A,B,C".
                if (this.m_RsnKoumoku.Count > 0) {
					tmp = (string)this.m_RsnKoumoku[ 0 ];
                    for (i = 1; i < this.m_RsnKoumoku.Count; i++) {
						tmp += "," + this.m_RsnKoumoku[ i ];
						}
					row[ "RsnFld" ] = tmp;
					} else {
					// An empty list stores null rather than an empty string.
					row[ "RsnFld" ] = null;
				}
                row["FontRsn"] = this.m_RsnFont.CombFontString();

			// 標準価格
                row[ "DispHjn" ] = this.m_bDispHjn;
				row[ "DispHjnNo" ] = false;
				row[ "DispHjnNoKakaku" ] = false;
				row[ "DispHjnKakaku" ] = false;
				row[ "DispHjnFld" ] = false;
				switch( this.m_HjnMode ){
					case RsnDispMode.Num:	row[ "DispHjnNo" ] = true; break;
					case RsnDispMode.NumPrice:	row[ "DispHjnNoKakaku" ] =  true; break;
					case RsnDispMode.Price: row[ "DispHjnKakaku" ] = true; break;
					case RsnDispMode.Koumoku:	row[ "DispHjnFld" ] = true; break;
					}
                row[ "CmbHjnKakaku" ] = this.m_HjnPrice;
                row[ "ChkHjnKakakuTani" ] = this.m_bHjnTani;
                row[ "HjnDan" ] = this.m_bHjnDan;
                if (this.m_HjnKoumoku.Count > 0) {
					tmp = (string)this.m_HjnKoumoku[ 0 ];
                    for (i = 1; i < this.m_HjnKoumoku.Count; i++) {
						tmp += "," + this.m_HjnKoumoku[ i ];
						}
					row[ "HjnFld" ] = tmp;
					} else {
					row[ "HjnFld" ] = null;
				}
                row["FontHjn"] = this.m_HjnFont.CombFontString();

			// 地価調査価格
                row[ "DispChika" ] = this.m_bDispTika;
				row[ "DispChikaNo" ] = false;
				row[ "DispChikaNoKakaku" ] = false;
				row[ "DispChikaKakaku" ] = false;
				row[ "DispChikaFld" ] = false;
				switch( this.m_TikaMode ){
					case RsnDispMode.Num:	row[ "DispChikaNo" ] = true; break;
					case RsnDispMode.NumPrice:	row[ "DispChikaNoKakaku" ] =  true; break;
					case RsnDispMode.Price: row[ "DispChikaKakaku" ] = true; break;
					case RsnDispMode.Koumoku:	row[ "DispChikaFld" ] = true; break;
					}
                row[ "CmbChikaKakaku" ] = this.m_TikaPrice;
                row[ "ChkChikaKakakuTani" ] = this.m_bTikaTani;
                row[ "ChikaDan" ] = this.m_bTikaDan;
				if( this.m_TikaKoumoku.Count > 0 ){
					tmp = (string)this.m_TikaKoumoku[ 0 ];
                    for (i = 1; i < this.m_TikaKoumoku.Count; i++) {
						tmp += "," + this.m_TikaKoumoku[ i ];
						}
					row[ "ChikaFld" ] = tmp;
					} else {
					row[ "ChikaFld" ] = null;
				}
                row["FontChika"] = this.m_TikaFont.CombFontString();

			// 条件外路線価
                row[ "DispJko" ] = this.m_bDispRij;
                // FontJko is written without a guard, unlike the guarded read.
                row["FontJko"] = this.m_RijFont.CombFontString();

			// 相続税路線価
                row["DispSozok"] = this.m_bDispSzk;
				// Only three mode flags exist for this kind; the Koumoku mode leaves all three
				// false.
				row[ "DispSozokNo" ] = false;
				row[ "DispSozokNoKakaku" ] = false;
				row[ "DispSozokKakaku" ] = false;
                row[ "SozokDan" ] = this.m_bSzkDan;
				switch( this.m_SzkMode ){
					case RsnDispMode.Num: row[ "DispSozokNo" ] = true; break;
					case RsnDispMode.NumPrice: row[ "DispSozokNoKakaku" ] = true; break;
					case RsnDispMode.Price: row[ "DispSozokKakaku" ] = true; break;
					}
                row["FontSozok"] = this.m_SzkFont.CombFontString();

			// 補正・倍率地域
                row["DispBairitsu"] = this.m_bDispBai;

			// 評価対象地選択オプション保存
				switch( this.m_RsnOtherStyle ){
					// Mirror of the read mapping: Type2 becomes -1, Type3 -2, and Type1 or any
					// other value 0.
					case RsnStyleMode.Type2: row[ "DispRsnEtcStyle" ] = -1; break;
					case RsnStyleMode.Type3: row[ "DispRsnEtcStyle" ] = -2; break;
					case RsnStyleMode.Type1: default: row[ "DispRsnEtcStyle" ] = 0; break;
					}
				switch( this.m_RsnStyle ){
					case RsnStyleMode.Type2: row[ "DispRsnMainStyle" ] = -3; break;
					case RsnStyleMode.Type3: row[ "DispRsnMainStyle" ] = -4; break;
					case RsnStyleMode.Type1: default: row[ "DispRsnMainStyle" ] = 0; break;
					}

				switch( this.m_HjnStyle ){
					// Writes the same codes the read switch recognizes, so Type2 and Type3 survive
					// a round trip.
					case RsnStyleMode.Type2: row[ "DispHyoujyunColor" ] = 0xFF0000; break;
					case RsnStyleMode.Type3: row[ "DispHyoujyunColor" ] = 0x00FF00; break;
					case RsnStyleMode.Type1: default: row[ "DispHyoujyunColor" ] = 0x000000; break;
					}
				switch( this.m_KjnStyle ){
					case RsnStyleMode.Type2: row[ "DispKijyunColor" ] = 0xFF0000; break;
					case RsnStyleMode.Type3: row[ "DispKijyunColor" ] = 0x00FF00; break;
					case RsnStyleMode.Type1: default: row[ "DispKijyunColor" ] = 0x000000; break;
					}
				switch( this.m_SzkStyle ){
					case RsnStyleMode.Type2: row[ "DispSozokColor" ] = 0x808000; break;
					case RsnStyleMode.Type3: row[ "DispSozokColor" ] = 0xFF0080; break;
					case RsnStyleMode.Type1: default: row[ "DispSozokColor" ] = 0x000000; break;
					}

			// 地図表示
                row["DispKaoku"] = this.m_bDispBuilding;
                row["DispChimei"] = this.m_bDispTimei;
                row["DispJitenResult"] = this.bDispJitenResult;
                row["DispMapScale"] = this.m_bDispMapScale;
                row["HyoukaJiten"] = this.m_HyokaJiten;
                row["DispTown"] = this.m_bDispTown;
                row["Disp25000"] = this.m_bDisp25000;
                row["Disp200000"] = this.m_bDisp200000;
                row["DispKobetu"] = m_bDispKobetu;

                row["DispShapeMap"] = this.m_bDispShapeMap;
                row["DispOtherRsn"] = this.m_bDispOtherRsn;
                row["DispOtherHjn"] = this.m_bDispOtherHjn;
                row["DispOtherRij"] = this.m_bDispOtherRij;
                row["DispOtherTika"] = this.m_bDispOtherTika;
                row["DispOtherSzk"] = this.m_bDispOtherSzk;
                row["DispOtherBai"] = this.m_bDispOtherBai;
                row["DispOtherKobetu"] = this.m_bDispOtherKobetu;
                row["DispJiten"] = this.m_bDispJiten;
                row["DispEditMap"] = m_bDispEditMap;

				// データベースをアップデート
				adpt.Update( dt );
				} finally {
				dt.Dispose();
				adpt.Dispose();
			}
		}

		/// <summary>
		/// S_データ基準日 を書き込む。
		/// </summary>
        public void WriteDataDay(int CityCode) {

			// 接続文字列をセットする
			OleDbConnection con;
			// Same open, delegate, always close pattern as the other parameterless overloads.
			string ConStr = CRsnCommon.GetRsnConStr();

			// 接続文字列をセットする
			con = new System.Data.OleDb.OleDbConnection(ConStr);

			// データベースをオープン
			try {
				con.Open();
				// CityCode is supplied by the caller; it is not one of the base dates held in the
				// fields.
				WriteDataDay(con , CityCode );
			} finally {
				// データベースをクローズ
				con.Close();
				con.Dispose();
			}
        }

		/// <summary>
		/// S_データ基準日 を書き込む。
		/// </summary>
		/// <param name="con"></param>
		/// <param name="CityCode"></param>
        public void WriteDataDay( OleDbConnection con,int CityCode ) {
            // Replaces the table contents with one row: every existing row is deleted first, then
            // one row is inserted.
            using (OleDbCommand cmd = con.CreateCommand()) {
				//全削除して再登録
                cmd.CommandText = "DELETE * FROM S_データ基準日";
                // DELETE and INSERT run as two separate statements with no transaction between
                // them.
                cmd.ExecuteNonQuery();

				// Slots 0 to 3 hold the four dates in INSERT order; a null or empty string becomes
				// DBNull so the column is stored as null.
				object[] sa = new object[4];
                if( m_KoteiDay == null || m_KoteiDay == "" ){
                    sa[ 0 ] = DBNull.Value;
				}else {
                    sa[ 0 ] = m_KoteiDay;
					}
                if( m_KoujiDay == null || m_KoujiDay == "" ) {
                    sa[ 1 ] = DBNull.Value;
				}else{
                    sa[ 1 ] = m_KoujiDay;
					}
                if( m_ChosaDay == null || m_ChosaDay == "" ) {
                    sa[ 2 ] = DBNull.Value;
				}else {
                    sa[ 2 ] = m_ChosaDay;
					}
                if( m_SouzokuDay == null || m_SouzokuDay == "" ){
                    sa[ 3 ] = DBNull.Value;
				}else{
                    sa[ 3 ] = m_SouzokuDay;	
					}
                // No column list is given, so the five values must match the table's column order:
                // city code first, then the four dates.
                cmd.CommandText = "INSERT INTO S_データ基準日 VALUES(?,?,?,?,?)";
                // OleDb binds ? placeholders by position, so the order of these AddWithValue
                // calls, not their names, decides which value goes to which column.
                cmd.Parameters.AddWithValue( "CityCode", CityCode );
                cmd.Parameters.AddWithValue( "KoteiDay", sa[ 0 ] );
                cmd.Parameters.AddWithValue( "KoujiDay", sa[ 1 ] );
                cmd.Parameters.AddWithValue( "ChosaDay", sa[ 2 ] );
                cmd.Parameters.AddWithValue( "SouzokuDay", sa[ 3 ] );
                cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Builds the adapter's UPDATE: the placeholders in the SQL and the parameters added below
		/// must stay in the same order, since OleDb matches them by position.
		/// </summary>
		private void SetUpdateParam( OleDbCommand cmd ){
			string tmp = null;

			// Adding, removing or reordering a column here needs the same change in the
			// Parameters.Add list below, or values land in the wrong columns.
			tmp = @"UPDATE S_環境設定 SET " +
				@"DispRsn=?," +
				@"DispRsnNo=?," +
				@"DispRsnNoKakaku=?," +
				@"DispRsnKakaku=?," +
				@"DispRsnFld=?," +
				@"RsnFld=?," +
				@"CmbRsnKakaku=?," +
				@"ChkRsnKakakuTani=?," +
				@"FontRsn=?," +
				@"RsnDan=?," +
				@"DispHjn=?," +
				@"DispHjnNo=?," +
				@"DispHjnNoKakaku=?," +
				@"DispHjnKakaku=?," +
				@"DispHjnFld=?," +
				@"HjnFld=?," +
				@"CmbHjnKakaku=?," +
				@"ChkHjnKakakuTani=?," +
				@"FontHjn=?," +
				@"HjnDan=?," +
				@"DispChika=?," +
				@"DispChikaNo=?," +
				@"DispChikaNoKakaku=?," +
				@"DispChikaKakaku=?," +
				@"DispChikaFld=?," +
				@"ChikaFld=?," +
				@"CmbChikaKakaku=?," +
				@"ChkChikaKakakuTani=?," +
				@"FontChika=?," +
				@"ChikaDan=?," +
				@"DispYot=?," +
				@"DispJko=?," +
				@"FontJko=?," +
				@"DispSozok=?," +
				@"DispSozokNo=?," +
				@"DispSozokNoKakaku=?," +
				@"DispSozokKakaku=?," +
				@"FontSozok=?," +
				@"SozokDan=?," +
				@"HyoukaJiten=?," +
				@"DispBairitsu=?," +
				@"DispRsnEtcStyle=?," +
				@"DispRsnMainStyle=?," +
				@"DispHyoujyunColor=?," +
				@"DispKijyunColor=?," +
				@"DispSozokColor=?," +
				@"DispKaoku=?," +
				@"DispChimei=?," +
				@"Disp25000=?," +
				@"DispPrinter=?," +
				@"DispKeisok=?," +
                @"DispTown=?," +
				@"Disp200000=?," +
				@"DispKobetu=?," +
				@"DispShapeMap=?," +
				@"DispOtherRsn=?," +
                @"DispOtherHjn=?," +
				@"DispOtherRij=?," +
				@"DispOtherTika=?," +
                @"DispOtherSzk=?," +
				@"DispOtherBai=?," +
				@"DispOtherKobetu=?," +
                @"DispJiten=?," +
				@"DispEditMap=?," +
				@"DispJitenResult=?," +
                @"DispMapScale=?";
			// Each parameter's last argument is its SourceColumn, so at Update time the value is
			// taken from that column of the changed DataRow.
			cmd.CommandText = tmp;
				// The size arguments are byte lengths: VarWChar columns take up to 100 or 255
				// characters, the other types use their fixed widths.
				cmd.Parameters.Add( "DispRsn", System.Data.OleDb.OleDbType.Boolean, 4, "DispRsn" );
				cmd.Parameters.Add( "DispRsnNo", System.Data.OleDb.OleDbType.Boolean, 4, "DispRsnNo" );
				cmd.Parameters.Add( "DispRsnNoKakaku", System.Data.OleDb.OleDbType.Boolean, 4, "DispRsnNoKakaku" );
				cmd.Parameters.Add( "DispRsnKakaku", System.Data.OleDb.OleDbType.Boolean, 4, "DispRsnKakaku" );
				cmd.Parameters.Add( "DispRsnFld", System.Data.OleDb.OleDbType.Boolean, 4, "DispRsnFld" );
				cmd.Parameters.Add( "RsnFld", System.Data.OleDb.OleDbType.VarWChar, 100, "RsnFld" );
				cmd.Parameters.Add( "CmbRsnKakaku", System.Data.OleDb.OleDbType.Integer, 4, "CmbRsnKakaku" );
				cmd.Parameters.Add( "ChkRsnKakakuTani", System.Data.OleDb.OleDbType.Boolean, 4, "ChkRsnKakakuTani" );
				cmd.Parameters.Add( "FontRsn", System.Data.OleDb.OleDbType.VarWChar, 255, "FontRsn" );
				cmd.Parameters.Add( "RsnDan", System.Data.OleDb.OleDbType.Integer, 4, "RsnDan" );
				cmd.Parameters.Add( "DispHjn", System.Data.OleDb.OleDbType.Boolean, 4, "DispHjn" );
				cmd.Parameters.Add( "DispHjnNo", System.Data.OleDb.OleDbType.Boolean, 4, "DispHjnNo" );
				cmd.Parameters.Add( "DispHjnNoKakaku", System.Data.OleDb.OleDbType.Boolean, 4, "DispHjnNoKakaku" );
				cmd.Parameters.Add( "DispHjnKakaku", System.Data.OleDb.OleDbType.Boolean, 4, "DispHjnKakaku" );
				cmd.Parameters.Add( "DispHjnFld", System.Data.OleDb.OleDbType.Boolean, 4, "DispHjnFld" );
				cmd.Parameters.Add( "HjnFld", System.Data.OleDb.OleDbType.VarWChar, 100, "HjnFld" );
				cmd.Parameters.Add( "CmbHjnKakaku", System.Data.OleDb.OleDbType.Integer, 4, "CmbHjnKakaku" );
				cmd.Parameters.Add( "ChkHjnKakakuTani", System.Data.OleDb.OleDbType.Boolean, 4, "ChkHjnKakakuTani" );
				cmd.Parameters.Add( "FontHjn", System.Data.OleDb.OleDbType.VarWChar, 255, "FontHjn" );
				cmd.Parameters.Add( "HjnDan", System.Data.OleDb.OleDbType.Integer, 4, "HjnDan" );
				cmd.Parameters.Add( "DispChika", System.Data.OleDb.OleDbType.Boolean, 4, "DispChika" );
				cmd.Parameters.Add( "DispChikaNo", System.Data.OleDb.OleDbType.Boolean, 4, "DispChikaNo" );
				cmd.Parameters.Add( "DispChikaNoKakaku", System.Data.OleDb.OleDbType.Boolean, 4, "DispChikaNoKakaku" );
				cmd.Parameters.Add( "DispChikaKakaku", System.Data.OleDb.OleDbType.Boolean, 4, "DispChikaKakaku" );
				cmd.Parameters.Add( "DispChikaFld", System.Data.OleDb.OleDbType.Boolean, 4, "DispChikaFld" );
				cmd.Parameters.Add( "ChikaFld", System.Data.OleDb.OleDbType.VarWChar, 100, "ChikaFld" );
				cmd.Parameters.Add( "CmbChikaKakaku", System.Data.OleDb.OleDbType.Integer, 4, "CmbChikaKakaku" );
				cmd.Parameters.Add( "ChkChikaKakakuTani", System.Data.OleDb.OleDbType.Boolean, 4, "ChkChikaKakakuTani" );
				cmd.Parameters.Add( "FontChika", System.Data.OleDb.OleDbType.VarWChar, 255, "FontChika" );
				cmd.Parameters.Add( "ChikaDan", System.Data.OleDb.OleDbType.Boolean, 4, "ChikaDan" );
				// DispYot, DispPrinter and DispKeisok are never assigned in WriteEnvironment, so
				// they are written back with whatever the Fill read from the table.
				cmd.Parameters.Add( "DispYot", System.Data.OleDb.OleDbType.Boolean, 4, "DispYot" );
				cmd.Parameters.Add( "DispJko", System.Data.OleDb.OleDbType.Boolean, 4, "DispJko" );
				cmd.Parameters.Add( "FontJko", System.Data.OleDb.OleDbType.VarWChar, 255, "FontJko" );
				cmd.Parameters.Add( "DispSozok", System.Data.OleDb.OleDbType.Boolean, 4, "DispSozok" );
				cmd.Parameters.Add( "DispSozokNo", System.Data.OleDb.OleDbType.Boolean, 4, "DispSozokNo" );
				cmd.Parameters.Add( "DispSozokNoKakaku", System.Data.OleDb.OleDbType.Boolean, 4, "DispSozokNoKakaku" );
				cmd.Parameters.Add( "DispSozokKakaku", System.Data.OleDb.OleDbType.Boolean, 4, "DispSozokKakaku" );
				cmd.Parameters.Add( "FontSozok", System.Data.OleDb.OleDbType.VarWChar, 255, "FontSozok" );
				cmd.Parameters.Add( "SozokDan", System.Data.OleDb.OleDbType.Integer, 4, "SozokDan" );
				cmd.Parameters.Add( "HyoukaJiten", System.Data.OleDb.OleDbType.Integer, 4, "HyoukaJiten" );
				cmd.Parameters.Add( "DispBairitsu", System.Data.OleDb.OleDbType.Boolean, 4, "DispBairitsu" );
				cmd.Parameters.Add( "DispRsnEtcStyle", System.Data.OleDb.OleDbType.SmallInt, 2, "DispRsnEtcStyle" );
				cmd.Parameters.Add( "DispRsnMainStyle", System.Data.OleDb.OleDbType.SmallInt, 2, "DispRsnMainStyle" );
				cmd.Parameters.Add( "DispHyoujyunColor", System.Data.OleDb.OleDbType.Integer, 4, "DispHyoujyunColor" );
				cmd.Parameters.Add( "DispKijyunColor", System.Data.OleDb.OleDbType.Integer, 4, "DispKijyunColor" );
				cmd.Parameters.Add( "DispSozokColor", System.Data.OleDb.OleDbType.Integer, 4, "DispSozokColor" );
				cmd.Parameters.Add( "DispKaoku", System.Data.OleDb.OleDbType.Boolean, 4, "DispKaoku" );
				cmd.Parameters.Add( "DispChimei", System.Data.OleDb.OleDbType.Boolean, 4, "DispChimei" );
                cmd.Parameters.Add("Disp25000", System.Data.OleDb.OleDbType.Boolean, 4, "Disp25000");
				cmd.Parameters.Add( "DispPrinter", System.Data.OleDb.OleDbType.Boolean, 4, "DispPrinter" );
				cmd.Parameters.Add( "DispKeisok", System.Data.OleDb.OleDbType.Boolean, 4, "DispKeisok" );
				cmd.Parameters.Add( "DispTown", System.Data.OleDb.OleDbType.Boolean, 4, "DispTown" );
				cmd.Parameters.Add( "Disp200000", System.Data.OleDb.OleDbType.Boolean, 4, "Disp200000" );
				cmd.Parameters.Add( "DispKobetu", System.Data.OleDb.OleDbType.Boolean, 4, "DispKobetu" );
				cmd.Parameters.Add( "DispShapeMap", System.Data.OleDb.OleDbType.Boolean, 4, "DispShapeMap" );
				cmd.Parameters.Add( "DispOtherRsn", System.Data.OleDb.OleDbType.Boolean, 4, "DispOtherRsn" );
				cmd.Parameters.Add( "DispOtherHjn", System.Data.OleDb.OleDbType.Boolean, 4, "DispOtherHjn" );
				cmd.Parameters.Add( "DispOtherRij", System.Data.OleDb.OleDbType.Boolean, 4, "DispOtherRij" );
				cmd.Parameters.Add( "DispOtherTika", System.Data.OleDb.OleDbType.Boolean, 4, "DispOtherTika" );
				cmd.Parameters.Add( "DispOtherSzk", System.Data.OleDb.OleDbType.Boolean, 4, "DispOtherSzk" );
				cmd.Parameters.Add( "DispOtherBai", System.Data.OleDb.OleDbType.Boolean, 4, "DispOtherBai" );
				cmd.Parameters.Add( "DispOtherKobetu", System.Data.OleDb.OleDbType.Boolean, 4, "DispOtherKobetu" );
				cmd.Parameters.Add( "DispJiten", System.Data.OleDb.OleDbType.Boolean, 4, "DispJiten" );
				cmd.Parameters.Add( "DispEditMap", System.Data.OleDb.OleDbType.Boolean, 4, "DispEditMap" );
				cmd.Parameters.Add( "DispJitenResult", System.Data.OleDb.OleDbType.Boolean, 4, "DispJitenResult" );
				cmd.Parameters.Add( "DispMapScale", System.Data.OleDb.OleDbType.Boolean, 4, "DispMapScale" );
		}

        #region GetUserFontStyle 標示編集用のスタイルを返す
        /// <summary>
        /// 標示編集用のスタイルを返す
        /// </summary>
        public CFontStyle GetUserFontStyle(string No) {
            // A null key would make the Hashtable indexer throw, so it is handled before the
            // lookup.
            if( No == null ) return null;
            // The Hashtable indexer returns null for an unknown number, and the as cast gives null
            // for a value that is not a CFontStyle.
            return this.m_UserTextStyles[ No ] as CFontStyle;
        }
        #endregion

		/// <summary>
		/// Returns the live font object, not a copy, so changes made by the caller show up in later
		/// drawing and in WriteEnvironment.
		/// </summary>
		public CFontStyle GetFontStyle( DataKind mode ){
			CFontStyle fstyle = null;
			// Any DataKind not listed here returns null.
			switch( mode ){
				case DataKind.Rsn: fstyle = this.m_RsnFont; break;
				case DataKind.Rij: fstyle = this.m_RijFont; break;
				case DataKind.Hjn: fstyle = this.m_HjnFont; break;
				case DataKind.Tika: fstyle = this.m_TikaFont; break;
				case DataKind.Szk: fstyle = this.m_SzkFont; break;
			}
			return fstyle;
		}

        /// <summary>
        /// GairoFlg picks which stored style to use: true uses the main style (solid, dash-dot,
        /// dash-dot-dot), false uses the other style (solid, dash, dot).
        /// </summary>
        public BorderStyleEnum GetRsnBorderStyle( bool GairoFlg ){
			BorderStyleEnum ret = BorderStyleEnum.BS_SOLID;

            // Both branches start from BS_SOLID, so an unknown mode value draws solid.
            if (GairoFlg) {
                switch (m_RsnStyle) {
                    case RsnStyleMode.Type1: ret = BorderStyleEnum.BS_SOLID; break;
                    case RsnStyleMode.Type2: ret = BorderStyleEnum.BS_DASHDOT; break;
                    case RsnStyleMode.Type3: ret = BorderStyleEnum.BS_DASHDOTDOT; break;
                    default: break;
                    }
            } else {
                // The other style uses plain dash and dot patterns, so the two kinds of border
                // stay distinguishable even in the same style mode.
                switch (m_RsnOtherStyle) {
                    case RsnStyleMode.Type1: ret = BorderStyleEnum.BS_SOLID; break;
                    case RsnStyleMode.Type2: ret = BorderStyleEnum.BS_DASH; break;
                    case RsnStyleMode.Type3: ret = BorderStyleEnum.BS_DOT; break;
                    default: break;
                }
            }
            return ret;
        }
		/// <summary>
		/// Color depends only on the flag: true gives RSN_COLOR_GAIRO (red), false gives RSN_COLOR
		/// (blue); the stored style modes are not used.
		/// </summary>
		public System.Drawing.Color GetRsnBorderColor( bool GairoFlg ){
            System.Drawing.Color ret = RSN_COLOR;
            if( GairoFlg ) ret = RSN_COLOR_GAIRO;

			return ret;
		}
		/// <summary>
		/// The stored SzkStyle codes are not used as colors here; each mode maps to its own fixed
		/// color.
		/// </summary>
		public System.Drawing.Color GetSzkBorderColor(){
			System.Drawing.Color ret = System.Drawing.Color.Black;
			switch( m_SzkStyle ){
				case RsnStyleMode.Type1: ret = System.Drawing.Color.Black; break;
				// FromArgb with three arguments sets the alpha to 255, so these colors are fully
				// opaque.
				case RsnStyleMode.Type2: ret = System.Drawing.Color.FromArgb( 0x80, 0x00, 0xff ); break;
				case RsnStyleMode.Type3:
                    ret = System.Drawing.Color.FromArgb(0x00, 0x80, 0x80); break;
                default: break;
			}

			return ret;
		}
		/// <summary>
		/// bKijyun picks which stored mode is used: m_KjnStyle when true, m_HjnStyle otherwise; the
		/// same three colors apply to both.
		/// </summary>
		public System.Drawing.Color GetHjnBorderColor( bool bKijyun ){
			System.Drawing.Color ret = System.Drawing.Color.Black;
			RsnStyleMode style = this.m_HjnStyle;
			// Only the mode source changes; the color mapping below is shared.
			if( bKijyun ){ style = this.m_KjnStyle; }
			
			// There is no default branch, so an unknown mode returns the initial Black instead of
			// one of the three colors.
			switch( style ){
				case RsnStyleMode.Type1:
					ret = System.Drawing.Color.Red; break;
				case RsnStyleMode.Type2:
					ret = System.Drawing.Color.Blue; break;
				case RsnStyleMode.Type3:
					ret = System.Drawing.Color.Green; break;
				}
			
			return ret;
        }
		public System.Drawing.Color GetTikaBorderColor(){
			return System.Drawing.Color.Red;
			}
		public System.Drawing.Color GetKoujiBorderColor(){
			return System.Drawing.Color.DarkGreen;
			}

		#region 価格リスト読込み
		/// <summary>
		/// Static, so it can be called with any open connection; it returns a new list and never
		/// touches an instance's m_KakakuList.
		/// </summary>
		public static System.Collections.ArrayList ReadKakaku( System.Data.OleDb.OleDbConnection con ){
			using( System.Data.OleDb.OleDbCommand Command = con.CreateCommand() ){
				System.Collections.ArrayList list = new System.Collections.ArrayList();
				Command.CommandText = @"SELECT * FROM R_価格";
				// One CKakakuList per row of R_価格, in reader order.
				System.Data.OleDb.OleDbDataReader reader = Command.ExecuteReader();

				try {
                CKakakuList lst = null;
                while ( reader.Read () ){
				lst = new CKakakuList();
                    // A null 項目 makes the string cast throw, and a null CODE makes Convert.ToInt32
                    // throw; either ends the read with no list returned.
                    lst.Kakaku = (string)reader[ "項目" ];
					lst.Code = Convert.ToInt32( reader[ "CODE" ] );
					list.Add( lst );
				}
				} finally {
				reader.Close ();
				}

				return list;
			}
		}
        /// <summary>
        /// 価格リストより指定の価格単位文字を返す
        /// </summary>
        /// <param name="Price">価格単位番号</param>
        /// <returns>路線価格名</returns>
		public string GetKakakuTani( int Price ){
			// Linear search over the loaded list, stopping at the first match, so with duplicate
			// codes the earliest row wins.
			string tani = "";
			// Before ReadEnvironment(con) has run the list is empty, so every code returns "".
			foreach( CKakakuList item in this.m_KakakuList ){
				if( item.Code == Price ){ tani = item.Kakaku; break; }
			}
			return tani;
		}
		#endregion


		/// <summary>
		/// Static readonly colors are set when the type is initialized, so they are ready before
		/// any instance method reads them.
		/// </summary>
		public static readonly System.Drawing.Color RSN_COLOR = System.Drawing.Color.Blue;
		public static readonly System.Drawing.Color RSN_COLOR_GAIRO = System.Drawing.Color.Red;		// 路線価境界線色(概路線価)
		public static readonly System.Drawing.Color RIJ_BORDER_COLOR = System.Drawing.Color.Black;
	}
}
