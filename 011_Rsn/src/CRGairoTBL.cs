namespace Rsn {
    /// <summary>
    /// ＲＳＮ用の外路ＴＢＬです
    /// </summary>
    public abstract class CRGairoTBL
    {
        /// <summary>
        /// テーブル名
        /// </summary>
        public const string TBLNAME = "R_GAIRO";
        /// <summary>
        /// コード
        /// </summary>
        public const string Code = "CODE";
        /// <summary>
        /// 項目
        /// </summary>
        public const string koumoku = "項目";
    }
}
