/*
 * Lets the user pick a folder, checks it against the edit city code through m_Inport, and shows
 * the message m_Inport returns. The import button is enabled only after a successful check.
 * Importing needs a non-empty trimmed title, passes it to InportALL, then clears the main window
 * text. The import button is disabled again afterwards, so a second import needs a fresh check.
 * Errors go to CRsnCommon.ShowErrMessage, and the wait cursor is reset whether the import succeeds
 * or fails.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// CDからの参照データ設定画面
	/// 配布CDのフォルダ（SETUP.DAT と ATTMDB\都道府県\市区町村コード.mdb）を確認し、
	/// 含まれる属性データを編集地区の参照データとして取り込む（CInportKernelDataCD）。
	/// </summary>
	public class frmViewCdDataSet : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblPath;
		private System.Windows.Forms.TextBox txtPath;
		private System.Windows.Forms.Button btnRef;
		private System.Windows.Forms.Button btnCheck;
		private System.Windows.Forms.Label lblKakunin;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.TextBox txtTitle;
		private System.Windows.Forms.Button btnInport;
		private System.Windows.Forms.Button btnClose;

		private CRsnCommon m_RsnCommon;
		private CInportKernelDataCD m_Inport;

		public frmViewCdDataSet(CRsnCommon cmn)
		{
			InitializeComponent();
			m_RsnCommon = cmn;
			// One instance serves both the check and the import, so InportALL runs on whatever the
			// most recent CheckCD call left in it.
			m_Inport = new CInportKernelDataCD(cmn);
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblPath = new System.Windows.Forms.Label();
			this.txtPath = new System.Windows.Forms.TextBox();
			this.btnRef = new System.Windows.Forms.Button();
			this.btnCheck = new System.Windows.Forms.Button();
			this.lblKakunin = new System.Windows.Forms.Label();
			this.lblTitle = new System.Windows.Forms.Label();
			this.txtTitle = new System.Windows.Forms.TextBox();
			this.btnInport = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblPath
			// 
			this.lblPath.Location = new System.Drawing.Point(12, 16);
			this.lblPath.Name = "lblPath";
			this.lblPath.Size = new System.Drawing.Size(60, 20);
			this.lblPath.TabIndex = 0;
			this.lblPath.Text = "CDの場所";
			this.lblPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtPath
			// 
			this.txtPath.Location = new System.Drawing.Point(76, 16);
			this.txtPath.Name = "txtPath";
			this.txtPath.Size = new System.Drawing.Size(240, 19);
			this.txtPath.TabIndex = 1;
			// 
			// btnRef
			// 
			this.btnRef.Location = new System.Drawing.Point(324, 12);
			this.btnRef.Name = "btnRef";
			this.btnRef.Size = new System.Drawing.Size(60, 28);
			this.btnRef.TabIndex = 2;
			this.btnRef.Text = "参照...";
			this.btnRef.Click += new System.EventHandler(this.btnRef_Click);
			// 
			// btnCheck
			// 
			this.btnCheck.Location = new System.Drawing.Point(392, 12);
			this.btnCheck.Name = "btnCheck";
			this.btnCheck.Size = new System.Drawing.Size(60, 28);
			this.btnCheck.TabIndex = 3;
			this.btnCheck.Text = "確認";
			this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
			// 
			// lblKakunin
			// 
			this.lblKakunin.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblKakunin.Location = new System.Drawing.Point(12, 48);
			this.lblKakunin.Name = "lblKakunin";
			this.lblKakunin.Size = new System.Drawing.Size(440, 24);
			this.lblKakunin.TabIndex = 4;
			this.lblKakunin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTitle
			// 
			this.lblTitle.Location = new System.Drawing.Point(12, 84);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(60, 20);
			this.lblTitle.TabIndex = 5;
			this.lblTitle.Text = "タイトル";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtTitle
			// 
			this.txtTitle.Location = new System.Drawing.Point(76, 84);
			this.txtTitle.MaxLength = 50;
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(240, 19);
			this.txtTitle.TabIndex = 6;
			// 
			// btnInport
			// 
			this.btnInport.Enabled = false;
			this.btnInport.Location = new System.Drawing.Point(284, 120);
			this.btnInport.Name = "btnInport";
			this.btnInport.Size = new System.Drawing.Size(80, 28);
			this.btnInport.TabIndex = 7;
			this.btnInport.Text = "取込";
			this.btnInport.Click += new System.EventHandler(this.btnInport_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(372, 120);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 28);
			this.btnClose.TabIndex = 8;
			this.btnClose.Text = "閉じる";
			// 
			// frmViewCdDataSet
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(464, 160);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnInport);
			this.Controls.Add(this.txtTitle);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblKakunin);
			this.Controls.Add(this.btnCheck);
			this.Controls.Add(this.btnRef);
			this.Controls.Add(this.txtPath);
			this.Controls.Add(this.lblPath);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmViewCdDataSet";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CDからデータ設定";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnRef_Click(object sender, System.EventArgs e)
		{
			using (FolderBrowserDialog dlg = new FolderBrowserDialog())
			{
				// Seeding with the current text makes the dialog open at the last chosen or typed
				// folder.
				dlg.SelectedPath = txtPath.Text;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					txtPath.Text = dlg.SelectedPath;
				}
			}
		}

		private void btnCheck_Click(object sender, System.EventArgs e)
		{
			string mdbpath;
			// Disabled and cleared first, so a failed check never leaves the button enabled from
			// an earlier success.
			btnInport.Enabled = false;
			lblKakunin.Text = "";
			if (!m_Inport.CheckCD(m_RsnCommon.EditCityCode, txtPath.Text.Trim(), out mdbpath))
			{
				MessageBox.Show("指定した場所に編集地区のデータがありません。", CRsnCommon.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			lblKakunin.Text = m_Inport.KakuninMessage;
			btnInport.Enabled = true;
		}

		private void btnInport_Click(object sender, System.EventArgs e)
		{
			if (txtTitle.Text.Trim().Length == 0)
			{
				MessageBox.Show("タイトルを入力してください。", CRsnCommon.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			try
			{
				this.Cursor = Cursors.WaitCursor;
				m_Inport.InportALL(txtTitle.Text.Trim());
				m_RsnCommon.SetMainText("");
				MessageBox.Show("取り込みました。", CRsnCommon.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
				btnInport.Enabled = false;
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
			finally
			{
				// In finally so the cursor is restored even when InportALL throws.
				this.Cursor = Cursors.Default;
			}
		}
	}
}
