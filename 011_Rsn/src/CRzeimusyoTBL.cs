namespace Rsn
{
    /// <summary>
    /// ＲＳＮ用宅地センター税務署コード変換テーブルです
    /// </summary>
    public abstract class CRzeimusyoTBL
    {
        /// <summary>
        /// テーブル名
        /// </summary>
        public const string TBLNAME = "R_ZEIMUSYO";
        /// <summary>
        /// 局コード
        /// </summary>
        public const string AreaCode = "AREACODE";
        /// <summary>
        /// 署コード
        /// </summary>
        public const string Code = "CODE"; 
        /// <summary>
        /// 税務署名
        /// </summary>
        public const string Name = "NAME";
        /// <summary>
        /// 国税局名
        /// </summary>
        public const string KokuZeiKyoku = "国税局";
    }
}
