/*
 * Groups string constants for four table names and the field names used with them, all on an
 * abstract class whose protected constructor stops it being instantiated directly.
 */
namespace Rsn
{
	public abstract class CMChikaTBL
	{
		public const string TBLNAME = "M_CHOSA";
		/// <summary>
		/// The three further table names share the single field list below, and nothing in the code
		/// ties any field to just one of the four tables.
		/// </summary>
		public const string TBLNAME1 = "M_KOUJI1";
		public const string TBLNAME2 = "M_KOUJI2";
		public const string TBLNAME3 = "M_KOUJI3";

		public const string EL = "EL";

		public const string HyojnTakuNo = "標準地番号";
		public const string TyosaYear = "調査年";
		public const string Syozai = "所在";
		public const string Tika = "地価";
		public const string Tiseki = "地積";
		public const string Keijyo = "形状";
		public const string Riyoukouzo = "利用区分構造";
		public const string ZenmenLord = "前面道路";
		public const string Sokumen = "側面";
		public const string Kyuhaisui = "給排水";
		public const string MoyoriEki = "最寄駅距離";
		public const string Houkisei = "法規制";
		public const string Kenpeiritu = "建ぺい率_容積率";
		public const string Kuikikubun = "区域区分";
		public const string RiyoGenkyo = "利用現況";
		public const string SyuhenRiyoGenkyo = "周辺地利用現況";
		public const string Tatemono = "建物名";
		public const string Hendouritu = "変動率";
		public const string LinkCode = "LINKCODE";
		public const string Code = "CODE";

		protected CMChikaTBL()
		{
		}
	}

}
