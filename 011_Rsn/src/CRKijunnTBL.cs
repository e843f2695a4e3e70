namespace Rsn
{
    /// <summary>
    /// ＲＳＮ用の基準地ＴＢＬです
    /// </summary>
    public abstract class CRKijunnTBL
    {
        /// <summary>
        /// テーブル名
        /// </summary>
        public const string TBLNAME = "R_KIJUNN";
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
