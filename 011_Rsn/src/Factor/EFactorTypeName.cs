/*
 * Maps each factor type to its Japanese display name by matching field names.
 */
namespace Rsn.Factor {
	/// <summary>
	/// EFactorTypeName の概要の説明です。
	/// </summary>
	public abstract class EFactorTypeName {
		public const string None = "無し";
		public const string MtrxCode = "マトリックス型(項目)";
		public const string MtrxNmbr = "マトリックス型(数値)";
		public const string CntiQnty = "連続量型";
		public const string DrctDiff = "直接格差率型";
		//
		public static string GetString(EFactorType type) {

			// The enum value's name must equal a constant here; GetValue ignores its instance
			// argument for static fields.
			System.Reflection.FieldInfo field = typeof(EFactorTypeName).GetField(type.ToString());
			return field.GetValue(new object()).ToString();
		}
	}
}
