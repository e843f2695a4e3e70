namespace Rsn
{
    /// <summary>
    /// ＲＳＮ用の地区区分ＴＢＬです
    /// </summary>
    public abstract class CRchikukTBL
    {
        /// <summary>
        /// テーブル名
        /// </summary>
        public const string TBLNAME = "R_CHIKU_K";
        /// <summary>
        /// コード
        /// </summary>
        public const string Code = "CODE";
        /// <summary>
        /// 地区区分名
        /// </summary>
        public const string Name = "NAME";
    }
}
