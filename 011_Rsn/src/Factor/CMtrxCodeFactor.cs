/*
 * Holds a code-matrix price factor. Each row has a two-digit コード, a 項目 label, and rate columns,
 * and a rate column is found by the code of the subject's item. GetRateOfGap looks up the code of
 * the input label, then reads the rate from the base code's row. GetFactorValue lets the user pick
 * a label from a list, and GetFactorCode maps a label back to its code. ReadFromFile numbers rows
 * 01 to 30 as it loads them, and RowOver30 tells listeners when edits push the table past 30 rows.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Rsn.UIForm;

namespace Rsn.Factor
{
    /// <summary>
    /// 行列コードタイプの内容を管理するクラス
    /// </summary>
    public class CMtrxCodeFactor : DSFactor.要因コードDataTable,IFactor 
    {
		/// <summary>
		/// 行数が30行を超えた通知用イベント
		/// </summary>
		public event EventHandler RowOver30;

		/// <summary>
		/// 要因基本情報
		/// </summary>
        private CRsnFactorBase m_BaseInfo;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">要因名</param>
        public CMtrxCodeFactor(string name)
        {
            TableName = name;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">要因名</param>
        public CMtrxCodeFactor(string name, DSFactor.M_要因Row dr):this(name)
        {
            if (dr.Is要因条件名称Null() || dr.Is要因条件項目Null() || dr.Is要因条件項目CODENull() || dr.Is要因項目TableNoNull())
            {
                return;
            }

            m_BaseInfo = new CRsnFactorBase(dr.要因条件名称, dr.要因条件項目, dr.要因条件項目CODE, EFactorType.MtrxCode, dr.要因項目TableNo);

            if (!dr.Is価格形成要因値Null())
            {
                m_BaseInfo.FactorValue = dr.価格形成要因値;
            }
        }

        #region IFactor 実装

        public double GetRateOfGap(string InPutVal , string basecode)
        {
            if (InPutVal == null || InPutVal == "")
                return 0 ;

            double rate = 0 ;
            int col = 0 ;

            // Takes the code of the first row whose 項目 equals the input label. For example, code
            // "03" gives col 3.
            foreach (DSFactor.要因コードRow r in Rows)
			{
                if (!r.IsコードNull() && !r.Is項目Null() && r.項目 == InPutVal)
                {
                    col = Convert.ToInt32(r.コード) ;
                    break;
                }
			}

			// A col of 0 means no label matched, or the matching row's code was "00". Either way
			// there is no gap.
			if (col == 0)
			{
				return 0;
			}

			// Column 0 is the code and column 1 the label, so col + 1 is the col-th rate column:
			// code "03" reads column 4. The loop does not break, so the last row with the base
			// code wins. If no row has the base code, the rate stays 0.
			foreach( DSFactor.要因コードRow r in Rows )
            {
				if( !r.IsコードNull() && r.コード == basecode )
                {
					rate = Convert.ToDouble( r[col+1] );
				}
			}
            return rate;
        }

        public string GetFactorValue(out string FactorCode)
        {
			FactorCode = null;
			// Builds a two-column list of code and label for the picker dialog. Rows without a
			// code are left out.
			DataTable dt = new DataTable("要因コードリスト");

			dt.Columns.Add(new DataColumn("CODE", Type.GetType("System.String")));
			dt.Columns.Add(new DataColumn("項目", Type.GetType("System.String")));

			// 値を設定する画面を呼出す為に値をDataTableに設定する。
			foreach (DSFactor.要因コードRow row_要因 in Rows)
			{
				if (!row_要因.IsコードNull())
				{
					// A coded row with no label stops the dialog. The method then returns an empty
					// string rather than null, and FactorCode stays null.
					if (row_要因.Is項目Null())
					{
						MessageBox.Show("比準表に値の入力されていない項目があります。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Information);
						return "";
					}
					object[] objArray = new object[2];
					objArray[0] = row_要因.コード;
					objArray[1] = row_要因.項目;
					dt.Rows.Add(objArray);
				}
			}

			frmSetFactor frm = new frmSetFactor(dt);
			frm.Text = "価格形成要因値設定";
			frm.StartPosition = FormStartPosition.CenterScreen;
			frm.ShowDialog();

			if (frm.m_SelectedIndex == -1)
			{
				return null;
			}

			// The selected index refers to the filtered list, not to this table's rows. Both code
			// and label are therefore read from the list.
			FactorCode = dt.Rows[frm.m_SelectedIndex][0].ToString();
			return dt.Rows[frm.m_SelectedIndex][1].ToString();
		}

        public string GetFactorCode(string FactorValue)
        {
			if (FactorValue == "")
			{
				return "";
			}

			// Returns the code of the first row whose label matches, or null when no label
			// matches.
			string factorCode = null;

			foreach (DSFactor.要因コードRow r in Rows)
			{
				if (!r.IsコードNull() && !r.Is項目Null() && r.項目 == FactorValue)
				{
					factorCode = r.コード;
					break;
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
        /// データファイル読み込み
        /// </summary>
        /// <param name="reader">読込みストリーム</param>
        /// <param name="sep">区切り文字</param>
        /// <returns>true:読込み成功, false:読込み失敗</returns>
        public bool ReadFromFile(TextReader reader, char sep)
        {
            // Unlike the continuous-quantity table, this loader does not call
            // BeginLoadData/EndLoadData. Each loaded row therefore raises the usual change events.
            Clear();

            try
            {
                int rcnt = 1;
				for (int i = 1; reader.Peek() != -1; ++i)
				{
                    //データ読込み
                    object[] data = new object[32];
                    // The code is generated from the count of loaded rows, not read from the file.
                    // Since WriteToFile leaves out the コード column, codes are renumbered from 01 in
                    // line order on every load.
                    data[0] = String.Format("{0:D2}", rcnt);

                    string[] arr = reader.ReadLine().Split(sep);
                    if (arr.Length > 1)
                    {
                        // File fields fill columns 1 to 31. The first field goes through
                        // CheckObjTypeStr as the label and the rest through CheckObjTypeDbl. For
                        // example, the line "A,1,2" fills columns 1 to 3, and columns 4 to 31 are
                        // set to 0. Fields past the 31st are ignored.
                        for (int j = 1; j < 32; j++)
                        {
                            if (j <= arr.Length)
                            {
                                data[j] = arr[j - 1];
                                if (j == 1)
                                {
                                    data[j] = CheckObjTypeStr(arr[j - 1]);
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
                        // At most 30 rows are loaded, and any later lines are not read.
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
        /// データファイル書出し
        /// </summary>
        /// <param name="writer">書込みストリーム</param>
        /// <param name="sep">区切り文字</param>
        /// <returns>常にtrue</returns>
        public bool WriteToFile(TextWriter writer, char sep)
        {
            // ファイル出力
            string data = "";

            // Writes every column except コード with six-decimal formatting. The separator follows
            // each column whose index is not the last.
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

        #region Overrides of DataTable
        protected override void OnColumnChanged(DataColumnChangeEventArgs e)
        {
            base.OnColumnChanged(e);

            CheckKmkFld(e);
        }
        protected override void OnRowChanging(DataRowChangeEventArgs e)
        {
            base.OnRowChanging(e);
        }
        protected override void OnRowChanged(DataRowChangeEventArgs e)
        {
            base.OnRowChanged(e);

			// Raised after every row change once the table holds more than 30 rows, with null event
			// args.
			if (Rows.Count > 30)
			{
				if (RowOver30 != null)
				{
					RowOver30(this, null);
				}
			}
        }
        #endregion
        #region OnLostFocusExメソッド
        /// <summary>
        /// OnLostFocusExイベント処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">イベント</param>
        public override void OnLostFocusEx(object sender, EventArgs e)
        {
            // Base lost-focus handling runs only when the current grid cell is past column 1.
            // Leaving the code or label column does not trigger it.
            DataGridTextBoxColumnEx dObj = sender as DataGridTextBoxColumnEx;
            // コントロールのハンドルを取得する
			DataGrid dgCnt = dObj.ParentCtrl as DataGrid;


            //ダイアログ表示
            if (dgCnt.CurrentCell.ColumnNumber > 1)
            {
                base.OnLostFocusEx(sender, e);
            }
        }
        #endregion
    }
}
