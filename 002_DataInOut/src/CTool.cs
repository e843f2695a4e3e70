/*
 * Static, stateless geometry helpers for map coordinates. The main path runs from AnglePoly into
 * AngleRect. AnglePoly sizes a box so that one of nine reference points sits on rc's Left/Top, and
 * returns its corners directly when there is no angle. Otherwise it scales the corners by two
 * factors, lets AngleRect rotate them about that same reference point into a shared DPoint array,
 * and divides the factors back out into integer vertices. The remaining helpers stand alone: a
 * direction angle between two points, NUL trimming, a square proximity test and a vertex bounding
 * box.
 */
using System;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms;

using MapShape;
using ActiveMap.Map.MapObject;


namespace Data_In_Out
{
	/// <summary>
	/// Э aM
	/// </summary>
	public class CTool
	{
		/// <summary>
		/// Every member is static, so an instance carries no state.
		/// </summary>
		public CTool()
		{
			
		}


        /// <summary>
        /// Returns degrees when mode is true and radians otherwise, both for the same direction;
        /// identical points give 0 in both units.
        /// </summary>
        public static double GetAngle(double dx1, double dy1, double dx2, double dy2, bool mode)
        {
            // dRet carries radians and dRet2 degrees; each branch below sets them together.
            double dRet = 0, dRet2 = 0;


            if (dx1 == dx2 && dy1 == dy2) { }
            else if (dy1 == dy2)   // ې
            {
                // Horizontal movement: toward smaller x is 180 degrees and toward larger x is 0,
                // so angles run counterclockwise from the +x axis with y increasing upward.
                if (dx1 > dx2)
                {
                    dRet = Math.PI;
                    dRet2 = 180;
                }
                else
                {
                    dRet = 0;
                    dRet2 = 0;
                }

            }
            else if (dx1 == dx2)   // ܐ
            {
                // Vertical movement: toward smaller y is 270 degrees (3π/2), toward larger y is 90
                // (π/2).
                if (dy1 > dy2)
                {
                    dRet = Math.PI * 3 / 2;
                    dRet2 = 270;
                }
                else
                {
                    dRet = Math.PI / 2;
                    dRet2 = 90;
                }
            }
            else   // ^
            {
                // Slanted line: the code takes -Factor1/Factor2 of the line through both points as
                // the tangent of its inclination.
                ActiveMap.Map.MapFigure.CLinerFunction func = new ActiveMap.Map.MapFigure.CLinerFunction(dx1, dy1, dx2, dy2);
                // With Factor2 equal to 0 both values stay 0 and 0 is returned.
                if (func.Factor2 != 0)
                {
                    // Atan only yields values between -PI/2 and PI/2; the degrees result is
                    // shifted below and the radians result follows it.
                    dRet = Math.Atan(-1 * func.Factor1 / func.Factor2);
                    dRet2 = dRet * 180 / Math.PI;

                    // Quadrant correction from the direction of travel: rightward and upward keeps
                    // the Atan result (0 to 90); rightward and downward gives a negative result,
                    // so 360 is added, e.g. -30 becomes 330.
                    if (dx1 < dx2)
                    {
                        if (dy1 < dy2)
                        {
                            dRet2 = dRet2;
                        }
                        else
                        {
                            dRet2 = 360 + dRet2;
                        }
                    }
                    else
                    {
                        // Leftward movement adds 180 whatever the y direction, because Atan only
                        // covers the right half-plane: an Atan of 45 for (0,0) to (-1,-1) gives
                        // 225, and -45 for (0,0) to (-1,1) gives 135.
                        if (dy1 < dy2)
                        {
                            dRet2 += 180;
                        }
                        else
                        {
                            dRet2 += 180;
                        }

                    }
                    // Radians are rebuilt from the corrected degrees so both units describe the
                    // same direction; 225 degrees becomes 5π/4, about 3.927.
                    dRet = dRet2 * Math.PI / 180;
                }
            }
            if (mode)
            {
                return dRet2;
            }
            else
            {
                return dRet;
            }
        }


		/// <summary>
		/// Returns the text before the first '\0', or the whole string when none is present, e.g.
		/// "AB\0C\0" gives "AB". A null argument throws at IndexOf.
		/// </summary>
		public static string NullCheck(string str)
		{
			string ret;
			if(str.IndexOf('\0') < 0)
			{
				ret=str;
			}
			else
			{
				ret=str.Substring(0,(int)str.IndexOf('\0'));	
			}
	
			return ret;
		}


