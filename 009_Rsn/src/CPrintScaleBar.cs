/*
 * Draws a scale bar in the bottom-right corner of a printed map page. DrawScaleBar first records
 * the map width (the distance between the top corners of rtMap) and the printed width in pixels.
 * It takes 3/16 of the printed width, converts it to map length and rounds that to one significant
 * digit. It then converts the result back to pixels and draws a line with three ticks and start
 * and end labels. The conversion helpers read the two width fields, so they are valid only after
 * DrawScaleBar has set them.
 */
namespace Rsn {
    using ActiveMap.Map.MapObject;
    using System.Drawing;
    using System.Windows.Forms;

    public class CPrintScaleBar {

        private IRect m_ptMapRect;  //印刷実行時のマップ描画領域

        private CIRect m_MapRect;   //印刷地図座標系

        private MapCtrl m_MapCtrl;  //印刷対象地図のMapCtrl

        /// <summary>
        /// Holds the value from CMapCalc.CalDistance, which the labels present as metres.
        /// </summary>
        private int m_MapMerterW;   //印刷地図座標の横幅

        private int m_MapPeperW;    //印刷用紙の横幅

        public CPrintScaleBar(MapCtrl mapctrl) {
            this.m_MapCtrl = mapctrl;
        }

        // Methods
        private long PaperPixelToMapW(long pix) {  //印刷用紙の横幅をpix分とらえた場合の印刷地図座標上での長さ
            // Long arithmetic: with a map width of 2000, a paper width of 1600 and pix 300, the
            // result is 2000 * 300 / 1600 = 375.
            return (((this.m_MapMerterW * pix) / ((long)this.m_MapPeperW)));
        }

        private long MetreToPrintPixW(long m) {  //印刷地図座標を印刷用紙の横幅に換算した場合のサイズ
            // The inverse of PaperPixelToMapW: size 400 with the same widths gives 1600 * 400 /
            // 2000 = 320 pixels.
            return (((this.m_MapPeperW * m) / ((long)this.m_MapMerterW)));
        }

        private long GetKeta(long num) {
            // Returns the largest power of ten not above num, capped at 10^8; 375 gives 100, and 0
            // or a negative value gives 1.
            if (0L < (num / 100000000L)) {
                return 100000000L;
            }
            if (0L < (num / 10000000L)) {
                return 10000000L;
            }
            if (0L < (num / 1000000L)) {
                return 1000000L;
            }
            if (0L < (num / 100000L)) {
                return 100000L;
            }
            if (0L < (num / 10000L)) {
                return 10000L;
            }
            if (0L < (num / 1000L)) {
                return 1000L;
            }
            if (0L < (num / 100L)) {
                return 100L;
            }
            if (0L < (num / 10L)) {
                return 10L;
            }
            return 1L;
        }

        private long MaterTo45(long num) {  //numの最上位桁で四捨五入
            long num2;
            long keta = this.GetKeta(num);
            // 375 / 100 + 0.5 = 4.25 truncates to 4, giving 400; 950 gives 9.5 + 0.5 = 10, so the
            // result carries up to 1000.
            num2 = (long)(num / ((double)keta) + 0.5);
            return (((long)num2) * keta);
        }

        private void GetMeterString(long num, out string outZero, out string outBarSize) {
            // MaterTo45 leaves one significant digit, so any value above 1000 is whole thousands
            // and the division loses nothing; exactly 1000 is shown as "1000m".
            if (1000L < num) {
                outBarSize = (num / 1000L) + "Km";
                outZero = "0Km";
            } else {
                outBarSize = num + "m";
                outZero = "0m";
            }
        }


        public void DrawScaleBar(CIRect rtMap, PrintMapEventArgs e) {

            Graphics graphics;
            CVertices aVer = null;
            long iPix;
            long keta;
            long size;
            long sposX;
            long sposY;
            float fSizex;
            float fSizey;
            Pen outLinePen = null;
            Pen bcPen = null;
            Font formatFont = null;
            graphics = e.ePrintPage.Graphics;

            //印刷スケールのためのマップ⇒印刷地図座標係数の算出
            m_ptMapRect = e.rtMap;
            m_MapRect = rtMap;
            aVer = new CVertices();
            aVer.Add(m_MapRect.Left, m_MapRect.Top);        // 左上
            aVer.Add(m_MapRect.Right, m_MapRect.Top);       // 右上
            m_MapMerterW = (int)CMapCalc.CalDistance(aVer);
            m_MapPeperW = m_ptMapRect.Width;

            // Integer division comes first: a width of 1600 gives 100 * 3 = 300 pixels.
            iPix = m_MapPeperW / 16 * 3;
            keta = PaperPixelToMapW(iPix);
            size = MaterTo45(keta);
            iPix = MetreToPrintPixW(size);
            // If rounding leaves a bar of zero pixels, nothing is drawn.
            if (iPix == 0L) {
                return;
            }
            // Height / 50 is integer division; the label font size is at least 4 and the tick
            // height, fSizex * 2, is at least 6.
            fSizey = m_ptMapRect.Height / 50;
            if (4f > fSizey) {
                fSizey = 4f;
            }
            fSizex = m_ptMapRect.Height / 100;
            if (3f > fSizex) {
                fSizex = 3f;
            }
            outLinePen = new Pen(Brushes.Black, 3f);
            bcPen = new Pen(Brushes.Black, (outLinePen.Width / 2f));
            formatFont = new Font("", fSizey);
            // The right end of the bar is inset by 1/22 of the width and height; the bar extends
            // left by iPix.
            sposX = m_ptMapRect.Right - (m_ptMapRect.Width / 22);    //右下 原点
            sposY = m_ptMapRect.Bottom - (m_ptMapRect.Height / 22);
            long startmapx = sposX - iPix; //x座標アドレス
            long startmapy = sposY;          //y座標アドレス
            long endMapY = sposY - ((long)(fSizex * 2f));   //最終座標アドレス
            long fwdMapX = sposX - iPix / 2; //中間地点座標アドレス
            //上部ライン
            graphics.DrawLine(outLinePen, (float)startmapx, (float)startmapy, (float)sposX, (float)sposY);
            //始点
            graphics.DrawLine(bcPen, (float)(startmapx + 1L), (float)endMapY, (float)(startmapx + 1L), (float)startmapy);
            //終点
            graphics.DrawLine(bcPen, (float)(sposX - 1L), (float)endMapY, (float)(sposX - 1L), (float)sposY);
            //中間
            graphics.DrawLine(bcPen, (float)fwdMapX, (float)endMapY, (float)fwdMapX, (float)startmapy);
            string zeroStr;
            string sizeStr;
            GetMeterString(size, out zeroStr, out sizeStr);
            SizeF ef3 = graphics.MeasureString(zeroStr, formatFont);
            SizeF ef4 = graphics.MeasureString(sizeStr, formatFont);
            // Each label is centred on its tick, with its bottom edge at the tick tops.
            graphics.DrawString(zeroStr, formatFont, Brushes.Black, startmapx - (ef3.Width / 2f), endMapY - (ef3.Height));
            graphics.DrawString(sizeStr, formatFont, Brushes.Black, sposX - (ef4.Width / 2f), endMapY - (ef4.Height));
            // Frees only the font and pens made here; the Graphics belongs to the print event.
            formatFont.Dispose();
            outLinePen.Dispose();
            bcPen.Dispose();
        }
    }
}
