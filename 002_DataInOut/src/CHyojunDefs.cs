/*
 * Keeps CHyojunData objects in a string-keyed DictionaryBase; the indexer reads with as, so a
 * missing key or a value of another type gives null.
 */
using System.Collections;

namespace Data_In_Out
{
	/// <summary>
	/// コレクションのスーパークラスであるDictionaryBaseから継承したコレクションクラスを定義しています
	/// </summary>
	public class CHyojunDefs: DictionaryBase
	{
		public CHyojunDefs()
		{
		}
		//CHyojunDataの実体を文字検索で操作できるようにする
		public CHyojunData this[string key]
		{
			get { return this.Dictionary[key] as CHyojunData; }
			set { this.Dictionary[key] = value; }
		}
		public ICollection Values
		{
			get { return this.Dictionary.Values; }
		}
	}
}
