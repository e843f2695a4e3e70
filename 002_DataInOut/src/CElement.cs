/*
 * Holds a figure type, link code and rectangle for one map element as plain read-write properties
 * with no validation; a new instance starts with type 0 and link code -1.
 */
using System;
using ActiveMap.Map;
using ActiveMap.Map.MapObject;

namespace Data_In_Out
{
    public class CElement
    {
        private ActiveMap.Map.MapObject.UFigureType m_ftType;
        private int m_nLinkCode;
        private ActiveMap.Map.MapObject.CIRect m_rc;

        public CElement()
        {
            m_ftType = 0;
            m_nLinkCode = -1;
            // A fresh element already has a rectangle built from four zeros, so Rect is set before
            // any caller assigns one.
            m_rc = new CIRect(0, 0, 0, 0);
        }

        public ActiveMap.Map.MapObject.UFigureType Type
        {
            get { return m_ftType; }
            set { m_ftType = value; }
        }
        public int LINKCODE
        {
            get { return m_nLinkCode; }
            set { m_nLinkCode = value; }
        }
        public ActiveMap.Map.MapObject.CIRect Rect
        {
            get { return m_rc; }
            set { m_rc = value; }
        }
    }
}
