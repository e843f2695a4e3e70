namespace Rsn
{
    /// <summary>
    /// Table and column names for the M_HYOJN standard-site table. The three time-correction rates
    /// and their prices come in numbered pairs, such as Jiten1 with JitenPrice1, alongside
    /// JitenFlg. CMRsnTBL and CMRuijiTBL use the same column strings under different constant
    /// names, so renaming a column means changing each class.
    /// </summary>
    public abstract class CMHyojnTBL
    {
        /// <summary>
        /// 標準地地価情報ファイルのテーブル名
        /// </summary>
        public const string TBLNAME = "M_HYOJN";
        /// <summary>
        /// 外周線
        /// </summary>
        public const string EL = "EL";
        /// <summary>
        /// 標準宅地番号
        /// </summary>
        public const string HyojnTakuNo = "標準宅地番号";
        /// <summary>
        /// 基準宅地FLG
        /// </summary>
        public const string KijnTakuFlg = "基準宅地FLG";
        /// <summary>
        /// 住所
        /// </summary>
        public const string Jyuusyo = "住所";
        /// <summary>
        /// 地区区分
        /// </summary>
        public const string Tikukubun = "地区区分";
        /// <summary>
        /// 価格
        /// </summary>
        public const string Price = "価格";
        /// <summary>
        /// 時点修正率FLG
        /// </summary>
        public const string JitenFlg = "時点修正率FLG";
        /// <summary>
        /// 時点修正率1
        /// </summary>
        public const string Jiten1 = "時点修正率1";
        /// <summary>
        /// 時点修正率2
        /// </summary>
        public const string Jiten2 = "時点修正率2";
        /// <summary>
        /// 時点修正率3
        /// </summary>
        public const string Jiten3 = "時点修正率3";
        /// <summary>
        /// 状況類似番号  
        /// </summary>
        public const string RuijiNo = "状況類似番号";
        /// <summary>
        /// 時点修正1価格
        /// </summary>
        public const string JitenPrice1 = "時点修正1価格";
        /// <summary>
        /// 時点修正2価格
        /// </summary>
        public const string JitenPrice2 = "時点修正2価格";
        /// <summary>
        /// 時点修正3価格
        /// </summary>
        public const string JitenPrice3 = "時点修正3価格";
        /// <summary>
        /// リンクコード
        /// </summary>
        public const string LinkCode = "LINKCODE";
        /// <summary>
        /// コード
        /// </summary>
        public const string Code = "CODE";
    }
}
