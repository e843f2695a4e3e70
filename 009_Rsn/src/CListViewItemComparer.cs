/*
 * Orders ListView items by the text of one subitem column, compared as string, integer or double,
 * ascending or descending. Assigning the column that is already selected flips the order, so
 * setting Column to the clicked column on each header click toggles the sort. When ColumnModes has
 * an entry for that column, Compare uses it and also stores it in Mode.
 */
using System;
using System.Collections.Generic;

using System.Collections;
using System.Windows.Forms;

namespace Rsn
{
    public class CListViewItemComparer : IComparer
    {
        private int m_Column;
        public int Column
        {
            get { return m_Column; }
            set
            {
                // Only Ascending and Descending flip; None stays None. The constructors assign the
                // field directly, so they never toggle.
                if (m_Column == value)
                {
                    //同じ列の時は比較を反転する
                    if (m_Order == SortOrder.Ascending)
                        m_Order = SortOrder.Descending;
                    else if (m_Order == SortOrder.Descending)
                        m_Order = SortOrder.Ascending;
                }

                m_Column = value;
            }
        }
        private SortOrder m_Order;
        public SortOrder Order
        {
            get { return m_Order; }
            set { m_Order = value; }
        }

        public enum ComparerMode
        {
            String,
            Integer,
            Double,
        }
        private ComparerMode m_Mode;
        public ComparerMode Mode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }

        /// <summary>
        /// Modes are indexed by column number; a column past the end of the array keeps the current
        /// Mode.
        /// </summary>
        private ComparerMode[] m_ColumnModes;
        public ComparerMode[] ColumnModes
        {
            set
            {
                m_ColumnModes = value;
            }
        }

        //Allow efficient calls of Compare()
        public CListViewItemComparer(int col, SortOrder ord, ComparerMode cmod)
        {
            m_Column = col;
            m_Order = ord;
            m_Mode = cmod;
        }

        //Mainly for ListViewItemSorter=...
        public CListViewItemComparer()
        {
            m_Column = 0;
            m_Order = SortOrder.Ascending;
            m_Mode = ComparerMode.String;
        }

        public int Compare(object x, object y)
        {
            int result = 0;

            double val1, val2;

            System.Windows.Forms.ListViewItem itemx = (System.Windows.Forms.ListViewItem)x;
            System.Windows.Forms.ListViewItem itemy = (System.Windows.Forms.ListViewItem)y;

            if (m_ColumnModes != null && m_ColumnModes.Length > m_Column)
            {
                m_Mode = m_ColumnModes[m_Column];
            }

            switch (m_Mode)
            {
                case ComparerMode.String:
                    // String.Compare here is culture-sensitive and character by character, so 10
                    // sorts before 9.
                    result = String.Compare(itemx.SubItems[m_Column].Text, itemy.SubItems[m_Column].Text);
                    break;
                case ComparerMode.Integer:
                    // Empty text counts as 0; any other text must parse as an int or Compare
                    // throws.
                    if (string.IsNullOrEmpty(itemx.SubItems[m_Column].Text))
                    {
                        val1 = 0;
                    }
                    else
                    {
                        val1 = int.Parse(itemx.SubItems[m_Column].Text);
                    }
                    if (string.IsNullOrEmpty(itemy.SubItems[m_Column].Text))
                    {
                        val2 = 0;
                    }
                    else
                    {
                        val2 = int.Parse(itemy.SubItems[m_Column].Text);
                    }
                    // The result is the difference, not just its sign: 12 against 5 gives 7, so 12
                    // sorts after 5, while string mode puts 12 first.
                    result = (int)val1 - (int)val2;
                    break;
                case ComparerMode.Double:
                    if (string.IsNullOrEmpty(itemx.SubItems[m_Column].Text))
                    {
                        val1 = 0;
                    }
                    else
                    {
                        val1 = double.Parse(itemx.SubItems[m_Column].Text);
                    }
                    if (string.IsNullOrEmpty(itemy.SubItems[m_Column].Text))
                    {
                        val2 = 0;
                    }
                    else
                    {
                        val2 = double.Parse(itemy.SubItems[m_Column].Text);
                    }
                    // Only the sign of the difference is kept, so 2.5 against 2.25 gives 1.
                    double dblTemp = val1 - val2;
                    if (dblTemp > 0)
                    {
                        result = 1;
                    }
                    else if (dblTemp < 0)
                    {
                        result = -1;
                    }
                    else
                    {
                        result = 0;
                    }
                    break;
                default:
                    break;
            }

            // Descending negates the result, and None makes every pair compare equal.
            if (m_Order == SortOrder.Descending)
                result = -result;
            else if (m_Order == SortOrder.None)
                return 0;

            return result;
        }
    }
}
