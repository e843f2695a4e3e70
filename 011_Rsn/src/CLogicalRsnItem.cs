/*
 * Provides a list view row for logical attribute results that carries one extra flag,
 * IsMissingBase, which stays false until a caller sets it.
 */
using System.Windows.Forms;

namespace Rsn
{
    /// <summary>
    /// 論理属性の取得で使用するリストビューアイテム用クラスです。
    /// </summary>
    public class CLogicalRsnItem : ListViewItem
    {
        private bool m_bMissingBase;

        public CLogicalRsnItem(string Text)
            : base(Text)
        {
        }

        public bool IsMissingBase
        {
            get
            {
                return m_bMissingBase;
            }
            set
            {
                m_bMissingBase = value;
            }
        }
    }
}
