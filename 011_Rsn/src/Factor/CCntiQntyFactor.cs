/*
 * Holds a continuous-quantity price factor as a table of distance bands. Each row covers the range
 * 近接性下限 (inclusive) to 近接性上限 (exclusive) and gives the index at each end as 格差指数1 and 格差指数2.
 * GetExponent interpolates an index for a distance from these rows. GetRateOfGap compares the
 * subject's index with the base index and returns the difference as a percentage. ReadFromFile
 * loads at most 30 rows from delimited text and WriteToFile writes them back. The row and column
 * change overrides flag rows whose bounds are missing or reversed. BaseInfo carries the factor's
 * master data taken from an M_要因 row.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Rsn.Factor
{
    /// <summary>
    /// 連続量タイプの内容を管理するクラス
    /// </summary>
    public class CCntiQntyFactor:DSFactor.要因計算DataTable ,IFactor 
    {
        /// <summary>
        /// 要因基本情報
        /// </summary>
        private CRsnFactorBase m_BaseInfo;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">要因名</param>
        public CCntiQntyFactor(string name)
        {
            TableName = name;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">要因名</param>
        public CCntiQntyFactor(string name, DSFactor.M_要因Row dr):this(name)
        {
            // If any of the four required master fields is null, BaseInfo stays null and only the
            // table name is set.
            if (dr.Is要因条件名称Null() || dr.Is要因条件項目Null() || dr.Is要因条件項目CODENull() || dr.Is要因項目TableNoNull())
            {
                return;
            }

            m_BaseInfo = new CRsnFactorBase(dr.要因条件名称, dr.要因条件項目, dr.要因条件項目CODE, 
                EFactorType.CntiQnty, dr.要因項目TableNo);

            // 価格形成要因値 is optional, so FactorValue is only assigned when the master row has it.
            if (!dr.Is価格形成要因値Null())
            {
                m_BaseInfo.FactorValue = dr.価格形成要因値;
            }

            
        }

        #region IFactor 実装

        /// <summary>
        /// basecode and the input are both distances, not codes. Each must be at or above the first
        /// row's 近接性下限 and, when the last row has a 近接性上限, below it; otherwise the gap is 0. A null
        /// 近接性下限 on the first row also gives 0.
        /// </summary>
        public double GetRateOfGap(string InPutVal, string basecode)
        {
            if (InPutVal == null || InPutVal == "")
                return 0;

            double dBase = Convert.ToDouble(basecode);
            double dDist = Convert.ToDouble(InPutVal);
            // The first row's lower bound is the lowest distance the table covers.
            DSFactor.要因計算Row r = Rows[0] as DSFactor.要因計算Row;

            if (r.Is近接性下限Null())
                return 0;

            if (dDist < r.近接性下限 || dBase < r.近接性下限)
                return 0;

            // The last row's upper bound is the highest distance covered. When that bound is null,
            // the top band has no upper limit.
            r = Rows[Rows.Count - 1] as DSFactor.要因計算Row;

            if (!r.Is近接性上限Null())
            {
                if (dDist >= r.近接性上限 || dBase >= r.近接性上限)
                    return 0;
            }

            double rate = 0;//格差率
            double dEB = 0;//基準地指数
            double dED = 0;//対象地指数

            // Both exponents are shifted by 100 so that equal exponents give a rate of 0. For
            // example, a base exponent of -5 gives 95 and a subject exponent of 10 gives 110. The
            // rate is then 110 / 95 - 1 = 0.158, which is returned as 15.8.
            dEB = GetExponent(dBase);
            dEB += 100;
            dED = GetExponent(dDist);
            dED += 100;

            //格差率＝（対象地指数/基準地指数）ー１　　⇒　比率に直して戻す
            rate = dED / dEB - 1;
            return rate * 100;
        }
        /// <summary>
        /// 指数を求める
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public double GetExponent(double val)
        {
            double dSl = 1;
            double dIc = 0;

            for (int i = 0; i < Rows.Count; i++)
            {
                Rsn.DSFactor.要因計算Row r = Rows[i] as Rsn.DSFactor.要因計算Row;//算定テーブルから１行ずつ取得

                bool islast = false;
                double UpVal = 0;

                // A null upper bound marks the open-ended top band. Dividing by Double.MaxValue
                // makes its slope almost zero, so the index there stays at about 格差指数1.
                if (r.Is近接性上限Null())
                {
                    //１つ手前の表記が"以下"となっている場合
                    //r.近接性上限が値無しならば「近接性下限」一致チェックをしない
                    UpVal = Double.MaxValue;
                    islast = true;
                }
                else
                {
                    UpVal = r.近接性上限;

                    // A row whose upper and lower bounds are equal ends the scan at once. It takes
                    // the previous row's line, which replaces any band matched earlier. As a
                    // result, values past that point are extrapolated along the previous segment.
                    if (r.近接性上限 == r.近接性下限)
                    {
                        //近接性下限と近接性上限が同じ値だったら、１つ手前を参照する
                        int pre = i - 1;
                        DSFactor.要因計算Row pr = Rows[pre] as Rsn.DSFactor.要因計算Row;
                        dSl = (pr.格差指数2 - pr.格差指数1) / (pr.近接性上限 - pr.近接性下限);
                        dIc = pr.格差指数1 - dSl * pr.近接性下限;
                        break;
                    }
                }

                // Matching does not stop the loop unless the row is open-ended, so a later row
                // that also contains val overrides an earlier match.
                if (r.近接性下限 <= val && val < UpVal)
                {
                    dSl = (r.格差指数2 - r.格差指数1) / (UpVal - r.近接性下限);
                    dIc = r.格差指数1 - dSl * r.近接性下限;
                    if (islast)
                    {
                        break;
                    }
                }
            }

            return dSl * val + dIc;
        }

        /// <summary>
        /// Shows frmSetFactor without a choice list and returns the entered string as both the
        /// value and the code. Returns null, with FactorCode null, when the dialog reports index
        /// -1.
        /// </summary>
        public string GetFactorValue(out string FactorCode)
        {
            FactorCode = null;
            Rsn.UIForm.frmSetFactor frm = new Rsn.UIForm.frmSetFactor();
            frm.Text = "価格形成要因値設定";
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.ShowDialog();

            if (frm.m_SelectedIndex == -1)
            {
                return null;
            }

            FactorCode = frm.m_SelectedString;
            return frm.m_SelectedString;
        }

        /// <summary>
        /// For this factor type the code is the value itself. An empty string stays empty.
        /// </summary>
        public string GetFactorCode(string FactorValue)
        {
			if (FactorValue == "")
			{
				return "";
			}
			string factorCode = FactorValue;
			return factorCode;
        }

        public CRsnFactorBase BaseInfo
        {
            get
            {
                return m_BaseInfo;
            }
            set
            {
                m_BaseInfo = value;
            }
        }
        #endregion
        #region ファイル読込/書込
        /// <summary>
        /// ファイル読込処理
        /// </summary>
        /// <param name="reader">読込みストリーム</param>
        /// <param name="sep">区切り文字</param>
        /// <returns>true:ロード成功, false:ロード失敗</returns>
        public bool ReadFromFile(TextReader reader, char sep)
        {
            // Clears the table first, so a failed load leaves only the rows read before the error.
            // BeginLoadData suspends notifications and constraints during the load. EndLoadData
            // sits in finally, so they are restored even when reading throws.
            Clear();

            BeginLoadData();    // ロード開始
            try
            {
                int rcnt = 1;
                for (int i = 1; reader.Peek() != -1; ++i)
                {
                    //データ読込み
                    string[] arr = reader.ReadLine().Split(sep);
                    // Lines with no separator are skipped and do not count toward the row limit.
                    if (arr.Length > 1)
                    {
                        object[] data = new object[4];
                        // Only the first four fields are used. A line with fewer than four fields
                        // makes Array.Copy throw, which ends the load and returns false.
                        Array.Copy(arr, data, 4);
                        for (int j = 0; j < 4; j++)
                        {
                            object o = data[j];
                            // An empty second field is stored as DBNull. Every other field goes
                            // through CheckObjTypeDbl, including an empty one.
                            if (o.Equals("") && j == 1)
                            {
                                data[j] = DBNull.Value;
                            }
                            else
                            {
                                data[j] = CheckObjTypeDbl(o);
                            }
                        }
                        //データをテーブルに挿入
                        //テーブルに保持可能な行数を超えたらそれ以上は登録しない
                        if (rcnt > 30)
                        {
                            break;
                        }
                        LoadDataRow(data, false);
                        ++rcnt;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return false;
            }
            finally
            {
                EndLoadData();
            }

            return true;
        }

        public bool WriteToFile(TextWriter writer, char sep)
        {
            // ファイル出力
            string data = "";

            // Builds the whole text in one string, formatting each value with six decimals, and
            // writes it in a single call at the end. Always returns true.
            foreach (DataRow row in Rows)
            {
                for (int i = 0; i < Columns.Count; i++)
                {
                    DataColumn col = Columns[i];
                    // Any column named コード is left out of the output.
                    if (col.ColumnName == "コード")
                    {
                        continue;
                    }
                    data += String.Format("{0:F6}", row[col]);
                    // The separator is placed by column index, so it follows every column other
                    // than the one at the last index.
                    if (i < Columns.Count - 1)
                    {
                        data += sep;
                    }
                }
                data += Environment.NewLine;
            }
            writer.Write(data);
            return true;
        }

        #endregion
        #region Overrides of DataTable
        protected override void OnColumnChanging(DataColumnChangeEventArgs e)
        {
            base.OnColumnChanging(e);
        }
        protected override void OnColumnChanged(DataColumnChangeEventArgs e)
        {
            base.OnColumnChanged(e);

            //近接性下限が入力されていない場合はメッセージを出力し、列にエラーを設定する
            if (e.Column.ColumnName == "近接性下限")
            {
                // When 近接性下限 changes, this tests the row's first column for DBNull. If it is null,
                // a message is shown and a column error is set; otherwise all errors on the row
                // are cleared.
                if (e.Row[0].Equals(DBNull.Value))
                {
                    MessageBox.Show("近接性下限の値を入力してください。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.Row.SetColumnError("近接性下限", "値を入力してください。");
                    return;
                }
                e.Row.ClearErrors();
            }
        }
        protected override void OnRowChanging(DataRowChangeEventArgs e)
        {
            base.OnRowChanging(e);
        }
        protected override void OnRowChanged(DataRowChangeEventArgs e)
        {
            base.OnRowChanged(e);

            // Runs only for added or changed rows and checks that the lower bound does not exceed
            // the upper bound.
            if (e.Action == DataRowAction.Add || e.Action == DataRowAction.Change)
            {
                Rsn.DSFactor.要因計算Row r = e.Row as Rsn.DSFactor.要因計算Row;

                //近接性下限が値を持っていないときはここでのチェックはしない
                if (r.Is近接性下限Null())
                {
                    return;
                }

                //近接性が１行しかあたえられていない場合近接性上限は値無し（近接性下限のみ値入れ）
                if (!r.Is近接性上限Null() && r.近接性下限 > r.近接性上限)
                {
                    e.Row.RowError = "近接性下限が近接性上限より大きい値になっています。";

                    string msg = null;
                    // FactorName comes from the FactorDetailsTBL base. When it is set, it is shown
                    // on its own line before the message.
                    FactorDetailsTBL bs = this;
                    if (bs.FactorName == null)
                    {
                        msg = "";
                    }
                    else
                    {
                        msg = "" + bs.FactorName + "\n";
                    }
                    msg = msg + "近接性下限が近接性上限より大きい値になっています。" + "\n値を確認して下さい。";
                    MessageBox.Show(msg, "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Reached when the bounds are in order or the upper bound is null, which clears
                // any earlier row or column error.
                e.Row.ClearErrors();
            }
        }
        #endregion
    }
}
