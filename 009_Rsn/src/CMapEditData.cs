/*
 * Edit information for map editing. It stores the map edit mode chosen for the data, reports its
 * data kind as Map through the Type override, and turns the mode into the figure type this data
 * produces when GetFigureType is called. The mode is a plain field with no validation, so
 * GetFigureType reflects whatever was last assigned through MapMode.
 */
using System;

namespace Rsn
{
    ///////////////////////////////////////////////////////////////////////////////
    /// <summary>地図編集用の編集情報</summary>
    ///////////////////////////////////////////////////////////////////////////////
    public class CMapEditData : CCommonData
    {
        //////////////////////////////////////////////////////////////////////////////
        /// <summary>地図編集モード</summary>
        /// <remarks>地図編集モードは一覧の地図行で指定されるのが基本です。</remarks>
        //////////////////////////////////////////////////////////////////////////////
        private MapEditMode m_Mode;

        //////////////////////////////////////////////////////////////////////////////
        /// <summary>標準のコンストラクタです</summary>
        //////////////////////////////////////////////////////////////////////////////
        public CMapEditData()
        {
        }

        #region PrppertyCode
        //////////////////////////////////////////////////////////////////////////////
        /// <summary>地図の編集モード</summary>
        //////////////////////////////////////////////////////////////////////////////
        public MapEditMode MapMode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }

        //////////////////////////////////////////////////////////////////////////////
        /// <summary>データの種類を取得します</summary>
        //////////////////////////////////////////////////////////////////////////////
        public override Rsn.DataKind Type
        {
            // This is a fixed value regardless of the mode, so every instance reports itself as
            // map data.
            get { return DataKind.Map; }
        }
        #endregion

        //////////////////////////////////////////////////////////////////////////////
        /// <summary>このデータが作るフィギュアの種別</summary>
        /// <remarks>地図編集モードを参照して、対応したフィギュアの種別を返します。</remarks>
        //////////////////////////////////////////////////////////////////////////////
        public override ActiveMap.Map.MapObject.FigureType GetFigureType()
        {
            // Point is the fallback for every mode without a case below, so any edit mode added to
            // the enum yields a point unless a case is added here.
            ActiveMap.Map.MapObject.FigureType ret = ActiveMap.Map.MapObject.FigureType.FiPoint;
            switch (this.m_Mode)
            {
                case MapEditMode.MapLine:
                    ret = ActiveMap.Map.MapObject.FigureType.FiLine;
                    break;
                // Filled and hollow polygon modes share one figure type and are not told apart
                // here.
                case MapEditMode.MapPoly:
                case MapEditMode.MapHollow:
                    ret = ActiveMap.Map.MapObject.FigureType.FiPolygon;
                    break;
                case MapEditMode.MapText:
                    ret = ActiveMap.Map.MapObject.FigureType.FiText;
                    break;
            }
            return ret;
        }
    }
}
