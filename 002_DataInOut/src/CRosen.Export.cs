/*
 * Writes a city's road data to ToFolder as three shapefile and dBase pairs: road links as
 * polylines (ROSN_LIN), road symbols as points (ROSN_SYM) and road annotation text as points
 * (ROSN_ANN). Each public export follows the same steps. It reads the city's rows from the layer
 * database through the private OleDb loaders and the route rows through OpenRosen, builds an
 * attribute schema with SetDBaseFields, and passes the tables, an empty geometry container and the
 * attribute table to ExportStart, ExportStarSymbol or ExportStarText, which fill them. The
 * geometry then goes into an AmShape. In the StreamWriter overloads its header bounds come from
 * the city rectangle; in the ArrayList overloads they are recomputed from the produced points. The
 * .shp and .dbf files are written last. Progress goes out through the Messaging event. Loader
 * failures leave as exceptions, while write failures show a message box and return -1.
 */
using System;
using System.Collections;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

using dBaseCtrl;
using MapShape;
using ActiveMap.Map.MapObject;

namespace Data_In_Out
{
	/// <summary>
	/// CRosen の概要の説明です。
	/// </summary>
	public partial class CRosen
	{
		#region 道路用出力メソッド
		/// <summary>
		/// 道路リンクを抽出する
		/// </summary>
		/// <param name="al">抽出道路クラス情報を保存した配列</param>
		/// <returns>0/成功 -1/失敗</returns>
		public int ExportRosenLine(ArrayList al)
		{
			// Stays 0 for the whole method. The only other result is the -1 returned from the
			// write catch block, so 0 means both output files were written.
			int			nReturn	= 0;

			DataTable	dtLayer	= null;
			DataTable	dtRosen	= null;
			DataTable	dtRoadLayer	= null;
			DataTable	dtRoadLayerEL	= null;
			DataTable	dtRoadGroup	= null;

			dBaseCtrl.CdBase	dBaseAttr = null;
			DataTable			dtAttr = null;
			AmShape				Shape = null;
			ShapePolyLines		PolyLines = null;

			double		dLongMin = 0.0;
			double		dLatMin = 0.0;
			double		dLongMax = 0.0;
			double		dLatMax = 0.0;

			CMapConvert	cMapConvert = new CMapConvert();

			// 市区町村コード
			string strCityCode;
			MessageEventArgs aMessagerasm = new MessageEventArgs();
			string strShapePath = null;

			// Pads the city code to five digits, so 1234 becomes "01234".
			strCityCode = String.Format("{0:00000}", m_nCityCode);

			// The layer database (lines, points, groups, text) and the route attribute database
			// are separate sources, and each gets its own connection string from m_DataCommon.
			string	strMapPath = m_DataCommon.GetLayerPath(m_nCityCode);
			string	strLayerDbConStr = m_DataCommon.GetConnectStr(strMapPath);

			string	strRsnDbPrefPath = m_DataCommon.GetAttPath(m_nCityCode);

			// Messaging is raised only when a handler is attached. The same MessageEventArgs
			// object is reused for every message in the method, with its level and text
			// overwritten each time.
			if(Messaging != null)
			{
				aMessagerasm.Lebel = 2;
				aMessagerasm.MessageString = string.Format("{0}ファイルから出力データ読み込み中．．．", strRsnDbPrefPath);
				Messaging(this, aMessagerasm);
			}

			string	strRsnDbConStr	= m_DataCommon.GetConnectStr(strRsnDbPrefPath);

			// The scale returned here is what ExportStart receives. This overload takes the
			// shapefile bounds from the produced points further down, not from the city rectangle.
			CIRect rect = m_DataCommon.GetBoudingBox(m_DataCommon.GetRsnConStr(), CityCode, out var scale);

			dLongMin		= 0.0;
			dLatMin			= 0.0;
			dLongMax		= 0.0;
			dLatMax			= 0.0;

			// The header starts with all-zero bounds, and SetBoundingBox below overwrites them
			// with the extent of the written points. Type 3 goes with the ShapePolyLines
			// container, matching the shapefile type code for polylines; the point exports use 1,
			// the point code.
			Shape	= new AmShape(new MainHeader(3,dLongMin,dLatMin,dLongMax,dLatMax));

			//路線データ.SHP
			//dtLayer (道路リンク抽出)
			dtLayer = OpenLine(strLayerDbConStr, CityCode);
			//dtRoadLayer
			dtRoadLayer = OpenLinePt(strLayerDbConStr, CityCode);
			//dtRoadLayerEL
			dtRoadLayerEL = OpenGroupEL(strLayerDbConStr, CityCode, DataType.RSCGROUP);
			//dtRoadGroup
			dtRoadGroup = OpenGroup(strLayerDbConStr, CityCode, DataType.RSCGROUP);
			// All five tables are loaded before any output starts. An OleDb failure in any loader
			// leaves this method as an exception rather than becoming the -1 result, because the
			// try block covers only the file writes.
			dtRosen = OpenRosen(strRsnDbConStr, CityCode);


			if(Messaging != null)
			{
				aMessagerasm.Lebel = 2;
				aMessagerasm.MessageString = string.Format("{0}ファイルから出力データ読み込み終了", strRsnDbPrefPath);
				Messaging(this, aMessagerasm);
			}


			// Each export gets a fresh 25-column schema from SetDBaseFields. dtAttr is created
			// from that schema and handed to the export routine to fill with one row per output
			// feature.
			dBaseAttr	= SetDBaseFields();
			dtAttr		= dBaseAttr.CreateDataTable();

			PolyLines 	= new ShapePolyLines();

			// ファイル名生成
			strShapePath = System.IO.Path.Combine(ToFolder, "ROSN_LIN");

			if(Messaging != null)
			{
				aMessagerasm.Lebel = 2;
				aMessagerasm.MessageString = string.Format("{0}ファイルに出力中．．．",strShapePath);
				Messaging(this, aMessagerasm);
			}
			// ロジック
			ExportStart(scale, al, dtLayer, dtRoadLayer, dtRoadGroup, dtRoadLayerEL, dtRosen, PolyLines, dtAttr);

			// Collects the extent of every point in every part of every polyline that ExportStart
			// produced. If it produced no points, the rectangle stays all zero and that becomes
			// the header bounds.
			DRect rectPoint = new DRect(0d, 0d, 0d, 0d);
			int nPoint = 0;
		
			for(int i=0; i<PolyLines.ShapePolyLinesData.Count; i++)
			{
				ShapePolyLine	polyLine = (ShapePolyLine)PolyLines.ShapePolyLinesData[i];
				ArrayList	alParts = polyLine.Parts;

				for(int j=0; j < alParts.Count; j++)
				{
					PartsPoints	aParts	= (PartsPoints)alParts[j];

					for(int k=0; k < aParts.PartsData.Count; k++)
					{
						DPoint item = (DPoint)aParts.PartsData[k];
						// nPoint counts across all three loops, so the seed happens at the first
						// point actually found, even when leading polylines or parts are empty.
						// That point makes a zero-size rectangle and MergeClient widens it. For
						// example, (10,20) then (5,30) give X from 5 to 10 and Y from 20 to 30.
						if(nPoint == 0)
						{
							double val;
							rectPoint.Right = val = item.X;
							rectPoint.Left = val;
							rectPoint.Bottom = val = item.Y;
							rectPoint.Top = val;
						}
						else
						{
							rectPoint.MergeClient(item.X, item.Y);
						}
						nPoint++;
					}
				}
			}

			// The computed extent replaces the zero header bounds before the polylines are
			// attached and the file is written.
			Shape.SetBoundingBox(rectPoint);
			Shape.SetShapePolyLines(PolyLines);

			PolyLines	= null;

			// Shapeファイル生成
			try
			{
				// Any exception from either write is shown in a message box and turned into -1. If
				// the .shp write fails the .DBF is not attempted, but a failed .DBF write leaves
				// the .shp already on disk.
				Shape.WriteShapeFile(strShapePath);

				string strWriteString = System.IO.Path.Combine(this.ToFolder, "ROSN_LIN.DBF");

				dBaseAttr.WriteDatabase(strWriteString);
			}
			catch(System.Exception e)
			{
				MessageBox.Show(e.Message, "Data_In_Out");
				return (-1);
			}

			if (Messaging != null)
			{
				aMessagerasm.Lebel = 2;
				aMessagerasm.MessageString = string.Format("{0}ファイルに出力終了", strShapePath);
				Messaging(this, aMessagerasm);
			}

			return (nReturn);
		}

