/*
 * Converts route-price (路線価) line data between an ESRI shapefile, the map layer database and the
 * attribute database through ADO recordsets. ConvertRosenLine reads ROSN_LIN.SHP and writes each
 * polyline part as a LINE14 row plus LINE14_PT vertex rows. It collects the resulting elements per
 * route number in rosenDefs and uses up arrow symbols from rss as line endpoints match them.
 * MargeAttrData turns each collected route into GROUP14_EL member rows, a GROUP14 bounding-box row
 * and an M_ROSEN attribute row. The ShapeExport overloads run line, symbol and text export in that
 * order, and ExportRosenLine writes the ROSN_LIN shape and DBF files; the shared counters
 * m_nLineLinkCode and m_nGroupLinkCode are advanced across calls.
 */
using System;
using System.Data;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;

namespace Data_In_Out
{
	public partial class CRosen
	{
		/// <summary>
		/// 属性データをマージする
		/// </summary>
		private void MargeAttrData(CRosenDefs rosenDefs)
		{
			string strCode = null;
			string strPath = null;
			string strConnectionStr = null;
			string strAttPath = null;
			string strAttConnect = null;
			int i;
			int nType;
			byte nCellSizeID;
			int nCell;
			// Passed by ref to CMapCell.GetCellNo, which gives back the cell size it chose for
			// each element; the initial value is only a starting value.
			CellSize tmpCellSize = CellSize.Size10000;
			
			CIRect groupRect = new CIRect();
			CIRect tRect = new CIRect();
			CElement element = null;
			CMapConvert mapConvert = new CMapConvert();
			ArrayList al = null;
			ADODB.ConnectionClass cnCity = null;
			ADODB.ConnectionClass cnAtt = null;
			ADODB.RecordsetClass rsGroup = null;
			ADODB.RecordsetClass rsGroupEl = null;
			ADODB.RecordsetClass rsInRosen = null;
			object[] filds;
			object[] datas;
			object[] filds_txt;
			object[] datas_txt;
			object[] filds_inrosen;
			object[] datas_inrosen;
			int cnt = 0;
			MessageEventArgs be = null;
			ProgressEventArgs e = null;

			// Messaging and Progressing are optional callbacks. A null handler suppresses messages or progress
			// reports without error.
			if( Messaging != null ) be = new MessageEventArgs();

			// Level 3 opens the grouping phase; the closing message at the end reuses the same
			// args object with level 2.
			if( Messaging != null ){
				be.Lebel = 3;
				be.MessageString = string.Format("グループ化処理中．．．");
				Messaging( this,be );
			}
				
			//--- 町丁字Databaseパスの取得
			strCode= string.Format("{0:00000}",m_nCityCode);
			// The layer (map) database receives GROUP14 and GROUP14_EL; the attribute database
			// opened below receives M_ROSEN.
			strPath = m_DataCommon.GetLayerPath(m_nCityCode);
			strConnectionStr = m_DataCommon.GetConnectStr(strPath);

			//--- 属性Databaseパスの取得
			strAttPath  = m_DataCommon.GetAttPath(m_nCityCode);
			strAttConnect = m_DataCommon.GetConnectStr(strAttPath);
			
			//---- 属性Database
			try{
				// The catch rethrows unchanged, so a failed open reaches the caller with its
				// original stack.
				cnAtt = new ADODB.ConnectionClass();
				cnAtt.Open(strAttConnect,null,null,0);
			}catch(Exception){
				throw;
			}

			//--- 地図Database
			try{
				cnCity = new ADODB.ConnectionClass();
				cnCity.Open(strConnectionStr,null,null,0);
			}catch(Exception){
				throw;
			}

			//--- GroupReocordset
			rsGroup = new ADODB.RecordsetClass();
			// WHERE 1=2 returns no rows, so the recordset only carries the table schema; keyset
			// and batch-optimistic locking let rows be appended with AddNew and committed with
			// UpdateBatch.
			rsGroup.Open("SELECT * FROM GROUP14 WHERE 1=2;",cnCity,ADODB.CursorTypeEnum.adOpenKeyset,ADODB.LockTypeEnum.adLockBatchOptimistic,-1);
			//--- GroupElReocordset
			rsGroupEl = new ADODB.RecordsetClass();
			rsGroupEl.Open("SELECT * FROM GROUP14_EL WHERE 1=2;",cnCity,ADODB.CursorTypeEnum.adOpenKeyset,ADODB.LockTypeEnum.adLockBatchOptimistic,-1);
			//--- 路線価属性Reocordset
			rsInRosen = new ADODB.RecordsetClass();
			rsInRosen.Open("SELECT * FROM M_ROSEN WHERE 1=2;",cnAtt,ADODB.CursorTypeEnum.adOpenKeyset,ADODB.LockTypeEnum.adLockBatchOptimistic,-1);

			// Field names are read once so AddNew can take parallel name and value arrays; the
			// fixed indexes written into datas below depend on GROUP14's column order.
			filds = new object[rsGroup.Fields.Count];
			datas = new object[rsGroup.Fields.Count];

			for(i = 0; i < rsGroup.Fields.Count;i++){
				filds[i] = rsGroup.Fields[i].Name;
			}

			filds_txt = new object[rsGroupEl.Fields.Count];
			datas_txt = new object[rsGroupEl.Fields.Count];

			for(i = 0; i < rsGroupEl.Fields.Count;i++){
				filds_txt[i] = rsGroupEl.Fields[i].Name;
			}

			filds_inrosen = new object[rsInRosen.Fields.Count];
			datas_inrosen = new object[rsInRosen.Fields.Count];

			for(i = 0; i < rsInRosen.Fields.Count;i++){
				filds_inrosen[i] = rsInRosen.Fields[i].Name;
			}

			if( Progressing != null ){
				e = new ProgressEventArgs();
				e.RecordCount = rosenDefs.Count;
				e.Record = 0;
			}

			foreach(CRosenData data in rosenDefs.Values){

				// Resets every M_ROSEN slot so a value set for the previous route cannot carry
				// over into this route's row.
				for( i = 0; i < rsInRosen.Fields.Count;i++){
					datas_inrosen[i] = null;
				}
				// Pumps the message loop so the UI stays responsive during a long import.
				Application.DoEvents();
				al = data.Elements;
				groupRect = new CIRect();

				// Advanced once per route before its elements, so all GROUP14_EL rows and the
				// GROUP14 row of one route share this ID; a route with no elements still uses up a
				// number.
				m_nGroupLinkCode++;

				for( i = 0;i < al.Count; i++){
					element = (CElement)al[i];

					// The first element seeds the group rectangle and later ones are merged in,
					// e.g. rects (0,0)-(10,10) and (5,5)-(20,8) give (0,0)-(20,10) if MergeClient
					// takes the union.
					if( i == 0){
						element.Rect.CopyTo(groupRect);
					}else{
						groupRect.MergeClient(element.Rect);
					}

					//レイヤ
					nType = (int)element.Type;
					//範囲
					element.Rect.CopyTo(tRect);
					// Converts a copy, so element.Rect keeps its original coordinates for the
					// group rectangle above.
					mapConvert.ConvertMap(tRect);
					nCell = CMapCell.GetCellNo(tRect,ref tmpCellSize);
					nCellSizeID = CMapCell.GetCellSizeID(tmpCellSize);

					
					try{

						datas_txt[0]	= m_nGroupLinkCode;			//グループ化ＩＤ
						datas_txt[1]	= nType;					//Type
						datas_txt[2]	= element.LINKCODE;			//Link
						datas_txt[3]	= nCellSizeID;				//セルサイズ
						datas_txt[4]	= nCell;					//セル
						datas_txt[5]	= data.GairoFlg;			//外枠

						rsGroupEl.AddNew(filds_txt,datas_txt);
						// Each row is committed immediately rather than batched at the end of the
						// loop.
						rsGroupEl.UpdateBatch(ADODB.AffectEnum.adAffectAll);
					}catch(Exception e1){
						throw e1;
					}
				}

				// A route with no elements leaves groupRect empty, so it gets no GROUP14 or
				// M_ROSEN row and its EL, LinkCode and Code stay as they were.
				if( !groupRect.IsEmpty ){

					try{
						datas[0] = m_nGroupLinkCode;
						// The group row is always written with Type 0, unlike the member rows that
						// carry each element's own type.
						datas[1] = 0;		// Type
						datas[2] = groupRect.Left;
						datas[3] = groupRect.Top;
						datas[4] = groupRect.Right;
						datas[5] = groupRect.Bottom;
						datas[6] = data.GairoFlg;

						rsGroup.AddNew(filds,datas);
						rsGroup.UpdateBatch(ADODB.AffectEnum.adAffectAll);
					}catch(Exception e1){
						throw e1;
					}


					// Builds the element key from the route-price layer number and the group ID
					// padded to eight digits; group ID 42 gives "<layer>-G00000042".
					data.EL = string.Format("{0}-G{1:00000000}",(short)CAttType.Rosenka,m_nGroupLinkCode);
					data.LinkCode = m_nGroupLinkCode;
					data.Code = string.Format("{0:00000}",this.CityCode);
					// Fills datas_inrosen from the route object after EL, LinkCode and Code are
					// set, so those new values are written to M_ROSEN.
					data.SetFields(datas_inrosen);

					try{
						rsInRosen.AddNew(filds_inrosen,datas_inrosen);
						rsInRosen.UpdateBatch(ADODB.AffectEnum.adAffectAll);
					}catch(Exception e1){
						throw e1;
					}
				}

				// Counts every route, including ones skipped as empty, so progress reaches
				// RecordCount.
				cnt++;

				if( Progressing != null ){
					e.Record = cnt;

					Progressing(this,e);
				}

			}

			if( Messaging != null ){
				be.Lebel = 2;
				be.MessageString = string.Format("グループ化処理終了");
				Messaging( this,be );
			}


			// Recordsets are closed before the connections they use.
			rsInRosen.Close();
			rsInRosen = null;

			rsGroupEl.Close();
			rsGroupEl = null;

			rsGroup.Close();
			rsGroup = null;

			cnAtt.Close();
			cnAtt = null;

			cnCity.Close();
			cnCity = null;

		}

