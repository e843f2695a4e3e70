/*
 * Pairs a stored code (ValueMember) with its label (DisplayMember) for list controls. DISPMEMBER
 * and VALUEMEMBER hold those property names, so a ComboBox can bind to them by name.
 */
using System.Windows.Forms;

namespace Rsn
{
    public class CAttDataListItem
    {
        public const string DISPMEMBER = "DisplayMember";
        public const string VALUEMEMBER = "ValueMember";
        public string m_DisplayMember;
        public string m_ValueMember;
        public CAttDataListItem(string valueMem, string dispMem)
        {
            m_DisplayMember = dispMem;
            m_ValueMember = valueMem;
        }
        public string DisplayMember
        {
            get { return m_DisplayMember; }
        }
        public string ValueMember
        {
            get { return m_ValueMember; }
        }
    }
}
