namespace Rsn.Factor
{
	/// <summary>
	/// 格差率種別コード(列挙型)取得メソッドはCCsvKisyuHyoを参照
	/// </summary>
	public abstract class EFactorTypeName
	{
		/// <summary>
		/// ■格差率型
		/// </summary>
		public const string None		= "無し";
		/// <summary>
		/// ■格差率型
		/// </summary>
		public const string MtrxCode	= "マトリックス型(項目)";
		/// <summary>
		/// ■格差率型
		/// </summary>
		public const string MtrxNmbr	= "マトリックス型(数値)";
		/// <summary>
		/// ■格差率型
		/// </summary>
		public const string CntiQnty	= "連続量型";
		/// <summary>
		/// ■格差率型
		/// </summary>
		public const string DrctDiff	= "直接格差率型";

		public static string GetString(EFactorType type)
		{
			string name = type.ToString();

			// Reads the const whose name equals the enum member name, e.g. EFactorType.CntiQnty
			// gives "連続量型"; each member needs a const of that name.
			return typeof(EFactorTypeName).GetField(name).GetValue(new object()).ToString();
		}
	}
}
