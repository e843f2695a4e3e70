// Stand-in for the outside GIS engine (types still being filled).
namespace ActiveMap.Map.MapObject
{
	public class AmPrinter { }
	public class CULayerEditContents { }
	public class CUnDoList { }
	public class CMapClient { }
	public class CMapRemote { }
	public class CMapFindCom { }
	public class CMapFindMode { }
	public class CMapConfig { }
	public class CMapCommonInfoSV { }
	public class CMIUpdateInfo { }
	public class CMapAttrInfo { }
	public class CMapAttrInfos { }
	public class CPolyAttrInfo { }
	public class CPolyAttrInfos { }
	public class CLineAttrInfo { }
	public class CLineAttrInfos { }
	public class CTextAttrInfo { }
	public class CSymbAttrInfo { }
	public class CMapLayerList { }
	public class CMapLayerLists { }
	public class CSymbolList { }
	public class CSymbolLists { }
	public class CToolTipInfo { }
	public class CAmSymbol { }
	public class CFigureID { }
	public class CDrawPointAttr { }
	public class CUTextCommon { }
	public interface IAmPrint { }
	public partial class MapCtrl : System.Windows.Forms.UserControl { }
}
namespace ActiveMap.Map.MapFigure
{
	public class CCalculation { }
	public class CLineData { }
	public class CLinerFunction { }
	public class CMapSearch { }
}
namespace MapShape
{
	public class AmShape { }
	public class DPoint { }
	public class DRect { }
	public class MainHeader { }
	public class PartsPoints { }
	public class ShapePoint { }
	public class ShapePoints { }
	public class ShapePolyLine { }
	public class ShapePolyLines { }
	public class ShapePolygon { }
	public class ShapePolygons { }
	public enum ShapeType { NullShape = 0, Point = 1, PolyLine = 3, Polygon = 5 }
}
