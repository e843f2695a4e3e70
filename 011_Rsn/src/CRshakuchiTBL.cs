namespace Rsn {
    /// <summary>
    /// ＲＳＮ用の借地権割合テーブルです
    /// </summary>
    public abstract class CRshakuchiTBL
    {
        /// <summary>
        /// テーブル名
        /// </summary>
        public const string TBLNAME = "R_SHAKUCHI";
        /// <summary>
        /// コード
        /// </summary>
        public const string Code = "CODE";
        /// <summary>
        /// コメント
        /// </summary>
        public const string Comment = "COMMENT";
        /// <summary>
        /// 名称
        /// </summary>
        public const string Name = "NAME"; 
    }
}
