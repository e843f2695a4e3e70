/*
 * Searches the route-value lines of the city being edited and shows the matches in a list dialog.
 * It also holds static helpers that the other search forms share. A search runs in this order:
 * MinMax checks the range and builds its condition, each optional condition is built separately,
 * Where joins the non-empty ones, the query runs for EditCityCode, Found reports an empty result,
 * then a modal list opens. The helpers keep no state and only touch the controls, lists and
 * strings passed in.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 路線価線検索
	/// 路線価番号（部分一致）・街路種別・状況類似地域番号（部分一致）・路線価の範囲で編集中の市区町村の路線価線を探し、
	/// 見つかった路線価線を路線価一覧（frmListRsn）に出す。一覧の「地図表示」で地図上の路線価線へ移動し強調表示する。
	/// </summary>
	public class frmSearchRsn : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtRsnNo;
		private System.Windows.Forms.ComboBox cboGairo;
		private System.Windows.Forms.TextBox txtJkoNo;
		private System.Windows.Forms.TextBox txtPriceMin;
		private System.Windows.Forms.TextBox txtPriceMax;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.Button btnClose;
		private CRsnCommon m_RsnCommon;
		private CRsnData m_Data;

		public frmSearchRsn(CRsnCommon cmn, CRsnData data)
		{
			InitializeComponent();
			m_RsnCommon = cmn;
			m_Data = data;
			ArrayList list = new ArrayList();
			CRsnAttCmn.GetGairoList(list);
			AddAll(cboGairo, list);
		}

		/// <summary>
		/// 「指定なし」（値 -1：条件にしない）を先頭に付けてコンボボックスに一覧を入れる（検索画面で共通）
		/// </summary>
		internal static void AddAll(ComboBox cbo, ArrayList list)
		{
			// Inserts into the caller's own list, so passing the same ArrayList twice would add
			// two "指定なし" entries.
			list.Insert(0, new CAttDataListItem("-1", "指定なし"));
			CRsnAttCmn.SettingComboBox(cbo, list, 0);
		}

		/// <summary>
		/// 空でない条件を AND でつないだ WHERE 句（条件がなければ空）を返す（検索画面で共通）
		/// </summary>
		internal static string Where(params string[] conds)
		{
			ArrayList list = new ArrayList();
			foreach (string c in conds)
			{
				// An empty string means no condition. A null would throw here, because Length is
				// read.
				if (c.Length > 0) list.Add(c);
			}
			// For ("", "A", "B") this returns " WHERE A AND B". The leading space lets it follow
			// the FROM clause directly.
			return list.Count == 0 ? "" : " WHERE " + string.Join(" AND ", (string[])list.ToArray(typeof(string)));
		}

		/// <summary>検索・閉じるボタン（上端 y）と画面の設定（検索画面で共通）</summary>
		internal static void SetSearchForm(Form f, Button btnSearch, Button btnClose, int y, string text)
		{
			// The search button sits at x 120 and the close button at x 208, both on row y.
			btnSearch.Location = new Point(120, y);
			btnSearch.Name = "btnSearch";
			btnSearch.Size = new Size(80, 28);
			btnSearch.Text = "検索";
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.Location = new Point(208, y);
			btnClose.Name = "btnClose";
			btnClose.Size = new Size(80, 28);
			btnClose.Text = "閉じる";
			f.AcceptButton = btnSearch;
			f.AutoScaleBaseSize = new Size(5, 12);
			f.CancelButton = btnClose;
			// The height is y plus 40, which leaves room for the 28-pixel buttons. For example, y
			// 116 gives a 300 by 156 client area.
			f.ClientSize = new Size(300, y + 40);
			f.Controls.Add(btnSearch);
			f.Controls.Add(btnClose);
			f.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			f.FormBorderStyle = FormBorderStyle.FixedDialog;
			f.MaximizeBox = false;
			f.MinimizeBox = false;
			// The name comes from the runtime type, for example "frmSearchHjn".
			f.Name = f.GetType().Name;
			f.ShowInTaskbar = false;
			f.StartPosition = FormStartPosition.CenterParent;
			f.Text = text;
		}

		/// <summary>
		/// 範囲の入力チェック（整数）の後、範囲の検索条件を作る（検索画面で共通）
		/// </summary>
		internal static bool MinMax(TextBox min, TextBox max, string fld, out string sql)
		{
			// Set before validation, so the out value is defined even when false is returned.
			sql = "";
			if (!CRsnAttCmn.CheckStringNum(min) || !CRsnAttCmn.CheckStringNum(max))
			{
				return false;
			}
			sql = CRsnAttCmn.MakeMinMaxSQL(min.Text, max.Text, fld);
			return true;
		}

		/// <summary>
		/// 範囲の下限のテキストボックスの右に「～」と上限のテキストボックスを置く（検索画面で共通）
		/// </summary>
		internal static TextBox AddMax(Control parent, TextBox min)
		{
			Label lbl = new Label();
			lbl.Text = "～";
			// If the minimum box's right edge is at 196, the "～" label goes at x 200, three pixels
			// below the box top, and the maximum box goes at x 216.
			lbl.Location = new Point(min.Right + 4, min.Top + 3);
			lbl.Size = new Size(16, 16);
			TextBox max = new TextBox();
			max.Location = new Point(min.Right + 20, min.Top);
			// The maximum box copies the minimum box's size.
			max.Size = min.Size;
			parent.Controls.Add(lbl);
			parent.Controls.Add(max);
			return max;
		}

		/// <summary>
		/// 検索結果がないときの表示（検索画面で共通）
		/// </summary>
		internal static bool Found(DataTable tbl)
		{
			// A null table counts as no result, the same as zero rows.
			if (tbl != null && tbl.Rows.Count > 0)
			{
				return true;
			}
			MessageBox.Show("該当するデータがありません。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
			return false;
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.cboGairo = new System.Windows.Forms.ComboBox();
			this.btnSearch = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.txtRsnNo = frmAttHjn.AddRow(this, "路線価番号", 12, 12, 120);
			this.txtRsnNo.Name = "txtRsnNo";
			frmAttHjn.AddLabel(this, "街路種別", 36, 12);
			this.cboGairo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboGairo.Location = new System.Drawing.Point(116, 36);
			this.cboGairo.Name = "cboGairo";
			this.cboGairo.Size = new System.Drawing.Size(120, 20);
			this.txtJkoNo = frmAttHjn.AddRow(this, "状況類似地域番号", 60, 12, 120);
			this.txtJkoNo.Name = "txtJkoNo";
			this.txtPriceMin = frmAttHjn.AddRow(this, "路線価(円/㎡)", 84, 12, 80);
			this.txtPriceMin.Name = "txtPriceMin";
			this.txtPriceMax = AddMax(this, this.txtPriceMin);
			this.txtPriceMax.Name = "txtPriceMax";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// frmSearchRsn
			// 
			this.Controls.Add(this.cboGairo);
			frmSearchRsn.SetSearchForm(this, this.btnSearch, this.btnClose, 116, "路線価線検索");
			this.ResumeLayout(false);

		}
		#endregion

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			string price;
			// The range applies to the 路線価格 column.
			if (!MinMax(txtPriceMin, txtPriceMax, "路線価格", out price)) return;
			string sql = "SELECT R_GAIRO.項目,EL , 路線番号 , 主要街路FLG , 状況類似番号 , 路線価格"
				+ " FROM M_ROSEN INNER JOIN R_GAIRO ON M_ROSEN.主要街路FLG = R_GAIRO.CODE"
				+ Where(CRsnAttCmn.MakeLikeSQL(txtRsnNo.Text, "路線番号"), CRsnAttCmn.MakeComboxSQL(cboGairo, "M_ROSEN.主要街路FLG"),
					CRsnAttCmn.MakeLikeSQL(txtJkoNo.Text, "状況類似番号"), price)
				+ " ORDER BY 路線番号";
			try
			{
				DataTable tbl = m_RsnCommon.GetDataTableSimEx(sql, m_RsnCommon.EditCityCode);
				if (!Found(tbl)) return;
				using (frmListRsn frm = new frmListRsn(m_RsnCommon, m_Data, tbl))
				{
					frm.ShowDialog(this);
				}
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}
	}
}
