using System.Collections;
using System.ComponentModel;
using ActiveMap.Map.MapObject;
using ActiveMap.Map.MapFigure;

namespace Rsn
{
#if !RSNVIEW
    /// <summary>
    /// 色塗り小地域の共通クラス    2006.11.12
    /// </summary>
    public class CColoringData : CAMObjects
    {
        private UFigureType m_UFType = UFigureType.None;// 図形タイプ
        private EColoringObj m_ColoringObj;             // 対象指定
        private int m_LayerNo;                          // 編集レイヤ
        private CRsnCommon m_RsnCommon;

        /// <summary>
        /// m_RsnCommon is taken from EditFigure; CreateFromDisp reads the map window through it.
        /// </summary>
        protected CColoringData(CEditFigure EditFigure, UFigureType UType,
                EColoringObj CObj, int LayerNo)
        {
            m_UFType = UType;
            m_ColoringObj = CObj;
            m_LayerNo = LayerNo;
            m_RsnCommon = EditFigure.RsnCommon;
        }
        public static CColoringData Create(CEditFigure EditFigure, UFigureType UType,
                EColoringObj CObj, int LayerNo)
        {
            CColoringData CData = null;
            // Only RsnLine builds an object; every other value returns null, so the caller must
            // handle null.
            switch (CObj)
            {
                case EColoringObj.RsnLine:          //--理事延線
                    CData = new CColoringLine(EditFigure, UType, CObj, LayerNo);
                    break;
                case EColoringObj.RsnLineJiten1:    //--分析理事延長線１
                    break;
                case EColoringObj.RsnLineJiten2:    //--分析理事延長線２
                    break;
                case EColoringObj.RsnLineJiten3:    //--分析理事延長線３
                    break;
                case EColoringObj.NewRsnLine:       //--新理事延線
                    break;
                case EColoringObj.NewAndOld:        //--理事線(明治)
                    break;
                case EColoringObj.ReadRsnLine:      //--理事延線(SJIS)
                    break;
                case EColoringObj.HjnSymb:          //--地形象徴線
                    break;
                case EColoringObj.SzkLine:          //--市区町村界線
                    break;
                case EColoringObj.ReadSzkLine:      //--市区町村界線(SJIS)
                    break;
                case EColoringObj.ChkSymb:          //--町丁コード点
                    break;
            }
            return CData;
        }
        public UFigureType UFType
        {
            get { return m_UFType; }
            set { m_UFType = value; }
        }
        public EColoringObj ColoringObj
        {
            get { return m_ColoringObj; }
            set { m_ColoringObj = value; }
        }
        public int LayerNo
        {
            get { return m_LayerNo; }
            set { m_LayerNo = value; }
        }
        // 継承して使用 2006.11.12
        public virtual CVertices CreateFromPoly()
        {
            return null;
        }
        // 継承して使用 2006.11.12
        public virtual CVertices CreateFromCity()
        {
            return null;
        }
        /// <summary>
        /// Returns the current map window rectangle as a vertex outline.
        /// </summary>
        public virtual CVertices CreateFromDisp()
        {
            CIRect rR;
            m_RsnCommon.MapCtrl1.GetWindowRect(out rR);
            return rR.ToVertices();
        }
        // 継承して使用 2006.11.12
        public virtual CVertices CreateFromRandom()
        {
            return null;
        }
    }
#endif

    /// <summary>
    /// 色塗り小地域のクラス(理事線)    2006.11.12
    /// </summary>
    public class CColoringLine : CColoringData, IListSource
    {
        public CColoringLine(CEditFigure EditFigure, UFigureType UType,
                EColoringObj CObj, int LayerNo)
            : base(EditFigure, UType, CObj, LayerNo)
        {
        }

        #region IListSource メンバ

        /// <summary>
        /// Exposes the collection's own inner list, so binding sees the live items and not a copy.
        /// </summary>
        public System.Collections.IList GetList()
        {
            return base.InnerList;
        }

        public bool ContainsListCollection
        {
            // The list holds the items themselves, not a list of lists.
            get { return false; }
        }

        #endregion
    }
}
