/*
 * Lets the user cut a residence polygon with drawn lines, then records each resulting piece as its
 * own residence entry. The mouse-up handlers move m_ActionMode through Search, Select, Certify and
 * Separate: a click searches polygons, right clicks cycle through the candidates, and
 * CertifyFigure puts a temporary copy of the chosen polygon into m_KeepItems and switches the
 * temporary layer to rubber-band tracing. Each finished line arrives in MapCtrl1_ULayerEditBefore,
 * which runs SepareteItem over m_KeepItems and replaces the list with the pieces. A right click
 * with an empty trace calls SeparateFigure, which asks attributes for every piece, writes them and
 * rebuilds the original group; EditStart then resets the state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using ActiveMap.Map.MapObject;
using ActiveMap.Map.MapFigure;

namespace Rsn
{
	/// <summary>
	/// 図形編集（はさみ）クラス
	/// </summary>
	public class CEditSeparate : CEditCommon
	{
		/// <summary>
		/// The current pieces on the temporary layer. After CertifyFigure it holds one copy of the
		/// selected polygon, and each cutting line replaces it with the split result;
		/// SeparateFigure indexes it from 1.
		/// </summary>
		CAMObjects m_KeepItems;									//分割中図形リスト（１本目の線で分割済）
		/// <summary>
		/// The group the user picked; SeparateFigure rewrites or deletes it.
		/// </summary>
		CAMObject m_KeepItem = null;							//分割中の図形（１本目の線で分割済）
		/// <summary>
		/// The member of m_KeepItem that was copied for cutting; its LinkCode marks the member that
		/// SeparateFigure removes from the group.
		/// </summary>
		CAMObject m_SepItem = null;								//分割した図形

		//コンストラクタ
		public CEditSeparate(EditOpMode mode, CEditFigure EditFigure, CCommonData EditData) : base(mode, EditFigure, EditData)
		{
			m_KeepItems = new CAMObjects();	//分割した図形リスト
		}
		
		//メソッド
		/// <summary>
		/// マウスアップ左クリック時
		/// </summary>
		/// <param name="vtMap">図形座標</param>
		/// <returns>終了コード</returns>
		public override int MouseUpProcL(IVertex vtMap)
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;

			switch(m_ActionMode)
			{
				case EditActionMode.Search:		//線検索3
					SearchFigure();				//図形検索3
					break;
				case EditActionMode.Select:		//図形検索後4
					CertifyFigure();			//検索された図形を選択（編集開始） 5
					break;
				// A left click that starts a trace with at least one vertex clears m_bAddCancel,
				// so after that trace is abandoned the first right click only re-arms the flag and
				// a second one commits.
				case EditActionMode.Separate:	//編集開始後5
					//2本目の線がひかれていたら（追跡中線を取得できたら）、ｷｬﾝｾﾙを可能とする
					CULayerEditContents VtMove=MapCtrl1.GetULayerEditContents();//追跡中線取得
					if(VtMove != null && VtMove.AMObject != null)		//追跡中線が取れているか？
					{
						CVertices rgnVt = VtMove.AMObject.Vertices;		//線の取得
						if(rgnVt != null && rgnVt.Count > 0)			//線の取得不備はない
						{
							m_bAddCancel = false;						//左右削除フラグをOFF
						}
					}
					break;
				case EditActionMode.SearchNoCancel: //--- V5.5.4再編成防止 追加10/06
					break;
			}
			return 0;
		}

		/// <summary>
		/// マウスアップ右クリック時
		/// </summary>
		/// <returns>終了コード</returns>
		public override int MouseUpProcR()
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;

			switch(m_ActionMode)
			{
				case EditActionMode.Select:			//図形検索後
					SelectFigure();					//図形選択
					break;
				case EditActionMode.Search:			//線検索開始
					EditEnd();						//編集終了
					break;
				case EditActionMode.Certify:		//図形の選択後
					EditStart();					//編集開始
					break;
				// Acts only when no trace is in progress. With m_bAddCancel set, more than one
				// piece means at least one line has cut the polygon, so the pieces are committed;
				// a single piece means nothing was cut, so the edit ends. Otherwise the right
				// click just sets the flag.
				case EditActionMode.Separate:		//編集モード
					//２本目の線もONだけになっている。
					//追跡中線取得
					CULayerEditContents VtMove = MapCtrl1.GetULayerEditContents();
					if(VtMove != null && VtMove.AMObject != null)
					{
						CVertices rgnVt = VtMove.AMObject.Vertices;
						if(rgnVt != null && rgnVt.Count < 1)		//追跡中線の取得失敗
						{
							if(m_bAddCancel == true)
							{
								if(m_KeepItems.Count > 1)			//メインライン（１本目は）除く
								{
									SeparateFigure();
								}
								else
								{
									MapCtrl1.DeleteEditULayer(TEMP_LAYER);
									EditEnd();
								}
							}
							else
							{
								m_bAddCancel = true;				//左右削除フラグをON
							}
						}
					}
					break;
				case EditActionMode.SearchNoCancel://--- V5.5.4再編成防止 追加10/06
					break;
			}
			return 0;
		}

		/// <summary>
		///(図形編集中の)編集前文ﾍﾟﾝｼﾞｬｰ図形の線
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void MapCtrl1_ULayerEditBefore(object sender, ULayerEditBeforeEventArgs e)
		{
			// Only finished lines serve as cutting lines; other figure types are left to the
			// control unchanged.
			if(e.EditObject.Type != FigureType.ftLine)	//編集図形が線以外はやらない。
			{
				return;
			}

			int ret = 0;
			m_RsnCommon.MainForm.Cursor = Cursors.WaitCursor;
			m_RsnCommon.SetMainText("図形を分割中…");
			try
			{
				// Every current piece is cut again, so lines can be drawn one after another;
				// m_KeepItems is replaced by the returned list whether or not the cut succeeded.
				ret = SepareteItem(e.EditObject,m_KeepItems,out m_KeepItems);
			}
			finally
			{
				m_RsnCommon.MainForm.Cursor = Cursors.Default;
				m_RsnCommon.SetMainText(GetMsgText());
			}

			if(ret < 0)
			{
				MessageBox.Show("分割できませんでした。","シミュレーションプログラム",MessageBoxButtons.OK,MessageBoxIcon.Information);
				e.Cancel = true;
				m_RsnCommon.MapCtrl1.DeleteEditULayer(TEMP_LAYER);
				EditEnd();
				return;
			}
			// The drawn line itself is not stored, because the edit is cancelled. m_bAddCancel is
			// set so that a right click without a new trace commits the pieces.
			e.Cancel = true;
			m_bAddCancel = true;
		}
		#region overrideメソッド

		/// <summary>
		/// 編集開始モード
		/// </summary>
		public override void EditStart()
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			// Returns to the initial search state and discards the pieces of any earlier attempt.
			m_ActionMode = EditActionMode.Search;
			m_KeepItem = null;							//分割中図形なし
			m_KeepItems.Clear();						//分割後図形リスト初期化
			SetMouseRect(true);							//マウスクリッカーを図枠に設置

			base.EditStart();

			SetColorLight();							//色薄し
			m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey, m_EditData.Type, m_EditLayer, false);//図形を黒にする
			// For Tika data the Kouji layer is also returned to its default colours.
			if(m_EditData.Type == DataKind.Tika)		//地価 is 工事
			{
				m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey, DataKind.Kouji, m_EditLayer2, false);
			} 

			MapCtrl1.InvalidateCtrl();					//再描画
		}

		/// <summary>
		/// 図形を検索
		/// </summary>
		private void SearchFigure()
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			CAMObjects rgnItems = null;
			CMapIntList iclient = null;

			iclient = new CMapIntList();
			iclient.Add(MapCtrl1.DefaultMapClientID);
			// Only the default map client is searched.
			rgnItems = SearchFigure(iclient,false);		//ポリゴン検索を行う

			System.Collections.ArrayList rgnRslt = null;
			rgnRslt = GetResultItem(rgnItems);
			if(rgnRslt.Count < 1)
			{
				MessageBox.Show("図形が見つかりません。","シミュレーションプログラム",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}

			m_SelectItems = rgnRslt;					//選んだ図形を集約
			SelectFigure();				//図形選択 4
		}

		/// <summary>
		/// 図形を選択
		/// </summary>
		private void SelectFigure()
		{
			if(m_SelectItems == null)
			{
				return;
			}
			
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			string sMsg = null;
			CSelectAM selitm = null;

			// Each call advances to the next candidate, so repeated right clicks cycle through
			// m_SelectItems; moving past the last candidate restarts through EditStart.
			m_SelectIndex++;
			MapCtrl1.ClearFillItem(m_SelectItemSub);//ﾏｯﾌﾟｺﾝﾄﾛｰﾙからFillItemメソッドによって設定された塗り潰し要素をすべて解除する。
			if(m_SelectIndex >= m_SelectItems.Count)	//最後までいけば。
			{
				EditStart();//ここから来たら一巡した（無限ループ防止）
				return;
			}

			selitm = m_SelectItems[m_SelectIndex] as CSelectAM;
			m_SelectItem = selitm.Parent;				//選択図形：親子本体
			m_SelectItemSub = selitm.Child;				//選択図形：親子色替え

			m_EditFigure.SetFillItem(m_SelectItemSub, m_EditData);//図形の塗りつぶし
			MapCtrl1.FillItem(m_SelectItemSub);			//NotInvalidateプロパティがtrue：指定された図形の色を待避して、選択色に融合してマップ画面描画
			m_EditFigure.SetULayerColorLight();			//色薄し図形

			// A single hit is accepted at once, without asking the user.
			if(m_SelectItems.Count == 1)	//選択された図形数は１か
			{
				CertifyFigure();			//図形検索完了（ここがいいか）
				return;
			}

			m_ActionMode = EditActionMode.Select;					//メンバ変数：選択状況
			MapCtrl1.InvalidateCtrl();								//再編画1

			sMsg = "図形を選択してください。左ｸﾘｯｸ：決定／右ｸﾘｯｸ：";//編集開始ボタン押下後5  
			// The hint names what a right click does next: show another candidate, or cancel when
			// this is the last one.
			if(m_SelectIndex < m_SelectItems.Count - 1)		
			{				
				sMsg += "次の図形";
			}
			else
			{
				sMsg += "ｷｬﾝｾﾙ";							//もう線の右ｸﾘｯｸ検索ができない。
			}
			m_RsnCommon.SetMainText(sMsg);					//ステータスバー表示をセット
		}

		/// <summary>
		/// 図形検索完了
		/// </summary>
		private void CertifyFigure()
		{
			if(m_SelectItem == null)
			{
				return;
			}
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			CAMObject rgnItem = null;
			m_ActionMode = EditActionMode.Certify;	//編集開始5

			// The whole group is kept for SeparateFigure, while only its sub-figure of the edited
			// type is cut.
			m_KeepItem = m_SelectItem;				//選択図形：親子本体を分割中図形に退避
			rgnItem = GetSubItemResult(m_SelectItem,m_EditData.GetFigureType());//目的属性を保持している図形なら図形返却
			// If no such sub-figure exists, the mode stays Certify, so the next right click
			// restarts through EditStart.
			if(rgnItem == null)						//目的属性を保持している図形が見つからないとき
			{
				return;
			}

			m_SepItem = rgnItem;					//分割した図形
			// The cut works on a new temporary polygon built from the sub-figure's vertices, so
			// the map figure is untouched until the split is committed.
			rgnItem = CreateSepPoly(rgnItem.Vertices);//分割後：線作成

			CUPoly rgnKeep = m_SepItem.ULayerObject as CUPoly;//分割線
			CUPoly rgnPoly = rgnItem.ULayerObject as CUPoly;  //分割後線
			if(rgnKeep != null && rgnPoly != null)
			{
				// The inner vertex lists are carried over so that SepareteItem can pass each one
				// to the piece that contains it.
				rgnPoly.InVerticesList = rgnKeep.InVerticesList;//分割線で作成された線のInVerticesListを作り、これは分割図形全体線に維持される。
			}
			m_KeepItems.Add(rgnItem);				//分割線追加

	
			MapCtrl1.SetDrawULayer(TEMP_LAYER,true);	//描画属性True
			MapCtrl1.EditUlayer(TEMP_LAYER,ULayerModeEnum.TrackRubberBand);//追跡付線：編集モードの設定(ラバーバンド：追跡付)

			MapCtrl1.SetULayerCommonDisp(TEMP_LAYER,UFigureType.ufPolygon,CommonDispMode.Common);//描画モード設定
			MapCtrl1.SetULayerCommonDisp(TEMP_LAYER,UFigureType.ufPolyline,CommonDispMode.Common);//線
			MapCtrl1.UBorderWidth = 3;					//線の太さ, MapCtrl.UFillStyle プロパティを使用する場合
			MapCtrl1.UBorderColor = Color.Black;		//線の色
			MapCtrl1.UBorderStyle = BorderStyleEnum.Solid;//罫線（線）のスタイルを表す列挙型の値, MapCtrl.UBackColor プロパティと MapCtrl.UGradientStyle プロパティを使用する場合

			//矢印は付けない
			MapCtrl1.UArrowTypeS = ArrowTypeEnum.Null;
			MapCtrl1.UArrowTypeE = ArrowTypeEnum.Null;

			MapCtrl1.ToULayDatabase = false;
			MapCtrl1.MousePointer = null;
			
			SetULayerToFront2(TEMP_LAYER);

			m_ActionMode = EditActionMode.Separate;		//分割モードに

			// Zooms to the piece's bounding rectangle plus a margin.
			SetWindowRect(CMapFunc.GetPointRect(rgnItem.Vertices));//ウィンドウサイズ ２点で５０スライスで。
			m_RsnCommon.SetMainText(GetMsgText());		//ステータスバー表示をセット
			MapCtrl1.InvalidateCtrl();					//再編画3
		}

		/// <summary>
		/// ウィンドウサイズ
		/// </summary>
		/// <param name="rt">外接矩形</param>
		private void SetWindowRect(IRect rt)
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			IRect rc = new CIRect();

			// A null rectangle leaves the view unchanged.
			if(rt == null)
			{
				return;
			}
			int x,y;
			MapCtrl1.MapXYToPixel(rt.Left,rt.Top,out x,out y);
			rc.Left = x;
			rc.Top = y;
			MapCtrl1.MapXYToPixel(rt.Right,rt.Bottom,out x,out y);
			rc.Right = x;
			rc.Bottom = y;
			// The margin is applied in pixels, so it looks the same on screen at any zoom; the
			// rectangle is then converted back to map coordinates for SetWindowRect.
			rc.InflateClient(50,50);

			MapCtrl1.PixelToMapXY(rc.Left,rc.Top,ref x,ref y);
			rc.Left = x;
			rc.Top = y;
			MapCtrl1.PixelToMapXY(rc.Right,rc.Bottom,ref x,ref y);
			rc.Right = x;
			rc.Bottom = y;
			MapCtrl1.SetWindowRect(rc);
		}

		/// <summary>
		/// 追跡中ULAYER:　LayerNo（1000未満）を最前面に
		/// </summary>
		/// <param name="LayerNo">LayerNo（1000未満）</param>
		private void SetULayerToFront2(int LayerNo)
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			MapCtrl1.SetULayerDrawOrder(LayerNo,11);
		}

		/// <summary>
		/// 図形を分割する
		/// </summary>
		/// <param name="amLine">編集で入力した線</param>
		/// <param name="amsPoly">本体図形</param>
		/// <param name="amsRtn"></param>
		/// <returns></returns>
		private int SepareteItem(ActiveMap.Map.MapObject.CAMObject amLine,
									CAMObjects amsPoly,
									out CAMObjects amsRtn)
		{
			CVerticesList vtslstRtn = null;
			int ret = 0;
			CAMObject amChg = null;
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;

			// amsRtn is assigned before any check, so the caller always receives a list, which is
			// empty when the line is rejected.
			amsRtn = new CAMObjects();

			//引数チェック
			if(amLine == null || amLine.ULayerObject == null
				|| amLine.Type != ActiveMap.Map.MapObject.FigureType.ftLine)//引数がNULLか（片方の引数も居らないのでは）
			{
				return -1;
			}

			//線で連結しているか？
			int ret2;
			//データで分割線の処理
			foreach(CAMObject amPoly in amsPoly)						//分割する図形リストのそれぞれの図形について
			{
				// A return of 0 means the line cut amPoly; vtslstRtn then holds one vertex list
				// per piece.
				ret2 = CCalculation.Separate(amLine,amPoly,ref vtslstRtn);
				if(ret2 == 0)
				{
					foreach(CVertices rgnVts in vtslstRtn)				//引数２の頂点取得
					{
						amChg = CreateSepPoly(rgnVts);					//分割結果図形を作る
						
						CUPoly uamPoly = amPoly.ULayerObject as CUPoly;
						CUPoly uamChg = amChg.ULayerObject as CUPoly;
						if(uamPoly != null && uamChg != null && uamPoly.InVerticesList != null)
							//分割図形を構成する既設InVerticesList　が存在する？
						{
							//注）分割線１本を分割線は、CVerticesListが２になるので、ここに辿りついていない。
							foreach(CVertices rgnVt in uamPoly.InVerticesList) //複数
							{
								// Each inner vertex list of the original polygon is given to every
								// piece whose area contains it.
								if(CMapSearch.AreaSearchPoly(rgnVt,rgnVts,false,true))
								{
									if(uamChg.InVerticesList == null)
										uamChg.InVerticesList = new CVerticesList();//分割図形に線を積むための器
									uamChg.InVerticesList.Add(rgnVt);
								}
							}
						}
						
						amsRtn.Add(amChg);//分割した図形を作る：リストに

						// Any problem that CheckFigure reports for a piece aborts the whole cut
						// with -1.
						if(CULayCommon.CheckFigure(uamChg) != ActiveMap.Map.MapObject.CheckFigureResult.No)//けんちく線が埋もれる。
						{
							return -1;
						}

						MapCtrl1.AddItem(amChg,false);//分割した図形を追加(波及する再描画はしない。）
					}
				}
				else
				{		
					// A polygon the line misses is kept as it is, so the other pieces can still be
					// cut.
					amsRtn.Add(amPoly);		//図形に分割出来ない場合は、そのままの図形を返す。　//次の図形を処理する。住宅図で「注」がでてはいけないから。
				}
			}

			ret = 0;
			//処理成功チェック
			//入力した図形数＜分割結果図形数か判定
			if(amsRtn.Count <= amsPoly.Count)
			{
				ret = -1;
			}

			return ret ;
		}

		/// <summary>
		/// 分割結果図形を作る
		/// </summary>
		/// <param name="vts">編集図形につけた線の頂点</param>
		/// <returns></returns>
		private CAMObject CreateSepPoly(CVertices vts)
		{
			CAMObject rgnItem = new CAMObject();
			CUPoly rgnPoly = new CUPoly();

			// Pieces are always polygons on TEMP_LAYER with a black border and hatched fill, so
			// they stand out against the lightened map.
			rgnItem.Type = FigureType.uftPolygon;				//分割した結果もポリゴン図形限定となる。
			rgnPoly.LayerNo = TEMP_LAYER;						//追跡レイヤは最前面に描画
			rgnPoly.Vertices = vts;								//頂点設定

			rgnPoly.BorderWidth = 3;							//線の太さ, MapCtrl.UFillStyle プロパティを使用する場合
			rgnPoly.BorderColor = Color.Black;					//線の色
			rgnPoly.BorderStyle = BorderStyleEnum.Solid;		//罫線（線）のスタイルを表す列挙型の値, MapCtrl.UBackColor プロパティと MapCtrl.UGradientStyle プロパティを使用する場合
			rgnPoly.FillStyle = FillStyleEnum.Hatch4;			//透過（塗りつぶし） ハッチング

			rgnItem.ULayerObject = rgnPoly;
			return rgnItem;
		}

		/// <summary>
		/// 居住地の分割確定処理
		/// </summary>
		private void SeparateFigure()
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			CAMObject erasedItem = null;				//編集した分割用図形
			ArrayList Records = new ArrayList();		//変更したDBデータ 5
			CJkoData rgnKoziData1 = null;
			CJkoData rgnKoziData2 = null;
			CAMObjects pointItems = new CAMObjects();
			string firstNum = " ";

			// Committing needs at least two pieces, a selected group and Rij data; otherwise the
			// pieces are dropped and editing restarts.
			if(m_KeepItems.Count < 2 || m_KeepItem == null || m_EditData.Type != DataKind.Rij)	//引数チェック
			{
				MapCtrl1.DeleteEditULayer(TEMP_LAYER);
				EditStart();					//編集開始
				return;
			}

			// The flag is set before the confirmation, so it stays set even if the user answers
			// No.
			CRsnCommon.UpdateFigure = true;

			DialogResult ret = MessageBox.Show("分割処理を実行します。よろしいですか？","シミュレーションプログラム",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			if(ret == DialogResult.No)
			{
				MapCtrl1.DeleteEditULayer(TEMP_LAYER);
				EditStart();
				return;
			}
			ArrayList rijNums = new ArrayList();
			ArrayList rijNames = new ArrayList();

			//居住簿の分割の場合、連番号等を入力させる 2005.8.6
			//1.11 ラベルタイトルを入力値参照へ変更。
			erasedItem = GetSubItem(m_SelectItem,FigureType.ftTitle );
			if(erasedItem != null
				&& erasedItem.ULayerObject != null && erasedItem.ULayerObject is CUText)
			{
				CUText uamText = erasedItem.ULayerObject as CUText;
				rijNames.Add(uamText.Text);
				firstNum = uamText.Text;
			}

			// Each piece is highlighted in turn while its attributes are asked. Cancel at any
			// piece aborts before anything is written, because the records are only inserted in
			// the second loop.
			for(int i=1;i<=m_KeepItems.Count;i++)
			{
				erasedItem = m_KeepItems[i];

				rgnKoziData1 = new CJkoData(m_EditFigure);
				rgnKoziData1.SetDef();				//未設定になる？？
				
				MapCtrl1.ClearFillItemAll();			//色底をデフォルトの色に戻し外部の色を解除
				erasedItem.FillStyle = MARK_FILLSTYLE;//透過（塗りつぶし スタイル）
				erasedItem.FillColor = MARK_COLOR;	//塗りつぶし色
				MapCtrl1.FillItem(erasedItem);			//選択図形の塗りつぶし
				MapCtrl1.InvalidateCtrl();			//再描画

				DialogResult ret2 = InputRijAttr(rgnKoziData1,rijNums,rijNames);//分割後図形の仮属性を決める。
				if(ret2 == DialogResult.Cancel)
				{
					MapCtrl1.DeleteEditULayer(TEMP_LAYER);
					EditStart();					//編集開始
					return;
				}

				// Numbers already given reach later dialogs through rijNums. Records keeps the
				// same order as m_KeepItems, so Records[i-1] belongs to m_KeepItems[i].
				rijNums.Add(rgnKoziData1.Num);
				Records.Add(rgnKoziData1);
			}

			m_RsnCommon.SetMainText("分割処理実行中");
			MapCtrl1.NotInvalidate = true;
					
			CUGroup uamGroup = m_KeepItem.ULayerObject as CUGroup;//分割対象図形
			if(uamGroup == null)
			{
				EditStart();
				return;
			}

			try
			{
				CRsnData rsnData = new CRsnData(m_EditFigure);
				rsnData.SetRijNull(m_RsnCommon.EditCityCode,firstNum);
				
				CHjnData hjnData = new CHjnData(m_EditFigure);
				hjnData.SetRijNull(m_RsnCommon.EditCityCode,firstNum);

				CAMObject newItem2 = null;
				for(int i=1;i<=m_KeepItems.Count;i++)
				{
					erasedItem = m_KeepItems[i];			//分割用図形から１つ取得 新単位区ポリゴン
					rgnKoziData1 = Records[i-1] as CJkoData;//リストに追加
					SetAddRijPoly(erasedItem.ULayerObject,rgnKoziData1);
					MapCtrl1.AddItem(erasedItem,true);		//分割後図形一時図形として追加
					CAMObject newItem = CreateText(erasedItem,rgnKoziData1,false);
					MapCtrl1.AddItem(newItem,true);			//符号追加

					// When the group has more than two members and a piece keeps the original
					// number, that piece stays in the original group: its polygon and label go
					// into pointItems and its record into rgnKoziData2. Every other piece becomes
					// a new group with its own inserted record.
					if(uamGroup.ULayerObjects.Count > 2 && rgnKoziData1.Num == firstNum)
					{
						pointItems.Add(GetItem(erasedItem));
						pointItems.Add(GetItem(newItem));
						rgnKoziData2 = rgnKoziData1;
					}
					else
					{
						newItem2 = CreateGroup(erasedItem,newItem);//分割後図形でグループ作成
						rgnKoziData1.LinkCode = newItem2.LinkCode;
						rgnKoziData1.Insert();				//居住簿データ挿入
						UpdateAttr(newItem2,rgnKoziData1,rsnData);//DB登録,連携処理も。
						UpdateAttr(newItem2,rgnKoziData1,hjnData);//DB登録,連携処理も。
					}
				}

				//属性コピーのため、線が０本になるのはグループから除き削除
				if(uamGroup.ULayerObjects.Count <= 2)
				{
					// With two or fewer members the group is replaced outright: its attributes and
					// figure are deleted, and only the new groups remain.
					DeleteAttr(m_KeepItem,m_EditData,false);
					DeleteItem(m_KeepItem);
				}
				else
				{
					//分割図形削除
					CAMObjects DelItems = new CAMObjects();
					CAMObject rgnItem = null;
					// Members are gathered first and removed after the loop, so the collection is
					// not changed while it is being walked. A member is removed if it is the cut
					// figure, or if it is a title whose rectangle lies inside the cut figure's
					// area.
					for(int i=1;i<=uamGroup.ULayerObjects.Count;i++)
					{
						rgnItem = uamGroup.ULayerObjects[i];
						if(rgnItem.LinkCode == m_SepItem.LinkCode)
						{
							DelItems.Add(rgnItem);
						}
						else if(rgnItem.Type == FigureType.ftTitle )
						{
							//記号の矩形から頂点を作る
							CVertices vertices = new CVertices();
							vertices.Add(rgnItem.Rect.Left,rgnItem.Rect.Top);
							vertices.Add(rgnItem.Rect.Right,rgnItem.Rect.Top);
							vertices.Add(rgnItem.Rect.Right,rgnItem.Rect.Bottom);
							vertices.Add(rgnItem.Rect.Left,rgnItem.Rect.Bottom);
							//含まれる区域にあれば
							if(CMapSearch.AreaSearchPoly(m_SepItem.Vertices,vertices,false,true))
							{
								DelItems.Add(rgnItem);
							}
						}
					}

					foreach(CAMObject delitem in DelItems)
					{
						uamGroup.ULayerObjects.Remove(delitem);
					}

					// The remaining members take the attributes of the piece that kept the
					// original number.
					if(rgnKoziData2 != null)
					{
						foreach(CAMObject itemPoly in uamGroup.ULayerObjects)
						{
							SetAddRijPoly(itemPoly.ULayerObject,rgnKoziData2);
						}
					}

					foreach(CAMObject pItem in pointItems)
					{
						uamGroup.ULayerObjects.Add(pItem);
					}
					MapCtrl1.UpdateItem(m_KeepItem,true);

					foreach(CAMObject delitem in DelItems)
					{
						MapCtrl1.DeleteItem(delitem.LinkCode);
					}

					// If a piece kept the original number, its record is re-linked to the group
					// and updated. Otherwise the last piece's record object is re-linked and
					// reloaded through GetData for the group's own entry.
					if(rgnKoziData2 != null)
					{
						rgnKoziData2.LinkCode = m_KeepItem.LinkCode;
						rgnKoziData2.Update();
					}
					else
					{
						rgnKoziData2 = rgnKoziData1;
						rgnKoziData2.LinkCode = m_KeepItem.LinkCode;
						rgnKoziData2.GetData();				//居住簿データ取得
					}

					UpdateAttr(m_KeepItem,rgnKoziData2,rsnData);//DB登録,連携処理も。
					UpdateAttr(m_KeepItem,rgnKoziData2,hjnData);//DB登録,連携処理も。
				}
				
				// Factor records for the old number are removed once, after all pieces are
				// written.
				m_RsnCommon.DelFactorByRij(firstNum);//因子管理を削除

			}
			finally
			{
				// Runs on success and on exception, so the temporary layer is always cleared and
				// redrawing is re-enabled.
				MapCtrl1.DeleteEditULayer(TEMP_LAYER);	//分割中図形を削除
				m_RsnCommon.SetMainText("");
				MapCtrl1.NotInvalidate = false;
			}
			EditStart();		//編集開始
		}

		#endregion
	}
}
