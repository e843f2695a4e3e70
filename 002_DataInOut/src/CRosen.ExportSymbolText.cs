/*
 * Turns route-price records into map output. Each arrow symbol or price-text point is appended to
 * a ShapePoints collection, and an attribute row for it is appended to a DataTable, so the two
 * stay paired by insertion order. ExportStarSymbol and both ExportStarText overloads walk route
 * numbers or text rows and resolve link codes through dtGroupEL. They convert stored integers with
 * CMapConvert.ConvertMap and then CMapCalc.XYtoHEIMEN into plane coordinates of system sKei, then
 * call one of the SetAttibute methods. Every export loop calls Application.DoEvents and raises
 * Progressing after each outer item, while GetRosenList collects route numbers for given
 * similarity numbers from the city's attribute database.
 */
using System;
using System.Collections;
using System.Data;

using ActiveMap.Map.MapObject;

using MapShape;


namespace Data_In_Out
{
	public partial class CRosen
	{
		/// <summary>
		/// 路線シンボルを出力する
		/// </summary>
		/// <param name="sKei">出力地図の座標系</param>
		/// <param name="al">スター一意から取得した路線番号のArrayList</param>
		/// <param name="dtLine">CS.M_LINE</param>
		/// <param name="dtLinePt">CS.M_LINE_PT</param>
		/// <param name="dtGroup">CS.M_GROUP</param>
		/// <param name="dtGroupEL">CS.M_GROUP_EL</param>
		/// <param name="dtRosen">RD.M_ROSEN</param>
		/// <param name="sps">ShapePoints</param>
		/// <param name="db">データベース</param>
		/// <returns></returns>
		private int ExportStarSymbol(Int16 sKei, ArrayList al, DataTable dtLine , DataTable dtLinePt , DataTable dtGroup, DataTable dtGroupEL,
									DataTable dtRosen, ShapePoints sps, DataTable db )
		{
			// Returns how many route numbers were walked, which always equals al.Count, not how
			// many arrows were written. ea.RecordCount is set to the same total, so the last
			// Progressing event reports Record equal to RecordCount.
			int	nCnt = 0;
			int dx1, dy1;		// 路線価矢印始点UTM座標値[MM]
			int dx2, dy2;		// 路線価矢印終点UTM座標値[MM]
			int nLinkCode = 0;	// リンクコード
			int nPtCnt = 0;		// リンクのデータポイント数
			Int16 nStartArrow = 0;		// リンクの始点矢印方向
			Int16 nEndArrow = 0;		// リンクの終点矢印方向
			ShapePolyLine spl = null;
			double dOutX1, dOutY1;		// 始点矢印座標値(平面直角)
			double dOutX2, dOutY2;		// 終点矢印座標値(平面直角)
			double dAngle1, dAngle2;
			ShapePoint		sp = null;

			// get max count
			ProgressEventArgs	ea = null;
			ea = new ProgressEventArgs();
			ea.RecordCount = al.Count;
			ea.Record = 0;

			// 矢印シンボル設定
					
			// 路線価レコード分ループ
			foreach( string No in al )
			{
				// DoEvents pumps pending window messages so the UI keeps responding during a long
				// export; any handler it runs executes in the middle of this loop.
				System.Windows.Forms.Application.DoEvents();

				// 対象路線価文字レコードの抽出
				string filte = string.Format("路線番号='{0}'",No);
				// All M_ROSEN rows of this route number are taken, and each row's EL names the
				// link whose arrows are drawn. The route number sits inside quotes, so it is
				// compared as text.
				DataRow[] drRosen = dtRosen.Select( filte );

				// 路線価ポイント分ループ
				for( int i = 0; i<drRosen.Length; i++ )
				{
					// EL[ｼﾝﾎﾞﾙ/ﾚｲﾔ]を取得
					string el = (string)drRosen[i]["EL"];

					// 値チェック
					if( el.Length <= 0 )
					{
						// An empty EL gives no link code and the row is skipped. Otherwise the
						// eight characters after the first 'G' are parsed as the link code: EL
						// "14-G00001234" gives 1234. If fewer than eight characters follow that
						// position, Substring throws.
						continue;
					}
					// リンク№文字列の抽出
					string s = el.Substring(el.IndexOf('G')+1,8);
					// 数値化
					nLinkCode = Convert.ToInt32(s);

					// リンクコードに関する情報抽出
					ArrayList linklist = m_DataCommon.GetGroupToLinkCode( nLinkCode, 1, dtGroupEL );

					// リンクコードに関する情報があれば
					if( linklist != null )
					{
						// 取得したリンク数分ループ
						for( int j=0; j<linklist.Count; j++ )
						{
							// 対象リンクの抽出
							int nTargetID = (int)linklist[j];

							// リンク座標値の取得
							nPtCnt = GetPtCountAndArrow( nTargetID, dtLine, out nStartArrow, out nEndArrow);
							// 矢印シンボルの路線価とポイントの座標値取得(UTM)
							GetRosenSymbolData( nStartArrow, nEndArrow, nTargetID, sKei, dtLinePt, nPtCnt,
														out dOutX1, out dOutY1, out dOutX2, out dOutY2,
														out dAngle1, out dAngle2);
							
							// 矢印シンボルの座標値を設定する
							if( nStartArrow != 0 )
							{
								// Points are added start first, then end, the same order in which
								// SetAttibuteSymbolOne adds rows, so the n-th point in sps lines
								// up with the n-th row in db. A link flagged at both ends yields
								// two points and two rows.
								sp = new ShapePoint(1, dOutX1, dOutY1);
								sps.ShapePointsData.Add(sp);
								sp = null;
							}
							if( nEndArrow != 0 )
							{
								sp = new ShapePoint(1, dOutX2, dOutY2);
								sps.ShapePointsData.Add(sp);
								sp = null;
							}
						
							// 矢印シンボルの属性を追加する
							SetAttibuteSymbolOne( drRosen[i], db, nStartArrow, dAngle1, nEndArrow, dAngle2 );
						}
					}
				}
				// The count advances per route number even when the route had no rows, an empty EL
				// or no grouped links.
				nCnt++;

				// 進捗イベント設定
				if( this.Progressing != null ) {
					// Record is only updated when a handler is attached; nCnt advances either way.
					ea.Record = nCnt;
					this.Progressing( this, ea );
				}
			}
			return nCnt;
		}



