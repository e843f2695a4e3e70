/*
 * Defines the table name and field names for a record that holds three repeated groups of fields.
 */
namespace Rsn
{
	public abstract class CMSouzokuTBL
	{
		public const string TBLNAME = "M_SOUZOKU";

		public const string EL = "EL";
        public const string Scode = "S_CODE";
        public const string Zcode = "Z_CODE";
		public const string LinkNo = "LINKNO";
		public const string RosenK1 = "ROSEN_K";
		public const string Shakuchi1 = "SHAKUCHI";
		public const string ChikakuK1 = "CHIKU_K";
        public const string Comment = "COMMENT";

		/// <summary>
		/// Member suffixes run one ahead of the string suffixes: RosenK2 is ROSEN_K_1 and RosenK3
		/// is ROSEN_K_2, while RosenK1 has no suffix.
		/// </summary>
		public const string RosenK2 = "ROSEN_K_1";
		public const string Shakuchi2 = "SHAKUCHI_1";
		public const string ChikakuK2 = "CHIKU_K_1";

		public const string RosenK3 = "ROSEN_K_2";
		public const string Shakuchi3 = "SHAKUCHI_2";
		public const string ChikakuK3 = "CHIKU_K_2";

		protected CMSouzokuTBL()
		{
		}
	}

}
