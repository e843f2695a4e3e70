/*
 * Holds plain settings state for a coloring feature: a visibility flag cleared by Hide, an
 * assignable CColoringCommand and an all-light flag, none of which this class acts on itself.
 */
using System.Windows.Forms;
using MapShape;

namespace Rsn
{
    public class CColoringConf
    {
        private CColoringData m_ColoringData;
        private CColoringCommand m_ColoringCommand;

        private bool m_bVisible;
        /// <summary>
        /// The constructor leaves this unset, so it starts false.
        /// </summary>
        private bool m_bAllLight;

        public CColoringConf()
        {
            m_bVisible = false;
        }

        public bool Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; }
        }

        /// <summary>
        /// Same effect as setting Visible to false.
        /// </summary>
        public void Hide()
        {
            m_bVisible = false;
        }

        /// <summary>
        /// Null until a caller assigns it.
        /// </summary>
        public CColoringCommand Command
        {
            get { return m_ColoringCommand; }
            set { m_ColoringCommand = value; }
        }

        public bool IsLinghtAll
        {
            get { return m_bAllLight; }
            set { m_bAllLight = value; }
        }
    }
}