		/// <summary>
		/// 道路注記シンボルを抽出する
		/// </summary>
		/// <param name="swErr">抽出エラー情報ファイル</param>
		/// <returns>処理状況</returns>
		public int ExportRosenSymbol(StreamWriter swErr)
		{
			// Stays 0 unless a write fails, in which case the method returns -1 directly.
			int			nReturn	= 0;

			DataTable	dtLayer	= null;
			DataTable	dtRosen	= null;
			DataTable	dtRoadLayer	= null;
			DataTable	dtRoadLayerEL	= null;

			dBaseCtrl.CdBase	dBaseAttr = null;
			DataTable			dtAttr = null;
			AmShape				Shape = null;
			ShapePoints			Points = null;

			double		dLongMin = 0.0;
			double		dLatMin = 0.0;
			double		dLongMax = 0.0;
			double		dLatMax = 0.0;

			// These are output slots for the two corner conversions below; each ConvertMap call
			// overwrites both values before XYtoHEIMEN reads them.
			int			lon_start = 0;
			int			lat_start = 0;

			CMapConvert	cMapConvert = new CMapConvert();

			// 市区町村コード
			string strCityCode;
			MessageEventArgs aMessagerasm = new MessageEventArgs();

			strCityCode = String.Format("{0:00000}", m_nCityCode);

			string	strMapPath = m_DataCommon.GetLayerPath(m_nCityCode);
			string	strLayerDbConStr = m_DataCommon.GetConnectStr(strMapPath);

			string	strRsnDbPrefPath = m_DataCommon.GetAttPath(m_nCityCode);

			if(Messaging != null)
			{
				// This overload reports the start of reading with level 3, while all its later
				// messages use level 2.
				aMessagerasm.Lebel = 3;
				aMessagerasm.MessageString = string.Format("{0}ファイルから出力データ読み込み中．．．", strRsnDbPrefPath);
				Messaging(this, aMessagerasm);
			}

			string	strRsnDbConStr	= m_DataCommon.GetConnectStr(strRsnDbPrefPath);

			CIRect rect = m_DataCommon.GetBoudingBox(m_DataCommon.GetRsnConStr(), CityCode, out var scale);

			// Here the header bounds come from the city rectangle. The Left/Top corner goes
			// through ConvertMap and then XYtoHEIMEN into the minimum pair, and the Right/Bottom
			// corner into the maximum pair. XYtoHEIMEN fills latitude before longitude, so the ref
			// arguments are passed in that order.
			cMapConvert.ConvertMap(rect.Left, rect.Top, ref lon_start, ref lat_start);
			CMapCalc.XYtoHEIMEN(lon_start, lat_start, scale, ref dLatMin, ref dLongMin);

			cMapConvert.ConvertMap(rect.Right, rect.Bottom, ref lon_start, ref lat_start);
			CMapCalc.XYtoHEIMEN(lon_start, lat_start, scale, ref dLatMax, ref dLongMax);

			// Type 1 header for point geometry, carrying the converted city bounds. No
			// SetBoundingBox call follows in this overload.
			Shape	= new AmShape(new MainHeader(1,dLongMin,dLatMin,dLongMax,dLatMax));

			//路線データ.SHP
			//dtLayer (道路リンク抽出)
			dtLayer = OpenLine(strLayerDbConStr, CityCode);
			//dtRoadLayer
			dtRoadLayer = OpenLinePt(strLayerDbConStr, CityCode);
			//dtRoadLayerEL
			dtRoadLayerEL = OpenGroupEL(strLayerDbConStr, CityCode, DataType.RSCGROUP);
			// Unlike the ArrayList overload, no road-group table is loaded. ExportStarSymbol
			// receives the error writer swErr in place of a class list.
			dtRosen = OpenRosen(strRsnDbConStr, CityCode);

			if(Messaging != null)
			{
				aMessagerasm.Lebel = 2;
				aMessagerasm.MessageString = string.Format("{0}ファイルから出力データ読み込み終了", strRsnDbPrefPath);
				Messaging(this, aMessagerasm);
			}


			dBaseAttr	= SetDBaseFields();
			dtAttr		= dBaseAttr.CreateDataTable();

			Points = new ShapePoints();

			// ファイル名生成
			string	strFileName = System.IO.Path.Combine(ToFolder, "ROSN_SYM");

			if(Messaging != null)
			{
				aMessagerasm.Lebel = 2;
				aMessagerasm.MessageString = string.Format("{0}ファイルに出力中．．．", strFileName);
				Messaging(this, aMessagerasm);
			}
			// ロジック
			ExportStarSymbol(scale, dtLayer, dtRoadLayer, dtRoadLayerEL, dtRosen, Points, dtAttr, swErr);

			// The filled points are attached as they are, with no extent recomputed from them.
			Shape.SetShapePoints(Points);
			Points		= null;

			// Shapeファイル生成
			try
			{
				// Same write handling as the other exports: a failure shows a message box and
				// returns -1, and the .DBF is attempted only after the .shp write succeeds.
				Shape.WriteShapeFile(strFileName);

				string strWriteString = System.IO.Path.Combine(ToFolder, "ROSN_SYM.DBF");

				dBaseAttr.WriteDatabase(strWriteString);
			}
			catch(System.Exception e)
			{
				MessageBox.Show(e.Message, "Data_In_Out");
				return (-1);
			}

			if(Messaging != null)
			{
				aMessagerasm.Lebel = 2;
				aMessagerasm.MessageString = string.Format("{0}ファイルに出力終了", strFileName);
				Messaging(this, aMessagerasm);
			}

			return (nReturn);
		}

