/*
 * A plain Hashtable subclass; reading a missing key gives null.
 */
using System.Collections;

namespace RosenInstall
{
	/// <summary>
	/// 文字列キーの連想配列（無いキーはnullを返す）
	/// </summary>
	public class CDictionary : Hashtable
	{
		public CDictionary()
		{
		}
	}
}