		/// <summary>
		/// 路線価文字を出力する
		/// </summary>
		/// <param name="sKei">出力地図の座標系</param>
		/// <param name="dtText">水系文字の路線価レコード(CS.水系文字)</param>
		/// <param name="dtGroupEL">CS.M_GROUP_EL</param>
		/// <param name="dtRosen">RD.M_ROSEN</param>
		/// <param name="sps">ShapePoints</param>
		/// <param name="db">データベース</param>
		/// <param name="swErr">エラータイプ出力StreamWriter</param>
		/// <returns></returns>
		private int ExportStarText( Int16 sKei, DataTable dtText , DataTable dtGroupEL,
											DataTable dtRosen, ShapePoints sps, DataTable db, System.IO.StreamWriter swErr )
		{
			// Walks every row of dtText once, so the returned count always equals
			// dtText.Rows.Count. Rows with no group link, and rows whose attribute lookup fails,
			// are still counted but produce no point.
			int	nCnt = 0;
			int nX = 0, nY = 0, ptX, ptY;
			int nLinkCode = 0, nLinkCode2 = 0;	// リンクコード
			int nPtCnt = 0;		// リンクのデータポイント数
			Int16 nStartArrow = 0;		// リンクの始点矢印方向
			Int16 nEndArrow = 0;		// リンクの終点矢印方向
			ShapePolyLine spl = null;
			double dOutX, dOutY;		// 始点矢印座標値(平面直角)
			Int16 nOR;					// 路線価文字角度
			double dOR;					// 路線価文字角度変換値
			ShapePoint		sp = null;

			// MapObjConvert
			CMapConvert mobjConvert = new CMapConvert();


			// get max count
			ProgressEventArgs	ea = null;
			ea = new ProgressEventArgs();
			ea.RecordCount = dtText.Rows.Count;
			ea.Record = 0;

			string msg = null;

			// 路線価文字設定
				
			// 路線価文字レコード分ループ
			foreach(DataRow rcText in dtText.Rows)
			{
				System.Windows.Forms.Application.DoEvents();

				// 水系文字(LINKCODE)を取得
				nLinkCode = (int)rcText["LINKCODE"];

				// リンクコードに関する情報抽出
				nLinkCode2 = GetGroupLinkCode( nLinkCode, 5, dtGroupEL );
				// GetGroupLinkCode with argument 5 maps the text's LINKCODE to a group link code,
				// and 0 means no match. Such a row only advances progress; no error is logged for
				// it.
				if( nLinkCode2==0 )
				{
					// 進捗イベント設定
					nCnt++;
					if( this.Progressing != null ) {
						ea.Record = nCnt;
						this.Progressing( this, ea );
					}
					continue;
				}

				// 路線価文字(ORIENTATION)取得
				nOR = (Int16)rcText["NORIENTATION"];

				// NORIENTATION holds tenths of a degree, so 455 becomes 45.5. Dividing by 10.0
				// keeps the fraction that integer division would drop.
				dOR = nOR/10.0;
					
				// 路線価文字属性の設定
				if( SetAttibuteText( nLinkCode2, dtRosen, db, 7, dOR ) == false )
				{
					// The attribute row is tried before the point is added, so a failed lookup
					// leaves both sps and db untouched and keeps them paired. The message shows
					// the EL that was searched: link 1234 prints [14-G00001234].
					msg = string.Format("路線価文字のリンクコード[14-G{0:00000000}]の属性が存在しません。このデータは出力されません。",nLinkCode2);
					// エラーファイルにタイプを記録
					swErr.WriteLine(msg);
					// Flushing after each line puts the message into the error file at once
					// instead of leaving it buffered until the writer is closed.
					swErr.Flush();

					// m_nErrorTextCount is class state that accumulates across calls; it is not
					// reset here.
					m_nErrorTextCount ++;		// 路線価文字エラーカウント

					nCnt++;

					// 進捗イベント設定
					if( this.Progressing != null ) {
						ea.Record = nCnt;
						this.Progressing( this, ea );
					}
					continue;
				}
					
				// X座標(STARTPTX)取得
				ptX = (int)rcText["PTX2"];

				// Y座標(STARTPTY)取得
				ptY = (int)rcText["PTY2"];

				// 文字ポイントの座標値取得(UTM)
				mobjConvert.ConvertMap( ptX, ptY, ref nX, ref nY );

				// 座標変換
				double dx1=0, dy1=0;
				// The text anchor comes from PTX2/PTY2. ConvertMap turns the stored integers into
				// map coordinates, and XYtoHEIMEN turns those into plane coordinates of system
				// sKei, the same two-step conversion used for arrow points.
				ActiveMap.Map.MapObject.CMapCalc.XYtoHEIMEN( nX, nY, (short)sKei, ref dx1, ref dy1 );


				// 座標値を設定する
				sp = new ShapePoint(1, dx1, dy1);
				// Reached only after SetAttibuteText added its row, which gives exactly one point
				// per attribute row.
				sps.ShapePointsData.Add(sp);
				sp = null;

				nCnt++;

				// 進捗イベント設定
				if( this.Progressing != null ) {
					ea.Record = nCnt;
					this.Progressing( this, ea );
				}
			}
			return nCnt;
		}



