namespace Rsn
{
    /// <summary>
    /// ＲＳＮ用の路線用途
    /// </summary>
    public abstract class CRRosenyoutoTBL
    {
        /// <summary>
        /// テーブル名
        /// </summary>
        public const string TBLNAME = "R_ROSENYOUTO";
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
