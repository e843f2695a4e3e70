/*
 * Holds this table's name and its field names as const strings, on an abstract class that has only
 * a protected constructor.
 */
namespace Rsn
{
	public abstract class CMRsnTBL
	{
		public const string TBLNAME = "M_ROSEN";

		public const string EL = "EL";

		public const string ZName = "ZNAME";
		public const string RsnNum = "路線番号";
		public const string GairoFlg = "主要街路FLG";
		public const string RsnPrice = "路線価格";
		public const string Youto = "用途区分";
		/// <summary>
		/// Each rate constant below is followed by its matching price field, numbered 1 to 3, and
		/// the same rate strings also appear in CMHyojnTBL and CMRuijiTBL.
		/// </summary>
		public const string JitenFlg = "時点修正率FLG";
		public const string Jiten1 = "時点修正率1";
		public const string Jiten1Price = "時点修正1価格";
		public const string Jiten2 = "時点修正率2";
		public const string Jiten2Price = "時点修正2価格";
		public const string Jiten3 = "時点修正率3";
		public const string Jiten3Price = "時点修正3価格";
		public const string RuijiNum = "状況類似番号";
		public const string SouKakusa = "総括格差率";
		public const string NewRsnPrice = "新路線価";
		public const string TyoseiKakusa = "総合調整格差率";
		public const string LinkCode = "LINKCODE";
		public const string Code = "CODE";

		protected CMRsnTBL()
		{
		}
	}

}
