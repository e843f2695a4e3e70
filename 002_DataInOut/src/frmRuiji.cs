/*
 * Reuses frmRosen's list-and-select dialog with a query over M_RUIJI.JKONO. The selection comes
 * back through the base class's RosenList.
 */
using System.Collections;

namespace Data_In_Out
{
	/// <summary>
	/// 出力する状況類似地域を選択するダイアログ（M_RUIJIのJKONOを一覧し、選択をRuijiListで返す）
	/// </summary>
	public class frmRuiji : frmRosen
	{
		public frmRuiji() : base("出力する状況類似地域番号を選択してください。", "状況類似地域番号", "SELECT JKONO FROM M_RUIJI ORDER BY JKONO")
		{
			this.Name = "frmRuiji";
		}

		/// <summary>
		/// 選択した状況類似番号（未選択でOKのときはnull）
		/// </summary>
		public ArrayList RuijiList
		{
			get { return RosenList; }
		}
	}
}
