namespace Rsn {
    /// <summary>
    /// 収法調整率ＴＢＬ
    /// </summary>
    public abstract class CRSyuuseirituTBL
    {
        /// <summary>
        /// テーブル名
        /// </summary>
        public const string TBLNAME = "R_SYUUSEIRITU";
        /// <summary>
        /// コード
        /// </summary>
        public const string Code = "CODE";
        /// <summary>
        /// 期間１
        /// </summary>
        public const string Kikan1 = "期間１";
        /// <summary>
        /// 期間２
        /// </summary>
        public const string Kikan2 = "期間2";
        /// <summary>
        /// 期間３
        /// </summary>
        public const string Kikan3 = "期間3";
        /// <summary>
        /// フラグ
        /// </summary>
        public const string Flg = "FLG";
    }
}