		/// <summary>
		/// 道路注記シンボルを抽出する
		/// </summary>
		/// <param name="al">抽出道路クラス情報を保存した配列</param>
		/// <returns>0/成功 -1/失敗</returns>
		public int ExportRosenSymbol(ArrayList al)
		{
			// Stays 0 unless the write block fails and returns -1.
			int			nReturn	= 0;

			DataTable	dtLayer	= null;
			DataTable	dtRosen	= null;
			DataTable	dtRoadLayer	= null;
			DataTable	dtRoadLayerEL	= null;
			DataTable	dtRoadGroup	= null;

			dBaseCtrl.CdBase	dBaseAttr = null;
			DataTable			dtAttr = null;
			AmShape				Shape = null;
			ShapePoints			Points = null;

			double		dLongMin = 0.0;
			double		dLatMin = 0.0;
			double		dLongMax = 0.0;
			double		dLatMax = 0.0;

			CMapConvert	cMapConvert = new CMapConvert();

			// 市区町村コード
			string strCityCode;
			MessageEventArgs aMessagerasm = new MessageEventArgs();
			string strShapePath = null;

			strCityCode = String.Format("{0:00000}",m_nCityCode);

			string	strMapPath = m_DataCommon.GetLayerPath(m_nCityCode);
			string	strLayerDbConStr = m_DataCommon.GetConnectStr(strMapPath);

			string	strRsnDbPrefPath = m_DataCommon.GetAttPath(m_nCityCode);

			if(Messaging != null)
			{
				aMessagerasm.Lebel = 2;
				aMessagerasm.MessageString = string.Format("{0}ファイルから出力データ読み込み中．．．", strRsnDbPrefPath);
				Messaging(this, aMessagerasm);
			}

			string	strRsnDbConStr	= m_DataCommon.GetConnectStr(strRsnDbPrefPath);

			// Only the scale goes on to ExportStarSymbol; the header bounds for this overload are
			// taken from the resulting points.
			CIRect rect = m_DataCommon.GetBoudingBox(m_DataCommon.GetRsnConStr(), CityCode, out var scale);

			dLongMin		= 0.0;
			dLatMin			= 0.0;
			dLongMax		= 0.0;
			dLatMax			= 0.0;

			// Point-type header with zero bounds, overwritten by SetBoundingBox once the points
			// are known.
			Shape	= new AmShape(new MainHeader(1,dLongMin,dLatMin,dLongMax,dLatMax));

			//路線データ.SHP
			//dtLayer (道路リンク抽出)
			dtLayer = OpenLine(strLayerDbConStr, CityCode);
			//dtRoadLayer
			dtRoadLayer = OpenLinePt(strLayerDbConStr, CityCode);
			//dtRoadLayerEL
			dtRoadLayerEL = OpenGroupEL(strLayerDbConStr, CityCode, DataType.RSCGROUP);
			//dtRoadGroup
			dtRoadGroup = OpenGroup(strLayerDbConStr, CityCode, DataType.RSCGROUP);
			// Unlike the StreamWriter overload, this one also loads the road-group table, which
			// ExportStarSymbol receives along with the class list al.
			dtRosen = OpenRosen(strRsnDbConStr, CityCode);

			if(Messaging != null)
			{
				aMessagerasm.Lebel = 2;
				aMessagerasm.MessageString = string.Format("{0}ファイルから出力データ読み込み終了", strRsnDbPrefPath);
				Messaging(this, aMessagerasm);
			}


			dBaseAttr	= SetDBaseFields();
			dtAttr		= dBaseAttr.CreateDataTable();

			Points = new ShapePoints();

			// ファイル名生成
			strShapePath = System.IO.Path.Combine(ToFolder, "ROSN_SYM");

			if(Messaging != null)
			{
				aMessagerasm.Lebel = 2;
				aMessagerasm.MessageString = string.Format("{0}ファイルに出力中．．．", strShapePath);
				Messaging(this, aMessagerasm);
			}
			// ロジック
			ExportStarSymbol(scale, al, dtLayer, dtRoadLayer, dtRoadGroup, dtRoadLayerEL, dtRosen, Points, dtAttr);

			// The points form a flat list, so index 0 alone picks the seed point here. For
			// example, (3,4) then (7,1) give X from 3 to 7 and Y from 1 to 4. With no points the
			// rectangle stays all zero.
			DRect rectPoint = new DRect(0d, 0d, 0d, 0d);

			for(int i=0; i<Points.ShapePointsData.Count; i++)
			{
				ShapePoint Item = (ShapePoint)Points.ShapePointsData[i];

				if(i==0)
				{
					double val;
					rectPoint.Right = val = Item.Point.X;
					rectPoint.Left = val;
					rectPoint.Bottom = val = Item.Point.Y;
					rectPoint.Top = val;
				}
				else
				{
					rectPoint.MergeClient(Item.Point.X,Item.Point.Y);
				}
			}

			// The extent must be set before the file is written, or the header keeps its zero
			// bounds.
			Shape.SetBoundingBox(rectPoint);
			Shape.SetShapePoints(Points);
			Points		= null;

			// Shapeファイル生成
			try
			{

				// A failure in either write is reported and returns -1; the .DBF is written only
				// if the .shp write returned normally.
				Shape.WriteShapeFile(strShapePath);

				string strWriteString = System.IO.Path.Combine(this.ToFolder, "ROSN_SYM.DBF");

				dBaseAttr.WriteDatabase(strWriteString);
			}
			catch(System.Exception e)
			{
				MessageBox.Show(e.Message, "Data_In_Out");
				return (-1);
			}

			if (Messaging != null)
			{
				aMessagerasm.Lebel = 2;
				aMessagerasm.MessageString = string.Format("{0}ファイルに出力終了", strShapePath);
				Messaging(this, aMessagerasm);
			}

			return (nReturn);
		}