		/// <summary>
		/// 路線シンボルデータを路線価データに変換する
		/// </summary>
		/// <param name="rss"></param>
		/// <param name="rosenDefs"></param>
		/// <returns></returns>
		private int ConvertRosenLine(CRosenSyms rss,CRosenDefs rosenDefs,ArrayList alRuiji)
		{
			// X1/Y1 receive map coordinates from HEIMENtoXY and tmpX/tmpY the result of
			// ReConvertMap for each vertex.
			int X1 = 0;
			int Y1 = 0;
			int tmpX = 0;
			int tmpY = 0;

			string strCode;
			int i,k,m,n,p,idx;
			string sTmp;
			CRosenData data = null;
			CElement element = null;
			ArrayList parts = null;
			CAMObject pObject = null;
			CULine ll = null;

			// Hold the raw shapefile coordinates of a part's first (wx, wy) and last (wxu, wyu)
			// vertex for the arrow-symbol search.
			double wy = 0.0f, wx = 0.0f;
			double wyu = 0.0f, wxu = 0.0f;

			string strRosenYOMI = null;

			MapShape.AmShape pShape = new MapShape.AmShape();
			MapShape.ShapePolyLines pShapePolyLines = null;
			MapShape.ShapePolyLine pShapePolyLine = null;
			MapShape.DPoint dpoint = null;
			MapShape.PartsPoints parts2 = null;
			DataTable db = null;

			string strRosenNo;
			string strPathLayer = null;
			string strCnCity = null;
			string strPathAtt = null;
			string strCnAtt = null;

			object[] fields_txt,datas_txt;
			object[] fields,datas;
			ADODB.ConnectionClass cnAtt = null;
			ADODB.RecordsetClass rsSra = null;
			ADODB.RecordsetClass rsSraPt = null;

			short zahyoukei = 0;
			int cnt1 = 0;

			MessageEventArgs be = null;
			ProgressEventArgs e = null;
			CMapConvert mapConvert = new CMapConvert();

			if( Messaging != null) be = new MessageEventArgs();

			//-- 町丁字コードを取得する
			strCode = string.Format("{0:00000}",m_nCityCode);
			// The input shapefile must be named ROSN_LIN.SHP in ToFolder; without it the method
			// returns -1 before touching any database.
			sTmp = System.IO.Path.Combine(ToFolder, "ROSN_LIN.SHP");

			if(File.Exists(sTmp) == false){
				return -1;
			}

			if( Messaging != null ){
				be.Lebel = 2;
				be.MessageString = string.Format("{0} ファイル 読み込み中．．．",sTmp);
				Messaging( this,be );
			}

			// Coordinate system number that HEIMENtoXY uses to turn shapefile plane coordinates
			// into map coordinates.
			zahyoukei = m_DataCommon.GetZahyokei(m_DataCommon.GetRsnConStr(),CityCode);

			//-- 路線価データを読み込む
			try{
				pShape.OpenShapeFile(sTmp);
			}catch(Exception){
				return -1;
			}

			try{
				db = pShape.ShapeDb;
			}catch(Exception){
				return -1;
			}

			if(CheckDB(db) == false){
				return -1;
			}
			// Shape type 3 is PolyLine in the ESRI shapefile format; any other file type is
			// rejected.
			if(pShape.ShapeType != 3){
				return -1;
			}

			pShapePolyLines = pShape.ShapePolyLines;

			//-- 地図レイヤからＤＢにデータをインポートする
			strPathLayer = m_DataCommon.GetLayerPath(m_nCityCode);
			strCnCity	= m_DataCommon.GetConnectStr(strPathLayer);
			strPathAtt = m_DataCommon.GetAttPath(m_nCityCode);
			strCnAtt	= m_DataCommon.GetConnectStr(strPathAtt);

			cnAtt = new ADODB.ConnectionClass();
			// Opens the layer database, where both LINE14 and LINE14_PT are appended.
			cnAtt.Open(strCnCity,null,null,0);

			//--- ＳＲＡＲｅｃｏｒｄｓｅｔ
			rsSra = new ADODB.RecordsetClass();
			rsSra.Open("SELECT * FROM LINE14 WHERE 1=2;",cnAtt,ADODB.CursorTypeEnum.adOpenKeyset,ADODB.LockTypeEnum.adLockBatchOptimistic,-1);
			//--- ＳＲＡＲｅｃｏｒｄｓｅｔ
			rsSraPt = new ADODB.RecordsetClass();
			rsSraPt.Open("SELECT * FROM LINE14_PT WHERE 1=2;",cnAtt,ADODB.CursorTypeEnum.adOpenKeyset,ADODB.LockTypeEnum.adLockBatchOptimistic,-1);

			if( Progressing != null ){
				e = new ProgressEventArgs();
				// Progress counts shapes, not DBF rows, because the loop runs over every shape.
				e.RecordCount = pShapePolyLines.ShapePolyLinesData.Count;
				e.Record = 0;
			}
			
			fields	= new object[rsSra.Fields.Count];
			datas	= new object[rsSra.Fields.Count];

			for(m=0;m<rsSra.Fields.Count;m++){
				fields[m] = rsSra.Fields[m].Name;
			}

			fields_txt	= new object[rsSraPt.Fields.Count];
			datas_txt	= new object[rsSraPt.Fields.Count];

			for(m=0;m<rsSraPt.Fields.Count;m++){
				fields_txt[m] = rsSraPt.Fields[m].Name;
			}



			// Shape k is paired with DBF row k, so attributes come from the row with the same
			// index.
			for(k = 0;k<pShapePolyLines.ShapePolyLinesData.Count;k++){

				Application.DoEvents();

				// Shapes beyond the last DBF row have no attributes; they are counted as successes
				// and skipped.
				if(k >= db.Rows.Count){
					cnt1 ++;					// 成功カウント

					if( Progressing != null ){
						e.Record = cnt1;			// プログレスの表示

						Progressing( this,e );
					}
					continue;
				}
				try
				{
					// A DBNull JYOU becomes null, and the empty check below then skips the record.
					strRosenYOMI	= db.Rows[k]["JYOU"] == DBNull.Value ? null : (string)db.Rows[k]["JYOU"];
				}
				catch(ArgumentNullException ex)
				{
					
					throw ex;
				}
				catch(System.ArgumentException ex)
				{
					throw ex;
				}
				catch(Exception e1)
				{
					throw e1;
				}
				
				CTool.NullCheck(strRosenYOMI);
				
				strRosenYOMI	= CTool.NullCheck(strRosenYOMI);
				strRosenYOMI	= strRosenYOMI.Trim();

				// Records skipped here and by the later filters are not counted in cnt1, so the
				// return value can be lower than the shape count.
				if (string.IsNullOrEmpty(strRosenYOMI))
				{
					continue;
				}

				// Only records whose JYOU value appears in alRuiji are imported.
				if(m_DataCommon.DataInArray(strRosenYOMI,alRuiji) == false){
					continue;
				}

				try
				{
					// A missing column, DBNull or non-string ROSEN_N makes the cast throw, and the
					// record is skipped.
					strRosenNo = (string)db.Rows[k][ "ROSEN_N" ];
				}
				catch(Exception)
				{
					continue;
				}
				strRosenNo = CTool.NullCheck(strRosenNo);
				strRosenNo = strRosenNo.Trim();

				if(strRosenNo == null || strRosenNo == ""){
					continue;
				}
				pShapePolyLine = (MapShape.ShapePolyLine)pShapePolyLines.ShapePolyLinesData[k];
				
				// Shape type 0 is the null shape, which has no vertices to import.
				if(pShapePolyLine.ShapeType == 0){
					continue;
				}

				// An existing entry is extended, so several DBF records with the same ROSEN_N
				// gather their elements in one CRosenData.
				data = rosenDefs[strRosenNo];
				if(data == null){
					data = new CRosenData();
				}

				// Each part becomes its own line, LINE14 row and element.
				n = pShapePolyLine.Parts.Count;

				//--- for client loop - 1
				for(m = 0;m < n ; m++){
					parts = pShapePolyLine.Parts;

					pObject = new CAMObject();
					ll = new CULine();

					parts2 = (MapShape.PartsPoints)parts[m];

					//矢印を割り振る為に検索
					ArrayList rs_al = rss[strRosenNo];
					// Without remaining symbols for this route both arrows are set to none;
					// otherwise they keep the CULine defaults unless an endpoint matches.
					if( rs_al == null ){
						ll.StartArrowType = ArrowTypeEnum.ArrowNone;
						ll.EndArrowType = ArrowTypeEnum.ArrowNone;
					}

					for(i=0;i<parts2.PartsData.Count;i++){

						dpoint = (MapShape.DPoint)parts2.PartsData[i];
						// Plane coordinates go to map XY and then back through ReConvertMap before
						// being stored as vertices.
						CMapCalc.HEIMENtoXY(dpoint.X,dpoint.Y,zahyoukei,ref X1,ref Y1);
						mapConvert.ReConvertMap(X1,Y1,ref tmpX,ref tmpY);
						ll.Vertices.Add(tmpX,tmpY);

						//	矢印を割り振る為に検索
						if(i == 0){
							// Only the first and last vertices are tested against arrow symbols;
							// inner vertices are just added.
							wy = dpoint.Y;
							wx = dpoint.X;

							if( rs_al != null ){
								int del = -1;
								
								idx=0;

								// The symbol's X is compared with the point's Y and its Y with the
								// point's X; an exact match wins, otherwise CTool.YasenRenge is
								// tried with 2.0 as its last argument.
								foreach( CRosenSym pmac in rs_al ){

									if( pmac.X == wy && pmac.Y == wx ){
										ll.StartArrowType = ArrowTypeEnum.ArrowUmi;
										pmac.UseFlg = true;
										del = idx;
										break;
									}

									if (CTool.YasenRenge(pmac.X, pmac.Y, wy, wx, 2.0f))
									{
										ll.StartArrowType = ArrowTypeEnum.ArrowUmi;
										pmac.UseFlg = true;
										del = idx;
										break;
									}
									idx++;
								}

								// Removal happens after the foreach, since changing the list while
								// enumerating it would throw; each symbol can supply at most one
								// arrow.
								if( del >= 0 ){
									rs_al.RemoveAt( del );
								}

								// Once every symbol of the route is used, the route is dropped
								// from rss, so later parts find no symbols and get no arrows.
								if( rs_al.Count == 0 ){
									rss.Remove( strRosenNo );
									rs_al = null;
								}
							}
						}
						else if(i == parts2.PartsData.Count - 1){
							wyu = dpoint.Y;
							wxu = dpoint.X;

							if( rs_al != null ){
								int del = -1;
								
								idx=0;

								foreach( CRosenSym pmac in rs_al ){

									if( pmac.X == wyu && pmac.Y == wxu ){
										ll.EndArrowType = ArrowTypeEnum.ArrowUmi;
										pmac.UseFlg = true;
										del = idx;
										break;
									}
									
									if (CTool.YasenRenge(pmac.X, pmac.Y, wyu, wxu, 2.0f))
									{
										ll.EndArrowType = ArrowTypeEnum.ArrowUmi;
										pmac.UseFlg = true;
										del = idx;
										break;
									}
									
									idx++;
								}

								if( del >= 0 ){
									rs_al.RemoveAt( del );
								}

								if( rs_al.Count == 0 ){
									rss.Remove( strRosenNo );
									rs_al = null;
								}
							}

						}

					}

					// Lines are written in blue, width 3, on the route-price layer, tagged with
					// the city code.
					ll.LayerNo = (short)CAttType.Rosenka;
					ll.BorderColor = Color.FromArgb(255,0,0,255);
					ll.BorderStyle = BorderStyleEnum.Normal;
					ll.BorderWidth = 3;
					ll.Flag = this.CityCode;
					ll.ArrowSize = 8*2;

					CIRect bObjR = CTool.GetPointRect( ll.Vertices );
					// Swaps Top and Bottom of the vertex bounds before storing them in the object
					// and the LINE14 row.
					p = bObjR.Top;
					bObjR.Top = bObjR.Bottom;
					bObjR.Bottom = p;
					bObjR.CopyTo( pObject.Rect );

					//--- LINK_CODE を登録する
					m_nLineLinkCode++;

					try{
						// The indexes follow LINE14's column order: bounds, link code, vertex
						// count, style, arrows, flag, then zero and empty filler.
						datas[0] = bObjR.Left;
						datas[1] = bObjR.Top;
						datas[2] = bObjR.Right;
						datas[3] = bObjR.Bottom;
						datas[4] = m_nLineLinkCode;
						
						datas[5] = ll.Vertices.Count;
						datas[6] = ll.BorderColorInt;
						datas[7] = (int)ll.BorderStyle;
						datas[8] = ll.BorderWidth;
						datas[9] = (int)ll.StartArrowType;
						datas[10] = (int)ll.EndArrowType;
						datas[11] = ll.ArrowSize;
						datas[12] = ll.Flag;
						datas[13] = 0;
						datas[14] = 0;
						datas[15] = 0;
						datas[16] = "";

						rsSra.AddNew(fields,datas);
						rsSra.UpdateBatch(ADODB.AffectEnum.adAffectAll);
					}catch(Exception e1){
						throw e1;
					}
					int count = 0;
					int partsRecordCnt = 0;
					CVertices vert = null;
					// Vertices are stored ten per LINE14_PT row, numbered by count; e.g. 23
					// vertices give rows 0 and 1 full and row 2 holding three vertices with the
					// other seven zero.
					for(count = 0 ; count < ll.Vertices.Count/10 + 1 ; count++){
						// The last pass handles the remainder; when the count is a multiple of
						// ten, e.g. 20, it writes nothing.
						if(count == ll.Vertices.Count/10){
							vert = new CVertices();
							for(partsRecordCnt = 0; partsRecordCnt < 10; partsRecordCnt++){
								vert.Add(0,0);
							}
							if(ll.Vertices.Count % 10 == 0){
								continue;
							}
							for(partsRecordCnt = 0; partsRecordCnt < ll.Vertices.Count % 10 ; partsRecordCnt++){
								// Vertex indexes start at count*10 + 1, the same offset the
								// full-row branch uses.
								vert[partsRecordCnt + 1].X = ll.Vertices[count*10 + partsRecordCnt + 1].X;
								vert[partsRecordCnt + 1].Y = ll.Vertices[count*10 + partsRecordCnt + 1].Y;
							}
							try{
								datas_txt[0] = m_nLineLinkCode;
								datas_txt[1] = count;
								datas_txt[2] = vert[1].X;
								datas_txt[3] = vert[1].Y;
								datas_txt[4] = vert[2].X;
								datas_txt[5] = vert[2].Y;
								datas_txt[6] = vert[3].X;
								datas_txt[7] = vert[3].Y;
								datas_txt[8] = vert[4].X;
								datas_txt[9] = vert[4].Y;
								datas_txt[10] = vert[5].X;
								datas_txt[11] = vert[5].Y;
								datas_txt[12] = vert[6].X;
								datas_txt[13] = vert[6].Y;
								datas_txt[14] = vert[7].X;
								datas_txt[15] = vert[7].Y;
								datas_txt[16] = vert[8].X;
								datas_txt[17] = vert[8].Y;
								datas_txt[18] = vert[9].X;
								datas_txt[19] = vert[9].Y;
								datas_txt[20] = vert[10].X;
								datas_txt[21] = vert[10].Y;

								rsSraPt.AddNew(fields_txt,datas_txt);
								rsSraPt.UpdateBatch(ADODB.AffectEnum.adAffectAll);

								vert = null;
							
							}catch(Exception e1){
								throw e1;
							}
						} else {
							try{

								datas_txt[0] = m_nLineLinkCode;
								datas_txt[1] = count;
								// Reads ten consecutive vertices starting at count*10 + 1.
								datas_txt[2] = ll.Vertices[count*10 + 1].X;
								datas_txt[3] = ll.Vertices[count*10 + 1].Y;
								datas_txt[4] = ll.Vertices[count*10 + 2].X;
								datas_txt[5] = ll.Vertices[count*10 + 2].Y;
								datas_txt[6] = ll.Vertices[count*10 + 3].X;
								datas_txt[7] = ll.Vertices[count*10 + 3].Y;
								datas_txt[8] = ll.Vertices[count*10 + 4].X;
								datas_txt[9] = ll.Vertices[count*10 + 4].Y;
								datas_txt[10] = ll.Vertices[count*10 + 5].X;
								datas_txt[11] = ll.Vertices[count*10 + 5].Y;
								datas_txt[12] = ll.Vertices[count*10 + 6].X;
								datas_txt[13] = ll.Vertices[count*10 + 6].Y;
								datas_txt[14] = ll.Vertices[count*10 + 7].X;
								datas_txt[15] = ll.Vertices[count*10 + 7].Y;
								datas_txt[16] = ll.Vertices[count*10 + 8].X;
								datas_txt[17] = ll.Vertices[count*10 + 8].Y;
								datas_txt[18] = ll.Vertices[count*10 + 9].X;
								datas_txt[19] = ll.Vertices[count*10 + 9].Y;
								datas_txt[20] = ll.Vertices[count*10 + 10].X;
								datas_txt[21] = ll.Vertices[count*10 + 10].Y;

								rsSraPt.AddNew(fields_txt,datas_txt);
								rsSraPt.UpdateBatch(ADODB.AffectEnum.adAffectAll);
							}catch(Exception e1){
								throw e1;
							}
						}
					}

					// The element records the LINE14 link code, line type and swapped bounds, so
					// MargeAttrData can later group it and compute its cell.
					element = new CElement();
					element.LINKCODE = m_nLineLinkCode;
					element.Type = UFigureType.Line;
					pObject.Rect.CopyTo( element.Rect );
					data.Elements.Add( element );

					element = null;
					pObject = null;
					ll = null;
				}

				// Copies this DBF row's attributes into the route object and stores it back under
				// its route number.
				data.SetData(db,k,CityCode);
				rosenDefs[strRosenNo] = data;
				data = null;

				cnt1++;					// 成功カウント
				if( Progressing != null ){
					e.Record = cnt1;			// プログレスの表示

					Progressing( this,e );
				}

			} //--- for loop - 1

			//--- メッセージイベントの発生
			if( Messaging != null ){
				be.Lebel = 2;
				be.MessageString = string.Format("{0} ファイル 読み込み終了",sTmp);
				Messaging( this,be );
			}

			// Recordsets are closed before their connection.
			rsSra.Close();
			rsSra = null;

			rsSraPt.Close();
			rsSraPt = null;

			cnAtt.Close();
			cnAtt = null;

			// Returns the count of shapes imported or skipped for lacking a DBF row; -1 is
			// returned only for file or format failures.
			return( cnt1 );

		}

