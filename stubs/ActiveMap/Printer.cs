// Stand-in for the outside GIS engine: map printing through System.Drawing.Printing. Preview()
// shows a PrintPreviewDialog; Print() prints. With no printer installed (Mono's print preview needs
// one) Preview() shows the page drawn into a window and Print() writes it to AmPrint<n>.png in the
// temporary folder, n counting the pages this printer has printed (AmPrint1.png, AmPrint2.png, ...).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace ActiveMap.Map.MapObject
{
	public class AmPrinter : Component
	{
		private readonly PrintDocument m_Doc = new PrintDocument();

		public AmPrinter() { m_Doc.PrintPage += PrintPage; }
		public AmPrinter(IContainer container) : this() { if (container != null) container.Add(this); }

		/// <summary>地図を描く相手（MapCtrl）</summary>
		public IAmPrint MapView { get; set; }
		/// <summary>印刷する縮尺の分母（WidthToScale）</summary>
		public int MapScale { get; set; } = 2500;
		public AMPrintType PrintType { get; set; }
		/// <summary>印刷する地図の範囲（MapPosToScale）</summary>
		public CIRect rtPrintMap { get; set; } = new CIRect();
		/// <summary>余白（mm）</summary>
		public int MarginLeft { get; set; } = 10;
		public int MarginRight { get; set; } = 10;
		public int MarginTop { get; set; } = 10;
		public int MarginBottom { get; set; } = 10;
		public string DocumentName { get { return m_Doc.DocumentName; } set { m_Doc.DocumentName = value; } }
		public AMPrintDialogType prtDialogType { get; set; }
		public event PrintMapEventHandler AfterPrintMap;

		// デザイナが設定するだけのもの
		public bool AreaPrintFit { get; set; }
		public AMPrintCoordinateType CoordinateType { get; set; }
		public byte Kei { get; set; }
		public float MapAngle { get; set; }
		public bool MapAngleMode { get; set; }
		public int MapHeight { get; set; }
		public int MapWidth { get; set; }
		public int MapX { get; set; }
		public int MapY { get; set; }
		public bool PreviewShowInTaskbar { get; set; }
		public CVertices PrintMapVertices { get; set; }
		public bool RealPrint { get; set; }
		public bool SizePrintDisplay { get; set; }

		#region プリンタと用紙
		public string DeviceName { get { return Try(delegate { return m_Doc.PrinterSettings.PrinterName; }, null) ?? ""; } }
		public string PaperName { get { return Paper.PaperName ?? ""; } }
		public PaperKind KindPaper { get { return Paper.Kind; } }

		private bool m_Landscape;

		/// <summary>横向きなら真（プリンタが無ければこの部品が覚えている向き）</summary>
		public bool Orientation
		{
			get { return Try(delegate { return m_Doc.DefaultPageSettings.Landscape; }, m_Landscape); }
			set
			{
				m_Landscape = value;
				Try(delegate { m_Doc.DefaultPageSettings.Landscape = value; return true; }, false);
			}
		}

		/// <summary>用紙（プリンタが無ければ A4）</summary>
		private PaperSize Paper
		{
			get
			{
				PaperSize a4 = new PaperSize("A4", 827, 1169);
				a4.RawKind = (int)PaperKind.A4;
				return Try(delegate { return m_Doc.DefaultPageSettings.PaperSize; }, null) ?? a4;
			}
		}

		/// <summary>プリンタが無いと PageSettings・PrinterSettings は例外になるので、そのときは既定値</summary>
		private static T Try<T>(Func<T> get, T fallback)
		{
			try { return get(); }
			catch (Exception) { return fallback; }
		}

		/// <summary>用紙の幅（1/10000 インチ、向きを考える）</summary>
		public int PaperInchWidth { get { return (Orientation ? Paper.Height : Paper.Width) * 100; } }
		public int PaperInchHeight { get { return (Orientation ? Paper.Width : Paper.Height) * 100; } }

		/// <summary>印刷できる範囲の画素数（プリンタの解像度）</summary>
		public int PrinterWidth { get { return (int)(PaperInchWidth / 10000.0 * DpiX); } }
		public int PrinterHeight { get { return (int)(PaperInchHeight / 10000.0 * DpiY); } }

		private int DpiX { get { PrinterResolution r = Try(delegate { return m_Doc.DefaultPageSettings.PrinterResolution; }, null); return r != null && r.X > 0 ? r.X : 300; } }
		private int DpiY { get { PrinterResolution r = Try(delegate { return m_Doc.DefaultPageSettings.PrinterResolution; }, null); return r != null && r.Y > 0 ? r.Y : 300; } }

		public double ScaleX_PixtoMill(int pixels) { return pixels * 25.4 / DpiX; }
		public double ScaleY_PixtoMill(int pixels) { return pixels * 25.4 / DpiY; }

		/// <summary>プリンタの選択</summary>
		public void SetPrinter()
		{
			using (PrintDialog d = new PrintDialog())
			{
				d.Document = m_Doc;
				d.UseEXDialog = true;
				d.ShowDialog();
			}
		}

		/// <summary>用紙の設定</summary>
		public void SetPagePrinter()
		{
			using (PageSetupDialog d = new PageSetupDialog())
			{
				d.Document = m_Doc;
				d.ShowDialog();
			}
		}
		#endregion

		#region 印刷
		/// <summary>印刷の見本（プリンタが無ければページの絵を窓に出す）</summary>
		public void Preview()
		{
			if (PrinterSettings.InstalledPrinters.Count == 0)
			{
				using (Bitmap page = RenderPage())
				using (Form f = new Form())
				{
					f.Text = DocumentName ?? "";
					f.ShowInTaskbar = PreviewShowInTaskbar;
					f.Size = new Size(900, 700);
					PictureBox pb = new PictureBox();
					pb.Dock = DockStyle.Fill;
					pb.SizeMode = PictureBoxSizeMode.Zoom;
					pb.Image = page;
					f.Controls.Add(pb);
					f.ShowDialog();
				}
				return;
			}
			using (PrintPreviewDialog d = new PrintPreviewDialog())
			{
				d.Document = m_Doc;
				d.ShowInTaskbar = PreviewShowInTaskbar;
				d.ShowDialog();
			}
		}

		public void Print()
		{
			if (PrinterSettings.InstalledPrinters.Count == 0)
			{
				PrintToFiles();
				return;
			}
			if (prtDialogType == AMPrintDialogType.PrintDial)
			{
				using (PrintDialog d = new PrintDialog())
				{
					d.Document = m_Doc;
					d.UseEXDialog = true;
					if (d.ShowDialog() != DialogResult.OK) return;
				}
			}
			m_Doc.Print();
		}

		private int m_Printed;

		/// <summary>プリンタが無いとき：ページを PNG に描く（印刷したページごとに別のファイル）</summary>
		private void PrintToFiles()
		{
			using (Bitmap bmp = RenderPage()) bmp.Save(Path.Combine(Path.GetTempPath(), "AmPrint" + ++m_Printed + ".png"), ImageFormat.Png);
		}

		/// <summary>ページを 1/100 インチ単位の絵に描く</summary>
		private Bitmap RenderPage()
		{
			int w = PaperInchWidth / 100, h = PaperInchHeight / 100;
			Bitmap bmp = new Bitmap(w, h);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.White);
				Rectangle bounds = new Rectangle(0, 0, w, h);
				PrintPageEventArgs e = new PrintPageEventArgs(g, Margins(bounds), bounds, Try(delegate { return m_Doc.DefaultPageSettings; }, null));
				PrintPage(this, e);
			}
			return bmp;
		}

		private Rectangle Margins(Rectangle page)
		{
			Func<int, int> mm = delegate (int v) { return (int)Math.Round(v / 25.4 * 100); };
			return Rectangle.FromLTRB(page.Left + mm(MarginLeft), page.Top + mm(MarginTop), page.Right - mm(MarginRight), page.Bottom - mm(MarginBottom));
		}

		/// <summary>余白の内側に地図を描き、AfterPrintMap を起こす</summary>
		private void PrintPage(object sender, PrintPageEventArgs e)
		{
			Rectangle frame = Margins(e.PageBounds);
			CIRect map = MapRange(frame);
			if (MapView != null) MapView.PrintMap(e.Graphics, frame, map);
			using (Pen p = new Pen(Color.Black)) e.Graphics.DrawRectangle(p, frame);
			if (AfterPrintMap != null)
			{
				PrintMapEventArgs a = new PrintMapEventArgs();
				a.ePrintPage = e;
				a.rtPrint = frame;
				a.rtMap = new CIRect(frame.Left, frame.Top, frame.Right, frame.Bottom);
				a.rtMapPos = map;
				AfterPrintMap(this, a);
			}
			e.HasMorePages = false;
		}

		/// <summary>印刷する地図の範囲：MapPosToScale は rtPrintMap、それ以外は表示の中心と MapScale から</summary>
		private CIRect MapRange(Rectangle frame)
		{
			if (PrintType == AMPrintType.MapPosToScale && !rtPrintMap.IsEmpty) return new CIRect(rtPrintMap);
			MapCtrl ctrl = MapView as MapCtrl;
			IVertex c = ctrl != null ? ctrl.GetCenterXY() : rtPrintMap.GetCenter();
			// 枠の大きさ（1/100 インチ）を地上の m にし、地図の単位にする
			double wm = frame.Width / 100.0 * 0.0254 * MapScale, hm = frame.Height / 100.0 * 0.0254 * MapScale;
			double mx, my;
			CMapCalc.UnitMetres(c.Y * CMapCalc.UnitDeg, out mx, out my);
			int hw = (int)(wm / 2 / mx), hh = (int)(hm / 2 / my);
			return new CIRect(c.X - hw, c.Y + hh, c.X + hw, c.Y - hh);
		}
		#endregion
	}
}
