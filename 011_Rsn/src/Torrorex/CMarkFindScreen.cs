/*
 * Shows a landmark-picking screen for one city on top of Rsn.CMarkFind, and hands control back to
 * its host through events. The host reads the outcome from the throwaway Control passed to
 * ClosedEx: its Name is "Back" or "DispMap". Setting CityName, and opening the map, raise
 * GetCityName. Choosing another city runs through frmSelectSearchCity and its CitySelected
 * callback. Map handlers are attached when the map is opened, and the Paint handler is removed on
 * a map mouse-down or on Dispose.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Data;
using Rsn;
using Rsn.UIForm;

namespace Torrorex
{
	/// <summary>
	/// CMarkFindScreen の概要の説明です。
	/// </summary>
	public class CMarkFindScreen : Rsn.CMarkFind
	{
		public System.Windows.Forms.Label label1;
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.Button btnBack;
		public System.Windows.Forms.Label lblCityName;
		/// <summary>
		/// Set only through CityName or the city dialog, and copied to lblCityName on Load.
		/// </summary>
		string m_CityName;
		string m_CityCode;
		Form m_Parent;

		public event EventHandler ClosedEx;
		public event EventHandler GetCityName;

		public string CityName
		{
			get
			{
				return m_CityName;
			}
			set
			{
				m_CityName = value;
				// The event fires on every set, even when the value is unchanged.
				OnGetCityName();
			}
		}

		public string CideCode
		{
			get
			{
				return m_CityCode;
			}
			set
			{
				m_CityCode = value;
			}
		}
		
		/// <summary>
		/// Hides Control.Parent without reparenting anything; it only stores the owner form for the
		/// message in SelCity_FirstCityOnly.
		/// </summary>
		public new Form Parent
		{
			set
			{
				m_Parent = value;
			}
		}

		public CMarkFindScreen()
		{
			// この呼び出しは、Windows フォーム デザイナで必要です。
			InitializeComponent();

			this.Load += new System.EventHandler(this.CMarkFindScreen_Load);
			this.Resize += new System.EventHandler(this.CMarkFindScreen_Resize);
		}

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // Pending messages are processed before the Paint handler is detached, so queued
            // paints still run against a live control; not from the finalizer, which has no messages.
            if( disposing ) Application.DoEvents();
			// Detached whether or not disposing is true; removing a handler that was never added
			// does nothing.
			this.MapCtrl1.Paint -= new System.Windows.Forms.PaintEventHandler(this.MapCtrl1_Paint);
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード 
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.btnBack = new System.Windows.Forms.Button();
			this.lblCityName = new System.Windows.Forms.Label();
			this.pnlMenu.SuspendLayout();
			this.pnlMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnDispMap
			// 
			this.btnDispMap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDispMap.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnDispMap.Location = new System.Drawing.Point(712, 568);
			this.btnDispMap.Name = "btnDispMap";
			this.btnDispMap.Size = new System.Drawing.Size(264, 76);
			this.btnDispMap.Text = "地図を表示＞";
			this.btnDispMap.Click += new System.EventHandler(this.btnDispMap_Click);
			// 
			// lstObj
			// 
			this.lstObj.Location = new System.Drawing.Point(512, 112);
			this.lstObj.Name = "lstObj";
			this.lstObj.Size = new System.Drawing.Size(512, 439);
			// 
			// btnSelCity
			// 
			this.btnSelCity.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSelCity.Location = new System.Drawing.Point(412, 568);
			this.btnSelCity.Name = "btnSelCity";
			this.btnSelCity.Size = new System.Drawing.Size(264, 76);
			this.btnSelCity.Text = "他の市区町村を選ぶ";
			this.btnSelCity.Click += new System.EventHandler(this.btnSelCity_Click);
			// 
			// rdoPostoffice
			// 
			this.rdoPostoffice.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoPostoffice.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoPostoffice.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rdoPostoffice.Location = new System.Drawing.Point(216, 296);
			this.rdoPostoffice.Name = "rdoPostoffice";
			this.rdoPostoffice.Size = new System.Drawing.Size(202, 68);
			this.rdoPostoffice.TabStop = false;
			// 
			// rdoAll
			// 
			this.rdoAll.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoAll.Checked = true;
			this.rdoAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoAll.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rdoAll.Location = new System.Drawing.Point(216, 368);
			this.rdoAll.Name = "rdoAll";
			this.rdoAll.Size = new System.Drawing.Size(202, 68);
			// 
			// rdoStation
			// 
			this.rdoStation.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoStation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoStation.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rdoStation.Location = new System.Drawing.Point(216, 152);
			this.rdoStation.Name = "rdoStation";
			this.rdoStation.Size = new System.Drawing.Size(202, 68);
			this.rdoStation.TabStop = false;
			// 
			// rdoFiredepartment
			// 
			this.rdoFiredepartment.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoFiredepartment.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.rdoFiredepartment.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoFiredepartment.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rdoFiredepartment.Location = new System.Drawing.Point(216, 224);
			this.rdoFiredepartment.Name = "rdoFiredepartment";
			this.rdoFiredepartment.Size = new System.Drawing.Size(202, 68);
			this.rdoFiredepartment.TabStop = false;
			// 
			// rdoSchool
			// 
			this.rdoSchool.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoSchool.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoSchool.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rdoSchool.Name = "rdoSchool";
			this.rdoSchool.Size = new System.Drawing.Size(202, 68);
			this.rdoSchool.TabStop = false;
			// 
			// rdoPublichall
			// 
			this.rdoPublichall.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoPublichall.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoPublichall.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rdoPublichall.Location = new System.Drawing.Point(9, 296);
			this.rdoPublichall.Name = "rdoPublichall";
			this.rdoPublichall.Size = new System.Drawing.Size(202, 68);
			this.rdoPublichall.TabStop = false;
			// 
			// rdoKindergarten
			// 
			this.rdoKindergarten.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoKindergarten.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoKindergarten.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rdoKindergarten.Location = new System.Drawing.Point(9, 80);
			this.rdoKindergarten.Name = "rdoKindergarten";
			this.rdoKindergarten.Size = new System.Drawing.Size(202, 68);
			this.rdoKindergarten.TabStop = false;
			// 
			// rdoTemple
			// 
			this.rdoTemple.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoTemple.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoTemple.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rdoTemple.Location = new System.Drawing.Point(9, 368);
			this.rdoTemple.Name = "rdoTemple";
			this.rdoTemple.Size = new System.Drawing.Size(202, 68);
			this.rdoTemple.TabStop = false;
			// 
			// rdoPark
			// 
			this.rdoPark.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoPark.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoPark.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rdoPark.Location = new System.Drawing.Point(9, 152);
			this.rdoPark.Name = "rdoPark";
			this.rdoPark.Size = new System.Drawing.Size(202, 68);
			this.rdoPark.TabStop = false;
			// 
			// rdoHospital
			// 
			this.rdoHospital.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoHospital.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoHospital.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rdoHospital.Location = new System.Drawing.Point(216, 8);
			this.rdoHospital.Name = "rdoHospital";
			this.rdoHospital.Size = new System.Drawing.Size(202, 68);
			this.rdoHospital.TabStop = false;
			// 
			// rdoOthers
			// 
			this.rdoOthers.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoOthers.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoOthers.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rdoOthers.Location = new System.Drawing.Point(216, 80);
			this.rdoOthers.Name = "rdoOthers";
			this.rdoOthers.Size = new System.Drawing.Size(202, 68);
			this.rdoOthers.TabStop = false;
			// 
			// rdoPolice
			// 
			this.rdoPolice.Appearance = System.Windows.Forms.Appearance.Button;
			this.rdoPolice.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.rdoPolice.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoPolice.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rdoPolice.Location = new System.Drawing.Point(9, 224);
			this.rdoPolice.Name = "rdoPolice";
			this.rdoPolice.Size = new System.Drawing.Size(202, 68);
			this.rdoPolice.TabStop = false;
			// 
			// pnlMenu
			// 
			this.pnlMenu.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(181)), ((System.Byte)(225)), ((System.Byte)(228)));
			this.pnlMenu.Location = new System.Drawing.Point(32, 112);
			this.pnlMenu.Name = "pnlMenu";
			this.pnlMenu.Size = new System.Drawing.Size(425, 441);
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.lblCityName);
			this.pnlMain.Controls.Add(this.btnBack);
			this.pnlMain.Controls.Add(this.label1);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(1064, 672);
			this.pnlMain.Controls.SetChildIndex(this.label1, 0);
			this.pnlMain.Controls.SetChildIndex(this.btnDispMap, 0);
			this.pnlMain.Controls.SetChildIndex(this.pnlMenu, 0);
			this.pnlMain.Controls.SetChildIndex(this.btnSelCity, 0);
			this.pnlMain.Controls.SetChildIndex(this.btnBack, 0);
			this.pnlMain.Controls.SetChildIndex(this.lstObj, 0);
			this.pnlMain.Controls.SetChildIndex(this.lblCityName, 0);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Cursor = System.Windows.Forms.Cursors.Default;
			this.label1.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point(32, 11);
			this.label1.Name = "label1";
			this.label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label1.Size = new System.Drawing.Size(992, 38);
			this.label1.TabIndex = 27;
			this.label1.Text = "目標物を選択してください";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnBack
			// 
			this.btnBack.BackColor = System.Drawing.SystemColors.Control;
			this.btnBack.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnBack.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnBack.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnBack.Location = new System.Drawing.Point(112, 568);
			this.btnBack.Name = "btnBack";
			this.btnBack.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnBack.Size = new System.Drawing.Size(264, 76);
			this.btnBack.TabIndex = 28;
			this.btnBack.Text = "＜戻る";
			this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
			// 
			// lblCityName
			// 
			this.lblCityName.BackColor = System.Drawing.Color.Transparent;
			this.lblCityName.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblCityName.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblCityName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblCityName.Location = new System.Drawing.Point(32, 65);
			this.lblCityName.Name = "lblCityName";
			this.lblCityName.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblCityName.Size = new System.Drawing.Size(992, 32);
			this.lblCityName.TabIndex = 29;
			this.lblCityName.Text = "市区町村";
			this.lblCityName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblCityName.Click += new System.EventHandler(this.lblCityName_Click);
			// 
			// CMarkFindScreen
			// 
			this.BackColor = System.Drawing.Color.PaleTurquoise;
			this.Name = "CMarkFindScreen";
			this.Size = new System.Drawing.Size(1096, 696);
			this.pnlMenu.ResumeLayout(false);
			this.pnlMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnBack_Click(object sender, System.EventArgs e)
		{
			// Clears the base-class flag that btnDispMap_Click sets before the map is shown.
			bDrawImage = false;
			if( ClosedEx != null )
			{
				// The Control is never shown and only carries its Name; the EventArgs passed is
				// null.
				Control c = new Control();
				c.Name = "Back";
				ClosedEx( c, null );
			}
		}

		private void btnDispMap_Click(object sender, System.EventArgs e)
		{
			// An empty list, no selection, or a selection that is not a DataRowView all return
			// without touching the map or raising events.
			if( lstObj.Items.Count == 0) return;
			if( lstObj.SelectedItem == null ) return;
			DataRowView i = lstObj.SelectedItem as DataRowView;
			if( i == null ) return;

			MapCtrl1.Position += new EventHandler(MapCtrl1_Position);
			this.MapCtrl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MapCtrl1_MouseDown);
			this.MapCtrl1.Paint += new System.Windows.Forms.PaintEventHandler(this.MapCtrl1_Paint);
			// Order: GetCityName, then JumpMap, then the flag and repaint, and only then ClosedEx
			// with "DispMap".
			OnGetCityName();
			JumpMap();

			bDrawImage = true;
			MapCtrl1.InvalidateCtrl();
			if( ClosedEx != null )
			{
				Control c = new Control();
				c.Name = "DispMap";
				ClosedEx( c, null );
			}
		}

		private void CMarkFindScreen_Load(object sender, System.EventArgs e)
		{
			lblCityName.Text = m_CityName;
		}

		private void CMarkFindScreen_Resize(object sender, System.EventArgs e)
		{
			//pnlMainをセンター表示
			int x = (this.Width / 2 ) - (pnlMain.Width / 2);
			// Example: a 1096x696 screen with a 1064x672 panel gives x = 548-532 = 16 and y =
			// 348-336 = 12. The result is negative when the screen is smaller than the panel.
			int y = (this.Height / 2) - (pnlMain.Height / 2);
			pnlMain.Location = new Point(x, y);
		}

		private void btnSelCity_Click(object sender, System.EventArgs e)
		{
			// Stays empty when the dialog is cancelled or throws, which skips the
			// re-initialisation below.
			string code = "";
			try
			{
				frmSelectSearchCity dlg = new frmSelectSearchCity(m_Cmn);
				// The dialog calls back through SelCity_CitySelected, which runs Init(int) with
				// the chosen code.
				dlg.CitySelected += new frmSelectSearchCity.BoolHanlder(SelCity_CitySelected);
				if( dlg.ShowDialog() == DialogResult.OK )
				{
					code = dlg.lstMuni.SelectedValue as string;
					lblCityName.Text = dlg.lstMuni.Text;
					this.CityName = dlg.lstMuni.Text;
				}

			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}

			if( code != "" )
			{
				// The view code is stored before the parameterless Init, and rdoAll is re-checked
				// to reset the category.
				m_ViewCityCode = Convert.ToInt32(code);
				this.Init();
				rdoAll.Checked = true;
			}
		}

		private void MapCtrl1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// After the first mouse-down on the map, this screen's own painting no longer runs.
			this.MapCtrl1.Paint -= new System.Windows.Forms.PaintEventHandler(this.MapCtrl1_Paint);
		}

		private void lblCityName_Click(object sender, System.EventArgs e)
		{
		}

		private void OnGetCityName()
		{
			if (GetCityName != null)
			{
				GetCityName(this
					, null);
			}
		}

		private bool SelCity_CitySelected(object sender, out int Mode)
		{
			// Mode is 2 on every path, including the false return.
			Mode = 2;
			frmSelectSearchCity dlg = sender as frmSelectSearchCity;
			if( dlg == null )return false;
			
			string code = dlg.lstMuni.SelectedValue as string;

			// A null SelectedValue converts to 0.
			return Init( Convert.ToInt32( code ) );
		}

		private void SelCity_FirstCityOnly(object sender, System.EventArgs e)
		{
			frmMessageForm dlg = new frmMessageForm( m_Parent , "他の市区町村は選択できません。" );
			dlg.ShowDialog();
		}

	}
}
