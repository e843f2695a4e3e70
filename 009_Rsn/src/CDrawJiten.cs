/*
 * Draws up to three time-point correction rate labels on the map for a link or node figure that
 * the user picks. Create builds a single shared instance, and every field is static. SearchRsn or
 * SearchHjn puts the figure editor into pick mode. Each attaches one of two EditResult handlers
 * and detaches the other. When a pick arrives, the handler reads the three rates and a FLG from
 * M_ROSEN or M_HYOJN over OleDb. It looks up period strings for that FLG and adds text items at
 * the last mouse-down point, on user layer 1 (links) or layer 2 (nodes). m_Alreadys keeps, for
 * each picked figure, the link codes of the labels added for it, so a later pick of the same
 * figure deletes them first; node labels are sized and stacked at draw time by DrawObject. Close
 * detaches every handler, removes both label layers and disposes the instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using ActiveMap.Map.MapObject;

namespace Rsn {
	/// <summary>
	/// 時点修正率描画クラス
	/// </summary>
	public class CDrawJiten: IDisposable, IDrawAMObject {
		/// <summary>
		/// 編集図形前回情報テーブル
		/// </summary>
		static private DataTable m_Alreadys = null;
		/// <summary>
		/// TОCLASS
		/// </summary>
		private static CDrawJiten m_Single = null;
		/// <summary>
		/// Each result handler replaces this with a new connection for the picked figure's city
		/// code, so Dispose only reaches the one created last.
		/// </summary>
		private static OleDbConnection con;
		/// <summary>
		/// RsnCommon
		/// </summary>
		private static CRsnCommon m_RsnCommon;
		/// <summary>
		/// ID
		/// </summary>
		private static MapCtrl MapCtrl1;
		/// <summary>
		/// EditFigure
		/// </summary>
		private static CEditFigure m_EditFigure = null;
		/// <summary>
		/// Set only by MapCtrl1_MouseDownMap, so labels go where the user last pressed on the map
		/// before the pick result arrived.
		/// </summary>
		private static CIVertex m_vt;
		/// <summary>
		/// キャンセル
		/// </summary>
		private static bool m_bCancel = false;
        //時点文字列配列
        private static string[] m_JitenKikans;
        //時点修正率判別テーブル
        private static DataTable m_JitenTable;
        // 時点修正率分描画判定
        private static bool m_bDrawJiten = false;
        // 動作モード
        private static AppMode m_AppMode;
        // DownMapEvent本数
        private static int m_MouseDownMapEventCount=0;

		/// <summary>
		/// CTOR
		/// </summary>
		/// <param name="fig"></param>
		private CDrawJiten(CEditFigure fig,AppMode mode) {
			// Storing the instance lets Create return it on later calls, and lets the static
			// Search and Close methods reach the instance handlers.
			m_Single = this;

            m_AppMode = mode;

			// Has one row per picked figure, keyed by EL (its LinkCode). J1, j2 and j3 hold the
			// link codes of up to three labels drawn for it. MapCtrl1_ULayerEditLocal fills them
			// in that order, and the result handlers reset them to DBNull before redrawing.
			m_Alreadys = new DataTable();
			m_Alreadys.Columns.Add(new DataColumn("EL", typeof(string)));
			m_Alreadys.Columns.Add(new DataColumn("J1", typeof(string)));
			m_Alreadys.Columns.Add(new DataColumn("j2", typeof(string)));
			m_Alreadys.Columns.Add(new DataColumn("j3", typeof(string)));

            m_JitenTable = new DataTable();

			m_RsnCommon = fig.RsnCommon;
			m_EditFigure = fig;
            // Holds one period string per rate. SetJitenKikan fills it for a FLG, and the label
            // loops index it by label number 0 to 2.
            m_JitenKikans = new string[3];
			MapCtrl1 = m_RsnCommon.MapCtrl1;

            // Attached once per instance and removed in Close.
            MapCtrl1.ULayerEditLocal += new ULayerEditLocalEventHandler(MapCtrl1_ULayerEditLocal);

		}

		/// <summary>
		/// 時点修正率表示 クリエイト
		/// </summary>
		/// <param name="fig"></param>
		/// <returns></returns>
		public static CDrawJiten Create(CEditFigure fig,AppMode mode) {
			// When an instance already exists, the fig and mode passed here are ignored.
			if (m_Single != null) 
				return m_Single;
			return new CDrawJiten(fig,mode);
		}
		/// <summary>
		/// 時点期間の取得
		/// </summary>
		/// <param name="CurrentCityCode"></param>
		/// <returns></returns>
		private void GetKikan(int CurrentCityCode) {
            m_JitenTable.Clear();
            // The cleared table is dropped and replaced by the one built for this city code.
            m_JitenTable = m_RsnCommon.GetJitenKikanTable(CurrentCityCode);
		}

		/// <summary>
		/// 時点で区分けする
		/// </summary>
		/// <param name="JitenFlg">時点修正率FLG</param>
		private void SetJitenKikan(string JitenFlg) {
            // If the period table has rows but none has a CODE equal to the FLG, the array keeps
            // the strings from the previous call. Only an empty table resets all three to "".
            if (0 < m_JitenTable.Rows.Count) {
                // The FLG is placed inside single quotes in a DataTable filter expression, and
                // only the first matching row is used.
                DataRow[] rs = m_JitenTable.Select("CODE = '" + JitenFlg + "'");
                if (0 < rs.Length) {
                    m_JitenKikans[0] = rs[0]["期間１"].ToString();
                    m_JitenKikans[1] = rs[0]["期間2"].ToString();
                    m_JitenKikans[2] = rs[0]["期間3"].ToString();
                }
            } else {
                m_JitenKikans[0] = "";
                m_JitenKikans[1] = "";
                m_JitenKikans[2] = "";
            }
		}
		
		#region 描画コントロール

		/// <summary>
		/// Resultイベント　リンク
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_EditFigure_EditResultRsn(object sender, System.EventArgs e) {

			if (m_bCancel) 
				return;


			// Stays 0 when the group has no point objects, and that 0 is then passed to
			// Check_AttributeCityCode.
			int cityCode = 0;
			CAMObject obj = null;
            string value;
            string value1;
            string value2;
            // "1" is the period code used when the database gives no FLG.
            string resultKt = "1";
            // Each prefix gets its rate, or "0.0" when the rate is empty or null, appended. Only
            // the first aCount strings become labels.
            value = "時点修正率1: ";
            value1 = "時点修正率2: ";
            value2 = "時点修正率3: ";
			try{
				// Repainting is held off while labels are removed and added, and released at the
				// end of the method or before it returns early.
				MapCtrl1.NotInvalidate = true;

				obj = m_EditFigure.ResultItem;

				bool bCC = false;
                CUGroup group = obj.ULayerObject as CUGroup;
                // Below map scale 2500 every point in the group is shown in silver; at 2500 or
                // more they are hidden. Only the first point's Flag supplies the city code, and
                // the period table is loaded once.
                foreach (CAMObject sObj in group.ULayerObjects.Search(UFigureType.Point)) {

                    if (MapCtrl1.MapScale < 2500) {
                        sObj.FillColor = Color.Silver;
                        sObj.Visible = true;
                    } else {
                        sObj.Visible = false;
                    }

					if (!bCC) 
					{
						cityCode = sObj.ULayerObject.Flag;
                        GetKikan(cityCode);
						bCC = true;
					}
				}

				MapCtrl1.FillItem(obj);
               //描画済みの時点情報のクリア
				#region DrawClear

				DataRow[] ts = m_Alreadys.Select(" EL = '" + obj.LinkCode + "'");
				// Old labels are deleted only when the figure already has a row and edit layer 1
				// holds points. Otherwise a new row is added, even if one with the same EL exists.
				// Both this lookup and MapCtrl1_ULayerEditLocal use only the first match.
				if (ts.Length > 0 && MapCtrl1.GetEditULayerCnt(1, UFigureType.Point) > 0) {
					DataRow t = ts[0];
					string ojid = t[1] as string;
					// Each delete is guarded on its own, so a null or already-removed id does not
					// stop the other two from being tried.
					try {
						MapCtrl1.DeleteItem(ojid);
					}
					catch {
					}
					// Resetting to DBNull frees the slot so MapCtrl1_ULayerEditLocal can store the
					// new label's link code in it.
					t[1] = DBNull.Value;

					ojid = t[2] as string;
					try {
						MapCtrl1.DeleteItem(ojid);
					}
					catch {
					}
					t[2] = DBNull.Value;

					ojid = t[3] as string;
					try {
						MapCtrl1.DeleteItem(ojid);
					}
					catch {
					}
					t[3] = DBNull.Value;
				}
				else {
					// The new row's three label columns start as DBNull and are filled as labels
					// are added.
					DataRow r = m_Alreadys.NewRow();
					r["EL"] = obj.LinkCode;
					m_Alreadys.Rows.Add(r);
				}

				#endregion

			}
			catch (Exception exception) {
				// The error is shown and execution carries on to the city-code check.
				CRsnCommon.ShowErrMessage(exception);
			}

			// NotInvalidate is released before this early return so the map can repaint again.
			if (!m_RsnCommon.Check_AttributeCityCode(cityCode, DataKind.Rsn)) {
				MapCtrl1.NotInvalidate = false;
				MessageBox.Show("図形が見つかりません。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

            // Reads the three rates and the FLG for the picked link. The ? is an OleDb positional
            // parameter, bound by order rather than by name.
            string sql = "SELECT " + "時点修正率1" + ","
                + "時点修正率2" + ","
                + "時点修正率3" + ","
                + "時点修正率FLG" + " FROM "
                + "M_ROSEN" + " Where EL = ?";

			// A new connection is made on each pick for the figure's city database, and closed in
			// the finally block.
			con = new OleDbConnection(CRsnCommon.GetConStr(cityCode));
			OleDbCommand cmd = new OleDbCommand(sql, con);
			// A null LinkCode is sent as an empty string.
			cmd.Parameters.AddWithValue("EL", obj.LinkCode ?? "");

			int aCount = 0;
			OleDbDataReader reader = null;
			
			try {
				con.Open();

				reader = cmd.ExecuteReader();
				// If no row matches, aCount stays 0 and no label is drawn. The rate strings would
				// still keep just their prefixes.
				while (reader.Read()) {
					if (!reader.IsDBNull(0)) {
						// An empty or null rate is shown as "0.0". aCount becomes the number of the
						// last non-empty rate, so a blank rate before a set one is drawn as "0.0".
						if (reader.GetString(0) != "") {
						    value += reader.GetString(0);
							aCount = 1;
						}
						else
						{value += "0.0";}
					}
					else
					{
						value += "0.0";
					}
					if (!reader.IsDBNull(1)) {
						if (reader.GetString(1) != "") {
						    value1 += reader.GetString(1);
							aCount = 2;
						}
						else
						{value1 += "0.0";}
					}
					else
					{
						value1 += "0.0";
					}
					if (!reader.IsDBNull(2)) {
						if (reader.GetString(2) != "") {
						    value2 += reader.GetString(2);
							aCount = 3;
						}
						else
						{value2 += "0.0";}
					}
					else
					{
						value2 += "0.0";
					}
                    //時点修正率FLG
                    if (!reader.IsDBNull(3))
                    {
                        // Unlike the node handler, an empty or null FLG here resets resultKt to
                        // "1".
                        if (reader.GetString(3) != "")
                        {
                            resultKt = reader.GetString(3);
                        }
                        else
                        {
                            resultKt = "1";
                        }
                    }
                    else
                    {
                        resultKt = "1";
                    }

				}
			}
			catch (Exception e1) {
				CRsnCommon.ShowErrMessage(e1);
			}
			finally {
				if (reader != null) 
					reader.Close();
				// The reader is closed before its connection, and the command is disposed last.
				con.Close();
				cmd.Dispose();

			}

            //描画時刻判断
            string[] Jitens = new string[3];
            Jitens[0] = value;
            Jitens[1] = value1;
            Jitens[2] = value2;

            // Period strings must be loaded before the label texts are built from m_JitenKikans.
            SetJitenKikan(resultKt);

            // Labels are taken in order from Jitens up to the last non-empty rate: with only rates 1
            // and 3 set, rate 2 is drawn as "0.0" between them.
            for (int i = 0; i < aCount; i++) {
                CAMObject item = new CAMObject();
                CUText label = new CUText();

                // For example, rate 1.02 with period text P gives "時点修正率1: 1.02(P)".
                label.Text = Jitens[i] + "(" +  m_JitenKikans[i]+")";
                label.Size = 50;
                // Labels are stacked at the click point with Y lowered by 50 per label: label 0 at
                // m_vt.Y, label 1 at Y-50, label 2 at Y-100.
                label.X = m_vt.X;
                label.Y = m_vt.Y-i*50;
                label.LayerNo = 1;
                label.ForeColor = Color.Black;                  //時点修正率文字 通常形状
                label.BackColor = Color.BlueViolet;             //時点修正率文字 選択状態
                item.BorderColor = Color.Yellow;

                item.ULayerObject = label;
                MapCtrl1.AddItem(item, false);
                // The colours are set again after AddItem, and then the item is filled.
                label.ForeColor = Color.Black;                  //時点修正率文字 通常形状
                label.BackColor = Color.BlueViolet;             //時点修正率文字 選択状態
                item.BorderColor = Color.Yellow;              //時点修正率文字 選択時枠
                MapCtrl1.FillItem(item);

                MapCtrl1.SetDrawULayer(1, true);
            }
            m_bDrawJiten = true;                                // 時点修正率分は描画したよ
            // The event is raised even when aCount is 0 and no label was added.
            OnEndDrawJiten(null);                               // 時点修正率分描画したよイベント発動

            m_RsnCommon.MapCtrl1.SetULayerCommonDisp(1, UFigureType.Text, CommonDispMode.Over);
            // Link labels use draw order 100; node labels use 101.
            MapCtrl1.SetULayerDrawOrder(1, 100);

			// Releases the repaint hold set at the start and forces one repaint.
			MapCtrl1.NotInvalidate = false;
			MapCtrl1.InvalidateCtrl();


		}

		/// <summary>
		/// Resultイベント　ノード
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void m_EditFigure_EditResultHjn(object sender, System.EventArgs e)
        {
            // Follows the link flow with these differences. The city code comes from the first
            // text object in the group. Rates come from M_HYOJN, and the labels go on layer 2. All
            // labels are placed at the click point with Flag set to their number, and DrawObject
            // stacks them when the layer is drawn.
            int cityCode = 0;
            MapCtrl1.NotInvalidate = true;

            string value;
            string value1;
            string value2;
            string resultKt = "1";
            value = "時点修正率1: ";
            value1 = "時点修正率2: ";
            value2 = "時点修正率3: ";

            CAMObject obj = m_EditFigure.ResultItem;

            bool bCC = false;
            CUGroup group = obj.ULayerObject as CUGroup;
            // The loop only reads the first text object's Flag. Unlike the link handler, it does
            // not change any visibility.
            foreach (CAMObject sObj in group.ULayerObjects.Search(UFigureType.Text))
            {
                if (!bCC)
                {
                    cityCode = sObj.ULayerObject.Flag;
                    GetKikan(cityCode);
                    bCC = true;
                }
            }

            #region DrawClear

            DataRow[] ts = m_Alreadys.Select(" EL = '" + obj.LinkCode + "'");
            // Checks edit layer 2, where node labels live, before deleting the previous ones.
            if (ts.Length > 0 && MapCtrl1.GetEditULayerCnt(2, UFigureType.Point) > 0)
            {
                DataRow t = ts[0];
                string ojid = t[1] as string;
                try
                {
                    MapCtrl1.DeleteItem(ojid);
                }
                catch
                {
                }
                t[1] = DBNull.Value;

                ojid = t[2] as string;
                try
                {
                    MapCtrl1.DeleteItem(ojid);
                }
                catch
                {
                }
                t[2] = DBNull.Value;

                ojid = t[3] as string;
                try
                {
                    MapCtrl1.DeleteItem(ojid);
                }
                catch
                {
                }
                t[3] = DBNull.Value;
            }
            else
            {
                DataRow r = m_Alreadys.NewRow();
                r["EL"] = obj.LinkCode;
                m_Alreadys.Rows.Add(r);
            }

            // With no text in the group, cityCode stays 0 and the method returns.
            if (cityCode == 0)
            {
                MapCtrl1.NotInvalidate = false;
                return;
            }

            // Checks the city code against node data rather than link data.
            if (!m_RsnCommon.Check_AttributeCityCode(cityCode, DataKind.Hjn))
            {
                MapCtrl1.NotInvalidate = false;
                MessageBox.Show("図形が見つかりません。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            #endregion

            string sql = "SELECT " + "時点修正率1" + ","
                    + "時点修正率2" + ","
                    + "時点修正率3" + ","
                    + "時点修正率FLG" + " FROM "
                    + "M_HYOJN" + " Where EL = ?";

            con = new OleDbConnection(CRsnCommon.GetConStr(cityCode));
            OleDbCommand cmd = new OleDbCommand(sql, con);
            cmd.Parameters.AddWithValue("EL", obj.LinkCode ?? "");

            int aCount = 0;
            OleDbDataReader reader = null;

            try
            {
                con.Open();
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    if (!reader.IsDBNull(0))
                    {
                        if (reader.GetString(0) != "")
                        {
                            value += reader.GetString(0);
                            aCount = 1;
                        }
                        else
                        { value += "0.0"; }
                    }
                    else
                    {
                        value += "0.0";
                    }
                    if (!reader.IsDBNull(1))
                    {
                        if (reader.GetString(1) != "")
                        {
                            value1 += reader.GetString(1);
                            aCount = 2;
                        }
                        else
                        { value1 += "0.0"; }
                    }
                    else
                    {
                        value1 += "0.0";
                    }
                    if (!reader.IsDBNull(2))
                    {
                        if (reader.GetString(2) != "")
                        {
                            value2 += reader.GetString(2);
                            aCount = 3;
                        }
                        else
                        { value2 += "0.0"; }
                    }
                    else
                    {
                        value2 += "0.0";
                    }
                    //時点修正率FLG
                    if (!reader.IsDBNull(3))
                    {
                        // An empty FLG leaves resultKt unchanged: "1" for the first row, or an
                        // earlier row's value.
                        if (reader.GetString(3) != "")
                        {
                            resultKt = reader.GetString(3);
                        }

                    }

                }
            }
            catch (Exception e1)
            {
                CRsnCommon.ShowErrMessage(e1);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                con.Close();
                cmd.Dispose();
            }
            //描画時刻判断
            string[] Jitens = new string[3];
            Jitens[0] = value;
            Jitens[1] = value1;
            Jitens[2] = value2;
            SetJitenKikan(resultKt);

            for (int i = 0; i < aCount; i++)
            {
                CAMObject item = new CAMObject();
                CUText label = new CUText();

                label.Text = Jitens[i] + "(" + m_JitenKikans[i] + ")";
                // This is only a starting size; DrawObject resets it from the map scale each time
                // the label is drawn.
                label.Size = 20;
                label.X = m_vt.X;
                // All three labels share the click point, and Flag = i tells DrawObject how far to
                // shift each one.
                label.Y = m_vt.Y;
                label.LayerNo = 2;
                label.Flag = i;
                label.ForeColor = Color.Black;                  //時点修正率文字 通常形状
                label.BackColor = Color.BlueViolet;             //時点修正率文字 選択状態
                item.BorderColor = Color.Yellow;                //時点修正率文字 選択時枠

                item.ULayerObject = label;
                MapCtrl1.AddItem(item, false);
            }
            m_bDrawJiten = true;                                // 時点修正率分は描画したよ
            OnEndDrawJiten(null);                               // 時点修正率分描画したよイベント発動
            MapCtrl1.SetDrawULayer(2, true);
            m_RsnCommon.MapCtrl1.SetULayerCommonDisp(2, UFigureType.Text, CommonDispMode.Over);
            MapCtrl1.SetULayerDrawOrder(2, 101);//ノードの方を簡単に描画

            MapCtrl1.SetULayerTextZoom(2, false);
            // Registers this instance as the draw callback for layer 2 on every map client id, so
            // DrawObject runs before each layer-2 object is drawn.
            foreach (int id in(m_RsnCommon.GetMapClientIDs(false))) 
                MapCtrl1.SetULayerDrawAMObject(id, 2, this);

            MapCtrl1.NotInvalidate = false;
            MapCtrl1.InvalidateCtrl();
        }
		#endregion

		#region イベント


		/// <summary>
		/// マウスダウンしたところ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void MapCtrl1_MouseDownMap(object sender, System.Windows.Forms.MouseEventArgs e) {
			// The next pick result places its labels at this point.
			m_vt = new CIVertex(e.X, e.Y);
		}

		/// <summary>
		/// 検索結果
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void MapCtrl1_FindItemResult(object sender, ItemResultEventArgs e) {
			CAMObject[] objs = e.AMObjects;
			// The handler detaches itself, so each FindItem call handles a single result.
			MapCtrl1.FindItemResult -= new ItemResultEventHandler(MapCtrl1_FindItemResult);
		}
		#endregion

		/// <summary>
		/// ユーザーレイヤー 編集
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void MapCtrl1_ULayerEditLocal(object sender, ULayerEditLocalEventArgs e) {
			// Only additions are recorded; other edits are ignored.
			if (e.EditMode != ULayerEditMode.Add)
				return;
            int aFlag = 0;

			// Uses the first m_Alreadys row for the figure currently being picked.
			string objl = m_EditFigure.ResultItem.LinkCode;
			DataRow row = m_Alreadys.Select(" EL = '" + objl + "'")[0];
			// Writes the added object's LinkCode into the first empty column of J1, j2, j3 and
			// stops, so three labels fill three slots. When all three are full, nothing is stored.
			foreach (DataColumn c in m_Alreadys.Columns) {
                aFlag++;
				if (c.ColumnName == "EL")
					continue;
                if (row[c] == System.DBNull.Value)
                    {row[c] = e.EditObject.LinkCode;break;}
			}


		}
		#region プロパティ

	    /// <summary>
		/// 編集図形前回情報テーブル
		/// </summary>
		static public DataTable Alreadys {
			get {
                return m_Alreadys;
			}
		}
		#endregion

		#region メソッド
		/// <summary>
		/// シミュレーションリンク検索
		/// </summary>
		public static void FindItem() {
			// Layer list -1 is passed to the search. Map dragging is turned off, and the one-shot
			// result handler is attached before find mode starts.
			CMapLayerLists layers = new CMapLayerLists();
			layers.Add(new CMapLayerList(-1));
            MapCtrl1.DragMove = DragMoveMode.None;
			MapCtrl1.FindItemResult += new ItemResultEventHandler(MapCtrl1_FindItemResult);
			MapCtrl1.FindItemMode(layers, true);
		}
		
		/// <summary>
		/// シミュレーションリンク検索
		/// </summary>
		public static void SearchRsn() {
			// Removing a delegate built from the same instance and method detaches the node
			// handler if it is attached, and does nothing otherwise.
			m_EditFigure.EditResult -= new EventHandler(m_Single.m_EditFigure_EditResultHjn);
			// The counter keeps the mouse-down handler from being attached twice across repeated
			// SearchRsn and SearchHjn calls; Close decrements it.
			if (m_MouseDownMapEventCount < 1)
			{
				MapCtrl1.MouseDownMap += new MouseEventHandler(MapCtrl1_MouseDownMap);
				m_MouseDownMapEventCount++;
			}
			m_EditFigure.ResultItem = new CAMObject();
            // Shows user layer 1 points and hides layer 2 points while links are being picked.
            m_RsnCommon.MapCtrl1.SetULayerVisible(0, 1, UFigureType.Point, true);
            m_RsnCommon.MapCtrl1.SetULayerVisible(0, 2, UFigureType.Point, false);

			m_EditFigure.RsnProc(EditOpMode.SearchJitenDraw);
			// If the mode did not produce a CEditJitenDraw, the method returns before any result
			// handler is attached.
			CEditJitenDraw se = m_EditFigure.EditCommon as CEditJitenDraw;
			if (se == null)
				return;
			// draw_DrawCancel detaches itself when it fires, so it is attached again on each
			// search.
			se.DrawCancel+=new EventHandler(draw_DrawCancel);
			bool t = false;
			// Scans the editor's current EditResult handlers by method name. Finding the link
			// handler marks it as present so it is not added twice. A node handler found there is
			// removed.
			if (m_EditFigure.EventCount > 0)
			{
				foreach (Delegate d in m_EditFigure.EditResultMethods.GetInvocationList()) 
				{
					if (d.Method.Name == "m_EditFigure_EditResultRsn") 
					{
						t = true;
					} 
					else if (d.Method.Name == "m_EditFigure_EditResultHjn")
					{

						m_EditFigure.EditResult -= new EventHandler(m_Single.m_EditFigure_EditResultHjn);
					}
				}
			}
			if (!t)
				m_EditFigure.EditResult += new EventHandler(m_Single.m_EditFigure_EditResultRsn);
			// The help cursor is left in place while the editor waits for the user's pick.
			MapCtrl1.MousePointer = Cursors.Help;
		}

		/// <summary>
		/// シミュレーションノード検索
		/// </summary>
		public static void SearchHjn() {
			// Mirrors SearchRsn: the link handler is removed, layer 2 points are shown instead of
			// layer 1, and the node handler is attached at most once.
			m_EditFigure.EditResult -= new EventHandler(m_Single.m_EditFigure_EditResultRsn);
			if (m_MouseDownMapEventCount < 1) 
				{
				MapCtrl1.MouseDownMap += new MouseEventHandler(MapCtrl1_MouseDownMap);
				m_MouseDownMapEventCount++;
			}
            m_RsnCommon.MapCtrl1.SetULayerVisible(0, 1, UFigureType.Point, false);
            m_RsnCommon.MapCtrl1.SetULayerVisible(0, 2, UFigureType.Point, true);
			m_EditFigure.HjnProc(EditOpMode.SearchJitenDraw);
			CEditJitenDraw se = m_EditFigure.EditCommon as CEditJitenDraw;
			if (se == null)
				return;
			se.DrawCancel+=new EventHandler(draw_DrawCancel);
			bool t = false;
			if (m_EditFigure.EventCount > 0) 
			{
				foreach (Delegate d in m_EditFigure.EditResultMethods.GetInvocationList()) 
				{
					if (d.Method.Name == "m_EditFigure_EditResultHjn") 
					{
						t = true;
					} 
					else if (d.Method.Name == "m_EditFigure_EditResultRsn")
					{
						m_EditFigure.EditResult -= new EventHandler(m_Single.m_EditFigure_EditResultRsn);
					}
				}
			}
			if (!t)
				m_EditFigure.EditResult += new EventHandler(m_Single.m_EditFigure_EditResultHjn);
			MapCtrl1.MousePointer = Cursors.Help;
		}
		/// <summary>
		/// ユーザーレイヤー 編集 終了
		/// </summary>
		public static void Close() {
			// Does nothing when no instance exists, so calling Close twice is harmless.
			if (m_Single == null) 
				return;

			// Ends figure editing and clears the operation mode before the handlers are detached.
			m_EditFigure.EditFigureEnd();
			m_RsnCommon.SetMode(OpMode.None);
            MapCtrl1.DragMove = DragMoveMode.On;
			MapCtrl1.ULayerEditLocal -= new ULayerEditLocalEventHandler(MapCtrl1_ULayerEditLocal);
			MapCtrl1.MouseDownMap -= new MouseEventHandler(MapCtrl1_MouseDownMap);
			// Decrementing the counter lets the next instance's search attach the mouse-down
			// handler again.
			m_MouseDownMapEventCount--;
			MapCtrl1.FindItemResult -= new ItemResultEventHandler(MapCtrl1_FindItemResult);
			m_EditFigure.EditResult -= new EventHandler(m_Single.m_EditFigure_EditResultRsn);
			m_EditFigure.EditResult -= new EventHandler(m_Single.m_EditFigure_EditResultHjn);

			// Deleting both edit layers removes every drawn label before the repaint.
			MapCtrl1.DeleteEditULayer(1);
			MapCtrl1.DeleteEditULayer(2);
			MapCtrl1.InvalidateCtrl();

			m_Single.Dispose();
			// Clearing the field lets the next Create build a fresh instance with an empty
			// m_Alreadys.
			m_Single = null;
		}


		#endregion

		/// <summary>
		/// Disposeメソッド
		/// </summary>
		public void Dispose() {
            //データベースを開いていない時でも実行できるように
            if (con == null)
                return;
            // Closes only an open connection, then disposes it; the next pick creates a new one.
            if (con.State == ConnectionState.Open)
            {
                con.Close();
            }
			con.Dispose();
		}
		/// <summary>
		/// ユーザーレイヤーの個々の図形を表示する前に呼び出されます。
		/// </summary>
		/// <param name="am"></param>
		/// <returns></returns>
		public bool DrawObject (CAMObject am) {
			Graphics g = MapCtrl1.CreateGraphics();
			// Only node labels on layer 2 are adjusted; every other object returns false.
			if (am.ULayerObject is CUText && am.ULayerObject.LayerNo == 2) 
			{
				CUText tt = am.ULayerObject as CUText;
				// Each band sets the size twice, and the second value is the one kept. Below 2500
				// the size is 18, then it drops by 1 for each 500 of scale, down to 9 below 7000.
				// At 7000 or more the label is hidden but still measured. For example, scale 4200
				// falls in the under-4500 band and gets size 14.
				if (MapCtrl1.MapScale < 2500) {
					tt.Size = 20;
					tt.Size = 18;
				}
				else if (MapCtrl1.MapScale < 3000) {
					tt.Size = 19;
					tt.Size = 17;
				}
				else if (MapCtrl1.MapScale < 3500) {
					tt.Size = 18;
					tt.Size = 16;
				}
				else if (MapCtrl1.MapScale < 4000) {
					tt.Size = 17;
					tt.Size = 15;
				}
				else if (MapCtrl1.MapScale < 4500) {
					tt.Size = 16;
					tt.Size = 14;
				}
				else if (MapCtrl1.MapScale < 5000) {
					tt.Size = 15;
					tt.Size = 13;
				}
				else if (MapCtrl1.MapScale < 5500) {
					tt.Size = 14;
					tt.Size = 12;
				}
				else if (MapCtrl1.MapScale < 6000) {
					tt.Size = 13;
					tt.Size = 11;
				}
				else if (MapCtrl1.MapScale < 6500) {
					tt.Size = 12;
					tt.Size = 10;
				}
				else if (MapCtrl1.MapScale < 7000) {
					tt.Size = 11;
					tt.Size = 9;
				}
				else {
					am.Visible = false;
				}

				string str = tt.Text;
                Font font = new Font(tt.FontName, tt.Size);
                SizeF size = g.MeasureString(str, font);
                // The stacking step is the measured text height in pixels minus 5, converted to a
                // map length along Y.
                int t = (int)MapCtrl1.PixelLenToMapLen(DistanceMapMode.Y, (int)size.Height - 5);
                // Flag 0 stays at the click point, 1 moves down one step and 2 moves down two. For
                // example, a 25-pixel text height gives a 20-pixel step, so label 2 drops 40
                // pixels in map units.
                switch (am.ULayerObject.Flag)
				{

					case 0:
						return true;
					case 1:
						am.Y -= t;
						return true;
					case 2:
						am.Y -= t;
						am.Y -= t;
						return true;
					default:
						return false;
				}
				
			}
			return false;
		}

        /// <summary>
        /// 時点分描画したイベント
        /// </summary>
        public static event EventHandler EndDrawJiten;
        /// <summary>
        /// イベント発火
        /// </summary>
        /// <param name="e"></param>
        public static void OnEndDrawJiten(System.EventArgs e) {
            // Subscribers get a null sender and null args, whatever e is passed in.
            if (EndDrawJiten != null) {
                EndDrawJiten(null, null);
            }
        }
        // キャンセルされたら時点修正率は描画してませんよフラグ設定
        private static void draw_DrawCancel(object sender, EventArgs e) {
            // Detaches itself so each subscription fires once, then makes both point layers
            // visible again.
            CEditJitenDraw edit = sender as CEditJitenDraw;
            if (edit != null)
            {
                edit.DrawCancel -= new EventHandler(draw_DrawCancel);
            }

            //再描画させる

            m_RsnCommon.MapCtrl1.SetULayerVisible(0, 1, UFigureType.Point, true);
            m_RsnCommon.MapCtrl1.SetULayerVisible(0, 2, UFigureType.Point, true);

        }
		
	}
}