		/// <summary>
		/// 道路注記文字列を抽出する
		/// </summary>
		/// <param name="swErr">抽出エラー情報ファイル</param>
		/// <returns>処理状況</returns>
		public int ExportRosenText(StreamWriter swErr)
		{
			int			nReturn	= 0;

			DataTable	dtRosen	= null;
			DataTable	dtText	= null;
			DataTable	dtGroupEL	= null;

			dBaseCtrl.CdBase	dBaseAttr = null;
			DataTable			dtAttr = null;
			AmShape				Shape = null;
			ShapePoints			Points = null;

			double		dLongMin = 0.0;
			double		dLatMin = 0.0;
			double		dLongMax = 0.0;
			double		dLatMax = 0.0;

			int			lon_start = 0;
			int			lat_start = 0;

			CMapConvert	cMapConvert = new CMapConvert();

			// 市区町村コード
			string strCityCode;
			MessageEventArgs aMessagerasm = new MessageEventArgs();

			strCityCode = String.Format("{0:00000}", m_nCityCode);

			string	strMapPath = m_DataCommon.GetLayerPath(m_nCityCode);
			string	strLayerDbConStr = m_DataCommon.GetConnectStr(strMapPath);

			string	strRsnDbPrefPath = m_DataCommon.GetAttPath(m_nCityCode);

			if(Messaging != null)
			{
				// Like the symbol export with a StreamWriter, the first message uses level 3 and
				// the rest use level 2.
				aMessagerasm.Lebel = 3;
				aMessagerasm.MessageString = string.Format("{0}ファイルから出力データ読み込み中．．．", strRsnDbPrefPath);
				Messaging(this, aMessagerasm);
			}

			string	strRsnDbConStr	= m_DataCommon.GetConnectStr(strRsnDbPrefPath);

			CIRect rect = m_DataCommon.GetBoudingBox(m_DataCommon.GetRsnConStr(), CityCode, out var scale);

			// Same corner conversion as the StreamWriter symbol export: Left/Top becomes the
			// minimum latitude and longitude, and Right/Bottom the maximum, both at the database
			// scale.
			cMapConvert.ConvertMap(rect.Left, rect.Top, ref lon_start, ref lat_start);
			CMapCalc.XYtoHEIMEN(lon_start, lat_start, scale, ref dLatMin, ref dLongMin);

			cMapConvert.ConvertMap(rect.Right, rect.Bottom, ref lon_start, ref lat_start);
			CMapCalc.XYtoHEIMEN(lon_start, lat_start, scale, ref dLatMax, ref dLongMax);

			Shape	= new AmShape(new MainHeader(1,dLongMin,dLatMin,dLongMax,dLatMax));


			//dtText
			dtText = OpenText(strLayerDbConStr, CityCode);
			//dtGroupEL
			dtGroupEL = OpenGroupEL(strLayerDbConStr, CityCode, DataType.TEXTGROUP);

			// The inputs are the text rows, their group table for TEXTGROUP, and the route data.
			// No road-link tables are read for annotation.
			dtRosen = OpenRosen(strRsnDbConStr, CityCode);

			if(Messaging != null)
			{
				aMessagerasm.Lebel = 3;
				aMessagerasm.MessageString = string.Format("{0}ファイルから出力データ読み込み終了", strRsnDbPrefPath);
				Messaging(this, aMessagerasm);
			}


			dBaseAttr	= SetDBaseFields();
			dtAttr		= dBaseAttr.CreateDataTable();

			// ExportStarText fills this container with one point per exported annotation, and the
			// file written from it is ROSN_ANN.
			Points = new ShapePoints();

			// ファイル名生成
			string	strFileName = System.IO.Path.Combine(ToFolder, "ROSN_ANN");
		
			if(Messaging != null)
			{
				aMessagerasm.Lebel = 2;
				aMessagerasm.MessageString = string.Format("{0}ファイルに出力中．．．", strFileName);
				Messaging(this, aMessagerasm);
			}

			// The error writer swErr goes to ExportStarText along with the tables; the header
			// bounds are already fixed from the city rectangle.
			ExportStarText(scale, dtText, dtGroupEL, dtRosen, Points, dtAttr, swErr);

			Shape.SetShapePoints(Points);
			Points		= null;

			// Shapeファイル生成
			try
			{
				// The .DBF is written after the .shp and only if that write returned normally;
				// either failure returns -1.
				Shape.WriteShapeFile(strFileName);

				string strWriteString = System.IO.Path.Combine(ToFolder, "ROSN_ANN.DBF");

				dBaseAttr.WriteDatabase(strWriteString);
			}
			catch(System.Exception e)
			{
				MessageBox.Show(e.Message, "Data_In_Out");
				return (-1);
			}

			if (Messaging != null)
			{
				aMessagerasm.Lebel = 2;
				aMessagerasm.MessageString = string.Format("{0}ファイルに出力終了", strFileName);
				Messaging(this, aMessagerasm);
			}

			return (nReturn);
		}