		/// <summary>
		/// 路線価データのみを出力する
		/// </summary>
		/// <param name="swErr"></param>
		/// <returns></returns>
		public int ShapeExport(StreamWriter swErr)
		{
			// Created even without a handler so the later failure branches can set its fields
			// unconditionally.
			MessageEventArgs be = new MessageEventArgs();

			if( Messaging != null ){
				be.Lebel = 1;
				be.MessageString = "路線価データ出力処理中．．．";
				Messaging( this,be );
			}

			// Resets the error counters that the export steps use for this run.
			m_nErrorLineCount = m_nErrorSymCount = m_nErrorTextCount = 0;
				
			//-- 道路線データの出力
			if ( ExportRosenLine(swErr) < 0 ) 
			{
				if( Messaging != null ){
					be.Lebel = 88;
					be.Step = 2;
					be.MessageString = "路線価データ出力失敗！";
					Messaging( this,be );
				}

				return -1;
			}
			else{
				// Symbols are exported only after lines succeed, and text only after symbols, so a
				// failure stops the chain at that step.
				if ( ExportRosenSymbol(swErr) < 0 ) 
				{
					if( Messaging != null ){
						be.Lebel = 88;
						be.Step = 2;
						be.MessageString = "路線価データ出力失敗！";
						Messaging( this,be );
					}

					return -1;
				}
				else{
					// Any step returning a negative value ends with -1 and a level-88 step-2
					// message; full success returns 0.
					if ( ExportRosenText(swErr) < 0 ) 
					{
						if( Messaging != null ){
							be.Lebel = 88;
							be.Step = 2;
							be.MessageString = "路線価データ出力失敗！";
							Messaging( this,be );
						}

						return -1;
					}else{
						if( Messaging != null ){
							be.Lebel = 1;
							be.MessageString = "路線価データ出力終了";
							Messaging( this,be );
						}

						return 0;
					}
				}
			}
		}

