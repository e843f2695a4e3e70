/*
 * Keeps ArrayList values under string keys in a DictionaryBase hashtable; the indexer returns null
 * when a key is missing or its value is not an ArrayList.
 */
using System.Collections;

namespace Data_In_Out
{
	public class CRosenSyms : DictionaryBase
	{
		public CRosenSyms()
		{
		}

        public ArrayList this[ string key ]
        {
            get
            {
                return( Dictionary[key] as ArrayList );
            }
            set
            {
                Dictionary[key] = value;
            }
        }

        public void Remove( string key )
        {
            Dictionary.Remove( key );
        }

        public ICollection Values
        {
            get
            {
                return( Dictionary.Values );
            }
        }
	}
}
