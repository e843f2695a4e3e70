/*
 * A table name and two field names as constants, following the CRGairoTBL layout.
 */
namespace Rsn
{
	public abstract class CRRosenyoutoTBL
	{ 
		public const string TBLNAME = "R_ROSENYOUTO";
		
		public const string Code = "CODE";
		public const string koumoku = "項目";

	}
}