		/// <summary>
		/// 路線価データのみを出力する
		/// </summary>
		/// <param name="al"></param>
		/// <returns></returns>
		public int ShapeExport(ArrayList al)
		{
			MessageEventArgs be = new MessageEventArgs();
			
			if( this.m_al != null ){
				this.m_al = null;
			}

			// Keeps the list in m_al for use by the ArrayList export overloads.
			this.m_al = al;

			if( Messaging != null ){
				be.Lebel = 1;
				be.MessageString = "路線価データ出力処理中．．．";
				Messaging( this,be );
			}

			//-- 道路線データの出力
			if ( ExportRosenLine(al) < 0 ) 
			{
				if( Messaging != null ){
					be.Lebel = 88;
					be.Step = 2;
					be.MessageString = "路線価データ出力失敗！";
					Messaging( this,be );
				}

				return -1;
			}else{
				// Same line, symbol, text order as the StreamWriter overload, but this overload
				// leaves the error counters unchanged.
				if ( ExportRosenSymbol(al) < 0 ) 
				{
					if( Messaging != null ){
						be.Lebel = 88;
						be.Step = 2;
						be.MessageString = "路線価データ出力失敗！";
						Messaging( this,be );
					}

					return -1;
				}else{
					if ( ExportRosenText(al) < 0 ) 
					{
						if( Messaging != null ){
							be.Lebel = 88;
							be.Step = 2;
							be.MessageString = "路線価データ出力失敗！";
							Messaging( this,be );
						}

						return -1;
					}else{
						if( Messaging != null ){
							be.Lebel = 1;
							be.MessageString = "路線価データ出力処理終了";
							Messaging( this,be );
						}

						return 0;
					}
				}
			}
		}

