/*
 * Holds a numeric-matrix price factor. Each row has a two-digit コード, a range from 範囲1 (inclusive)
 * to 範囲2 (exclusive), and rate columns; a null 範囲2 leaves the range open upward. GetRateOfGap
 * finds the row whose range holds the input, uses that row's code as a column offset, and reads
 * the rate from the base code's row. GetFactorValue and GetFactorCode use the same range search to
 * turn a number into a row code. ReadFromFile loads at most 30 rows and renumbers their codes, and
 * the change overrides flag reversed ranges.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Rsn.UIForm;

namespace Rsn.Factor
{
    /// <summary>
    /// 行列数値タイプの内容を管理するクラス
    /// </summary>
    public class CMtrxNmbrFactor : DSFactor.要因数値DataTable ,IFactor
    {
        /// <summary>
        /// 要因基本情報
        /// </summary>
        private CRsnFactorBase m_BaseInfo;
 
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">要因名</param>
        public CMtrxNmbrFactor(string name)
        {
            TableName = name;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">要因名</param>
        public CMtrxNmbrFactor(string name, DSFactor.M_要因Row dr):this(name)
        {
            if (dr.Is要因条件名称Null() || dr.Is要因条件項目Null() || dr.Is要因条件項目CODENull() || dr.Is要因項目TableNoNull())
            {
                return;
            }

            m_BaseInfo = new CRsnFactorBase(dr.要因条件名称, dr.要因条件項目, dr.要因条件項目CODE, EFactorType.MtrxNmbr, dr.要因項目TableNo);

            if (!dr.Is価格形成要因値Null())
            {
                m_BaseInfo.FactorValue = dr.価格形成要因値;
            }
        }

        #region IFactor 実装
        public double GetRateOfGap(string InPutVal, string basecode)
        {
            if (InPutVal == null || InPutVal == "")
                return 0;

            // A first row without 範囲2 gives no gap. Below the first row's 範囲1, or at or above the
            // last row's 範囲2 when it is set, the gap is also 0. A non-numeric input makes
            // double.Parse throw.
            DSFactor.要因数値Row r = Rows[0] as DSFactor.要因数値Row;
            
            if ( r.Is範囲2Null() )
                return 0 ;
            
            double val = double.Parse( InPutVal );
            
            if ( val < r.範囲1 )
                return 0 ;

            r = Rows[Rows.Count - 1] as DSFactor.要因数値Row;
            
            if ( !r.Is範囲2Null() )
            {
                double val2 = double.Parse( InPutVal );
                if (val2 >= r.範囲2)
                    return 0 ;
            }

            double rate = 0 ;
            int col = 0 ;

            
		    // Finds the first row whose range holds the input. For example, with rows 01 [0,10),
		    // 02 [10,20) and 03 [20,∞), the input 15 gives col 2.
		    foreach( DSFactor.要因数値Row row in Rows )
            {
                double val3 = 0;
                if (row.Is範囲2Null())
                {
                    val3 = Double.MaxValue;
                }
                else
                {
                    val3 = row.範囲2;
                }
            
                if ( !row.Is範囲1Null() && row.範囲1 <= Convert.ToDouble( InPutVal ) &&  Convert.ToDouble( InPutVal ) < val3 )
                {
                    col = Convert.ToInt32( row.コード );
                    break;
                }
			}

		    // Columns 1 and 2 hold the range, so col + 2 is the col-th rate column: code 02 reads
		    // column 4. A null cell leaves the rate unchanged. The last row with the base code
		    // wins.
		    foreach( DSFactor.要因数値Row row in Rows )
            {
                if ( !row.IsコードNull() &&　row.コード == basecode && !row.IsNull(col + 2 ) )
                {
                    rate = Convert.ToDouble( row[col + 2] );
                }
			}

            return rate;
        }

		/// <summary>
		/// 価格形成要因値設定
		/// </summary>
		/// <param name="FactorCode"></param>
		/// <returns></returns>
        public string GetFactorValue(out string FactorCode)
        {
            // Shows frmSetFactor without a list and returns the entered number as the value.
            FactorCode = null;
            Rsn.UIForm.frmSetFactor frm = new Rsn.UIForm.frmSetFactor();
            frm.Text = "価格形成要因値設定";
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.ShowDialog();

            if (frm.m_SelectedIndex == -1)
			{
                return null;
            }

			string factorCode = null;

            foreach (DSFactor.要因数値Row r in Rows)
			{

                double val = 0;
                if (r.Is範囲2Null())
                {
                    val = Double.MaxValue;
                }
                else
                {
                    val = r.範囲2;
                }
            
                if (!r.Is範囲1Null() && r.範囲1 <= Convert.ToDouble(frm.m_SelectedString) && Convert.ToDouble(frm.m_SelectedString) < val)
                {
                    //行コード
					factorCode = r.コード;
                    break;
                }
            }

            FactorCode = factorCode;
            return frm.m_SelectedString;
        }

        public string GetFactorCode(string FactorValue)
		{
			// Maps a number to the code of the first row whose range holds it. Returns null when
			// nothing matches or when the text cannot be parsed.
			if (FactorValue == "")
			{
				return "";
			}

			string factorCode = null;

			foreach (DSFactor.要因数値Row r in Rows)
			{
				double val = 0;
				if (r.Is範囲2Null())
				{
					val = Double.MaxValue;
				}
				else
				{
					val = r.範囲2;
				}

				if (!r.Is範囲1Null())
				{
					double chkval = 0;
					try
					{
						chkval = Double.Parse(FactorValue);
					}
					catch
					{
						return null;
					}
					if (r.範囲1 <= chkval && chkval < val)
					{
						factorCode = r.コード;
						break;
					}
				}
			}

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
			// Each line fills up to 32 columns after the generated code. Those columns are 範囲1,
			// 範囲2, and then the rates. Missing fields become 0.
			Clear();

			int rcnt = 1;
			try
			{
				for (int i = 1; reader.Peek() != -1; ++i)
				{
					//データ読込み
					object[] data = new object[33];
					data[0] = String.Format("{0:D2}", rcnt);

					string[] arr = reader.ReadLine().Split(sep);
					if (arr.Length > 1)
					{
						for (int j = 1; j < 33; j++)
						{
							if (j <= arr.Length)
							{
								// An empty second field becomes DBNull, which is how an open-ended
								// top range is stored.
								if (j == 2 && arr[j - 1] == "")
								{
									data[j] = System.DBNull.Value;
								}
								else
								{
									data[j] = CheckObjTypeDbl(arr[j - 1]);
								}
							}
							else if (j > arr.Length)
							{
								data[j] = 0;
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

			return true;
        }
        /// <summary>
        /// ファイル書込み
        /// </summary>
        /// <param name="writer">書込みストリーム</param>
        /// <param name="sep">区切り文字</param>
        /// <returns>true:成功, false:失敗</returns>
        public bool WriteToFile(TextWriter writer, char sep)
        {
			// ファイル出力
			string data = "";

			// The コード column is left out, so codes are always regenerated from line order when the
			// file is read back.
			foreach (DataRow row in Rows)
			{
				for (int i = 0; i < Columns.Count; i++)
				{
					DataColumn col = Columns[i];
					if (col.ColumnName == "コード")
					{
						continue;
					}
					data += String.Format("{0:F6}", row[col]);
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

        /// <summary>
        /// OnColumnChangedイベント処理
        /// </summary>
        /// <param name="e">イベント</param>
        protected override void OnColumnChanged(DataColumnChangeEventArgs e)
        {
            base.OnColumnChanged(e);

            CheckKmkFld(e);
        }

        protected override void OnRowChanged(DataRowChangeEventArgs e)
        {
            base.OnRowChanged(e);

            if ( e.Action == DataRowAction.Add || e.Action == DataRowAction.Change )
            {
                Rsn.DSFactor.要因数値Row r = e.Row as Rsn.DSFactor.要因数値Row ;

                // A reversed range sets a row error and shows a message, with FactorName on its
                // own line first when set. Any other added or changed row has its errors cleared.
                if ( !r.Is範囲2Null() && r.範囲1 > r.範囲2 )
                {
					e.Row.RowError = "範囲1が範囲2より大きい値になっています。";

					string msg = null;
                    FactorDetailsTBL bs = this ;
					if (bs.FactorName == null)
					{
						msg = "";
					}
					else
					{
						msg = "" + bs.FactorName + "\n";
					}
                    msg = msg  +  "範囲1が範囲2より大きい値になっています。\n値を確認して下さい。";
                    MessageBox.Show( msg , "路線価等情報公開システムVer4.00" , MessageBoxButtons.OK , MessageBoxIcon.Information );
                }
                else
                {
                    e.Row.ClearErrors();
                }
            }
        }

        /// <summary>
        /// OnLostFocusExイベント処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">イベント</param>
        public override void OnLostFocusEx(object sender, EventArgs e)
        {
            // Base lost-focus handling runs for column 1 and for columns after 2. It is skipped
            // for column 0 and for column 2, the 範囲2 column.
            DataGridTextBoxColumnEx dObj = sender as DataGridTextBoxColumnEx;
            // コントロールのハンドルを取得する
            DataGrid dgCnt = dObj.ParentCtrl as DataGrid;
            DataGridCell dgCell = dgCnt.CurrentCell;

            //ダイアログ表示
            if (dgCell.ColumnNumber == 1 || dgCnt.CurrentCell.ColumnNumber > 2)
            {
                base.OnLostFocusEx(sender, e);
            }
        }
    }
}
