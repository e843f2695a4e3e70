using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;
using ActiveMap.Map.MapLayer;
using ActiveMap.Map.MapBrush;
using ActiveMap.Map.MapPen;
using ActiveMap.Map.MapFont;
using ActiveMap.Map.MapDrawObject;
using ActiveMap.Map.MapView;
using Am.AmCommon;
using MapCommon;
namespace Rsn
{
	/// <summary>
	/// Adds nothing to CColoringData; all four constructor arguments are passed straight to the
	/// base class.
	/// </summary>
	public class CColoringDBObj:CColoringData
	{
		public CColoringDBObj (CEditFigure EditFigure, ActiveMap.Map.MapObject.UFigureType UType, EColoringObj CObj, int LayerNo):base(EditFigure, UType, CObj, LayerNo)
		{
		}
	}
}
