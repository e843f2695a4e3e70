/*
 * Converts route data from two shapefiles in ToFolder into map records written through ADO.
 * ConvertRosenLine reads polylines from ROSN_LIN.SHP and converts each point with HEIMENtoXY and
 * ReConvertMap. It marks a part's end as an arrow when a symbol in rss under the same ROSEN_N name
 * lies on that end, writes one LINE14 row plus LINE14_PT point rows per part, and files a CElement
 * under the name in rosenDefs. ConvertRosenText reads points from ROSN_ANN.SHP, measures and
 * rotates each label and writes TEXT14 rows, adding elements only to names the line pass already
 * put in rosenDefs, so it must run after ConvertRosenLine. Both report through Messaging and
 * Progressing, and both draw new link codes from the counters m_nLineLinkCode and m_nTextLinkCode.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Data;
using MapShape;

using ADODB;
namespace Data_In_Out
{
	/// <summary>
	/// CRosen の概要の説明です。
	/// </summary>
	public partial class CRosen
	{
		/// <summary>
		/// コンバートローゼン地図
		/// </summary>
		/// <param name="rss"></param>
		/// <param name="rosenDefs"></param>
		/// <returns></returns>
		private int ConvertRosenLine(CRosenSyms rss, CRosenDefs rosenDefs)
		{
			// Returns -1 when the shapefile is missing, cannot be opened, fails CheckDB or is not
			// a polyline file; otherwise returns progress, which counts shapes beyond the
			// attribute table plus shapes that were converted, so shapes skipped for a bad name or
			// a null shape are not counted.
			int    x = 0, y = 0, cx = 0, cy = 0;
			string filename = "";
			string sCityCode = null;
			int	    i, j, k = 0;
			int		ii, jj;
			string  ss;
			CRosenData rosendata = null;
			CElement   element   = null;
			ArrayList  rossym    = null;
			ActiveMap.Map.MapObject.CAMObject aMObj = null;
			ActiveMap.Map.MapObject.CULine    lObj=null;
			int		   line_count;
			double     ox=0d,oy=0d,ex=0d,ey=0d;
			int		   pos;
			int		   start_del_index,end_del_index;
			
			ActiveMap.Map.MapObject.CIRect Rect     = null;
			string name = "";
			//
			// arrow
			// 
			MapShape.AmShape       ams = new MapShape.AmShape();
			MapShape.ShapePolyLines lineS = null;
			MapShape.ShapePolyLine  lineP = null;
			MapShape.DPoint			lineD = null;
			MapShape.PartsPoints   lineT = null;
			System.Data.DataTable   table = null;

			string szUsedConStr = null;
			string szAttConStr = null;
			string sDbPath;
			string sAttPath;
			
			
			
			object[] types,values;
			object[] types_pt,values_pt;
			ActiveMap.Map.MapObject.CVertices			vertices = null;
			ActiveMap.Map.MapObject.CMapConvert         mapConvert = new ActiveMap.Map.MapObject.CMapConvert();
			
			ConnectionClass conn = null;
			RecordsetClass  rs = null;
			RecordsetClass  rs_pt = null;
			
			int				progress = 0;
			short           ZahyouKei = 0;
			int				iHaikeiType= 0;
			object			mask = 0;
			
			ProgressEventArgs eventArgument = null;
			MessageEventArgs messageArgument = null;
			string sBuffer = null;
			
			if (Messaging != null) messageArgument = new MessageEventArgs();
			
			sCityCode = string.Format("{0:00000}",m_nCityCode);
			
			// The file is looked for only in ToFolder under a fixed name, and a missing file is
			// reported at level 3 before any database is opened.
			filename = System.IO.Path.Combine(ToFolder, "ROSN_LIN.SHP");
			if (!File.Exists(filename))
			{
				if (Messaging != null)
				{
					messageArgument.Lebel = 3;
					messageArgument.MessageString = string.Format("{0}ファイルが存在しません。" ,filename);
					Messaging(this,messageArgument);						
				}
				return -1;
			}
			if (Messaging != null)
			{
				messageArgument.Lebel = 3;
				messageArgument.MessageString = string.Format("{0} ファイル 読み込み中．．．" ,filename);
				Messaging(this,messageArgument);				
			}


            // Obtained once per call and passed to every HEIMENtoXY conversion below.
            ZahyouKei = m_DataCommon.GetZahyokei (m_DataCommon.GetRsnConStr (), CityCode);

            
            
			
			try
			{
				ams.OpenShapeFile(filename);
			}
			catch(Exception err)
			{
				return -1;
			}
			
			//値なし
			try
			{
				table = ams.ShapeDb;
			}
			catch (Exception err)
			{
				return -1;
			}
			
			// The attribute table must pass CheckDB before any record is written.
			if (!CheckDB(table)) 
			{
				return -1;
			}
			
			// Type 3 is the shapefile code for polylines; any other type ends the conversion with
			// -1.
			if (ams.ShapeType != 3)
			{
				return -1;
			}
			
			lineS = ams.ShapePolyLines;
			// Rows are written to the database at the layer path for m_nCityCode.
			szUsedConStr = m_DataCommon.GetConnectStr(sDbPath = m_DataCommon.GetLayerPath(m_nCityCode));
			szAttConStr  = m_DataCommon.GetConnectStr(sAttPath = m_DataCommon.GetAttPath(m_nCityCode));
			
			conn=new ConnectionClass();
			conn.Open(szUsedConStr,null,null,0);
			
			rs=new RecordsetClass();
			// WHERE 1=2 returns no rows, so the recordset supplies the column list and an empty
			// set to append to; with batch optimistic locking rows reach the database on
			// UpdateBatch.
			rs.Open("SELECT * FROM LINE14 WHERE 1=2;" ,conn, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockBatchOptimistic,-1);
			
			rs_pt=new RecordsetClass();
			rs_pt.Open("SELECT * FROM LINE14_PT WHERE 1=2;",conn, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockBatchOptimistic,-1);
			
			
						
			if (Progressing != null) 
			{
				eventArgument= new ProgressEventArgs();
				eventArgument.RecordCount = lineS.ShapePolyLinesData.Count;
				eventArgument.Record = 0;
			}
			
			// Column names are collected in table order, and values is indexed the same way, so
			// values[n] lands in the nth column of LINE14.
			types = new object[rs.Fields.Count];
			values = new object[rs.Fields.Count];
			for(i=0;i<rs.Fields.Count;i++)
			{
				types[i] = rs.Fields[i].Name;
			}
								
			types_pt = new object[rs_pt.Fields.Count];
			values_pt = new object[rs_pt.Fields.Count];
			for(i=0;i<rs_pt.Fields.Count;i++)
			{
				types_pt[i] = rs_pt.Fields[i].Name;
			}
			
			
			// Shape k is paired with attribute row k; shapes that have no row are only counted
			// toward progress.
			for (k=0; k<lineS.ShapePolyLinesData.Count; k++) // バイナリ内、ポリライン・・・
			{
				// Lets the window process events during a long import.
				Application.DoEvents();
				if (k >= table.Rows.Count)
				{
					progress++;
					if (Progressing != null) 
					{
						eventArgument.Record = progress;
						Progressing(this,eventArgument);						
					}
					continue;
				}
				// The cast fails for a null or non-string field; the record is then logged to
				// m_LogBuffer with its 1-based record number and bound fields and skipped, and the
				// log is written out by ImportLog at the end.
				try
				{
                    name = (string)table.Rows[k]["ROSEN_N"];
				}
				catch (Exception err)
				{
					sBuffer = string.Format("DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[ROSEN_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]\n" ,
											k+1,
											table.Rows[k]["EL"],
											table.Rows[k]["XMAX"],
											table.Rows[k]["YMAX"],
											table.Rows[k]["XMIN"],
											table.Rows[k]["YMIN"],
											table.Rows[k]["LTP"],
											table.Rows[k]["LAY"]);
					m_LogBuffer.Append(sBuffer);
					continue;
				}
				// NullCheck runs before Trim so a whitespace-only name is logged and skipped the
				// same way as a bad field.
				name  = CTool.NullCheck(name);
  
				name  = name.Trim();
				if (name.Equals ("") || (name == null))
				{
					sBuffer = string.Format("DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[ROSEN_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]\n" ,
											k+1,
											table.Rows[k]["EL"],
											table.Rows[k]["XMAX"],
											table.Rows[k]["YMAX"],
											table.Rows[k]["XMIN"],
											table.Rows[k]["YMIN"],
											table.Rows[k]["LTP"],
											table.Rows[k]["LAY"]);
					m_LogBuffer.Append(sBuffer);

					continue;
				}
		
				lineP = (ShapePolyLine)lineS.ShapePolyLinesData[k];

				// Shape type 0 is the shapefile null shape, which is skipped without a log entry.
				if (lineP.ShapeType == 0)
				{
    				continue;
				}
				
				// Entries are keyed by the trimmed name, so several shapes with the same name add
				// their elements to one CRosenData.
				rosendata = (CRosenData)rosenDefs[name];
				if (rosendata == null)
				{
    				rosendata = new CRosenData();  
				}
				// リンク・リンク
				line_count = lineP.Parts.Count;
				
				// Each part of the polyline becomes its own CULine, database row and element.
				for (i=0; i<line_count; i++) //　リンクの線の数・・・・
				{
					// rossym first holds the part list to take part i from, then is reused for the
					// symbol list stored in rss under this name.
					rossym    = lineP.Parts;
					aMObj      = new ActiveMap.Map.MapObject.CAMObject();
					
					lineT= (MapShape.PartsPoints)rossym[i];
					
					lObj    = new ActiveMap.Map.MapObject.CULine();
					rossym = (ArrayList)rss[name];
					// With no symbols for the name both ends are marked UNDEFENEDEND; otherwise
					// they keep the CULine default until an end matches a symbol.
					if (rossym == null) 
					{
						lObj.StartArrowType = ActiveMap.Map.MapObject.ArrowTypeEnum.UNDEFENEDEND;
						lObj.EndArrowType = ActiveMap.Map.MapObject.ArrowTypeEnum.UNDEFENEDEND;
					}
					for (j=0; j<lineT.PartsData.Count; j++) // リンクの線の座標の個別数
					{
						lineD	= (MapShape.DPoint)lineT.PartsData[j];

						// Each point is converted with HEIMENtoXY using ZahyouKei, then with
						// ReConvertMap, and the result is appended to the line in order.
						ActiveMap.Map.MapObject.CMapCalc.HEIMENtoXY(lineD.X, lineD.Y, ZahyouKei, ref x, ref y);
						mapConvert.ReConvertMap(x, y, ref cx, ref cy);
						
						lObj.Vertices.Add(cx,cy);
						
						// Only the first and last points are matched against symbols; a part with
						// a single point gets only the start check.
						if (j == 0)
						{
							// The symbol's X is compared with the point's Y and the symbol's Y
							// with the point's X.
							ox = lineD.Y;
							ey = lineD.X;
							if (rossym != null) 
							{ 
								start_del_index = -1;
								pos = 0;
								// The search stops at the first symbol that matches exactly or for
								// which CTool.YasenRenge returns true with 2d; that symbol gets
								// UseFlg and is removed, so each symbol marks at most one end.
								for (IEnumerator enumerator = rossym.GetEnumerator();enumerator.MoveNext();)
								{
									CRosenSym rss1 = (CRosenSym)enumerator.Current;
									if (rss1.X == ox && rss1.Y == ey) 
									{
										lObj.StartArrowType = ActiveMap.Map.MapObject.ArrowTypeEnum.CLOSEDARROW;
										rss1.UseFlg = true;
										start_del_index = pos;
										break;
									}
									if (CTool.YasenRenge(rss1.X, rss1.Y, ox, ey, 2d))
									{
										lObj.StartArrowType = ActiveMap.Map.MapObject.ArrowTypeEnum.CLOSEDARROW;
										rss1.UseFlg = true;
										start_del_index = pos;
										break;
									}
									pos++;
								}
								if (start_del_index >= 0)
								{
									rossym.RemoveAt(start_del_index);
								}
								// Once every symbol of the name is used, the name leaves rss, and
								// later parts of this name find no list and get UNDEFENEDEND at
								// both ends.
								if (rossym.Count == 0)
								{
									rss.Remove(name);
									rossym = null;
								}
							}
						}
						else if (j == lineT.PartsData.Count-1)
						{
    						// Same matching as the start point, using ex for the point's X and
    						// setting the end arrow.
    						ox = lineD.Y;
							ex = lineD.X;
							if (rossym != null) 
							{
								end_del_index = -1;
								pos = 0;
								for (IEnumerator enumerator = rossym.GetEnumerator();enumerator.MoveNext();) 
								{
									CRosenSym rss1 = (CRosenSym)enumerator.Current;

									if (rss1.X == ox && rss1.Y == ex) 
									{
										lObj.EndArrowType = ActiveMap.Map.MapObject.ArrowTypeEnum.CLOSEDARROW;
										rss1.UseFlg = true;
										end_del_index = pos;
										break;
									}
									if (CTool.YasenRenge(rss1.X, rss1.Y, ox, ex, 2d))
									{
										lObj.EndArrowType = ActiveMap.Map.MapObject.ArrowTypeEnum.CLOSEDARROW;
										rss1.UseFlg = true;
										end_del_index = pos;
										break;
									}
									pos++;
								}
								if (end_del_index >= 0) 
								{
									rossym.RemoveAt(end_del_index);
								}
								if (rossym.Count == 0)
								{
									rss.Remove(name);
									rossym = null;
								}
							}
						}
					}
    				
					// Every part gets the same style: layer 14, opaque blue, solid, width 3, arrow
					// size 16, with CityCode in Flag.
					lObj.LayerNo = 14;
					lObj.BorderColor = System.Drawing.Color.FromArgb(255, 0, 0, 255);
					lObj.BorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.SOLID;
					lObj.BorderWidth = 3;
					lObj.Flag = CityCode;
					lObj.ArrowSize = 16;
                    


					// Bounding box of the converted vertices, with Top and Bottom swapped before
					// it is stored; j is free as a temporary because the vertex loop is done.
					Rect = CTool.GetPointRect(lObj.Vertices);
					
					j = Rect.Top;
					Rect.Top = Rect.Bottom;
					Rect.Bottom = j;
					
					Rect.CopyTo(aMObj.Rect);
					// The new code keys the LINE14 row, its LINE14_PT rows and the CElement, and
					// it keeps counting across calls because it is a field.
					m_nLineLinkCode++;

					try
					{
						// Positions must follow the LINE14 column order; the last four columns are
						// filled with zeros and an empty string.
						values[0] = Rect.Left;
						values[1] = Rect.Top;
						values[2] = Rect.Right;
						values[3] = Rect.Bottom;
						values[4] = m_nLineLinkCode;
						values[5] = lObj.Vertices.Count;
						values[6] = lObj.BorderColorInt;
						values[7] = (int)lObj.BorderStyle;
						values[8] = lObj.BorderWidth;
						values[9] = (int)lObj.StartArrowType;
						values[10] = (int)lObj.EndArrowType;
						values[11] = lObj.ArrowSize;
						values[12] = lObj.Flag;
						values[13] = 0;
						values[14] = 0;
						values[15] = 0;
						values[16] = "";
						// Each row is written at once; a database error leaves the method as an
						// exception and ends the conversion.
						rs.AddNew(types,values);
						rs.UpdateBatch(AffectEnum.adAffectAll);
					}
					catch(Exception er)
					{
						throw er;
					}
                    
					// Vertices are stored ten per LINE14_PT row, with ii as the row sequence and
					// indices ii*10+1 to ii*10+10; for 23 vertices this writes full rows 0 and 1.
					for (ii=0;ii<lObj.Vertices.Count/10;ii++)
					{
						try
						{
							values_pt[0] = m_nLineLinkCode;
							values_pt[1] = ii;
							values_pt[2] = lObj.Vertices[ii*10+1].X;
							values_pt[3] = lObj.Vertices[ii*10+1].Y;
							values_pt[4] = lObj.Vertices[ii*10+2].X;
							values_pt[5] = lObj.Vertices[ii*10+2].Y;
							values_pt[6] = lObj.Vertices[ii*10+3].X;
							values_pt[7] = lObj.Vertices[ii*10+3].Y;
							values_pt[8] = lObj.Vertices[ii*10+4].X;
							values_pt[9] = lObj.Vertices[ii*10+4].Y;
							values_pt[10] = lObj.Vertices[ii*10+5].X;
							values_pt[11] = lObj.Vertices[ii*10+5].Y;
							values_pt[12] = lObj.Vertices[ii*10+6].X;
							values_pt[13] = lObj.Vertices[ii*10+6].Y;
							values_pt[14] = lObj.Vertices[ii*10+7].X;
							values_pt[15] = lObj.Vertices[ii*10+7].Y;
							values_pt[16] = lObj.Vertices[ii*10+8].X;
							values_pt[17] = lObj.Vertices[ii*10+8].Y;
							values_pt[18] = lObj.Vertices[ii*10+9].X;
							values_pt[19] = lObj.Vertices[ii*10+9].Y;
							values_pt[20] = lObj.Vertices[ii*10+10].X;
							values_pt[21] = lObj.Vertices[ii*10+10].Y;

                            rs_pt.AddNew(types_pt, values_pt);
							rs_pt.UpdateBatch(AffectEnum.adAffectAll);
						}
						catch(Exception er)
						{
                            throw er;
						}
						
					}
					// For 23 vertices, 23 % 10 = 3 and ii is left at 2 by the loop above, so a row
					// with sequence 2 holds vertices 21 to 23 in slots 1 to 3 and zeros in the
					// rest; a count of exactly 20 writes no such row.
					if (lObj.Vertices.Count%10 != 0)//some are not over 10 points
					{
						// Ten (0,0) entries are added first so that every slot the row writes has
						// a value and unused ones are written as zero.
						vertices = new ActiveMap.Map.MapObject.CVertices();
						for (jj=0;jj<10;jj++)
							vertices.Add(0,0);
						for (jj=0;jj<lObj.Vertices.Count%10;jj++)
						{
							vertices[jj+1].X = lObj.Vertices[(ii)*10+jj+1].X;
							vertices[jj+1].Y = lObj.Vertices[(ii)*10+jj+1].Y;
						}
						try
						{
							values_pt[0] = m_nLineLinkCode;
							values_pt[1] = ii;
							values_pt[2] = vertices[1].X;
							values_pt[3] = vertices[1].Y;
							values_pt[4] = vertices[2].X;
							values_pt[5] = vertices[2].Y;
							values_pt[6] = vertices[3].X;
							values_pt[7] = vertices[3].Y;
							values_pt[8] = vertices[4].X;
							values_pt[9] = vertices[4].Y;
							values_pt[10] = vertices[5].X;
							values_pt[11] = vertices[5].Y;
							values_pt[12] = vertices[6].X;
							values_pt[13] = vertices[6].Y;
							values_pt[14] = vertices[7].X;
							values_pt[15] = vertices[7].Y;
							values_pt[16] = vertices[8].X;
							values_pt[17] = vertices[8].Y;
							values_pt[18] = vertices[9].X;
							values_pt[19] = vertices[9].Y;
							values_pt[20] = vertices[10].X;
							values_pt[21] = vertices[10].Y;
							rs_pt.AddNew(types_pt,values_pt);
							rs_pt.UpdateBatch(AffectEnum.adAffectAll);
						}
						catch(Exception er)
						{
							throw er;
						}
						vertices = null;
					}
					
					// The element ties this part's link code, type and rectangle to the route
					// entry.
					element = new CElement();
					element.LINKCODE = m_nLineLinkCode;
					element.Type = ActiveMap.Map.MapObject.UFigureType.LINE;
					aMObj.Rect.CopyTo(element.Rect);
					rosendata.Elements.Add(element);
					element = null;
					aMObj   = null;
					lObj    = null;
				}	// for()リンクの線の数まで・・・・
				// Attributes from row k are set after all parts, then the entry is stored, which
				// adds it when it was new.
				rosendata.SetData(table,k,CityCode);
                rosenDefs[name] = rosendata;
				rosendata = null;
				
				
				progress++;
				if (Progressing != null) 
				{
					eventArgument.Record = progress;
					Progressing(this,eventArgument);						
				}
			}	// for()バイナリ内、ポリライン・・・まで・・
			//k=ﾘﾝｸ数

			if (Messaging != null) 
			{
				messageArgument.Lebel = 2;
				messageArgument.MessageString = string.Format("{0} ファイル 読み込み終了" ,filename);
				Messaging(this,messageArgument);						
			}

			// The recordsets and the connection are closed only when the loop completes, and the
			// collected log is then passed to ImportLog.
			rs.Close();
			rs = null;

			rs_pt.Close();
			rs_pt = null;

			conn.Close();
			conn = null;

			ImportLog();
			return progress;
		}
		/// <summary>
		/// コンバート　ローゼン文字
		/// </summary>
		/// <param name="rss"></param>
		/// <param name="rosenDefs"></param>
		/// <returns></returns>
		private int ConvertRosenText(CRosenSyms rss, CRosenDefs rosenDefs)
		{
			// Returns -1 when the file is missing, the table cannot be read or the file is not a
			// point file; an error opening the shapefile is thrown to the caller, and the return
			// value counts shapes beyond the table plus labels written.
			int x = 0, y = 0, cx = 0, cy = 0;
			double kx = 0, ky = 0;
			string filename = "";
			string sCityCode = null;
			int	    i,j,k = 0,l;
			CRosenData   rosendata = null;
			CElement     element   = null;
			ArrayList    rossym    = null;
			MapShape.AmShape       am = new MapShape.AmShape();
			MapShape.ShapePoints    textS = null;
			MapShape.ShapePoint     textP = null;
			System.Data.DataTable   table = null;
			string                  name;
			ActiveMap.Map.MapObject.CIRect Rect     = null;
			ActiveMap.Map.MapObject.CVertices texts  = null;
			ActiveMap.Map.MapObject.CMapConvert mapConvert = new ActiveMap.Map.MapObject.CMapConvert();
			System.Drawing.Font			font = null;
			System.Drawing.FontStyle    fnStyle = FontStyle.Regular;
			// The font name and fSize of 30 are stored in each TEXT14 row, while text is measured
			// at sSize, 25 pixels.
			string		  fFName = "ＭＳ ゴシック";
			int			  fSize = 30;
			int			  DrawAngle;
			int			  sSize = 25;
			System.Drawing.StringFormat format = new System.Drawing.StringFormat();

			SizeF             sizef;
			// Used only to measure label text and disposed at the end of the method.
			Graphics graphics = m_wfc.CreateGraphics();
			
			double dWKAngle;
			
			short ZahyouKei;
			
			string attPath=null, layPath=null;
			string szUsedConStr = null;
			string szAttConStr = null;
			ConnectionClass conn = null;
			RecordsetClass  rs = null;
			
			object[] types,values;
			
			int		progress = 0;
			
			object           mask=0;
			
			ProgressEventArgs eventArgument = null;
			MessageEventArgs messageArgument = null;
			string sBuffer = null;
            
			if (Messaging != null)
				messageArgument = new MessageEventArgs();
            
			sCityCode = string.Format("{0:00000}",m_nCityCode);
			filename = System.IO.Path.Combine(ToFolder, "ROSN_ANN.SHP");
			if (!File.Exists(filename))
			{
				if (Messaging != null)
				{
					messageArgument.Lebel = 3;
					messageArgument.MessageString = string.Format("{0}ファイルが存在しません。" ,filename);
					Messaging(this,messageArgument);						
				}
				return -1;
			}
			if (Messaging != null)
			{
				messageArgument.Lebel = 3;
				messageArgument.MessageString = string.Format("{0} ファイル 読み込み中．．．" ,filename);
				Messaging(this,messageArgument);				
			}


			ZahyouKei = m_DataCommon.GetZahyokei(m_DataCommon.GetRsnConStr(), CityCode); 

            
			try
			{
				am.OpenShapeFile(filename);
			}
			catch (Exception err)
			{
				throw err;
			}
			//値なし
			try
			{
				table = am.ShapeDb;
			}
			catch (Exception err)
			{
				return -1;
			}

			// Type 1 is the shapefile code for points.
			if (am.ShapeType != 1)
			{
				return -1;
			}
			
			textS = am.ShapePoints;
			layPath=m_DataCommon.GetLayerPath(m_nCityCode);
			attPath=m_DataCommon.GetAttPath(m_nCityCode);
      
			szUsedConStr = m_DataCommon.GetConnectStr(layPath);
			szAttConStr  = m_DataCommon.GetConnectStr(attPath);
			
			conn=new ConnectionClass();
			conn.Open(szUsedConStr,null,null,0);
			
			rs=new RecordsetClass();
			rs.Open("SELECT * FROM TEXT14 WHERE 1=2;",conn, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockBatchOptimistic,-1);
						
			types = new object[rs.Fields.Count];
			values = new object[rs.Fields.Count];
			for(i=0;i<rs.Fields.Count;i++)
			{
				types[i] = rs.Fields[i].Name;
			}
			
			
			
			
			if (Progressing != null) 
			{
				eventArgument= new ProgressEventArgs();
				eventArgument.RecordCount = textS.ShapePointsData.Count;
				eventArgument.Record = 0;
			}
			
			// ToWin32 packs colours as 0x00BBGGRR, so black becomes 0 and white 16777215.
			int	mojiForeColor = ColorTranslator.ToWin32(Color.FromArgb(255, 0, 0, 0));
			int	mojiBackColor = ColorTranslator.ToWin32(Color.FromArgb(255, 255, 255, 255));
			
			for (l=0; l<textS.ShapePointsData.Count; l++)
			{
				Application.DoEvents();

				if (l >= table.Rows.Count)
				{
					progress++;
					if (Progressing != null) 
					{
						eventArgument.Record = progress;
						Progressing(this,eventArgument);						
					}
					continue;
				}
				// Unlike the line pass, names that cannot be read are skipped without a log entry.
				try
				{
                	name = (string)table.Rows[l]["ROSEN_N"];
				}
				catch (Exception err)
				{
					continue;
				}
				name  = CTool.NullCheck(name);
				
				name = name.Trim();
				if (name.Equals(""))
				{
					continue;
				}
				
				textP = (ShapePoint)textS.ShapePointsData[l];

				if (textP.ShapeType == 0)
				{
    				continue;
				}
				// Only names already in rosenDefs get labels; labels for names without a converted
				// line are dropped and not counted in progress.
				rosendata = (CRosenData)rosenDefs[name];
				if (rosendata == null)
				{
    				continue;
				}
	
				// Same two-step conversion as the line points.
				ActiveMap.Map.MapObject.CMapCalc.HEIMENtoXY(textP.Point.X, textP.Point.Y, ZahyouKei, ref x, ref y); 
				mapConvert.ReConvertMap(x, y, ref cx, ref cy);
	
				// An empty or unparsable ANG value gives an angle of 0.
				string s15 = (string)table.Rows[l]["ANG"];
				s15 = CTool.NullCheck(s15);
				s15 = s15.Trim();
				if (s15.Length <= 0)
				{
					dWKAngle=0;
				} else {
					try
					{
						dWKAngle=System.Convert.ToDouble(s15);
					} 
					catch(Exception er)
					{
						dWKAngle=0;
					}
				}
				
				// Stored in tenths and truncated, so 12.34 becomes 123.
				DrawAngle = (int)(dWKAngle*10);
    			
				// An empty POINT value defaults to 5; a non-numeric value makes ToInt16 throw,
				// which is not caught here.
				string s16 = (string)table.Rows[l]["POINT"];
				s16 = CTool.NullCheck(s16);
				s16 = s16.Trim();
				short moji_vector;
				if (s16.Length <= 0)
				{
					moji_vector = 5;
				} else {
					moji_vector = System.Convert.ToInt16(s16);
				}
				// A new font object is created for every label.
				font = new Font(fFName,sSize,fnStyle,GraphicsUnit.Pixel);
				sizef = graphics.MeasureString(name,font,new Point(0, 0), format);
				// GetHosei gives the scale factors at this position, and the pixel size is divided
				// by them: a width of 100 with kx 2 gives a box 50 units wide.
				ActiveMap.Map.MapObject.CMapCalc.GetHosei(new ActiveMap.Map.MapObject.CIVertex(cx,cy),ref kx,ref ky);
				Rect = new ActiveMap.Map.MapObject.CIRect();
				Rect.Top = cy;
				Rect.Left = cx;
				Rect.Right = cx + (int)(sizef.Width / kx);
				Rect.Bottom = cy + (int)(sizef.Height / ky);

				// AnglePoly turns the box by the angle around the POINT anchor; its bounding box
				// is taken and Top and Bottom are swapped as in the line pass.
				texts = CTool.AnglePoly(Rect,moji_vector,dWKAngle,kx,ky);
				Rect = CTool.GetPointRect(texts);
				j = Rect.Top;
				Rect.Top = Rect.Bottom;
				Rect.Bottom = j;
				
				m_nTextLinkCode++;

				try
				{

					// Corners 3, 2, 1 and 4 fill columns 7 to 14 in that order; column 15 takes
					// fSize, 20 DrawAngle, 21 the font name, 22 the label and 23 CityCode.
					values[0] = Rect.Left;
					values[1] = Rect.Top;
					values[2] = Rect.Right;
					values[3] = Rect.Bottom;
					values[4] = m_nTextLinkCode;
					values[5] = mojiForeColor;
					values[6] = mojiBackColor;
					values[7] = texts[3].X;
					values[8] = texts[3].Y;
					values[9] = texts[2].X;
					values[10] = texts[2].Y;
					values[11] = texts[1].X;
					values[12] = texts[1].Y;
					values[13] = texts[4].X;
					values[14] = texts[4].Y;
					values[15] = fSize;
					values[16] = 0;
					values[17] = 0;
					values[18] = 0;
					values[19] = 0;
					values[20] = DrawAngle;
					values[21] = fFName;
					values[22] = name;
					values[23] = CityCode;
					values[24] = 0;
					values[25] = 0;
					values[26] = 0;
					values[27] = "";
				   
					rs.AddNew(types,values);
					rs.UpdateBatch(AffectEnum.adAffectAll);
				}
				catch(Exception er)
				{
                    throw er;
				}
    			
				// Labels only add elements to the existing entry; SetData is not called for text.
				element = new CElement();
				element.LINKCODE = m_nTextLinkCode;
				element.Type = ActiveMap.Map.MapObject.UFigureType.TEXT;
				Rect.CopyTo(element.Rect);
				rosendata.Elements.Add(element);
				progress++;
				if (Progressing != null) 
				{
					eventArgument.Record = progress;
					Progressing(this,eventArgument);						
				}
			}
			if (Messaging != null) 
			{
				messageArgument.Lebel = 2;
				messageArgument.MessageString = string.Format("{0} ファイル 読み込み終了" ,filename);
				Messaging(this,messageArgument);						
			}

			// The recordset, the connection and the measuring Graphics are released only when the
			// loop completes.
			rs.Close();
			rs = null;

			conn.Close();
			conn = null;

			graphics.Dispose();

			return progress;
		}
		
	}
}
