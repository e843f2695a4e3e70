/*
 * Lists the table name and field names as string constants, including two short constants, LTP and
 * EL, alongside the named fields.
 */
namespace Rsn
{
	public abstract class CMRuijiTBL
	{
		public const string TBLNAME = "M_RUIJI";

		public const string LTP = "LTP";
		public const string EL = "EL";

		public const string JkoNo = "JkoNo";
		public const string Youto = "用途地域";
		public const string Jiten1 = "時点修正率1";
		public const string Jiten2 = "時点修正率2";
		public const string Jiten3 = "時点修正率3";
		public const string GairoNo = "主要街路路線番号";
		public const string JitenFlg = "時点修正率FLG";
		/// <summary>
		/// These two values equal LinkCode and Code in the other CM classes.
		/// </summary>
		public const string LinkCode = "LINKCODE";
		public const string Code = "CODE";

		protected CMRuijiTBL()
		{
		}
	}

}
