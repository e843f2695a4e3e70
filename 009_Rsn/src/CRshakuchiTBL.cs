/*
 * A table name with the CODE, COMMENT and NAME field names as constants.
 */
namespace Rsn
{
	public abstract class CRshakuchiTBL
	{ 
		public const string TBLNAME = "R_SHAKUCHI";

		public const string Code = "CODE";
		public const string Comment = "COMMENT";
		public const string Name = "NAME";
	}
}
