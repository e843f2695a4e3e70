/*
 * Names one table and its fields as constants; because they are const, each value is copied into
 * calling code at compile time, so any caller must be rebuilt after a value changes.
 */
namespace Rsn
{
	public abstract class CMHyojnTBL
	{
		public const string TBLNAME = "M_HYOJN";

		public const string EL = "EL";

		/// <summary>
		/// Same member name as CMChikaTBL.HyojnTakuNo, but the string is different.
		/// </summary>
		public const string HyojnTakuNo = "標準宅地番号";
		public const string KijnTakuFlg = "基準宅地FLG";
		public const string Jyuusyo = "住所";
		public const string Tikukubun = "地区区分";
		public const string Price = "価格";

		public const string JitenFlg = "時点修正率FLG";
		public const string Jiten1 = "時点修正率1";
		public const string Jiten2 = "時点修正率2";
		public const string Jiten3 = "時点修正率3";

		public const string RuijiNo = "状況類似番号";
		public const string JitenPrice1 = "時点修正1価格";
		public const string JitenPrice2 = "時点修正2価格";
		public const string JitenPrice3 = "時点修正3価格";

		public const string LinkCode = "LINKCODE";
		public const string Code = "CODE";

		protected CMHyojnTBL()
		{
		}
	}

}
