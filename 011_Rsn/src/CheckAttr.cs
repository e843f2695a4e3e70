/*
 * Defines a list view row for one attribute-check entry, tied to a map figure. The DataReader and
 * DataRow constructors both build four cells: the id from field 1, a fixed type text, the number
 * from field 2, and a status that starts as a fixed text. Field 3 is kept as a link code. The
 * properties then read or overwrite those cells by index, beside flags and a saved fill colour set
 * by callers.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using ActiveMap.Map.MapObject;
using Rsn.UIForm;

namespace Rsn
{
    public class CheckAttr: ListViewItem
    {
        private CheckAttrCtgy m_CheckAttrCtgy;  // 属性チェック項目カテゴリ
        private CAMObject m_AttachedAM;         // 編集図形
        private Color m_PrevFillColor;          // 前回の塗り色
        private String m_JkoAreaLinkCode;       // 状況類似リンク
        private bool m_bLogical;
        /// <summary>
        /// Starts true; callers clear it through SameJkoNo.
        /// </summary>
        private bool m_bSame = true;            // 異なる地域の属性が見つかった

        public CheckAttr()
            : base()
        {
            // Every other constructor chains to this one, so each item's category starts as None.
            m_CheckAttrCtgy = CheckAttrCtgy.None;
        }

        /// <summary>
        /// CAMObjectから属性チェックアイテムを生成します。
        /// </summary>
        /// <param name="am"></param>
        public CheckAttr(CAMObject am)
            : this()
        {
            m_AttachedAM = am;
        }

        /// <summary>
        /// CAMObjectとDataRowから属性チェックアイテムを生成します。
        /// </summary>
        /// <param name="am">対象CAMObject</param>
        /// <param name="dr">参照するDataRere</param>
        public CheckAttr(CAMObject am, System.Data.OleDb.OleDbDataReader dr)
            : this(am)
        {

            // A null id leaves Text empty, but the three sub-items are still added, so the indexes
            // the properties use stay valid.
            if (!dr.IsDBNull(1))
            {
                String strValue = dr[1].ToString();
                this.Text = strValue;
            }

            // 分類
            SubItems.Add("路線価線");

            // 路線番号
            if (!dr.IsDBNull(2))
            {
                SubItems.Add((dr[2].ToString()));
            }
            else
            {
                SubItems.Add("未記入");
            }

            // A reader with three or fewer fields stores the fixed placeholder link code instead
            // of reading field 3.
            if (dr.FieldCount > 3)
            {
                m_JkoAreaLinkCode = dr[3].ToString();
            }
            else
            {
                m_JkoAreaLinkCode = "XXXX";
            }

            // 状況
            SubItems.Add("該当無し");

        }

        public CheckAttr(CAMObject am, DataRow row)
            : this(am)
        {
            // Unlike the reader constructor, this one does no null checks: a DBNull value becomes
            // an empty string through ToString, and the row needs at least four columns.
            Text = row[1].ToString();

            // 分類
            SubItems.Add("路線価線");

            // 路線番号
            SubItems.Add((row[2].ToString()));
            m_JkoAreaLinkCode =  row[3].ToString();

            // 状況
            SubItems.Add("該当無し");
        }

        public CAMObject AMObject
        {
            get
            {
                return m_AttachedAM;
            }
        }

        public Color PrevFillColor
        {
            get
            {
                return m_PrevFillColor;
            }
            set
            {
                m_PrevFillColor = value;
            }
        }

        /// <summary>
        /// 設定対象IDを返します。
        /// </summary>
        public String ID
        {
            get
            {
                return Text;
            }
        }

        /// <summary>
        /// 路線番号を返します。
        /// </summary>
        public String JkoNo
        {
            get
            {
                // In a ListViewItem, SubItems[0] mirrors Text, so index 2 is the number cell added
                // second by the constructors, and index 3 is the status.
                return SubItems[2].Text;
            }
        }

        /// <summary>
        /// 状況説明項目
        /// </summary>
        public String ExplainText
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

        public String Type
        {
            get
            {
                return SubItems[1].Text;
            }
            set
            {
                SubItems[1].Text = value;
            }
        }

        public String JkoAreaLinkCode
        {
            get
            {
                return m_JkoAreaLinkCode;
            }
        }

        public bool SameJkoNo
        {
            get
            {
                return m_bSame;
            }
            set
            {
                m_bSame = value;
            }
        }

        public bool IsLogical
        {
            get
            {
                return m_bLogical;
            }
            set
            {
                m_bLogical = value;
            }
        }

        /// <summary>
        /// 状況欄を設定します。
        /// </summary>
        /// <param name="strExplainText">設定文字列</param>
        public void SetExplainText(String strExplainText)
        {
            // This writes the same cell as the ExplainText setter.
            SubItems[3].Text = strExplainText;
        }

        /// <summary>
        /// エラー表内容説明表示
        /// </summary>
        public void ShowErrExplain()
        {
            switch( m_CheckAttrCtgy )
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