		/// <summary>
		/// 路線価レイヤからデータを取得し路線価ファイルに出力する（県代対応）
		/// </summary>
		/// <param name="swErr"></param>
		/// <returns></returns>
		public int ExportRosenLine(StreamWriter swErr)
		{

			string strCode = null;				// 市区町村コードを格納する変数
			string strPathLayer = null;
			string strCnCity = null;			// Databaseへの接続文字列
			string strPathAtt = null;
			string strCnAtt = null;

			int nRet = 0;
			short wZahyokei = 0;
			CIRect boundingBox = null;

			//--- 対象  市町村コードを取得
			strCode = string.Format("{0:00000}",m_nCityCode);

			//-- 町丁字Databaseパスの取得
			strPathLayer = m_DataCommon.GetLayerPath(m_nCityCode);
			// The layer database supplies the line and group tables; the attribute database
			// supplies the route-price attributes.
			strCnCity	= m_DataCommon.GetConnectStr(strPathLayer);
			strPathAtt = m_DataCommon.GetAttPath(m_nCityCode);
			strCnAtt	= m_DataCommon.GetConnectStr(strPathAtt);

			if(this.Messaging != null)
			{
				MessageEventArgs be = new MessageEventArgs();
				be.Lebel = 3;
				be.MessageString = string.Format("{0}ファイルから出力データ読み込み中．．．",strPathAtt);

				Messaging(this,be);
			}

			// 最大範囲制限Ａ．ＤＢを取得
			boundingBox = m_DataCommon.GetBoudingBox( m_DataCommon.GetRsnConStr(), CityCode, out wZahyokei);

			// 最大緯度経度を取得
			double wy = 0.0f,wx = 0.0f;
			// Receive the plane coordinates of the bounding box corners used in the shapefile
			// header.
			double wyu = 0.0f,wxu = 0.0f;

			// X,Yからx,y ヘ変換
			int NewX = 0,NewY = 0;
			CMapConvert mapConvert = new CMapConvert();

			// The Left/Top corner fills wxu/wyu and the Right/Bottom corner fills wx/wy after
			// conversion to plane coordinates in wZahyokei.
			mapConvert.ConvertMap( boundingBox.Left, boundingBox.Top, ref NewX, ref NewY );
			CMapCalc.XYtoHEIMEN( NewX, NewY, wZahyokei, ref wxu, ref wyu );
			mapConvert.ConvertMap( boundingBox.Right, boundingBox.Bottom, ref NewX, ref NewY );
			CMapCalc.XYtoHEIMEN( NewX, NewY, wZahyokei, ref wx, ref wy );

			// The header is fixed to shape type 3 (PolyLine), with the converted corners as the
			// extent.
			MapShape.AmShape pShape = new MapShape.AmShape( new MapShape.MainHeader( 3, wyu, wxu, wy, wx ) );

			DataTable oDb,gaDB = null,txDB = null, gROSEN = null;

			// Opening Recordest
			oDb = OpenLine(strCnCity,CityCode);
			// Vertex rows for the lines are loaded from the same layer database as the line rows.
			gaDB = OpenLinePt(strCnCity, CityCode);

			// Group-member rows are loaded with 1 as the third argument of OpenGroupEL.
			txDB = OpenGroupEL(strCnCity, CityCode, 1);
			// Attribute rows come from the attribute database connection, not the layer one.
			gROSEN = OpenRosen(strCnAtt, CityCode);

			if(this.Messaging != null){
				MessageEventArgs be = new MessageEventArgs();

				be.Lebel = 2;
				be.MessageString = string.Format("{0}ファイルから出力データ読み込み終了",strPathAtt);

				Messaging(this,be);
			}
			// The dBase field layout comes from SetDBaseFields; tmpDB is an empty table with those
			// columns for ExportStart to fill.
			dBaseCtrl.CdBase gtDb = SetDBaseFields();
			DataTable tmpDB = gtDb.CreateDataTable();

			MapShape.ShapePolyLines pPolyLines = new MapShape.ShapePolyLines();

			string strMapMakePath;

			// Written without an extension; WriteShapeFile gets this base name and the DBF name is
			// built by appending .DBF.
			strMapMakePath = System.IO.Path.Combine(ToFolder, "ROSN_LIN");

			if(this.Messaging != null){
				MessageEventArgs be = new MessageEventArgs();
				be.Lebel = 2;
				be.MessageString = string.Format("{0}ファイルに出力中．．．",strMapMakePath);

				Messaging(this,be);
			}

			// ExportStart fills pPolyLines with geometry and tmpDB with attributes from the loaded
			// tables, reporting problems to swErr.
			ExportStart(wZahyokei,oDb,gaDB,txDB,gROSEN,pPolyLines,tmpDB,swErr);

			// The collected polylines are handed to the shape object before writing.
			pShape.SetShapePolyLines(pPolyLines);
			pPolyLines = null;

			try
			{
				// The shapefile is written first; if it throws, no DBF is written, a message box
				// appears and -1 is returned.
				pShape.WriteShapeFile( strMapMakePath );
				gtDb.WriteDatabase( strMapMakePath + ".DBF" );
			}catch(Exception e2){
				MessageBox.Show(e2.Message,"Data_In_Out");
				return -1;
			}

			if (Messaging != null)
			{
				MessageEventArgs be = new MessageEventArgs();
				be.Lebel = 2;
				be.MessageString = string.Format("{0}ファイルに出力終了", strMapMakePath);

				Messaging(this, be);
			}

			// nRet is never changed after its initialisation, so success always returns 0.
			return nRet;
		}
	}
}