		/// <summary>
		/// 路線価文字を出力する
		/// </summary>
		/// <param name="sKei">出力地図の座標系</param>
		/// <param name="al">スター一意から取得した路線番号のArrayList</param>
		/// <param name="dtText">水系文字の路線価レコード(CS.水系文字)</param>
		/// <param name="dtGroup">CS.M_GROUP</param>
		/// <param name="dtGroupEL">CS.M_GROUP_EL</param>
		/// <param name="dtRosen">RD.M_ROSEN</param>
		/// <param name="sps">ShapePoints</param>
		/// <param name="db">データベース</param>
		/// <returns></returns>
		private int ExportStarText( Int16 sKei, ArrayList al, DataTable dtText, DataTable dtGroup, DataTable dtGroupEL,
								DataTable dtRosen, ShapePoints sps, DataTable db )
		{
			// Unlike the overload above, this one is driven by route numbers. For each M_ROSEN row
			// of a route it finds the grouped links and then the text row whose LINKCODE equals
			// the link. The returned count is al.Count, however many texts were written.
			int	nCnt = 0;
			int nX = 0, nY = 0, ptX, ptY;
			int nLinkCode = 0;	// リンクコード
			int nPtCnt = 0;		// リンクのデータポイント数
			Int16 nStartArrow = 0;		// リンクの始点矢印方向
			Int16 nEndArrow = 0;		// リンクの終点矢印方向
			ShapePolyLine spl = null;
			double dOutX, dOutY;		// 始点矢印座標値(平面直角)
			Int16 nOR;					// 路線価文字角度
			double dOR;					// 路線価文字角度変換値
			ShapePoint		sp = null;

			// MapObjConvert
			CMapConvert mobjConvert = new CMapConvert();


			// get max count
			ProgressEventArgs	ea = null;
			ea = new ProgressEventArgs();
			ea.RecordCount = al.Count;
			ea.Record = 0;

			// 路線価文字設定
					
			// 路線価レコード分ループ
			foreach( string No in al )
			{
				System.Windows.Forms.Application.DoEvents();

				// 対象路線価文字レコードの抽出
				string filte = string.Format("路線番号='{0}'",No);
				DataRow[] drRosen = dtRosen.Select( filte );

				// 路線価文字ポイント分ループ

				for( int i = 0; i<drRosen.Length; i++ )
				{
					// EL[ｼﾝﾎﾞﾙ/ﾚｲﾔ]を取得
					string el = (string)drRosen[i]["EL"];

					// 値チェック
					if( el.Length <= 0 )
					{
						// An empty EL is skipped. Otherwise the link code is parsed from the eight
						// characters after the first 'G', as in ExportStarSymbol.
						continue;
					}
					// リンク№文字列の抽出
					string s = el.Substring(el.IndexOf('G')+1,8);
					// 数値化
					nLinkCode = Convert.ToInt32(s);

					// リンクコードに関する情報抽出
					ArrayList linklist = m_DataCommon.GetGroupToLinkCode( nLinkCode, 5, dtGroupEL );

					// リンクコードに関する情報があれば
					if( linklist != null )
					{
						// 取得したリンク数分ループ
						for( int j=0; j<linklist.Count; j++ )
						{
							// 対象リンクの抽出
							int nTargetID = (int)linklist[j];

							// 対象路線価文字レコードの抽出
							filte = string.Format("LINKCODE={0}",nTargetID);
							// The LINKCODE filter has no quotes, so nTargetID is compared as a
							// number.
							DataRow[] drText = dtText.Select( filte );

							// 路線価文字ポイントが１レコードの場合
							if( drText.Length == 1)
							{
								// 路線価文字(ORIENTATION)取得
								nOR = (Int16)drText[0]["NORIENTATION"];

								// Only a link with exactly one text row is exported; no match or
								// several matches are skipped silently, with no error entry.
								// Orientation is in tenths, so -900 becomes -90.0.
								dOR = nOR/10.0;
								// X座標(STARTPTX)取得
								ptX = (int)drText[0]["PTX2"];

								// Y座標(STARTPTY)取得
								ptY = (int)drText[0]["PTY2"];

								// 文字ポイントの座標値取得(UTM)
								mobjConvert.ConvertMap( ptX, ptY, ref nX, ref nY );

								// 座標変換
								double dx1=0, dy1=0;
								// Uses the same ConvertMap then XYtoHEIMEN conversion into system
								// sKei as the other export methods.
								ActiveMap.Map.MapObject.CMapCalc.XYtoHEIMEN( nX, nY, (short)sKei, ref dx1, ref dy1 );

								// 座標値を設定する
								sp = new ShapePoint(1, dx1, dy1);
								// The point is added before SetAttibuteTextOne, which always adds
								// one row, so the pair stays aligned. The attributes come from the
								// M_ROSEN row drRosen[i], not from the text row.
								sps.ShapePointsData.Add(sp);
								sp = null;

								// 路線価文字属性の設定
								SetAttibuteTextOne( drRosen[i], db, 7, dOR );
							}
						}
					}
				}
				// Counted per route number, whether or not any text was written for it.
				nCnt++;

				// 進捗イベント設定
				if( this.Progressing != null ) {
					ea.Record = nCnt;
					this.Progressing( this, ea );
				}
			}
			return nCnt;
		}



