/*
 * Holds a direct-rate table whose rows pair a generated code with an item label and a rate, and
 * turns a chosen label and a base code into a rounded percentage gap. GetRateOfGap finds the base
 * rate by code and the input rate by label. GetFactorValue translates labels to codes through a
 * selection dialog, and GetFactorCode does a reverse lookup. ReadFromFile numbers rows as it loads
 * them and WriteToFile leaves the code column out, so codes follow line order on each read.
 */
#region Using Define
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Rsn.UIForm;
#endregion

namespace Rsn.Factor {
    /// <summary>
    /// 要因直接格差率ファイルクラス
    /// </summary>
    public class CDrctDiffFactor : DSFactor.直接格差率DataTable, IFactor {
        /// <summary>
        /// Null unless all four checked columns of the master row are set; BaseInfo can replace it
        /// later.
        /// </summary>
        private CRsnFactorBase m_BaseInfo;

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">ファイル名</param>
        public CDrctDiffFactor(string name) {
            TableName = name;
        }
        public CDrctDiffFactor(string name, DSFactor.M_要因Row dr)
            : this(name) {
            // 要因基本情報に情報をセットする。
            if (dr.Is要因条件名称Null() || dr.Is要因条件項目Null() || dr.Is要因条件項目CODENull() || dr.Is要因項目TableNoNull()) return;
            m_BaseInfo = new CRsnFactorBase(dr.要因条件名称, dr.要因条件項目, dr.要因条件項目CODE, EFactorType.DrctDiff, dr.要因項目TableNo);
            if (!dr.Is価格形成要因値Null()) m_BaseInfo.FactorValue = dr.価格形成要因値;
        }

        #endregion

