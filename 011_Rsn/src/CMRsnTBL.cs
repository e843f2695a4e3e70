namespace Rsn
{
    /// <summary>
    /// Table and column names for the M_ROSEN road-line price table. ZName is the ASCII column
    /// ZNAME, while the others are Japanese. Time-correction rates and prices pair by number, such
    /// as Jiten1 with Jiten1Price. CMHyojnTBL names the same pairs JitenPrice1 and so on, but uses
    /// identical column strings. RuijiNum holds the same column name as CMHyojnTBL.RuijiNo.
    /// </summary>
    public abstract class CMRsnTBL
    {
        /// <summary>
        /// 路線価地価情報ファイルのテーブル名
        /// </summary>
        public const string TBLNAME = "M_ROSEN";
        /// <summary>
        /// 外周線
        /// </summary>
        public const string EL = "EL";
        /// <summary>
        /// 道路名
        /// </summary>
        public const string ZName = "ZNAME";
        /// <summary>
        /// 路線番号
        /// </summary>
        public const string RsnNum = "路線番号";
        /// <summary>
        /// 主要街路FLG
        /// </summary>
        public const string GairoFlg = "主要街路FLG"; 
        /// <summary>
        ///　路線価格
        /// </summary>
        public const string RsnPrice = "路線価格";
        /// <summary>
        ///　用途区分
        /// </summary>
        public const string Youto = "用途区分";
        /// <summary>
        ///　時点修正率FLG 
        /// </summary>
        public const string JitenFlg = "時点修正率FLG";
        /// <summary>
        /// 時点修正率1
        /// </summary>
        public const string Jiten1 = "時点修正率1";
        /// <summary>
        /// 時点修正1価格
        /// </summary>
        public const string Jiten1Price = "時点修正1価格";
        /// <summary>
        /// 時点修正率2
        /// </summary>
        public const string Jiten2 = "時点修正率2";
        /// <summary>
        /// 時点修正2価格
        /// </summary>
        public const string Jiten2Price = "時点修正2価格";
        /// <summary>
        /// 時点修正率3
        /// </summary>
        public const string Jiten3 = "時点修正率3";
        /// <summary>
        /// 時点修正3価格
        /// </summary>
        public const string Jiten3Price = "時点修正3価格";
        /// <summary>
        /// 状況類似番号 
        /// </summary>
        public const string RuijiNum = "状況類似番号";
        /// <summary>
        /// 総括格差率
        /// </summary>
        public const string SouKakusa = "総括格差率";
        /// <summary>
        /// 新路線価
        /// </summary>
        public const string NewRsnPrice = "新路線価";
        /// <summary>
        /// 総合調整格差率
        /// </summary>
        public const string TyoseiKakusa = "総合調整格差率";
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
