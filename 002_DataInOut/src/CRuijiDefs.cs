/*
 * Keyed store of CRuijiData objects on a hashtable-backed DictionaryBase; the indexer reads back
 * with an as-cast, so a missing key or a value of another type yields null rather than an
 * exception.
 */
using System.Collections.Generic;

namespace Data_In_Out
{
    public class CRuijiDefs : System.Collections.DictionaryBase
    {
        // R
        public CRuijiDefs()
        {
        }


        public CRuijiData this[string key]
        {
            get
            {
                return this.Dictionary[key] as CRuijiData;
            }
            set
            {
                this.Dictionary[key] = value;
            }
        }


        public System.Collections.ICollection Values
        {
            get
            {
                return this.Dictionary.Values;
            }
        }


    }
}
