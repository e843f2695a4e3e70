/*
 * A table name plus the CODE and NAME field names as string constants.
 */
namespace Rsn
{
	public abstract class CRchikukTBL
	{ 
		public const string TBLNAME = "R_CHIKU_K";

		public const string Code = "CODE";
		public const string Name = "NAME";
	}
}
