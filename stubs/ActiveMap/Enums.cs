// Stand-in for the outside GIS engine: the enums of ActiveMap.Map.MapObject.
// Generated from the names the suite uses; one value may carry several spellings (aliases).
namespace ActiveMap.Map.MapObject
{
	/// <summary>user-layer figure kind; the numbers are the TYPE column of GROUPn_EL</summary>
	public enum UFigureType
	{
		None = 0,
		NONE = None,
		Figure = None,
		Line = 1,
		LINE = Line,
		RECTANGLE = Line,
		ULINE = Line,
		TypeLine = Line,
		cTypeLine = Line,
		PolyLine = Line,
		Polyline = Line,
		ufPolyline = Line,
		LineString = Line,
		RoadLine = Line,
		Arrow = Line,
		ugArc = Line,
		Ef = Line,
		Polygon = 2,
		POLYGON = Polygon,
		Poly = Polygon,
		UPOLY = Polygon,
		UPOLYGON = Polygon,
		ufPolygon = Polygon,
		uf_Poly = Polygon,
		TypePolygon = Polygon,
		cTypeRegion = Polygon,
		NOMAL_POLYGON = Polygon,
		B1_Polygon = Polygon,
		Area = Polygon,
		Border = Polygon,
		mapPoly = Polygon,
		Rect = 3,
		NOMAL_RECTANGLE = Rect,
		TypeRect = Rect,
		BOX = Rect,
		TypeCircle = 4,
		ELLIPSE = TypeCircle,
		Text = 5,
		TEXT = Text,
		UTEXT = Text,
		UFT_TEXT = Text,
		TypeText = Text,
		cTypeText = Text,
		uf_Text = Text,
		Moji = Text,
		FString = Text,
		mapUText = Text,
		Label = Text,
		Number = Text,
		Point = Text,
		Dir = Text,
		TypePlot = 6,
		Bitmap = 7,
		TypeBitmap = Bitmap,
		Symbol = 8,
		Symb = Symbol,
		USYMBOL = Symbol,
		TypeSymbol = Symbol,
		cTypeSymbol = Symbol,
		CenterPoint = Symbol,
		Group = 9,
		GROUP = Group,
		UGROUP = Group,
		cTypeGroup = Group,
		UID = Group,
		MARKS = Group,
	}
	/// <summary>kind of a figure object (CAMObject.Type); user-layer figures are 100 + kind (polygon 103, group 120)</summary>
	public enum FigureType
	{
		None = 0,
		Line = 101,
		LINE = Line,
		Polyline = Line,
		ULine = Line,
		ftLine = Line,
		mapLine = Line,
		FiLine = Line,
		amtLine = Line,
		m_polyline = Line,
		m_curve = Line,
		cttPOLYLINE = Line,
		AMPolyLine = Line,
		NORMAL_LINE = Line,
		Rosen = Line,
		ROSEN = Line,
		Rosenzu = Line,
		Rsn = Line,
		USOZOKUROSEN = Line,
		図郭と路線価 = Line,
		Rect = 102,
		URect = Rect,
		UMAPRECT = Rect,
		ugMeshRect = Rect,
		AMRect = Rect,
		Polygon = 103,
		Poly = Polygon,
		POLYGON = Polygon,
		UPoly = Polygon,
		ULayPoly = Polygon,
		uftPolygon = Polygon,
		mapPoly = Polygon,
		FiPolygon = Polygon,
		AMPolygon = Polygon,
		amtOval = Polygon,
		SepPoly = Polygon,
		Region = Polygon,
		Domain = Polygon,
		KJiko = Polygon,
		RIJIKIKP = Polygon,
		SurfacePiston = Polygon,
		ELLIPSE = 104,
		AMCircle = ELLIPSE,
		Text = 105,
		TEXT = Text,
		UText = Text,
		ULayText = Text,
		ULayerText = Text,
		mapUText = Text,
		FiText = Text,
		amtText = Text,
		m_text = Text,
		NORMAL_TEXT = Text,
		Character = Text,
		Label = Text,
		ftTitle = Text,
		ReferTxt = Text,
		KJikoText = Text,
		RIJIKIKNO = Text,
		Hjn_Text = Text,
		ULMap_FuriganaMoji = Text,
		MojiLine = Text,
		文字 = Text,
		POINT = 106,
		FiPoint = POINT,
		ULayerPlot = POINT,
		AMMultiPoint = POINT,
		amtFreeCurve = POINT,
		Symbol = 108,
		Symb = Symbol,
		USymbol = Symbol,
		NORMAL_SYMB = Symbol,
		MapSymbol = Symbol,
		IconLabel = Symbol,
		Hjn = Symbol,
		ULMap_Hyojyun = Symbol,
		BA = Symbol,
		cttCHOSA = Symbol,
		標準宅地評点 = Symbol,
		mapPoint = Symbol,
		Group = 120,
		GROUP = Group,
		mapGroup = Group,
		ElementGroup = Group,
		GrpEntry = Group,
		Hjn_Group = Group,
		RsnGroup = Group,
		RIJIKIKK = Group,
		ULMap_UnionStyle = Group,
		Sticky = Group,
		Link = Group,
		amtMetaData = Group,
		PATHUNION = Group,
	}
	/// <summary>background map kinds (the 種類 of 地図種類: 1 detailed map, 14-16 wide-area maps) and map-kind selectors</summary>
	public enum MapNoMode
	{
		Common = 1,
		MapNo1 = Common,
		Note = 14,
		MapNo14 = Note,
		Research = 15,
		MapNo15 = Research,
		Sousan = 16,
		MapNo16 = Sousan,
		NONE = 17,
		ALL = 18,
		AllMap = 19,
		Area2 = 20,
		BackGround = 21,
		CityMap = 22,
		Design = 23,
		Elevation = 24,
		JhZuhan1 = 25,
		JhZuhan4 = 26,
		Kijyun = 27,
		Map = 28,
		OnlyTopMap = 29,
		Rij = 30,
		RsnTaikaAll = 31,
		RsnTaikaComon = 32,
		RsnTaikaKyoukai = 33,
		RsnTaikaShudai = 34,
		RsnTaikaUnyou = 35,
		Special1 = 36,
		Special2 = 37,
		Special3 = 38,
		UPDATE = 39,
		View = 40,
		WithIko = 41,
		Zuhan1 = 42,
		mapNoNumVisible = 43,
	}
	/// <summary>
	/// Off: each figure's own attributes; On: the layer's common attributes; DispNone: hidden. Nodisp, no common display,
	/// is Off (009's printer sets it on the layer of its sheet frames, and on the status areas when it ends).
	/// </summary>
	public enum CommonDispMode
	{
		Off = 0,
		None = Off,
		NotCommon = Off,
		Fix = Off,
		On = 1,
		Common = On,
		CommonDispOn = On,
		DISP = On,
		Disp = On,
		Show = On,
		ShowForEdit = On,
		ApplyLayer = On,
		Color = On,
		EDIT = On,
		Over = On,
		NoneFill = On,
		Nodisp = Off,
		DispNone = 2,
		Never = DispNone,
	}
	/// <summary>fill of polygons</summary>
	public enum FillStyleEnum
	{
		Transparent = 0,
		None = Transparent,
		Nofill = Transparent,
		Hollow = Transparent,
		Transparency = Transparent,
		fsTrans = Transparent,
		fsTransparent = Transparent,
		FiTransparent = Transparent,
		mapFillTransparent = Transparent,
		ufsTransparent = Transparent,
		Clear = Transparent,
		fsCancel = Transparent,
		Solid = 1,
		ufsSolid = Solid,
		Color = Solid,
		SolidQualityAdd = Solid,
		TargetBrush = Solid,
		Horizontal = 2,
		Diagonal_Down = 4,
		DownwardDiagonal = Diagonal_Down,
		ufsFDiagonal = Diagonal_Down,
		UpwardDiagonal = 5,
		ufsBDiagonal = UpwardDiagonal,
		Hatch_05 = UpwardDiagonal,
		fsHatch3 = UpwardDiagonal,
		efrmBoundsHatch = UpwardDiagonal,
		Cross = 6,
		Crosshatch = Cross,
		ufsCross = Cross,
		amfsCross = Cross,
		Hatch4 = Cross,
		Diagonal_Cross = 7,
		HatchDiagonalCross = Diagonal_Cross,
		hDiagonalCross = Diagonal_Cross,
		ufsDiagCross = Diagonal_Cross,
		CrossDiagFill = Diagonal_Cross,
		FILL_SS71 = Diagonal_Cross,
		Translucent50 = 8,
		GRAY = Translucent50,
		Gradation2D = Translucent50,
		Pattern_Trans = Translucent50,
	}
	/// <summary>pen style of lines and borders</summary>
	public enum BorderStyleEnum
	{
		Solid = 0,
		SOLID = Solid,
		BS_SOLID = Solid,
		BORDER_SOLID = Solid,
		Normal = Solid,
		SolidLine = Solid,
		bsSolid = Solid,
		efrmSolid = Solid,
		mapSolidLine = Solid,
		BS_DASH = 1,
		BS_DOT = 2,
		BS_DASHDOT = 3,
		BS_DASHDOTDOT = 4,
		BdNone = 5,
		Transparency = BdNone,
	}
	/// <summary>arrow heads of lines</summary>
	public enum ArrowTypeEnum
	{
		ATYPE_NON = 0,
		ArrowNone = ATYPE_NON,
		NOARROW = ATYPE_NON,
		NoArrow = ATYPE_NON,
		NoReply = ATYPE_NON,
		NoneArrow = ATYPE_NON,
		Null = ATYPE_NON,
		UNDEFENEDEND = ATYPE_NON,
		atNone = ATYPE_NON,
		atsNone = ATYPE_NON,
		efrmArrowNone = ATYPE_NON,
		mapArrowNone = ATYPE_NON,
		Default = ATYPE_NON,
		CLOSEDARROW = 1,
		mapArrowSolid = CLOSEDARROW,
		ArrowUmi = CLOSEDARROW,
	}
	public enum DragMoveMode
	{
		NONE = 0,
		None = NONE,
		CENTER = 1,
		Drag1 = 2,
		DragMove = 3,
		DragORselect = 4,
		EdgeScroll = 5,
		HighSpeed = 6,
		LowSpeed = 7,
		Move = 8,
		MoveDefault = 9,
		NODRAGMOVE = 10,
		NoDragAll = 11,
		Normal = 12,
		Off = 13,
		Ok = 14,
		On = 15,
		Pan = 16,
		Screen = 17,
		ScrollBar = 18,
		ZOOM = 19,
		dmJump = 20,
		dmmFissionMove = 21,
	}
	/// <summary>how the mouse works on the edited user layer</summary>
	public enum ULayerModeEnum
	{
		Nomenu = 0,
		None = Nomenu,
		Normal = Nomenu,
		ReadOnly = Nomenu,
		Original = Nomenu,
		Reflesh = Nomenu,
		Edit = 1,
		EditOn = Edit,
		UlayEdit = Edit,
		Update = Edit,
		Added = Edit,
		mapEditLine = 2,
		TrackRubberBand = mapEditLine,
		mapEditPoly = 3,
		ULayerModeAdd = mapEditPoly,
		mapEditPoint = 4,
		mapEditEntry = 5,
		ReProcMode = 6,
		AllMenuno = 7,
		SelPointRect = 8,
	}
	/// <summary>what an edit did</summary>
	public enum ULayerEditMode
	{
		Add = 0,
		mapAdd = Add,
		Modify = 1,
		Delete = 2,
	}
	public enum ULayerEditSelectMode
	{
		ANYONE = 0,
		Default = 1,
	}
	public enum GroupEditMode
	{
		None = 0,
		AMGroupOnly = 1,
		ANYONE = 2,
		All = 3,
		Edit = 4,
		EditLocal = 5,
		Item = 6,
		NoEdit = 7,
		POINT = 8,
		Parent = 9,
		SetMode = 10,
		SubgroupSelect = 11,
		UnConvert = 12,
		gmItem = 13,
	}
	public enum DrawPointMode
	{
		None = 0,
		All = 1,
		CIRLE_GREEN = 2,
		Delete = 3,
		Line = 4,
		Normal = 5,
		UserDelete = 6,
		UserNormal = 7,
		mapAllPoints = 8,
	}
	public enum DrawCircModeEnum
	{
		DrawCircPolyLine = 0,
		NORMAL = 1,
		Point = 2,
		dcmRadius = 3,
		dcsCenAndCir = 4,
	}
	public enum DistanceMapMode
	{
		DMapX = 0,
		DMapY = 1,
		MP = 2,
		Vert = 3,
		Y = 4,
	}
	public enum AreaSearchMode
	{
		Cross = 0,
		SmMapList = 1,
		mapAreaSearchIn = 2,
	}
	public enum CalcModeEnum
	{
		None = 0,
		Nothing = None,
		Area = 1,
		AreaCalc = 2,
		BUTTON = 3,
		Distance = 4,
		DistanceCalc = 5,
		ModeD = 6,
		cmLine = 7,
		csNormal = 8,
	}
	/// <summary>what a click on the map did</summary>
	public enum SelectModeEnum
	{
		SelectItem = 0,
		Select = SelectItem,
		DoubleClick = 1,
		Move = 2,
		SelectShape = 3,
	}
	public enum OperationMode
	{
		MODE_NORMALEDIT = 0,
		MODE_ULAYER = 1,
		RectZoomIn = 2,
		Simple = 3,
	}
	public enum ZoomMode
	{
		None = 0,
		High = 1,
		NewZoom = 2,
		RectZoomIn = 3,
		ZOOMMODE_RATE = 4,
		ZOOMMODE_RECT = RectZoomIn,
		smAuto = 6,
		zmAutoCenter = 7,
	}
	public enum ZukeiMode
	{
		MapView = 0,
		RsnSubChar = 1,
		Upper = 2,
	}
	public enum MIUpdateMode
	{
		All = 0,
		GetSize = 1,
		InsertULayerMesh = 2,
		Layer = 3,
		Magnification = 4,
		MakeCache = 5,
		RetMapCacheUserLayerFlag = 6,
		ULAYERMODE_BAIRITU = 7,
		ULayerCache = 8,
		makeULayerCache = 9,
	}
	public enum MapKindMode
	{
		BITMAP = 0,
		GetCommon = 1,
		MapInfo = 2,
		Normal = 3,
		mdFree = 4,
	}
	public enum UToolTipModeEnum
	{
		NONE = 0,
		ShowID = 1,
		TOOLTIPMODE_NOUSE = 2,
		tmFigure = 3,
		ttmDispLyCaption = 4,
	}
	public enum AMPrintType
	{
		E_DefMap = 0,
		MapPosToScale = 1,
		WidthToScale = 2,
		aptPrinterDLG = 3,
	}
	public enum AMPrintDialogType
	{
		E_DTUserSelect = 0,
		PreiewDial = 1,
		PrintDial = 2,
		aptdDEFAULT = 3,
	}
	public enum AMPrintCoordinateType
	{
		E_CT_XY = 0,
		apctVisibleRect = 1,
	}
	/// <summary>edge of a cell in map units</summary>
	public enum CellSize
	{
		Size10000 = 10000,
		CELLSIZE_10000 = Size10000,
	}
	/// <summary>0 is a good figure (OK and No both mean no fault); a faulty figure is 1</summary>
	public enum CheckFigureResult
	{
		OK = 0,
		No = OK,
	}
	public enum MoveMapMode
	{
		Add = 0,
		mmNoScroll = 1,
	}
	public enum MouseScrollMode
	{
		DoNothing = 0,
		NotKeepRotation = 1,
	}
	public enum MouseScroolMode
	{
		ScroolMove = 0,
	}
	public enum ScroolMode
	{
		None = 0,
	}
	public enum MouseScroollMultiType
	{
		Off = 0,
	}
	public enum SubModeEnum
	{
		NORMALEDIT_NONE = 0,
	}
	public enum SimpleModeEnum
	{
		Normal = 0,
	}
	/// <summary>FigureType の定数</summary>
	public static class FigureTypeConstants
	{
		/// <summary>市区町村の図形（路線価などのグループ）</summary>
		public const FigureType FIGURE_TYPE_CITY_EDGE = FigureType.Group;
	}
}
namespace ActiveMap.Map.MapFigure
{
	public enum FigureHanded
	{
		NON = 0,
		LEFT = 1,
		RIGHT = 2,
	}
}
