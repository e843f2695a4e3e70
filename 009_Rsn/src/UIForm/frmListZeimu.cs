/*
 * Shows a modal list of entries fetched from CRsnCommon for a stored city code and lets the user
 * pick one. The main constructor stores the helper, code and file list, then fills the list box
 * through SetZemuList. Confirming a row passes its ValueMember to the file list. If that returns a
 * positive value, frmBairitsu opens modally. Resulut then tells the caller whether a row was
 * confirmed rather than the dialog simply closed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
namespace Rsn.UIForm
{
	public class frmListZeimu : System.Windows.Forms.Form
	{
			CRsnCommon m_RsnCommon = null;
			bool m_Resulut;
			public bool Resulut
			{
				get
				{
					return m_Resulut;
				}
			}
		int m_CityCode=0;
		CBairitsuFileList m_FileList = null;

		public frmListZeimu(CRsnCommon RsnCommon, int CityCode, CBairitsuFileList FileList):this()
		{
			m_RsnCommon = RsnCommon;
			m_CityCode	= CityCode;
			m_FileList	= FileList;
			// SetZemuList reads m_RsnCommon and m_CityCode, so both fields must be assigned before
			// this call.
			SetZemuList(CityCode);
		}

		public frmListZeimu()
		{
			//'設計工程で必要です。
			InitializeComponent();
		}
		/// <summary>
		/// Queries with the m_CityCode field, not the CityCode argument, and returns true in every
		/// case. The list box ends up holding CAttDataListItem objects.
		/// </summary>
		public bool SetZemuList(int CityCode)
		{
			// Reset so that a refill before confirmation reports no choice.
			m_Resulut = false;
			lstZeimu.Items.Clear();
			System.Collections.ArrayList oList = m_RsnCommon.GetCombinCityListData(m_CityCode);
			foreach(CAttDataListItem item in oList)
			{
				lstZeimu.Items.Add(item);
			}
			lstZeimu.ValueMember   = "ValueMember";
			lstZeimu.DisplayMember = "DisplayMember";
			// With an empty list nothing is selected.
			if (lstZeimu.Items.Count > 0)
			{
				lstZeimu.SelectedIndex = 0;
			}
			return true;
		}

		#region コンポーネント デザイナで生成されたコード 

		public System.Windows.Forms.TextBox txtCaption;
		public System.Windows.Forms.Button btnExcute;
		public System.Windows.Forms.Button btnClose;
		public System.Windows.Forms.ListBox lstZeimu;
		public System.Windows.Forms.ToolTip ToolTip1;

		//'メモ : 次のプロシージャはデザイナで必要です。
		//'デザイン ウィンドウを使って変更してください。
		//'コード エディタを使って変更しないでください。
		private System.ComponentModel.IContainer components;
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows フォーム デザイナで生成されたコード 
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();			
			this.txtCaption = new System.Windows.Forms.TextBox();
			this.btnExcute = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.lstZeimu = new System.Windows.Forms.ListBox();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(components);
			this.SuspendLayout();
			this.txtCaption.AcceptsReturn = true;
			this.txtCaption.AutoSize = false;
			this.txtCaption.BackColor = System.Drawing.SystemColors.Control;
			this.txtCaption.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtCaption.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtCaption.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtCaption.Location = new System.Drawing.Point(6, 5);
			this.txtCaption.MaxLength = 0;
			this.txtCaption.Name = "txtCaption";
			this.txtCaption.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtCaption.Size = new System.Drawing.Size(331, 22);
			this.txtCaption.TabIndex = 7;
			this.txtCaption.Text = "市区町村名     ";
			this.txtCaption.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.btnExcute.BackColor = System.Drawing.SystemColors.Control;
			this.btnExcute.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnExcute.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnExcute.Location = new System.Drawing.Point(216, 136);
			this.btnExcute.Name = "btnExcute";
			this.btnExcute.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnExcute.Size = new System.Drawing.Size(56, 22);
			this.btnExcute.TabIndex = 6;
			this.btnExcute.Text = "選択";
			this.btnExcute.Click += new System.EventHandler(this.btn_excute_Click);
			this.btnClose.BackColor = System.Drawing.SystemColors.Control;
			this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnClose.Location = new System.Drawing.Point(272, 136);
			this.btnClose.Name = "btnClose";
			this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnClose.Size = new System.Drawing.Size(56, 22);
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btn_Close_Click);
			this.lstZeimu.BackColor = System.Drawing.SystemColors.Window;
			this.lstZeimu.Cursor = System.Windows.Forms.Cursors.Default;
			this.lstZeimu.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lstZeimu.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lstZeimu.ItemHeight = 19;
			this.lstZeimu.Location = new System.Drawing.Point(6, 27);
			this.lstZeimu.Name = "lstZeimu";
			this.lstZeimu.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lstZeimu.Size = new System.Drawing.Size(331, 99);
			this.lstZeimu.TabIndex = 4;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(342, 165);
			this.ControlBox = false;
			this.Controls.Add(this.btnExcute);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.lstZeimu);
			this.Controls.Add(this.txtCaption);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmListZeimu";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "税務署選択";
			this.ResumeLayout(false);
		}
		#endregion
		private void btn_Close_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btn_excute_Click(object sender, System.EventArgs e)
		{
			if(lstZeimu.SelectedIndex != -1)
			{
				CAttDataListItem item = lstZeimu.SelectedItem as CAttDataListItem;
				if (0 < this.m_FileList.CutFilssCityCode(item.ValueMember))
				{
					frmBairitsu frmBairitu = new frmBairitsu(m_FileList);
					frmBairitu.ShowDialog();
					// ShowDialog does not dispose the form when it closes, so it is released here.
					frmBairitu.Dispose();
					frmBairitu = null;
				}
				else
				{
					CRsnCommon.ShowErrMessage(new System.Exception("税務署属性ファイルが見つかりません。"));
				}
				// Set even when the file was not found, so Resulut reflects only that a row was
				// confirmed.
				this.m_Resulut = true;
				this.Close();
			}
		}
		#endregion
	}
}