		/// <summary>
		/// 道路注記文字列を抽出する
		/// </summary>
		/// <param name="al">抽出道路クラス情報を保存した配列</param>
		/// <returns>処理状況</returns>
		public int ExportRosenText(ArrayList al)
		{
			// Stays 0 unless the write block fails and returns -1.
			int			nReturn	= 0;

			DataTable	dtLayer	= null;
			DataTable	dtRosen	= null;
			DataTable	dtText	= null;
			DataTable	dtGroupEL	= null;

			dBaseCtrl.CdBase	dBaseAttr = null;
			DataTable			dtAttr = null;
			AmShape				Shape = null;
			ShapePoints			Points = null;

			double		dLongMin = 0.0;
			double		dLatMin = 0.0;
			double		dLongMax = 0.0;
			double		dLatMax = 0.0;

			CMapConvert	cMapConvert = new CMapConvert();

			// 市区町村コード
			string strCityCode;
			MessageEventArgs aMessagerasm = new MessageEventArgs();
			string strShapePath = null;

			strCityCode = String.Format("{0:00000}",m_nCityCode);

			string	strMapPath = m_DataCommon.GetLayerPath(m_nCityCode);
			string	strLayerDbConStr = m_DataCommon.GetConnectStr(strMapPath);

			string	strRsnDbPrefPath = m_DataCommon.GetAttPath(m_nCityCode);

			if(Messaging != null)
			{
				aMessagerasm.Lebel = 2;
				aMessagerasm.MessageString = string.Format("{0}ファイルから出力データ読み込み中．．．", strRsnDbPrefPath);
				Messaging(this, aMessagerasm);
			}

			string	strRsnDbConStr	= m_DataCommon.GetConnectStr(strRsnDbPrefPath);

			// Only the scale is used from this lookup; this overload's header bounds come from the
			// produced points.
			CIRect rect = m_DataCommon.GetBoudingBox(m_DataCommon.GetRsnConStr(), CityCode, out var scale);


			dLongMin		= 0.0;
			dLatMin			= 0.0;
			dLongMax		= 0.0;
			dLatMax			= 0.0;

			Shape	= new AmShape(new MainHeader(1,dLongMin,dLatMin,dLongMax,dLatMax));

			//dtText
			dtText = OpenText(strLayerDbConStr, CityCode);
			//dtGroupEL
			dtGroupEL = OpenGroupEL(strLayerDbConStr, CityCode, DataType.TEXTGROUP);
			//dtGroup
			dtLayer = OpenGroup(strLayerDbConStr, CityCode, DataType.TEXTGROUP);



			// In this overload dtLayer holds the TEXTGROUP group table from OpenGroup, not road
			// links. It is passed to ExportStarText in the position right after dtText.
			dtRosen = OpenRosen(strRsnDbConStr, CityCode);
			if(Messaging != null)
			{
				aMessagerasm.Lebel = 2;
				aMessagerasm.MessageString = string.Format("{0}ファイルから出力データ読み込み終了", strRsnDbPrefPath);
				Messaging(this, aMessagerasm);
			}

			dBaseAttr	= SetDBaseFields();
			dtAttr		= dBaseAttr.CreateDataTable();

			Points = new ShapePoints();

			// ファイル名生成
			strShapePath = System.IO.Path.Combine(ToFolder, "ROSN_ANN");

			if(Messaging != null)
			{
				aMessagerasm.Lebel = 2;
				aMessagerasm.MessageString = string.Format("{0}ファイルに出力中．．．", strShapePath);
				Messaging(this, aMessagerasm);
			}

			ExportStarText(scale, al, dtText, dtLayer, dtGroupEL, dtRosen, Points, dtAttr);

			// Same flat-list extent computation as the ArrayList symbol export. The first point
			// seeds the rectangle, later points widen it, and an empty result leaves all-zero
			// bounds.
			DRect rectPoint = new DRect(0d, 0d, 0d, 0d);

			for(int i=0; i<Points.ShapePointsData.Count; i++)
			{
				ShapePoint Item = (ShapePoint)Points.ShapePointsData[i];

				if(i==0)
				{
					double val;
					rectPoint.Right = val = Item.Point.X;
					rectPoint.Left = val;
					rectPoint.Bottom = val = Item.Point.Y;
					rectPoint.Top = val;
				}
				else
				{
					rectPoint.MergeClient(Item.Point.X,Item.Point.Y);
				}
			}
			Shape.SetBoundingBox(rectPoint);
			Shape.SetShapePoints(Points);
			Points		= null;

			// Shapeファイル生成
			try
			{
				// Writes the .shp under the base name and then the matching .DBF; any exception
				// shows a message box and returns -1.
				Shape.WriteShapeFile(strShapePath);

				string strWriteString = System.IO.Path.Combine(this.ToFolder, "ROSN_ANN.DBF");

				dBaseAttr.WriteDatabase(strWriteString);
			}
			catch(System.Exception e)
			{
				MessageBox.Show(e.Message, "Data_In_Out");
				return (-1);
			}

			if (Messaging != null)
			{
				aMessagerasm.Lebel = 2;
				aMessagerasm.MessageString = string.Format("{0}ファイルに出力終了", strShapePath);
				Messaging(this, aMessagerasm);
			}

			return (nReturn);
		}
		#endregion

