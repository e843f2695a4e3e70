/*
 * Sets up a map legend that colours lines by a price difference. Init reads the 差額 values from the
 * database and builds one legend label and one integer threshold per row. The NewAndOld case
 * builds them straight from the table. The other cases first show a comparison dialog and require
 * exactly one dataset to be checked. Labels go to m_SagakuNote, which GetNoteString returns, and
 * thresholds go to the inherited m_Kakakus. If the dialog is cancelled, m_bCancel is set instead.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;
using Rsn.UIForm;

namespace Rsn
{
	/// <summary>
	/// CColoringCommandDiff は、Rsn の概要の説明です
	/// </summary>
	public class CColoringCommandDiff : CColoringCommand
	{
		/// <summary>
		/// Legend labels returned by GetNoteString; the constructor gives 11 empty slots, and Init
		/// replaces them with the list it builds.
		/// </summary>
		private string[] m_SagakuNote;
		/// <summary>
		/// Set only by SelectFormShow: the MDB path of the city being edited, alongside the
		/// comparison path from column 1 of the chosen dataset's row.
		/// </summary>
		private string m_pathBase;
		private string m_pathComp;

		//--------------------------------------------------------------
		// 生成子
		//--------------------------------------------------------------
		/// <summary>
		/// 差額塗り色分け用コンストラクタ
		/// </summary>
		/// <param name="style">路線価指定</param>
		/// <param name="Obj">背景指定</param>
		public CColoringCommandDiff(EColoringStyle style, EColoringObj Obj) : base(style, Obj)
		{
			m_NoteKind = NoteKind.Diff;
			m_SagakuNote = new string[11];
		}

		//--------------------------------------------------------------
		// メソッド
		//--------------------------------------------------------------
		/// <summary>
		/// 差額用初期設定
		/// </summary>
		public override void Init()
		{
			DataKind kind = DataKind.None;
			string frmText = null;	// 比較フォーム用テキスト
			string sql = "SELECT 差額 FROM ";
			DataTable tbl = null;
			ArrayList al = null;

			// The case picks the source table and whether a dialog is shown; ReadSzkLine reads the
			// 相続 table, every other case reads S_価格色塗り.
			switch (m_ColoringObj)
			{
				case EColoringObj.NewAndOld:
					kind = DataKind.Rsn;
					sql += "S_価格色塗り";
					tbl = CRsnCommon.GetDataTable(sql, CRsnCommon.GetRsnConStr());
					al = this.RsnAndNew(tbl);
					break;
				case EColoringObj.ReadSzkLine:
					kind = DataKind.Szk;
					frmText = "相続税路線価線ﾃﾞｰﾀ比較設定";
					sql += "S_相続価格色塗り";
					tbl = CRsnCommon.GetDataTable(sql, CRsnCommon.GetRsnConStr());
					al = this.SelectFormShow(frmText, sql, tbl, kind);
					break;
				default:
					kind = DataKind.Rsn;
					frmText = "路線価線ﾃﾞｰﾀ比較設定";
					sql += "S_価格色塗り";
					tbl = CRsnCommon.GetDataTable(sql, CRsnCommon.GetRsnConStr());
					al = this.SelectFormShow(frmText, sql, tbl, kind);
					break;
			}

			// A null list means the dialog was cancelled; m_SagakuNote then keeps its previous
			// contents.
			if (al != null)
			{
				m_SagakuNote = (string[])al.ToArray(typeof(string));
			}
			else
			{
				//キャンセル
				m_bCancel = true;
			}
		}
		/// <summary>
		/// 実データをベースに新路線価の差額
		/// </summary>
		private ArrayList RsnAndNew(DataTable tbl)
		{
			ArrayList al = new ArrayList();
			ArrayList intal = new ArrayList();

			//その地域にある差額のみ表示する
			foreach(DataRow row in tbl.Rows)
			{
				// Each row adds one label and one threshold in the same order, so index i of the
				// labels and of m_Kakakus describe the same row.
				al.Add("路線価と新路線価の差額：差額：" + Convert.ToString(row[0]));
				intal.Add(Convert.ToInt32(row[0]));
			}
			m_Kakakus = (int[])intal.ToArray(typeof(int));
			return al;
		}
		/// <returns>
		/// ArrayList 地域の差額
		/// </returns>
		private ArrayList SelectFormShow(string frmText, string sql, DataTable tbl, DataKind Kind)
		{
			ArrayList al = new ArrayList();

			//一つ選ばれるまで繰り返すフラグ
			bool bSelectTwo = true;

			using (frmRsnComparison frm = new frmRsnComparison(m_RsnCommon, Kind))
			{
				frm.Text = frmText;

				// The dialog is reopened until OK is pressed with exactly one item checked; any
				// other count shows a message and loops, and Cancel returns null.
				while (bSelectTwo)
				{
					if (frm.ShowDialog() == DialogResult.OK)
					{
						if (frm.lstRsnData.CheckedItems.Count == 1)
						{
							break;
						}
						else
						{
							MessageBox.Show("実データと比較を行う１項目を選んでください。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
					}
					else
					{
						// キャンセル
						return null;
					}
				}
				// 実データの格納
				string strBase = "実データ";
				// Single quotes are doubled so the title can sit inside a DataTable.Select filter;
				// the matching row's column 0 becomes the label text.
				string strTitle = Convert.ToString(frm.lstRsnData.CheckedItems[0]).Replace("'", "''");
				string sByte = frm.ReadedData.Select("タイトル  ='" + strTitle + "'")[0][0].ToString();

				m_pathBase = CRsnCommon.GetMDBPath(m_RsnCommon.EditCityCode);
				m_pathComp = frm.ReadedData.Select("タイトル  ='" + strTitle + "'")[0][1].ToString();

				// Where文を取り除いて全部のデータを取る
				int iWhere = sql.IndexOf(" WHERE ", StringComparison.OrdinalIgnoreCase);
				if (iWhere >= 0)
				{
					sql = sql.Substring(0, iWhere);
				}

				tbl = CRsnCommon.GetDataTable(sql, CRsnCommon.GetRsnConStr());

				int i = 0;
				
				m_Kakakus = new int[11];
				
				foreach(DataRow row in tbl.Rows)
				{
					// The eleventh row's label shows the previous row's value plus one (row 9 =
					// 1000 gives "差額：1001"), while m_Kakakus[10] still stores row 10's own value.
					if (i  == 10)
					{
						al.Add(String.Format("{0}と{1}：差額：" + Convert.ToString(Convert.ToInt32(tbl.Rows[i - 1][0]) + 1),strBase,sByte));
					}
					else
					{
						al.Add(String.Format("{0}と{1}：差額：" + Convert.ToString(row[0]),strBase,sByte));
					}
					m_Kakakus[i] = (int)row[0];
					i++;
				}
			}
			return al;
		}

		/// <summary>
		/// 差額もりの判例を作成
		/// </summary>
		/// <returns>差額色塗りの判例</returns>
		protected override string[] GetNoteString()
		{
			// Before Init succeeds this is the constructor's empty array.
			return m_SagakuNote;
		}

	}
}