        #region パブリックメソッド
        /// <summary>
        /// 格差率を返す。
        /// </summary>
        /// <param name="InPutVal">row</param>
        /// <param name="basecode">列の入力値</param>
        /// <returns></returns>
        public double GetRateOfGap(string InPutVal,string basecode) {
            if (InPutVal == null || InPutVal == "") return 0;
            // A null base code gives 0. An empty one passes here but never matches, because rows
            // with an empty コード are skipped, so the base rate stays 0.
            if (basecode == null) return 0;

            double basevalue = 0;
            foreach (DSFactor.直接格差率Row dr in this.Rows) {
                if (!dr.IsコードNull() && dr.コード != "" && dr.コード == basecode) {
                    basevalue = Convert.ToDouble(dr.直接格差率);
                    break;
                }
            }

            double a = 0;
            foreach (DSFactor.直接格差率Row dr in this.Rows) {
                // A row with no label met before the match stops the lookup with a message, even
                // if a later row would have matched.
                if (dr.Is項目Null() || dr.項目 == "") {
                    MessageBox.Show("比準表に値の入力されていない項目があります。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return 0;
                }
                // If no label equals InPutVal, a stays 0, which becomes a level of 100.
                if (dr.項目 == InPutVal) {
                    a = Convert.ToDouble(dr.直接格差率);
                    break;
                }
            }
            a += 100;
            basevalue += 100;

            // Example: input rate 5 and base rate -10 give 105 / 90 - 1 = 0.1667, or 16.67, which
            // Floor(x + 0.5) rounds half up to 17.
            double rate = (a/basevalue-1) * 100;
            rate = Math.Floor(rate + 0.5);
            return rate;
        }

        /// <summary>
        /// 価格形成要因値を表す文字列を取得する。
        /// </summary>
        /// <param name="FactorCode">価格形成要因値の内部コード</param>
        /// <returns></returns>
        public string GetFactorValue(out string FactorCode) {
            FactorCode = null;

            // The dialog lists only rows that have a code, and its selected index refers to this
            // list, not to the table.
            DataTable t = new DataTable("直接格差率リスト");
            t.Columns.Add(new DataColumn("CODE", typeof(string)));
            t.Columns.Add(new DataColumn("項目", typeof(string)));
            foreach (DSFactor.直接格差率Row dr in this.Rows) {
                if (!dr.IsコードNull()) {
                    if (dr.Is項目Null()) {
                        MessageBox.Show("比準表に値の入力されていない項目があります。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Gives empty text here, whereas a cancelled dialog gives null.
                        return "";
                    }
                    object[] obj = { dr.コード, dr.項目 };
                    t.Rows.Add(obj);
                }
            }

            frmSetFactor frm = new frmSetFactor(t);
            frm.Text = "価格形成要因値設定";
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.ShowDialog();
            if (frm.m_SelectedIndex == -1) {
                return null;
            }

            // Code and label come from the same list row, so FactorCode always matches the
            // returned label.
            FactorCode = t.Rows[frm.m_SelectedIndex][0].ToString();
            return t.Rows[frm.m_SelectedIndex][1].ToString();
        }

        /// <summary>
        /// 価格形成要因値を表す文字列から内部コードを取得する。
        /// </summary>
        /// <param name="FactorValue">価格形成要因値</param>
        /// <returns></returns>
        public string GetFactorCode(string FactorValue) {
            if (FactorValue == "") return "";
            // The first row whose label matches supplies the code; the result is null when none
            // matches.
            string val = null;
            foreach (DSFactor.直接格差率Row dr in this.Rows) {
                if (!dr.IsコードNull()
                    && !dr.Is項目Null()
                    && FactorValue.ToString() == dr.項目) {
                    val = dr.コード;
                    break;
                }
            }
            return val;
        }
        #endregion

        #region パブリックメンバ
        public CRsnFactorBase BaseInfo {
            get { return m_BaseInfo; }
            set { m_BaseInfo = value; }
        }
        #endregion

        #region パブリック入出力
        /// <summary>
        /// 要因条件ファイルヘッダの読込
        /// </summary>
        /// <param name="reader"></param>
        public bool ReadFromFile(TextReader reader, char sep) {
            // データをクリアする。
            this.Clear();
            try {
                int cnt = 1;
                int row = 1;
                while (reader.Peek() != -1) {
                    object[] val = new object[3];
                    // Two-digit codes start at 01 and advance only for loaded lines, so skipped
                    // single-field lines leave no gap in the numbering.
                    val[0] = String.Format("{0:D2}", cnt);
                    string buf = reader.ReadLine();
                    string[] vals = buf.Split(sep);

                    if (vals.Length > 1) {
                        // The first field becomes the label through CheckObjTypeStr and the second
                        // the rate through CheckObjTypeDbl; later fields are ignored, and a
                        // one-field line never reaches here.
                        for (int i = 1; i < 3; i++) {
                            if (i < 3) {
                                val[i] = vals[i - 1];
                                if (i == 1) {
                                    val[i] = CheckObjTypeStr(vals[i - 1]);
                                }
                                else {
                                    val[i] = CheckObjTypeDbl(vals[i - 1]);
                                }
                            }
                            else if (i >= 3) {
                                val[i] = 0;
                            }
                        }
                        // At most 30 rows load; the 31st loadable line ends the read.
                        if (cnt > 30) {
                            // 要因数が30以上の場合は取り込まない
                            break;
                        }
                        this.LoadDataRow(val, false);
                        cnt++;
                    }
                    ++row;
                }
            }
            catch (Exception e) {
                // The failure is written to the console and reported as false, and rows loaded
                // before it stay in the table.
                Console.WriteLine(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 要因条件ファイルヘッダの書き込み
        /// </summary>
        /// <param name="writer"></param>
        public bool WriteToFile(TextWriter writer, char sep) {
            string buf = "";
            foreach (DataRow dr in Rows) {
                for (int i = 0; i < Columns.Count; i++) {
                    DataColumn col = Columns[i];
                    // The code column is left out, so ReadFromFile rebuilds the codes from line
                    // order.
                    if (col.ColumnName == "コード") continue;// 価格形成要因は0　固定
                    buf += String.Format("{0:F6}", dr[col]);
                    if ((i + 1) < Columns.Count) buf += sep;
                }
                buf += Environment.NewLine;
            }
            writer.Write(buf);
            return true;
        }
        #endregion

        #region イベント処理
        protected override void OnColumnChanged(DataColumnChangeEventArgs e) {
            base.OnColumnChanged(e);
            // 価格形成要因名称の値が変わっていないかのチェックを実行する。
            CheckKmkFld(e);
        }

        public override void OnLostFocusEx(object sender, EventArgs e) {
            DataGridTextBoxColumnEx dct = sender as DataGridTextBoxColumnEx;
            DataGrid dg = dct.ParentCtrl as DataGrid;
            // Base handling runs only when the grid's current cell lies past column 1, so leaving
            // column 0 or 1 skips it.
            if (dg.CurrentCell.ColumnNumber > 1) {
                base.OnLostFocusEx(sender, e);
            }
        }
        #endregion

    }
}
