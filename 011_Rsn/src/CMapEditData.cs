/*
 * Holds the map-figure edit mode and reports it to CCommonData users. Set the mode through
 * MapMode. Type always answers DataKind.Map. GetFigureType turns the current mode into the
 * FigureType that the figure is built as.
 */
using System;
using ActiveMap.Map.MapObject;

namespace Rsn
{
    /// <summary>
    /// 地図図形用EditDataクラス
    /// </summary>
    public class CMapEditData : CCommonData
    {
        /// <summary>
        /// 地図図形編集モード
        /// </summary>
        private MapEditMode m_Mode;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CMapEditData()
        {
        }
        /// <summary>
        /// 地図編集モードのプロパティです。
        /// </summary>
        public MapEditMode MapMode
        {
            set
            {
                m_Mode = value;
            }
            get
            {
                return m_Mode;
            }
        }

        #region CommonData 実装

        public override DataKind Type
        {
            get { return DataKind.Map; }
        }

        public override ActiveMap.Map.MapObject.FigureType GetFigureType()
        {
            FigureType ft = new FigureType ();
            // MapPoly and MapHollow both give a polyline. Any mode not listed here leaves ft at
            // the default-constructed FigureType value.
            switch (m_Mode)
            {
                case MapEditMode.MapLine:
                    ft = FigureType.m_curve;
                    break;
                case MapEditMode.MapPoly:
                case MapEditMode.MapHollow:
                    ft = FigureType.m_polyline;
                    break;
                case MapEditMode.MapText:
                    ft = FigureType.m_text;
                    break;
            }
            return ft;
        }

        #endregion



    }
}
