/*
 * Holds a table of proximity bands and turns two numeric inputs into a percentage gap between
 * their interpolated indexes. Each row is a band with a lower and upper bound, and the index runs
 * linearly from 格差指数1 at the lower bound to 格差指数2 at the upper bound. GetRateOfGap checks both
 * inputs against the first row's lower bound and the last row's upper bound, then calls
 * GetExponent for each input. ReadFromFile and WriteToFile move rows to and from separated text.
 * The change handlers flag bands whose lower bound is missing or larger than their upper bound.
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
    /// 要因近接性連続量表ファイルクラス
    /// </summary>
    public class CCntiQntyFactor : DSFactor.要因計算DataTable, IFactor {
        private CRsnFactorBase m_BaseInfo;

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">ファイル名</param>
        public CCntiQntyFactor(string name) {
            TableName = name;
        }
        public CCntiQntyFactor(string name, DSFactor.M_要因Row dr)
            : this(name) {
            // 要因基本情報に情報をセットする。
            if (dr.Is要因条件名称Null() || dr.Is要因条件項目Null() || dr.Is要因条件項目CODENull() || dr.Is要因項目TableNoNull()) return;
            // Built only when all four checked columns are set; 価格形成要因値 is optional and is copied
            // only when present.
            m_BaseInfo = new CRsnFactorBase(dr.要因条件名称, dr.要因条件項目, dr.要因条件項目CODE, EFactorType.CntiQnty, dr.要因項目TableNo);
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

            double basevalue = Convert.ToDouble(basecode);
            double s = Convert.ToDouble(InPutVal);

            DSFactor.要因計算Row r;

            if (this.Rows.Count == 0) return 0;
            r = this.Rows[0] as DSFactor.要因計算Row;

            // The first row must have both bounds, and its lower bound is taken as the bottom of
            // the whole table.
            if (r.Is近接性上限Null() || r.Is近接性下限Null()) {
                return 0;
            }

            if (s < r.近接性下限 || basevalue < r.近接性下限) {
                return 0;
            }

            // The last row's upper bound is the exclusive top. When it is null the top is open,
            // and large values go on to interpolation.
            r = this.Rows[this.Rows.Count - 1] as DSFactor.要因計算Row;
            if (!r.Is近接性上限Null()) {
                if (s >= r.近接性上限 || basevalue >= r.近接性上限) {

                    return 0;
                }
            }

            double rate = 0;
            double d = 0;
            double e = 0;

            // Each interpolated index is shifted by 100 to make a level, so indexes 0 and -5
            // become 100 and 95.
            e = GetExponent(basevalue);
            e += 100;

            d = GetExponent(s);
            d += 100;

            // Levels are compared as a ratio: 95 / 100 - 1 = -0.05, returned as -5 with no
            // rounding.
            rate = d / e - 1;

            return rate * 100;

        }

        /// <summary>
        /// Interpolates val along the line through (近接性下限, 格差指数1) and (近接性上限, 格差指数2) of its band.
        /// Example: a band from 0 to 10 with indexes 0 and -10 gives slope -1 and intercept 0, so
        /// val 4 yields -4. a and b start at 1 and 0, so when no band matches, val comes back
        /// unchanged.
        /// </summary>
        public double GetExponent(double val) {
            double a = 1;
            double b = 0;
            // Every row is visited, and a later match overwrites the line from an earlier one. The
            // loop stops early only after matching a band whose upper bound is open.
            for (int i = 0; i < this.Rows.Count; i++) {
                DSFactor.要因計算Row r = this.Rows[i] as DSFactor.要因計算Row;
                bool IsNullMax = false;
                double max = 0;
                if (r.Is近接性上限Null()) {
                    max = double.MaxValue;
                    IsNullMax = true;
                }
                else {
                    max = r.近接性上限;
                    
                    // 上限と下限が同値の場合は行がとぶようにしておく
                    if (r.近接性上限 == r.近接性下限) {
                        if (i == 0) continue;
                        DSFactor.要因計算Row beforerow = this.Rows[i - 1] as DSFactor.要因計算Row;
                        a = (beforerow.格差指数2 - beforerow.格差指数1) / (beforerow.近接性上限 - beforerow.近接性下限);
                        b = beforerow.格差指数1 - (a * beforerow.近接性下限);
                        continue;
                    }

                }
                // The lower bound is inclusive and the upper bound exclusive, so a value on a
                // shared boundary falls in the higher band.
                if (r.近接性下限 <= val && val < max) {
                    a = (r.格差指数2 - r.格差指数1) / (max - r.近接性下限);
                    b = r.格差指数1 - (a * r.近接性下限);
                    if (IsNullMax) break;
                }
                
            }
            return a * val + b;
        }

        /// <summary>
        /// 価格形成要因値を表す文字列を取得する。
        /// </summary>
        /// <param name="FactorCode">価格形成要因値の内部コード</param>
        /// <returns></returns>
        public string GetFactorValue(out string FactorCode) {
            FactorCode = null;

            // The dialog gets no list here. The string it returns is used as both the value and
            // its code, and a selected index of -1 means the user cancelled.
            frmSetFactor frm = new frmSetFactor();
            frm.Text = "価格形成要因値設定";
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.ShowDialog();
            if (frm.m_SelectedIndex == -1) {
                return null;
            }

            FactorCode = frm.m_SelectedString;
            return (frm.m_SelectedString);
        }

        /// <summary>
        /// 価格形成要因値を表す文字列から内部コードを取得する。
        /// </summary>
        /// <param name="FactorValue">価格形成要因値</param>
        /// <returns></returns>
        public string GetFactorCode(string FactorValue) {
            // Values in this table serve as their own codes, so the text comes back unchanged;
            // null input also gives null.
            if (FactorValue == "") return "";
            string val = FactorValue;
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
            // BeginLoadData suspends notifications and constraints while rows load, and the
            // finally block restores them even when a line fails.
            this.BeginLoadData();
            try {
                int cnt = 1;
                while (reader.Peek() != -1) {
                    string buf = reader.ReadLine();
                    string[] vals = buf.Split(sep);
                    // Lines with a single field, such as blank lines, are skipped and not counted.
                    // Array.Copy needs at least four fields, so a shorter line throws and the load
                    // ends with false.
                    if (vals.Length > 1) {
                        object[] val = new object[4];
                        Array.Copy(vals, val, 4);
                        for (int i = 0; i < 4; i++) {
                            object v = val[i];
                            // Only the second field may be empty, and it is stored as DBNull; the
                            // other three fields go through CheckObjTypeDbl.
                            if (v.Equals("") && i == 1) {
                                val[i] = DBNull.Value;
                            }
                            else {
                                val[i] = CheckObjTypeDbl(v);
                            }
                        }
                        // The check comes after cnt passes 30, so at most 30 rows load and the
                        // rest of the reader is left unread.
                        if (cnt > 30) { // 行数が30行以上ならとりこまない
                            break;
                        }
                        this.LoadDataRow(val, false);
                        cnt++;
                    }
                }
            }
            catch (Exception e) {
                Console.WriteLine(e);
                return false;
            }
            finally {
                this.EndLoadData();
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
                    // The コード column is never saved. Other cells are written with six decimals
                    // through F6, and a DBNull cell becomes an empty field.
                    if (col.ColumnName == "コード") continue;// 価格形成要因は0　固定
                    buf += String.Format("{0:F6}", dr[col]);
                    // The separator depends on the column's index, not on whether a later column
                    // is written, so it follows every column except the one at the last index.
                    if ((i + 1) < Columns.Count) buf += sep;
                }
                buf += Environment.NewLine;
            }
            writer.Write(buf);
            // Always reports true; exceptions from the writer reach the caller.
            return true;
        }
        #endregion

        #region イベント処理
        /// <summary>
        /// 列の値が変わるわれる直前に発生するイベント
        /// </summary>
        /// <param name="e">列の値が変わるわれる直前に発生するイベント</param>
        protected override void OnColumnChanging(DataColumnChangeEventArgs e) {
            base.OnColumnChanging(e);
        }

        /// <summary>
        /// 列の値が変わった後に発生するイベント
        /// </summary>
        /// <param name="e">列の値が変わった後に発生するイベント</param>
        protected override void OnColumnChanged(DataColumnChangeEventArgs e) {
            base.OnColumnChanged(e);
            // Only an edit of 近接性下限 starts this check, and it tests the row's first column for
            // DBNull.
            if (e.Column.ColumnName == "近接性下限") {
                if (e.Row[0].Equals(DBNull.Value)) {
                    MessageBox.Show("近接性下限の値を入力してください。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.Row.SetColumnError("近接性下限", "値を入力してください。");
                }
                else {
                    // ClearErrors removes every error on the row, including a RowError set by
                    // OnRowChanged.
                    e.Row.ClearErrors();
                }
            }
        }

        /// <summary>
        /// データ行を変更する前に発生するイベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnRowChanging(DataRowChangeEventArgs e) {
            base.OnRowChanging(e);
        }

        /// <summary>
        /// データ行を変更した後に発生するイベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnRowChanged(DataRowChangeEventArgs e) {
            base.OnRowChanged(e);
            if (e.Action == DataRowAction.Add || e.Action == DataRowAction.Change) {
                DSFactor.要因計算Row dr = e.Row as DSFactor.要因計算Row;
                if (dr.Is近接性下限Null()) {
                    return;
                }
                if (!dr.Is近接性上限Null()
                    && dr.近接性下限 > dr.近接性上限) {
                    // When FactorName is set it heads the message, so the user can tell which
                    // table is meant.
                    e.Row.RowError = "近接性下限が近接性上限より大きい値になっています。";
                    string s = null;
                    s += (this.FactorName == null ? "" : this.FactorName + "\n");
                    s += "近接性下限が近接性上限より大きい値になっています。" + "\n値を確認して下さい。";
                    MessageBox.Show(s, "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else {
                    e.Row.ClearErrors();
                }
            }
        }
        #endregion
    }
}
