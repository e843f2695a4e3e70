/*
 * Holds setup items in the order they were added and derives city-code lists from them. The
 * indexer returns the first item whose RsnCityCode matches, or null. Each of the three list
 * builders looks only at items with IsInstTown set and filters them by MapInstType. It collects
 * codes in first-seen order and uses a Hashtable so that a code met again in a later item is
 * skipped.
 */
namespace RosenInstall
{
	using System.Collections;

	/// <summary>
	/// CSetupItems の概要の説明です。
	/// </summary>
	public class CSetupItems:CollectionBase
	{
		///	市区町村インストール情報取得クラスのコンストラクタ
		public CSetupItems()
		{
        }

		/// <summary>市区町村コードでアクセスするプロパティ</summary>
		/// <param name="RsnCityCode">市区町村コード</param>
		/// <value>市区町村インストール情報</value>
		public CSetupItem this[string RsnCityCode]
		{
			// This is a linear scan, so when two items share a code only the earliest added one is
			// reachable.
			get{
				CSetupItem ret;
				for( int i = 0; i < this.Count; i++ )
				{
					ret = (CSetupItem)this.List[i];
					if( ret.RsnCityCode == RsnCityCode )
					{
						return ret;
					}
				}
				return null;
			}
		}

		/// <summary>要素を追加する</summary>
		/// <param name="item">追加する市区町村インストール情報</param>
		public void Add( CSetupItem item )
		{
			List.Add( item );
		}

		/// <summary>アンインストールデータリストを作る</summary>
		/// <returns>アンインストール対象リスト</returns>
		public ArrayList GetUnInstallList()
		{
			CSetupItem item;
			Hashtable ht = new Hashtable();
			ArrayList list = new ArrayList();

			for( int i = 0; i < this.Count; i++ )
			{
				item = (CSetupItem)this.List[i];
				// Only RemoveSubstitute items give codes to remove. For example, items with
				// UnInstCityCodes {A,B} and {B,C} yield A, B, C.
				if( ( item.IsInstTown ) && ( item.MapInstType == MapInstType.RemoveSubstitute ) )
				{
					foreach( string code in item.UnInstCityCodes )
					{
						if( ht.ContainsKey( code ) )
						{
							continue;
						}
						else
						{
							list.Add( code );
							ht.Add( code, code );
						}
					}
				}
			}
			return list;
		}
		/// <summary>市区町村MDB再記録するリストを作成します。</summary>
		/// <returns>再記録対象リスト</returns>
		public ArrayList GetWriteInstTownList()
		{
			CSetupItem item;
			Hashtable ht = new Hashtable();
			ArrayList list = new ArrayList();

			for( int i = 0; i < this.Count; i++ )
			{
				item = (CSetupItem)this.List[i];
				if( item.IsInstTown )
				{
					// Normal items are left out here, unlike in GetInstallList. Any other
					// MapInstType value matches no case and adds nothing.
					switch( item.MapInstType )
					{
						case MapInstType.Substitute:
						case MapInstType.RemoveSubstitute:
						foreach( string code in item.InstCityCodes )
							{
								if( ht.ContainsKey( code ) )
								{
									continue;
								}
								else
								{
									list.Add( code );
									ht.Add( code, code );
								}
							}
						break;
					}
				}
			}
			return list;
		}

        /// <summary>インストールするデータリストを作る</summary>
        /// <returns>インストール対象リスト</returns>
        public ArrayList GetInstallList()
        {
            CSetupItem item;
            Hashtable ht = new Hashtable();
            ArrayList list = new ArrayList();

            for (int i = 0; i < this.Count; i++)
            {
                item = (CSetupItem)this.List[i];
                if (item.IsInstTown)
                {
                    // Normal, Substitute and RemoveSubstitute all add their InstCityCodes. An item
                    // whose MapInstType is none of these is skipped.
                    switch (item.MapInstType)
                    {
                        case MapInstType.Normal:
                        case MapInstType.Substitute:
                        case MapInstType.RemoveSubstitute:
                            foreach (string code in item.InstCityCodes)
                            {
                                if (ht.ContainsKey(code))
                                {
                                    continue;
                                }
                                else
                                {
                                    list.Add(code);
                                    ht.Add(code, code);
                                }
                            }
                            break;
                    }
                }
            }
            return list;
        }
    }
}
