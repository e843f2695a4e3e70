/*
 * Holds a matrix table: each row has a generated code, a numeric range and a row of rates. The
 * rate for an input value against a base code is read from one cell of that matrix. GetRateOfGap
 * finds the row whose range holds the value, uses that row's code as a column offset, and reads
 * that column in the row whose code equals basecode. GetFactorValue and GetFactorCode map a number
 * to the code of the first range that holds it. ReadFromFile loads up to 30 rows of 33 columns,
 * and the row handler reports ranges whose start exceeds their end.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Rsn.UIForm;

namespace Rsn.Factor {
    /// <summary>
    /// 要因行列単表ファイルクラス
    /// </summary>
    public class CMtrxNmbrFactor : DSFactor.要因数値DataTable, IFactor {
        /// <summary>
        /// Null unless all four checked columns of the master row are set; BaseInfo can replace it
        /// later.
        /// </summary>
        private CRsnFactorBase m_BaseInfo;
        #region 生成及び初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">ファイル名</param>
        public CMtrxNmbrFactor(string name) {
            TableName = name;
        }
        public CMtrxNmbrFactor(string name, DSFactor.M_要因Row dr)
            : this(name) {
            // 要因基本情報に情報をセットする。
            if (dr.Is要因条件名称Null() || dr.Is要因条件項目Null() || dr.Is要因条件項目CODENull() || dr.Is要因項目TableNoNull()) return;
            m_BaseInfo = new CRsnFactorBase(dr.要因条件名称, dr.要因条件項目, dr.要因条件項目CODE, EFactorType.MtrxNmbr, dr.要因項目TableNo);
            if (!dr.Is価格形成要因値Null()) m_BaseInfo.FactorValue = dr.価格形成要因値;
        }

        #endregion

        #region パブリックメソッド

        /// <summary>
        /// 格差率を返す。
        /// </summary>
        /// <param name="InPutVal">行の入力値</param>
        /// <param name="basecode">列の入力値</param>
        /// <returns></returns>
        public double GetRateOfGap(string InPutVal, string basecode) {
            if (InPutVal == null || InPutVal == "") return 0;

            double a;
            DSFactor.要因数値Row r;

            // The first row's 範囲2 must be set, and its 範囲1 is the lowest value accepted.
            r = this.Rows[0] as DSFactor.要因数値Row;
            if (r.Is範囲2Null()) {
                return 0;
            }
            // double.Parse throws on non-numeric input instead of returning 0.
            a = double.Parse(InPutVal);

            // 左端
            if (a < r.範囲1) {
                return 0;
            }

            // The last row's 範囲2 is the exclusive top; when it is null the top is open.
            r = this.Rows[this.Rows.Count - 1] as DSFactor.要因数値Row;
            if (!r.Is範囲2Null()) {
                a = double.Parse(InPutVal);
                //右端
                if (a >= r.範囲2) {
                    return 0;
                }
            }

            double rate = 0;
            int index = 0;
            // Ranges are half-open, from 範囲1 up to but not including 範囲2, and the first row that
            // contains the value wins.
            foreach (DSFactor.要因数値Row dr in this.Rows) {
                double max = 0;
                if (dr.Is範囲2Null()) {
                    max = double.MaxValue;
                }
                else {
                    max = dr.範囲2;
                }
                if (!dr.Is範囲1Null() && dr.範囲1 <= Convert.ToDouble(InPutVal) && Convert.ToDouble(InPutVal) < max) {
                    // The matched row's code becomes a column offset, so code 02 gives index 2. If
                    // no row contains the value, index stays 0.
                    index = Convert.ToInt32(dr.コード);
                    break;
                }
            }

            foreach (DSFactor.要因数値Row dr in this.Rows) {
                // The rate for a code sits at column index + 2, so code 01 reads column 3, the
                // first column after the three leading ones. Example: value 15 in a row with range
                // 10 to 20 and code 02, with basecode 01, reads column 4 of row 01. Every row is
                // checked and the last match wins; an unknown basecode or a null cell leaves the
                // rate at 0.
                if (!dr.IsコードNull() && dr.コード == basecode && !dr.IsNull(index + 2)) {
                    rate = Convert.ToDouble(dr[index + 2]);
                }
            }

            // Returned just as it was read from the matrix, with no +100 level and no rounding.
            return rate;
        }

        /// <summary>
        /// 価格形成要因値を表す文字列を取得する。
        /// </summary>
        /// <param name="FactorCode">価格形成要因値の内部コード</param>
        /// <returns></returns>
        public string GetFactorValue(out string FactorCode) {
            FactorCode = null;
            // The returned text is exactly what the dialog gives. FactorCode becomes the code of
            // the first range holding that number, and stays null when no range holds it.
            frmSetFactor frm = new frmSetFactor();
            frm.Text = "価格形成要因値設定";
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.ShowDialog();
            if (frm.m_SelectedIndex == -1) {
                return null;
            }
            foreach (DSFactor.要因数値Row dr in this.Rows) {
                double max = 0;
                if (dr.Is範囲2Null()) {
                    max = double.MaxValue;
                }
                else {
                    max = dr.範囲2;
                }
                if (!dr.Is範囲1Null() && dr.範囲1 <= Convert.ToDouble(frm.m_SelectedString) && Convert.ToDouble(frm.m_SelectedString) < max) {

                    FactorCode = dr.コード;
                    break;
                }

            }
            return (frm.m_SelectedString);
        }

        /// <summary>
        /// 価格形成要因値を表す文字列から内部コードを取得する。
        /// </summary>
        /// <param name="FactorValue">価格形成要因値</param>
        /// <returns></returns>
        public string GetFactorCode(string FactorValue) {
            // Empty text maps to an empty code.
            if (FactorValue == "") return "";

            string val = null;
            foreach (DSFactor.要因数値Row dr in this.Rows) {
                double max = 0;
                if (dr.Is範囲2Null()) {
                    max = double.MaxValue;
                }
                else {
                    max = dr.範囲2;
                }

                if (!dr.Is範囲1Null()) {
                    double a = 0;
                    try {
                        a = double.Parse(FactorValue);
                    }
                    catch {

                        // Text that double.Parse rejects, null included, gives null, as does a
                        // value that falls in no range.
                        return null;
                    }
                    if (dr.範囲1 <= a && a < max) {
                        val = dr.コード;
                        break;
                    }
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
            int cnt = 1;
            try {
                int row = 1;
                while (reader.Peek() != -1) {
                    // 33 columns: a generated two-digit code, then up to 32 fields from the line.
                    // Missing fields are padded with 0, and fields past the 32nd are ignored.
                    object[] val = new object[33];
                    val[0] = String.Format("{0:D2}", cnt);
                    string buf = reader.ReadLine();
                    string[] vals = buf.Split(sep);
                    if (vals.Length > 1) {
                        for (int i = 1; i < 33; i++) {
                            if (i <= vals.Length) {
                                // Only an empty second field becomes DBNull; every other field,
                                // empty or not, goes through CheckObjTypeDbl.
                                if (i == 2 && (vals[i - 1] == "")) {
                                    val[i] = System.DBNull.Value;
                                }
                                else {
                                    val[i] = CheckObjTypeDbl(vals[i - 1]);
                                }
                            }
                            else if (i > vals.Length) {
                                val[i] = 0;
                            }
                        }
                        // At most 30 rows load, which fits the layout: codes 01 to 30 map to
                        // columns 3 to 32 through index + 2, giving each code its own column.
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
            catch (System.Exception e) {
                // The failure is written to the console and reported as false, and rows loaded
                // before it stay in the table.
                System.Console.WriteLine(e);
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
                    // コード is not saved, so codes are rebuilt from line order on the next read.
                    // Matrix columns keep pointing at the right rows only if the row order is
                    // kept.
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

        protected override void OnRowChanged(DataRowChangeEventArgs e) {
            base.OnRowChanged(e);
            if (e.Action == DataRowAction.Add || e.Action == DataRowAction.Change) {
                DSFactor.要因数値Row dr = e.Row as DSFactor.要因数値Row;
                // With a null 範囲1, the typed accessor may throw here. A null 範囲2 means an open upper range and is not compared.
                if (!dr.Is範囲2Null() && dr.範囲1 > dr.範囲2) {
                    e.Row.RowError = "範囲1が範囲2より大きい値になっています。";
                    string s = null;
                    s += (this.FactorName == null ? "" : this.FactorName + "\n");
                    s += "範囲1が範囲2より大きい値になっています。\n値を確認して下さい。";
                    MessageBox.Show(s, "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else {
                    // ClearErrors removes column errors as well as the RowError.
                    e.Row.ClearErrors();
                }
            }
        }

        public override void OnLostFocusEx(object sender, EventArgs e) {
            DataGridTextBoxColumnEx dct = sender as DataGridTextBoxColumnEx;
            DataGrid dg = dct.ParentCtrl as DataGrid;
            DataGridCell dc = dg.CurrentCell;
            // Base handling runs for column 1 and for columns past 2, so leaving column 0 or 2
            // skips it.
            if (dc.ColumnNumber == 1 || dg.CurrentCell.ColumnNumber > 2) {
                base.OnLostFocusEx(sender, e);
            }
        }
        #endregion

    }
}
