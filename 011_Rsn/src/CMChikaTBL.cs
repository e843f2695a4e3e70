namespace Rsn
{
    /// <summary>
    /// Names of the four mesh-unit survey tables and of the columns read from them. The constants
    /// hold the database names themselves, mostly Japanese, so changing a string changes which
    /// column is queried, while renaming a constant does not. The column constants are not split by
    /// table, so this class does not say which of M_CHOSA and M_KOUJI1 to M_KOUJI3 carries each
    /// one. HyojnTakuNo here is 標準地番号, not the 標準宅地番号 used under the same name in CMHyojnTBL.
    /// </summary>
    public abstract class CMChikaTBL
    {
        /// <summary>
        /// メッシュ単位地価公示状況調査地価情報ファイルのテーブル名
        /// </summary>
        public const string TBLNAME = "M_CHOSA";
        /// <summary>
        /// メッシュ単位工事石絲状況調査地価情報ファイルのテーブル名
        /// </summary>
        public const string TBLNAME1 = "M_KOUJI1";
        /// <summary>
        /// メッシュ単位工事石絲状況調査地価情報ファイル(変動率ポリゴン）のテーブル名
        /// </summary>
        public const string TBLNAME2 = "M_KOUJI2";
        /// <summary>
        /// メッシュ単位工事石絲状況調査地価情報ファイル(行政界分割ポリゴン）のテーブル名
        /// </summary>
        public const string TBLNAME3 = "M_KOUJI3";
        /// <summary>
        /// 外周線
        /// </summary>
        public const string EL = "EL";
        /// <summary>
        /// 標準地番号
        /// </summary>
        public const string HyojnTakuNo = "標準地番号";
        /// <summary>
        /// 調査年
        /// </summary>
        public const string TyosaYear = "調査年";
        /// <summary>
        ///所在
        /// </summary>
        public const string Syozai = "所在";
        /// <summary>
        /// 地価
        /// </summary>
        public const string Tika = "地価";
        /// <summary>
        /// 地積
        /// </summary>
        public const string Tiseki = "地積";
        /// <summary>
        /// 形状
        /// </summary>
        public const string Keijyo = "形状";
        /// <summary>
        /// 利用区分構造
        /// </summary>
        public const string Riyoukouzo = "利用区分構造";
        /// <summary>
        /// 前面道路
        /// </summary>
        public const string ZenmenLord = "前面道路";
        /// <summary>
        /// 側面
        /// </summary>
        public const string Sokumen = "側面";
        /// <summary>
        ///　給排水
        /// </summary>
        public const string Kyuhaisui = "給排水";
        /// <summary>
        /// 最寄駅距離
        /// </summary>
        public const string MoyoriEki = "最寄駅距離";
        /// <summary>
        /// 法規制  
        /// </summary>
        public const string Houkisei = "法規制";
        /// <summary>
        /// 建ぺい率_容積率   
        /// </summary>
        public const string Kenpeiritu = "建ぺい率_容積率";
        /// <summary>
        /// 区域区分
        /// </summary>
        public const string Kuikikubun = "区域区分";
        /// <summary>
        /// 利用現況
        /// </summary>
        public const string RiyoGenkyo = "利用現況";
        /// <summary>
        /// 周辺地利用現況
        /// </summary>
        public const string SyuhenRiyoGenkyo = "周辺地利用現況";
        /// <summary>
        /// 建物名
        /// </summary>
        public const string Tatemono = "建物名";
        /// <summary>
        /// 変動率
        /// </summary>
        public const string Hendouritu = "変動率";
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