		/// <summary>
		/// 矢印シンボルの路線価とポイントの座標値取得(UTM)]
		/// </summary>
		/// <param name="sStartArrow">始点矢印</param>
		/// <param name="sEndArrow">終点矢印</param>
		/// <param name="nLinkCode">リンクコード</param>
		/// <param name="dtLinePt">CS.M_LINE_PT</param>
		/// <param name="nCount">ポイント数</param>
		/// <param name="dx1">始点路線価UTM座標値(X)[MM]</param>
		/// <param name="dy1">始点路線価UTM座標値(Y)[MM]</param>
		/// <param name="dx2">終点路線価UTM座標値(X)[MM]</param>
		/// <param name="dy2">終点路線価UTM座標値(Y)[MM]</param>
		/// <param name="dAngle1">始点矢印方向</param>
		/// <param name="dAngle2">終点矢印方向</param>
		/// <returns></returns>
		private bool GetRosenSymbolData( Int16 sStartArrow, Int16 sEndArrow, int nLinkCode, Int16 sKei, DataTable dtLinePt, int nCount,  
												out double dx1, out double dy1, out double dx2, out double dy2, out double dAngle1, out double dAngle2)
		{
			// リンクテーブル取得条件の作成
			string whereStr = string.Format("CODE={0}",nLinkCode);
			// Sorting by SUBCODE ascending makes shape points continue in order from one row to
			// the next. Each row holds up to ten points in columns PTX0..PTX9 and PTY0..PTY9.
			string targetStr = "SUBCODE ASC";

			// リンクテーブルレコードを取得
			DataRow[] drsLink = dtLinePt.Select(whereStr, targetStr);

			// 形状点取得カウント
			int nCnt = 0;

			int nX = 0;								// UTMx座標値
			int nY = 0;								// UTMy座標値
			int nPtX;								// X座標値
			int nPtY;								// Y座標値
			double dangle1, dangle2;				// やじるしの角度

			double dx = 0, dy = 0;					// UTM x y

			double dwkx1, dwky1, dwkx2, dwky2;		// work

			// CMapConvertをインスタンス(座標計算用)
			ActiveMap.Map.MapObject.CMapConvert mobjConvert = new ActiveMap.Map.MapObject.CMapConvert();

			// データポイント座標格納用の配列
			DPoint[] struPoints = new DPoint[nCount];

			// リンクデータポイント分ループ
			foreach(DataRow drPt in drsLink)
			{
				// データポイント数分ループ
				for(int i=0; i<10; i++)
				{
					// Points are read row by row until nCount have been taken: with nCount 13, the
					// first row gives PTX0..PTX9 and the second only PTX0..PTX2. A DBNull in a
					// column that is read makes the int cast throw. If the rows hold fewer than
					// nCount points, the rest of struPoints is never assigned.
					nPtX = (int)drPt["PTX" + i.ToString()];
					nPtY = (int)drPt["PTY" + i.ToString()];

					// データベースのデータを座標値に変換
					mobjConvert.ConvertMap( nPtX, nPtY, ref nX, ref nY );

					// 座標格納用の配列[nCnt] = UTM座標値 

					// 座標変換
					ActiveMap.Map.MapObject.CMapCalc.XYtoHEIMEN( nX, nY, (short)sKei, ref dx, ref dy );
					// Points are stored already converted into plane coordinates of sKei, so the
					// angles below are computed in that system.
					struPoints[nCnt] = new DPoint( dx, dy );


					// カウントアップ
					nCnt++;

					// 形状点座標を取得し終えた場合、ループを抜ける
					if(nCnt == nCount)
						break;
				}

				// 形状点座標を取得しループを抜けた場合
				if(nCnt == nCount)
				{
					// The inner break only leaves the for loop; this second check leaves the
					// foreach once nCount points are read, so later rows are ignored.
					break;
				}
			}

			// 保存する座標値を選択する--->東西南北で方向と角度と座標値が異なる,,,
			if( sStartArrow > 0 )
			{
				// The start arrow sits on point 0, and its angle comes from CTool.GetAngle given
				// point 0 and then point 1. Index 1 requires nCount of at least 2.
				dwkx1 = struPoints[0].X;								// old x1
				dwky1 = struPoints[0].Y;								// old y1
				dwkx2 = struPoints[1].X;								// old x2
				dwky2 = struPoints[1].Y;								// old y2

				// 矢印の角度を計算する
				double dD = CTool.GetAngle( dwkx1, dwky1, dwkx2, dwky2, true );

				dAngle1 = dD;
				dx1 = struPoints[0].X;								// new x1
				dy1 = struPoints[0].Y;								// new y1
			}
			else
			{
				// Without a start arrow the outputs are set to zero, because every out parameter
				// must be assigned on each path.
				dx1 = 0.0;											// old x1
				dy1 = 0.0;											// old y1
				dAngle1 = 0.0;
			}


			if (sEndArrow > 0)
			{
				// The end arrow sits on the last point, and its angle uses the last point and then
				// the second-to-last. As with the start arrow, the arrow's own point is the first
				// argument to GetAngle.
				dwkx1 = struPoints[nCount-1].X;							// x1
				dwky1 = struPoints[nCount-1].Y;							// y1
				dwkx2 = struPoints[nCount-2].X;							// x2
				dwky2 = struPoints[nCount-2].Y;							// y2

				// 矢印の角度を計算する
				double dD = CTool.GetAngle( dwkx1, dwky1, dwkx2, dwky2, true );

				dAngle2 = dD;
				dx2 = struPoints[nCount-1].X;							// x1
				dy2 = struPoints[nCount-1].Y;							// y1
			}
			else
			{
				dx2 = 0.0;											// x1
				dy2 = 0.0;											// y1
				dAngle2 = 0.0;
			}
			// Always returns true, so callers get no failure signal from this method.
			return true;
		}

		

		/// <summary>
		/// 矢印シンボルの路線価とポイントの座標値取得(UTM)
		/// </summary>
		/// <param name="sStartArrow">始点矢印</param>
		/// <param name="sEndArrow">終点矢印</param>
		/// <param name="nLinkCode">リンクコード</param>
		/// <param name="dtLinePt">CS.M_LINE_PT</param>
		/// <param name="nCount">ポイント数</param>
		/// <param name="dx1">始点路線価UTM座標値(X)[MM]</param>
		/// <param name="dy1">始点路線価UTM座標値(Y)[MM]</param>
		/// <param name="dx2">終点路線価UTM座標値(X)[MM]</param>
		/// <param name="dy2">終点路線価UTM座標値(Y)[MM]</param>
		/// <param name="dAngle1">始点矢印方向</param>
		/// <param name="dAngle2">終点矢印方向</param>
		/// <returns></returns>
		private bool GetRosenSymbolData2( Int16 sStartArrow, Int16 sEndArrow, int nLinkCode, Int16 sKei, DataTable dtLinePt, int nCount,  
									out double dx1, out double dy1, out double dx2, out double dy2, out double dAngle1, out double dAngle2)
		{
			// リンクテーブル取得条件の作成
			string whereStr = string.Format("CODE={0}",nLinkCode);
			// Reads the same shape points as GetRosenSymbolData but keeps them as raw stored
			// integers. The angle is therefore computed before any coordinate conversion, and only
			// the arrow's own point is converted afterwards.
			string targetStr = "SUBCODE ASC";

			// リンクテーブルレコードを取得
			DataRow[] drsLink = dtLinePt.Select(whereStr, targetStr);

			// 形状点取得カウント
			int nCnt = 0;
			int nX = 0;								// UTMx座標値
			int nY = 0;								// UTMy座標値
			int nPtX;								// X座標値
			int nPtY;								// Y座標値
			double dangle1, dangle2;				// やじるしの角度
			double dx = 0, dy = 0;					// UTM x y

			double dwkx, dwky;						// work

			// CMapConvertをインスタンス(座標計算用)
			ActiveMap.Map.MapObject.CMapConvert mobjConvert = new ActiveMap.Map.MapObject.CMapConvert();

			// データポイント座標格納用の配列
			System.Drawing.Point[]	aryP = new System.Drawing.Point[nCount];

			// リンクデータポイント分ループ
			foreach(DataRow drPt in drsLink)
			{
				// データポイント数分ループ
				for(int i=0; i<10; i++)
				{
					nPtX = (int)drPt["PTX" + i.ToString()];
					nPtY = (int)drPt["PTY" + i.ToString()];

					// No conversion happens here; aryP holds the values exactly as stored in
					// dtLinePt.
					aryP[nCnt] = new System.Drawing.Point( nPtX, nPtY );

					// カウントアップ
					nCnt++;

					// 形状点座標を取得し終えた場合、ループを抜ける
					if(nCnt == nCount)
						break;
				}

				// 形状点座標を取得しループを抜けた場合
				if(nCnt == nCount)
				{
					break;
				}
			}

			// 保存する座標値を選択する--->東西南北で方向と角度と座標値が異なる,,,
			if( sStartArrow > 0 )
			{
				// For the start arrow p1 is point 1 and p2 is point 0. The end-arrow branch uses
				// the second-to-last and last points, so in both branches the arrow's own point is
				// p2.
				CIVertex	p1 = new CIVertex( aryP[1].X, aryP[1].Y );
				CIVertex	p2 = new CIVertex( aryP[0].X, aryP[0].Y );
				// p2 から見た p1の角度[常に北を０とする角度(時計周り、地図座標用)]
				double ag = ActiveMap.Map.MapFigure.CCalculation.GetAngle( p1, p2, true );

				dAngle1 = ag;
				

				// 座標変換
				mobjConvert.ConvertMap( aryP[0].X, aryP[0].Y, ref nX, ref nY );
				// Only the arrow point is converted into sKei plane coordinates. nX, nY, dx and dy
				// are scratch values that the end-arrow branch overwrites.
				ActiveMap.Map.MapObject.CMapCalc.XYtoHEIMEN( nX, nY, (short)sKei, ref dx, ref dy );
				dx1 = dx;
				dy1 = dy;
			}
			else
			{
				dx1 = 0.0;											// old x1
				dy1 = 0.0;											// old y1
				dAngle1 = 0.0;
			}


			if (sEndArrow > 0)
			{
				CIVertex	p1 = new CIVertex( aryP[nCount-2].X, aryP[nCount-2].Y );
				CIVertex	p2 = new CIVertex( aryP[nCount-1].X, aryP[nCount-1].Y );
				// p2 から見た p1の角度[常に北を０とする角度(時計周り、地図座標用)]
				double ag = ActiveMap.Map.MapFigure.CCalculation.GetAngle( p1, p2, true );
				
				dAngle2 = ag;

				// 座標変換
				mobjConvert.ConvertMap( aryP[nCount-1].X, aryP[nCount-1].Y, ref nX, ref nY );
				ActiveMap.Map.MapObject.CMapCalc.XYtoHEIMEN( nX, nY, (short)sKei, ref dx, ref dy );
				dx2 = dx;
				dy2 = dy;
			}
			else
			{
				dx2 = 0.0;											// x1
				dy2 = 0.0;											// y1
				dAngle2 = 0.0;
			}
			// Always returns true, as GetRosenSymbolData does.
			return true;
		}
		