		#region Shapeファイルの属性フィールド情報を設定します。
		/// <summary>
		/// Shapeファイルの属性フィールド情報を設定します。
		/// </summary>
		/// <returns>dBase操作クラス</returns>
		private	dBaseCtrl.CdBase SetDBaseFields()
		{
			// Every export method calls this once and fills a table created from the returned
			// object.
			dBaseCtrl.CdBase	script	= null;

			//道路リンク区分
			string	strEL	= String.Format("EL");
			//2.3.2 注記文字列
			string	strzNAME	= String.Format("ZNAME");
			//2.3.3 注記範囲   
			string	strxMAX		= String.Format("XMAX");
			string	stryMAX		= String.Format("YMAX");
			string	strxMIN		= String.Format("XMIN");
			string	stryMIN		= String.Format("YMIN");
			//2.3.5 地物縮尺レベル
			string	strLTP		= String.Format("LTP");
			//2.3.6 表示メッシュレベル
			string	strLAY		= String.Format("LAY");
			//2.3.7 角度
			string	strANG		= String.Format("ANG");
			//2.3.8 指示点座標フラグ
			string	strPOINT		= String.Format("POINT");

			//3 道路リンク用フィールド
			//3.1 路線名
			string	strROSEN_N		= String.Format("ROSEN_N");
			//3.2 ガイド路線名   
			string	strGAIRO_N		= String.Format("GAIRO_F");
			//3.3 路線コード   
			string	strROSEN_K		= String.Format("ROSEN_K");
			//3.4 路線系統
			string	strYOUTO	= String.Format("YOUTO");


			//4 分岐点用フィールド
			//4.1 分岐点区分
			string	strJITEN_K	= String.Format("JITEN_K");
			//4.2 分岐点路線名１
			string	strJITEN_1	= String.Format("JITEN_1");
			//4.3 分岐点路線コード１
			string	strROSEN_K_J1	= String.Format("ROSEN_K_J1");
			//4.4 分岐点路線名２
			string	strJITEN_2	= String.Format("JITEN_2");
			//4.5 分岐点路線コード２
			string	strROSEN_K_J2	= String.Format("ROSEN_K_J2");
			//4.6 分岐点路線名３
			string	strJITEN_3	= String.Format("JITEN_3");
			//4.7 分岐点路線コード３
			string	strROSEN_K_J3	= String.Format("ROSEN_K_J3");

			//5 道路界用フィールド
			//5.1 上位
			string	strJYOU		= String.Format("JYOU");
			//5.2 隔層形態
			string	strKAKUSA_A	= String.Format("KAKUSA_A");
			//5.3 路線名管理
			string	strROSEN_N_K	= String.Format("ROSEN_NK");
			//5.4 隔層形態管理
			string	strKAKUSA_T	= String.Format("KAKUSA_T");

			// Column order follows the order of the AddField calls. Every column, including the
			// XMAX to YMIN range and ANG, is dBase character type 'C' with the given width and
			// zero decimals.
			script = new dBaseCtrl.CdBase();
			script.AddField(new dBaseCtrl.CFieldInfo(strEL, 'C', 31, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(strzNAME, 'C', 31, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(strxMAX, 'C', 20, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(stryMAX, 'C', 20, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(strxMIN, 'C', 20, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(stryMIN, 'C', 20, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(strLTP, 'C', 3, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(strLAY, 'C', 3, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(strANG, 'C', 10, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(strPOINT, 'C', 1, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(strROSEN_N, 'C', 25, 0));
			// The column is named GAIRO_F even though the variable is strGAIRO_N; the string is
			// what appears in the file.
			script.AddField(new dBaseCtrl.CFieldInfo(strGAIRO_N, 'C', 1, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(strROSEN_K, 'C', 10, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(strYOUTO, 'C', 3, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(strJITEN_K, 'C', 1, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(strJITEN_1, 'C', 5, 0));
			// ROSEN_K_J1 and the other J columns are ten characters long, the most a dBase field
			// name can hold.
			script.AddField(new dBaseCtrl.CFieldInfo(strROSEN_K_J1, 'C', 10, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(strJITEN_2, 'C', 5, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(strROSEN_K_J2, 'C', 10, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(strJITEN_3, 'C', 5, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(strROSEN_K_J3, 'C', 10, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(strJYOU, 'C', 25, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(strKAKUSA_A, 'C', 10, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(strROSEN_N_K, 'C', 10, 0));
			script.AddField(new dBaseCtrl.CFieldInfo(strKAKUSA_T, 'C', 10, 0));


			// 25 fields in all. Each call builds a new CdBase, so separate exports never share a
			// schema object.
			return (script);
		}
		#endregion

		#region データベースセット系
		/// <summary>
		/// 道路リンクレイヤーから該当する市区町村の道路リンク一覧を抽出する
		/// </summary>
		/// <param name="strLayer">レイヤーデータベース</param>
		/// <returns>道路リンクテーブル</returns>
		private	DataTable	OpenLine(string strLayer, int nCityCode)
		{
			OleDbConnection		cn = null;
			OleDbDataAdapter	da = null;
			DataTable			dt;
			string		strSQL = null;

			try
			{
				// Creating the connection does not open it. OleDbDataAdapter.Fill opens a closed
				// connection itself and closes it again afterwards, so no explicit Open is needed.
				cn = new OleDbConnection(strLayer);
			}
			catch(System.Exception e)
			{
				throw (e);
			}

			da = new OleDbDataAdapter();

			// SQL文作成
			strSQL = string.Format("SELECT RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, PTCOUNT, NARROWTYPE1, NARROWTYPE2 FROM LINE{0} WHERE FLGDRAW={1}", (int)DataType.ROAD_LINE, nCityCode);
			dt = new DataTable();
			da.SelectCommand = cn.CreateCommand();
			da.SelectCommand.CommandText = strSQL;
			try
			{
				// On failure the adapter is disposed and the connection closed before the
				// exception goes back to the export method, whose try block does not cover the
				// loading.
				da.Fill(dt);
			}
			catch(System.Exception e)
			{
				da.Dispose();
				cn.Close();
				throw(e);
			}

			da.Dispose();

			cn.Close();
			
			return (dt);
		}

		/// <summary>
		/// 道路リンクレイヤーから該当する市区町村の道路リンクポイント一覧を抽出する
		/// </summary>
		/// <param name="strLayer">レイヤーデータベース</param>
		/// <returns>道路リンクポイントテーブル</returns>
		private	DataTable	OpenLinePt(string strLayer, int nCityCode)
		{
			OleDbConnection		cn = null;
			OleDbDataAdapter	da = null;
			DataTable			dt;
			string		strSQL = null;

			try
			{
				cn = new OleDbConnection(strLayer);
			}
			catch(System.Exception e)
			{
				throw (e);
			}

			da = new OleDbDataAdapter();

			// SQL文作成
			strSQL = string.Format("SELECT LINE{0}_PT.* FROM LINE{1}_PT INNER JOIN LINE{2} ON LINE{3}_PT.CODE = LINE{4}.LINKCODE WHERE (((LINE{5}.FLGDRAW)={6}));", (int)DataType.ROAD_LINE, (int)DataType.ROAD_LINE, (int)DataType.ROAD_LINE, (int)DataType.ROAD_LINE, (int)DataType.ROAD_LINE, (int)DataType.ROAD_LINE, nCityCode);
			dt = new DataTable();
			da.SelectCommand = cn.CreateCommand();
			da.SelectCommand.CommandText = strSQL;
			try
			{
				// Same failure handling as OpenLine: the adapter is disposed and the connection
				// closed, then the exception is rethrown.
				da.Fill(dt);
			}
			catch(System.Exception e)
			{
				da.Dispose();
				cn.Close();
				throw(e);
			}

			da.Dispose();

			cn.Close();
			
			return (dt);
		}

		/// <summary>
		/// 道路注記テーブルから該当する市区町村の注記一覧を抽出する
		/// </summary>
		/// <param name="strLayer">レイヤーデータベース</param>
		/// <returns>注記テーブル</returns>
		private	DataTable	OpenText(string strLayer, int nCityCode)
		{
			OleDbConnection		cn = null;
			OleDbDataAdapter	da = null;
			DataTable			dt;
			string		strSQL = null;

			try
			{
				cn = new OleDbConnection(strLayer);
			}
			catch(System.Exception e)
			{
				throw (e);
			}

			da = new OleDbDataAdapter();

			// SQL文作成
			strSQL = string.Format("SELECT RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, PTX2, PTY2, NORIENTATION FROM TEXT{0} WHERE FLGDRAW={1}", (int)DataType.ROAD_LINE, nCityCode);
			dt = new DataTable();
			da.SelectCommand = cn.CreateCommand();
			da.SelectCommand.CommandText = strSQL;
			try
			{
				// A failed fill disposes the adapter, closes the connection and rethrows, so the
				// calling text export ends with that exception.
				da.Fill(dt);
			}
			catch(System.Exception e)
			{
				da.Dispose();
				cn.Close();
				throw(e);
			}

			da.Dispose();

			cn.Close();
			
			return (dt);
		}

		#endregion
	}
}
