// Stand-in for the outside GIS engine: the events the map raises and the call-back
// interfaces the programs hand to it.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ActiveMap.Map.MapObject
{
	/// <summary>図形を描く前に呼ばれる（false を返すと描かない）</summary>
	public interface IDrawAMObject
	{
		bool DrawObject(CAMObject am);
	}

	/// <summary>ツールチップの文字を決める</summary>
	public interface IDrawToolTip
	{
		bool DrawToolTip(CAMObjects ams, CToolTipInfo info);
	}

	/// <summary>移動中（ドラッグ中）にレイヤを描くか</summary>
	public interface IMoveDrawFilter
	{
		bool MoveDrawLayer(MapNoMode mapNo, ZukeiMode mode, int layerNo, out bool draw);
	}

	/// <summary>ユーザレイヤ図形の表示可否（リンクコードで判定）</summary>
	public interface IULayerVisibleFilter
	{
		bool VisibleFilter(string linkCode);
	}

	/// <summary>ユーザレイヤ編集の通知先</summary>
	public interface IULayerEditInfo
	{
		bool EditULayer(CULayerEditContents contents);
	}

	/// <summary>編集中図形の頂点の描き方</summary>
	public interface IDrawPoint
	{
		void DrawPoint(Graphics g, Point pt, Pen pen, CDrawPointAttr attr, CAMObject am);
	}

	public class MapErrorEventArgs : EventArgs
	{
		public MapErrorEventArgs(Exception ex) { MapException = ex; }
		public Exception MapException { get; }
	}
	public delegate void MapErrorEventHandler(object sender, MapErrorEventArgs e);

	public class MakeCacheEventArgs : EventArgs
	{
		public int Progress { get; internal set; }
		public int MaxCnt { get; internal set; }
		public int LayerNo { get; internal set; }
		public MakeCacheMode Mode { get; internal set; }
		/// <summary>背景地図の種類（背景地図のキャッシュのときだけ）</summary>
		public CZuInfo ZuData { get; internal set; }
	}
	public delegate void MakeCacheEventHandler(object sender, MakeCacheEventArgs e);

	/// <summary>リンクコードの付け替え（保存前の仮コード→保存後のコード）</summary>
	public class CULinkCode
	{
		internal CULinkCode(ULayerEditMode mode, string before, string after, CIRect rect)
		{
			EditMode = mode; BeforeCode = before; AfterCode = after; AfterRect = new CIRect(rect);
		}
		public ULayerEditMode EditMode { get; }
		/// <summary>保存前のコード（"#G00000003" など、レイヤ番号なし）</summary>
		internal string BeforeCode { get; }
		/// <summary>保存後のコード（"G00000012" など、レイヤ番号なし）</summary>
		public string AfterCode { get; }
		public CIRect AfterRect { get; }
	}

	/// <summary>ユーザレイヤをデータベースへ書いたとき</summary>
	public class UlayerEditEventArgs : EventArgs
	{
		public int LayerNo { get; internal set; }
		public ArrayList ULinkCodes { get; } = new ArrayList();
	}
	public delegate void UlayerEditEventHandler(object sender, UlayerEditEventArgs e);

	/// <summary>地図上で図形が追加・変更・削除されたとき</summary>
	public class ULayerEditLocalEventArgs : EventArgs
	{
		public ULayerEditLocalEventArgs(ULayerEditMode mode, CAMObject am) { EditMode = mode; EditObject = am; }
		public ULayerEditMode EditMode { get; }
		public CAMObject EditObject { get; }
	}
	public delegate void ULayerEditLocalEventHandler(object sender, ULayerEditLocalEventArgs e);

	/// <summary>図形を追加・変更・削除する前（Cancel で取り止め）</summary>
	public class ULayerEditBeforeEventArgs : EventArgs
	{
		public ULayerEditBeforeEventArgs(ULayerEditMode mode, CAMObject am) { EditMode = mode; EditObject = am; }
		public ULayerEditMode EditMode { get; }
		public CAMObject EditObject { get; }
		public bool Cancel { get; set; }
	}
	public delegate void ULayerEditBeforeEventHandler(object sender, ULayerEditBeforeEventArgs e);

	public class SelectItemResultEventArgs : EventArgs
	{
		public SelectItemResultEventArgs(CAMObject item, SelectModeEnum mode) { SelectItem = item; SelectMode = mode; }
		public CAMObject SelectItem { get; }
		public SelectModeEnum SelectMode { get; }
	}
	public delegate void SelectItemResultEventHandler(object sender, SelectItemResultEventArgs e);

	public class ItemResultEventArgs : EventArgs
	{
		public ItemResultEventArgs(CAMObjects items) { AMObjects = items; }
		public CAMObjects AMObjects { get; }
	}
	public delegate void ItemResultEventHandler(object sender, ItemResultEventArgs e);

	public class ChangeModeEventArgs : EventArgs
	{
		public ChangeModeEventArgs(OperationMode before, OperationMode mode, int sub) { BeforeMode = before; Mode = mode; SubMode = sub; }
		public OperationMode BeforeMode { get; }
		public OperationMode Mode { get; }
		public int SubMode { get; }
	}
	public delegate void ChangeModeEventHandler(object sender, ChangeModeEventArgs e);

	/// <summary>距離・面積計測の結果（m、㎡）</summary>
	public class CalcResultEventArgs : EventArgs
	{
		public CalcResultEventArgs(double each, double result) { ResultEach = each; Result = result; }
		public double ResultEach { get; }
		public double Result { get; }
	}
	public delegate void CalcResultEventHandler(object sender, CalcResultEventArgs e);

	/// <summary>地図を印刷したページ（追加の描画はここで）</summary>
	public class PrintMapEventArgs : EventArgs
	{
		public PrintPageEventArgs ePrintPage { get; internal set; }
		/// <summary>用紙上の地図の枠（印刷単位）</summary>
		public Rectangle rtPrint { get; internal set; }
		/// <summary>用紙上の地図の枠（印刷単位）</summary>
		public CIRect rtMap { get; internal set; }
		/// <summary>印刷した地図の範囲（地図座標）</summary>
		public CIRect rtMapPos { get; internal set; }
	}
	public delegate void PrintMapEventHandler(object sender, PrintMapEventArgs e);
}
