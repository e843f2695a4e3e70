/*
 * A table name and four field names; the abstract class has only its implicit protected
 * constructor.
 */
namespace Rsn
{
	public abstract class CRzeimusyoTBL
	{ 
		public const string TBLNAME = "R_ZEIMUSYO";

		public const string AreaCode = "AREACODE";
		public const string Code = "CODE";
		public const string Name = "NAME";
		public const string KokuZeiKyoku = "国税局";
	}



}