        // ୍ʒu͈͓ɂ邩ǂ
        public static bool YasenRenge(double dxBase, double dyBase, double dx, double dy, double dRange)
        {
            // Tests whether (dx, dy) lies inside a square of half-side dRange centred on (dxBase,
            // dyBase).
            double dLimitLeft = dxBase - dRange;
            double dLimitBottom = dyBase - dRange;

            double dLimitRight = dxBase + dRange;
            double dLimitTop = dyBase + dRange;

            // Comparisons are strict, so a point on the square's edge counts as outside, and a
            // dRange of 0 or below returns false for every point; e.g. base (10,10) with range 2
            // accepts (11.9,10) but rejects (12,10).
            if ((dx > dLimitLeft && dx < dLimitRight && dy > dLimitBottom && dy < dLimitTop))
            {
                return true;
            }

            return false;
        }


        // }`͈͂̎givnj擾
        public static CIRect GetPointRect(CVertices pts)
        {
            // For a null or empty list the freshly constructed CIRect is returned unchanged.
            CIRect rect = new CIRect();

            if (pts == null || pts.Count == 0) return rect;

            // All four edges start from the single vertex pts[1], so Min and Max have a real
            // starting value; the loop then widens them.
            rect.Left = pts[1].X;
            rect.Right = rect.Left;
            rect.Top = pts[1].Y;
            rect.Bottom = rect.Top;


            foreach (IVertex ipt in pts)
            {
                // Vertices at exactly (-1,-1) are skipped as markers and never widen the box.
                if (ipt.X == -1 && ipt.Y == -1)
                {
                    continue;
                }


                rect.Left = Math.Min(rect.Left, ipt.X);
                rect.Right = Math.Max(rect.Right, ipt.X);

                // Top takes the largest Y and Bottom the smallest, so Top lies above Bottom with y
                // increasing upward; vertices (0,5), (3,1) and a (-1,-1) marker give Left 0, Right
                // 3, Top 5, Bottom 1.
                rect.Top = Math.Max(rect.Top, ipt.Y);
                rect.Bottom = Math.Min(rect.Bottom, ipt.Y);
            }

            return rect;
        }


