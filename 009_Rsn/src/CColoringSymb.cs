/*
 * Makes symbol coloring data bindable: IListSource hands a binder the inherited InnerList and
 * reports it as one plain list.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Rsn
{
    //シンボル塗り
    public class CColoringSymb : CColoringData, IListSource
    {
        public CColoringSymb(CEditFigure EditFigure, 
            ActiveMap.Map.MapObject.UFigureType UType, EColoringObj CObj, int LayerNo) 
                : base( EditFigure, UType, CObj, LayerNo)
        { }

        /// <summary>
        /// Returns the inherited list itself, so a binder sees later changes to it.
        /// </summary>
        public IList GetList() { return InnerList; }
        public bool ContainsListCollection { get { return false; } }
    }
}
