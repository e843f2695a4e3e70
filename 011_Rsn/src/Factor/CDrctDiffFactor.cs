/*
 * Holds a rate table whose rows pair a code, an item text and a direct gap rate, and serves it as
 * a price-forming factor. The second constructor fills the factor's base information from a master
 * row. Later calls read the table's rows: they look up rates by code or item, turn an item into a
 * code, or let the user pick an item in a dialog. The table can be loaded from and written to
 * separated text. Column changes and grid focus loss are routed through the base table's handlers.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Rsn.UIForm;


namespace Rsn.Factor
{
	/// <summary>
	/// 直接格差率格差率テーブルの実装
	/// </summary>
	public class CDrctDiffFactor : DSFactor.直接格差率DataTable,IFactor
    {
        #region メンバ変数
        /// <summary>
        /// Stays null when the master row lacks any of the four required fields, so BaseInfo can
        /// return null.
        /// </summary>
        private CRsnFactorBase  m_BaseInfo;     //要因ベース情報
        #endregion

        #region コンストラクタ
        public CDrctDiffFactor(string name):base()
		{
            TableName = name;
        }
        public CDrctDiffFactor(string name,DSFactor.M_要因Row dr):this(name)
        {
            // If any required field is null, the constructor returns early and leaves the table
            // without base information.
            if (dr.Is要因条件名称Null() || dr.Is要因条件項目Null() || dr.Is要因条件項目CODENull() || dr.Is要因項目TableNoNull())
            {
                return;
            }
            m_BaseInfo = new CRsnFactorBase(dr.要因条件名称
                , dr.要因条件項目
                , dr.要因条件項目CODE
                , EFactorType.DrctDiff
                , dr.要因項目TableNo);        //テーブルIdを格差率テーブル

            if (!dr.Is価格形成要因値Null())
            {
                m_BaseInfo.FactorValue = dr.価格形成要因値;            
            }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 変更された項目から、格差率を取得する。
        /// </summary>
        /// <param name="InPutVal">変更された項目</param>
        /// <param name="basecode">基礎項目のコード</param>
        /// <returns>変更された項目の格差率　－　基礎項目の格差率</returns>
        public double GetRateOfGap(string InPutVal, string basecode)
        {
            // An empty or null changed item gives a gap of 0 before any row is searched.
            if (InPutVal == null || InPutVal == "")
            {
                return 0;
            }
            if (basecode == null)
            {
                return 0;
            }
            // If no row matches, the value stays 0 and is treated as a rate of 0.
            double baseval = 0;
            double currval = 0;

            #region　【基礎項目格差率取得】
            // The first row whose non-empty code equals basecode supplies the base rate.
            foreach (DSFactor.直接格差率Row row in this.Rows)
            {
                //マスタの基礎項目のコードと基礎項目のコードを比べる
                if (row.IsコードNull() == false && row.コード != "" && row.コード == basecode)
                {
                    baseval = System.Convert.ToDouble(row.直接格差率);
                    break;
                }
            }
            #endregion

            #region 【変更項目格差率取得】
            //比準表の項目を検索
            foreach (DSFactor.直接格差率Row row in this.Rows)
            {
                // Rows are checked only up to the first match, so an empty item after the matching
                // row is never reported.
                if(row.Is項目Null() || row.項目=="")
                {
                    System.Windows.Forms.MessageBox.Show("比準表に値の入力されていない項目があります。", "路線価等情報公開システムVer4.00", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return 0;
                }
                
                if (row.項目 == InPutVal)
                {
                    currval = System.Convert.ToDouble(row.直接格差率);
                    break;
                }
            }
            #endregion

            // Both rates are percentages, so 100 is added to turn each into a factor. For example,
            // current 10 and base 5 give 110/105 - 1 = 0.047619, times 100 = 4.76, and Floor(4.76
            // + 0.5) = 5. The result is rounded half up.
            currval += 100;
            baseval += 100;
            double ans = (currval / baseval - 1) * 100;
            ans = System.Math.Floor(ans + 0.5);
            return ans;
        }

        /// <summary>
        /// 価格形成要因決定ダイアログから要因コードを指定し、
        /// 直接格差率テーブルから適切な値を取得する
        /// </summary>
        /// <param name="FactorCode">選択された項目のコード</param>
        /// <returns>選択された項目の表示テキスト</returns>
        public string GetFactorValue(out string FactorCode)
        {
            // Stays null unless the user selects a row.
            FactorCode = null;

            //入力リスト格納テーブル
            DataTable itemlist = new DataTable("直接格差率リスト");
            // The list copies only rows that have a code, in table order; the dialog indexes into
            // this list.
            itemlist.Columns.Add(new DataColumn("CODE", typeof(string)));
            itemlist.Columns.Add(new DataColumn("項目", typeof(string)));

            //入力リスト格納テーブルへの格納用配列
            object[] t;


            //比準表の項目数文繰り返し
            foreach (DSFactor.直接格差率Row row in this.Rows)
            {
                if(row.IsコードNull() == false)
                {
                    if (row.Is項目Null())
                    {
                        System.Windows.Forms.MessageBox.Show("比準表に値の入力されていない項目があります。", "路線価等情報公開システムVer4.00", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        
                        return "";
                    }

                    t = new object[2] { row.コード, row.項目 };
                    itemlist.Rows.Add(t);
                }
            }

            //要因入力フォーム
            frmSetFactor frm = new frmSetFactor(itemlist);
            frm.Text = "価格形成要因値設定";
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.ShowDialog();
            // An index of -1 means nothing was chosen, so the method returns null and FactorCode
            // is left null.
            if (frm.m_SelectedIndex == -1)
            {
                return null;
            }

            // The code is read from column 0 of this table's row at the chosen index, while the
            // text comes from the filtered list row at that same index.
            FactorCode = this.Rows[frm.m_SelectedIndex][0].ToString();
            return itemlist.Rows[frm.m_SelectedIndex][1].ToString();
        }

        public string GetFactorCode(string FactorValue)
        {
            // An empty value gives an empty code, and a value matching no item gives null.
            if (FactorValue == "")
            {
                return "";
            }
            string ret = null;
            // The first row with a non-null code whose item equals FactorValue wins.
            foreach (DSFactor.直接格差率Row row in this.Rows)
            {
                if (row.IsコードNull() == false)
                {
                    if (row.Is項目Null() == false)
                    {
                        if (FactorValue.ToString() == row.項目)
                        {
                            ret = row.コード;
                            break;
                        }
                    }

                }
            }
            return ret;
        }

        #endregion

        #region プロパティ
        public CRsnFactorBase BaseInfo
        {
            get { return this.m_BaseInfo; }
            set { this.m_BaseInfo = value; }
        }
        #endregion

        #region オーバライドメソッド

        /// <summary>
        /// テキストファイルからこのテーブルを読み込む。
        /// </summary>
        /// <param name="reader">読み込み元</param>
        /// <param name="sep">列を区切る文字</param>
        /// <returns></returns>

        public bool ReadFromFile(TextReader reader, char sep)
        {
            // Existing rows are removed first, so a failed read leaves only the rows loaded before
            // the error.
            this.Clear();

            try
            {
                // Codes are generated as two-digit sequence numbers, so the first kept line gets
                // "01".
                int ind = 1;
                for (int i = 1; reader.Peek() != -1; i++)
                {
                    object[] items = new object[3];
                    items[0] = String.Format("{0:D2}", ind);
                    // The first field becomes the item and the second the rate; any further fields
                    // are ignored. Lines with fewer than two fields are skipped and use no number.
                    string[] itemsval = reader.ReadLine().Split(sep);
                    if (itemsval.Length > 1)
                    {
                        for (int j = 1; j < 3; j++)
                        {
                            if (j < 3)
                            {
                                items[j] = itemsval[j - 1];
                                if (j == 1)
                                {/// 項目
                                    items[j] = CheckObjTypeStr(itemsval[j - 1]);
                                }
                                else
                                {/// 数値
                                    items[j] = CheckObjTypeDbl(itemsval[j - 1]);
                                }
                            }
                            else if (j >= 3)
                            {
                                items[j] = 0;       //格納領域
                            }
                        }
                        // Reading stops at the 31st usable line, so at most 30 rows are loaded.
                        if (ind > 30)
                        {
                            break;
                        }
                        // Passing false leaves the loaded rows in the Added state instead of
                        // accepting changes.
                        LoadDataRow(items, false);
                        ind++;
                    }

                }
            }
            catch (System.Exception e)
            {
                // Any exception, such as an unconvertible field, is written to the console, and
                // the method reports failure.
                System.Console.WriteLine(e);
                return false;
            }

            return true;
        }

        public bool WriteToFile(TextWriter writer, char sep)
        {
            // The whole table is built into one string and then written in a single call.
            string s = "";
            ///直接格差率は地価コードを出力しない。
            foreach (System.Data.DataRow row in this.Rows)
            {
                for (int i = 0; i < this.Columns.Count; i++)
                {
                    DataColumn col = this.Columns[i];
                    // The code column is skipped, so the output matches what ReadFromFile expects
                    // and codes are regenerated on load.
                    if(col.ColumnName=="コード")
                    {
                        continue;
                    } 
                    // Numeric values get six decimals, so a rate of 5 becomes "5.000000".
                    s += System.String.Format("{0:F6}", row[col]);/// 書式指定子ありで文字列に変換
                    // The separator is placed by column index, not by how many columns are
                    // actually written.
                    if (i < this.Columns.Count - 1)
                    {
                        s += sep;
                    }
                }
                s += System.Environment.NewLine;
            }
            writer.Write(s);
            // The method reports success whatever the writer did.
            return true;
        }
        #endregion


        #region イベント
        protected override void OnColumnChanged(DataColumnChangeEventArgs e)
        {
            // The base handling runs before CheckKmkFld, for every column change.
            base.OnColumnChanged(e);
            this.CheckKmkFld(e);
        }

        //*** ルール要因パネルの内容が更新されたときのイベント
        public override void OnLostFocusEx(object sender, EventArgs e)
        {
            DataGridTextBoxColumnEx dgmd = (DataGridTextBoxColumnEx)sender;
            DataGrid dg = (DataGrid)dgmd.ParentCtrl;
            // Only edits in columns after the first two are passed to the base lost-focus
            // handling.
            if (dg.CurrentCell.ColumnNumber > 1)
            {
                base.OnLostFocusEx(sender, e);
            }
            return;
        }
        #endregion
    }



}
