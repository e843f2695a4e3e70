/*
 * Highlights one map group on the CRsnCommon map control and later removes the highlight.
 * JumpFillMap finds the group by link code, restyles its member figures in the mark colour, fills
 * it, moves the view onto it and saves the map state. The filled object is kept in m_Oldam so that
 * ClearFillMap, or the next JumpFillMap, can undo it, leaving at most one highlight at a time.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ActiveMap.Map.MapObject;
using ActiveMap.Map.MapFigure;

namespace Rsn
{
    public class CDataListCommon
    {
        private CRsnCommon m_RsnCommon;
        private CAMObject m_Oldam;

        private readonly Color MARK_COLOR = Color.OrangeRed;
        private readonly FillStyleEnum MARK_FILLSTYLE = FillStyleEnum.hDiagonalCross;

        public CDataListCommon(CRsnCommon RsnCommon)
        {
            m_RsnCommon = RsnCommon;
            m_Oldam = null;
        }

        public void JumpFillMap(string LinkCode, int CityCode)
        {
            CAMObject am = new CAMObject();
            am.LinkCode = LinkCode;
            am.Type = FigureType.Group;
            // A city in simulation mode is looked up in the simulation map; otherwise in that
            // city's own map client.
            if (m_RsnCommon.CheckSimMode(CityCode))
            {
                am.MapClientID = m_RsnCommon.SimMapClientID;
            }
            else
            {
                am.MapClientID = m_RsnCommon.GetMapClientID(CityCode);
            }
            CAMObjects ams = m_RsnCommon.MapCtrl1.GetItem(am);
            // With no matching group the method returns early, leaving any earlier highlight in
            // place.
            if (ams.Count < 1)
            {
                return;
            }
            am = ams[1];
            CUGroup group = am.ULayerObject as CUGroup;

            // The previous highlight is removed without a repaint before the new group is styled.
            ClearFillMap(false);
            // Each member gets the mark colour in a way that fits its type: thicker borders for
            // rectangles, multipoints and polygons, hatched fill for polygons, and text colour for
            // text. Polylines and circles keep their look.
            foreach (CAMObject tmpam in group.ULayerObjects)
            {
                switch (tmpam.Type)
                {
                    case  FigureType.AMRect:
                        tmpam.BorderWidth = 5;
                        tmpam.BorderColor = MARK_COLOR;
                        break;
                    case FigureType.Text:
                        CUText tmptext = tmpam.ULayerObject as CUText;
                        if (tmptext != null)
                        {
                            tmptext.ForeColor = MARK_COLOR;
                        }
                        break;
                    case FigureType.AMMultiPoint:
                        tmpam.BorderColor = MARK_COLOR;
                        tmpam.BorderWidth = 8;
                        break;
                    case FigureType.AMPolygon:
                        tmpam.FillColor = MARK_COLOR;
                        tmpam.FillStyle = MARK_FILLSTYLE;
                        tmpam.BorderColor = MARK_COLOR;
                        tmpam.BorderWidth = 5;
                        break;
                    case FigureType.AMPolyLine:
                        break;
                    case FigureType.AMCircle:
                        break;
                }
            }
            m_RsnCommon.MapCtrl1.FillItem(am);
            // The flag is up only while the view moves onto the group's rectangle and is cleared
            // right after.
            m_RsnCommon.bMapSteteUndo = true;
            m_RsnCommon.MapCtrl1.SetWindowRect(am.Rect);
            m_RsnCommon.bMapSteteUndo = false;
            m_RsnCommon.SaveMapState();//全体図保存
            m_Oldam = am;
        }
        
        /// <summary>
        /// val chooses whether the map control is repainted at once after the fill is cleared.
        /// </summary>
        public void ClearFillMap(bool val)
        {
            if (m_Oldam != null)
            {
                m_RsnCommon.MapCtrl1.ClearFillItem(m_Oldam);
                if (val)
                {
                    m_RsnCommon.MapCtrl1.InvalidateCtrl();
                }
            }
            // Reset even when nothing was highlighted, so a repeat call does nothing.
            m_Oldam = null;
        }
    }
}
