namespace Rsn
{
	/// <summary>
	/// 標準宅地メモ価格データの共通定義
	/// </summary>
	public abstract class CCommonSet
	{
		/// <summary>
		/// 選定区分（メモ価格データの列「選定区分」の値）：
		/// 個人現場・路線計測・画像計測は座標を確認しない、所在図・旧所在図は標準宅地の番号で位置を決める
		/// </summary>
		public enum HyouryuKbn
		{
			KojinGenbo = 1,		// 個人現場
			LoghouKeisoku = 2,	// 路線計測
			GazouKeisoku = 3,	// 画像計測
			Syozaizu = 4,		// 所在図
			KyuSyozaizu = 5		// 旧所在図
		}
	}
}
