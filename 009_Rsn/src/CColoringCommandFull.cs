namespace Rsn
{
	/*===================================================
	 * 色分け(全般)コマンドのサブクラス
	 *===================================================*/
	/// <summary>
	/// CColoringCommand の概要の説明です。
	/// </summary>
	public class CColoringCommandFull : CColoringCommand
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="style">[in]色分け方法</param>
		/// <param name="Obj">[in]対象オブジェクト</param>
		public CColoringCommandFull( EColoringStyle style , EColoringObj Obj )
			: base( style, Obj )
		{
		}
	}
}
