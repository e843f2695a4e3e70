/*
 * Holds the table name with a CODE field, three numbered Kikan fields and a FLG field as
 * constants.
 */
namespace Rsn
{
	public abstract class CRSyuuseirituTBL
	{ 
		public const string TBLNAME = "R_SYUUSEIRITU";

		public const string Code = "CODE";
		public const string Kikan1 = "期間１";
		public const string Kikan2 = "期間2";
		public const string Kikan3 = "期間3";
		public const string Flg = "FLG";
	}
}
