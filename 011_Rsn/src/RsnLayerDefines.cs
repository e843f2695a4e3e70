namespace Rsn
{
	/// <summary>
	/// 属性レイヤの番号（CRsnCommon.GetLayerNo と同じ値）
	/// </summary>
	public enum ERsnLayer
	{
		Rosen = 14,		// 路線価
		Hyojn = 15,		// 標準宅地
		Chosa = 17,		// 地価調査 (M_CHOSA)
		Tanpo = 18,		// 地価公示 (M_KOUJI)
		Souzoku = 30	// 相続税
	}

	/// <summary>
	/// M_ROSEN.主要街路FLG の値（'1' 主要街路、'2' それ以外）
	/// </summary>
	public enum MainGairoFlg
	{
		Selected = 1,
		UnSelected = 2
	}
}