		/// <summary>
		/// 属性設定
		/// </summary>
		/// <param name="nLinkCode">リンクコード</param>
		/// <param name="dtRosen">CS.M_LINE_PT</param>
		/// <param name="db">矢印シンボル路線価DataTable</param>
		/// <param name="nStartArrow">始点矢印</param>
		/// <param name="dAngle1">始点矢印の角度</param>
		/// <param name="nEndArrow">終点矢印</param>
		/// <param name="dAngle2">終点矢印の角度</param>
		/// <returns></returns>
		private bool SetAttibuteSymbol( int nLinkCode, DataTable dtRosen, DataTable db,
										Int16 nStartArrow, double dAngle1, Int16 nEndArrow, double dAngle2 )
		{
			// ELの先頭２桁は地図種別14に固定する
			string el = null;
			string filter = null;
			DataRow[] drs;
			DataRow dr = null;

			string strMain = null; //格納用
			string strPosition = null; //格納用

			int nWkAngle = 0;

			// The EL key is rebuilt from the link code with the fixed prefix 14 and an eight-digit
			// zero-padded number. Link 1234 gives "14-G00001234", the same form ExportStarSymbol
			// parses back into a link code.
			el = string.Format("{0}-G{1:00000000}",(Int16)14,nLinkCode);

			// ポイントテーブル取得条件の作成
			filter = string.Format("EL='{0}'",el);

			// 外周線テーブルレコードを取得
			drs = dtRosen.Select(filter);

			// Exactly one matching row is required; no match or duplicates return false and add no
			// rows.
			if(drs.Length == 1)
			{
				// get Symbol's position1 or position2 
				if( drs[0]["主要街路FLG"] != System.DBNull.Value )
				{
					// The flag is trimmed so that a padded " 1" still counts as "1"; a DBNull flag
					// is treated as "2".
					strMain = (string)drs[0]["主要街路FLG"];
					strMain = strMain.Trim();
				}
				else //2 when 主要街路FLG=2
				{
					strMain = "2";
				}
				
				// Flag "1" selects 312 and any other value selects 310; the same value goes into
				// both LTP and LAY.
				if( strMain == "1" )
					strPosition = "312";
				else
					strPosition = "310";

				// 始点矢印
				if( nStartArrow != 0 )
				{
					dr = db.NewRow();							// 行の生成
					dr["EL"] = drs[0]["EL"];			// ｼﾝﾎﾞﾙ/ﾚｲﾔ
					dr["XMAX"] = drs[0]["XMAX"];			// XMAX
					dr["YMAX"] = drs[0]["YMAX"];			// YMAX
					dr["XMIN"] = drs[0]["XMIN"];			// XMIN
					dr["YMIN"] = drs[0]["YMIN"];			// YMIN
					dr["LTP"] = strPosition;
					dr["LAY"] = strPosition;

					// The cast truncates toward zero, so 45.9 becomes "45" and -12.7 becomes
					// "-12"; ANG is stored as text.
					nWkAngle = (int)dAngle1;

					dr["ANG"] = nWkAngle.ToString();

					// POINT is fixed at 0 for arrows, while text rows take the caller's nPoint.
					dr["POINT"] = 0;
					// GAIRO_F below copies the untrimmed flag, or "2" when it is DBNull, which
					// matches the default used for strPosition.
					dr["ROSEN_N"] = drs[0]["路線番号"];
					// 2010.05 change
					if( drs[0]["主要街路FLG"] != System.DBNull.Value )
						dr["GAIRO_F"] = drs[0]["主要街路FLG"];
					else
						dr["GAIRO_F"] = "2";

					dr["ROSEN_K"] = drs[0]["路線価格"];
					dr["YOUTO"] = drs[0]["用途区分"];
					dr["JITEN_K"] = drs[0]["時点修正率FLG"];
					dr["JITEN_1"] = drs[0]["時点修正率1"];
					dr["ROSEN_K_J1"] = drs[0]["時点修正1価格"];
					dr["JITEN_2"] = drs[0]["時点修正率2"];
					dr["ROSEN_K_J2"] = drs[0]["時点修正2価格"];
					dr["JITEN_3"] = drs[0]["時点修正率3"];
					dr["ROSEN_K_J3"] = drs[0]["時点修正3価格"];
					dr["JYOU"] = drs[0]["状況類似番号"];
					// 2010.05 change
					dr["KAKUSA_A"] = drs[0]["総括格差率"];
					dr["ROSEN_NK"] = drs[0]["新路線価"];
					dr["KAKUSA_T"] = drs[0]["総合調整格差率"];

					// 行の追加
					db.Rows.Add(dr);					// 行の追加
				}
				// 終点矢印
				if( nEndArrow != 0 )
				{
					// The end-arrow row repeats the start-arrow row except for the angle, so a
					// link flagged at both ends yields two rows that differ only in ANG.
					dr = db.NewRow();							// 行の生成
					dr["EL"] = drs[0]["EL"];			// ｼﾝﾎﾞﾙ/ﾚｲﾔ
					dr["XMAX"] = drs[0]["XMAX"];			// XMAX
					dr["YMAX"] = drs[0]["YMAX"];			// YMAX
					dr["XMIN"] = drs[0]["XMIN"];			// XMIN
					dr["YMIN"] = drs[0]["YMIN"];			// YMIN
					dr["LAY"] = strPosition;
					dr["LTP"] = strPosition;

					nWkAngle = (int)dAngle2;

					dr["ANG"] = nWkAngle.ToString();

					dr["POINT"] = 0;
					dr["ROSEN_N"] = drs[0]["路線番号"];

					// 2010.05 change
					if( drs[0]["主要街路FLG"] != System.DBNull.Value )
						dr["GAIRO_F"] = drs[0]["主要街路FLG"];
					else
						dr["GAIRO_F"] = "2";

					dr["ROSEN_K"] = drs[0]["路線価格"];
					dr["YOUTO"] = drs[0]["用途区分"];
					dr["JITEN_K"] = drs[0]["時点修正率FLG"];
					dr["JITEN_1"] = drs[0]["時点修正率1"];
					dr["ROSEN_K_J1"] = drs[0]["時点修正1価格"];
					dr["JITEN_2"] = drs[0]["時点修正率2"];
					dr["ROSEN_K_J2"] = drs[0]["時点修正2価格"];
					dr["JITEN_3"] = drs[0]["時点修正率3"];
					dr["ROSEN_K_J3"] = drs[0]["時点修正3価格"];
					dr["JYOU"] = drs[0]["状況類似番号"];

					// 2010.05 change
					dr["KAKUSA_A"] = drs[0]["総括格差率"];
					dr["ROSEN_NK"] = drs[0]["新路線価"];
					dr["KAKUSA_T"] = drs[0]["総合調整格差率"];
					
					// 行の追加
					db.Rows.Add(dr);					// 行の追加
				}
			}
			else
			{
				return false;
			}

			return true;
		}


