/*
 * Shows the edit city's reference data of one DataKind in a grid bound to m_Table, which m_Cfg
 * supplies. On load, CheckDBViewFile runs before LoadList. New asks m_Cfg for a fresh data path
 * and adds a row for it to m_Table; Delete removes the current row through m_Cfg. Both rebuild the
 * grid. Checkbox and title edits in the grid reach m_Cfg only through OK, which commits the
 * pending cell edit and calls SaveUpdate. Cancel closes without calling SaveUpdate. The form owns
 * m_Cfg and disposes it with itself.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 参照データの設定画面（路線価・標準宅地・相続税）
	/// 編集地区の参照データ（RsnK の AttMdbView）を一覧し、表示するデータの選択（FLG）、
	/// 新しい参照データベースの作成（User.mdb の複写）と削除を行う（CViewDataCfg）。
	/// </summary>
	public class frmViewDataSet : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dgData;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.TextBox txtTitle;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnClose;
		private System.ComponentModel.Container components = null;

		private CRsnCommon m_RsnCommon;
		private DataKind m_Kind;
		private CViewDataCfg m_Cfg;
		private DataTable m_Table;

		public frmViewDataSet(CRsnCommon cmn, DataKind kind)
		{
			InitializeComponent();
			m_RsnCommon = cmn;
			m_Kind = kind;
			m_Cfg = new CViewDataCfg(cmn, kind);
			// InitializeComponent has already set the generic caption, so a kind outside these
			// three keeps it.
			switch (kind)
			{
				case DataKind.Rsn: this.Text = "路線価 参照データ設定"; break;
				case DataKind.Hjn: this.Text = "標準宅地 参照データ設定"; break;
				case DataKind.Szk: this.Text = "相続税 参照データ設定"; break;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				m_Cfg.Dispose();
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.dgData = new System.Windows.Forms.DataGrid();
			this.lblTitle = new System.Windows.Forms.Label();
			this.txtTitle = new System.Windows.Forms.TextBox();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dgData)).BeginInit();
			this.SuspendLayout();
			// 
			// dgData
			// 
			this.dgData.CaptionVisible = false;
			this.dgData.DataMember = "";
			this.dgData.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgData.Location = new System.Drawing.Point(12, 12);
			this.dgData.Name = "dgData";
			this.dgData.Size = new System.Drawing.Size(480, 200);
			this.dgData.TabIndex = 0;
			// 
			// lblTitle
			// 
			this.lblTitle.Location = new System.Drawing.Point(12, 224);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(60, 20);
			this.lblTitle.TabIndex = 1;
			this.lblTitle.Text = "タイトル";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtTitle
			// 
			this.txtTitle.Location = new System.Drawing.Point(76, 224);
			this.txtTitle.MaxLength = 50;
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(240, 19);
			this.txtTitle.TabIndex = 2;
			// 
			// btnNew
			// 
			this.btnNew.Location = new System.Drawing.Point(324, 220);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(80, 28);
			this.btnNew.TabIndex = 3;
			this.btnNew.Text = "新規作成";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(412, 220);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(80, 28);
			this.btnDelete.TabIndex = 4;
			this.btnDelete.Text = "削除";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(324, 260);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 28);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(412, 260);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 28);
			this.btnClose.TabIndex = 6;
			this.btnClose.Text = "キャンセル";
			// 
			// frmViewDataSet
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(504, 300);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnNew);
			this.Controls.Add(this.txtTitle);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.dgData);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmViewDataSet";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "参照データ設定";
			this.Load += new System.EventHandler(this.frmViewDataSet_Load);
			((System.ComponentModel.ISupportInitialize)(this.dgData)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void frmViewDataSet_Load(object sender, System.EventArgs e)
		{
			// ファイルが無くなった参照データは登録から外す
			m_Cfg.CheckDBViewFile();
			LoadList();
		}

		private void LoadList()
		{
			m_Table = m_Cfg.GetLookData(m_RsnCommon.EditCityCode);
			// On null the grid keeps its old binding and m_Table stays null, so Delete and OK then
			// do nothing with data.
			if (m_Table == null) return;

			DataGridTableStyle style = new DataGridTableStyle();
			// The style is applied only when MappingName equals the bound table's name.
			style.MappingName = m_Table.TableName;
			DataGridBoolColumn flg = new DataGridBoolColumn();
			flg.MappingName = "FLG";
			flg.HeaderText = "表示";
			// With nulls disallowed the checkbox toggles between two states only.
			flg.AllowNull = false;
			flg.Width = 40;
			style.GridColumnStyles.Add(flg);
			DataGridTextBoxColumn title = new DataGridTextBoxColumn();
			title.MappingName = "タイトル";
			title.HeaderText = "タイトル";
			title.Width = 160;
			style.GridColumnStyles.Add(title);
			DataGridTextBoxColumn path = new DataGridTextBoxColumn();
			path.MappingName = "パス";
			path.HeaderText = "パス";
			// Only the path column is locked; FLG and the title can be edited in place and are
			// saved on OK.
			path.ReadOnly = true;
			path.Width = 240;
			style.GridColumnStyles.Add(path);
			// Cleared before adding because LoadList runs again after every New and Delete, and
			// the collection rejects a second style with the same mapping name.
			dgData.TableStyles.Clear();
			dgData.TableStyles.Add(style);
			dgData.DataSource = m_Table;
		}

		private void btnNew_Click(object sender, System.EventArgs e)
		{
			if (txtTitle.Text.Trim().Length == 0)
			{
				MessageBox.Show("タイトルを入力してください。", CRsnCommon.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			try
			{
				string path = m_Cfg.NewDataTable(m_RsnCommon.EditCityCode);
				m_Cfg.InsertData(m_Table, txtTitle.Text.Trim(), path);
				// Cleared only on success, so after a failed create the typed title is still there
				// to retry.
				txtTitle.Text = "";
				LoadList();
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (m_Table == null || m_Table.Rows.Count == 0) return;
			// CurrentRowIndex is -1 when no row is current; the grid index is used directly as the
			// m_Table row index.
			int no = dgData.CurrentRowIndex;
			if (no < 0 || m_Table.Rows.Count <= no) return;
			if (MessageBox.Show("「" + m_Table.Rows[no]["タイトル"] + "」を削除しますか？", CRsnCommon.APP_NAME,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
			try
			{
				m_Cfg.Delete(m_Table, no);
				LoadList();
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (m_Table != null)
				{
					// Commits a cell still in edit into m_Table, otherwise the last change would
					// be missing when SaveUpdate runs.
					this.BindingContext[m_Table].EndCurrentEdit();
					m_Cfg.SaveUpdate();
				}
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
				// On failure the dialog stays open, so the user can retry or cancel.
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
