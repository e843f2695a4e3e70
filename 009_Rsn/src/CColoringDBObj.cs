/*
 * Coloring data for database objects, adding nothing to CColoringData and passing every
 * constructor argument unchanged to it.
 */
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;
namespace Rsn
{
	public class CColoringDBObj:CColoringData
	{
		public CColoringDBObj (CEditFigure EditFigure, ActiveMap.Map.MapObject.UFigureType UType, EColoringObj CObj, int LayerNo):base(EditFigure, UType, CObj, LayerNo)
		{
		}
	}
}