		/// <summary>
		/// 属性設定2
		/// </summary>
		/// <param name="dr">矢印シンボルレコード</param>
		/// <param name="db">矢印シンボル路線価DataTable</param>
		/// <param name="nStartArrow">始点矢印</param>
		/// <param name="dAngle1">始点矢印の角度</param>
		/// <param name="nEndArrow">終点矢印</param>
		/// <param name="dAngle2">終点矢印の角度</param>
		/// <returns></returns>
		private bool SetAttibuteSymbolOne( DataRow dr, DataTable db,
										Int16 nStartArrow, double dAngle1, Int16 nEndArrow, double dAngle2 )
		{
			string el = null;
			string filter = null;
			DataRow drDest = null;

			string strMain = null; //格納用
			string strPosition = null; //格納用

			int nWkAngle = 0;

			// Works like SetAttibuteSymbol but copies from the row it is given instead of looking
			// one up by link code, so a missing or duplicate EL cannot make it fail. Only a null
			// row returns false, and zero flags at both ends add nothing yet still return true.
			if( dr == null )
				return false;

			// get Symbol's position1 or position2 
			if( dr["主要街路FLG"] != System.DBNull.Value )
			{
				// The flag is trimmed before it is compared, and DBNull falls back to "2", as in
				// SetAttibuteSymbol.
				strMain = (string)dr["主要街路FLG"];
				strMain = strMain.Trim();
			}
			else //2 when 主要街路FLG=2
			{
				strMain = "2";
			}

			if( strMain == "1" )
				strPosition = "312";
			else
				strPosition = "310";
			
				
			// 始点矢印
			if( nStartArrow != 0 )
			{
				drDest = db.NewRow();							// 行の生成
				drDest["EL"] = dr["EL"];			// ｼﾝﾎﾞﾙ/ﾚｲﾔ
				drDest["XMAX"] = dr["XMAX"];			// XMAX
				drDest["YMAX"] = dr["YMAX"];			// YMAX
				drDest["XMIN"] = dr["XMIN"];			// XMIN
				drDest["YMIN"] = dr["YMIN"];			// YMIN
				drDest["LTP"] = strPosition;
				drDest["LAY"] = strPosition;

				// The angle is truncated toward zero and stored as text, as in SetAttibuteSymbol.
				nWkAngle = (int)dAngle1;

				drDest["ANG"] = nWkAngle.ToString();

				drDest["POINT"] = 0;
				drDest["ROSEN_N"] = dr["路線番号"];
				// 2010.05 change
				if( dr["主要街路FLG"] != System.DBNull.Value )
					drDest["GAIRO_F"] = dr["主要街路FLG"];
				else
					drDest["GAIRO_F"] = "2";

				drDest["ROSEN_K"] = dr["路線価格"];
				drDest["YOUTO"] = dr["用途区分"];
				drDest["JITEN_K"] = dr["時点修正率FLG"];
				drDest["JITEN_1"] = dr["時点修正率1"];
				drDest["ROSEN_K_J1"] = dr["時点修正1価格"];
				drDest["JITEN_2"] = dr["時点修正率2"];
				drDest["ROSEN_K_J2"] = dr["時点修正2価格"];
				drDest["JITEN_3"] = dr["時点修正率3"];
				drDest["ROSEN_K_J3"] = dr["時点修正3価格"];
				drDest["JYOU"] = dr["状況類似番号"];
				// 2010.05 change
				drDest["KAKUSA_A"] = dr["総括格差率"];
				drDest["ROSEN_NK"] = dr["新路線価"];
				drDest["KAKUSA_T"] = dr["総合調整格差率"];

				// 行の追加
				db.Rows.Add(drDest);					// 行の追加
			}
			// 終点矢印
			if( nEndArrow != 0 )
			{
				drDest = db.NewRow();							// 行の生成
				drDest["EL"] = dr["EL"];			// ｼﾝﾎﾞﾙ/ﾚｲﾔ
				drDest["XMAX"] = dr["XMAX"];			// XMAX
				drDest["YMAX"] = dr["YMAX"];			// YMAX
				drDest["XMIN"] = dr["XMIN"];			// XMIN
				drDest["YMIN"] = dr["YMIN"];			// YMIN
				drDest["LAY"] = strPosition;
				drDest["LTP"] = strPosition;

				nWkAngle = (int)dAngle2;

				drDest["ANG"] = nWkAngle.ToString();

				drDest["POINT"] = 0;
				drDest["ROSEN_N"] = dr["路線番号"];

				// 2010.05 change
				if( dr["主要街路FLG"] != System.DBNull.Value )
					drDest["GAIRO_F"] = dr["主要街路FLG"];
				else
					drDest["GAIRO_F"] = "2";
				
				drDest["ROSEN_K"] = dr["路線価格"];
				drDest["YOUTO"] = dr["用途区分"];
				drDest["JITEN_K"] = dr["時点修正率FLG"];
				drDest["JITEN_1"] = dr["時点修正率1"];
				drDest["ROSEN_K_J1"] = dr["時点修正1価格"];
				drDest["JITEN_2"] = dr["時点修正率2"];
				drDest["ROSEN_K_J2"] = dr["時点修正2価格"];
				drDest["JITEN_3"] = dr["時点修正率3"];
				drDest["ROSEN_K_J3"] = dr["時点修正3価格"];
				drDest["JYOU"] = dr["状況類似番号"];

				// 2010.05 change
				drDest["KAKUSA_A"] = dr["総括格差率"];
				drDest["ROSEN_NK"] = dr["新路線価"];
				drDest["KAKUSA_T"] = dr["総合調整格差率"];
					
				// 行の追加
				db.Rows.Add(drDest);					// 行の追加
			}


			// Returns true whether zero, one or two rows were added.
			return true;
		}


