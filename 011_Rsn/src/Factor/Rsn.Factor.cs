/*
 * Picks one factor table from a fresh DSFactor data set according to the factor type given to the
 * constructor, and pairs it with a caption obtained for that type. Type and Caption are fixed at
 * construction. ListTable can later be swapped for another table through FillListTable.
 */
using System;

namespace Rsn.Factor
{
	public class CEachFactorList
	{
        private System.Data.DataTable m_ListTable;
        private EFactorType m_type;
        private string m_Caption = "";

        public CEachFactorList(EFactorType type)
        {
            DSFactor ds = new DSFactor();

            // Only these four types select a table. Any other EFactorType leaves m_ListTable null
            // until FillListTable is called, but Type and Caption are still set.
            switch (type)
            {
                case EFactorType.MtrxCode:
                    this.m_ListTable = ds.M_要因コード;
                    break;
                case EFactorType.MtrxNmbr:
                    this.m_ListTable = ds.M_要因数値;
                    break;
                case EFactorType.CntiQnty:
                    this.m_ListTable = ds.M_要因計算;
                    break;
                case EFactorType.DrctDiff:
                    this.m_ListTable = ds.M_直接格差率;
                    break;
            }

            this.m_type = type;

            this.m_Caption = EFactorTypeName.GetString(type);
        }

        public System.Data.DataTable ListTable
        {
            get
            {
                return this.m_ListTable;
            }
        }

        public EFactorType Type
        {
            get
            {
                return this.m_type;
            }
        }
       
        public string Caption { 
            get {                
                return this.m_Caption; 
            } 
        }

        /// <summary>
        /// Replaces only the table reference. Type and Caption keep the values from the
        /// constructor, so the new table should match the type given there.
        /// </summary>
        public void FillListTable(System.Data.DataTable tbl)
        {
            this.m_ListTable = tbl;
        }
	}
}
