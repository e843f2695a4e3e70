/*
 * Search dialog hosting a CRsnMarkFind control, kept as one instance through Create. Init passes
 * the shared CRsnCommon to the control. Load places the dialog over the map control's top-left
 * corner.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using ActiveMap.Map.MapObject;
using ActiveMap.Map.MapFigure;

namespace Rsn.UIForm{
	/// <summary>
	/// 目標物検索form
	/// </summary>
	public class frmSearchObj : System.Windows.Forms.Form
	{
		public static frmSearchObj m_Single;

		#region 開発者コード
		private CRsnMarkFind cRsnMarkFind1;
		private System.ComponentModel.IContainer components;
		#endregion

		private frmSearchObj()
		{
			InitializeComponent();

			//ｱｲｺﾝをｾｯﾄ
			string strWorkDir = Application.StartupPath;
			string strFileIcon = strWorkDir + "\\Rsn.ico";
			// When Rsn.ico is missing beside the executable, the form shows no control box.
			if( File.Exists(strFileIcon))
				this.Icon = new Icon(strFileIcon);
			else
				ControlBox =false;
		}
		public static frmSearchObj Create()
		{
			// The previous instance is disposed, so any reference kept to it becomes unusable.
			if(m_Single!=null) m_Single.Dispose();
			m_Single = new frmSearchObj();

			return m_Single;
		}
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
		
		#region コード
		private void RadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
		}
		public void Init(CRsnCommon cmn)
		{
			cRsnMarkFind1.Init(cmn);
		}

		private void cRsnMarkFind1_Load(object sender, System.EventArgs e)
		{
		
		}

		private void frmSearchObj_Load(object sender, System.EventArgs e)
		{
			MapCtrl mapCtrl = cRsnMarkFind1.RsnCommon.MapCtrl1;
			// The map control's Left and Top are converted through the main form to screen
			// coordinates, because StartPosition is Manual and Location is in screen space.
			Point point = new Point(mapCtrl.Left, mapCtrl.Top);
			point = cRsnMarkFind1.RsnCommon.MainForm.PointToScreen(point);
			this.Location = point;
		}

		#endregion

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。 
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.cRsnMarkFind1 = new CRsnMarkFind();
			this.SuspendLayout();
			// 
			// cRsnMarkFind1
			// 
			this.cRsnMarkFind1.BackColor = System.Drawing.SystemColors.Control;
			this.cRsnMarkFind1.Location = new System.Drawing.Point(0, 0);
			this.cRsnMarkFind1.Name = "cRsnMarkFind1";
			this.cRsnMarkFind1.Size = new System.Drawing.Size(488, 400);
			this.cRsnMarkFind1.TabIndex = 0;
			this.cRsnMarkFind1.Load += new System.EventHandler(this.cRsnMarkFind1_Load);
			// 
			// frmSearchObj
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(466, 391);
			this.ControlBox = false;
			this.Controls.Add(this.cRsnMarkFind1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "frmSearchObj";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "目標物検索";
			this.Load += new System.EventHandler(this.frmSearchObj_Load);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