		/// <summary>
		/// 属性設定
		/// </summary>
		/// <param name="nLinkCode">リンクコード</param>
		/// <param name="dtRosen">CS.M_LINE_PT</param>
		/// <param name="db">路線価文字DataTable</param>
		/// <param name="nPoint">本免、仮免フラグ</param>
		/// <param name="dAngle">角度</param>
		/// <returns></returns>
		private bool SetAttibuteText( int nLinkCode, DataTable dtRosen, DataTable db, 
										int nPoint, double dAngle )
		{
			// ELの先頭２桁は地図種別14に固定する
			string el = null;
			string filter = null;
			DataRow[] drs;
			DataRow dr = null;

			string strMain = null; //格納用
			string strPosition = null;	//格納用

			// Uses the same lookup as SetAttibuteSymbol: "14-G" plus eight zero-padded digits,
			// with exactly one M_ROSEN row required. On false the caller logs this EL and skips
			// the point.
			el = string.Format("{0}-G{1:00000000}",(Int16)14,nLinkCode);

			// ポイントテーブル取得条件の作成
			filter = string.Format("EL='{0}'",el);

			// 外周線テーブルレコードを取得
			drs = dtRosen.Select(filter);

			if(drs.Length == 1)
			{
				// get Symbol's position1 or position2 
				if( drs[0]["主要街路FLG"] != System.DBNull.Value )
				{
					strMain = (string)drs[0]["主要街路FLG"];
					strMain = strMain.Trim();
				}
				else //2 when 主要街路FLG=2
				{
					strMain = "2";
				}

				// Text rows use 313 for flag "1" and 311 otherwise, a pair separate from the arrow
				// values 312 and 310.
				if( strMain == "1" )
					strPosition = "313";
				else
					strPosition = "311";

				dr = db.NewRow();							// 行の生成
				dr["EL"] = drs[0]["EL"];			// ｼﾝﾎﾞﾙ/ﾚｲﾔ
				dr["XMAX"] = drs[0]["XMAX"];			// XMAX
				dr["YMAX"] = drs[0]["YMAX"];			// YMAX
				dr["XMIN"] = drs[0]["XMIN"];			// XMIN
				dr["YMIN"] = drs[0]["YMIN"];			// YMIN
				dr["LTP"] = strPosition;		// 路線価文字7
				dr["LAY"] = strPosition;		// 路線価文字7
				// The angle is stored as the double itself, so tenths such as 45.5 are kept,
				// unlike the truncated arrow angle.
				dr["ANG"] = dAngle;
				// Both callers pass 7 here.
				dr["POINT"] = nPoint;
				dr["ROSEN_N"] = drs[0]["路線番号"];

				// 2010.05 change
				if( drs[0]["主要街路FLG"] != System.DBNull.Value )
					dr["GAIRO_F"] = drs[0]["主要街路FLG"];
				else
					dr["GAIRO_F"] = "2";

				dr["ROSEN_K"] = drs[0]["路線価格"];
				dr["YOUTO"] = drs[0]["用途区分"];
				dr["JITEN_K"] = drs[0]["時点修正率FLG"];
				dr["JITEN_1"] = drs[0]["時点修正率1"];
				dr["ROSEN_K_J1"] = drs[0]["時点修正1価格"];
				dr["JITEN_2"] = drs[0]["時点修正率2"];
				dr["ROSEN_K_J2"] = drs[0]["時点修正2価格"];
				dr["JITEN_3"] = drs[0]["時点修正率3"];
				dr["ROSEN_K_J3"] = drs[0]["時点修正3価格"];
				dr["JYOU"] = drs[0]["状況類似番号"];

				// 2010.05 change
				dr["KAKUSA_A"] = drs[0]["総括格差率"];
				dr["ROSEN_NK"] = drs[0]["新路線価"];
				dr["KAKUSA_T"] = drs[0]["総合調整格差率"];
				
				// Exactly one row is added per successful call, which the caller relies on to keep
				// db aligned with sps.
				db.Rows.Add(dr);					// 行の追加
			}
			else
			{
				return false;
			}

			return true;
		}


