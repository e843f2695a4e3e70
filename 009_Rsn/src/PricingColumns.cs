/*
 * Table and column name constants for M_ROSEN and M_要因, so that queries and row lookups share one
 * spelling. Both classes hold only const fields and are declared abstract, so they are never
 * instantiated.
 */
namespace Rsn
{
	/// <summary>
	/// 比準計算（CPricingFactor）で使う M_ROSEN の列名
	/// </summary>
	public abstract class M_ROSEN
	{
		public const string TABLE_NAME = "M_ROSEN";

		public const string EL = "EL";
		public const string 路線価格 = "路線価格";
		public const string 新路線価 = "新路線価";
		public const string 状況類似番号 = "状況類似番号";
		public const string 総合調整格差率 = "総合調整格差率";
		public const string 総括格差率 = "総括格差率";
	}

	/// <summary>
	/// 比準計算（CPricingFactor）で使う M_要因 の列名
	/// </summary>
	public abstract class M_要因
	{
		public const string TABLE_NAME = "M_要因";

		public const string EL = "EL";
		public const string 要因項目CODE = "要因項目CODE";
		public const string 要因項目TableNo = "要因項目TableNo";
		public const string 要因条件名称 = "要因条件名称";
		public const string 要因条件項目 = "要因条件項目";
		public const string 要因条件項目CODE = "要因条件項目CODE";
		public const string 状況類似番号 = "状況類似番号";
	}
}
