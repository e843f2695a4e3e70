/*
 * Shows a small tool window whose horizontal scroll bar sets the zoom size of the map control held
 * by CRsnCommon. The constructor sets the bar's range from the zoom sizes for map scales 100000
 * and 250. On load, the window places itself just above the map control's top-right corner. The
 * scroll handler writes the bar value into the map's ZoomSize, and SetZoomText copies the map's
 * current zoom into the title and the bar position.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;


namespace Rsn.UIForm
{
	/// <summary>
	/// Summary description for frmZoom.
	/// </summary>
	public class frmZoom : System.Windows.Forms.Form
	{
		//　CRsnCommon のメンバ変数
		private CRsnCommon m_RsnCommon = null;

		private System.Windows.Forms.PictureBox picZoomIn;
		private System.Windows.Forms.HScrollBar hsbZoom;
		private System.Windows.Forms.PictureBox pictureBox1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmZoom( CRsnCommon RsnCommon )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// 親ウィンドウを保持する
			m_RsnCommon = RsnCommon;

			hsbZoom.Minimum = ( int )RsnCommon.MapCtrl1.MapScaleToZoomSize( 100000 );
			// A WinForms scroll bar can be moved no higher than Maximum - LargeChange + 1, so
			// adding LargeChange - 1 makes the top reachable value equal the zoom size for scale
			// 250.
			hsbZoom.Maximum = ( int )RsnCommon.MapCtrl1.MapScaleToZoomSize( 250 ) +
				hsbZoom.LargeChange - 1;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmZoom));
			this.picZoomIn = new System.Windows.Forms.PictureBox();
			this.hsbZoom = new System.Windows.Forms.HScrollBar();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// picZoomIn
			// 
			this.picZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("picZoomIn.Image")));
			this.picZoomIn.Location = new System.Drawing.Point(206, 2);
			this.picZoomIn.Name = "picZoomIn";
			this.picZoomIn.Size = new System.Drawing.Size(40, 20);
			this.picZoomIn.TabIndex = 12;
			this.picZoomIn.TabStop = false;
			// 
			// hsbZoom
			// 
			this.hsbZoom.Location = new System.Drawing.Point(48, 4);
			this.hsbZoom.Maximum = 1000;
			this.hsbZoom.Minimum = 1;
			this.hsbZoom.Name = "hsbZoom";
			this.hsbZoom.Size = new System.Drawing.Size(154, 16);
			this.hsbZoom.TabIndex = 11;
			this.hsbZoom.Value = 1;
			this.hsbZoom.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hsbZoom_Scroll);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(4, 2);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(40, 20);
			this.pictureBox1.TabIndex = 9;
			this.pictureBox1.TabStop = false;
			// 
			// frmZoom
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(250, 23);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.picZoomIn,
																		  this.hsbZoom,
																		  this.pictureBox1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmZoom";
			this.ShowInTaskbar = false;
			this.Text = "拡大・縮小(1/10000)";
			this.Load += new System.EventHandler(this.frmZoom_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 表示位置の設定処理
		/// </summary>
		/// <param name="sender">コントロール</param>
		/// <param name="e">イベントハンドル</param>
		private void frmZoom_Load(object sender, System.EventArgs e)
		{
			// 
			// フォームの位置を地図コントロールの右上に表示する
			// 
			MapCtrl ActiveCtl = m_RsnCommon.MapCtrl1;
			Point BasePoint = new Point(ActiveCtl.Right, ActiveCtl.Top);
			BasePoint = m_RsnCommon.MainForm.PointToScreen(BasePoint);
			// Moving left by the width plus 16 and up by the height puts the window's bottom edge
			// on the map's top, ending 16 pixels short of the map's right edge.
			BasePoint.X = BasePoint.X - (Bounds.Width + 16);
			BasePoint.Y = BasePoint.Y - Height;
			Location = BasePoint;
		}

		/// <summary>
		/// SetZoomText
		/// ズームサイズタイトルの設定
		/// </summary>
		/// <param name="strZoom">ズームサイズタイトル</param>
		public void SetZoomText(string strZoom)
		{
			int iValue = ( int )(m_RsnCommon.MapCtrl1.ZoomSize);
			Text = "拡大・縮小(1/" + strZoom + ")";
			// Setting Value outside Minimum..Maximum throws, so the map's zoom is clamped into the
			// bar's range first.
			if (iValue < hsbZoom.Minimum) 
				hsbZoom.Value = hsbZoom.Minimum;
			else if (iValue > hsbZoom.Maximum)
				hsbZoom.Value = hsbZoom.Maximum;
			else
				hsbZoom.Value = iValue;
		}

		/// <summary>
		/// hsbZoom_Scroll
		/// 拡大・縮小スクロールバーのスクロールイベント処理
		/// </summary>
		/// <param name="sender">コントロール</param>
		/// <param name="e">イベントハンドル</param>
		private void hsbZoom_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			MapCtrl ActiveCtl = m_RsnCommon.MapCtrl1;

			int iEisyaku = ActiveCtl.MapScale;

			// 大刻みスクロール値やズームサイズ最低値、スクロール刻み値を制御
			int SetVal = hsbZoom.Value / 100;
			// The large step grows with position: value 350 gives SetVal 3 and a step of 15, while
			// values below 100 keep a step of 5.
			if (SetVal == 0) hsbZoom.LargeChange = 5;
			else hsbZoom.LargeChange = SetVal * 5;
			
			// The small step depends on map scale: 5 below 400, 2 from 400 to 499, and 1
			// otherwise.
			if (iEisyaku < 400) hsbZoom.SmallChange = 5;
			else if (iEisyaku < 500) hsbZoom.SmallChange = 2;
			else hsbZoom.SmallChange = 1;

			// LargeChange has just changed, so Maximum is recomputed to keep the top reachable
			// value at the scale-250 zoom size.
			hsbZoom.Maximum = ( int )m_RsnCommon.MapCtrl1.MapScaleToZoomSize( 250 ) +
				hsbZoom.LargeChange - 1;

			// bScroll stays true through a drag and is cleared only on EndScroll.
			ActiveCtl.bScroll = true;
			switch (e.Type)
			{
				// These three event types leave ZoomSize unchanged.
				case ScrollEventType.First :
				case ScrollEventType.Last :
				case ScrollEventType.ThumbPosition :
					break;

				case ScrollEventType.ThumbTrack :
					ActiveCtl.ZoomSize = ( double )hsbZoom.Value;
					break;

				case ScrollEventType.EndScroll :
					ActiveCtl.ZoomSize = ( double )hsbZoom.Value;
					ActiveCtl.bScroll = false;
					break;

				case ScrollEventType.LargeDecrement :
				case ScrollEventType.SmallDecrement :
					ActiveCtl.ZoomSize = ( double )hsbZoom.Value;
					break;

				case ScrollEventType.LargeIncrement :
				case ScrollEventType.SmallIncrement :
					ActiveCtl.ZoomSize = ( double )hsbZoom.Value;
					break;
			}
		}
	}
}
