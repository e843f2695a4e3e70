/*
 * Declares the enums and the category struct that the factor calculations share: how per-factor
 * results are combined, the fraction and rounding choices, the factor kinds, and five double
 * values, one per category.
 */
using ActiveMap.Map.MapObject;

namespace Rsn.Factor
{
	public enum ECalcType : byte
	{
		Sum = 1,		// 補正、格差の計算結果 = 要因に重み(⊿*重み)を足し合わせる
		Product = 2,	// 補正、格差の計算結果 = 要因に重み(⊿*重み)を掛け合わせる
		ByCategory = 3	// 補正、格差の計算結果 = 要因に重み(⊿*重み)を足し合わせて，カテゴリ分を掛け合わせる　計算中のみ使用　算定シートからは使用しない
	};

	public enum EFraction : byte
	{
		/// <summary>
		/// A leading zero in a C# integer literal is still decimal, so F100, F1000 and F10000 are
		/// 1, 2 and 3.
		/// </summary>
		F100 = 01,
		F1000 = 02,
		F10000 = 03
	};

	public enum EFractionFormat : byte
	{
		RoundOff = 1,	// 四捨五入
		RoundDown = 2,	// 切り捨て
		RoundUp = 3		// 切り上げ
	};

	public enum EFactorType : byte
	{
		None = 0,
		MtrxCode = 1,	// マトリクス要因(行政区または用途地域)
		MtrxNmbr = 2,	// マトリクス要因(世帯人口または就業人口)
		CntiQnty = 3,	// 連続量要因
		DrctDiff = 4	// 方向、傾斜
	};

	public enum EGairoType : byte
	{
		Base = 01,
		Other = 02
	}

	public struct SFactorCategory
	{
		public double Gairo;
		public double Trafic;
		public double Env;
		public double Gyousei;
		public double Etc;
	}


}
