/*
 * Compares two ListViewItem rows by the column chosen at construction, for use as a list view
 * sorter. Columns 0 to 3 compare as text, column 4 as integers, and any other index by image
 * index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Rsn
{
    public class ListViewCompare : System.Collections.IComparer
	{
        private int m_Col;                         // ソートする列

        // クラスを初期化して、ソートがされる情報を含んでいる行のセットを取出す
        public ListViewCompare(int Col)
		{
            m_Col = Col;
		}

        // 二つの項目を比較して、および最初の文字列が2番目の文字列の下にソートされるかどうか
        // それらが等しいかどうかを決定する integere を戻す
        // -1：最初の文字列は、2番目の文字列の前に表示する必要がある
        // 	1：2番目の文字列は、最初の文字列の前に表示する必要がある
        // 0：等しい
        public int Compare(object x, object y)
        {
            // This stays 0 when parsing fails, so a row whose column 4 text is not numeric counts
            // as equal to the other row.
            int returnVal  = 0;  // 比較の返信が結果をさせました

            // 次に、アイテムが数字として比較されるかどうかを決定する
            switch (m_Col)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    // 比較、アイテム
                    returnVal = String.Compare(((ListViewItem )x).SubItems[m_Col].Text,
                                                ((ListViewItem )y).SubItems[m_Col].Text);
                    break;
                case 4:
                    // 比較、アイテム
                    int a, b;

                    try
                    {
                        // For example, "12" and "9" give 12.CompareTo(9) = 1, so 9 sorts first,
                        // where a text comparison would put "12" first.
                        a = Int32.Parse(((ListViewItem)x).SubItems[m_Col].Text);
                        b = Int32.Parse(((ListViewItem)y).SubItems[m_Col].Text);

                        returnVal = a.CompareTo(b);
                    }
                    catch
                    {
                    }
                    break;
                default:
                    // 比較、アイテム
                    try
                    {
                        // Negative column values also fall here; ImageIndex is -1 for rows without
                        // an image, so those rows sort first.
                        int imageX = ((ListViewItem)x).ImageIndex;
                        int imageY = ((ListViewItem)y).ImageIndex;
                        returnVal = imageX.CompareTo(imageY);
                    }
                    catch
                    {
                    }
                    break;
            }
            return returnVal;

        }

    }

}
