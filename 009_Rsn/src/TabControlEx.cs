/*
 * Tab control whose Selecting event also reports the previously selected tab.
 * OnSelectedIndexChanged records the index after each change, and OnSelecting wraps the standard
 * arguments with that index before raising the replacement event.
 */
using System;
using System.Windows.Forms;

namespace Rsn
{
    public class TabControlEx : TabControl
    {
        /// <summary>
        /// Starts at 0 until the first selection change.
        /// </summary>
        private int m_OldSelectedIndex;
        public delegate void TabControlCancelEventHandlerEx(object sender, TabControlCancelEventArgsEx e);  // TabControlCancelEventArgsEx を使わせるために追加します。

        public new event TabControlCancelEventHandlerEx Selecting;      // TabControlCancelEventHandler を TabControlCancelEventHandlerEx に変更する。

        public TabControlEx() {}

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            TabControlCancelEventArgsEx ex = null;
            if (Selecting != null)
            {
                // TabControlCancelEventArgs を TabControlCancelEventArgsEx に置き換えます。
                ex = new TabControlCancelEventArgsEx(
                    e.TabPage, e.TabPageIndex, e.Cancel, e.Action);

                // 直前に選択されていたタブ番号を設定します。
                ex.SetOleTabPageIndex(m_OldSelectedIndex);

                Selecting(this, ex);
            }

            if (ex != null)
            {
                // Copying Cancel back lets a handler of the new event veto the change before the
                // base class acts on e.
                e.Cancel = ex.Cancel;
            }

            base.OnSelecting(e);
        }

        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            m_OldSelectedIndex = SelectedIndex;  // TabControlCancelEventArgsEx を使わせるために追加。
        }

    }
}
