/*
 * Lists the land price survey points of the city being edited in the upper grid and the yearly
 * prices of the selected point in the lower grid. The constructor builds the column style, binds
 * the query result through a read-only DataView and shows the history of the first row. Each
 * change of the current cell calls ShowHistory again, which reads the selected EL through
 * CurrentEL. The map button and the close button share one CDataListCommon: JumpFillMap fills the
 * selected point on the map, and ClearFillMap undoes that fill before the form closes.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 地価公示標準地リスト
	/// 編集中の市区町村の地価公示標準地（M_KOUJI1）を一覧にし、選んだ標準地の年ごとの地価（各年の地価公示の表：
	/// CChikaData.MakeChikaDataList）を下に出す。「地図表示」で地図上の標準地へ移動し強調表示する。
	/// </summary>
	public class frmListChika : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid grdChika;
		private System.Windows.Forms.DataGrid grdHistory;
		private System.Windows.Forms.Button btnDispMap;
		private System.Windows.Forms.Button btnClose;
		private CRsnCommon m_RsnCommon;
		private CChikaData m_ChikaData;
		private CDataListCommon m_DataListCommon;

		public frmListChika(CRsnCommon cmn)
		{
			InitializeComponent();
			m_RsnCommon = cmn;
			m_ChikaData = new CChikaData(cmn.EditFigure);
			m_DataListCommon = new CDataListCommon(cmn);

			DataGridTableStyle ts = new DataGridTableStyle();
			// Each row holds the mapping name, the header text and the width. EL gets width 0, so
			// it stays in the bound row for lookups but is not visible.
			string[,] cols = { { "EL", "", "0" }, { "標準地番号", "標準地番号", "100" }, { "所在", "所在", "220" }, { "地価", "地価(円/㎡)", "100" } };
			for (int i = 0; i < cols.GetLength(0); i++)
			{
				DataGridTextBoxColumn cs = new DataGridTextBoxColumn();
				cs.MappingName = cols[i, 0];
				cs.HeaderText = cols[i, 1];
				cs.Width = int.Parse(cols[i, 2]);
				cs.NullText = "";
				// Index 3 is the price column. "#,#" adds group separators, so 125000 shows as
				// 125,000, and a value of 0 prints as empty text.
				if (i == 3) cs.Format = "#,#";
				ts.GridColumnStyles.Add(cs);
			}
			grdChika.TableStyles.Add(ts);

			try
			{
				// Ordering by the point number makes the first row, which becomes current first,
				// the lowest number.
				DataTable tbl = CRsnCommon.GetDataTable("SELECT EL, 標準地番号, 所在, 地価 FROM M_KOUJI1 ORDER BY 標準地番号", cmn.EditCityCode);
				DataView dv = new DataView(tbl);
				dv.AllowNew = false;
				dv.AllowEdit = false;
				dv.AllowDelete = false;
				grdChika.DataSource = dv;
				// With no rows CurrentEL returns null, so the map button is disabled.
				btnDispMap.Enabled = tbl.Rows.Count > 0;
				ShowHistory();
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		/// <summary>選択中の標準地の EL（無ければ null）</summary>
		private string CurrentEL()
		{
			if (grdChika.DataSource == null) return null;
			// The same DataSource and DataMember as the grid give the grid's own CurrencyManager,
			// so Position is the row the user selected.
			CurrencyManager cm = (CurrencyManager)grdChika.BindingContext[grdChika.DataSource, grdChika.DataMember];
			if (cm.Count == 0 || cm.Position < 0) return null;
			return ((DataRowView)cm.Current)["EL"].ToString();
		}

		/// <summary>選択中の標準地の各年の地価を表示する</summary>
		private void ShowHistory()
		{
			string el = CurrentEL();
			// Clearing first means that no selection or a failed GetChikaData leaves the lower
			// grid empty instead of showing the previous point.
			grdHistory.DataSource = null;
			if (el == null) return;
			if (m_ChikaData.GetChikaData(m_RsnCommon.EditCityCode, el))
			{
				grdHistory.DataSource = m_ChikaData.MakeChikaDataList();
			}
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.grdChika = new System.Windows.Forms.DataGrid();
			this.grdHistory = new System.Windows.Forms.DataGrid();
			this.btnDispMap = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.grdChika)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdHistory)).BeginInit();
			this.SuspendLayout();
			this.grdChika.CaptionText = "地価公示標準地";
			this.grdChika.DataMember = "";
			this.grdChika.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdChika.Location = new System.Drawing.Point(8, 8);
			this.grdChika.Name = "grdChika";
			this.grdChika.ReadOnly = true;
			this.grdChika.Size = new System.Drawing.Size(480, 200);
			this.grdChika.CurrentCellChanged += new System.EventHandler(this.grdChika_CurrentCellChanged);
			this.grdHistory.CaptionText = "地価の推移";
			this.grdHistory.DataMember = "";
			this.grdHistory.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdHistory.Location = new System.Drawing.Point(8, 216);
			this.grdHistory.Name = "grdHistory";
			this.grdHistory.ReadOnly = true;
			this.grdHistory.Size = new System.Drawing.Size(480, 140);
			this.btnDispMap.Location = new System.Drawing.Point(312, 364);
			this.btnDispMap.Name = "btnDispMap";
			this.btnDispMap.Size = new System.Drawing.Size(80, 28);
			this.btnDispMap.Text = "地図表示";
			this.btnDispMap.Click += new System.EventHandler(this.btnDispMap_Click);
			this.btnClose.Location = new System.Drawing.Point(408, 364);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 28);
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// frmListChika
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(496, 400);
			this.Controls.Add(this.grdChika);
			this.Controls.Add(this.grdHistory);
			this.Controls.Add(this.btnDispMap);
			this.Controls.Add(this.btnClose);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmListChika";
			this.ShowInTaskbar = false;
			this.Text = "地価公示標準地リスト";
			this.Load += new System.EventHandler(this.frmListChika_Load);
			((System.ComponentModel.ISupportInitialize)(this.grdChika)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdHistory)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void frmListChika_Load(object sender, System.EventArgs e)
		{
			this.Location = CRsnCommon.GetLocation();
		}

		/// <summary>
		/// This event also fires when only the column changes, so the history may be reloaded for
		/// the same row.
		/// </summary>
		private void grdChika_CurrentCellChanged(object sender, System.EventArgs e)
		{
			try
			{
				ShowHistory();
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		private void btnDispMap_Click(object sender, System.EventArgs e)
		{
			try
			{
				// 地価公示が表示されていなければ表示にする
				if (!m_RsnCommon.EnvInfo.bDispTika)
				{
					// The flag is saved with WriteEnvironment and the layer is redrawn before the
					// jump, so the point is visible when the map moves to it.
					m_RsnCommon.EnvInfo.bDispTika = true;
					m_RsnCommon.EnvInfo.WriteEnvironment();
					m_RsnCommon.EditFigure.SetULayerDraw();
				}
				m_DataListCommon.JumpFillMap(CurrentEL(), m_RsnCommon.EditCityCode);
			}
			catch
			{
				// Any failure, including a null EL, ends here with a fixed message, and the
				// exception detail is not shown.
				MessageBox.Show("地図ジャンプに失敗しました。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			m_DataListCommon.ClearFillMap(true);
			this.Close();
		}
	}
}
