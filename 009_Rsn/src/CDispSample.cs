/*
 * Builds a two-tab legend sample control: one tab for fixed-asset tax and one for inheritance tax,
 * each a tall white panel inside a shorter tab page, scrolled by moving the panel's Top from a
 * vertical scroll bar. InitSymbol stores the shared common object, resizes both scroll ranges to
 * the panel heights, loads map symbol data for ids 2 and 3, then calls SetSample. SetSample reads
 * the environment settings, shows exactly one of three overlapping style samples for each
 * recognised style value, and writes the price-unit labels. Two paint handlers draw the rest on
 * demand: picTika_Paint draws map symbols from the loaded list, and picRij_Paint fills zone
 * swatches from the code string in each box's Tag. SetSample dereferences m_RsnCommon, so
 * InitSymbol (or the constructor that calls it) must run first.
 */
using ActiveMap.Map.MapObject;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn
{
	public class CDispSample : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set only by InitSymbol; it supplies both the environment settings read by SetSample and
		/// the map client used to load symbols.
		/// </summary>
		private CRsnCommon m_RsnCommon;
		/// <summary>
		/// Symbol data for ids 2 and 3. It stays null when no edit map client is available, and
		/// picTika_Paint then draws nothing.
		/// </summary>
		private CSymbolLists m_SymbList;
		public System.Windows.Forms.TabControl tabMain;
		public System.Windows.Forms.TabPage tpgKotei;
		public System.Windows.Forms.TabPage tpgSzk;
		/// <summary>
		/// Scroll value and panel position are tied by the scroll handlers: pnlKotei.Top is always
		/// set to minus this value.
		/// </summary>
		public System.Windows.Forms.VScrollBar hsbKotei;
		public System.Windows.Forms.VScrollBar hsbSzk;
		protected System.Windows.Forms.Panel pnlSzk;
		protected System.Windows.Forms.Label lblBai2;
		protected System.Windows.Forms.Label lblBai3;
		protected System.Windows.Forms.Label lblBai1;
		protected System.Windows.Forms.Label lblE2;
		protected System.Windows.Forms.Label lblB2;
		protected System.Windows.Forms.Label lblG2;
		protected System.Windows.Forms.Label lblF2;
		protected System.Windows.Forms.Label lblD2;
		protected System.Windows.Forms.Label lblC2;
		protected System.Windows.Forms.Label lblA2;
		protected System.Windows.Forms.Label lblG;
		protected System.Windows.Forms.Label lblF;
		protected System.Windows.Forms.Label lblE;
		protected System.Windows.Forms.Label lblD;
		protected System.Windows.Forms.Label lblC;
		protected System.Windows.Forms.Label lblB;
		protected System.Windows.Forms.Label lblA;
		protected System.Windows.Forms.Label lblSzkHutu1;
		protected System.Windows.Forms.Label lblSzkDaiKojyo2;
		protected System.Windows.Forms.Label lblSzkDaiKojyo1;
		protected System.Windows.Forms.Label lblSzkTyuKojyo3;
		protected System.Windows.Forms.Label lblSzkTyuKojyo2;
		protected System.Windows.Forms.Label lblSzkTyuKojyo1;
		protected System.Windows.Forms.Label lblSzkHeiyo2;
		protected System.Windows.Forms.Label lblSzkHeiyo3;
		protected System.Windows.Forms.Label lblSzkHeiyo1;
		protected System.Windows.Forms.Label lblSzkHankagai2;
		protected System.Windows.Forms.Label lblSzkHankagai1;
		protected System.Windows.Forms.Label lblSyakuti;
		protected System.Windows.Forms.Label lblSzkHutu;
		protected System.Windows.Forms.PictureBox picSzkHutu;
		protected System.Windows.Forms.PictureBox picSzkDaiKojyo2;
		protected System.Windows.Forms.PictureBox picSzkDaiKojyo1;
		protected System.Windows.Forms.Label lblSzkDaiKojyo;
		protected System.Windows.Forms.PictureBox picSzkTyuKojyo2;
		protected System.Windows.Forms.PictureBox picSzkTyuKojyo1;
		protected System.Windows.Forms.Label lblSzkTyuKojyo;
		protected System.Windows.Forms.PictureBox picSzkHeiyo2;
		protected System.Windows.Forms.PictureBox picSzkHeiyo1;
		protected System.Windows.Forms.Label lblSzkHeiyo;
		protected System.Windows.Forms.PictureBox picSzkHankagai2;
		protected System.Windows.Forms.PictureBox picSzkHankagai1;
		protected System.Windows.Forms.Label lblSzkHankagai;
		protected System.Windows.Forms.PictureBox picSzkKouSyogyo2;
		protected System.Windows.Forms.Label lblSzkKouSyogyo2;
		protected System.Windows.Forms.Label lblSzkKouSyogyo1;
		protected System.Windows.Forms.PictureBox picSzkKouSyogyo1;
		protected System.Windows.Forms.Label lblSzkKouSyogyo;
		protected System.Windows.Forms.Label lblSzkBiru3;
		protected System.Windows.Forms.PictureBox picSzkBiru2;
		protected System.Windows.Forms.Label lblSzkBiru2;
		protected System.Windows.Forms.Label lblSzkBiru1;
		protected System.Windows.Forms.PictureBox picSzkBiru1;
		protected System.Windows.Forms.Label lblSzkBiru;
		protected System.Windows.Forms.Label label2;
		protected System.Windows.Forms.Label lblSzkTiku;
		protected System.Windows.Forms.Label lblSzkTani2;
		protected System.Windows.Forms.Label lblSzkTani1;
		protected System.Windows.Forms.Label lblSzkRsn;
		public System.Windows.Forms.PictureBox imgSzk1;
		public System.Windows.Forms.PictureBox imgSzk3;
		public System.Windows.Forms.PictureBox imgSzk2;
		protected System.Windows.Forms.Panel pnlKotei;
		protected System.Windows.Forms.PictureBox picTyosei;
		protected System.Windows.Forms.PictureBox picKouSyogyo;
		protected System.Windows.Forms.PictureBox picBiru;
		protected System.Windows.Forms.PictureBox picSyudan;
		protected System.Windows.Forms.PictureBox picSonota;
		protected System.Windows.Forms.PictureBox picSyogyo;
		protected System.Windows.Forms.PictureBox picSyuraku;
		protected System.Windows.Forms.Label lblSyogyo;
		protected System.Windows.Forms.Label lblSyudan;
		protected System.Windows.Forms.Label lblSonota;
		protected System.Windows.Forms.Label lblTyosei;
		protected System.Windows.Forms.Label lblBiru;
		protected System.Windows.Forms.Label lblKouSyogyo;
		protected System.Windows.Forms.Label lblSyuraku;
		protected System.Windows.Forms.PictureBox picDaiKojyo;
		protected System.Windows.Forms.PictureBox picTyuKojyo;
		protected System.Windows.Forms.PictureBox picKanai;
		protected System.Windows.Forms.PictureBox picKanko;
		protected System.Windows.Forms.PictureBox picSanzai;
		protected System.Windows.Forms.PictureBox picSonraku;
		protected System.Windows.Forms.PictureBox picHeiyouJyutaku;
		protected System.Windows.Forms.PictureBox picHutuJyutaku;
		protected System.Windows.Forms.Label lblSonraku;
		protected System.Windows.Forms.Label lblSanzai;
		protected System.Windows.Forms.Label lblKanko;
		protected System.Windows.Forms.Label lblKanai;
		protected System.Windows.Forms.Label lblTyuKojyo;
		protected System.Windows.Forms.Label lblDaiKojyo;
		protected System.Windows.Forms.Label lblHeiyouJyutaku;
		protected System.Windows.Forms.Label lblHutuJyutaku;
		protected System.Windows.Forms.Label lblKouJyutaku;
		protected System.Windows.Forms.Label lblHutuSyogyo;
		protected System.Windows.Forms.Label lblSyogyo2;
		protected System.Windows.Forms.Label lblSyogyo1;
		protected System.Windows.Forms.PictureBox picKouJyutaku;
		protected System.Windows.Forms.PictureBox picHutuSyogyo;
		protected System.Windows.Forms.PictureBox picSyogyo2;
		protected System.Windows.Forms.PictureBox picSyogyo1;
		protected System.Windows.Forms.PictureBox picHankagai;
		protected System.Windows.Forms.Label lblHankagai;
		protected System.Windows.Forms.Label lblYouto;
		protected System.Windows.Forms.Label lblTikaTani2;
		protected System.Windows.Forms.Label lblTikaTani1;
		protected System.Windows.Forms.Label lblTika2;
		protected System.Windows.Forms.PictureBox picTika;
		protected System.Windows.Forms.Label lblTika1;
		protected System.Windows.Forms.PictureBox picTikaKouji;
		protected System.Windows.Forms.Label lblTika;
		protected System.Windows.Forms.Label lblHjnTani2;
		protected System.Windows.Forms.Label lblHjnTani1;
		protected System.Windows.Forms.Label lblHjn2;
		protected System.Windows.Forms.Label lblHjn1;
		/// <summary>
		/// The Hjn and Kjn sample labels are three stacked copies at the same location that differ
		/// only in colour; SetSample leaves at most one of each visible.
		/// </summary>
		public System.Windows.Forms.Label imgHjn2;
		public System.Windows.Forms.Label imgKjn3;
		public System.Windows.Forms.Label imgHjn1;
		public System.Windows.Forms.Label imgKjn2;
		public System.Windows.Forms.Label imgKjn1;
		public System.Windows.Forms.Label imgHjn3;
		protected System.Windows.Forms.Label lblHjn;
		protected System.Windows.Forms.Label lblRsnTani2;
		protected System.Windows.Forms.Label lblRsnTani1;
		public System.Windows.Forms.PictureBox imgRsnOther2;
		public System.Windows.Forms.PictureBox imgRsn3;
		public System.Windows.Forms.PictureBox imgRsnOther3;
		public System.Windows.Forms.PictureBox imgRsn2;
		protected System.Windows.Forms.Label lblRsnOtherType;
		protected System.Windows.Forms.Label lblRsnType;
		public System.Windows.Forms.PictureBox imgRsn1;
		protected System.Windows.Forms.Label lblRsn;
		public System.Windows.Forms.PictureBox imgRsnOther1;
		protected System.ComponentModel.IContainer ct;

		/// <summary>
		/// Leaves m_RsnCommon and m_SymbList null, so InitSymbol must be called before SetSample or
		/// any symbol painting.
		/// </summary>
		public CDispSample()
		{
			InitializeComponent();
		}

		public CDispSample(CRsnCommon cmn)
		{
			InitializeComponent();
			InitSymbol(cmn);
		}

		/// <summary>
		/// Frees the designer component container only on an explicit dispose, not from a
		/// finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && ct != null) {
				ct.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Each zone swatch's Tag holds the code string that picRij_Paint passes
		/// to CJkoData, and sample images load from resources keyed by control name. The panels
		/// (1056 and 1144 pixels high) are taller than their 598-pixel pages, which is why the
		/// scroll bars exist; their placeholder Maximum is replaced in InitSymbol.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager Resource = new System.Resources.ResourceManager(typeof(CDispSample));
			this.tabMain = new System.Windows.Forms.TabControl();
			this.tpgKotei = new System.Windows.Forms.TabPage();
			this.hsbKotei = new System.Windows.Forms.VScrollBar();
			this.pnlKotei = new System.Windows.Forms.Panel();
			this.picTyosei = new System.Windows.Forms.PictureBox();
			this.picKouSyogyo = new System.Windows.Forms.PictureBox();
			this.picBiru = new System.Windows.Forms.PictureBox();
			this.picSyudan = new System.Windows.Forms.PictureBox();
			this.picSonota = new System.Windows.Forms.PictureBox();
			this.picSyogyo = new System.Windows.Forms.PictureBox();
			this.picSyuraku = new System.Windows.Forms.PictureBox();
			this.lblSyogyo = new System.Windows.Forms.Label();
			this.lblSyudan = new System.Windows.Forms.Label();
			this.lblSonota = new System.Windows.Forms.Label();
			this.lblTyosei = new System.Windows.Forms.Label();
			this.lblBiru = new System.Windows.Forms.Label();
			this.lblKouSyogyo = new System.Windows.Forms.Label();
			this.lblSyuraku = new System.Windows.Forms.Label();
			this.picDaiKojyo = new System.Windows.Forms.PictureBox();
			this.picTyuKojyo = new System.Windows.Forms.PictureBox();
			this.picKanai = new System.Windows.Forms.PictureBox();
			this.picKanko = new System.Windows.Forms.PictureBox();
			this.picSanzai = new System.Windows.Forms.PictureBox();
			this.picSonraku = new System.Windows.Forms.PictureBox();
			this.picHeiyouJyutaku = new System.Windows.Forms.PictureBox();
			this.picHutuJyutaku = new System.Windows.Forms.PictureBox();
			this.lblSonraku = new System.Windows.Forms.Label();
			this.lblSanzai = new System.Windows.Forms.Label();
			this.lblKanko = new System.Windows.Forms.Label();
			this.lblKanai = new System.Windows.Forms.Label();
			this.lblTyuKojyo = new System.Windows.Forms.Label();
			this.lblDaiKojyo = new System.Windows.Forms.Label();
			this.lblHeiyouJyutaku = new System.Windows.Forms.Label();
			this.lblHutuJyutaku = new System.Windows.Forms.Label();
			this.lblKouJyutaku = new System.Windows.Forms.Label();
			this.lblHutuSyogyo = new System.Windows.Forms.Label();
			this.lblSyogyo2 = new System.Windows.Forms.Label();
			this.lblSyogyo1 = new System.Windows.Forms.Label();
			this.picKouJyutaku = new System.Windows.Forms.PictureBox();
			this.picHutuSyogyo = new System.Windows.Forms.PictureBox();
			this.picSyogyo2 = new System.Windows.Forms.PictureBox();
			this.picSyogyo1 = new System.Windows.Forms.PictureBox();
			this.picHankagai = new System.Windows.Forms.PictureBox();
			this.lblHankagai = new System.Windows.Forms.Label();
			this.lblYouto = new System.Windows.Forms.Label();
			this.lblTikaTani2 = new System.Windows.Forms.Label();
			this.lblTikaTani1 = new System.Windows.Forms.Label();
			this.lblTika2 = new System.Windows.Forms.Label();
			this.picTika = new System.Windows.Forms.PictureBox();
			this.lblTika1 = new System.Windows.Forms.Label();
			this.picTikaKouji = new System.Windows.Forms.PictureBox();
			this.lblTika = new System.Windows.Forms.Label();
			this.lblHjnTani2 = new System.Windows.Forms.Label();
			this.lblHjnTani1 = new System.Windows.Forms.Label();
			this.lblHjn2 = new System.Windows.Forms.Label();
			this.lblHjn1 = new System.Windows.Forms.Label();
			this.imgHjn2 = new System.Windows.Forms.Label();
			this.imgKjn3 = new System.Windows.Forms.Label();
			this.imgHjn1 = new System.Windows.Forms.Label();
			this.imgKjn2 = new System.Windows.Forms.Label();
			this.imgKjn1 = new System.Windows.Forms.Label();
			this.imgHjn3 = new System.Windows.Forms.Label();
			this.lblHjn = new System.Windows.Forms.Label();
			this.lblRsnTani2 = new System.Windows.Forms.Label();
			this.lblRsnTani1 = new System.Windows.Forms.Label();
			this.imgRsnOther2 = new System.Windows.Forms.PictureBox();
			this.imgRsn3 = new System.Windows.Forms.PictureBox();
			this.imgRsnOther3 = new System.Windows.Forms.PictureBox();
			this.imgRsn2 = new System.Windows.Forms.PictureBox();
			this.lblRsnOtherType = new System.Windows.Forms.Label();
			this.lblRsnType = new System.Windows.Forms.Label();
			this.imgRsn1 = new System.Windows.Forms.PictureBox();
			this.lblRsn = new System.Windows.Forms.Label();
			this.imgRsnOther1 = new System.Windows.Forms.PictureBox();
			this.tpgSzk = new System.Windows.Forms.TabPage();
			this.hsbSzk = new System.Windows.Forms.VScrollBar();
			this.pnlSzk = new System.Windows.Forms.Panel();
			this.lblBai2 = new System.Windows.Forms.Label();
			this.lblBai3 = new System.Windows.Forms.Label();
			this.lblBai1 = new System.Windows.Forms.Label();
			this.lblE2 = new System.Windows.Forms.Label();
			this.lblB2 = new System.Windows.Forms.Label();
			this.lblG2 = new System.Windows.Forms.Label();
			this.lblF2 = new System.Windows.Forms.Label();
			this.lblD2 = new System.Windows.Forms.Label();
			this.lblC2 = new System.Windows.Forms.Label();
			this.lblA2 = new System.Windows.Forms.Label();
			this.lblG = new System.Windows.Forms.Label();
			this.lblF = new System.Windows.Forms.Label();
			this.lblE = new System.Windows.Forms.Label();
			this.lblD = new System.Windows.Forms.Label();
			this.lblC = new System.Windows.Forms.Label();
			this.lblB = new System.Windows.Forms.Label();
			this.lblA = new System.Windows.Forms.Label();
			this.lblSzkHutu1 = new System.Windows.Forms.Label();
			this.lblSzkDaiKojyo2 = new System.Windows.Forms.Label();
			this.lblSzkDaiKojyo1 = new System.Windows.Forms.Label();
			this.lblSzkTyuKojyo3 = new System.Windows.Forms.Label();
			this.lblSzkTyuKojyo2 = new System.Windows.Forms.Label();
			this.lblSzkTyuKojyo1 = new System.Windows.Forms.Label();
			this.lblSzkHeiyo2 = new System.Windows.Forms.Label();
			this.lblSzkHeiyo3 = new System.Windows.Forms.Label();
			this.lblSzkHeiyo1 = new System.Windows.Forms.Label();
			this.lblSzkHankagai2 = new System.Windows.Forms.Label();
			this.lblSzkHankagai1 = new System.Windows.Forms.Label();
			this.lblSyakuti = new System.Windows.Forms.Label();
			this.lblSzkHutu = new System.Windows.Forms.Label();
			this.picSzkHutu = new System.Windows.Forms.PictureBox();
			this.picSzkDaiKojyo2 = new System.Windows.Forms.PictureBox();
			this.picSzkDaiKojyo1 = new System.Windows.Forms.PictureBox();
			this.lblSzkDaiKojyo = new System.Windows.Forms.Label();
			this.picSzkTyuKojyo2 = new System.Windows.Forms.PictureBox();
			this.picSzkTyuKojyo1 = new System.Windows.Forms.PictureBox();
			this.lblSzkTyuKojyo = new System.Windows.Forms.Label();
			this.picSzkHeiyo2 = new System.Windows.Forms.PictureBox();
			this.picSzkHeiyo1 = new System.Windows.Forms.PictureBox();
			this.lblSzkHeiyo = new System.Windows.Forms.Label();
			this.picSzkHankagai2 = new System.Windows.Forms.PictureBox();
			this.picSzkHankagai1 = new System.Windows.Forms.PictureBox();
			this.lblSzkHankagai = new System.Windows.Forms.Label();
			this.picSzkKouSyogyo2 = new System.Windows.Forms.PictureBox();
			this.lblSzkKouSyogyo2 = new System.Windows.Forms.Label();
			this.lblSzkKouSyogyo1 = new System.Windows.Forms.Label();
			this.picSzkKouSyogyo1 = new System.Windows.Forms.PictureBox();
			this.lblSzkKouSyogyo = new System.Windows.Forms.Label();
			this.lblSzkBiru3 = new System.Windows.Forms.Label();
			this.picSzkBiru2 = new System.Windows.Forms.PictureBox();
			this.lblSzkBiru2 = new System.Windows.Forms.Label();
			this.lblSzkBiru1 = new System.Windows.Forms.Label();
			this.picSzkBiru1 = new System.Windows.Forms.PictureBox();
			this.lblSzkBiru = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lblSzkTiku = new System.Windows.Forms.Label();
			this.lblSzkTani2 = new System.Windows.Forms.Label();
			this.lblSzkTani1 = new System.Windows.Forms.Label();
			this.lblSzkRsn = new System.Windows.Forms.Label();
			this.imgSzk1 = new System.Windows.Forms.PictureBox();
			this.imgSzk3 = new System.Windows.Forms.PictureBox();
			this.imgSzk2 = new System.Windows.Forms.PictureBox();
			this.tabMain.SuspendLayout();
			this.tpgKotei.SuspendLayout();
			this.pnlKotei.SuspendLayout();
			this.tpgSzk.SuspendLayout();
			this.pnlSzk.SuspendLayout();
			this.SuspendLayout();
			//
			//tabMain
			//
			this.tabMain.Controls.Add(this.tpgKotei);
			this.tabMain.Controls.Add(this.tpgSzk);
			this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabMain.ItemSize = new System.Drawing.Size(42, 18);
			this.tabMain.Location = new System.Drawing.Point(0, 0);
			this.tabMain.Multiline = true;
			this.tabMain.Name = "tabMain";
			this.tabMain.SelectedIndex = 0;
			this.tabMain.Size = new System.Drawing.Size(304, 624);
			this.tabMain.TabIndex = 1;
			this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
			//
			//tpgKotei
			//
			this.tpgKotei.Controls.Add(this.hsbKotei);
			this.tpgKotei.Controls.Add(this.pnlKotei);
			this.tpgKotei.Location = new System.Drawing.Point(4, 22);
			this.tpgKotei.Name = "tpgKotei";
			this.tpgKotei.Size = new System.Drawing.Size(296, 598);
			this.tpgKotei.TabIndex = 0;
			this.tpgKotei.Text = "固定資産税";
			//
			//hsbKotei
			//
			this.hsbKotei.Cursor = System.Windows.Forms.Cursors.Default;
			this.hsbKotei.Dock = System.Windows.Forms.DockStyle.Right;
			this.hsbKotei.LargeChange = 50;
			this.hsbKotei.Location = new System.Drawing.Point(276, 0);
			this.hsbKotei.Maximum = 32816;
			this.hsbKotei.Name = "hsbKotei";
			this.hsbKotei.Size = new System.Drawing.Size(20, 598);
			this.hsbKotei.SmallChange = 5;
			this.hsbKotei.TabIndex = 2;
			this.hsbKotei.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hsbKotei_Scroll);
			//
			//pnlKotei
			//
			this.pnlKotei.BackColor = System.Drawing.Color.White;
			this.pnlKotei.Controls.Add(this.picTyosei);
			this.pnlKotei.Controls.Add(this.picKouSyogyo);
			this.pnlKotei.Controls.Add(this.picBiru);
			this.pnlKotei.Controls.Add(this.picSyudan);
			this.pnlKotei.Controls.Add(this.picSonota);
			this.pnlKotei.Controls.Add(this.picSyogyo);
			this.pnlKotei.Controls.Add(this.picSyuraku);
			this.pnlKotei.Controls.Add(this.lblSyogyo);
			this.pnlKotei.Controls.Add(this.lblSyudan);
			this.pnlKotei.Controls.Add(this.lblSonota);
			this.pnlKotei.Controls.Add(this.lblTyosei);
			this.pnlKotei.Controls.Add(this.lblBiru);
			this.pnlKotei.Controls.Add(this.lblKouSyogyo);
			this.pnlKotei.Controls.Add(this.lblSyuraku);
			this.pnlKotei.Controls.Add(this.picDaiKojyo);
			this.pnlKotei.Controls.Add(this.picTyuKojyo);
			this.pnlKotei.Controls.Add(this.picKanai);
			this.pnlKotei.Controls.Add(this.picKanko);
			this.pnlKotei.Controls.Add(this.picSanzai);
			this.pnlKotei.Controls.Add(this.picSonraku);
			this.pnlKotei.Controls.Add(this.picHeiyouJyutaku);
			this.pnlKotei.Controls.Add(this.picHutuJyutaku);
			this.pnlKotei.Controls.Add(this.lblSonraku);
			this.pnlKotei.Controls.Add(this.lblSanzai);
			this.pnlKotei.Controls.Add(this.lblKanko);
			this.pnlKotei.Controls.Add(this.lblKanai);
			this.pnlKotei.Controls.Add(this.lblTyuKojyo);
			this.pnlKotei.Controls.Add(this.lblDaiKojyo);
			this.pnlKotei.Controls.Add(this.lblHeiyouJyutaku);
			this.pnlKotei.Controls.Add(this.lblHutuJyutaku);
			this.pnlKotei.Controls.Add(this.lblKouJyutaku);
			this.pnlKotei.Controls.Add(this.lblHutuSyogyo);
			this.pnlKotei.Controls.Add(this.lblSyogyo2);
			this.pnlKotei.Controls.Add(this.lblSyogyo1);
			this.pnlKotei.Controls.Add(this.picKouJyutaku);
			this.pnlKotei.Controls.Add(this.picHutuSyogyo);
			this.pnlKotei.Controls.Add(this.picSyogyo2);
			this.pnlKotei.Controls.Add(this.picSyogyo1);
			this.pnlKotei.Controls.Add(this.picHankagai);
			this.pnlKotei.Controls.Add(this.lblHankagai);
			this.pnlKotei.Controls.Add(this.lblYouto);
			this.pnlKotei.Controls.Add(this.lblTikaTani2);
			this.pnlKotei.Controls.Add(this.lblTikaTani1);
			this.pnlKotei.Controls.Add(this.lblTika2);
			this.pnlKotei.Controls.Add(this.picTika);
			this.pnlKotei.Controls.Add(this.lblTika1);
			this.pnlKotei.Controls.Add(this.picTikaKouji);
			this.pnlKotei.Controls.Add(this.lblTika);
			this.pnlKotei.Controls.Add(this.lblHjnTani2);
			this.pnlKotei.Controls.Add(this.lblHjnTani1);
			this.pnlKotei.Controls.Add(this.lblHjn2);
			this.pnlKotei.Controls.Add(this.lblHjn1);
			this.pnlKotei.Controls.Add(this.imgHjn2);
			this.pnlKotei.Controls.Add(this.imgKjn3);
			this.pnlKotei.Controls.Add(this.imgHjn1);
			this.pnlKotei.Controls.Add(this.imgKjn2);
			this.pnlKotei.Controls.Add(this.imgKjn1);
			this.pnlKotei.Controls.Add(this.imgHjn3);
			this.pnlKotei.Controls.Add(this.lblHjn);
			this.pnlKotei.Controls.Add(this.lblRsnTani2);
			this.pnlKotei.Controls.Add(this.lblRsnTani1);
			this.pnlKotei.Controls.Add(this.imgRsnOther2);
			this.pnlKotei.Controls.Add(this.imgRsn3);
			this.pnlKotei.Controls.Add(this.imgRsnOther3);
			this.pnlKotei.Controls.Add(this.imgRsn2);
			this.pnlKotei.Controls.Add(this.lblRsnOtherType);
			this.pnlKotei.Controls.Add(this.lblRsnType);
			this.pnlKotei.Controls.Add(this.imgRsn1);
			this.pnlKotei.Controls.Add(this.lblRsn);
			this.pnlKotei.Controls.Add(this.imgRsnOther1);
			this.pnlKotei.Location = new System.Drawing.Point(2, 2);
			this.pnlKotei.Name = "pnlKotei";
			this.pnlKotei.Size = new System.Drawing.Size(232, 1056);
			this.pnlKotei.TabIndex = 4;
			//
			//picTyosei
			//
			this.picTyosei.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.picTyosei.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picTyosei.Location = new System.Drawing.Point(22, 966);
			this.picTyosei.Name = "picTyosei";
			this.picTyosei.Size = new System.Drawing.Size(64, 24);
			this.picTyosei.TabIndex = 178;
			this.picTyosei.TabStop = false;
			this.picTyosei.Tag = "417";
			this.picTyosei.Paint += new System.Windows.Forms.PaintEventHandler(this.picRij_Paint);
			//
			//picKouSyogyo
			//
			this.picKouSyogyo.BackColor = System.Drawing.Color.White;
			this.picKouSyogyo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picKouSyogyo.Location = new System.Drawing.Point(22, 1026);
			this.picKouSyogyo.Name = "picKouSyogyo";
			this.picKouSyogyo.Size = new System.Drawing.Size(64, 24);
			this.picKouSyogyo.TabIndex = 177;
			this.picKouSyogyo.TabStop = false;
			this.picKouSyogyo.Tag = "419";
			this.picKouSyogyo.Paint += new System.Windows.Forms.PaintEventHandler(this.picRij_Paint);
			//
			//picBiru
			//
			this.picBiru.BackColor = System.Drawing.Color.White;
			this.picBiru.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picBiru.Location = new System.Drawing.Point(22, 996);
			this.picBiru.Name = "picBiru";
			this.picBiru.Size = new System.Drawing.Size(64, 24);
			this.picBiru.TabIndex = 176;
			this.picBiru.TabStop = false;
			this.picBiru.Tag = "418";
			this.picBiru.Paint += new System.Windows.Forms.PaintEventHandler(this.picRij_Paint);
			//
			//picSyudan
			//
			this.picSyudan.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.picSyudan.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picSyudan.Location = new System.Drawing.Point(22, 906);
			this.picSyudan.Name = "picSyudan";
			this.picSyudan.Size = new System.Drawing.Size(64, 24);
			this.picSyudan.TabIndex = 175;
			this.picSyudan.TabStop = false;
			this.picSyudan.Tag = "415";
			this.picSyudan.Paint += new System.Windows.Forms.PaintEventHandler(this.picRij_Paint);
			//
			//picSonota
			//
			this.picSonota.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.picSonota.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picSonota.Location = new System.Drawing.Point(22, 936);
			this.picSonota.Name = "picSonota";
			this.picSonota.Size = new System.Drawing.Size(64, 24);
			this.picSonota.TabIndex = 174;
			this.picSonota.TabStop = false;
			this.picSonota.Tag = "416";
			this.picSonota.Paint += new System.Windows.Forms.PaintEventHandler(this.picRij_Paint);
			//
			//picSyogyo
			//
			this.picSyogyo.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.picSyogyo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picSyogyo.Location = new System.Drawing.Point(22, 876);
			this.picSyogyo.Name = "picSyogyo";
			this.picSyogyo.Size = new System.Drawing.Size(64, 24);
			this.picSyogyo.TabIndex = 173;
			this.picSyogyo.TabStop = false;
			this.picSyogyo.Tag = "414";
			this.picSyogyo.Paint += new System.Windows.Forms.PaintEventHandler(this.picRij_Paint);
			//
			//picSyuraku
			//
			this.picSyuraku.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.picSyuraku.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picSyuraku.Location = new System.Drawing.Point(22, 846);
			this.picSyuraku.Name = "picSyuraku";
			this.picSyuraku.Size = new System.Drawing.Size(64, 24);
			this.picSyuraku.TabIndex = 172;
			this.picSyuraku.TabStop = false;
			this.picSyuraku.Tag = "413";
			this.picSyuraku.Paint += new System.Windows.Forms.PaintEventHandler(this.picRij_Paint);
			//
			//lblSyogyo
			//
			this.lblSyogyo.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSyogyo.Location = new System.Drawing.Point(104, 876);
			this.lblSyogyo.Name = "lblSyogyo";
			this.lblSyogyo.Size = new System.Drawing.Size(112, 24);
			this.lblSyogyo.TabIndex = 171;
			this.lblSyogyo.Text = "商業";
			this.lblSyogyo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSyudan
			//
			this.lblSyudan.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSyudan.Location = new System.Drawing.Point(104, 906);
			this.lblSyudan.Name = "lblSyudan";
			this.lblSyudan.Size = new System.Drawing.Size(112, 24);
			this.lblSyudan.TabIndex = 170;
			this.lblSyudan.Text = "集団";
			this.lblSyudan.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSonota
			//
			this.lblSonota.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSonota.Location = new System.Drawing.Point(104, 936);
			this.lblSonota.Name = "lblSonota";
			this.lblSonota.Size = new System.Drawing.Size(112, 24);
			this.lblSonota.TabIndex = 169;
			this.lblSonota.Text = "その他";
			this.lblSonota.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblTyosei
			//
			this.lblTyosei.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblTyosei.Location = new System.Drawing.Point(104, 966);
			this.lblTyosei.Name = "lblTyosei";
			this.lblTyosei.Size = new System.Drawing.Size(112, 24);
			this.lblTyosei.TabIndex = 168;
			this.lblTyosei.Text = "調整区域";
			this.lblTyosei.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblBiru
			//
			this.lblBiru.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblBiru.Location = new System.Drawing.Point(104, 996);
			this.lblBiru.Name = "lblBiru";
			this.lblBiru.Size = new System.Drawing.Size(112, 24);
			this.lblBiru.TabIndex = 167;
			this.lblBiru.Text = "ビル街";
			this.lblBiru.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblKouSyogyo
			//
			this.lblKouSyogyo.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblKouSyogyo.Location = new System.Drawing.Point(104, 1026);
			this.lblKouSyogyo.Name = "lblKouSyogyo";
			this.lblKouSyogyo.Size = new System.Drawing.Size(112, 24);
			this.lblKouSyogyo.TabIndex = 166;
			this.lblKouSyogyo.Text = "高度商業";
			this.lblKouSyogyo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSyuraku
			//
			this.lblSyuraku.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSyuraku.Location = new System.Drawing.Point(104, 846);
			this.lblSyuraku.Name = "lblSyuraku";
			this.lblSyuraku.Size = new System.Drawing.Size(112, 24);
			this.lblSyuraku.TabIndex = 165;
			this.lblSyuraku.Text = "集落";
			this.lblSyuraku.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//picDaiKojyo
			//
			this.picDaiKojyo.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.picDaiKojyo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picDaiKojyo.Location = new System.Drawing.Point(22, 666);
			this.picDaiKojyo.Name = "picDaiKojyo";
			this.picDaiKojyo.Size = new System.Drawing.Size(64, 24);
			this.picDaiKojyo.TabIndex = 164;
			this.picDaiKojyo.TabStop = false;
			this.picDaiKojyo.Tag = "407";
			this.picDaiKojyo.Paint += new System.Windows.Forms.PaintEventHandler(this.picRij_Paint);
			//
			//picTyuKojyo
			//
			this.picTyuKojyo.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.picTyuKojyo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picTyuKojyo.Location = new System.Drawing.Point(22, 696);
			this.picTyuKojyo.Name = "picTyuKojyo";
			this.picTyuKojyo.Size = new System.Drawing.Size(64, 24);
			this.picTyuKojyo.TabIndex = 163;
			this.picTyuKojyo.TabStop = false;
			this.picTyuKojyo.Tag = "408";
			this.picTyuKojyo.Paint += new System.Windows.Forms.PaintEventHandler(this.picRij_Paint);
			//
			//picKanai
			//
			this.picKanai.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.picKanai.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picKanai.Location = new System.Drawing.Point(22, 726);
			this.picKanai.Name = "picKanai";
			this.picKanai.Size = new System.Drawing.Size(64, 24);
			this.picKanai.TabIndex = 162;
			this.picKanai.TabStop = false;
			this.picKanai.Tag = "409";
			this.picKanai.Paint += new System.Windows.Forms.PaintEventHandler(this.picRij_Paint);
			//
			//picKanko
			//
			this.picKanko.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.picKanko.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picKanko.Location = new System.Drawing.Point(22, 756);
			this.picKanko.Name = "picKanko";
			this.picKanko.Size = new System.Drawing.Size(64, 24);
			this.picKanko.TabIndex = 161;
			this.picKanko.TabStop = false;
			this.picKanko.Tag = "410";
			this.picKanko.Paint += new System.Windows.Forms.PaintEventHandler(this.picRij_Paint);
			//
			//picSanzai
			//
			this.picSanzai.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.picSanzai.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picSanzai.Location = new System.Drawing.Point(22, 786);
			this.picSanzai.Name = "picSanzai";
			this.picSanzai.Size = new System.Drawing.Size(64, 24);
			this.picSanzai.TabIndex = 160;
			this.picSanzai.TabStop = false;
			this.picSanzai.Tag = "411";
			this.picSanzai.Paint += new System.Windows.Forms.PaintEventHandler(this.picRij_Paint);
			//
			//picSonraku
			//
			this.picSonraku.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.picSonraku.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picSonraku.Location = new System.Drawing.Point(22, 816);
			this.picSonraku.Name = "picSonraku";
			this.picSonraku.Size = new System.Drawing.Size(64, 24);
			this.picSonraku.TabIndex = 159;
			this.picSonraku.TabStop = false;
			this.picSonraku.Tag = "412";
			this.picSonraku.Paint += new System.Windows.Forms.PaintEventHandler(this.picRij_Paint);
			//
			//picHeiyouJyutaku
			//
			this.picHeiyouJyutaku.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.picHeiyouJyutaku.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picHeiyouJyutaku.Location = new System.Drawing.Point(22, 636);
			this.picHeiyouJyutaku.Name = "picHeiyouJyutaku";
			this.picHeiyouJyutaku.Size = new System.Drawing.Size(64, 24);
			this.picHeiyouJyutaku.TabIndex = 158;
			this.picHeiyouJyutaku.TabStop = false;
			this.picHeiyouJyutaku.Tag = "406";
			this.picHeiyouJyutaku.Paint += new System.Windows.Forms.PaintEventHandler(this.picRij_Paint);
			//
			//picHutuJyutaku
			//
			this.picHutuJyutaku.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.picHutuJyutaku.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picHutuJyutaku.Location = new System.Drawing.Point(22, 606);
			this.picHutuJyutaku.Name = "picHutuJyutaku";
			this.picHutuJyutaku.Size = new System.Drawing.Size(64, 24);
			this.picHutuJyutaku.TabIndex = 157;
			this.picHutuJyutaku.TabStop = false;
			this.picHutuJyutaku.Tag = "405";
			this.picHutuJyutaku.Paint += new System.Windows.Forms.PaintEventHandler(this.picRij_Paint);
			//
			//lblSonraku
			//
			this.lblSonraku.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSonraku.Location = new System.Drawing.Point(104, 816);
			this.lblSonraku.Name = "lblSonraku";
			this.lblSonraku.Size = new System.Drawing.Size(112, 24);
			this.lblSonraku.TabIndex = 156;
			this.lblSonraku.Text = "村落";
			this.lblSonraku.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSanzai
			//
			this.lblSanzai.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSanzai.Location = new System.Drawing.Point(104, 786);
			this.lblSanzai.Name = "lblSanzai";
			this.lblSanzai.Size = new System.Drawing.Size(112, 24);
			this.lblSanzai.TabIndex = 155;
			this.lblSanzai.Text = "散在";
			this.lblSanzai.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblKanko
			//
			this.lblKanko.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblKanko.Location = new System.Drawing.Point(104, 756);
			this.lblKanko.Name = "lblKanko";
			this.lblKanko.Size = new System.Drawing.Size(112, 24);
			this.lblKanko.TabIndex = 154;
			this.lblKanko.Text = "観光";
			this.lblKanko.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblKanai
			//
			this.lblKanai.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblKanai.Location = new System.Drawing.Point(104, 726);
			this.lblKanai.Name = "lblKanai";
			this.lblKanai.Size = new System.Drawing.Size(112, 24);
			this.lblKanai.TabIndex = 153;
			this.lblKanai.Text = "家内工業";
			this.lblKanai.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblTyuKojyo
			//
			this.lblTyuKojyo.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblTyuKojyo.Location = new System.Drawing.Point(104, 696);
			this.lblTyuKojyo.Name = "lblTyuKojyo";
			this.lblTyuKojyo.Size = new System.Drawing.Size(112, 24);
			this.lblTyuKojyo.TabIndex = 152;
			this.lblTyuKojyo.Text = "中小工場";
			this.lblTyuKojyo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblDaiKojyo
			//
			this.lblDaiKojyo.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblDaiKojyo.Location = new System.Drawing.Point(104, 666);
			this.lblDaiKojyo.Name = "lblDaiKojyo";
			this.lblDaiKojyo.Size = new System.Drawing.Size(112, 24);
			this.lblDaiKojyo.TabIndex = 151;
			this.lblDaiKojyo.Text = "大工場";
			this.lblDaiKojyo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblHeiyouJyutaku
			//
			this.lblHeiyouJyutaku.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblHeiyouJyutaku.Location = new System.Drawing.Point(104, 636);
			this.lblHeiyouJyutaku.Name = "lblHeiyouJyutaku";
			this.lblHeiyouJyutaku.Size = new System.Drawing.Size(112, 24);
			this.lblHeiyouJyutaku.TabIndex = 150;
			this.lblHeiyouJyutaku.Text = "併用住宅";
			this.lblHeiyouJyutaku.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblHutuJyutaku
			//
			this.lblHutuJyutaku.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblHutuJyutaku.Location = new System.Drawing.Point(104, 606);
			this.lblHutuJyutaku.Name = "lblHutuJyutaku";
			this.lblHutuJyutaku.Size = new System.Drawing.Size(112, 24);
			this.lblHutuJyutaku.TabIndex = 149;
			this.lblHutuJyutaku.Text = "普通住宅";
			this.lblHutuJyutaku.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblKouJyutaku
			//
			this.lblKouJyutaku.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblKouJyutaku.Location = new System.Drawing.Point(104, 576);
			this.lblKouJyutaku.Name = "lblKouJyutaku";
			this.lblKouJyutaku.Size = new System.Drawing.Size(112, 24);
			this.lblKouJyutaku.TabIndex = 148;
			this.lblKouJyutaku.Text = "高級住宅";
			this.lblKouJyutaku.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblHutuSyogyo
			//
			this.lblHutuSyogyo.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblHutuSyogyo.Location = new System.Drawing.Point(104, 546);
			this.lblHutuSyogyo.Name = "lblHutuSyogyo";
			this.lblHutuSyogyo.Size = new System.Drawing.Size(112, 24);
			this.lblHutuSyogyo.TabIndex = 147;
			this.lblHutuSyogyo.Text = "普通商業";
			this.lblHutuSyogyo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSyogyo2
			//
			this.lblSyogyo2.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSyogyo2.Location = new System.Drawing.Point(104, 516);
			this.lblSyogyo2.Name = "lblSyogyo2";
			this.lblSyogyo2.Size = new System.Drawing.Size(112, 24);
			this.lblSyogyo2.TabIndex = 146;
			this.lblSyogyo2.Text = "高度商業Ⅱ";
			this.lblSyogyo2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSyogyo1
			//
			this.lblSyogyo1.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSyogyo1.Location = new System.Drawing.Point(104, 486);
			this.lblSyogyo1.Name = "lblSyogyo1";
			this.lblSyogyo1.Size = new System.Drawing.Size(112, 24);
			this.lblSyogyo1.TabIndex = 145;
			this.lblSyogyo1.Text = "高度商業Ⅰ";
			this.lblSyogyo1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//picKouJyutaku
			//
			this.picKouJyutaku.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.picKouJyutaku.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picKouJyutaku.Location = new System.Drawing.Point(22, 576);
			this.picKouJyutaku.Name = "picKouJyutaku";
			this.picKouJyutaku.Size = new System.Drawing.Size(64, 24);
			this.picKouJyutaku.TabIndex = 144;
			this.picKouJyutaku.TabStop = false;
			this.picKouJyutaku.Tag = "404";
			this.picKouJyutaku.Paint += new System.Windows.Forms.PaintEventHandler(this.picRij_Paint);
			//
			//picHutuSyogyo
			//
			this.picHutuSyogyo.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.picHutuSyogyo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picHutuSyogyo.Location = new System.Drawing.Point(22, 546);
			this.picHutuSyogyo.Name = "picHutuSyogyo";
			this.picHutuSyogyo.Size = new System.Drawing.Size(64, 24);
			this.picHutuSyogyo.TabIndex = 143;
			this.picHutuSyogyo.TabStop = false;
			this.picHutuSyogyo.Tag = "403";
			this.picHutuSyogyo.Paint += new System.Windows.Forms.PaintEventHandler(this.picRij_Paint);
			//
			//picSyogyo2
			//
			this.picSyogyo2.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.picSyogyo2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picSyogyo2.Location = new System.Drawing.Point(22, 516);
			this.picSyogyo2.Name = "picSyogyo2";
			this.picSyogyo2.Size = new System.Drawing.Size(64, 24);
			this.picSyogyo2.TabIndex = 142;
			this.picSyogyo2.TabStop = false;
			this.picSyogyo2.Tag = "402";
			this.picSyogyo2.Paint += new System.Windows.Forms.PaintEventHandler(this.picRij_Paint);
			//
			//picSyogyo1
			//
			this.picSyogyo1.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.picSyogyo1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picSyogyo1.Location = new System.Drawing.Point(22, 486);
			this.picSyogyo1.Name = "picSyogyo1";
			this.picSyogyo1.Size = new System.Drawing.Size(64, 24);
			this.picSyogyo1.TabIndex = 141;
			this.picSyogyo1.TabStop = false;
			this.picSyogyo1.Tag = "401";
			this.picSyogyo1.Paint += new System.Windows.Forms.PaintEventHandler(this.picRij_Paint);
			//
			//picHankagai
			//
			this.picHankagai.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.picHankagai.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picHankagai.Location = new System.Drawing.Point(22, 456);
			this.picHankagai.Name = "picHankagai";
			this.picHankagai.Size = new System.Drawing.Size(64, 24);
			this.picHankagai.TabIndex = 140;
			this.picHankagai.TabStop = false;
			this.picHankagai.Tag = "400";
			this.picHankagai.Paint += new System.Windows.Forms.PaintEventHandler(this.picRij_Paint);
			//
			//lblHankagai
			//
			this.lblHankagai.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblHankagai.Location = new System.Drawing.Point(104, 456);
			this.lblHankagai.Name = "lblHankagai";
			this.lblHankagai.Size = new System.Drawing.Size(112, 24);
			this.lblHankagai.TabIndex = 139;
			this.lblHankagai.Text = "繁華街";
			this.lblHankagai.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblYouto
			//
			this.lblYouto.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblYouto.Location = new System.Drawing.Point(8, 419);
			this.lblYouto.Name = "lblYouto";
			this.lblYouto.Size = new System.Drawing.Size(152, 24);
			this.lblYouto.TabIndex = 138;
			this.lblYouto.Text = "用途地区";
			this.lblYouto.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblTikaTani2
			//
			this.lblTikaTani2.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblTikaTani2.Location = new System.Drawing.Point(112, 371);
			this.lblTikaTani2.Name = "lblTikaTani2";
			this.lblTikaTani2.Size = new System.Drawing.Size(64, 24);
			this.lblTikaTani2.TabIndex = 137;
			this.lblTikaTani2.Text = "円";
			this.lblTikaTani2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			//lblTikaTani1
			//
			this.lblTikaTani1.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblTikaTani1.Location = new System.Drawing.Point(8, 371);
			this.lblTikaTani1.Name = "lblTikaTani1";
			this.lblTikaTani1.Size = new System.Drawing.Size(88, 24);
			this.lblTikaTani1.TabIndex = 136;
			this.lblTikaTani1.Text = "価格単位：";
			this.lblTikaTani1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblTika2
			//
			this.lblTika2.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblTika2.Location = new System.Drawing.Point(104, 338);
			this.lblTika2.Name = "lblTika2";
			this.lblTika2.Size = new System.Drawing.Size(112, 24);
			this.lblTika2.TabIndex = 135;
			this.lblTika2.Text = "地価調査価格";
			this.lblTika2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//picTika
			//
			this.picTika.Location = new System.Drawing.Point(40, 336);
			this.picTika.Name = "picTika";
			this.picTika.Size = new System.Drawing.Size(28, 28);
			this.picTika.TabIndex = 134;
			this.picTika.TabStop = false;
			this.picTika.Paint += new System.Windows.Forms.PaintEventHandler(this.picTika_Paint);
			//
			//lblTika1
			//
			this.lblTika1.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblTika1.Location = new System.Drawing.Point(104, 311);
			this.lblTika1.Name = "lblTika1";
			this.lblTika1.Size = new System.Drawing.Size(112, 24);
			this.lblTika1.TabIndex = 133;
			this.lblTika1.Text = "地価公示価格";
			this.lblTika1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//picTikaKouji
			//
			this.picTikaKouji.Location = new System.Drawing.Point(40, 309);
			this.picTikaKouji.Name = "picTikaKouji";
			this.picTikaKouji.Size = new System.Drawing.Size(28, 28);
			this.picTikaKouji.TabIndex = 132;
			this.picTikaKouji.TabStop = false;
			this.picTikaKouji.Paint += new System.Windows.Forms.PaintEventHandler(this.picTika_Paint);
			//
			//lblTika
			//
			this.lblTika.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblTika.Location = new System.Drawing.Point(8, 280);
			this.lblTika.Name = "lblTika";
			this.lblTika.Size = new System.Drawing.Size(200, 24);
			this.lblTika.TabIndex = 131;
			this.lblTika.Text = "地価公示・地価調査";
			this.lblTika.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblHjnTani2
			//
			this.lblHjnTani2.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblHjnTani2.Location = new System.Drawing.Point(112, 232);
			this.lblHjnTani2.Name = "lblHjnTani2";
			this.lblHjnTani2.Size = new System.Drawing.Size(64, 24);
			this.lblHjnTani2.TabIndex = 130;
			this.lblHjnTani2.Text = "円";
			this.lblHjnTani2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			//lblHjnTani1
			//
			this.lblHjnTani1.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblHjnTani1.Location = new System.Drawing.Point(8, 232);
			this.lblHjnTani1.Name = "lblHjnTani1";
			this.lblHjnTani1.Size = new System.Drawing.Size(88, 24);
			this.lblHjnTani1.TabIndex = 129;
			this.lblHjnTani1.Text = "価格単位：";
			this.lblHjnTani1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblHjn2
			//
			this.lblHjn2.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblHjn2.Location = new System.Drawing.Point(104, 199);
			this.lblHjn2.Name = "lblHjn2";
			this.lblHjn2.Size = new System.Drawing.Size(112, 24);
			this.lblHjn2.TabIndex = 128;
			this.lblHjn2.Text = "基準宅地";
			this.lblHjn2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblHjn1
			//
			this.lblHjn1.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblHjn1.Location = new System.Drawing.Point(104, 175);
			this.lblHjn1.Name = "lblHjn1";
			this.lblHjn1.Size = new System.Drawing.Size(112, 24);
			this.lblHjn1.TabIndex = 127;
			this.lblHjn1.Text = "標準宅地";
			this.lblHjn1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//imgHjn2
			//
			this.imgHjn2.BackColor = System.Drawing.SystemColors.Window;
			this.imgHjn2.Cursor = System.Windows.Forms.Cursors.Default;
			this.imgHjn2.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 15.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.imgHjn2.ForeColor = System.Drawing.Color.Blue;
			this.imgHjn2.Location = new System.Drawing.Point(24, 176);
			this.imgHjn2.Name = "imgHjn2";
			this.imgHjn2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.imgHjn2.Size = new System.Drawing.Size(64, 22);
			this.imgHjn2.TabIndex = 122;
			this.imgHjn2.Text = "○";
			this.imgHjn2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			//imgKjn3
			//
			this.imgKjn3.BackColor = System.Drawing.SystemColors.Window;
			this.imgKjn3.Cursor = System.Windows.Forms.Cursors.Default;
			this.imgKjn3.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 15.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.imgKjn3.ForeColor = System.Drawing.Color.Green;
			this.imgKjn3.Location = new System.Drawing.Point(24, 200);
			this.imgKjn3.Name = "imgKjn3";
			this.imgKjn3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.imgKjn3.Size = new System.Drawing.Size(64, 22);
			this.imgKjn3.TabIndex = 126;
			this.imgKjn3.Text = "○";
			this.imgKjn3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			//imgHjn1
			//
			this.imgHjn1.BackColor = System.Drawing.SystemColors.Window;
			this.imgHjn1.Cursor = System.Windows.Forms.Cursors.Default;
			this.imgHjn1.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 15.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.imgHjn1.ForeColor = System.Drawing.Color.Red;
			this.imgHjn1.Location = new System.Drawing.Point(24, 176);
			this.imgHjn1.Name = "imgHjn1";
			this.imgHjn1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.imgHjn1.Size = new System.Drawing.Size(64, 22);
			this.imgHjn1.TabIndex = 121;
			this.imgHjn1.Text = "○";
			this.imgHjn1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			//imgKjn2
			//
			this.imgKjn2.BackColor = System.Drawing.SystemColors.Window;
			this.imgKjn2.Cursor = System.Windows.Forms.Cursors.Default;
			this.imgKjn2.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 15.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.imgKjn2.ForeColor = System.Drawing.Color.Blue;
			this.imgKjn2.Location = new System.Drawing.Point(24, 200);
			this.imgKjn2.Name = "imgKjn2";
			this.imgKjn2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.imgKjn2.Size = new System.Drawing.Size(64, 22);
			this.imgKjn2.TabIndex = 125;
			this.imgKjn2.Text = "○";
			this.imgKjn2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			//imgKjn1
			//
			this.imgKjn1.BackColor = System.Drawing.SystemColors.Window;
			this.imgKjn1.Cursor = System.Windows.Forms.Cursors.Default;
			this.imgKjn1.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 15.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.imgKjn1.ForeColor = System.Drawing.Color.Red;
			this.imgKjn1.Location = new System.Drawing.Point(24, 200);
			this.imgKjn1.Name = "imgKjn1";
			this.imgKjn1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.imgKjn1.Size = new System.Drawing.Size(64, 22);
			this.imgKjn1.TabIndex = 124;
			this.imgKjn1.Text = "○";
			this.imgKjn1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			//imgHjn3
			//
			this.imgHjn3.BackColor = System.Drawing.SystemColors.Window;
			this.imgHjn3.Cursor = System.Windows.Forms.Cursors.Default;
			this.imgHjn3.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 15.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.imgHjn3.ForeColor = System.Drawing.Color.Green;
			this.imgHjn3.Location = new System.Drawing.Point(24, 176);
			this.imgHjn3.Name = "imgHjn3";
			this.imgHjn3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.imgHjn3.Size = new System.Drawing.Size(64, 22);
			this.imgHjn3.TabIndex = 123;
			this.imgHjn3.Text = "○";
			this.imgHjn3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			//lblHjn
			//
			this.lblHjn.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblHjn.Location = new System.Drawing.Point(8, 144);
			this.lblHjn.Name = "lblHjn";
			this.lblHjn.Size = new System.Drawing.Size(96, 24);
			this.lblHjn.TabIndex = 56;
			this.lblHjn.Text = "標準宅地";
			this.lblHjn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblRsnTani2
			//
			this.lblRsnTani2.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblRsnTani2.Location = new System.Drawing.Point(112, 96);
			this.lblRsnTani2.Name = "lblRsnTani2";
			this.lblRsnTani2.Size = new System.Drawing.Size(64, 24);
			this.lblRsnTani2.TabIndex = 55;
			this.lblRsnTani2.Text = "円";
			this.lblRsnTani2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			//lblRsnTani1
			//
			this.lblRsnTani1.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblRsnTani1.Location = new System.Drawing.Point(8, 96);
			this.lblRsnTani1.Name = "lblRsnTani1";
			this.lblRsnTani1.Size = new System.Drawing.Size(88, 24);
			this.lblRsnTani1.TabIndex = 54;
			this.lblRsnTani1.Text = "価格単位：";
			this.lblRsnTani1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//imgRsnOther2
			//
			this.imgRsnOther2.Cursor = System.Windows.Forms.Cursors.Default;
			this.imgRsnOther2.Image = ((System.Drawing.Image)(Resource.GetObject("imgRsnOther2.Image")));
			this.imgRsnOther2.Location = new System.Drawing.Point(8, 64);
			this.imgRsnOther2.Name = "imgRsnOther2";
			this.imgRsnOther2.Size = new System.Drawing.Size(96, 22);
			this.imgRsnOther2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.imgRsnOther2.TabIndex = 50;
			this.imgRsnOther2.TabStop = false;
			//
			//imgRsn3
			//
			this.imgRsn3.Cursor = System.Windows.Forms.Cursors.Default;
			this.imgRsn3.Image = ((System.Drawing.Image)(Resource.GetObject("imgRsn3.Image")));
			this.imgRsn3.Location = new System.Drawing.Point(8, 40);
			this.imgRsn3.Name = "imgRsn3";
			this.imgRsn3.Size = new System.Drawing.Size(96, 22);
			this.imgRsn3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.imgRsn3.TabIndex = 53;
			this.imgRsn3.TabStop = false;
			//
			//imgRsnOther3
			//
			this.imgRsnOther3.Cursor = System.Windows.Forms.Cursors.Default;
			this.imgRsnOther3.Image = ((System.Drawing.Image)(Resource.GetObject("imgRsnOther3.Image")));
			this.imgRsnOther3.Location = new System.Drawing.Point(8, 64);
			this.imgRsnOther3.Name = "imgRsnOther3";
			this.imgRsnOther3.Size = new System.Drawing.Size(96, 22);
			this.imgRsnOther3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.imgRsnOther3.TabIndex = 51;
			this.imgRsnOther3.TabStop = false;
			//
			//imgRsn2
			//
			this.imgRsn2.Cursor = System.Windows.Forms.Cursors.Default;
			this.imgRsn2.Font = new System.Drawing.Font("MS UI Gothic", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.imgRsn2.Image = ((System.Drawing.Image)(Resource.GetObject("imgRsn2.Image")));
			this.imgRsn2.Location = new System.Drawing.Point(8, 40);
			this.imgRsn2.Name = "imgRsn2";
			this.imgRsn2.Size = new System.Drawing.Size(96, 22);
			this.imgRsn2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.imgRsn2.TabIndex = 52;
			this.imgRsn2.TabStop = false;
			//
			//lblRsnOtherType
			//
			this.lblRsnOtherType.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblRsnOtherType.Location = new System.Drawing.Point(104, 63);
			this.lblRsnOtherType.Name = "lblRsnOtherType";
			this.lblRsnOtherType.Size = new System.Drawing.Size(104, 24);
			this.lblRsnOtherType.TabIndex = 49;
			this.lblRsnOtherType.Text = "その他の街路";
			this.lblRsnOtherType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblRsnType
			//
			this.lblRsnType.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblRsnType.Location = new System.Drawing.Point(104, 39);
			this.lblRsnType.Name = "lblRsnType";
			this.lblRsnType.Size = new System.Drawing.Size(112, 24);
			this.lblRsnType.TabIndex = 48;
			this.lblRsnType.Text = "主要な街路";
			this.lblRsnType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//imgRsn1
			//
			this.imgRsn1.Cursor = System.Windows.Forms.Cursors.Default;
			this.imgRsn1.Image = ((System.Drawing.Image)(Resource.GetObject("imgRsn1.Image")));
			this.imgRsn1.Location = new System.Drawing.Point(8, 40);
			this.imgRsn1.Name = "imgRsn1";
			this.imgRsn1.Size = new System.Drawing.Size(96, 22);
			this.imgRsn1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.imgRsn1.TabIndex = 47;
			this.imgRsn1.TabStop = false;
			//
			//lblRsn
			//
			this.lblRsn.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblRsn.Location = new System.Drawing.Point(8, 16);
			this.lblRsn.Name = "lblRsn";
			this.lblRsn.Size = new System.Drawing.Size(96, 24);
			this.lblRsn.TabIndex = 0;
			this.lblRsn.Text = "路線価";
			this.lblRsn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//imgRsnOther1
			//
			this.imgRsnOther1.Cursor = System.Windows.Forms.Cursors.Default;
			this.imgRsnOther1.Image = ((System.Drawing.Image)(Resource.GetObject("imgRsnOther1.Image")));
			this.imgRsnOther1.Location = new System.Drawing.Point(8, 64);
			this.imgRsnOther1.Name = "imgRsnOther1";
			this.imgRsnOther1.Size = new System.Drawing.Size(96, 22);
			this.imgRsnOther1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.imgRsnOther1.TabIndex = 44;
			this.imgRsnOther1.TabStop = false;
			//
			//tpgSzk
			//
			this.tpgSzk.Controls.Add(this.hsbSzk);
			this.tpgSzk.Controls.Add(this.pnlSzk);
			this.tpgSzk.Location = new System.Drawing.Point(4, 22);
			this.tpgSzk.Name = "tpgSzk";
			this.tpgSzk.Size = new System.Drawing.Size(296, 598);
			this.tpgSzk.TabIndex = 1;
			this.tpgSzk.Text = "相続税";
			this.tpgSzk.Visible = false;
			this.tpgSzk.Click += new System.EventHandler(this.tpgSzk_Click);
			//
			//hsbSzk
			//
			this.hsbSzk.Cursor = System.Windows.Forms.Cursors.Default;
			this.hsbSzk.Dock = System.Windows.Forms.DockStyle.Right;
			this.hsbSzk.LargeChange = 50;
			this.hsbSzk.Location = new System.Drawing.Point(276, 0);
			this.hsbSzk.Maximum = 32816;
			this.hsbSzk.Name = "hsbSzk";
			this.hsbSzk.Size = new System.Drawing.Size(20, 598);
			this.hsbSzk.SmallChange = 5;
			this.hsbSzk.TabIndex = 4;
			this.hsbSzk.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hsbSzk_Scroll);
			//
			//pnlSzk
			//
			this.pnlSzk.BackColor = System.Drawing.Color.White;
			this.pnlSzk.Controls.Add(this.lblBai2);
			this.pnlSzk.Controls.Add(this.lblBai3);
			this.pnlSzk.Controls.Add(this.lblBai1);
			this.pnlSzk.Controls.Add(this.lblE2);
			this.pnlSzk.Controls.Add(this.lblB2);
			this.pnlSzk.Controls.Add(this.lblG2);
			this.pnlSzk.Controls.Add(this.lblF2);
			this.pnlSzk.Controls.Add(this.lblD2);
			this.pnlSzk.Controls.Add(this.lblC2);
			this.pnlSzk.Controls.Add(this.lblA2);
			this.pnlSzk.Controls.Add(this.lblG);
			this.pnlSzk.Controls.Add(this.lblF);
			this.pnlSzk.Controls.Add(this.lblE);
			this.pnlSzk.Controls.Add(this.lblD);
			this.pnlSzk.Controls.Add(this.lblC);
			this.pnlSzk.Controls.Add(this.lblB);
			this.pnlSzk.Controls.Add(this.lblA);
			this.pnlSzk.Controls.Add(this.lblSzkHutu1);
			this.pnlSzk.Controls.Add(this.lblSzkDaiKojyo2);
			this.pnlSzk.Controls.Add(this.lblSzkDaiKojyo1);
			this.pnlSzk.Controls.Add(this.lblSzkTyuKojyo3);
			this.pnlSzk.Controls.Add(this.lblSzkTyuKojyo2);
			this.pnlSzk.Controls.Add(this.lblSzkTyuKojyo1);
			this.pnlSzk.Controls.Add(this.lblSzkHeiyo2);
			this.pnlSzk.Controls.Add(this.lblSzkHeiyo3);
			this.pnlSzk.Controls.Add(this.lblSzkHeiyo1);
			this.pnlSzk.Controls.Add(this.lblSzkHankagai2);
			this.pnlSzk.Controls.Add(this.lblSzkHankagai1);
			this.pnlSzk.Controls.Add(this.lblSyakuti);
			this.pnlSzk.Controls.Add(this.lblSzkHutu);
			this.pnlSzk.Controls.Add(this.picSzkHutu);
			this.pnlSzk.Controls.Add(this.picSzkDaiKojyo2);
			this.pnlSzk.Controls.Add(this.picSzkDaiKojyo1);
			this.pnlSzk.Controls.Add(this.lblSzkDaiKojyo);
			this.pnlSzk.Controls.Add(this.picSzkTyuKojyo2);
			this.pnlSzk.Controls.Add(this.picSzkTyuKojyo1);
			this.pnlSzk.Controls.Add(this.lblSzkTyuKojyo);
			this.pnlSzk.Controls.Add(this.picSzkHeiyo2);
			this.pnlSzk.Controls.Add(this.picSzkHeiyo1);
			this.pnlSzk.Controls.Add(this.lblSzkHeiyo);
			this.pnlSzk.Controls.Add(this.picSzkHankagai2);
			this.pnlSzk.Controls.Add(this.picSzkHankagai1);
			this.pnlSzk.Controls.Add(this.lblSzkHankagai);
			this.pnlSzk.Controls.Add(this.picSzkKouSyogyo2);
			this.pnlSzk.Controls.Add(this.lblSzkKouSyogyo2);
			this.pnlSzk.Controls.Add(this.lblSzkKouSyogyo1);
			this.pnlSzk.Controls.Add(this.picSzkKouSyogyo1);
			this.pnlSzk.Controls.Add(this.lblSzkKouSyogyo);
			this.pnlSzk.Controls.Add(this.lblSzkBiru3);
			this.pnlSzk.Controls.Add(this.picSzkBiru2);
			this.pnlSzk.Controls.Add(this.lblSzkBiru2);
			this.pnlSzk.Controls.Add(this.lblSzkBiru1);
			this.pnlSzk.Controls.Add(this.picSzkBiru1);
			this.pnlSzk.Controls.Add(this.lblSzkBiru);
			this.pnlSzk.Controls.Add(this.label2);
			this.pnlSzk.Controls.Add(this.lblSzkTiku);
			this.pnlSzk.Controls.Add(this.lblSzkTani2);
			this.pnlSzk.Controls.Add(this.lblSzkTani1);
			this.pnlSzk.Controls.Add(this.lblSzkRsn);
			this.pnlSzk.Controls.Add(this.imgSzk1);
			this.pnlSzk.Controls.Add(this.imgSzk3);
			this.pnlSzk.Controls.Add(this.imgSzk2);
			this.pnlSzk.Location = new System.Drawing.Point(2, 2);
			this.pnlSzk.Name = "pnlSzk";
			this.pnlSzk.Size = new System.Drawing.Size(232, 1144);
			this.pnlSzk.TabIndex = 6;
			this.pnlSzk.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlSzk_Paint);
			//
			//lblBai2
			//
			this.lblBai2.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblBai2.ForeColor = System.Drawing.Color.Red;
			this.lblBai2.Location = new System.Drawing.Point(24, 1104);
			this.lblBai2.Name = "lblBai2";
			this.lblBai2.Size = new System.Drawing.Size(80, 24);
			this.lblBai2.TabIndex = 201;
			this.lblBai2.Text = "倍率地域";
			this.lblBai2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblBai3
			//
			this.lblBai3.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblBai3.Location = new System.Drawing.Point(112, 1104);
			this.lblBai3.Name = "lblBai3";
			this.lblBai3.Size = new System.Drawing.Size(96, 24);
			this.lblBai3.TabIndex = 200;
			this.lblBai3.Text = "倍率地域";
			this.lblBai3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblBai1
			//
			this.lblBai1.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblBai1.Location = new System.Drawing.Point(8, 1080);
			this.lblBai1.Name = "lblBai1";
			this.lblBai1.Size = new System.Drawing.Size(96, 24);
			this.lblBai1.TabIndex = 199;
			this.lblBai1.Text = "倍率地域";
			this.lblBai1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblE2
			//
			this.lblE2.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblE2.Location = new System.Drawing.Point(88, 984);
			this.lblE2.Name = "lblE2";
			this.lblE2.Size = new System.Drawing.Size(72, 24);
			this.lblE2.TabIndex = 198;
			this.lblE2.Text = "５０％";
			this.lblE2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblB2
			//
			this.lblB2.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblB2.Location = new System.Drawing.Point(88, 906);
			this.lblB2.Name = "lblB2";
			this.lblB2.Size = new System.Drawing.Size(72, 24);
			this.lblB2.TabIndex = 197;
			this.lblB2.Text = "８０％";
			this.lblB2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblG2
			//
			this.lblG2.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblG2.Location = new System.Drawing.Point(88, 1036);
			this.lblG2.Name = "lblG2";
			this.lblG2.Size = new System.Drawing.Size(72, 24);
			this.lblG2.TabIndex = 196;
			this.lblG2.Text = "３０％";
			this.lblG2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblF2
			//
			this.lblF2.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblF2.Location = new System.Drawing.Point(88, 1010);
			this.lblF2.Name = "lblF2";
			this.lblF2.Size = new System.Drawing.Size(72, 24);
			this.lblF2.TabIndex = 195;
			this.lblF2.Text = "４０％";
			this.lblF2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblD2
			//
			this.lblD2.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblD2.Location = new System.Drawing.Point(88, 958);
			this.lblD2.Name = "lblD2";
			this.lblD2.Size = new System.Drawing.Size(72, 24);
			this.lblD2.TabIndex = 194;
			this.lblD2.Text = "６０％";
			this.lblD2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblC2
			//
			this.lblC2.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblC2.Location = new System.Drawing.Point(88, 932);
			this.lblC2.Name = "lblC2";
			this.lblC2.Size = new System.Drawing.Size(72, 24);
			this.lblC2.TabIndex = 193;
			this.lblC2.Text = "７０％";
			this.lblC2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblA2
			//
			this.lblA2.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblA2.Location = new System.Drawing.Point(88, 880);
			this.lblA2.Name = "lblA2";
			this.lblA2.Size = new System.Drawing.Size(72, 24);
			this.lblA2.TabIndex = 192;
			this.lblA2.Text = "９０％";
			this.lblA2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblG
			//
			this.lblG.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblG.Location = new System.Drawing.Point(39, 1036);
			this.lblG.Name = "lblG";
			this.lblG.Size = new System.Drawing.Size(40, 24);
			this.lblG.TabIndex = 191;
			this.lblG.Text = "G";
			this.lblG.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			//lblF
			//
			this.lblF.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblF.Location = new System.Drawing.Point(39, 1010);
			this.lblF.Name = "lblF";
			this.lblF.Size = new System.Drawing.Size(40, 24);
			this.lblF.TabIndex = 190;
			this.lblF.Text = "F";
			this.lblF.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			//lblE
			//
			this.lblE.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblE.Location = new System.Drawing.Point(39, 984);
			this.lblE.Name = "lblE";
			this.lblE.Size = new System.Drawing.Size(40, 24);
			this.lblE.TabIndex = 189;
			this.lblE.Text = "E";
			this.lblE.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			//lblD
			//
			this.lblD.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblD.Location = new System.Drawing.Point(39, 958);
			this.lblD.Name = "lblD";
			this.lblD.Size = new System.Drawing.Size(40, 24);
			this.lblD.TabIndex = 188;
			this.lblD.Text = "D";
			this.lblD.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			//lblC
			//
			this.lblC.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblC.Location = new System.Drawing.Point(39, 932);
			this.lblC.Name = "lblC";
			this.lblC.Size = new System.Drawing.Size(40, 24);
			this.lblC.TabIndex = 187;
			this.lblC.Text = "C";
			this.lblC.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			//lblB
			//
			this.lblB.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblB.Location = new System.Drawing.Point(39, 906);
			this.lblB.Name = "lblB";
			this.lblB.Size = new System.Drawing.Size(40, 24);
			this.lblB.TabIndex = 186;
			this.lblB.Text = "B";
			this.lblB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			//lblA
			//
			this.lblA.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblA.Location = new System.Drawing.Point(39, 880);
			this.lblA.Name = "lblA";
			this.lblA.Size = new System.Drawing.Size(40, 24);
			this.lblA.TabIndex = 185;
			this.lblA.Text = "A";
			this.lblA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			//lblSzkHutu1
			//
			this.lblSzkHutu1.BackColor = System.Drawing.Color.White;
			this.lblSzkHutu1.Font = new System.Drawing.Font("MS UI Gothic", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkHutu1.Location = new System.Drawing.Point(88, 795);
			this.lblSzkHutu1.Name = "lblSzkHutu1";
			this.lblSzkHutu1.Size = new System.Drawing.Size(136, 16);
			this.lblSzkHutu1.TabIndex = 184;
			this.lblSzkHutu1.Text = "無印は全地域";
			this.lblSzkHutu1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSzkDaiKojyo2
			//
			this.lblSzkDaiKojyo2.Font = new System.Drawing.Font("MS UI Gothic", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkDaiKojyo2.Location = new System.Drawing.Point(88, 720);
			this.lblSzkDaiKojyo2.Name = "lblSzkDaiKojyo2";
			this.lblSzkDaiKojyo2.Size = new System.Drawing.Size(136, 16);
			this.lblSzkDaiKojyo2.TabIndex = 183;
			this.lblSzkDaiKojyo2.Text = "北側全地域";
			this.lblSzkDaiKojyo2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSzkDaiKojyo1
			//
			this.lblSzkDaiKojyo1.BackColor = System.Drawing.Color.White;
			this.lblSzkDaiKojyo1.Font = new System.Drawing.Font("MS UI Gothic", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkDaiKojyo1.Location = new System.Drawing.Point(88, 700);
			this.lblSzkDaiKojyo1.Name = "lblSzkDaiKojyo1";
			this.lblSzkDaiKojyo1.Size = new System.Drawing.Size(136, 16);
			this.lblSzkDaiKojyo1.TabIndex = 182;
			this.lblSzkDaiKojyo1.Text = "南側全地域";
			this.lblSzkDaiKojyo1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSzkTyuKojyo3
			//
			this.lblSzkTyuKojyo3.Font = new System.Drawing.Font("MS UI Gothic", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkTyuKojyo3.Location = new System.Drawing.Point(88, 616);
			this.lblSzkTyuKojyo3.Name = "lblSzkTyuKojyo3";
			this.lblSzkTyuKojyo3.Size = new System.Drawing.Size(136, 16);
			this.lblSzkTyuKojyo3.TabIndex = 181;
			this.lblSzkTyuKojyo3.Text = "北側道路沿い";
			this.lblSzkTyuKojyo3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSzkTyuKojyo2
			//
			this.lblSzkTyuKojyo2.BackColor = System.Drawing.Color.White;
			this.lblSzkTyuKojyo2.Font = new System.Drawing.Font("MS UI Gothic", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkTyuKojyo2.Location = new System.Drawing.Point(88, 596);
			this.lblSzkTyuKojyo2.Name = "lblSzkTyuKojyo2";
			this.lblSzkTyuKojyo2.Size = new System.Drawing.Size(136, 16);
			this.lblSzkTyuKojyo2.TabIndex = 180;
			this.lblSzkTyuKojyo2.Text = "南側全地域";
			this.lblSzkTyuKojyo2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSzkTyuKojyo1
			//
			this.lblSzkTyuKojyo1.Font = new System.Drawing.Font("MS UI Gothic", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkTyuKojyo1.Location = new System.Drawing.Point(88, 580);
			this.lblSzkTyuKojyo1.Name = "lblSzkTyuKojyo1";
			this.lblSzkTyuKojyo1.Size = new System.Drawing.Size(136, 16);
			this.lblSzkTyuKojyo1.TabIndex = 179;
			this.lblSzkTyuKojyo1.Text = "北側道路沿い";
			this.lblSzkTyuKojyo1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSzkHeiyo2
			//
			this.lblSzkHeiyo2.Font = new System.Drawing.Font("MS UI Gothic", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkHeiyo2.Location = new System.Drawing.Point(88, 512);
			this.lblSzkHeiyo2.Name = "lblSzkHeiyo2";
			this.lblSzkHeiyo2.Size = new System.Drawing.Size(111, 16);
			this.lblSzkHeiyo2.TabIndex = 178;
			this.lblSzkHeiyo2.Text = "北側全地域";
			this.lblSzkHeiyo2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSzkHeiyo3
			//
			this.lblSzkHeiyo3.BackColor = System.Drawing.Color.White;
			this.lblSzkHeiyo3.Font = new System.Drawing.Font("MS UI Gothic", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkHeiyo3.Location = new System.Drawing.Point(88, 528);
			this.lblSzkHeiyo3.Name = "lblSzkHeiyo3";
			this.lblSzkHeiyo3.Size = new System.Drawing.Size(111, 16);
			this.lblSzkHeiyo3.TabIndex = 177;
			this.lblSzkHeiyo3.Text = "南側道路沿い";
			this.lblSzkHeiyo3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSzkHeiyo1
			//
			this.lblSzkHeiyo1.BackColor = System.Drawing.Color.White;
			this.lblSzkHeiyo1.Font = new System.Drawing.Font("MS UI Gothic", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkHeiyo1.Location = new System.Drawing.Point(88, 483);
			this.lblSzkHeiyo1.Name = "lblSzkHeiyo1";
			this.lblSzkHeiyo1.Size = new System.Drawing.Size(111, 16);
			this.lblSzkHeiyo1.TabIndex = 176;
			this.lblSzkHeiyo1.Text = "全地域";
			this.lblSzkHeiyo1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSzkHankagai2
			//
			this.lblSzkHankagai2.BackColor = System.Drawing.Color.White;
			this.lblSzkHankagai2.Font = new System.Drawing.Font("MS UI Gothic", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkHankagai2.Location = new System.Drawing.Point(88, 424);
			this.lblSzkHankagai2.Name = "lblSzkHankagai2";
			this.lblSzkHankagai2.Size = new System.Drawing.Size(111, 16);
			this.lblSzkHankagai2.TabIndex = 175;
			this.lblSzkHankagai2.Text = "南側全地域";
			this.lblSzkHankagai2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSzkHankagai1
			//
			this.lblSzkHankagai1.BackColor = System.Drawing.Color.White;
			this.lblSzkHankagai1.Font = new System.Drawing.Font("MS UI Gothic", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkHankagai1.Location = new System.Drawing.Point(88, 386);
			this.lblSzkHankagai1.Name = "lblSzkHankagai1";
			this.lblSzkHankagai1.Size = new System.Drawing.Size(111, 16);
			this.lblSzkHankagai1.TabIndex = 174;
			this.lblSzkHankagai1.Text = "南側道路沿い";
			this.lblSzkHankagai1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSyakuti
			//
			this.lblSyakuti.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSyakuti.Location = new System.Drawing.Point(8, 848);
			this.lblSyakuti.Name = "lblSyakuti";
			this.lblSyakuti.Size = new System.Drawing.Size(96, 24);
			this.lblSyakuti.TabIndex = 173;
			this.lblSyakuti.Text = "借地権割合";
			this.lblSyakuti.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSzkHutu
			//
			this.lblSzkHutu.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkHutu.Location = new System.Drawing.Point(24, 760);
			this.lblSzkHutu.Name = "lblSzkHutu";
			this.lblSzkHutu.Size = new System.Drawing.Size(184, 24);
			this.lblSzkHutu.TabIndex = 172;
			this.lblSzkHutu.Text = "普通住宅地区";
			this.lblSzkHutu.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//picSzkHutu
			//
			this.picSzkHutu.Image = ((System.Drawing.Image)(Resource.GetObject("picSzkHutu.Image")));
			this.picSzkHutu.Location = new System.Drawing.Point(40, 784);
			this.picSzkHutu.Name = "picSzkHutu";
			this.picSzkHutu.Size = new System.Drawing.Size(38, 38);
			this.picSzkHutu.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picSzkHutu.TabIndex = 171;
			this.picSzkHutu.TabStop = false;
			//
			//picSzkDaiKojyo2
			//
			this.picSzkDaiKojyo2.Image = ((System.Drawing.Image)(Resource.GetObject("picSzkDaiKojyo2.Image")));
			this.picSzkDaiKojyo2.Location = new System.Drawing.Point(40, 716);
			this.picSzkDaiKojyo2.Name = "picSzkDaiKojyo2";
			this.picSzkDaiKojyo2.Size = new System.Drawing.Size(38, 38);
			this.picSzkDaiKojyo2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picSzkDaiKojyo2.TabIndex = 170;
			this.picSzkDaiKojyo2.TabStop = false;
			//
			//picSzkDaiKojyo1
			//
			this.picSzkDaiKojyo1.Image = ((System.Drawing.Image)(Resource.GetObject("picSzkDaiKojyo1.Image")));
			this.picSzkDaiKojyo1.Location = new System.Drawing.Point(40, 680);
			this.picSzkDaiKojyo1.Name = "picSzkDaiKojyo1";
			this.picSzkDaiKojyo1.Size = new System.Drawing.Size(38, 38);
			this.picSzkDaiKojyo1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picSzkDaiKojyo1.TabIndex = 169;
			this.picSzkDaiKojyo1.TabStop = false;
			//
			//lblSzkDaiKojyo
			//
			this.lblSzkDaiKojyo.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkDaiKojyo.Location = new System.Drawing.Point(24, 656);
			this.lblSzkDaiKojyo.Name = "lblSzkDaiKojyo";
			this.lblSzkDaiKojyo.Size = new System.Drawing.Size(184, 24);
			this.lblSzkDaiKojyo.TabIndex = 168;
			this.lblSzkDaiKojyo.Text = "大工場地区";
			this.lblSzkDaiKojyo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//picSzkTyuKojyo2
			//
			this.picSzkTyuKojyo2.Image = ((System.Drawing.Image)(Resource.GetObject("picSzkTyuKojyo2.Image")));
			this.picSzkTyuKojyo2.Location = new System.Drawing.Point(40, 612);
			this.picSzkTyuKojyo2.Name = "picSzkTyuKojyo2";
			this.picSzkTyuKojyo2.Size = new System.Drawing.Size(38, 38);
			this.picSzkTyuKojyo2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picSzkTyuKojyo2.TabIndex = 167;
			this.picSzkTyuKojyo2.TabStop = false;
			//
			//picSzkTyuKojyo1
			//
			this.picSzkTyuKojyo1.Image = ((System.Drawing.Image)(Resource.GetObject("picSzkTyuKojyo1.Image")));
			this.picSzkTyuKojyo1.Location = new System.Drawing.Point(40, 576);
			this.picSzkTyuKojyo1.Name = "picSzkTyuKojyo1";
			this.picSzkTyuKojyo1.Size = new System.Drawing.Size(38, 38);
			this.picSzkTyuKojyo1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picSzkTyuKojyo1.TabIndex = 166;
			this.picSzkTyuKojyo1.TabStop = false;
			//
			//lblSzkTyuKojyo
			//
			this.lblSzkTyuKojyo.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkTyuKojyo.Location = new System.Drawing.Point(24, 552);
			this.lblSzkTyuKojyo.Name = "lblSzkTyuKojyo";
			this.lblSzkTyuKojyo.Size = new System.Drawing.Size(184, 24);
			this.lblSzkTyuKojyo.TabIndex = 165;
			this.lblSzkTyuKojyo.Text = "中小工場地区";
			this.lblSzkTyuKojyo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//picSzkHeiyo2
			//
			this.picSzkHeiyo2.Image = ((System.Drawing.Image)(Resource.GetObject("picSzkHeiyo2.Image")));
			this.picSzkHeiyo2.Location = new System.Drawing.Point(40, 508);
			this.picSzkHeiyo2.Name = "picSzkHeiyo2";
			this.picSzkHeiyo2.Size = new System.Drawing.Size(38, 38);
			this.picSzkHeiyo2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picSzkHeiyo2.TabIndex = 164;
			this.picSzkHeiyo2.TabStop = false;
			//
			//picSzkHeiyo1
			//
			this.picSzkHeiyo1.Image = ((System.Drawing.Image)(Resource.GetObject("picSzkHeiyo1.Image")));
			this.picSzkHeiyo1.Location = new System.Drawing.Point(40, 472);
			this.picSzkHeiyo1.Name = "picSzkHeiyo1";
			this.picSzkHeiyo1.Size = new System.Drawing.Size(38, 38);
			this.picSzkHeiyo1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picSzkHeiyo1.TabIndex = 163;
			this.picSzkHeiyo1.TabStop = false;
			//
			//lblSzkHeiyo
			//
			this.lblSzkHeiyo.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkHeiyo.Location = new System.Drawing.Point(24, 448);
			this.lblSzkHeiyo.Name = "lblSzkHeiyo";
			this.lblSzkHeiyo.Size = new System.Drawing.Size(184, 24);
			this.lblSzkHeiyo.TabIndex = 162;
			this.lblSzkHeiyo.Text = "普通商業・併用住宅地区";
			this.lblSzkHeiyo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//picSzkHankagai2
			//
			this.picSzkHankagai2.Image = ((System.Drawing.Image)(Resource.GetObject("picSzkHankagai2.Image")));
			this.picSzkHankagai2.Location = new System.Drawing.Point(40, 404);
			this.picSzkHankagai2.Name = "picSzkHankagai2";
			this.picSzkHankagai2.Size = new System.Drawing.Size(38, 38);
			this.picSzkHankagai2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picSzkHankagai2.TabIndex = 161;
			this.picSzkHankagai2.TabStop = false;
			//
			//picSzkHankagai1
			//
			this.picSzkHankagai1.Image = ((System.Drawing.Image)(Resource.GetObject("picSzkHankagai1.Image")));
			this.picSzkHankagai1.Location = new System.Drawing.Point(40, 368);
			this.picSzkHankagai1.Name = "picSzkHankagai1";
			this.picSzkHankagai1.Size = new System.Drawing.Size(38, 38);
			this.picSzkHankagai1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picSzkHankagai1.TabIndex = 160;
			this.picSzkHankagai1.TabStop = false;
			//
			//lblSzkHankagai
			//
			this.lblSzkHankagai.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkHankagai.Location = new System.Drawing.Point(24, 344);
			this.lblSzkHankagai.Name = "lblSzkHankagai";
			this.lblSzkHankagai.Size = new System.Drawing.Size(144, 24);
			this.lblSzkHankagai.TabIndex = 159;
			this.lblSzkHankagai.Text = "繁華街地区";
			this.lblSzkHankagai.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//picSzkKouSyogyo2
			//
			this.picSzkKouSyogyo2.Image = ((System.Drawing.Image)(Resource.GetObject("picSzkKouSyogyo2.Image")));
			this.picSzkKouSyogyo2.Location = new System.Drawing.Point(40, 302);
			this.picSzkKouSyogyo2.Name = "picSzkKouSyogyo2";
			this.picSzkKouSyogyo2.Size = new System.Drawing.Size(38, 38);
			this.picSzkKouSyogyo2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picSzkKouSyogyo2.TabIndex = 158;
			this.picSzkKouSyogyo2.TabStop = false;
			//
			//lblSzkKouSyogyo2
			//
			this.lblSzkKouSyogyo2.BackColor = System.Drawing.Color.White;
			this.lblSzkKouSyogyo2.Font = new System.Drawing.Font("MS UI Gothic", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkKouSyogyo2.Location = new System.Drawing.Point(88, 313);
			this.lblSzkKouSyogyo2.Name = "lblSzkKouSyogyo2";
			this.lblSzkKouSyogyo2.Size = new System.Drawing.Size(136, 16);
			this.lblSzkKouSyogyo2.TabIndex = 157;
			this.lblSzkKouSyogyo2.Text = "道路沿い";
			this.lblSzkKouSyogyo2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSzkKouSyogyo1
			//
			this.lblSzkKouSyogyo1.BackColor = System.Drawing.Color.White;
			this.lblSzkKouSyogyo1.Font = new System.Drawing.Font("MS UI Gothic", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkKouSyogyo1.Location = new System.Drawing.Point(88, 275);
			this.lblSzkKouSyogyo1.Name = "lblSzkKouSyogyo1";
			this.lblSzkKouSyogyo1.Size = new System.Drawing.Size(136, 16);
			this.lblSzkKouSyogyo1.TabIndex = 156;
			this.lblSzkKouSyogyo1.Text = "全地域";
			this.lblSzkKouSyogyo1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//picSzkKouSyogyo1
			//
			this.picSzkKouSyogyo1.Image = ((System.Drawing.Image)(Resource.GetObject("picSzkKouSyogyo1.Image")));
			this.picSzkKouSyogyo1.Location = new System.Drawing.Point(40, 264);
			this.picSzkKouSyogyo1.Name = "picSzkKouSyogyo1";
			this.picSzkKouSyogyo1.Size = new System.Drawing.Size(38, 38);
			this.picSzkKouSyogyo1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picSzkKouSyogyo1.TabIndex = 155;
			this.picSzkKouSyogyo1.TabStop = false;
			//
			//lblSzkKouSyogyo
			//
			this.lblSzkKouSyogyo.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkKouSyogyo.Location = new System.Drawing.Point(24, 240);
			this.lblSzkKouSyogyo.Name = "lblSzkKouSyogyo";
			this.lblSzkKouSyogyo.Size = new System.Drawing.Size(144, 24);
			this.lblSzkKouSyogyo.TabIndex = 153;
			this.lblSzkKouSyogyo.Text = "高度商業地区";
			this.lblSzkKouSyogyo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSzkBiru3
			//
			this.lblSzkBiru3.Font = new System.Drawing.Font("MS UI Gothic", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkBiru3.Location = new System.Drawing.Point(88, 202);
			this.lblSzkBiru3.Name = "lblSzkBiru3";
			this.lblSzkBiru3.Size = new System.Drawing.Size(111, 16);
			this.lblSzkBiru3.TabIndex = 152;
			this.lblSzkBiru3.Text = "北側全地域";
			this.lblSzkBiru3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//picSzkBiru2
			//
			this.picSzkBiru2.Image = ((System.Drawing.Image)(Resource.GetObject("picSzkBiru2.Image")));
			this.picSzkBiru2.Location = new System.Drawing.Point(40, 202);
			this.picSzkBiru2.Name = "picSzkBiru2";
			this.picSzkBiru2.Size = new System.Drawing.Size(38, 38);
			this.picSzkBiru2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picSzkBiru2.TabIndex = 151;
			this.picSzkBiru2.TabStop = false;
			//
			//lblSzkBiru2
			//
			this.lblSzkBiru2.Font = new System.Drawing.Font("MS UI Gothic", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkBiru2.Location = new System.Drawing.Point(88, 182);
			this.lblSzkBiru2.Name = "lblSzkBiru2";
			this.lblSzkBiru2.Size = new System.Drawing.Size(111, 16);
			this.lblSzkBiru2.TabIndex = 150;
			this.lblSzkBiru2.Text = "として全地域";
			this.lblSzkBiru2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSzkBiru1
			//
			this.lblSzkBiru1.Font = new System.Drawing.Font("MS UI Gothic", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkBiru1.Location = new System.Drawing.Point(88, 164);
			this.lblSzkBiru1.Name = "lblSzkBiru1";
			this.lblSzkBiru1.Size = new System.Drawing.Size(111, 16);
			this.lblSzkBiru1.TabIndex = 149;
			this.lblSzkBiru1.Text = "道路を中心";
			this.lblSzkBiru1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//picSzkBiru1
			//
			this.picSzkBiru1.Image = ((System.Drawing.Image)(Resource.GetObject("picSzkBiru1.Image")));
			this.picSzkBiru1.Location = new System.Drawing.Point(40, 160);
			this.picSzkBiru1.Name = "picSzkBiru1";
			this.picSzkBiru1.Size = new System.Drawing.Size(38, 38);
			this.picSzkBiru1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picSzkBiru1.TabIndex = 148;
			this.picSzkBiru1.TabStop = false;
			//
			//lblSzkBiru
			//
			this.lblSzkBiru.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkBiru.Location = new System.Drawing.Point(24, 136);
			this.lblSzkBiru.Name = "lblSzkBiru";
			this.lblSzkBiru.Size = new System.Drawing.Size(96, 24);
			this.lblSzkBiru.TabIndex = 147;
			this.lblSzkBiru.Text = "ビル街地区";
			this.lblSzkBiru.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//label2
			//
			this.label2.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.label2.Location = new System.Drawing.Point(104, 39);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 24);
			this.label2.TabIndex = 146;
			this.label2.Text = "相続税路線価";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSzkTiku
			//
			this.lblSzkTiku.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkTiku.Location = new System.Drawing.Point(8, 112);
			this.lblSzkTiku.Name = "lblSzkTiku";
			this.lblSzkTiku.Size = new System.Drawing.Size(96, 24);
			this.lblSzkTiku.TabIndex = 145;
			this.lblSzkTiku.Text = "地区区分";
			this.lblSzkTiku.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSzkTani2
			//
			this.lblSzkTani2.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkTani2.Location = new System.Drawing.Point(104, 72);
			this.lblSzkTani2.Name = "lblSzkTani2";
			this.lblSzkTani2.Size = new System.Drawing.Size(64, 24);
			this.lblSzkTani2.TabIndex = 144;
			this.lblSzkTani2.Text = "千円";
			this.lblSzkTani2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			//lblSzkTani1
			//
			this.lblSzkTani1.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkTani1.Location = new System.Drawing.Point(8, 72);
			this.lblSzkTani1.Name = "lblSzkTani1";
			this.lblSzkTani1.Size = new System.Drawing.Size(88, 24);
			this.lblSzkTani1.TabIndex = 143;
			this.lblSzkTani1.Text = "価格単位：";
			this.lblSzkTani1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//lblSzkRsn
			//
			this.lblSzkRsn.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.lblSzkRsn.Location = new System.Drawing.Point(8, 16);
			this.lblSzkRsn.Name = "lblSzkRsn";
			this.lblSzkRsn.Size = new System.Drawing.Size(96, 24);
			this.lblSzkRsn.TabIndex = 1;
			this.lblSzkRsn.Text = "路線価";
			this.lblSzkRsn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//imgSzk1
			//
			this.imgSzk1.Cursor = System.Windows.Forms.Cursors.Default;
			this.imgSzk1.Image = ((System.Drawing.Image)(Resource.GetObject("imgSzk1.Image")));
			this.imgSzk1.Location = new System.Drawing.Point(8, 40);
			this.imgSzk1.Name = "imgSzk1";
			this.imgSzk1.Size = new System.Drawing.Size(96, 22);
			this.imgSzk1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.imgSzk1.TabIndex = 140;
			this.imgSzk1.TabStop = false;
			//
			//imgSzk3
			//
			this.imgSzk3.Cursor = System.Windows.Forms.Cursors.Default;
			this.imgSzk3.Image = ((System.Drawing.Image)(Resource.GetObject("imgSzk3.Image")));
			this.imgSzk3.Location = new System.Drawing.Point(8, 40);
			this.imgSzk3.Name = "imgSzk3";
			this.imgSzk3.Size = new System.Drawing.Size(96, 22);
			this.imgSzk3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.imgSzk3.TabIndex = 142;
			this.imgSzk3.TabStop = false;
			//
			//imgSzk2
			//
			this.imgSzk2.Cursor = System.Windows.Forms.Cursors.Default;
			this.imgSzk2.Image = ((System.Drawing.Image)(Resource.GetObject("imgSzk2.Image")));
			this.imgSzk2.Location = new System.Drawing.Point(8, 40);
			this.imgSzk2.Name = "imgSzk2";
			this.imgSzk2.Size = new System.Drawing.Size(96, 22);
			this.imgSzk2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.imgSzk2.TabIndex = 141;
			this.imgSzk2.TabStop = false;
			//
			//CDispSample
			//
			this.Controls.Add(this.tabMain);
			this.Name = "CDispSample";
			this.Size = new System.Drawing.Size(304, 624);
			this.tabMain.ResumeLayout(false);
			this.tpgKotei.ResumeLayout(false);
			this.pnlKotei.ResumeLayout(false);
			this.tpgSzk.ResumeLayout(false);
			this.pnlSzk.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#region Initialize

		/// <summary>
		/// 地価公示凡例シンボルを取得し、サンプルを表示
		/// </summary>
		public void InitSymbol(CRsnCommon RsnCommon)
		{
			m_RsnCommon = RsnCommon;
			// Resets the panel to the top so it matches a scroll value of zero.
			pnlKotei.Location = new Point(0, 0);
			// A scroll bar's Value can only reach Maximum - LargeChange + 1, so this makes the
			// largest Value equal panel height minus visible height. For example, 1056 - 598 + 50
			// - 1 = 507 gives a largest Value of 458, which leaves the panel bottom flush with the
			// page bottom.
			hsbKotei.Maximum = pnlKotei.Bounds.Height - tpgKotei.ClientRectangle.Height + hsbKotei.LargeChange - 1;
			pnlSzk.Location = new Point(0, 0);
			hsbSzk.Maximum = pnlSzk.Bounds.Height - tpgSzk.ClientRectangle.Height + hsbSzk.LargeChange - 1;

			// Asks only for symbol ids 2 and 3, the two that picTika_Paint draws.
			CMapShortList Names = new CMapShortList();
			for (short sIndex = 2; sIndex <= 3; sIndex++) {
				Names.Add(sIndex);
			}
			ActiveMap.Map.MapObject.CMapClient objMapClient = this.m_RsnCommon.GetEditMapClient();
			// Without a map client the previous list is kept, so on the first call it stays null.
			if (objMapClient != null) {
				m_SymbList = objMapClient.GetSymbolDatas(Names);
			}
			// The samples must be refreshed after m_RsnCommon is assigned, because SetSample reads
			// the settings from it.
			SetSample();
		}

		/// <summary>
		/// サンプルデータをセット
		/// </summary>
		public void SetSample()
		{
			CEnvInfo envInfo = m_RsnCommon.EnvInfo;

			//路線価
			imgRsn1.Visible = false;
			// In each group all three samples are hidden first and then the one matching the style
			// is shown; a style other than Type1 to Type3 leaves the whole group hidden.
			imgRsn2.Visible = false;
			imgRsn3.Visible = false;
			switch (envInfo.RsnStyle) {
				case RsnStyleMode.Type1:
					imgRsn1.Visible = true;
					break;
				case RsnStyleMode.Type2:
					imgRsn2.Visible = true;
					break;
				case RsnStyleMode.Type3:
					imgRsn3.Visible = true;
					break;
			}
			// GetKakakuTani turns the configured price setting into the unit text shown after the
			// "価格単位：" caption.
			lblRsnTani2.Text = envInfo.GetKakakuTani(envInfo.RsnPrice);

			imgRsnOther1.Visible = false;
			imgRsnOther2.Visible = false;
			imgRsnOther3.Visible = false;
			switch (envInfo.RsnOtherStyle) {
				case RsnStyleMode.Type1:
					imgRsnOther1.Visible = true;
					break;
				case RsnStyleMode.Type2:
					imgRsnOther2.Visible = true;
					break;
				case RsnStyleMode.Type3:
					imgRsnOther3.Visible = true;
					break;
			}

			//標準宅地
			imgHjn1.Visible = false;
			imgHjn2.Visible = false;
			imgHjn3.Visible = false;
			switch (envInfo.HjnStyle) {
				case RsnStyleMode.Type1:
					imgHjn1.Visible = true;
					break;
				case RsnStyleMode.Type2:
					imgHjn2.Visible = true;
					break;
				case RsnStyleMode.Type3:
					imgHjn3.Visible = true;
					break;
			}
			lblHjnTani2.Text = envInfo.GetKakakuTani(envInfo.HjnPrice);

			//基準宅地
			imgKjn1.Visible = false;
			imgKjn2.Visible = false;
			imgKjn3.Visible = false;
			// The base-residential-land group only switches its symbol; it has no unit label of
			// its own.
			switch (envInfo.KjnStyle) {
				case RsnStyleMode.Type1:
					imgKjn1.Visible = true;
					break;
				case RsnStyleMode.Type2:
					imgKjn2.Visible = true;
					break;
				case RsnStyleMode.Type3:
					imgKjn3.Visible = true;
					break;
			}

			//地価公示・地価調査
			lblTikaTani2.Text = envInfo.GetKakakuTani(envInfo.TikaPrice);

			//相続税
			imgSzk1.Visible = false;
			imgSzk2.Visible = false;
			imgSzk3.Visible = false;
			// The inheritance tab's unit label is not updated here, so it keeps the fixed text
			// from the designer.
			switch (envInfo.SzkStyle) {
				case RsnStyleMode.Type1:
					imgSzk1.Visible = true;
					break;
				case RsnStyleMode.Type2:
					imgSzk2.Visible = true;
					break;
				case RsnStyleMode.Type3:
					imgSzk3.Visible = true;
					break;
			}
		}
		#endregion
		#region イベント
		/// <summary>
		/// Moving the panel up by the scroll value scrolls its contents; a value of 458 puts Top at
		/// -458.
		/// </summary>
		private void hsbKotei_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			pnlKotei.Top = -hsbKotei.Value;
		}

		private void picTika_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Returns early in the designer, where InitSymbol has not run and m_SymbList has no
			// data, and whenever no symbol list has been loaded yet.
			if (DesignMode || m_SymbList == null) {
				return;
			}
			PictureBox pctbox = (PictureBox)sender;
			// The same handler serves both price-sample boxes, telling them apart by control Name.
			// Any box other than picTika keeps id 2 in dark green.
			short lSyId = (short)2;		//標準宅地地価公示
			Color col = Color.DarkGreen;
			if (pctbox.Name == "picTika") {
				lSyId = (short)3;		//地価調査
				col = Color.Red;		//色変更
			}
			// Looks up the symbol entries for this id; there is nothing to draw if the loaded data
			// lacks it.
			CSymbolList[] MyList = m_SymbList[lSyId];
			if (MyList == null) {
				return;
			}
			// Centres the symbol in the box; a 28x28 box gives (14, 14).
			Point pt = new Point(pctbox.ClientRectangle.Width / 2, pctbox.ClientRectangle.Height / 2);
			// Draws the symbol in the chosen colour with no border and a transparent fill, so only
			// the symbol itself shows.
			CAmSymbol.DrawSymbolPt(e.Graphics, lSyId, MyList,
				pt, (short)0, 1.0, (short)200, (short)255, true, col, (short)0,
				ActiveMap.Map.MapObject.BorderStyleEnum.BdNone, Color.Black, ActiveMap.Map.MapObject.FillStyleEnum.FiTransparent
				);
		}

		private void hsbSzk_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			pnlSzk.Top = -hsbSzk.Value;
		}

		/// <summary>
		/// Shared by every zone swatch. The Tag code picks both the fill colour and the fill style.
		/// </summary>
		private void picRij_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			PictureBox pctbox = sender as PictureBox;
			// A sender that is not a PictureBox, or one with no Tag, is left with its default
			// background.
			if (pctbox == null || pctbox.Tag == null) {
				return;
			}
			// The cast expects the Tag to be a string, as the designer sets it.
			string strjkos = (string)pctbox.Tag;
			// Paints white first, so any area the patterned brush leaves unpainted shows white
			// instead of the box's designer BackColor.
			e.Graphics.FillRectangle(Brushes.White, pctbox.ClientRectangle);
			Brush br = ActiveMap.Map.MapObject.CMapFunc.GetBrush(CJkoData.GetFillColor(strjkos), CJkoData.GetFillStyle(strjkos));
			e.Graphics.FillRectangle(br, pctbox.ClientRectangle);
		}

		/// <summary>
		/// Wired to the panel's Paint event, but it draws nothing; the panel shows only its child
		/// controls.
		/// </summary>
		private void pnlSzk_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

		}

		/// <summary>
		/// Wired to tab changes, but switching tabs triggers no extra work.
		/// </summary>
		private void tabMain_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void tpgSzk_Click(object sender, System.EventArgs e)
		{

		}
		#endregion
	}
}
