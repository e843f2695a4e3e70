/*
 * Keeps a map scale bar sized to the current zoom. On each Zoom event it picks a round distance
 * whose on-screen length reaches 200 pixels, and the getters report that distance, its unit and
 * the size of the label box. The anchor is the point 30 pixels left of the right edge and 20
 * pixels above the bottom, converted to map coordinates once in the constructor.
 */
using System;
using System.Drawing;
using ActiveMap.Map.MapObject;
using ActiveMap.Map.MapFigure;

namespace Rsn
{
	public class CScaleBar : IDisposable
	{
		//クラス、構造体
		int m_XLength;
		int m_MaxScale;
		int m_MaxDispScale;
		int m_ClassMax;
		MapCtrl MapCtrl1;
		Point m_StartPt;
		CIVertex m_StartVt;
		/// <summary>
		/// Candidate ranges, each ten times the last; the first whose length reaches 200 pixels is
		/// refined in ninths.
		/// </summary>
		int[] TestMerters = new int[] {  90, 900, 9000, 90000, 900000};

		public CScaleBar(CRsnCommon cmn)
		{
			MapCtrl1 = cmn.MapCtrl1;
			MapCtrl1.Zoom += new EventHandler(MapCtrl1_Zoom_CalcScale);
			m_MaxDispScale = 200;
			m_XLength = 200;
			int bottom,right;
			CIVertex vt;

			Rectangle rc = MapCtrl1.ClientRectangle;
			bottom = rc.Bottom - 20;
			right = MapCtrl1.ClientRectangle.Right - 30;
			m_StartPt = new Point(right,bottom);
			vt = new CIVertex(m_StartPt);
			m_StartVt = MapCtrl1.PixelToMapXY(vt);
			// Computes the first scale right away, so the getters have values before any zoom.
			MapCtrl1_Zoom_CalcScale(this,null);
		}

		//プロパティ
		public int XLength
		{
			get{ return m_XLength;}
			set{ m_XLength = value;}
		}

		public int MaxDispScale
		{
			get{ return m_MaxDispScale;}
			set{ m_MaxScale = value;}
		}

		//メソッド
		/// <summary>
		/// 矩形の最小値
		/// </summary>
		/// <returns></returns>
		public Size GetBackRectMin()
		{
			if(m_MaxScale>=1000)
			{
				return new Size(35,15);
			}
			else
			{
				return new Size(26,15);
			}
		}

		public Size GetBackRectMax()
		{
			if(m_MaxScale >= 10000)
			{
				return new Size(45,15);
			}
			else
			{
				if(m_MaxScale >= 1000)
				{
					return new Size(35,15);
				}
				else
				{
					int width = 0;
					switch(m_ClassMax)
					{
						case 90:
							width = 35;
							break;
						case 900:
							width = 45;
							break;
						case 9000:
							width = 35;
							break;
					}
					return new Size(width,15);
				}
			}
		}

		public string GetMeasure()
		{
			if(m_MaxScale>=1000)
			{
				return "km";
			}
			else
			{
				return "m";
			}
		}

		/// <summary>
		/// ズーム処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MapCtrl1_Zoom_CalcScale(object sender, EventArgs e)
		{
			try
			{

				int dist;
				CIRect rc = null;
				MapCtrl1.GetWindowRect(out rc);

				int dist1;

				// m_XLength is the pixel distance between the anchor and a point m_ClassMax metres
				// to its left. If no candidate reaches 200 pixels, m_ClassMax ends at 900000.
				for(int i=0; i<(TestMerters.Length); i++){
					m_ClassMax = TestMerters[i];

					dist1 = (int)MapCtrl1.DistanceToMapXY(DistanceMapMode.MP, m_ClassMax);

					Point startPt = new Point(m_StartVt.X - dist1,m_StartVt.Y);

					CIVertex start = new CIVertex(startPt);

					CIVertex mpos1, spos2;
					mpos1 = MapCtrl1.MapXYToPixel(m_StartVt);
					spos2 = MapCtrl1.MapXYToPixel(start);

					m_XLength = mpos1.X - spos2.X;

					if(m_XLength >= 200){
						break;
					}
				}

				if(m_ClassMax == 0) return;	//尺度が ゼロ になる場合がある。

				//最適な縮尺を検索
				const int DIV = 9;
				// Steps in ninths of the chosen range. Example: range 900 tries 100, 200, ... 900
				// and keeps the first that reaches 200 pixels in m_MaxScale; if none does,
				// m_MaxScale keeps its earlier value.
				int i0 = m_ClassMax/DIV;
				
				for(int i=i0;i<=m_ClassMax;i=i+i0)
				{
					dist = (int)MapCtrl1.DistanceToMapXY(DistanceMapMode.MP, i);

					Point startPt = new Point(m_StartVt.X - dist,m_StartVt.Y);

					CIVertex start = new CIVertex(startPt);

					CIVertex mpos1,spos2;

					mpos1 = MapCtrl1.MapXYToPixel(m_StartVt);
					spos2 = MapCtrl1.MapXYToPixel(start);

					m_XLength = mpos1.X - spos2.X;

					if(m_XLength >= 200)
					{
						m_MaxScale = i;
						break;
					}
				}
				m_MaxDispScale = m_MaxScale;

				// From 1000 upward the label switches to kilometres: 2000 shows as 2, matching
				// GetMeasure.
				if(m_MaxScale>=1000)
				{
					m_MaxDispScale = m_MaxScale/1000;
				}
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		/// <summary>
		/// ス破棄
		/// </summary>
		/*インターフェイス*/
		public void Dispose()
		{
			// Removing a new delegate for the same method and instance unsubscribes the handler
			// added in the constructor.
			MapCtrl1.Zoom -= new EventHandler(MapCtrl1_Zoom_CalcScale);
		}
	}
}