		/// <summary>
		/// 属性設定
		/// </summary>
		/// <param name="dr">路線価レコード</param>
		/// <param name="db">路線価文字DataTable</param>
		/// <param name="nPoint">本免、仮免フラグ</param>
		/// <param name="dAngle">角度</param>
		/// <returns></returns>
		private bool SetAttibuteTextOne( DataRow dr, DataTable db, 
									int nPoint, double dAngle )
		{
			// Copies from the given M_ROSEN row without any lookup. dr is indexed at once, so it
			// must not be null, and the method always adds one row and returns true.
			string el = null;
			string filter = null;
			string strMain = null; //格納用
			string strPosition = null;	//格納用

			DataRow drDest = null;

			// get Symbol's position1 or position2 
			if( dr["主要街路FLG"] != System.DBNull.Value )
			{
				strMain = (string)dr["主要街路FLG"];
				strMain = strMain.Trim();
			}
			else //2 when 主要街路FLG=2
			{
				strMain = "2";
			}

			// Uses the same text pair, 313 for flag "1" and 311 otherwise, after the trim and the
			// DBNull default above.
			if( strMain == "1" )
				strPosition = "313";
			else
				strPosition = "311";

			drDest = db.NewRow();							// 行の生成
			drDest["EL"] = dr["EL"];			// ｼﾝﾎﾞﾙ/ﾚｲﾔ
			drDest["XMAX"] = dr["XMAX"];			// XMAX
			drDest["YMAX"] = dr["YMAX"];			// YMAX
			drDest["XMIN"] = dr["XMIN"];			// XMIN
			drDest["YMIN"] = dr["YMIN"];			// YMIN
			drDest["LTP"] = strPosition;		// 路線価文字7
			drDest["LAY"] = strPosition;		// 路線価文字7
			drDest["ANG"] = dAngle;
			drDest["POINT"] = nPoint;
			drDest["ROSEN_N"] = dr["路線番号"];

			// 2010.05 change
			if( dr["主要街路FLG"] != System.DBNull.Value )
				drDest["GAIRO_F"] = dr["主要街路FLG"];
			else
				drDest["GAIRO_F"] = "2";

			drDest["ROSEN_K"] = dr["路線価格"];
			drDest["YOUTO"] = dr["用途区分"];
			drDest["JITEN_K"] = dr["時点修正率FLG"];
			drDest["JITEN_1"] = dr["時点修正率1"];
			drDest["ROSEN_K_J1"] = dr["時点修正1価格"];
			drDest["JITEN_2"] = dr["時点修正率2"];
			drDest["ROSEN_K_J2"] = dr["時点修正2価格"];
			drDest["JITEN_3"] = dr["時点修正率3"];
			drDest["ROSEN_K_J3"] = dr["時点修正3価格"];
			drDest["JYOU"] = dr["状況類似番号"];

			// 2010.05 change
			drDest["KAKUSA_A"] = dr["総括格差率"];
			drDest["ROSEN_NK"] = dr["新路線価"];
			drDest["KAKUSA_T"] = dr["総合調整格差率"];
				
			db.Rows.Add(drDest);					// 行の追加

			return true;
		}



		/// <summary>
		/// 状況類似番号に該当する路線番号のリストを取得
		/// </summary>
		/// <param name="alRuiji">状況類似番号</param>
		/// <returns></returns>
		public ArrayList	GetRosenList( ArrayList alRuiji )
		{
			// Loads route number and similarity number for every M_ROSEN row from the OleDb
			// database found through GetAttPath(m_nCityCode), then keeps the route numbers whose
			// similarity number appears in alRuiji.
			string	DBPath = null;					// 相対パス
			string	ConnectStr = null;				// データベース接続文字列	
			System.Data.OleDb.OleDbConnection		cnn = null;
			System.Data.OleDb.OleDbDataAdapter		dca = null;
			DataTable	dtRosen;		
			string		whereStr = null;
			string		targetStr = null;
			string		sql = null;
			// 対象路線価文字リストの取得をフィルター設定
			DataRow[] drsValued;
			ArrayList	alWork = null;

			// 相対パスの取得
			DBPath = m_DataCommon.GetAttPath(m_nCityCode);

			// データベース接続文字列の取得
			ConnectStr = m_DataCommon.GetConnectStr( DBPath );
			try
			{
				// Constructing the connection only parses the connection string; nothing is opened
				// at this point.
				cnn = new System.Data.OleDb.OleDbConnection( ConnectStr );
			}
			catch(Exception e)
			{
				throw(e);
			}

			dca = new System.Data.OleDb.OleDbDataAdapter();

			// string.Format gets no arguments here, so the query is the literal text.
			sql = string.Format("SELECT 路線番号, 状況類似番号 FROM M_ROSEN" );

			dtRosen = new DataTable();
				
			// 接続インスタンスを生成
			dca.SelectCommand = cnn.CreateCommand();
			dca.SelectCommand.CommandText = sql;

			// データの取得
			try
			{
				// Fill opens the closed connection itself. On failure the adapter is disposed and
				// the connection closed before the exception is rethrown.
				dca.Fill( dtRosen );
			}
			catch(Exception e)
			{
				dca.Dispose();
				cnn.Close();
				throw(e);
			}
			dca.Dispose();

			// データベースから切断
			cnn.Close();

			// 路線リスト作成準備
			alWork = new ArrayList();

			// 状況類似のリスト数分ループ
			foreach( string strJ in alRuiji )
			{
				// 対象路線価文字リストの取得をフィルター設定
				targetStr = string.Format( "状況類似番号='{0}'", strJ );

				// 対象路線価文字レコードのデータを取得
				drsValued = dtRosen.Select(targetStr);
			
				// Matching is text equality inside quotes. A similarity number listed twice in
				// alRuiji adds its routes twice, and the result order follows alRuiji first, then
				// table order.
				for(int i=0; i<drsValued.Length; i++)
				{
					// The cast requires 路線番号 to be a non-null string; a DBNull value makes it
					// throw.
					alWork.Add( (string)drsValued[i]["路線番号"] );
				}
			}
			dtRosen.Dispose();

			// 対象状況類似番号数が0の場合、
			if(alWork.Count == 0)
			{
				// An empty result comes back as null rather than an empty list, so callers must
				// test for null before passing it to the export methods, which read al.Count.
				alWork = null;
				return null;
			}

			//対象状況類似番号数が0でない場合、
			else
			{
				return alWork;
			}
		}
	}
}
