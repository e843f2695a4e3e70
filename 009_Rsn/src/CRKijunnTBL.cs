/*
 * Same shape as CRGairoTBL: a table name plus its CODE and 項目 field names.
 */
namespace Rsn
{
    public abstract class CRKijunnTBL
    { 
        public const string TBLNAME = "R_KIJUNN";
		
        public const string Code = "CODE";
        public const string koumoku = "項目";

    }
}
