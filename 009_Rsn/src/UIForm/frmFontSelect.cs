/*
 * Asks for a piece of text and a display style taken from the S_UserAnn rows that have both a
 * UserLTP and a FONT. m_Styles keeps the rows in the same order as the combo items, so
 * SelectedIndex indexes the rows directly. FONT is split on commas into a name, a size and a Win32
 * colour number, which the Select* properties parse. The OK button is enabled only while both the
 * text and a style are present.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 文字入力
	/// 地図に置く文字と、その標示スタイル（S_UserAnn の UserLTP と "フォント名,サイズ,色" の FONT）を選ぶ。
	/// 選んだスタイルの番号は文字の Name になり、描画時に同じスタイルで表示される（CEditFigure.DrawObject）。
	/// </summary>
	public class frmFontSelect : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblText;
		private System.Windows.Forms.TextBox txtText;
		private System.Windows.Forms.Label lblStyle;
		private System.Windows.Forms.ComboBox cboStyle;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnClose;
		private CRsnCommon m_RsnCommon;
		private DataTable m_Styles;

		public frmFontSelect(CRsnCommon cmn)
		{
			InitializeComponent();
			m_RsnCommon = cmn;

			m_Styles = CRsnCommon.GetDataTable("SELECT UserLTP, FONT FROM S_UserAnn WHERE UserLTP IS NOT NULL AND FONT IS NOT NULL ORDER BY UserLTP", CRsnCommon.GetRsnConStr());
			foreach (DataRow r in m_Styles.Rows)
			{
				string[] font = ((string)r["FONT"]).Split(',');
				// An item reads as "UserLTP：name size"; when FONT has no comma, the size part is
				// empty.
				cboStyle.Items.Add(r["UserLTP"] + "：" + font[0] + " " + (font.Length > 1 ? font[1] : ""));
			}
			// Selecting the first item raises Input_Changed, but OK stays off because the text is
			// still empty.
			if (cboStyle.Items.Count > 0) cboStyle.SelectedIndex = 0;
		}

		/// <summary>入力した文字</summary>
		public string InputText
		{
			get { return txtText.Text; }
		}

		private string[] SelectFont
		{
			// The properties below expect this to be read after OK, when Input_Changed has ensured
			// a style is selected.
			get { return ((string)m_Styles.Rows[cboStyle.SelectedIndex]["FONT"]).Split(','); }
		}

		public Color SelectForeColor
		{
			// FromWin32 reads the number as 0x00BBGGRR, so 255 gives red.
			get { return ColorTranslator.FromWin32(int.Parse(SelectFont[2])); }
		}

		public string SelectFontName
		{
			get { return SelectFont[0]; }
		}

		public float SelectSize
		{
			get { return float.Parse(SelectFont[1]); }
		}

		/// <summary>選んだスタイルの番号（UserLTP）</summary>
		public int SelectNo
		{
			get { return int.Parse(m_Styles.Rows[cboStyle.SelectedIndex]["UserLTP"].ToString()); }
		}


		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblText = new System.Windows.Forms.Label();
			this.txtText = new System.Windows.Forms.TextBox();
			this.lblStyle = new System.Windows.Forms.Label();
			this.cboStyle = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblText
			// 
			this.lblText.Location = new System.Drawing.Point(8, 12);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(64, 16);
			this.lblText.Text = "文字";
			// 
			// txtText
			// 
			this.txtText.Location = new System.Drawing.Point(76, 8);
			this.txtText.Name = "txtText";
			this.txtText.Size = new System.Drawing.Size(212, 19);
			this.txtText.TabIndex = 0;
			this.txtText.TextChanged += new System.EventHandler(this.Input_Changed);
			// 
			// lblStyle
			// 
			this.lblStyle.Location = new System.Drawing.Point(8, 44);
			this.lblStyle.Name = "lblStyle";
			this.lblStyle.Size = new System.Drawing.Size(64, 16);
			this.lblStyle.Text = "文字種別";
			// 
			// cboStyle
			// 
			this.cboStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboStyle.Location = new System.Drawing.Point(76, 40);
			this.cboStyle.Name = "cboStyle";
			this.cboStyle.Size = new System.Drawing.Size(212, 20);
			this.cboStyle.TabIndex = 1;
			this.cboStyle.SelectedIndexChanged += new System.EventHandler(this.Input_Changed);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Enabled = false;
			this.btnOK.Location = new System.Drawing.Point(120, 76);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 28);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "決定";
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(208, 76);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 28);
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "キャンセル";
			// 
			// frmFontSelect
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(300, 116);
			this.Controls.Add(this.lblText);
			this.Controls.Add(this.txtText);
			this.Controls.Add(this.lblStyle);
			this.Controls.Add(this.cboStyle);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnClose);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmFontSelect";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "文字入力";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>文字とスタイルがそろったときだけ決定できる</summary>
		private void Input_Changed(object sender, System.EventArgs e)
		{
			btnOK.Enabled = txtText.Text.Length > 0 && cboStyle.SelectedIndex >= 0;
		}
	}
}
