/*
 * Typed dictionary of CRosenData keyed by route number; the getter returns null for a missing key,
 * as the underlying Hashtable does. CRosenSym is a plain record of a symbol's key, position and
 * use flag.
 */
using System.Collections;

namespace Data_In_Out
{
	/// <summary>
	/// 路線番号をキーにCRosenDataを保持するコレクション
	/// </summary>
	public class CRosenDefs : DictionaryBase
	{
		public CRosenData this[string key]
		{
			get { return this.Dictionary[key] as CRosenData; }
			set { this.Dictionary[key] = value; }
		}
		public ICollection Values
		{
			get { return this.Dictionary.Values; }
		}
	}

	/// <summary>
	/// 路線価記号（矢印）の位置。X,Yはシェープの座標を入れ替えて保持する
	/// </summary>
	public class CRosenSym
	{
		public string KeyName;
		public double X;
		public double Y;
		public bool UseFlg;
	}
}
