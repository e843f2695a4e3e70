/*
 * Selecting event arguments that also carry the index of the tab selected before the change, which
 * TabControlEx fills in through the internal setter.
 */
namespace Rsn
{
    public class TabControlCancelEventArgsEx : System.Windows.Forms.TabControlCancelEventArgs
    {
        private int m_OldTabPageIndex;

        public TabControlCancelEventArgsEx(
            System.Windows.Forms.TabPage tabPage,
            int tabPageIndex,
            bool cancel,
            System.Windows.Forms.TabControlAction action) : base(tabPage, tabPageIndex, cancel, action) {
        }

        public int OldTabPageIndex
        {
            get{
                return m_OldTabPageIndex;
            }
        }
        internal void SetOleTabPageIndex(int n)
        {
            m_OldTabPageIndex = n;
        }
    }
}