        // RKaʏ̒_
        public static CVertices AnglePoly(CIRect rc, int nKiten, double dKakudo, double dHoseiX, double dHoseiY)
        {
            // Returns four corners in the order Left/Top, Right/Top, Right/Bottom, Left/Bottom,
            // whether or not the box is rotated.
            CVertices ptRet = null;

            // trc is the box after anchoring: rc.Left/rc.Top acts as the anchor point and rc's
            // width and height as the size.
            CIRect trc = new CIRect();


            // wfl(ꉞA̍‚̍_̂Ǝv)ɍ킹Đݒ
            switch (nKiten)
            {
                // nKiten picks which point of trc lands on the anchor: 1–3 put it on trc.Bottom,
                // 4–6 on the vertical middle and 7–9 on trc.Top; within each group the anchor is
                // the left edge, then the horizontal centre, then the right edge.
                case 1: // 
                    trc.Left = rc.Left;
                    trc.Top = rc.Top - rc.Height;
                    trc.Right = rc.Right;
                    trc.Bottom = trc.Top + rc.Height;

                    break;
                case 2: // 㒆S
                    trc.Left = rc.Left - rc.Width / 2;
                    trc.Top = rc.Top - rc.Height;
                    trc.Right = trc.Left + rc.Width;
                    trc.Bottom = trc.Top + rc.Height;
                    break;
                case 3: // E
                    trc.Left = rc.Left - rc.Width;
                    trc.Top = rc.Top - rc.Height;
                    trc.Right = trc.Left + rc.Width;
                    trc.Bottom = trc.Top + rc.Height;
                    break;
                case 4: // 
                    trc.Left = rc.Left;
                    trc.Top = rc.Top - rc.Height / 2;
                    trc.Right = rc.Right;
                    trc.Bottom = trc.Top + rc.Height;
                    break;
                // Example: rc with Left 100, Top 50, width 20 and height 10 becomes Left 90, Top
                // 45, Right 110, Bottom 55, centred on (100, 50).
                case 5: // `ʏ̒S
                    trc.Left = rc.Left - rc.Width / 2;
                    trc.Top = rc.Top - rc.Height / 2;
                    trc.Right = trc.Left + rc.Width;
                    trc.Bottom = trc.Top + rc.Height;
                    break;
                case 6: // 
                    trc.Left = rc.Left - rc.Width;
                    trc.Top = rc.Top - rc.Height / 2;
                    trc.Right = trc.Left + rc.Width;
                    trc.Bottom = trc.Top + rc.Height;
                    break;
                case 7: // 
                    trc.Left = rc.Left;
                    trc.Top = rc.Top;
                    trc.Right = rc.Right;
                    trc.Bottom = rc.Bottom;
                    break;
                case 8: // 㒆S
                    trc.Left = rc.Left - rc.Width / 2;
                    trc.Top = rc.Top;
                    trc.Right = trc.Left + rc.Width;
                    trc.Bottom = trc.Top + rc.Height;
                    break;
                case 9: // E
                    trc.Left = rc.Left - rc.Width;
                    trc.Top = rc.Top;
                    trc.Right = trc.Left + rc.Width;
                    trc.Bottom = trc.Top + rc.Height;
                    break;
                // Any nKiten outside 1–9 places the box as in case 5, centred on the anchor.
                default:  // `ʏ̒S
                    trc.Left = rc.Left - rc.Width / 2;
                    trc.Top = rc.Top - rc.Height / 2;
                    trc.Right = trc.Left + rc.Width;
                    trc.Bottom = trc.Top + rc.Height;
                    break;
            }


            // Without rotation the anchored corners are returned as they are; the scale factors
            // are not applied on this path.
            if (dKakudo == 0)
            {
                ptRet = new CVertices();

                ptRet.Add(trc.Left, trc.Top);
                ptRet.Add(trc.Right, trc.Top);
                ptRet.Add(trc.Right, trc.Bottom);
                ptRet.Add(trc.Left, trc.Bottom);
                return ptRet;
            }




            // Each entry is created here because AngleRect only assigns X and Y of the elements it
            // is given.
            DPoint[] pt = new DPoint[4];

            for (int i = 0; i < 4; i++)
            {
                pt[i] = new DPoint(0, 0);
            }



            double dx, dy, dRight1, dBottom1;


            // Corners are multiplied by dHoseiX and dHoseiY before rotating, so the rotation
            // happens in that scaled space and keeps right angles there. Both factors must be
            // nonzero because the results are divided by them below.
            dx = trc.Left * dHoseiX;
            dy = trc.Top * dHoseiY;
            dRight1 = trc.Right * dHoseiX;
            dBottom1 = trc.Bottom * dHoseiY;

            // AngleRect rotates by dKakudo about the same reference point that nKiten anchored, so
            // the anchor stays fixed while the box turns around it.
            AngleRect(nKiten, dKakudo, dx, dy, dRight1, dBottom1, pt);

            ptRet = new CVertices();

            for (int i = 0; i < 4; i++)
            {
                // Dividing by the factors returns to the input scale, and the int cast truncates
                // toward zero, e.g. 12.7 becomes 12 and -12.7 becomes -12.
                int ox = (int)(pt[i].X / dHoseiX);
                int oy = (int)(pt[i].Y / dHoseiY);
                ptRet.Add(ox, oy);
            }

            return ptRet;
        }


