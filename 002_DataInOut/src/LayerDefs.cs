namespace Data_In_Out
{
	// 路線価のレイヤ番号(14)の各呼び名
	public enum LAYER_NO : short { ROSEN_LINE = 14 }
	public enum CAttType : short { Rosenka = 14 }
	public class CLayerDataInOut
	{
		public enum LayerNameInTypeCode : short { rosen = 14 }
	}
	public static class DataType
	{
		public const int ROAD_LINE = 14;	// 路線価レイヤ
		public const int RSCGROUP = 1;		// グループ要素の種類：線
		public const int TEXTGROUP = 5;		// グループ要素の種類：文字
	}

	// シェープの種類（Null Shape）
	public enum SHP_TYPE_POINT { Null = 0 }

	// DBFのYOUTO（用途地域）の値
	public enum YoutoType
	{
		area_lr1 = 1,		// 第一種低層住居専用地域
		area_lr2,			// 第二種低層住居専用地域
		area_mr1,			// 第一種中高層住居専用地域
		area_mr2,			// 第二種中高層住居専用地域
		area_hr1,			// 第一種住居地域
		area_hr2,			// 第二種住居地域
		area_h,				// 準住居地域
		area_c,				// 近隣商業地域
		area_ba,			// 商業地域
		area_i1,			// 準工業地域
		area_i2,			// 工業地域
		area_ib,			// 工業専用地域
		area_ra1,
		area_rb2,
		area_ra0,
		area_rz0,
		area_s121062,
		area_s1210621,
		area_s210662,
		area_hukuro,
	}
}
