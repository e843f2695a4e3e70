namespace Rsn
{
	/// <summary>
	/// 塗りつぶしエグゼキュータ（完全版）クラスです。
	/// </summary>
	public class CColoringCommandFull : CColoringCommand
	{

		/// <summary>
		/// コンストラクタです。
		/// </summary>
        /// <param name="style">塗りつぶしスタイル</param>
        /// <param name="Obj">塗りつぶし対象</param>
		public CColoringCommandFull(EColoringStyle style, EColoringObj Obj)
            : base(style, Obj)
		{
		}

	}
}