        // ipt4_Ackz(pts[4])ɓirR
        private static bool AngleRect(int nKiten, double dKakudo, 
            double dLeft, double dTop, double dRight, double dBottom, DPoint[] pt)
        {
            // ĂāA`symɐAڐȒʃ̔Cӂ̓_Q]BdKakudop@rAŒvZ
            // ߂ src dst zBƂɂ́At@Ûۂ͔Cӂ̓dsrcɂđ̂ĂB
            double dRad = (360 - dKakudo) * Math.PI / 180;


            // dRad is 360 minus dKakudo in radians, so the standard rotation x·cos − y·sin, x·sin
            // + y·cos below turns the corners clockwise by dKakudo when y increases upward. Each
            // case works the same way: the corner's offset from a pivot is rotated and the pivot
            // is added back.
            switch (nKiten)
            {
                // Pivot per case: 1 (Left, Bottom), 2 (mid x, Bottom), 3 (Right, Bottom), 4 (Left,
                // mid y), 5 centre, 6 (Right, mid y), 7 (Left, Top), 8 (mid x, Top), 9 (Right,
                // Top), matching the anchors AnglePoly chose. In every case pt[0] to pt[3] are the
                // Left/Top, Right/Top, Right/Bottom and Left/Bottom corners.
                case 1:  // 

                    // Offsets such as dLeft - dLeft are zero, so the corner that is the pivot maps
                    // onto itself.
                    pt[0].X = (dLeft - dLeft) * Math.Cos(dRad) - (dTop - dBottom) * Math.Sin(dRad) + dLeft;
                    pt[0].Y = (dLeft - dLeft) * Math.Sin(dRad) + (dTop - dBottom) * Math.Cos(dRad) + dBottom;
                    pt[1].X = (dRight - dLeft) * Math.Cos(dRad) - (dTop - dBottom) * Math.Sin(dRad) + dLeft;
                    pt[1].Y = (dRight - dLeft) * Math.Sin(dRad) + (dTop - dBottom) * Math.Cos(dRad) + dBottom;
                    pt[2].X = (dRight - dLeft) * Math.Cos(dRad) - (dBottom - dBottom) * Math.Sin(dRad) + dLeft;
                    pt[2].Y = (dRight - dLeft) * Math.Sin(dRad) + (dBottom - dBottom) * Math.Cos(dRad) + dBottom;
                    pt[3].X = (dLeft - dLeft) * Math.Cos(dRad) - (dBottom - dBottom) * Math.Sin(dRad) + dLeft;
                    pt[3].Y = (dLeft - dLeft) * Math.Sin(dRad) + (dBottom - dBottom) * Math.Cos(dRad) + dBottom;
                    break;

                case 2:  // 㒆S

                    pt[0].X = (dLeft - dRight) / 2 * Math.Cos(dRad) - (dTop - dBottom) * Math.Sin(dRad) + (dLeft + dRight) / 2;
                    pt[0].Y = (dLeft - dRight) / 2 * Math.Sin(dRad) + (dTop - dBottom) * Math.Cos(dRad) + dBottom;
                    pt[1].X = (dRight - dLeft) / 2 * Math.Cos(dRad) - (dTop - dBottom) * Math.Sin(dRad) + (dLeft + dRight) / 2;
                    pt[1].Y = (dRight - dLeft) / 2 * Math.Sin(dRad) + (dTop - dBottom) * Math.Cos(dRad) + dBottom;
                    pt[2].X = (dRight - dLeft) / 2 * Math.Cos(dRad) - (dBottom - dBottom) * Math.Sin(dRad) + (dLeft + dRight) / 2;
                    pt[2].Y = (dRight - dLeft) / 2 * Math.Sin(dRad) + (dBottom - dBottom) * Math.Cos(dRad) + dBottom;
                    pt[3].X = (dLeft - dRight) / 2 * Math.Cos(dRad) - (dBottom - dBottom) * Math.Sin(dRad) + (dLeft + dRight) / 2;
                    pt[3].Y = (dLeft - dRight) / 2 * Math.Sin(dRad) + (dBottom - dBottom) * Math.Cos(dRad) + dBottom;
                    break;


                case 3:  // E

                    pt[0].X = (dLeft - dRight) * Math.Cos(dRad) - (dTop - dBottom) * Math.Sin(dRad) + dRight;
                    pt[0].Y = (dLeft - dRight) * Math.Sin(dRad) + (dTop - dBottom) * Math.Cos(dRad) + dBottom;
                    pt[1].X = (dRight - dRight) * Math.Cos(dRad) - (dTop - dBottom) * Math.Sin(dRad) + dRight;
                    pt[1].Y = (dRight - dRight) * Math.Sin(dRad) + (dTop - dBottom) * Math.Cos(dRad) + dBottom;
                    pt[2].X = (dRight - dRight) * Math.Cos(dRad) - (dBottom - dBottom) * Math.Sin(dRad) + dRight;
                    pt[2].Y = (dRight - dRight) * Math.Sin(dRad) + (dBottom - dBottom) * Math.Cos(dRad) + dBottom;
                    pt[3].X = (dLeft - dRight) * Math.Cos(dRad) - (dBottom - dBottom) * Math.Sin(dRad) + dRight;
                    pt[3].Y = (dLeft - dRight) * Math.Sin(dRad) + (dBottom - dBottom) * Math.Cos(dRad) + dBottom;
                    break;


                case 4:  // 

                    pt[0].X = (dLeft - dLeft) * Math.Cos(dRad) - (dTop - dBottom) / 2 * Math.Sin(dRad) + dLeft;
                    pt[0].Y = (dLeft - dLeft) * Math.Sin(dRad) + (dTop - dBottom) / 2 * Math.Cos(dRad) + (dTop + dBottom) / 2;
                    pt[1].X = (dRight - dLeft) * Math.Cos(dRad) - (dTop - dBottom) / 2 * Math.Sin(dRad) + dLeft;
                    pt[1].Y = (dRight - dLeft) * Math.Sin(dRad) + (dTop - dBottom) / 2 * Math.Cos(dRad) + (dTop + dBottom) / 2;
                    pt[2].X = (dRight - dLeft) * Math.Cos(dRad) - (dBottom - dTop) / 2 * Math.Sin(dRad) + dLeft;
                    pt[2].Y = (dRight - dLeft) * Math.Sin(dRad) + (dBottom - dTop) / 2 * Math.Cos(dRad) + (dTop + dBottom) / 2;
                    pt[3].X = (dLeft - dLeft) * Math.Cos(dRad) - (dBottom - dTop) / 2 * Math.Sin(dRad) + dLeft;
                    pt[3].Y = (dLeft - dLeft) * Math.Sin(dRad) + (dBottom - dTop) / 2 * Math.Cos(dRad) + (dTop + dBottom) / 2;
                    break;
                // The centre case uses half offsets on both axes, e.g. pt[0] sits at
                // ((dLeft-dRight)/2, (dTop-dBottom)/2) from the centre before rotating.
                case 5:  // `ʏ̒S

                    pt[0].X = (dLeft - dRight) / 2 * Math.Cos(dRad) - (dTop - dBottom) / 2 * Math.Sin(dRad) + (dLeft + dRight) / 2;
                    pt[0].Y = (dLeft - dRight) / 2 * Math.Sin(dRad) + (dTop - dBottom) / 2 * Math.Cos(dRad) + (dTop + dBottom) / 2;
                    pt[1].X = (dRight - dLeft) / 2 * Math.Cos(dRad) - (dTop - dBottom) / 2 * Math.Sin(dRad) + (dLeft + dRight) / 2;
                    pt[1].Y = (dRight - dLeft) / 2 * Math.Sin(dRad) + (dTop - dBottom) / 2 * Math.Cos(dRad) + (dTop + dBottom) / 2;
                    pt[2].X = (dRight - dLeft) / 2 * Math.Cos(dRad) - (dBottom - dTop) / 2 * Math.Sin(dRad) + (dLeft + dRight) / 2;
                    pt[2].Y = (dRight - dLeft) / 2 * Math.Sin(dRad) + (dBottom - dTop) / 2 * Math.Cos(dRad) + (dTop + dBottom) / 2;
                    pt[3].X = (dLeft - dRight) / 2 * Math.Cos(dRad) - (dBottom - dTop) / 2 * Math.Sin(dRad) + (dLeft + dRight) / 2;
                    pt[3].Y = (dLeft - dRight) / 2 * Math.Sin(dRad) + (dBottom - dTop) / 2 * Math.Cos(dRad) + (dTop + dBottom) / 2;
                    break;
                case 6:  // 

                    pt[0].X = (dLeft - dRight) * Math.Cos(dRad) - (dTop - dBottom) / 2 * Math.Sin(dRad) + dRight;
                    pt[0].Y = (dLeft - dRight) * Math.Sin(dRad) + (dTop - dBottom) / 2 * Math.Cos(dRad) + (dTop + dBottom) / 2;
                    pt[1].X = (dRight - dRight) * Math.Cos(dRad) - (dTop - dBottom) / 2 * Math.Sin(dRad) + dRight;
                    pt[1].Y = (dRight - dRight) * Math.Sin(dRad) + (dTop - dBottom) / 2 * Math.Cos(dRad) + (dTop + dBottom) / 2;
                    pt[2].X = (dRight - dRight) * Math.Cos(dRad) - (dBottom - dTop) / 2 * Math.Sin(dRad) + dRight;
                    pt[2].Y = (dRight - dRight) * Math.Sin(dRad) + (dBottom - dTop) / 2 * Math.Cos(dRad) + (dTop + dBottom) / 2;
                    pt[3].X = (dLeft - dRight) * Math.Cos(dRad) - (dBottom - dTop) / 2 * Math.Sin(dRad) + dRight;
                    pt[3].Y = (dLeft - dRight) * Math.Sin(dRad) + (dBottom - dTop) / 2 * Math.Cos(dRad) + (dTop + dBottom) / 2;
                    break;
                case 7:  // 

                    // Worked example: Left 0, Top 0, Right 10 and dKakudo 90 give a dRad of 3π/2,
                    // with cos about 0 and sin -1, so pt[1] moves from (10, 0) to about (0, -10)
                    // while pt[0], the pivot, stays at (0, 0).
                    pt[0].X = (dLeft - dLeft) * Math.Cos(dRad) - (dTop - dTop) * Math.Sin(dRad) + dLeft;
                    pt[0].Y = (dLeft - dLeft) * Math.Sin(dRad) + (dTop - dTop) * Math.Cos(dRad) + dTop;
                    pt[1].X = (dRight - dLeft) * Math.Cos(dRad) - (dTop - dTop) * Math.Sin(dRad) + dLeft;
                    pt[1].Y = (dRight - dLeft) * Math.Sin(dRad) + (dTop - dTop) * Math.Cos(dRad) + dTop;
                    pt[2].X = (dRight - dLeft) * Math.Cos(dRad) - (dBottom - dTop) * Math.Sin(dRad) + dLeft;
                    pt[2].Y = (dRight - dLeft) * Math.Sin(dRad) + (dBottom - dTop) * Math.Cos(dRad) + dTop;
                    pt[3].X = (dLeft - dLeft) * Math.Cos(dRad) - (dBottom - dTop) * Math.Sin(dRad) + dLeft;
                    pt[3].Y = (dLeft - dLeft) * Math.Sin(dRad) + (dBottom - dTop) * Math.Cos(dRad) + dTop;
                    break;
                case 8:  // 㒆S

                    pt[0].X = (dLeft - dRight) / 2 * Math.Cos(dRad) - (dTop - dTop) * Math.Sin(dRad) + (dLeft + dRight) / 2;
                    pt[0].Y = (dLeft - dRight) / 2 * Math.Sin(dRad) + (dTop - dTop) * Math.Cos(dRad) + dTop;
                    pt[1].X = (dRight - dLeft) / 2 * Math.Cos(dRad) - (dTop - dTop) * Math.Sin(dRad) + (dLeft + dRight) / 2;
                    pt[1].Y = (dRight - dLeft) / 2 * Math.Sin(dRad) + (dTop - dTop) * Math.Cos(dRad) + dTop;
                    pt[2].X = (dRight - dLeft) / 2 * Math.Cos(dRad) - (dBottom - dTop) * Math.Sin(dRad) + (dLeft + dRight) / 2;
                    pt[2].Y = (dRight - dLeft) / 2 * Math.Sin(dRad) + (dBottom - dTop) * Math.Cos(dRad) + dTop;
                    pt[3].X = (dLeft - dRight) / 2 * Math.Cos(dRad) - (dBottom - dTop) * Math.Sin(dRad) + (dLeft + dRight) / 2;
                    pt[3].Y = (dLeft - dRight) / 2 * Math.Sin(dRad) + (dBottom - dTop) * Math.Cos(dRad) + dTop;
                    break;
                case 9:  // E

                    pt[0].X = (dLeft - dRight) * Math.Cos(dRad) - (dTop - dTop) * Math.Sin(dRad) + dRight;
                    pt[0].Y = (dLeft - dRight) * Math.Sin(dRad) + (dTop - dTop) * Math.Cos(dRad) + dTop;
                    pt[1].X = (dRight - dRight) * Math.Cos(dRad) - (dTop - dTop) * Math.Sin(dRad) + dRight;
                    pt[1].Y = (dRight - dRight) * Math.Sin(dRad) + (dTop - dTop) * Math.Cos(dRad) + dTop;
                    pt[2].X = (dRight - dRight) * Math.Cos(dRad) - (dBottom - dTop) * Math.Sin(dRad) + dRight;
                    pt[2].Y = (dRight - dRight) * Math.Sin(dRad) + (dBottom - dTop) * Math.Cos(dRad) + dTop;
                    pt[3].X = (dLeft - dRight) * Math.Cos(dRad) - (dBottom - dTop) * Math.Sin(dRad) + dRight;
                    pt[3].Y = (dLeft - dRight) * Math.Sin(dRad) + (dBottom - dTop) * Math.Cos(dRad) + dTop;
                    break;
            }



            // Always returns true, and AnglePoly ignores the result; the output is the contents of
            // pt.
            return true;
        }



	}
}
