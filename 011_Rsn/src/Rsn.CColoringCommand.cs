namespace Rsn
{
#if RSNVIEW
	public class CColoringData : ActiveMap.Map.MapObject.CAMObjects
    {
        private ActiveMap.Map.MapObject.UFigureType m_UFType = ActiveMap.Map.MapObject.UFigureType.Figure;
        private EColoringObj m_ColoringObj;
        private int m_LayerNo;

        private CRsnCommon m_RsnCommon;

        /// <summary>
        /// UFType starts as Figure, but this constructor always replaces it with UType.
        /// </summary>
        protected CColoringData(CEditFigure EditFigure, ActiveMap.Map.MapObject.UFigureType UType, EColoringObj CObj, int LayerNo)
        {
            this.m_UFType = UType;
            this.m_ColoringObj = CObj;
            this.m_LayerNo = LayerNo;
            this.m_RsnCommon = EditFigure.RsnCommon;
        }

        /// <summary>
        /// Only RsnLine yields an object, a CColoringLine. Any other EColoringObj returns null.
        /// </summary>
        public static CColoringData Create(CEditFigure EditFigure, ActiveMap.Map.MapObject.UFigureType UType, EColoringObj CObj, int LayerNo)
        {
            CColoringData c = null;

            switch (CObj)
            {
                case EColoringObj.RsnLine:
                    c = new CColoringLine(EditFigure, UType, CObj, LayerNo);
                    break;
            }

            return c;
        }

        public ActiveMap.Map.MapObject.UFigureType UFType
        {
            get
            {
                return this.m_UFType;
            }
            set
            {
                this.m_UFType = value;
            }
        }

        public EColoringObj ColoringObj
        {
            get
            {
                return this.m_ColoringObj;
            }
            set
            {
                this.m_ColoringObj = value;
            }
        }

        public int LayerNo
        {
            get
            {
                return this.m_LayerNo;
            }
            set
            {
                this.m_LayerNo = value;
            }
        }

        /// <summary>
        /// Returns null unless overridden. In this class only the display source gives vertices.
        /// </summary>
        public virtual ActiveMap.Map.MapObject.CVertices CreateFromPoly()
        {
            return null;
        }

        public virtual ActiveMap.Map.MapObject.CVertices CreateFromCity()
        {
            return null;
        }

        public virtual ActiveMap.Map.MapObject.CVertices CreateFromDisp()
        {
            // The window rectangle of MapCtrl1 becomes the vertex list, so the result covers the
            // area shown on screen.
            ActiveMap.Map.MapObject.CIRect r2 = default(ActiveMap.Map.MapObject.CIRect);
            this.m_RsnCommon.MapCtrl1.GetWindowRect(out r2);

            return r2.ToVertices();
        }

        public virtual ActiveMap.Map.MapObject.CVertices CreateFromRandom()
        {
            return null;
        }
	}
#endif

    /// <summary>
    /// Adds nothing of its own; style and Obj go straight to CColoringCommand.
    /// </summary>
    public class CColoringCommandStick : CColoringCommand
    {
        public CColoringCommandStick(EColoringStyle style, EColoringObj Obj) : base(style, Obj)
        {
        }
    }
}
