/*
 * Sets up and runs one map coloring pass, and handles the map events used while coloring is
 * active. ProcessStart takes the chosen object, style and area and fills in three delegates: one
 * that builds the price list, one that colors the figures, and one that drives the pass. It also
 * fills in the target layer, legend kind and any difference ranges. It then hands these either to
 * GetPolyRij or to the process delegate, along with the area's vertices. Later events work on the
 * same fields: the draw list, the view city codes and the show SQL. A right-click in show mode
 * queries each viewed city, shows the results and ends coloring.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;
using Rsn.UIForm;

namespace Rsn
{
	public partial class CRsnColoring : IDisposable, IDrawToolTip
	{
		/// <summary>
		/// Order matters here: menus, note and edit state are reset and the mode becomes DoColoring
		/// before LoadDB(style) runs. The switches below then pick the delegates. Any delegate left
		/// null is filled with an area default near the end.
		/// </summary>
		public void ProcessStart(EColoringObj obj, EColoringStyle style, EColoringArea area)
		{
			m_RsnCommon.EditMenuClose();
			m_RsnCommon.MainForm.SetMenuEnabledForColorling(false);
			m_RsnCommon.MainForm.SetMenuEnabledForColorlingSelectRij(true);
			CloseAllList();
			m_ViewCityCodes.Clear();
			m_RsnCommon.MapCtrl1.SetULayerCommonDisp(14, UFigureType.LineString, CommonDispMode.Fix);
			m_RsnCommon.EditFigure.EditCommonInit();
			m_ColoringArea = area;
			m_bWidthFixed = false;
			m_bBasedCtgy = false;
			m_bDiffMode = false;
			m_ColoringObj = obj;
			m_RsnCommon.EditFigure.EditFigureEnd();
			NoteClose();
			m_RsnCommon.SetMode(OpMode.DoColoring);
			LoadDB(style);
			CreateRsnPricesProc createPricesProc = null;
			EnColorProc enColorProc = null;
			// ColoringProcess is the default driver. Only FillMaxMin swaps it for
			// ColoringProcessMaxMin.
			EnColorProcessProc process = ColoringProcess;
			// obj2 and obj3 become the first two parm entries passed to the chosen delegates. obj4
			// and name are never assigned, so they are passed as null.
			object obj2 = null;
			object obj3 = null;
			object obj4 = null;
			object name = null;
			object[] parm = null;
			string text = null;
			DataTable dataTable = null;
			ArrayList arrayList = null;
			CVertices vertices = null;
			m_strJiten = null;
			m_MsgString = "";
			switch (obj)
			{
			case EColoringObj.RsnLineJiten1:
			case EColoringObj.RsnLineJiten2:
			case EColoringObj.RsnLineJiten3:
			case EColoringObj.RsnLine:
				if (obj == EColoringObj.RsnLineJiten1)
				{
					m_strJiten = "時点修正1価格";
					m_MsgString = "時点修正率1で色塗り実行";
				}
				else if (obj == EColoringObj.RsnLineJiten3)
				{
					m_strJiten = "時点修正3価格";
					m_MsgString = "時点修正率3で色塗り実行";
				}
				else if (obj == EColoringObj.RsnLineJiten2)
				{
					m_strJiten = "時点修正2価格";
					m_MsgString = "時点修正率2で色塗り実行";
				}
				// The plain RsnLine case sets no time-adjustment text, so the message is still
				// empty at this point and gets the default.
				if (m_MsgString == "")
				{
					m_MsgString = "路線価で色塗り実行";
				}
				// Only AddStick and City pick a price builder here. For other areas
				// createPricesProc stays null until the area switch supplies a default.
				if (style == EColoringStyle.AddStick)
				{
					m_UFType = UFigureType.Text;
					createPricesProc = CreateRsnPrices;
				}
				else if (area == EColoringArea.City)
				{
					createPricesProc = CreateRsnPricesCity;
				}
				m_UFType = UFigureType.LineString;
				m_ConnectLayerNo = m_RsnCommon.GetLayerNo(DataKind.Rsn, m_RsnCommon.EditCityCode);
				break;
			case EColoringObj.NewRsnLine:
				m_MsgString = "新路線価で色塗り実行";
				switch (area)
				{
				case EColoringArea.City:
					createPricesProc = CreateRsnPricesCity;
					break;
				case EColoringArea.Rij:
					createPricesProc = CreateRsnPricesNewPriceForRij;
					break;
				default:
					createPricesProc = CreateRsnPrices;
					break;
				}
				m_NoteKind = NoteKind.Default;
				obj2 = EColoringObj.NewRsnLine;
				m_ColoringObj = EColoringObj.NewRsnLine;
				m_ConnectLayerNo = m_RsnCommon.GetLayerNo(DataKind.Rsn, m_RsnCommon.EditCityCode);
				break;
			case EColoringObj.ReadRsnLine:
			{
				// Difference mode compares actual data with one previously read data set, picked
				// in the dialog below.
				m_bDiffMode = true;
				m_MsgString = "読み込み路線価との比較で色塗り実行";
				using (frmRsnComparison frmRsnComparison = new frmRsnComparison(m_RsnCommon, DataKind.Rsn))
				{
					frmRsnComparison.Text = "路線価線ﾃﾞｰﾀ比較設定";
					// The dialog repeats until the user presses OK with exactly one item checked.
					// Cancelling ends coloring and leaves ProcessStart without running any pass.
					while (true)
					{
						if (frmRsnComparison.ShowDialog() != DialogResult.OK)
						{
							m_RsnCommon.MainForm.EndColoring();
							return;
						}
						if (frmRsnComparison.lstRsnData.CheckedItems.Count == 1)
						{
							break;
						}
						MessageBox.Show("実データと比較を行う１項目を選んでください。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					string text2 = "実データ";
					string mDBPath = CRsnCommon.GetMDBPath(m_RsnCommon.EditCityCode);
					// Finds the read-data row whose title matches the checked item. Column 0
					// supplies the legend label, and column 1 (text4) is passed on as obj3.
					string text3 = frmRsnComparison.ReadedData.Select("タイトル  ='" + frmRsnComparison.lstRsnData.CheckedItems[0] + "'")[0][0].ToString();
					string text4 = frmRsnComparison.ReadedData.Select("タイトル  ='" + frmRsnComparison.lstRsnData.CheckedItems[0] + "'")[0][1].ToString();
					text = "SELECT 差額 FROM S_価格色塗り";
					dataTable = CRsnCommon.GetDataTable(text, CRsnCommon.GetRsnConStr());
					arrayList = new ArrayList();
					int num = 0;
					// Each row of the difference table gives one range bound, stored in an array
					// of exactly 11 slots.
					KakakuRangeArray = (int[])Array.CreateInstance(typeof(int), 11);
					foreach (DataRow row in dataTable.Rows)
					{
						// The eleventh legend label does not use its own row value. It uses the
						// previous row's value plus one. For example, if row index 9 holds 5000,
						// label 10 shows 5001 after KakakuSenTaniEx formatting, while
						// KakakuRangeArray[10] still gets row 10's own value.
						if (num == 10)
						{
							ArrayList arrayList2 = arrayList;
							string[] obj5 = new string[5]
							{
								text2,
								"と",
								text3,
								"：差額：",
								null
							};
							int num2 = Convert.ToInt32(dataTable.Rows[num - 1][0]) + 1;
							obj5[4] = CRsnCommon.KakakuSenTaniEx(num2.ToString());
							arrayList2.Add(string.Concat(obj5));
						}
						else
						{
							arrayList.Add(text2 + "と" + text3 + "：差額：" + CRsnCommon.KakakuSenTaniEx(row[0].ToString()));
						}
						KakakuRangeArray[num] = (int)row[0];
						num++;
					}
					m_SagakuNote = (string[])Array.CreateInstance(typeof(string), 11);
					// The legend strings come from the list built above. Their count matches the
					// number of rows read, not the 11-slot allocation on the previous line.
					m_SagakuNote = (string[])arrayList.ToArray(typeof(string));
					// The read database path and the selected data key travel to
					// CreateRsnPricesRsnAndRead as parm[0] and parm[1].
					createPricesProc = CreateRsnPricesRsnAndRead;
					enColorProc = EnColoringDiffWithReadData;
					m_NoteKind = NoteKind.Diff;
					obj2 = mDBPath;
					obj3 = text4;
					m_ConnectLayerNo = 14;
				}
				break;
			}
			case EColoringObj.NewAndOld:
			{
				m_bDiffMode = true;
				m_MsgString = " 新路線価との比較で色塗り実行";
				text = "SELECT 差額 FROM S_価格色塗り";
				dataTable = CRsnCommon.GetDataTable(text, CRsnCommon.GetRsnConStr());
				arrayList = new ArrayList();
				ArrayList arrayList3 = new ArrayList();
				int num3 = 0;
				// The labels are built as in the read-data case, with the last label again using
				// the previous bound plus one. Here the bounds are collected in a list first, so
				// the count can be checked afterwards.
				foreach (DataRow row2 in dataTable.Rows)
				{
					if (num3 == 10)
					{
						int num4 = Convert.ToInt32(dataTable.Rows[num3 - 1][0]) + 1;
						arrayList.Add("路線価と新路線価の差額：" + CRsnCommon.KakakuSenTaniEx(num4.ToString()));
					}
					else
					{
						arrayList.Add("路線価と新路線価の差額：" + CRsnCommon.KakakuSenTaniEx(row2[0].ToString()));
					}
					arrayList3.Add(Convert.ToInt32(row2[0]));
					num3++;
				}
				m_SagakuNote = (string[])Array.CreateInstance(typeof(string), 11);
				m_SagakuNote = (string[])arrayList.ToArray(typeof(string));
				KakakuRangeArray = (int[])arrayList3.ToArray(typeof(int));
				// Exactly 11 bounds are required. Any other count shows a message and stops before
				// any coloring is done.
				if (KakakuRangeArray.Length != 11)
				{
					MessageBox.Show("価格範囲の取得に失敗しました。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				// Only Rij gets a price builder here. City and Display fall back to their area
				// defaults later.
				if (area == EColoringArea.Rij)
				{
					createPricesProc = CreateRsnPricesForRij;
				}
				enColorProc = EnColoringDiffWithReadData;
				m_NoteKind = NoteKind.Diff;
				m_ConnectLayerNo = 14;
				m_ColoringObj = EColoringObj.NewAndOld;
				break;
			}
			case EColoringObj.SzkLine:
				m_MsgString = "相続税路線価で色塗り実行";
				m_ConnectLayerNo = m_RsnCommon.GetLayerNo(DataKind.Szk, m_RsnCommon.EditCityCode);
				// SzkLine sets a price builder for City, Display and Rij only. Any other area
				// leaves it null until the area switch.
				switch (area)
				{
				case EColoringArea.City:
					createPricesProc = CreateRsnPricesSzkCity;
					break;
				case EColoringArea.Display:
					createPricesProc = CreateRsnPrices;
					break;
				case EColoringArea.Rij:
					createPricesProc = CreateRsnPricesSzk;
					break;
				}
				break;
			case EColoringObj.ReadSzkLine:
			{
				m_bDiffMode = true;
				m_MsgString = "読込み相続税との比較で色塗り実行";
				m_ConnectLayerNo = m_RsnCommon.GetLayerNo(DataKind.Szk, m_RsnCommon.EditCityCode);
				// Same flow as ReadRsnLine, but with the Szk comparison dialog and the
				// inheritance-tax difference table. The connect layer comes from the Szk layer
				// lookup, not the fixed layer 14.
				using (frmRsnComparison frmRsnComparison2 = new frmRsnComparison(m_RsnCommon, DataKind.Szk))
				{
					frmRsnComparison2.Text = "相続税路線価線ﾃﾞｰﾀ比較設定";
					while (true)
					{
						if (frmRsnComparison2.ShowDialog() != DialogResult.OK)
						{
							m_RsnCommon.MainForm.EndColoring();
							return;
						}
						if (frmRsnComparison2.lstRsnData.CheckedItems.Count == 1)
						{
							break;
						}
						MessageBox.Show("実データと比較を行う１項目を選んでください。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					string text2 = "実データ";
					string mDBPath = CRsnCommon.GetMDBPath(m_RsnCommon.EditCityCode);
					string text3 = frmRsnComparison2.ReadedData.Select("タイトル  ='" + frmRsnComparison2.lstRsnData.CheckedItems[0] + "'")[0][0].ToString();
					string text4 = frmRsnComparison2.ReadedData.Select("タイトル  ='" + frmRsnComparison2.lstRsnData.CheckedItems[0] + "'")[0][1].ToString();
					text = "SELECT 差額 FROM S_相続価格色塗り";
					dataTable = CRsnCommon.GetDataTable(text, CRsnCommon.GetRsnConStr());
					arrayList = new ArrayList();
					int num = 0;
					KakakuRangeArray = (int[])Array.CreateInstance(typeof(int), 11);
					foreach (DataRow row in dataTable.Rows)
					{
						if (num == 10)
						{
							ArrayList arrayList2 = arrayList;
							string[] obj5 = new string[5]
							{
								text2,
								"と",
								text3,
								"：差額：",
								null
							};
							int num2 = Convert.ToInt32(dataTable.Rows[num - 1][0]) + 1;
							obj5[4] = CRsnCommon.KakakuSenTaniEx(num2.ToString());
							arrayList2.Add(string.Concat(obj5));
						}
						else
						{
							arrayList.Add(text2 + "と" + text3 + "：差額：" + CRsnCommon.KakakuSenTaniEx(row[0].ToString()));
						}
						KakakuRangeArray[num] = (int)row[0];
						num++;
					}
					m_SagakuNote = (string[])Array.CreateInstance(typeof(string), 11);
					m_SagakuNote = (string[])arrayList.ToArray(typeof(string));
					enColorProc = EnColoringDiffWithReadData;
					createPricesProc = CreateRsnPricesSzkAndRead;
					m_NoteKind = NoteKind.Diff;
					obj2 = mDBPath;
					obj3 = text4;
				}
				break;
			}
			case EColoringObj.HjnSymb:
				m_MsgString = "標準宅地で色塗り実行";
				m_UFType = UFigureType.Symbol;
				m_ConnectLayerNo = m_RsnCommon.GetLayerNo(DataKind.Hjn, m_RsnCommon.EditCityCode);
				createPricesProc = CreateRsnPricesCityForHjn;
				m_NoteKind = NoteKind.Diff;
				break;
			case EColoringObj.ChkSymb:
				m_MsgString = "地価公示で色塗り実行";
				m_UFType = UFigureType.Symbol;
				// Land-price symbols always start from the first public-notice table. AddMeta may
				// replace this entry with the table for the year the user picks.
				m_SelectKoujis[0] = "M_KOUJI1";
				m_ConnectLayerNo = 18;
				createPricesProc = CreateRsnPricesCityForChika;
				m_NoteKind = NoteKind.Diff;
				break;
			}
			switch (style)
			{
			case EColoringStyle.AddMeta:
			{
				// Maps each survey year to the table it came from (M_KOUJI2 or M_KOUJI3), so the
				// year picked in the dialog can be turned back into a table name.
				Hashtable hashtable = new Hashtable();
				StringCollection stringCollection = new StringCollection();
				try
				{
					using (OleDbConnection oleDbConnection = new OleDbConnection(CRsnCommon.GetConStr(m_RsnCommon.EditCityCode)))
					{
						oleDbConnection.Open();
						DataTable oleDbSchemaTable = oleDbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[4]
						{
							null,
							null,
							null,
							"TABLE"
						});
						foreach (DataRow row in oleDbSchemaTable.Rows)
						{
							// Names shorter than 8 characters are skipped before any Substring
							// call.
							if (row[2].ToString().Length >= 8)
							{
								if (row[2].ToString().Substring(0, 8) == "M_CHIKA_")
								{
									stringCollection.Add(row[2].ToString());
								}
								if (row[2].ToString().Substring(0, 7) == "M_KOUJI")
								{
									stringCollection.Add(row[2].ToString());
								}
							}
						}
						using (OleDbCommand oleDbCommand = oleDbConnection.CreateCommand())
						{
							string[] array = new string[2]
							{
								"M_KOUJI2",
								"M_KOUJI3"
							};
							foreach (string name2 in array)
							{
								oleDbCommand.CommandText = "SELECT " + "調査年" + " FROM " + name2 + " WHERE " + "調査年" + " IS NOT NULL";
								// ExecuteScalar returns the year from the first matching row.
								// Hashtable.Add throws on a duplicate or null key. Any exception
								// in this block is reported, and the dialog opens with whatever
								// years were added before it.
								string value = (string)oleDbCommand.ExecuteScalar();
								hashtable.Add(value, name2);
							}
						}
						oleDbConnection.Close();
					}
				}
				catch (Exception ex)
				{
					CRsnCommon.ShowErrMessage(ex);
				}
				enColorProc = EnColoringMeta;
				m_NoteKind = NoteKind.Meta;
				using (frmChikaComparison frmChikaComparison = new frmChikaComparison(hashtable))
				{
					while (true)
					{
						if (frmChikaComparison.ShowDialog() != DialogResult.OK)
						{
							m_RsnCommon.MainForm.EndColoring();
							return;
						}
						if (frmChikaComparison.lstNendo.CheckedIndices.Count != 1)
						{
							MessageBox.Show("比較を行う1項目を選んでください。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							continue;
						}
						break;
					}
					// The loop above guarantees exactly one checked year, so this sets
					// m_SelectKoujis[0] once.
					foreach (string checkedItem in frmChikaComparison.lstNendo.CheckedItems)
					{
						m_SelectKoujis[0] = hashtable[checkedItem].ToString();
					}
				}
				createPricesProc = CreateRsnPricesCityForChikaComp;
				break;
			}
			case EColoringStyle.AddStick:
				m_bWidthFixed = true;
				enColorProc = EnColoringStick;
				m_NoteKind = NoteKind.Default;
				break;
			case EColoringStyle.CompDiff:
				m_NoteKind = NoteKind.Diff;
				break;
			case EColoringStyle.FillDefault:
				enColorProc = EnColoringFull;
				// When comparing against new or read prices, the Diff legend chosen earlier is
				// kept.
				if (obj != EColoringObj.NewAndOld && obj != EColoringObj.ReadRsnLine)
				{
					m_NoteKind = NoteKind.Default;
				}
				break;
			case EColoringStyle.FillDefaultSzk:
				// ReadSzkLine keeps the difference coloring and Diff legend it already set. Only
				// other objects get full fill.
				if (obj != EColoringObj.ReadSzkLine)
				{
					enColorProc = EnColoringFull;
					m_NoteKind = NoteKind.Default;
				}
				break;
			case EColoringStyle.FillMaxMin:
				m_NoteKind = NoteKind.MaxMin;
				enColorProc = EnColoringMaxMin;
				m_MaxMinNote[0] = "最高価格路線";
				m_MaxMinNote[1] = "最低価格路線";
				// Standard-lot symbols get their own max/min legend labels in place of the route
				// labels.
				if (obj == EColoringObj.HjnSymb)
				{
					m_MaxMinNote[0] = "最高価格標準宅地";
					m_MaxMinNote[1] = "最低価格標準宅地";
				}
				process = ColoringProcessMaxMin;
				m_bMaxMode = true;
				break;
			}
			// The connected layer decides m_DataKind and turns on that layer's display flag if it
			// is off. For example, layer 18 (land-price symbols) gives DataKind.Tika with
			// bDispTika set. Layer 16 changes neither.
			switch (m_ConnectLayerNo)
			{
			case 14:
				if (!m_RsnCommon.EnvInfo.bDispRsn)
				{
					m_RsnCommon.EnvInfo.bDispRsn = true;
				}
				m_DataKind = DataKind.Rsn;
				break;
			case 15:
				if (!m_RsnCommon.EnvInfo.bDispHjn)
				{
					m_RsnCommon.EnvInfo.bDispHjn = true;
				}
				m_DataKind = DataKind.Hjn;
				break;
			case 17:
			case 18:
				if (!m_RsnCommon.EnvInfo.bDispTika)
				{
					m_RsnCommon.EnvInfo.bDispTika = true;
				}
				m_DataKind = DataKind.Tika;
				break;
			case 30:
				if (!m_RsnCommon.EnvInfo.bDispSzk)
				{
					m_RsnCommon.EnvInfo.bDispSzk = true;
				}
				m_DataKind = DataKind.Szk;
				break;
			case 16:
				break;
			}
			m_RsnCommon.EditFigure.SetULayerDraw();
			switch (area)
			{
			case EColoringArea.City:
			{
				m_RsnCommon.SetMode(OpMode.DoColoringEditCity);
				// City falls back to CreateRsnPricesCity. Standard-lot symbols and plain RsnLine
				// are then forced to their City builders, whatever was chosen above.
				CreateRsnPricesProc createRsnPricesProc = createPricesProc ?? new CreateRsnPricesProc(CreateRsnPricesCity);
				createPricesProc = createRsnPricesProc;
				vertices = GetPolyCty();
				if (obj == EColoringObj.HjnSymb)
				{
					createPricesProc = CreateRsnPricesCityForHjn;
				}
				else if (obj == EColoringObj.RsnLine)
				{
					createPricesProc = CreateRsnPricesCity;
				}
				break;
			}
			case EColoringArea.Display:
			{
				vertices = GetPolyDsp();
				// On Display, standard-lot symbols always use CreateRsnPrices. Other objects keep
				// their choice or fall back to it.
				if (obj == EColoringObj.HjnSymb)
				{
					createPricesProc = CreateRsnPrices;
				}
				CreateRsnPricesProc createRsnPricesProc = createPricesProc ?? new CreateRsnPricesProc(CreateRsnPrices);
				createPricesProc = createRsnPricesProc;
				break;
			}
			case EColoringArea.Random:
				// Random only starts polygon input and returns here. No pass is started from this
				// method.
				GetPolyRdm();
				new CVertices();
				return;
			case EColoringArea.Rij:
			{
				CreateRsnPricesProc createRsnPricesProc = createPricesProc ?? new CreateRsnPricesProc(CreateRsnPricesForRij);
				createPricesProc = createRsnPricesProc;
				// Rij passes a single-entry parm holding obj2. GetPolyRij receives all three
				// delegates and is responsible for running the pass.
				parm = new object[1]
				{
					obj2
				};
				GetPolyRij(createPricesProc, enColorProc, process, parm);
				return;
			}
			}
			// City and Display run the pass at once, with the area polygon and a four-entry parm.
			parm = new object[4]
			{
				obj2,
				obj3,
				obj4,
				name
			};
			process(vertices, createPricesProc, enColorProc, parm);
		}

		/// <summary>
		/// Clears m_Single and resets the operating mode to None.
		/// </summary>
		public void Dispose()
		{
			m_Single = null;
			m_RsnCommon.SetMode(OpMode.None);
		}

		/// <summary>
		/// Shares m_Kakakus with KakakuRangeArray, so setting either one replaces the bounds seen
		/// through both.
		/// </summary>
		public int[] KakakuNote
		{
			get
			{
				return m_Kakakus;
			}
			set
			{
				m_Kakakus = value;
			}
		}

		public string[] MaxMinNote
		{
			get
			{
				return m_MaxMinNote;
			}
			set
			{
				m_MaxMinNote = value;
			}
		}

		/// <summary>
		/// Reads and writes the price color at idx in m_RsnPriceColors. The index must be within
		/// that array.
		/// </summary>
		public Color this[int idx]
		{
			get
			{
				return m_RsnPriceColors[idx];
			}
			set
			{
				m_RsnPriceColors[idx] = value;
			}
		}

		public Color MaxMinColor(int idx)
		{
			return m_MaxMinColors[idx];
		}

		public bool IsShowNote
		{
			get
			{
				return m_bShowNote;
			}
			set
			{
				m_bShowNote = value;
			}
		}

		public int[] KakakuRangeArray
		{
			get
			{
				return m_Kakakus;
			}
			set
			{
				m_Kakakus = value;
			}
		}

		private frmColorNote frmNote
		{
			get
			{
				return m_note;
			}
			set
			{
				m_note = value;
			}
		}

		private Hashtable GroupTable
		{
			get
			{
				return m_GroupTable;
			}
			set
			{
				m_GroupTable = value;
			}
		}

		/// <summary>
		/// A right-click ends coloring outside figure editing. When not in show mode it only closes
		/// the legend. In show mode it first shows the query results, then restores menus, mode,
		/// edit state and colors.
		/// </summary>
		private void MapCtrl1_MouseDown(object sender, MouseEventArgs e)
		{
			if (m_RsnCommon.Mode != OpMode.EditFigure)
			{
				if (e.Button == MouseButtons.Right)
				{
					if (!m_bShowMode)
					{
						NoteClose();
						return;
					}
					DataTable dataTable = new DataTable();
					try
					{
						// m_ShowSQL runs against each viewed city's database and all rows go into
						// one table. If one city fails, the error is shown and rows already loaded
						// are kept.
						foreach (int value in m_ViewCityCodes)
						{
							using (OleDbConnection oleDbConnection = new OleDbConnection(CRsnCommon.GetConStr(value, true)))
							{
								using (OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(oleDbConnection.CreateCommand()))
								{
									oleDbDataAdapter.SelectCommand.CommandText = m_ShowSQL;
									oleDbDataAdapter.Fill(dataTable);
								}
							}
						}
					}
					catch (Exception ex)
					{
						CRsnCommon.ShowErrMessage(ex);
					}
					if (dataTable.Rows.Count > 0)
					{
						m_Single.ShowForm(dataTable);
					}
					SetMainMenu(true);
					NoteClose();
					m_RsnCommon.SetMainText("");
					// Detaches the zoom handler so metafile positions stop being recomputed after
					// coloring ends.
					m_RsnCommon.MapCtrl1.Zoom -= MapCtrl1_Zoom;
					m_RsnCommon.SetMode(OpMode.None);
					m_RsnCommon.EditFigure.EditFigureEnd();
					m_RsnCommon.EditFigure.EditCommonInit();
					m_RsnCommon.EditFigure.SetULayerColorDefault();
					m_RsnCommon.SetMapColorOriginal();
					m_RsnCommon.MapCtrl1.InvalidateCtrl();
				}
			}
		}

		private void MapCtrl1_Paint(object sender, PaintEventArgs e)
		{
			// Metafiles are skipped while the map is scrolling. Each one is drawn as a 40x40 pixel
			// image centred on its map point, so a point at pixel (100,60) fills (80,40)–(120,80).
			if (m_bDrawMeta && m_DrawList != null && !m_RsnCommon.MapCtrl1.bScroll && m_DrawList.Count > 0)
			{
				foreach (CChikaMetaPosition draw in m_DrawList)
				{
					CIVertex cIVertex = m_RsnCommon.MapCtrl1.MapXYToPixel(draw);
					using (Metafile metafile = OpneWmf(draw.MetaIndex))
					{
						e.Graphics.DrawImage(metafile, new Rectangle(cIVertex.X - 20, cIVertex.Y - 20, 40, 40));
					}
				}
			}
		}

		private void MapCtrl1_Position(object sender, EventArgs e)
		{
			if (m_bDrawMeta && m_MetaLocs != null)
			{
				CVertices windowRect = m_RsnCommon.MapCtrl1.GetWindowRect();
				CIRect pointRect = CMapFunc.GetPointRect(windowRect);
				// m_DrawList is rebuilt from m_MetaLocs on each call, then the control is
				// invalidated so Paint draws the new list.
				m_DrawList.Clear();
				foreach (CChikaMetaPosition metaLoc in m_MetaLocs)
				{
					// m_DrawList is rebuilt on each move from the points now in view.
					if (pointRect.PtInRect(metaLoc))
					{
						m_DrawList.Add(metaLoc);
					}
				}
				m_RsnCommon.MapCtrl1.InvalidateCtrl();
			}
		}

		private void MapCtrl1_Zoom(object sender, EventArgs e)
		{
			if (m_bDrawMeta)
			{
				// Zoom reuses the position handler, which ignores its arguments, so null is passed
				// for both.
				MapCtrl1_Position(null, null);
			}
		}

		private void m_RsnCommon_ChangeMode(object sender, EventArgs e)
		{
		}

		private void EditFigure_EditStart(object sender, EventArgs e)
		{
		}

		private void editColor_Cancel(object sender, EventArgs e)
		{
			m_RsnCommon.MainForm.EndColoring();
		}

		private void editColor_NotViewCityCode(object sender, EventArgs e)
		{
			MessageBox.Show("図形が見つかりません。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Returns "" when the object's city code fails validation, and null when M_RUIJI has no
		/// row for the object's link code. The link code is bound as a parameter, and a null code
		/// is sent as DBNull.
		/// </summary>
		public string GetRijNo(CAMObject Item)
		{
			string result = null;
			int cityCodeFromAMObject = GetCityCodeFromAMObject(Item);
			if (cityCodeFromAMObject == -1)
			{
				return "";
			}
			string conStr = CRsnCommon.GetConStr(cityCodeFromAMObject, true);
			using (OleDbConnection oleDbConnection = new OleDbConnection(conStr))
			{
				using (OleDbCommand oleDbCommand = oleDbConnection.CreateCommand())
				{
					try
					{
						oleDbCommand.CommandText = "SELECT " + "JkoNo" + " FROM " + "M_RUIJI" + " WHERE EL = ?";
						oleDbCommand.Parameters.AddWithValue("@EL", (object)Item.LinkCode ?? DBNull.Value);
						oleDbConnection.Open();
						result = (string)oleDbCommand.ExecuteScalar();
					}
					finally
					{
						oleDbConnection.Close();
					}
				}
			}
			return result;
		}

		private void DispRij(bool bDraw)
		{
			// When the environment already displays layer 16, the layer is left as it is and bDraw
			// is ignored.
			if (m_RsnCommon.EnvInfo.bDispRij)
			{
				return;
			}
			if (bDraw)
			{
				m_RsnCommon.MapCtrl1.SetDrawULayer(16, Draw: true);
			}
			else
			{
				m_RsnCommon.MapCtrl1.SetDrawULayer(16, Draw: false);
			}
		}

		/// <summary>
		/// Outside land-price symbols, the last non-zero entry in m_ViewCityCodes wins. For
		/// example, {0, 101, 205} gives 205. If every entry is zero, EditCityCode is returned.
		/// </summary>
		private int GetCityCode()
		{
			int num = m_RsnCommon.EditCityCode;
			if (m_ColoringObj != EColoringObj.ChkSymb)
			{
				foreach (int viewCityCode in m_ViewCityCodes)
				{
					if (viewCityCode != 0)
					{
						num = viewCityCode;
					}
				}
				return num;
			}
			return num;
		}

		/// <summary>
		/// Takes the Flag of the last polygon in the object's group as the city code. It is 0 if
		/// there are no polygons, and becomes -1 if it fails the Rij city code check.
		/// </summary>
		private int GetCityCodeFromAMObject(CAMObject am)
		{
			int result = 0;
			foreach (CAMObject item in (am.ULayerObject as CUGroup).ULayerObjects.Search(UFigureType.Polygon))
			{
				result = item.ULayerObject.Flag;
			}
			if (!m_RsnCommon.Check_AttributeCityCode(result, DataKind.Rij))
			{
				result = -1;
			}
			return result;
		}
	}
}
