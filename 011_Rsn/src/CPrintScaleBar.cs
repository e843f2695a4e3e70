/*
 * Draws a scale bar near the lower right corner of a printed map page. DrawScaleBar measures the
 * ground distance across the top edge of the map rectangle and pairs it with the printed width in
 * pixels. PaperPixelToMapW and MetreToPrintPixW convert between the two using that pair, so
 * DrawScaleBar must set both before either is called. A bar about 3/16 of the print width is
 * converted to metres, rounded to one significant digit, converted back to pixels and drawn with
 * three ticks and two labels.
 */
using System;
using ActiveMap.Map.MapObject;

namespace Rsn
{
    public class CPrintScaleBar
    {
        private IRect m_ptMapRect;
        private CIRect m_MapRect;

        private MapCtrl m_MapCtrl;
        private int m_MapMerterW;
        private int m_MapPeperW;

        public CPrintScaleBar(MapCtrl mapctrl)
        {
            m_MapCtrl = mapctrl;   
        }

        private long PaperPixelToMapW(long pix)
        {
            Int64 Pixdis;
            Int64 Mapdis;
            Int64 Retdis;

            Pixdis = pix;
            Mapdis = m_MapMerterW;

            Retdis = Mapdis * Pixdis;
            Retdis /= m_MapPeperW;

            return (long)Retdis;
        }

        private long MetreToPrintPixW(long m)
        {
            Int64 pixW, x;
            x = m_MapPeperW;

            pixW = x * m;
            pixW /= m_MapMerterW;

            return (long)pixW;
        }

        /// <summary>
        /// Returns the largest power of ten not above num, capped at 100000000; 375 gives 100, and
        /// any value below 10, including 0 and negatives, gives 1.
        /// </summary>
        private long GetKeta(long num)
        {
            if (0 < num / 100000000)
            {
                return 100000000;
            }
            if (0 < num / 10000000)
            {
                return 10000000;
            }
            if (0 < num / 1000000)
            {
                return 1000000;
            }
            if (0 < num / 100000)
            {
                return 100000;
            }
            if (0 < num / 10000)
            {
                return 10000;
            }
            if (0 < num / 1000)
            {
                return 1000;
            }
            if (0 < num / 100)
            {
                return 100;
            }
            if (0 < num / 10)
            {
                return 10;
            }

            return 1;
        }

        /// <summary>
        /// Rounds to one significant digit, half up: 375 becomes 3.75 + 0.5 = 4.25, truncated to 4,
        /// times 100 = 400; 9600 becomes 10000.
        /// </summary>
        private long MaterTo45(long num)
        {
            Double _num;

            Int64 keta, ret_num;
            keta = GetKeta(num);
            _num = num;
            _num /= keta;

            ret_num = (Int64)(_num + 0.5);

            ret_num *= keta;
            return ret_num;
        }

        private void GetMeterString(long num, out string outZero, out string outBarSize)
        {
            // Distances above 1000 m are shown in whole kilometres by integer division, so 1500
            // shows as 1Km and exactly 1000 stays 1000m.
            if (1000 < num)
            {
                outBarSize = (num / 1000).ToString() + "Km";
                outZero = "0Km";
            }
            else
            {
                outBarSize = num.ToString() + "m";
                outZero = "0m";
            }
        }

        public void DrawScaleBar(CIRect rtMap,PrintMapEventArgs e)
        {
            System.Drawing.Graphics g;
            CVertices vertices = null;
            Int64 barsize, AbleX;
            Int64 ken_mer, mapWmer;
            Int64 zeroX, zeroY;
            Int64 zeroX2, Sen, BarSenX;
            float mojisize, barsen;
            System.Drawing.Pen blackPen = null, BarPen = null;
            System.Drawing.Font DrawFont = null;

            g = e.ePrintPage.Graphics;
            m_ptMapRect = e.rtMap;
            m_MapRect = rtMap;

            vertices = new CVertices();
            vertices.Add(m_MapRect.Left, m_MapRect.Top);
            vertices.Add(m_MapRect.Right, m_MapRect.Top);
            m_MapMerterW = (int)CMapCalc.CalDistance(vertices);
            m_MapPeperW = m_ptMapRect.Width;

            // Example: a print width of 1600 px gives 1600 / 16 * 3 = 300 px. With 2000 m across
            // the map that is 2000 * 300 / 1600 = 375 m, which is rounded to 400 m and printed as
            // 1600 * 400 / 2000 = 320 px.
            AbleX = m_MapPeperW;
            AbleX = AbleX / 16 * 3;

            barsize = PaperPixelToMapW(AbleX);
           
            mapWmer = barsize;
            ken_mer = MaterTo45(mapWmer);
            barsize = MetreToPrintPixW(ken_mer);

            // A zero bar length returns before any pen or font is created.
            if (barsize == 0)
            {
                return;
            }

            // Label size and tick height scale with the print height through integer division,
            // with floors of 4 and 3.
            mojisize = m_ptMapRect.Height/50;
            if (4 > mojisize)
            {
                mojisize = 4;
            }
            barsen = m_ptMapRect.Height/100;
            if (3 > barsen)
            {
                barsen = 3;
            }
            blackPen = new System.Drawing.Pen(System.Drawing.Brushes.Black, (float)3);
            BarPen = new System.Drawing.Pen(System.Drawing.Brushes.Black, blackPen.Width / 2);

            DrawFont = new System.Drawing.Font("", mojisize);

            // The bar's right end sits one twenty-second of the width and height in from the
            // bottom right corner, and the bar extends leftward by barsize.
            zeroX =m_ptMapRect.Right - (m_ptMapRect.Width / 22);
            zeroY = m_ptMapRect.Bottom - m_ptMapRect.Height / 22;
            zeroX2 = zeroX - barsize;
           
            Sen = zeroY - (Int64)barsen * 2;
            BarSenX = zeroX - barsize/2;
            
            g.DrawLine(blackPen, (float)zeroX2, (float)zeroY, (float)zeroX, (float)zeroY);
            g.DrawLine(BarPen, (float)(zeroX2+1), (float)Sen, (float)(zeroX2+1), (float)zeroY);
            g.DrawLine(BarPen, (float)(zeroX - 1), (float)Sen, (float)(zeroX - 1), (float)zeroY);
            g.DrawLine(BarPen, (float)BarSenX, (float)Sen, (float)BarSenX, (float)zeroY);

            string ZeroString, BarSizeString;
            GetMeterString(ken_mer, out ZeroString, out BarSizeString);

            System.Drawing.SizeF sz = g.MeasureString(ZeroString, DrawFont);
            System.Drawing.SizeF sz2 = g.MeasureString(BarSizeString, DrawFont);

            // The zero label is centred over the left end and the distance label over the right
            // end, both with their bottom edge at the tops of the ticks.
            g.DrawString(ZeroString, DrawFont, System.Drawing.Brushes.Black, (float)zeroX2 - (sz.Width / 2), Sen - sz.Height);
            g.DrawString(BarSizeString, DrawFont, System.Drawing.Brushes.Black, (zeroX - sz2.Width/2), Sen - sz2.Height);

            DrawFont.Dispose();
            blackPen.Dispose();

            BarPen.Dispose();
        }
    }
}
