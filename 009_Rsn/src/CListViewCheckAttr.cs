/*
 * Runs an attribute check over the polygons of a similar-situation area group and shows each
 * finding as a row of a four-column list view, colouring the matching map object. Init must be
 * called first to bind the map control and shared data. CreateList then walks each polygon, finds
 * the map groups that cross it and classifies them against its holes. It queries M_HYOJN and
 * M_ROSEN by link code and calls Add whenever a similar-situation number is empty or differs from
 * the one set through JkoNo. Add keeps a link-code lookup for tooltips and saved colours, updates
 * the error summary and raises EverythingOK. Selecting a row re-highlights its object and raises
 * FoundCheckAttr, hovering a listed map object selects its row through DrawToolTip, and ClearList
 * resets all of this between runs.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;
using ActiveMap.Map.MapFigure;
namespace Rsn {

	/// <summary>
	/// CListView の概要の説明です。
	/// </summary>
	public class CListViewCheckAttr : ListView, IDrawToolTip {
		/// <summary>
		/// Map control taken from the edit figure in Init; CreateList, Add and the selection
		/// handler all draw through it, so Init must run before any of them.
		/// </summary>
		private MapCtrl MapCtrl1;
		private CRsnCommon m_RsnCommon;
		private CEditFigure m_EditFigure;
		/// <summary>
		/// Object highlighted for the previously selected row; its link code is compared on each
		/// selection to decide whether it must be refilled.
		/// </summary>
		private CAMObject m_OldAMObject;
		/// <summary>
		/// Area label group filled for the previous selection; it is cleared from the map before
		/// the next selection is drawn, and becomes an empty CAMObject when a row has no other area
		/// to show.
		/// </summary>
		private CAMObject m_OldAMObjectJkoArea;
		/// <summary>
		/// Maps a link code to its CheckAttr, filled by Add for each listed object and its centre
		/// points, so DrawToolTip can map a hovered map object back to its row.
		/// </summary>
		private IDictionary m_ToolTipInfo;
		private CRsnData m_RsnData;
		private CHjnData m_HjnData;
		private CCommonData m_EditData;
		/// <summary>
		/// Similar-situation number of the area under check; database rows whose number differs
		/// from it are reported, and it also names the CSV file and fills its first line.
		/// </summary>
		private string m_ListJkoNo;
		/// <summary>
		/// Set by the caller before CreateList and folded into the logical error class there.
		/// </summary>
		private bool m_bMissingBaseGairo;
		/// <summary>
		/// Fill colour saved by Add the first time a non-logical item's link code is listed;
		/// logical items use it on selection when present.
		/// </summary>
		private IDictionary m_ConsiColors;
		/// <summary>
		/// Stays true until Add lists a road-price line item whose icon is not the warning icon 1;
		/// ClearList sets it back.
		/// </summary>
		public bool IsAllWarning = true;
		private CErrSummary m_SummaryInner;
		/// <summary>
		/// Raised once at the start of CreateList with a null message and the current area number.
		/// </summary>
		public event StatusResultHandler StatusResult; // デリゲートの定義
		/// <summary>
		/// Raised from the selection handler after the selected object has been highlighted.
		/// </summary>
		public event FoundCheckAttrHandler FoundCheckAttr; // デリゲートの定義
		/// <summary>
		/// Raised through OnEverythingOK with each summary value after every Add and at the end of
		/// CreateList.
		/// </summary>
		public event EverythingOKHandler EverythingOK; // デリゲートの定義
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Builds the four columns that CheckAttr rows fill (number, type, similar-situation
		/// number, details) and allocates the lookup tables, so Add and ClearList never see null
		/// tables; map-bound state waits for Init.
		/// </summary>
		public CListViewCheckAttr() {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			m_ToolTipInfo = new Hashtable();
			m_ConsiColors = new Hashtable();
			m_OldAMObject = new CAMObject();
			m_OldAMObjectJkoArea = new CAMObject();
			//リストビューコントロールにカラムを追加
			Columns.Add("番号", 100, HorizontalAlignment.Left);
			Columns.Add("種類", 80, HorizontalAlignment.Left);
			Columns.Add("状況類似番号", 105, HorizontalAlignment.Left);
			Columns.Add("詳細情報", 375, HorizontalAlignment.Left);
			//リストビューコントロールのスタイルを指定
			HeaderStyle = ColumnHeaderStyle.Clickable;
			MultiSelect = false;
			BackColor = Color.Brown;
			m_SummaryInner = new CErrSummary();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Removes this control as the map's tooltip drawer, which CreateList registered, so
			// the map stops calling back into it.
			if(MapCtrl1 != null) {
				MapCtrl1.ClearULayerDrawToolTip();
			}
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		///デザイナ サポートに必要なメソッドです。このメソッドの内容を
		///コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		public CAMObject ActiveAMObject {
			get { return m_OldAMObject; }
		}
		/// <summary>
		/// Picks the data object for the highlighted object's layer: layer 14 uses the Rsn data and
		/// any other layer the Hjn data, both built in Init. Returns null when the highlighted
		/// object has no layer object.
		/// </summary>
		public CCommonData EditData {
			get {
				if(m_OldAMObject.ULayerObject == null) {
					return null;
				}
				if(m_OldAMObject.ULayerObject.LayerNo == 14) {
					m_EditData = m_RsnData;
				} else {
					m_EditData = m_HjnData;
				}
				return m_EditData;
			}
		}
		public bool MissingBaseGairo {
			get { return m_bMissingBaseGairo; }
			set { m_bMissingBaseGairo = value; }
		}
		public string JkoNo {
			set { m_ListJkoNo = value; }
		}
		private CErrSummary Summary {
			get {
				return m_SummaryInner;
			}
		}
		/// <summary>
		/// 検索条件のリンクコードをパラメータとして設定
		/// </summary>
		private static void SetLinkCodeParameter(OleDbCommand cmd, string linkCode) {
			// OleDb binds ? placeholders by position, so clearing first leaves exactly one value
			// for the single ? in each query; a null link code is sent as an empty string.
			cmd.Parameters.Clear();
			cmd.Parameters.AddWithValue("EL", linkCode == null ? "" : linkCode);
		}
		/// <summary>
		/// ds.Tables[0] holds Rsn rows and ds.Tables[1] Hjn rows, each with the link code in column
		/// 0. Rows matched to map objects are removed from these tables, so the caller's DataSet
		/// changes and whatever remains is reported as outside the area. The list is not cleared
		/// here; call ClearList first.
		/// </summary>
		public void CreateList(DataSet ds, CAMObject amPolyGroup) {
			#region ステータスバーの準備
			string sMsg = null;
			m_RsnCommon.SetMainText("属性チェック中です。");
			#endregion
			#region 標準宅地路線価線の状況類似番号の取得
			DataTable dtRsn = ds.Tables[0];
			DataTable dtHjn = ds.Tables[1];
			#region エラーチェック
			// Classifies which inputs are missing from the row counts; for example, Rsn rows
			// present, no Hjn rows and MissingBaseGairo set gives HjnBaseNoneErr. Later code tests
			// the result both by equality and by flag bits.
			LogicalErr lErr = LogicalErr.None;
			if(dtRsn.Rows.Count < 1 && dtHjn.Rows.Count < 1) {
				lErr = LogicalErr.HjnRsnNoneErr;
			} else if(dtRsn.Rows.Count < 1 && dtHjn.Rows.Count > 0) {
				lErr = LogicalErr.RsnNoneErr;
			} else if(dtRsn.Rows.Count>0 && dtHjn.Rows.Count < 1) {
				lErr = LogicalErr.HjnNoneErr;
				if(m_bMissingBaseGairo == true) {
					lErr = LogicalErr.HjnBaseNoneErr;
				}

			} else if(m_bMissingBaseGairo == true) {
				lErr = LogicalErr.BaseNoneErr;
			}
			#endregion
			#endregion
			#region ラベリング設定を削除
			CMapIntList li = new CMapIntList();
			li.Add(14);
			li.Add(15);
			// Layers 14 and 15 take part in hover tooltips, which the map hands to DrawToolTip.
			MapCtrl1.SetULayerToolTipLayerList(li);
			MapCtrl1.SetULayerDrawToolTip((IDrawToolTip)this);
			#endregion
			StatusResult(sMsg, m_ListJkoNo);
			// The connection is closed in the finally block on every path, including the early
			// returns inside the loop.
			OleDbConnection con = new OleDbConnection(CRsnCommon.GetConStr(m_RsnCommon.EditCityCode));
			try {
				con.Open();
				using(OleDbCommand cmd = con.CreateCommand()) {
					CUGroup ul = amPolyGroup.ULayerObject as CUGroup;
					// k counts the polygons still to process and is decremented at the end of each
					// pass, so k == 1 marks the last polygon.
					int k = ul.ULayerObjects.Search(UFigureType.Polygon).Count;
					foreach(CAMObject amo in ul.ULayerObjects.Search(UFigureType.Polygon)) {
						#region 図形情報の取得
						CUPoly up = amo.ULayerObject as CUPoly;
						CVertices v = up.Vertices;
						// Inner rings (holes) of the polygon; null when it has none.
						CVerticesList vl = up.InVerticesList;
						CAMObjects CrossItems = new CAMObjects();
						CAMObjects InAreaItems = new CAMObjects();
						// Link codes from the hole search: groups with a centre point in a hole
						// are excluded from the area, groups lying inside a hole and groups
						// crossing a hole edge. CrossItemsList is also reused below to record link
						// codes already reported.
						ArrayList CrossItemsList = new ArrayList();
						ArrayList InAreaItemsList = new ArrayList();
						ArrayList ExitAreaItemsList = new ArrayList();
						#endregion
						#region マップ検索のレイヤーの設定
						CMapLayerLists mlls = new CMapLayerLists();
						CMapLayerList ml = new CMapLayerList(-1);
						ml.LayerList.Add(14);
						ml.LayerList.Add(15);
						mlls.Add(ml);
						// Symbol zoom on layer 15 is switched on only for the duration of the map
						// search and switched off again once it is done.
						MapCtrl1.SetULayerSymbolZoom(15, true);
						#endregion
						#region マップ検索
						CAMObjects CrossSearches = MapCtrl1.AreaSearchEx(mlls, AreaSearchMode.Cross, 0, false, true, null, v);
						#region 穴あきの検索のチェック
						if(vl != null) {
							#region 穴検索
							foreach(CVertices v2 in vl) {
								CAMObjects InAreaSearches = MapCtrl1.AreaSearchEx(mlls, AreaSearchMode.Cross, 0, false, true, null, v2);
								foreach(CAMObject OutObj in InAreaSearches) {
									// b_Out_InLine starts true and is ANDed, so it means every
									// polyline lies inside the hole, and it stays true for a group
									// with none; b_Out_CrossLine starts false and is ORed, so one
									// crossing polyline is enough. Only the first matching class
									// is recorded.
									bool b_Out_InArea = false;
									bool b_Out_InLine = true;
									bool b_Out_CrossLine = false;
									CUGroup ul_Out = OutObj.ULayerObject as CUGroup;
									if(ul_Out.ULayerObjects.Search(UFigureType.CenterPoint).Count > 0) {
										b_Out_InArea = true;
									}
									foreach(CAMObject InObj_Polyline in ul_Out.ULayerObjects.Search(UFigureType.Polyline)) {
										b_Out_InLine &= CMapSearch.AreaSearchLine(v2, InObj_Polyline.Vertices, true, true);
									}
									foreach(CAMObject CrossObj_Polyline in ul_Out.ULayerObjects.Search(UFigureType.Polyline)) {
										b_Out_CrossLine |= CMapSearch.AreaSearchLine(v2, CrossObj_Polyline.Vertices, false, true);
									}
									if(b_Out_InArea) {
										ExitAreaItemsList.Add(OutObj.LinkCode);
									} else if(b_Out_InLine) {
										InAreaItemsList.Add(OutObj.LinkCode);
									} else if(b_Out_CrossLine) {
										CrossItemsList.Add(OutObj.LinkCode);
									}
								}
							}
						}
						#endregion
						#endregion
						MapCtrl1.SetULayerSymbolZoom(15, false);
						#endregion
						#region	マップ検索で見つかった要素のデータベースチェック（標準宅地路線価線）
						// Each group crossing the outer ring has its centre points checked against
						// M_HYOJN and is then sorted into InAreaItems and CrossItems by its
						// polylines.
						foreach(CAMObject Obj in CrossSearches) {
							if(Obj.Type != FigureType.Group) {
								Console.Write("グループ以外の図形が見つかりました　");
								Console.WriteLine(Obj.Type);
								continue;
							}
							//属性検索
							#region 標準宅地のデータベースチェック
							foreach(CAMObject Obj_MB in (Obj.ULayerObject as CUGroup).ULayerObjects.Search(UFigureType.CenterPoint)) {
								//マップ検索に見つからないデータは除外する
								if((Obj_MB.SearchResult == false) || (ExitAreaItemsList.Contains(Obj.LinkCode))) {
									continue;
								}
								#region データテーブルに存在するか比較
								// Matched Hjn rows are removed so that the last-polygon pass does
								// not report them as outside the area.
								string search = "EL ='" + Obj.LinkCode + "'";
								System.Data.DataRow[] dr = dtHjn.Select(search);
								if(dr.Length > 0) {
									foreach(DataRow aRow in dr) {
										dtHjn.Rows.Remove(aRow);
									}
								}
								#endregion
								// Probes with the M_RUIJI join first; if that finds nothing it
								// falls back to M_HYOJN alone, and skips the point if that also
								// finds nothing. Column 2 is 状況類似番号 in both queries.
								cmd.CommandText = "Select M_HYOJN.EL AS EL , "
									+"標準宅地番号, 状況類似番号"
									+" ,M_RUIJI.EL "
									+" FROM "
									+"M_HYOJN"
									+" INNER JOIN M_RUIJI ON M_HYOJN.状況類似番号 = M_RUIJI.JkoNo"
									+" Where M_HYOJN.EL = ?";
								SetLinkCodeParameter(cmd, Obj.LinkCode);
								OleDbDataReader dataReader = cmd.ExecuteReader();
								if(dataReader.Read() == false) {
									dataReader.Close();
									cmd.CommandText = "Select EL, 標準宅地番号, 状況類似番号 FROM M_HYOJN Where EL = ?";
									SetLinkCodeParameter(cmd, Obj.LinkCode);
									dataReader = cmd.ExecuteReader();
									if(dataReader.Read() == false) {
										dataReader.Close();
										continue;
									} else {
										dataReader.Close();
									}
								} else {
									dataReader.Close();
								}
								// Runs again whichever query text is left in cmd, the joined one
								// or the fallback, because the probe reader was already closed.
								dataReader = cmd.ExecuteReader();
								while(dataReader.Read() == true) {
									// An empty number is an error (Firebrick); a number other than
									// m_ListJkoNo marks a site of another area (Green). Matching
									// numbers are not listed.
									if((dataReader.IsDBNull(2) == true) || (dataReader.GetString(2) == "")) {
										Obj.BorderColor = System.Drawing.Color.Firebrick;
										CheckAttr chkAttr = new CheckAttr(Obj, dataReader);
										chkAttr.PrevFillColor = System.Drawing.Color.Firebrick;
										chkAttr.ImageIndex = 0;
										chkAttr.SetExplainText("標準宅地の状況類似番号が未記入です。");
										chkAttr.Type = "標準宅地";
										Add(chkAttr);
									} else if(dataReader.GetString(2) != m_ListJkoNo) {
										Obj.BorderColor = System.Drawing.Color.Green;
										CheckAttr chkAttr = new CheckAttr(Obj, dataReader);
										chkAttr.Type = "標準宅地";
										chkAttr.PrevFillColor = System.Drawing.Color.Green;
										chkAttr.ImageIndex = 0;
										chkAttr.SetExplainText("他の状況類似地域の標準宅地です。");
										chkAttr.SameJkoNo = false;
										Add(chkAttr);
										Summary.SummryHjn = ErrSummary.MakeSureHjn;
									}
								}
								dataReader.Close();
							}
							#endregion
							//マップ検索の例外
							if(Obj.ULayerObject.Type == UFigureType.CenterPoint) {
								// Only logged; processing continues with the containment checks.
								System.Console.WriteLine("属性検索が不正");
							}
							#region 多角形包含検索データの作成
							// All polylines inside the outer ring puts the group in InAreaItems,
							// and a group with no polylines also qualifies; any crossing polyline
							// puts it in CrossItems. A group can land in both lists.
							bool Contains = true;
							foreach(CAMObject Obj_MB in (Obj.ULayerObject as CUGroup).ULayerObjects.Search(UFigureType.Polyline)) {
								Contains &= CMapSearch.AreaSearchLine(v, Obj_MB.Vertices, true, true);
							}
							if(Contains == true) {
								InAreaItems.Add(Obj);
							}

							Contains = false;
							foreach(CAMObject Obj_MB in (Obj.ULayerObject as CUGroup).ULayerObjects.Search(UFigureType.Polyline)) {
								Contains |= CMapSearch.AreaSearchLine(v, Obj_MB.Vertices, false, true);
							}
							if(Contains == true) {
								CrossItems.Add(Obj);
							}
							#endregion
						}
						#endregion
						#region 多角形の包含するものの属性チェック
						// Road-price lines inside the polygon are skipped when any polyline was
						// not a search hit; otherwise they are checked against M_ROSEN with the
						// same probe and fallback as the standard sites.
						foreach(CAMObject Obj in InAreaItems) {
							if(Obj.Type != FigureType.Group) {
								continue;
							}
							#region 路線価線データベースチェック
							bool containsJkoNoMiss = false;
							foreach(CAMObject Obj_MB in (Obj.ULayerObject as CUGroup).ULayerObjects.Search(UFigureType.Polyline)) {
								if(Obj_MB.SearchResult == false) {
									containsJkoNoMiss = true;
									break;
								}
							}
							if(containsJkoNoMiss == true) {
								continue;
							}
							#endregion
							#region 宅路線価線検査
							// If the connection reports Fetching, it is closed and reopened before
							// the next reader is run.
							if(con.State == ConnectionState.Fetching) {
								con.Close();
								con.Open();
							}
							cmd.CommandText = "SELECT M_ROSEN.EL AS EL, 路線番号"
								+", 状況類似番号 ,M_RUIJI.EL "
								+
								" FROM M_ROSEN"
								+" INNER JOIN M_RUIJI ON M_ROSEN.状況類似番号 = M_RUIJI.JkoNo"
								+" Where M_ROSEN.EL = ?";
							SetLinkCodeParameter(cmd, Obj.LinkCode);
							OleDbDataReader dataReader = cmd.ExecuteReader();
							if(dataReader.Read() == false) {
								dataReader.Close();
								cmd.CommandText = "Select EL, 路線番号"
									+", 状況類似番号 FROM M_ROSEN Where EL = ?";
								SetLinkCodeParameter(cmd, Obj.LinkCode);
								dataReader = cmd.ExecuteReader();
								if(dataReader.Read() == false) {
									dataReader.Close();
									continue;
								} else {
									dataReader.Close();
								}
							} else {
								dataReader.Close();
							}
							#region データテーブルに存在するか比較
							// Rsn rows are removed only for link codes not yet in CrossItemsList.
							if(CrossItemsList.Contains(Obj.LinkCode) == false) {
								string search = "EL ='" + Obj.LinkCode + "'";
								System.Data.DataRow[] dr = dtRsn.Select(search);
								if(dr.Length > 0) {
									foreach(DataRow aRow in dr) {
										dtRsn.Rows.Remove(aRow);
									}
								}
							}
							#endregion
							dataReader = cmd.ExecuteReader();
							if(dataReader.Read() == true) {
								// An empty number is reported in Firebrick unless the code is
								// already in CrossItemsList; it is then recorded there so the
								// crossing pass does not list it again.
								if((dataReader.IsDBNull(2) == true) || (dataReader.GetString(2) == "")) {
									if(CrossItemsList.Contains(Obj.LinkCode) == false) {
										Obj.BorderColor = System.Drawing.Color.Firebrick;
										CheckAttr chkAttr = new CheckAttr(Obj, dataReader);
										chkAttr.PrevFillColor = System.Drawing.Color.Firebrick;
										chkAttr.ImageIndex = 0;
										chkAttr.SetExplainText("路線価線の状況類似番号が未記入です。");
										CrossItemsList.Add(Obj.LinkCode);
										Add(chkAttr);
										// When lErr carries RsnNoneErr or BaseNoneErr, the
										// object's Flag picks the bit ORed into the Rsn summary:
										// Flag 1 adds HasBase, any other value adds NoBase.
										if((lErr & LogicalErr.RsnNoneErr) != 0) {
											if(chkAttr.AMObject.ULayerObject.Flag != 1) {
												Summary.SummryRsn |= ErrSummary.NoBase;
											} else {
												Summary.SummryRsn |= ErrSummary.HasBase;
											}

										}
										if((lErr & LogicalErr.BaseNoneErr) != 0) {
											if(chkAttr.AMObject.ULayerObject.Flag == 1) {
												Summary.SummryRsn |= ErrSummary.HasBase;
											} else {
												Summary.SummryRsn |= ErrSummary.NoBase;
											}

										}
									}
									dataReader.Close();
								} else if(dataReader.GetString(2) == m_ListJkoNo) {
									dataReader.Close();
									continue; //エラーなしの場合にはリストに表示しない
								} else {
									// A different number is listed in Green unless the code was
									// already reported or belongs to a group excluded by a hole.
									if((CrossItemsList.Contains(Obj.LinkCode) == false) && (ExitAreaItemsList.Contains(Obj.LinkCode) == false)) {
										Obj.BorderColor = System.Drawing.Color.Green;
										CheckAttr chkAttr = new CheckAttr(Obj, dataReader);
										chkAttr.PrevFillColor = System.Drawing.Color.Green;
										chkAttr.ImageIndex = 0;
										chkAttr.SetExplainText("他の状況類似地域の路線価線です。");
										chkAttr.SameJkoNo = false;
										CrossItemsList.Add(Obj.LinkCode);
										Add(chkAttr);
										if((lErr & LogicalErr.RsnNoneErr) != 0) {
											if(chkAttr.AMObject.ULayerObject.Flag != 1) {
												Summary.SummryRsn |= ErrSummary.NoBase;
											} else {
												Summary.SummryRsn |= ErrSummary.HasBase;
											}

										}
										if((lErr & LogicalErr.BaseNoneErr) != 0) {
											if(chkAttr.AMObject.ULayerObject.Flag == 1) {
												Summary.SummryRsn |= ErrSummary.HasBase;
											} else {
												Summary.SummryRsn |= ErrSummary.NoBase;
											}

										}
									}
									dataReader.Close();
								}
							} else {
								if(dataReader.IsClosed == false) {
									dataReader.Close();
								}
							}

							#endregion
						}
						// Road-price lines crossing the outer ring. Codes already in
						// CrossItemsList are not listed again, except that an empty number is
						// still listed when the code is also in ExitAreaItemsList.
						foreach(CAMObject Obj in CrossItems) {
							if(Obj.Type != FigureType.Group) {
								continue;
							}
							#region 宅路線価線検査
							cmd.CommandText = "SELECT M_ROSEN.EL AS EL, 路線番号, "
								+"状況類似番号 ,M_RUIJI.EL "
								+
								" FROM M_ROSEN INNER JOIN M_RUIJI ON M_ROSEN.状況類似番号 = M_RUIJI.JkoNo"
								+" Where M_ROSEN.EL = ?";
							SetLinkCodeParameter(cmd, Obj.LinkCode);
							OleDbDataReader dataReader = cmd.ExecuteReader();
							if(dataReader.Read() == false) {
								dataReader.Close();
								cmd.CommandText = "Select EL, 路線番号"
									+", 状況類似番号 FROM M_ROSEN Where EL = ?";
								SetLinkCodeParameter(cmd, Obj.LinkCode);
								dataReader = cmd.ExecuteReader();
								if(dataReader.Read() == false) {
									dataReader.Close();
									continue;
								} else {
									dataReader.Close();
								}
							} else {
								dataReader.Close();
							}
							#region データテーブルに存在するか比較
							if(CrossItemsList.Contains(Obj.LinkCode) == false) {
								string search = "EL ='" + Obj.LinkCode + "'";
								System.Data.DataRow[] dr = dtRsn.Select(search);
								if(dr.Length > 0) {
									foreach(DataRow aRow in dr) {
										dtRsn.Rows.Remove(aRow);
									}
								}
							}
							#endregion
							dataReader = cmd.ExecuteReader();
							if(dataReader.Read() == true) {
								if((dataReader.IsDBNull(2) == true) || (dataReader.GetString(2) == "")) {
									if((CrossItemsList.Contains(Obj.LinkCode) == false) || (ExitAreaItemsList.Contains(Obj.LinkCode) == true)) {
										Obj.BorderColor = System.Drawing.Color.Firebrick;
										CheckAttr chkAttr = new CheckAttr(Obj, dataReader);
										chkAttr.PrevFillColor = System.Drawing.Color.Firebrick;
										chkAttr.ImageIndex = 0;
										chkAttr.SetExplainText("路線価線の状況類似番号が未記入です。");
										CrossItemsList.Add(Obj.LinkCode);
										Add(chkAttr);
									}
								} else {
									if(dataReader.GetString(2) == m_ListJkoNo) {
										dataReader.Close();
										continue; //エラーなしの場合にはリストに表示しない
									}
									if(CrossItemsList.Contains(Obj.LinkCode) == false) {
										// A different number on a crossing line is only a warning:
										// OrangeRed with image 1, which Add does not count against
										// IsAllWarning.
										Obj.BorderColor = System.Drawing.Color.OrangeRed;
										CheckAttr chkAttr = new CheckAttr(Obj, dataReader);
										chkAttr.PrevFillColor = System.Drawing.Color.OrangeRed;
										chkAttr.ImageIndex = 1;
										chkAttr.SetExplainText("隣接する状況類似地域に含まれているか確認して下さい。");
										chkAttr.SameJkoNo = false;
										Add(chkAttr);
									}
								}
							}
							// Closes the reader if a path above left it open; the other paths have
							// already closed it.
							if(dataReader.IsClosed == false) {
								dataReader.Close();
							}
							#endregion
						}
						#endregion
						#region 属性チェック範囲が1枚の場合
						// Runs only on the last polygon; with three polygons k is 3, 2 and then 1.
						// Rows still left in the tables after every polygon removed its matches
						// are reported once, in Purple, as lying outside the area.
						if(k == 1) {
							#region 属性検索チェック
							//属性から来たデータで座標のあるものは出てこない
							if(dtRsn.Rows.Count > 0) {
								foreach(DataRow aRow in dtRsn.Rows) {
									CAMObject amo1 = new CAMObject();
									amo1.Type = FigureType.Group;
									amo1.LinkCode = aRow[0].ToString();
									// Looks up the map group by link code and uses the entry at
									// index 1. A null result shows a message and returns, which
									// still closes the connection but skips the sorter and button
									// reset at the end.
									CAMObjects ams1 = MapCtrl1.GetItem(amo1);
									if(ams1 == null) {
										System.Windows.Forms.MessageBox.Show("路線価線図形データの取得に失敗しました。", "シミュレーションプログラム"
											, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
										return;
									}
									amo1 = ams1[1];
									amo1.BorderColor = Color.Purple;
									CheckAttr chkAttr = new CheckAttr(amo1, aRow);
									chkAttr.PrevFillColor = System.Drawing.Color.Purple;
									chkAttr.ImageIndex = 0;
									chkAttr.SetExplainText("路線価線が状況類似地域外にあります。");
									Add(chkAttr);

								}

							}
							if(dtHjn.Rows.Count > 0) {
								foreach(DataRow aRow in dtHjn.Rows) {
									CAMObject amo1 = new CAMObject();
									amo1.Type = FigureType.Group;
									amo1.LinkCode = aRow[0].ToString();
									CAMObjects ams1 = MapCtrl1.GetItem(amo1);
									if(ams1 == null) {
										System.Windows.Forms.MessageBox.Show("標準宅地図形データの取得に失敗しました。", "シミュレーションプログラム", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
										return;
									}
									amo1 = ams1[1];
									amo1.BorderColor = Color.Purple;
									CheckAttr chkAttr = new CheckAttr(amo1, aRow);
									chkAttr.Type = "標準宅地";
									chkAttr.PrevFillColor = System.Drawing.Color.Purple;
									chkAttr.ImageIndex = 0;
									chkAttr.SetExplainText("標準宅地が状況類似地域外にあります。");
									Add(chkAttr);
								}
							}
							#endregion
						}
						#endregion
						--k;
					}
					// With no items nothing gets selected, so the summary is fixed from lErr alone
					// before it is sent to listeners.
					if(Items.Count == 0) {
						//何もなしの場合、何も選択されないので要約をここで通知する
						if(lErr == LogicalErr.HjnRsnNoneErr) {
							Summary.SummryHjn = ErrSummary.None;
							Summary.SummryRsn = ErrSummary.None;
						} else if(lErr == LogicalErr.RsnNoneErr) {
							Summary.SummryRsn = ErrSummary.NoRsn;
						} else if(lErr == LogicalErr.HjnNoneErr) {
							Summary.SummryHjn = ErrSummary.NoHjn;
						} else if(lErr == LogicalErr.BaseNoneErr) {
							Summary.SummryRsn = ErrSummary.NoBase;
						} else if(lErr == LogicalErr.HjnBaseNoneErr) {
							Summary.SummryRsn = ErrSummary.NoBase;
							Summary.SummryHjn = ErrSummary.NoHjn;
						} else {
							Summary.SummryHjn = ErrSummary.AllOK;
							Summary.SummryRsn = ErrSummary.AllOK;
						}
						OnEverythingOK(Summary.SummryHjn);
						OnEverythingOK(Summary.SummryRsn);
					} else {
						// With items present, the summaries built up by Add and the checks are
						// sent as they stand.
						OnEverythingOK(Summary.SummryHjn);
						OnEverythingOK(Summary.SummryRsn);
					}
				}

			} catch(Exception e) {
				// Any failure is shown to the user, and the finally block closes the connection.
				CRsnCommon.ShowErrMessage(e);
			} finally {
				con.Close();
			}
			// Installs ListViewCompare with 9 after the run; a column click replaces it.
			ListViewItemSorter = new ListViewCompare(9);
			CUCheckAttr cucheck = this.Parent as CUCheckAttr;
			if(cucheck != null) {
				// Nothing is selected after a run, so the parent's buttons are disabled.
				cucheck.btnEnable(false);
			}
		}
		/// <summary>
		/// リストビューコントロールにアイテムを１つ追加
		/// </summary>
		/// <param name="chkAttr">追加する属性チェック項目</param>
		public void Add(CheckAttr chkAttr) {
			// Registers the item's link code and those of its centre points for DrawToolTip. On a
			// repeated link code the new item replaces the old entry, but only centre point codes
			// already present are updated.
			if(m_ToolTipInfo.Contains(chkAttr.AMObject.LinkCode) == false) {
				m_ToolTipInfo.Add(chkAttr.AMObject.LinkCode, chkAttr);
				if(chkAttr.AMObject.ULayerObject is CUGroup) {
					foreach(CAMObject Obj_MB in (chkAttr.AMObject.ULayerObject as CUGroup).ULayerObjects.Search(UFigureType.CenterPoint)) {
						if(m_ToolTipInfo.Contains(Obj_MB.LinkCode) == false) {
							m_ToolTipInfo.Add(Obj_MB.LinkCode, chkAttr);
						}
					}
				}
			} else {
			    m_ToolTipInfo[chkAttr.AMObject.LinkCode] = chkAttr;
				if(chkAttr.AMObject.ULayerObject is CUGroup) {
					foreach(CAMObject Obj_MB in (chkAttr.AMObject.ULayerObject as CUGroup).ULayerObjects.Search(UFigureType.CenterPoint)) {
						if(m_ToolTipInfo.Contains(Obj_MB.LinkCode) == true) {
							m_ToolTipInfo[Obj_MB.LinkCode] = chkAttr;
						}
					}
				}
			}
			
			//色情報の退避
			if(m_ConsiColors.Contains(chkAttr.AMObject.LinkCode) == false &&
				chkAttr.IsLogical == false) {
				// Keeps the first colour listed for a link code; later items with the same code do
				// not overwrite it.
				m_ConsiColors.Add(chkAttr.AMObject.LinkCode, chkAttr.PrevFillColor);
			}
			// Layer 14 gets a higher draw order than layer 15 before the object is filled.
			MapCtrl1.SetULayerDrawOrder(15, 100);
			MapCtrl1.SetULayerDrawOrder(14, 101);
			MapCtrl1.FillItem(chkAttr.AMObject);
			if(chkAttr.ImageIndex != 1 && chkAttr.Type == "路線価線") {
				IsAllWarning = false;
			}
			Items.Add(chkAttr);
			// The Hjn summary is overwritten with MakeSureHjn; for any other type MakeSureRsn is
			// ORed into the Rsn summary, keeping bits set by the checks.
			if(chkAttr.Type == "標準宅地") {
				Summary.SummryHjn = ErrSummary.MakeSureHjn;
			} else {
				Summary.SummryRsn = Summary.SummryRsn | ErrSummary.MakeSureRsn;
			}
			OnEverythingOK(Summary.SummryRsn);
			OnEverythingOK(Summary.SummryHjn);
		}
		public delegate void FoundCheckAttrHandler(object sender, CheckAttr chkAttr);
		/// <summary>
		/// Must be called before CreateList or any selection: binds the map control and the common
		/// object from the edit figure and builds the Rsn and Hjn data, in edit mode, that EditData
		/// returns.
		/// </summary>
		public void Init(CEditFigure EditFigure) {
			MapCtrl1 = EditFigure.RsnCommon.MapCtrl1;
			m_EditFigure = EditFigure;
			m_RsnData = new CRsnData(m_EditFigure);
			m_HjnData = new CHjnData(m_EditFigure);
			m_RsnData.Mode = FormMode.Edit;
			m_HjnData.Mode = FormMode.Edit;
			m_RsnCommon = EditFigure.RsnCommon;
		}
		public delegate void StatusResultHandler(string strMsg, string JkoNo);
		/// <summary>
		/// リストビューコントロールのリスト表示をクリア
		/// </summary>
		public void ClearList() {
			// Resets what CreateList and Add accumulate; map colours that were already filled are
			// not touched here.
			Items.Clear();
			m_ToolTipInfo.Clear();
			m_ConsiColors.Clear();
			m_SummaryInner = new CErrSummary();
			IsAllWarning = true;
		}
		/// <summary>
		/// エラー可視化用のイベント
		/// </summary>
		private void OnEverythingOK(ErrSummary summary) {
			if(EverythingOK != null) {
				EverythingOK(this, summary);
			}
		}
		/// <summary>
		/// リストビューコントロールで選択したリストアイテムが変更された時に発生するイベントをオーバーライド
		/// </summary>
		/// <param name="e">イベント引数</param>
		protected override void OnSelectedIndexChanged(EventArgs e) {
			base.OnSelectedIndexChanged(e);
			int i = 0;
			try {
				CUCheckAttr cucheck = null;
				//リストが何も選択されていない場合
				if(SelectedIndices.Count < 1) {
					// i is still 0 here, so this branch always runs on deselection: the previous
					// object is refilled, the area highlight is cleared and the parent's buttons
					// are disabled.
					if(Items.Count == 1 || i ==0) {
						MapCtrl1.FillItem(m_OldAMObject);
						MapCtrl1.ClearFillItem(m_OldAMObjectJkoArea);
						MapCtrl1.InvalidateCtrl();
						cucheck = this.Parent as CUCheckAttr;
						if(cucheck != null) {
							cucheck.btnEnable(false);
						}
						return;
					} else {
						return;
					}
				}
				//先頭のindexを取得
				i = SelectedIndices[0];
				cucheck = this.Parent as CUCheckAttr;
				if(cucheck != null) {
					cucheck.btnEnable(true);
				}

				if(i < 0) {
					// リストが更新された場合
					return;
				}
				CheckAttr chkAttr = Items[i] as CheckAttr;
				if(chkAttr == null) {
					return;
				}
				if(chkAttr.AMObject != null) {
					//塗りつぶし色を取得する
					System.Drawing.Color fillColor = System.Drawing.Color.White;
					// Logical items take the colour saved under their link code by a non-logical
					// item when there is one; all others use their own PrevFillColor.
					if(chkAttr.IsLogical) {
						if(m_ConsiColors.Contains(chkAttr.AMObject.LinkCode)) {
							fillColor = (Color)m_ConsiColors[chkAttr.AMObject.LinkCode];
						} else {
							fillColor = chkAttr.PrevFillColor;
						}
					} else {
						fillColor = chkAttr.PrevFillColor;
					}
					//更新前の要素があれば
					chkAttr.AMObject.BorderColor = m_EditFigure.MARK_COLOR;
					// The selected object is filled with the mark colour at width 4; the previous
					// object is refilled only if it is a different one.
					chkAttr.AMObject.BorderWidth = 4;
					MapCtrl1.FillItem(chkAttr.AMObject);
					if(m_OldAMObject.LinkCode != chkAttr.AMObject.LinkCode) {
						MapCtrl1.FillItem(m_OldAMObject);
					}
					MapCtrl1.ClearFillItem(m_OldAMObjectJkoArea);
					CAMObject amo = new CAMObject();
					//属性チェック状況類似でない場合
					if(chkAttr.SameJkoNo == false) {
						//キー情報から調査地域を取得し、塗り潰し表示する
						CAMObject amo1 = new CAMObject();
						// For a row of another area, the area label group with JkoAreaLinkCode is
						// drawn with a transparent pattern and black numbers in the configured
						// font. The literal "XXXX" skips this, and a failed lookup returns before
						// the event is raised.
						if(chkAttr.JkoAreaLinkCode != "XXXX") {
							
							amo1.LinkCode = chkAttr.JkoAreaLinkCode;
							amo1.Type = FigureType.Character;
							CAMObjects ams1 = MapCtrl1.GetItem(amo1);
							if(ams1 == null) {
								return;
							}
							amo = ams1[1];
							amo.FillColor = System.Drawing.Color.Transparent;
							amo.FillStyle = FillStyleEnum.Pattern_Trans;
							CUGroup ul1 = amo.ULayerObject as CUGroup;
							if(ul1 == null) {
								return;
							}
							CAMObjects amos1 = ul1.ULayerObjects.Search(UFigureType.Number);
							foreach(CAMObject amo2 in amos1) {
								amo2.BorderColor = System.Drawing.Color.Black;
								amo2.FillColor = System.Drawing.Color.Black;
								((amo2.ULayerObject as CUText)as CUTextCommon).FontName = m_RsnCommon.EnvInfo.RijFont.FontName;
								MapCtrl1.FillItem(amo2);
							}
							MapCtrl1.FillItem(amo);
						}
					}
					// Saved even when empty, so the next selection's ClearFillItem always has an
					// object to clear.
					m_OldAMObjectJkoArea = amo;
					//新しい色の情報を残す
					chkAttr.AMObject.BorderColor = fillColor;
					chkAttr.AMObject.BorderWidth = (short)3;
					if(m_OldAMObject.LinkCode != chkAttr.AMObject.LinkCode) {
						//更新前図形情報の設定
						m_OldAMObject = chkAttr.AMObject;
						m_OldAMObject.ULayerObject = chkAttr.AMObject.ULayerObject;
					}
					MapCtrl1.SetULayerDrawOrder(16, 99);
					MapCtrl1.SetULayerDrawOrder(15, 100);
					MapCtrl1.SetULayerDrawOrder(14, 101);
					//イベントを発出
					if(FoundCheckAttr != null) {
						FoundCheckAttr(this, chkAttr);
					}
				}
				MapCtrl1.InvalidateCtrl();
			} catch(Exception e2) {
				// Logs the index that was being handled and shows the error.
				Console.WriteLine("インデックスが不正です。：{0}", i);
				CRsnCommon.ShowErrMessage(e2);
			}
		}
		public void ExportCSVFile() {
			// The default file name is the area number; the completion message follows SaveCSV.
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.FileName = m_ListJkoNo;
			saveFileDialog.Title = "CSVファイルへ出力します。";
			saveFileDialog.InitialDirectory = Application.StartupPath;
			saveFileDialog.Filter =
				"CSVファイル(*.CSV)|*.csv";
			saveFileDialog.DefaultExt = ".csv";
			if(saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				this.SaveCSV(saveFileDialog.FileName);
				System.Windows.Forms.MessageBox.Show("終了しました。", "シミュレーションプログラム"
					, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
			}
		}
		private void SaveCSV(string filename) {
			System.IO.TextWriter tw = null;
			string data = "";
			try {
				// Overwrites the file in Shift-JIS; the text is built in memory as an area line, a
				// header line and one line per item.
				tw = new System.IO.StreamWriter(filename, false
					, System.Text.Encoding.GetEncoding("shift-jis"));

				int col;
				data += "対象地域" + "," + m_ListJkoNo + System.Environment.NewLine;
				data += "番号" + "," + "種類" + "," + "状況類似番号" + "," + "詳細情報" + System.Environment.NewLine;
				foreach(ListViewItem item in this.Items) {
					data += item.Text + ",";
					// Sub-items 1 to Count-2 are followed by commas and the last one by a newline;
					// with four columns, sub-items 1 and 2 get commas and sub-item 3 ends the
					// line.
					for(col = 1; col < item.SubItems.Count - 1; ++col) {
						data += item.SubItems[col].Text + ",";
					}
					data += item.SubItems[col++].Text + System.Environment.NewLine;
				}
				tw.Write(data);
			} catch(Exception e) {
				CRsnCommon.ShowErrMessage(e);
			} finally {
				if(tw != null) {
					tw.Close();
				}
			}
		}
		private void CheckAttrFound(CheckAttr chkAttr) {
			// Selects, focuses and scrolls to the item, which also runs the selection handler; an
			// item not in the list is ignored.
			int i = this.Items.IndexOf(chkAttr);
			if(i == -1) {
				return;
			}
			this.Items[i].Selected = true;
			this.Items[i].Focused = true;
			this.EnsureVisible(i);
		}
		/// <summary>
		/// 指定されたカラム
		/// </summary>
		/// <param name="e">クリックされたカラムの情報</param>
		protected override void OnColumnClick(ColumnClickEventArgs e) {
			//リストアイテムソートをセットする
			ListViewItemSorter = new ListViewCompare(e.Column);
			base.OnColumnClick(e);
		}
		#region IDrawToolTip メンバ
		/// <summary>
		/// 属性情報を起動する前に通知メッセージを出力する
		/// </summary>
		/// <param name="ams">現在の検索数</param>
		/// <param name="Info">ツールチップ情報</param>
		/// <returns>属性情報を起動するかどうかを判定します true:起動する false:起動しない</returns>
		public bool DrawToolTip(CAMObjects ams, CToolTipInfo Info) {
			// Only the first object in ams is examined: with no entry in m_ToolTipInfo the tooltip
			// is refused; otherwise its row is selected and a four-line tip is built, offset below
			// the cursor. Returns true only in that case.
			bool CanDrawToolTip = false;
			if(ams.Count == 0) {
				return CanDrawToolTip;
			}

			CheckAttr chkAttr = null;

			//リストへスクロール
			foreach(CAMObject amo in ams) {
				chkAttr = m_ToolTipInfo[amo.LinkCode] as CheckAttr;
				if(chkAttr == null) { 
					return CanDrawToolTip;
				}
				CheckAttrFound(chkAttr);

				CanDrawToolTip = true;
				Info.OffsetY = System.Windows.Forms.Cursor.Current.Size.Height;
				Info.ToolTipText = "番号　　　　　　" + chkAttr.ID;
				Info.ToolTipText += "\n種類　　　　　　" + chkAttr.Type;
				Info.ToolTipText += "\n状況類似番号　　"
					+ chkAttr.JkoNo;
				Info.ToolTipText += "\n詳細情報　　　　"
					+ chkAttr.ExplainText;
				return CanDrawToolTip;
			}
			return CanDrawToolTip;
		}

		#endregion
	}
}
