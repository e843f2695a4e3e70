/*
 * IComparer for ListViewItems that compares the text of subitem m_Col with culture-aware
 * String.Compare. The result is negated for descending order.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace PellaTia
{
	/// <summary>
	/// リストビューの列の文字列で並べ替える
	/// </summary>
	public class ListViewCompare : IComparer
	{
		private int m_Col;
		private bool m_Asc;

		public ListViewCompare( int Col, bool Asc )
		{
			m_Col = Col;
			m_Asc = Asc;
		}

		public int Compare( object x, object y )
		{
			int ret = String.Compare( ((ListViewItem)x).SubItems[m_Col].Text, ((ListViewItem)y).SubItems[m_Col].Text );
			return m_Asc ? ret : -ret;
		}
	}
}
