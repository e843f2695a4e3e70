extern alias RsnView;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.p009;
using Tests.p010;
using Xunit;
using RV = RsnView::Rsn.UIForm;

namespace Tests.p011
{
	/// <summary>The main screen frmViewMain, reached from the home screen by the map search, then closed with the password.</summary>
	[Collection("StartupPath")]
	public class MainTest
	{
		static void Click(Form f, string button)
		{
			Steps.Field<Button>(f, button).PerformClick();
		}

		static ActiveMap.Map.MapObject.MapCtrl Map(Form f)
		{
			return ((RV.frmViewMain)f).RsnCommon.MapCtrl1;
		}

		/// <summary>A press at one pixel of the map, a move to another and the release there, as the mouse gives them.</summary>
		static void Drag(ActiveMap.Map.MapObject.MapCtrl map, int x1, int y1, int x2, int y2)
		{
			foreach (object[] e in new[] {
				new object[] { "OnMouseMove", MouseButtons.None, x1, y1 }, new object[] { "OnMouseDown", MouseButtons.Left, x1, y1 },
				new object[] { "OnMouseMove", MouseButtons.Left, x2, y2 }, new object[] { "OnMouseUp", MouseButtons.Left, x2, y2 } })
				map.GetType().GetMethod((string)e[0], BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(map, new object[] { new MouseEventArgs((MouseButtons)e[1], 1, (int)e[2], (int)e[3], 0) });
		}

		/// <summary>A click on the map at a map point, as the map control reports it.</summary>
		static void ClickMap(Form f, int x, int y)
		{
			f.GetType().GetMethod("MapCtrl1_MouseUpMap", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(f, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
		}

		/// <summary>拡大・縮小, 一つ前表示, 全体表示 and 戻る (back to frmTop).</summary>
		[Fact]
		public void ZoomUndoWholeCityAndBack()
		{
			using (ViewEnv env = new ViewEnv())
			{
				int start = 0, zoomedIn = 0, undone = 0, wholeScale = 0;
				Point whole = Point.Empty;
				env.Run(s => ViewEnv.Password(ViewEnv.ToMain(s, f =>
				{
					var map = Map(f);
					start = map.MapScale;
					Click(f, "btnZmin");
					zoomedIn = map.MapScale;
					Click(f, "btnUndo");
					undone = map.MapScale;
					Click(f, "btnFirst");
					wholeScale = map.MapScale;
					whole = new Point(map.GetCenterXY().X, map.GetCenterXY().Y);
					Click(f, "btnQuit");
				}).On("frmTop", f => f.Close())));
				Assert.Equal(start / 2, zoomedIn);
				Assert.Equal(start, undone);
				Assert.Equal(new Point(ViewEnv.X, ViewEnv.Y), whole);
				Assert.True(wholeScale > start);
			}
		}

		/// <summary>1/2500表示 sets the scale, 中心移動 centres the map on the next click, 範囲拡大 shows the dragged rectangle.</summary>
		[Fact]
		public void ScaleCentreAndRectangleZoom()
		{
			using (ViewEnv env = new ViewEnv())
			{
				int scale = 0, zoomed = 0;
				Point clicked = Point.Empty, centre = Point.Empty, rect = Point.Empty, rectCentre = Point.Empty;
				env.Run(s => ViewEnv.Password(ViewEnv.ToMain(s, f =>
				{
					var map = Map(f);
					Click(f, "btnDsp2500");
					scale = map.MapScale;
					int x = 0, y = 0, x2 = 0, y2 = 0;
					map.PixelToMapXY(10, 20, ref x, ref y);
					clicked = new Point(x, y);
					Click(f, "btnCenter");
					Drag(map, 10, 20, 10, 20);
					centre = new Point(map.GetCenterXY().X, map.GetCenterXY().Y);
					map.PixelToMapXY(100, 100, ref x, ref y);
					map.PixelToMapXY(200, 150, ref x2, ref y2);
					rect = new Point((x + x2) / 2, (y + y2) / 2);
					Click(f, "btnAreazmIn");
					Drag(map, 100, 100, 200, 150);
					rectCentre = new Point(map.GetCenterXY().X, map.GetCenterXY().Y);
					zoomed = map.MapScale;
					f.Close();
				})));
				Assert.Equal(2500, scale);
				Assert.Equal(clicked, centre);
				Assert.True(Math.Abs(rect.X - rectCentre.X) <= 1 && Math.Abs(rect.Y - rectCentre.Y) <= 1, rect + " " + rectCentre);
				Assert.True(zoomed < scale, zoomed.ToString());
			}
		}

		/// <summary>Switching 標準宅地 off takes its legend tab away; on again puts it back in its place.</summary>
		[Fact]
		public void LayerSwitchesAndTabs()
		{
			using (ViewEnv env = new ViewEnv())
			{
				string off = null, on = null;
				Func<Form, string> tabs = f => string.Join(",", Steps.Field<TabControl>(f, "tbcDaysCaption").TabPages.Cast<TabPage>().Select(t => t.Name));
				env.Run(s => ViewEnv.Password(ViewEnv.ToMain(s, f =>
				{
					CheckBox lot = Steps.Field<CheckBox>(f, "chkTakuti");
					lot.Checked = false;
					off = tabs(f);
					lot.Checked = true;
					on = tabs(f);
					f.Close();
				})));
				Assert.DoesNotContain("tbpHjn", off);
				Assert.Equal("tbpKotei,tbpHjn", on.Substring(0, "tbpKotei,tbpHjn".Length));
			}
		}

		/// <summary>
		/// Two standard lots at the clicked point: frmAskWhich asks for each in turn; No to both shows nothing, Yes shows
		/// the lot's attributes (frmAttHjnPub).
		/// </summary>
		[Fact]
		public void TwoLotsAtTheClickAskWhich()
		{
			using (ViewEnv env = new ViewEnv())
			{
				Dialogs.Sql(Path.Combine(env.Group, "13ULayer.mdb"), @"
INSERT INTO GROUP15 VALUES (2, 0, 50045000, 12955000, 50045500, 12954500, 13101, NULL);
INSERT INTO GROUP15_EL VALUES (2, 8, 2, 0, 0, 13101);
INSERT INTO SYMBOL15 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, NSYMBOL, NORIENTATION, NSIZE, NPENWIDTH, PENCOLOR, PTX0, PTY0, FLGDRAW)
	VALUES (50045000, 12955000, 50045500, 12954500, 2, 1, 0, 500, 1, 255, 50045250, 12954750, 13101);");
				Dialogs.Sql(env.City, "INSERT INTO M_HYOJN (EL, 標準宅地番号, 価格, LINKCODE, CODE) VALUES ('15-G00000002', 'H2', 400000, 2, '13101');");
				string price = null;
				env.Run(s => ViewEnv.Password(ViewEnv.ToMain(s, f =>
				{
					ClickMap(f, 50045250, 12954750);
					ClickMap(f, 50045250, 12954750);
				}).On("frmAskWhich", f => Steps.Click(f, "btnNo")).On("frmAskWhich", f => Steps.Click(f, "btnNo"))
					.On("frmAskWhich", f => Steps.Click(f, "btnYes"))
					.On("frmAttHjnPub", f =>
					{
						foreach (ListViewItem i in Steps.Field<ListView>(f, "lvAttr").Items)
							if (i.Text == "価格") price = i.SubItems[1].Text;
						f.Close();
					}).On("frmViewMain", f => f.Close())));
				Assert.Contains(price, new[] { "300000", "400000" });
			}
		}

		/// <summary>A click on the road line shows its attributes (frmAttRsnPub); with 路線価 off the line is not picked.</summary>
		[Fact]
		public void ClickedLineShowsItsAttributes()
		{
			using (ViewEnv env = new ViewEnv())
			{
				string price = null;
				env.Run(s => ViewEnv.Password(ViewEnv.ToMain(s, f =>
				{
					Steps.Field<CheckBox>(f, "chkRosen").Checked = false;
					ClickMap(f, ViewEnv.X, ViewEnv.Y);
					Steps.Field<CheckBox>(f, "chkRosen").Checked = true;
					ClickMap(f, ViewEnv.X, ViewEnv.Y);
				}).On("frmAttRsnPub", f =>
				{
					foreach (ListViewItem i in Steps.Field<ListView>(f, "lvAttr").Items)
						if (i.Text == "路線価格") price = i.SubItems[1].Text;
					f.Close();
				}).On("frmViewMain", f => f.Close())));
				Assert.Equal("350000", price);
			}
		}

		/// <summary>時点修正率 on, a click on the road line, 時点修正率 off; the rate texts then on the map.</summary>
		static int RatesOfTheLine(Form f)
		{
			var map = Map(f);
			Steps.Field<CheckBox>(f, "chkJiten").Checked = true;
			int x, y;
			map.MapXYToPixel(ViewEnv.X, ViewEnv.Y, out x, out y);
			Drag(map, x, y, x, y);
			int count = map.GetEditULayerCnt(1, ActiveMap.Map.MapObject.UFigureType.Text);
			Steps.Field<CheckBox>(f, "chkJiten").Checked = false;
			return count;
		}

		/// <summary>時点修正率: with the button on, a click on the road line writes its rate beside it on the map.</summary>
		[Fact]
		public void TimeCorrectionRateOfAClickedLine()
		{
			using (ViewEnv env = new ViewEnv())
			{
				int before = -1, after = -1;
				env.Run(s => ViewEnv.Password(ViewEnv.ToMain(s, f =>
				{
					before = Map(f).GetEditULayerCnt(1, ActiveMap.Map.MapObject.UFigureType.Text);
					after = RatesOfTheLine(f);
					f.Close();
				})));
				Assert.Equal(0, before);
				Assert.Equal(1, after);
			}
		}

		/// <summary>時点修正率 of a road line whose rate 2 is blank and rate 3 set writes all three rates, rate 2 as 0.0.</summary>
		[Fact]
		public void TimeCorrectionRatesOfALineWithABlankRate()
		{
			using (ViewEnv env = new ViewEnv())
			{
				Dialogs.Sql(env.City, "UPDATE M_ROSEN SET 時点修正率3 = '0.5';");
				int after = -1;
				env.Run(s => ViewEnv.Password(ViewEnv.ToMain(s, f =>
				{
					after = RatesOfTheLine(f);
					f.Close();
				})));
				Assert.Equal(3, after);
			}
		}

		/// <summary>
		/// The note beside the map names the place (no detailed map here) and the city's counts and survey date;
		/// データ基準日確認 lists the survey dates of the city.
		/// </summary>
		[Fact]
		public void AzaNoteAndReferenceDates()
		{
			using (ViewEnv env = new ViewEnv())
			{
				string rsn = null, aza = null, note = null;
				env.Run(s => ViewEnv.Password(ViewEnv.ToMain(s, f =>
				{
					aza = Steps.Field<TextBox>(f, "txtAzaName").Text;
					note = Steps.Field<TextBox>(f, "txtKotei").Text;
					Click(f, "btnSelNendo");
				})
					.On("frmSelectNendoView", f =>
					{
						ListBox l = Steps.Field<ListBox>(f, "lstRsn");
						rsn = l.Items.Count > 0 ? l.GetItemText(l.Items[0]) : "";
						Click(f, "btnClose");
					}).On("frmViewMain", f => f.Close())));
				Assert.Contains("平成20年1月1日", rsn);
				Assert.Equal("詳細地図なし", aza);
				Assert.Contains("固定資産税路線価線 : 1本", note);
				Assert.Contains("平成20年1月1日", note);
			}
		}

		/// <summary>倍率表 shows the city's multiplier table pages of its one tax office.</summary>
		[Fact]
		public void MultiplierTable()
		{
			using (ViewEnv env = new ViewEnv())
			{
				string dir = Path.Combine(env.Group, "13101");
				Directory.CreateDirectory(dir);
				using (Bitmap b = new Bitmap(20, 30)) b.Save(Path.Combine(dir, "13101_01101_01.png"));
				string page = null;
				env.Run(s => ViewEnv.Password(ViewEnv.ToMain(s, f => Click(f, "btnBai"))
					.On("frmBairitsu", f => { page = Steps.Field<Label>(f, "lblPage").Text; Click(f, "btnBack"); })
					.On("frmViewMain", f => f.Close())));
				Assert.Equal("1 / 1", page);
			}
		}

		/// <summary>
		/// The colouring pick, the attribute check that follows a click and 時点修正率 each put the layer of their own data
		/// (状況類似地域, 状況類似地域, 路線価) into edit mode as they start.
		/// </summary>
		[Fact]
		public void EditStartsOnItsOwnLayer()
		{
			using (ViewEnv env = new ViewEnv())
			{
				int[] edited = new int[3], expected = new int[3];
				env.Run(s => ViewEnv.Password(ViewEnv.ToMain(s, f =>
				{
					var rc = ((RV.frmViewMain)f).RsnCommon;
					Func<int> layer = () => Steps.Field<int>(rc.MapCtrl1, "m_EditLayer");
					rc.EditFigure.RijProc(RsnView::Rsn.EditOpMode.SearchColoringData);
					edited[0] = layer();
					rc.EditFigure.RijProc(RsnView::Rsn.EditOpMode.SearchDataSuccession);
					edited[1] = layer();
					Steps.Field<CheckBox>(f, "chkJiten").Checked = true;
					edited[2] = layer();
					Steps.Field<CheckBox>(f, "chkJiten").Checked = false;
					expected[0] = expected[1] = rc.GetLayerNo(RsnView::Rsn.DataKind.Rij, rc.EditCityCode);
					expected[2] = rc.GetLayerNo(RsnView::Rsn.DataKind.Rsn, rc.EditCityCode);
					f.Close();
				})));
				Assert.Equal(expected, edited);
			}
		}

		/// <summary>
		/// The attribute check ended by a right click before any area was picked stops answering the map's edit results,
		/// so a later pick in another mode does not start the check.
		/// </summary>
		[Fact]
		public void AttributeCheckCancelledBeforeAPick()
		{
			using (ViewEnv env = new ViewEnv())
			{
				string[] handlers = null;
				env.Run(s => ViewEnv.Password(ViewEnv.ToMain(s, f =>
				{
					var rc = ((RV.frmViewMain)f).RsnCommon;
					rc.CheckConsiArea();
					// The right click as the check's edit tool takes it (the main screen's own mouse-up ends the mode first).
					rc.EditFigure.EditCommon.MouseUpProcR();
					var result = rc.EditFigure.EditResultMethods;
					handlers = result == null ? new string[0] : result.GetInvocationList().Select(d => d.Method.Name).ToArray();
					f.Close();
				})));
				Assert.DoesNotContain("m_EditFigure_EditResultForAttrCheck", handlers);
			}
		}

		/// <summary>
		/// 点削除 of the tip of area 16-G00000001, whose hole lies in that tip: the hole would fall outside, so the point is
		/// refused with a message and the area keeps all its points.
		/// </summary>
		[Fact]
		public void DeletingAPointThatLeavesTheHoleOutside()
		{
			using (ViewEnv env = new ViewEnv())
			{
				int x = ViewEnv.X, y = ViewEnv.Y;
				// A square with a tip on its north side, and a hole (after the -1,-1 mark) inside the tip.
				Dialogs.Sql(Path.Combine(env.Group, "13ULayer.mdb"), string.Format(@"
UPDATE POLY16 SET PTCOUNT = 11;
DELETE FROM POLY16_PT;
INSERT INTO POLY16_PT VALUES (1, 0, {0}, {1}, {2}, {1}, {2}, {3}, {4}, {5}, {0}, {3}, {0}, {1}, -1, -1, {6}, {7}, {8}, {7}, {4}, {9});
INSERT INTO POLY16_PT (CODE, SUBCODE, PTX0, PTY0) VALUES (1, 1, {6}, {7});",
					x - 100, y - 100, x + 100, y + 100, x, y + 200, x - 20, y + 120, x + 20, y + 150));
				int points = 0;
				// The message box of the refusal is closed by the run after 20 seconds.
				Steps run = env.Run(s => ViewEnv.Password(ViewEnv.ToMain(s, f =>
				{
					var rc = ((RV.frmViewMain)f).RsnCommon;
					var map = rc.MapCtrl1;
					rc.EditFigure.RijProc(RsnView::Rsn.EditOpMode.DeletePoint);
					int px, py;
					map.MapXYToPixel(x, y + 200, out px, out py);
					Drag(map, px, py, px, py);
					Drag(map, px, py, px, py);
					var group = (ActiveMap.Map.MapObject.CUGroup)map.GetItem(new ActiveMap.Map.MapObject.CAMObject { LinkCode = "16-G00000001" })[1].ULayerObject;
					points = ((ActiveMap.Map.MapObject.CUPoly)group.ULayerObjects[1].ULayerObject).Vertices.Count;
					f.Close();
				})));
				Assert.Contains(run.Messages, m => m.Contains("中抜き"));
				Assert.Equal(6, points);
				Assert.Equal("11", Dialogs.Sql(Path.Combine(env.Group, "13ULayer.mdb"), "SELECT PTCOUNT FROM POLY16;"));
			}
		}

		/// <summary>A code factor table tells of more than 30 rows only once it holds them.</summary>
		[Fact]
		public void CodeFactorTableOver30Rows()
		{
			var table = new RsnView::Rsn.Factor.CMtrxCodeFactor("001要因コード");
			int first = 0;
			table.RowOver30 += (o, e) => { if (first == 0) first = table.Rows.Count; };
			for (int i = 1; i <= 31; i++)
				table.Rows.Add(table.NewRow());
			Assert.Equal(31, first);
		}

		/// <summary>印刷 prints the map in view (with no printer, to %TEMP%/AmPrint1.png).</summary>
		[Fact]
		public void PrintTheView()
		{
			using (ViewEnv env = new ViewEnv())
			{
				string png = Path.Combine(Path.GetTempPath(), "AmPrint1.png");
				File.Delete(png);
				env.Run(s => ViewEnv.Password(ViewEnv.ToMain(s, f => Click(f, "btnPrint"))
					.On("frmPrint", f => { Click(f, "btnPrint"); f.Close(); })
					.On("frmViewMain", f => f.Close())));
				Assert.True(File.Exists(png));
			}
		}
	}
}
