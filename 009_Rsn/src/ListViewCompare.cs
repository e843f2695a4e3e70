/*
 * Sorts list-view rows by a chosen column and defines list-view items that carry check results.
 * ListViewCompare compares two ListViewItems in one of three ways, picked by the column it was
 * built with. CheckAttr fills a row of four cells (ID text, type, JkoNo, explanation) from a data
 * reader or a DataRow and ties it to a CAMObject. Its properties read and write those cells by
 * fixed index, so every constructor must add the subitems in that order. CLogicalRsnItem only adds
 * a flag to a plain item.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using AMO = ActiveMap.Map.MapObject;

namespace Rsn
{
    /// <summary>
    /// ListViewCompareは、リストビューコントロールのソートに使います。
    /// </summary>
    public class ListViewCompare : IComparer
    {
        /// <summary>
        /// Picks the comparison mode in Compare: columns 0 to 3 compare as text, column 4 as
        /// integers, and any other value, negative ones included, compares image indexes.
        /// </summary>
        private int m_Col;	//ソートのキーとなる列を指定

        public ListViewCompare(int Col)
        {
            m_Col = Col;
        }

        //ListViewItemを連想配列に保存してソートする場合は、IComparerを実装して、
        //Compareメソッドをオーバーライドして使います。
        public int Compare(Object x, Object y)
        {
            int ret = 0;
            switch (m_Col)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    //２つのItem Indexにあるテキストを比較します。
                    ret = String.Compare(((ListViewItem)x).SubItems[m_Col].Text, ((ListViewItem)y).SubItems[m_Col].Text);
                    break;
                case 4://整数として比較
                    //２つのItem Indexにあるテキストを比較します。(整数値に変換する）
                    int ix, iy;
                    // Numeric order matters here: the texts "12" and "9" compare as "12" before
                    // "9", but as integers 12 is greater than 9, so the result is positive. If
                    // either cell fails to parse, the exception is swallowed and ret stays 0, so
                    // the pair counts as equal.
                    try
                    {
                        ix = int.Parse(((ListViewItem)x).SubItems[m_Col].Text);
                        iy = int.Parse(((ListViewItem)y).SubItems[m_Col].Text);
                        ret = ix.CompareTo(iy);
                    }
                    catch
                    {
                    }
                    break;
                // Rows are ordered by their icon: image indexes 2 and 5 give a negative result,
                // which groups items that share an icon.
                default:
                    //ListViewItemに登録しているイメージリストのindexで比較
                    try
                    {
                        int id1 = ((ListViewItem)x).ImageIndex;
                        int id2 = ((ListViewItem)y).ImageIndex;
                        ret = id1.CompareTo(id2);
                    }
                    catch
                    {
                    }
                    break;
            }
            return ret;
        }
    }
    //論理和集合作成不能リスト用のリストビューアイテム
    public class CLogicalRsnItem : ListViewItem
    {
        private bool m_bMissingBase = false;

        /// <summary>
        /// The flag starts false and is only changed through IsMissingBase.
        /// </summary>
        public CLogicalRsnItem(string Text) :
            base(Text)
        {
        }
        public bool IsMissingBase
        {
            get { return m_bMissingBase; }
            set { m_bMissingBase = value; }
        }
    }

    public class CheckAttr : ListViewItem
    {
        /// <summary>
        /// チェックアイテムのタイプ
        /// </summary>
        private CheckAttrCtgy m_CheckAttrCtgy = CheckAttrCtgy.None;
        /// <summary>
        /// 関連付けられたCAMObject対象
        /// </summary>
        private AMO.CAMObject m_AttachedAM = null;
        /// <summary>
        /// Holds a color that callers store and read back; nothing in this class sets it.
        /// </summary>
        private Color m_PrevFillColor;

        private string m_JkoAreaLinkCode;
        /// <summary>
        /// Starts true and changes only through SameJkoNo.
        /// </summary>
        private bool m_bSame = true;
        private bool m_bLogical = false;
        /// <summary>
        /// CheckAttr クラスの新しいインスタンスを初期化します。
        /// </summary>
        public CheckAttr()
        {
            m_CheckAttrCtgy = CheckAttrCtgy.None;
        }
        public CheckAttr(AMO.CAMObject am)
            : this()
        {
            m_AttachedAM = am;
        }
        public CheckAttr(AMO.CAMObject am, OleDbDataReader dr)
            : this(am)
        {
            // Reader column 1 becomes the item text, which ID returns; when it is null, Text keeps
            // its default.
            if (!dr.IsDBNull(1))
            {
                string strID = dr[1].ToString();
                Text = strID;								//ListViewItemに対するIDの設定
            }
            // Subitem index 1 is the type, index 2 is JkoNo and index 3 is the explanation; Type,
            // JkoNo and ExplainText rely on these positions.
            SubItems.Add("路線価線");

            //put JkoErr No
            if (!dr.IsDBNull(2))
            {
                SubItems.Add(dr[2].ToString());
            }
            else
            {
                SubItems.Add("未記入");
            }
            // Column 3 is read only when the reader returns more than three columns; otherwise the
            // link code gets a placeholder.
            if (dr.FieldCount > 3)
            {
                m_JkoAreaLinkCode = dr[3].ToString();
            }
            else
            {
                m_JkoAreaLinkCode = "XXXX";
            }
            //put info as default
            SubItems.Add("該当無し");
        }
        public CheckAttr(AMO.CAMObject am, DataRow row) :
                this(am)
        {
            // Unlike the reader constructor, this one does no null checks; DBNull cells become
            // empty strings through ToString, and the row must have at least four columns.
            Text = row[1].ToString();
            SubItems.Add("路線価線");
            SubItems.Add(row[2].ToString());
            m_JkoAreaLinkCode = row[3].ToString();
            //put info as default
            SubItems.Add("該当無し");
        }
        /// <summary>
        /// 関連付けられたCAMObjectを取得する
        /// </summary>
        public AMO.CAMObject AMObject
        {
            get { return m_AttachedAM; }
        }
        /// <summary>
        /// CheckAttrで選択されたデータを復帰させる場合のカラー
        /// </summary>
        public Color PrevFillColor
        {
            get { return m_PrevFillColor; }
            set { m_PrevFillColor = value; }
        }

        public string ID
        {
            get
            {
                return Text;
            }
        }

        public string JkoNo
        {
            get { return SubItems[2].Text; }
        }

        public string ExplainText
        {
            get
            {
                return SubItems[3].Text;
            }
            set
            {
                SubItems[3].Text = value;
            }
        }

        public string Type
        {
            get { return SubItems[1].Text; }
            set { SubItems[1].Text = value; }
        }

        public string JkoAreaLinkCode
        {
            get { return m_JkoAreaLinkCode; }
        }

        public bool SameJkoNo
        {
            get { return m_bSame; }
            set { m_bSame = value; }
        }
        public bool IsLogical
        {
            get { return m_bLogical; }
            set { m_bLogical = value; }
        }
        /// <summary>
        /// Writes the same cell as the ExplainText setter.
        /// </summary>
        public void SetExplainText(string strExplainText)
        {
            SubItems[3].Text = strExplainText;
        }
        public void ShowErrExplain()
        {
            switch (m_CheckAttrCtgy)
            {
                case CheckAttrCtgy.ContiErr:
                    break;
                case CheckAttrCtgy.LogicErr:
                    break;
                case CheckAttrCtgy.ContiWarning:
                    break;
                case CheckAttrCtgy.LogicWarning:
                    break;
            }
        }
    }
}
