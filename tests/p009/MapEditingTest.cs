extern alias Rsn009;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;
using Xunit;

namespace Tests.p009
{
	/// <summary>
	/// The jobs of figure editing, colouring, factor pricing and simulation, each run from the main window (menus
	/// and the edit palette) on the data RsnEnv makes plus the edit city's figures in its prefecture's user layer:
	/// route 14-G00000001 (a line (1200,1500)-(1500,1500)-(1800,1500) and its label at (1400,1580), the route number as the program
	/// writes it; 101-1, 100000 円, main street of J1; RsnEnv's route 101-2 has
	/// no figure and is dropped), lot 15-G00000001
	/// (a symbol at (1500,1300)), area 16-G00000001 (the square (1100,1100)-(1900,1900), J1), land price 17-G00000001 (a symbol at
	/// (1700,1300), C1) and inheritance-tax route 30-G00000001 (a line (1200,1400)-(1800,1400), 150 千円).
	/// </summary>
	[Collection("StartupPath")]
	public class MapEditingTest : IDisposable
	{
		readonly RsnEnv env = new RsnEnv();
		string ULayer { get { return Path.Combine(env.Root, "AttMdb2601", "13", "13ULayer.mdb"); } }

		public MapEditingTest()
		{
			foreach (string shipped in new[] { "Sim.mdb", "SimULayer.mdb" })
				File.Copy(Path.Combine(RsnEnv.Bin, shipped), Path.Combine(RsnEnv.App, shipped), true);
			RsnEnv.Sql(ULayer, @"
INSERT INTO GROUP14 VALUES (1, 0, 1200, 1580, 1800, 1500, 1, '');
INSERT INTO GROUP14_EL VALUES (1, 1, 1, 0, 0, 13101), (1, 5, 1, 0, 0, 13101);
INSERT INTO LINE14 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, PTCOUNT, PENCOLOR, NPENSTYLE, NPENWIDTH, FLGDRAW) VALUES (1200, 1500, 1800, 1500, 1, 3, 255, 0, 3, 13101);
INSERT INTO LINE14_PT (CODE, SUBCODE, PTX0, PTY0, PTX1, PTY1, PTX2, PTY2) VALUES (1, 0, 1200, 1500, 1500, 1500, 1800, 1500);
INSERT INTO TEXT14 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, FORECOLOR, BACKCOLOR, PTX3, PTY3, NSIZE, NORIENTATION, STRFONTNAME, STRTEXT, FLGDRAW)
	VALUES (1400, 1580, 1600, 1540, 1, 0, -1, 1400, 1580, 40, 0, 'MS UI Gothic', '101-1', 13101);
INSERT INTO GROUP15 VALUES (1, 0, 1490, 1310, 1510, 1290, 2, '');
INSERT INTO GROUP15_EL VALUES (1, 8, 1, 0, 0, 13101);
INSERT INTO SYMBOL15 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, NSYMBOL, NSIZE, PENCOLOR, PTX0, PTY0, PTX2, PTY2, FLGDRAW) VALUES (1490, 1310, 1510, 1290, 1, 1, 5, 255, 1490, 1310, 1510, 1290, 13101);
INSERT INTO GROUP17 VALUES (1, 0, 1690, 1310, 1710, 1290, 13101, '');
INSERT INTO GROUP17_EL VALUES (1, 8, 1, 0, 0, 13101);
INSERT INTO SYMBOL17 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, NSYMBOL, NSIZE, PENCOLOR, PTX0, PTY0, PTX2, PTY2, FLGDRAW) VALUES (1690, 1310, 1710, 1290, 1, 1, 5, 255, 1690, 1310, 1710, 1290, 13101);
INSERT INTO GROUP30 VALUES (1, 0, 1200, 1400, 1800, 1400, 13101, '');
INSERT INTO GROUP30_EL VALUES (1, 1, 1, 0, 0, 13101);
INSERT INTO LINE30 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, PTCOUNT, PENCOLOR, NPENSTYLE, NPENWIDTH, FLGDRAW) VALUES (1200, 1400, 1800, 1400, 1, 2, 255, 0, 3, 13101);
INSERT INTO LINE30_PT (CODE, SUBCODE, PTX0, PTY0, PTX1, PTY1) VALUES (1, 0, 1200, 1400, 1800, 1400);
INSERT INTO GROUP16 VALUES (1, 0, 1100, 1900, 1900, 1100, 13101, '');
INSERT INTO GROUP16_EL VALUES (1, 2, 1, 0, 0, 13101);
INSERT INTO POLY16 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, PTCOUNT, HATCHCOLOR, NHATCHSTYLE, NPENSTYLE, NPENWIDTH, PENCOLOR, FLGDRAW) VALUES (1100, 1900, 1900, 1100, 1, 5, 0, 0, 0, 1, 255, 13101);
INSERT INTO POLY16_PT (CODE, SUBCODE, PTX0, PTY0, PTX1, PTY1, PTX2, PTY2, PTX3, PTY3, PTX4, PTY4) VALUES (1, 0, 1100, 1100, 1900, 1100, 1900, 1900, 1100, 1900, 1100, 1100);");
			City(@"
DELETE FROM M_ROSEN WHERE EL = '14-G00000002';
UPDATE M_ROSEN SET 時点修正1価格 = 98000, 新路線価 = 105000;
INSERT INTO M_CHOSA (EL, LINKCODE, 標準地番号, 地価) VALUES ('17-G00000001', 1, 'C1', '200000');
INSERT INTO M_SOUZOKU (EL, LINKNO, ROSEN_K, LINKCODE, CODE) VALUES ('30-G00000001', '1', 150, 1, '13101');
INSERT INTO M_HYOJN (EL, LINKCODE, 標準宅地番号, 価格, 状況類似番号, CODE) VALUES ('15-G00000001', 1, 'H1', 90000, 'J1', '13101');
INSERT INTO M_RUIJI (EL, LINKCODE, JkoNo, 用途地域, 主要街路路線番号, CODE) VALUES ('16-G00000001', 1, 'J1', '405', '101-1', '13101');");
		}

		public void Dispose()
		{
			env.Dispose();
		}

		string City(string sql) { return RsnEnv.Sql(env.City, sql); }
		string UL(string sql) { return RsnEnv.Sql(ULayer, sql); }

		/// <summary>Compares '|'-separated numbers allowing the pixel rounding of clicks (2 map units).</summary>
		static void Near(string expected, string actual)
		{
			string[] e = expected.Split('|'), a = actual.Split('|');
			Assert.True(e.Length == a.Length && e.Zip(a, (x, y) => Math.Abs(int.Parse(x) - int.Parse(y)) <= 2).All(b => b), "expected " + expected + ", got " + actual);
		}

		/// <summary>A double click of the map (press, double click, release), after a first click.</summary>
		static void DoubleClick(Form main, int x, int y)
		{
			RsnEnv.ClickMap(main, x, y);
			RsnEnv.Mouse(main, "OnMouseDown", MouseButtons.Left, x, y, 2);
			RsnEnv.Mouse(main, "OnMouseDoubleClick", MouseButtons.Left, x, y, 2);
			RsnEnv.Mouse(main, "OnMouseUp", MouseButtons.Left, x, y, 2);
		}

		/// <summary>
		/// 路線価線入力: the attributes are entered, the line drawn inside area J1 and confirmed; the line, its text and
		/// their group land in the user layer, the route in M_ROSEN with that group's code and J1, and J1's price factor
		/// in M_要因 for the route.
		/// </summary>
		[Fact]
		public void AddRoute()
		{
			City("INSERT INTO M_要因 (EL, 要因項目CODE, 要因項目TableNo, 要因条件名称, 要因条件項目, 要因条件項目CODE, 状況類似番号) VALUES ('14-G00000001', '04', '001', '方位', '街路条件', '01', 'J1');");
			env.RunMenu("mnuZukeiRsnAdd", s => s
				.On("frmAttRsn", f =>
				{
					Steps.Get<TextBox>(f, "txtRsnNum").Text = "101-3";
					Steps.Get<TextBox>(f, "txtRsnPrice").Text = "80";
					Steps.Get<ComboBox>(f, "cboGairo").SelectedValue = "2";
					Steps.Click(f, "btnEdit");
				})
				.On("frmMain", f =>
				{
					RsnEnv.ClickMap(f, 1300, 1700);
					DoubleClick(f, 1700, 1700);
					RsnEnv.ClickMap(f, 1500, 1700);
				})
				.Answer(DialogResult.No));
			Assert.Equal("14-G00000002|101-3|J1", City("SELECT EL, 路線番号, 状況類似番号 FROM M_ROSEN WHERE 路線番号 = '101-3';"));
			Assert.Equal("14-G00000002|方位", City("SELECT EL, 要因条件名称 FROM M_要因 WHERE EL <> '14-G00000001';"));
			Near("1300|1700|1700|1700", UL("SELECT PTX0, PTY0, PTX1, PTY1 FROM LINE14_PT WHERE CODE = 2;"));
			Assert.Equal("2", UL("SELECT COUNT(*) FROM GROUP14_EL WHERE LINKCODE = 2;"));
		}

		/// <summary>
		/// 線追加: a line from route 101-1's end (1800,1500), the vertex offered there taken, to (1800,1300) joins the
		/// route's group, with its price text.
		/// </summary>
		[Fact]
		public void RouteLineAdded()
		{
			env.Run(s => s.On("frmMain", f =>
			{
				Steps.Menu(f, "mnuZukeiRsnELine");
				RsnEnv.ClickMap(f, 1500, 1500);
				RsnEnv.ClickMap(f, 1800, 1500);
				RsnEnv.ClickMap(f, 1800, 1500);
				DoubleClick(f, 1800, 1300);
				RsnEnv.ClickMap(f, 1800, 1400);
				RsnEnv.ClickMap(f, 1000, 1000, MouseButtons.Right);
			}));
			Assert.Equal("2|4", UL("SELECT COUNT(*) FROM LINE14;") + "|" + UL("SELECT COUNT(*) FROM GROUP14_EL WHERE LINKCODE = 1;"));
			Near("1800|1500|1800|1300", UL("SELECT PTX0, PTY0, PTX1, PTY1 FROM LINE14_PT WHERE CODE = 2;"));
		}

		/// <summary>
		/// 路線価線削除 then 元に戻す from the edit palette: the picked route, J1's main street, goes from M_ROSEN and the user
		/// layer; undo puts both back and makes it J1's main street again, and the map draws its label as text, not as a
		/// filled box.
		/// </summary>
		[Fact]
		public void DeleteRouteAndUndo()
		{
			string afterDelete = null;
			double dark = 1;
			env.Run(s => s
				.On("frmMain", f => Steps.Menu(f, "mnuOptEditMenu"))
				.On("frmMenuEdit", f =>
				{
					Form main = Application.OpenForms["frmMain"];
					Steps.Get<RadioButton>(f, "rdoRsn").Checked = true;
					Steps.Click(f, "btnRsnDelete");
					RsnEnv.ClickMap(main, 1500, 1500);
					RsnEnv.ClickMap(main, 1500, 1500);
					RsnEnv.ClickMap(main, 1500, 1500, MouseButtons.Right);
					afterDelete = City("SELECT COUNT(*) FROM M_ROSEN WHERE EL = '14-G00000001';") + UL("SELECT COUNT(*) FROM LINE14;");
					Steps.Click(f, "btnRsnUndo");
					MapCtrl map = Steps.Field<MapCtrl>(main, "MapCtrl1");
					map.MapScale = 1000;
					using (Bitmap b = RsnEnv.Picture(map))
					{
						// 10 × 10 map units at the top left corner of the label, at its point (1400,1580)
						int l, t, r, bt, n = 0;
						map.MapXYToPixel(1400, 1580, out l, out t);
						map.MapXYToPixel(1410, 1570, out r, out bt);
						for (int x = l; x < r; x++) for (int y = t; y < bt; y++) if (b.GetPixel(x, y).GetBrightness() < 0.5) n++;
						dark = (double)n / ((r - l) * (bt - t));
					}
					f.Close();
				}));
			Assert.Equal("00", afterDelete);
			Assert.True(dark < 0.5, "dark share " + dark);
			Assert.Equal("101-1|100000", City("SELECT 路線番号, 路線価格 FROM M_ROSEN WHERE EL LIKE '14-G%' AND 路線番号 = '101-1';"));
			// the main street of area J1 again
			Assert.Equal("101-1", City("SELECT 主要街路路線番号 FROM M_RUIJI;"));
			Assert.Equal("1200|1500|1500|1500|1800|1500", UL("SELECT PTX0, PTY0, PTX1, PTY1, PTX2, PTY2 FROM LINE14_PT;"));
		}

		/// <summary>
		/// 路線価線の点移動, 点追加, 点削除 in turn: the first point moves to (1250,1450), a point is put on the first side
		/// and the middle one (1500,1500) is taken out.
		/// </summary>
		[Fact]
		public void RouteVertexEdits()
		{
			env.Run(s => s
				.On("frmMain", f =>
				{
					Steps.Menu(f, "mnuZukeiRsnEMove");
					RsnEnv.ClickMap(f, 1200, 1500);
					RsnEnv.ClickMap(f, 1250, 1450);
					RsnEnv.ClickMap(f, 1300, 1300, MouseButtons.Right);
					Steps.Menu(f, "mnuZukeiRsnEAdd");
					RsnEnv.ClickMap(f, 1400, 1490);
					RsnEnv.ClickMap(f, 1400, 1490);
					RsnEnv.ClickMap(f, 1300, 1300, MouseButtons.Right);
					Steps.Menu(f, "mnuZukeiRsnEDel");
					RsnEnv.ClickMap(f, 1500, 1500);
					RsnEnv.ClickMap(f, 1500, 1500);
					RsnEnv.ClickMap(f, 1300, 1300, MouseButtons.Right);
				}));
			Near("3|1250|1450|1402|1480|1800|1500", UL("SELECT PTCOUNT, PTX0, PTY0, PTX1, PTY1, PTX2, PTY2 FROM LINE14, LINE14_PT WHERE CODE = LINKCODE;"));
		}

		/// <summary>
		/// Simulation: 開始, 最新データ読込 (the trial Sim.mdb/SimULayer.mdb get the city's route), the route deleted in the
		/// trial only, 保存 (.rsd/.rsu), 最新データ読込 again (the route is back) and 読込 of the saved file (gone again), 終了,
		/// then シミュレーション結果反映 of that file: the route leaves the city database and the user layer, each kept before
		/// as .bak.
		/// </summary>
		[Fact]
		public void SimulationSavedAndReflected()
		{
			string rsd = Path.Combine(env.Root, "trial.rsd"), sim = Path.Combine(env.Root, "AttMdb2601", "Sim");
			string trial = null, real = null;
			env.Run(s => s
				.On("frmMain", f =>
				{
					Steps.Menu(f, "mnuSimuStart");
					Steps.Menu(f, "mnuSimuRead");
					trial = RsnEnv.Sql(Path.Combine(sim, "Sim.mdb"), "SELECT 路線番号 FROM M_ROSEN;") + RsnEnv.Sql(Path.Combine(sim, "SimULayer.mdb"), "SELECT COUNT(*) FROM LINE14;");
					Steps.Menu(f, "mnuSimuZRsnDel");
					RsnEnv.ClickMap(f, 1500, 1500);
					RsnEnv.ClickMap(f, 1500, 1500);
					RsnEnv.ClickMap(f, 1300, 1300, MouseButtons.Right);
					real = City("SELECT COUNT(*) FROM M_ROSEN;") + UL("SELECT COUNT(*) FROM LINE14;");
					Steps.Menu(f, "mnuSimuSave");
					Steps.Menu(f, "mnuSimuRead");
					trial += RsnEnv.Sql(Path.Combine(sim, "SimULayer.mdb"), "SELECT COUNT(*) FROM LINE14;");
					Steps.Menu(f, "mnuSimuReadData");
					trial += RsnEnv.Sql(Path.Combine(sim, "SimULayer.mdb"), "SELECT COUNT(*) FROM LINE14;");
					Steps.Menu(f, "mnuSimuEnd");
					Steps.Menu(f, "mnuSetSimulation");
				})
				.FileName(rsd).Answer(DialogResult.OK)
				.FileName(rsd).Answer(DialogResult.Yes).Answer(DialogResult.OK)
				.Answer(DialogResult.No)
				.FileName(rsd).Answer(DialogResult.Yes).Answer(DialogResult.OK));
			Assert.Equal("101-1110", trial);
			Assert.Equal("11", real);
			Assert.True(File.Exists(Path.ChangeExtension(rsd, ".rsu")));
			Assert.Equal("00", City("SELECT COUNT(*) FROM M_ROSEN;") + UL("SELECT COUNT(*) FROM LINE14;"));
			Assert.Equal("1", RsnEnv.Sql(env.City + ".bak", "SELECT COUNT(*) FROM M_ROSEN;"));
		}

		/// <summary>
		/// シミュレーション結果反映 of a trial file whose M_HYOJN is missing: the figures are already taken out and the routes
		/// deleted when the lots fail, so the error is shown and the city database and user layer are put back from .bak.
		/// </summary>
		[Fact]
		public void ReflectFailureRestoresTheBackups()
		{
			string rsd = Path.Combine(env.Root, "broken.rsd");
			File.Copy(Path.Combine(RsnEnv.App, "Sim.mdb"), rsd);
			File.Copy(Path.Combine(RsnEnv.App, "SimULayer.mdb"), Path.ChangeExtension(rsd, ".rsu"));
			RsnEnv.Sql(rsd, "INSERT INTO S_市区町村 VALUES ('13101'); DROP TABLE M_HYOJN;");
			Steps run = env.Run(s => s.On("frmMain", f => Steps.Menu(f, "mnuSetSimulation"))
				.FileName(rsd).Answer(DialogResult.Yes).Answer(DialogResult.OK));
			Assert.Contains(run.Messages, m => m.Contains("M_HYOJN"));
			Assert.Equal("1|1", City("SELECT COUNT(*) FROM M_ROSEN;") + "|" + UL("SELECT COUNT(*) FROM LINE14;"));
		}

		/// <summary>The map's fill list (MapCtrl.FillItem) by link code.</summary>
		static System.Collections.IDictionary Fills(Form main)
		{
			return (System.Collections.IDictionary)typeof(MapCtrl).GetField("m_Fill", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Steps.Field<MapCtrl>(main, "MapCtrl1"));
		}

		/// <summary>
		/// 路線価の価格帯の色塗り 市区町村内: the route (100000 円, the second band of S_価格色塗り) is drawn in that band's
		/// colour and the legend opens; 色塗り図面消去 takes the colours off.
		/// </summary>
		[Fact]
		public void ColourRoutePriceBandsAndClear()
		{
			Color line = Color.Empty;
			int after = -1;
			env.Run(s => s
				.On("frmMain", f => Steps.Menu(f, "mnuColorRsnCity"))
				.On("frmColorNote", f =>
				{
					Form main = Application.OpenForms["frmMain"];
					CAMObject route = (CAMObject)Fills(main)["14-G00000001"];
					line = ((CUGroup)route.ULayerObject).ULayerObjects.Cast<CAMObject>().First(c => c.Type == FigureType.Line).BorderColor;
					Steps.Menu(main, "mnuColorDel");
					after = Fills(main).Count;
				}));
			Assert.Equal(Color.FromArgb(255, 128, 0).ToArgb(), line.ToArgb());
			Assert.Equal(0, after);
		}

		/// <summary>
		/// 価格色塗り設定, 地価変動率設定 and 相続税路線価の価格色塗り設定: a changed limit is stored in RsnK.MDB (the other rows
		/// and the band numbers stay).
		/// </summary>
		[Fact]
		public void ColouringSettingsAreStored()
		{
			Action<Form, string, int, object> set = (f, grid, col, v) =>
			{
				System.Data.DataRowView row = ((System.Data.DataView)Steps.Get<DataGrid>(f, grid).DataSource)[0];
				row[col] = v;
				row.EndEdit();
			};
			env.Run(s => s
				.On("frmMain", f => Steps.Menu(f, "mnuColorPrice"))
				.On("frmRsnKakakuSet", f => { set(f, "grdKakakuSet", 0, 60000); Steps.Click(f, "btn_set"); })
				.On("frmMain", f => Steps.Menu(f, "mnuColorTikaSet"))
				.On("frmSetChikaHendo", f => { set(f, "grdChikaHendo", 1, 12.0); Steps.Click(f, "btnOK"); })
				.On("frmMain", f => Steps.Menu(f, "mnuColorSzkSet"))
				.On("frmSozokKakakuSet", f => { set(f, "grdSozokKakakuSet", 1, 1500); Steps.Click(f, "btn_set"); }));
			Func<string, string> rsnk = sql => RsnEnv.Sql(env.Rsnk, sql);
			Assert.Equal("60000|1000|1|1\n100000|2000|2|1", rsnk("SELECT * FROM S_価格色塗り WHERE FillColor <= 2 ORDER BY FillColor;"));
			Assert.Equal("1|12.0|100.0\n2|5.0|10.0", rsnk("SELECT * FROM S_地価変動率 WHERE FillColor <= 2 ORDER BY FillColor;"));
			Assert.Equal("11|50000|1500|2000000|300000", rsnk("SELECT COUNT(*), MIN(価格), MIN(差額), MAX(価格), MAX(差額) FROM S_相続価格色塗り;"));
		}

		/// <summary>
		/// The other colourings of the whole city, each cleared before the next: bar graphs of the routes and the land prices
		/// (bars added to the map), highest/lowest lot, 時点修正率１, 新路線価 and 相続税路線価 (the figures filled). Each
		/// draws something and none reports an error.
		/// </summary>
		[Fact]
		public void ColourVariants()
		{
			Dictionary<string, int> drawn = new Dictionary<string, int>();
			Steps run = env.Run(s =>
			{
				foreach (string m in new[] { "mnuColorRsnGDisp", "mnuColorTikaG", "mnuColorBorderHjnCity",
					"mnuColorJiten1City", "mnuColorNewCity", "mnuColorSzkCity" })
					s.On("frmMain", f =>
					{
						Steps.Menu(f, m);
						drawn[m] = Fills(f).Count + Steps.Field<MapCtrl>(f, "MapCtrl1").GetEditULayerCnt(1, UFigureType.Rect);
						Steps.Menu(f, "mnuColorDel");
					});
				return s;
			});
			Assert.Equal(6, drawn.Count(d => d.Value > 0));
			Assert.Single(run.Messages);
		}

		/// <summary>The install CD's city database and prefecture user layer (tests/p006/makecd.sh) in place of this fixture's.</summary>
		void Cd()
		{
			string cd = Path.Combine(RsnEnv.Cd(Path.Combine(env.Root, "cd")), "ATTMDB", "13");
			File.Copy(Path.Combine(cd, "13101.mdb"), env.City, true);
			File.Copy(Path.Combine(cd, "13ULayer.MDB"), ULayer, true);
		}

		/// <summary>
		/// On the install CD's data: 標準宅地価格の価格帯棒グラフ adds the lot's bar, filled in its band's colour, with its
		/// half-transparent shadow; 最高・最低路線価/標準宅地価格色塗り 市区町村内 draws the routes in its colours, and its right
		/// click ends the colouring (colours off, menus back) while 路線価線/標準宅地属性リスト lists them, whose 地図表示 marks
		/// the chosen route or lot on the map. None reports an error.
		/// </summary>
		[Fact]
		public void ColourBarsAndMaxMinOnTheCd()
		{
			Cd();
			int bars = 0, barPixels = 0, shadowPixels = 0, listed = 0;
			int[] coloured = new int[3], marked = new int[2];
			bool[] menus = new bool[2];
			Color max = Color.Empty;
			Rsn009::Rsn.CRsnColoring colouring = null;
			// The map's pixels that match.
			Func<Form, Func<Color, bool>, int> pixels = (f, match) =>
			{
				using (Bitmap b = RsnEnv.Picture(Steps.Field<MapCtrl>(f, "MapCtrl1")))
				{
					return Enumerable.Range(0, b.Width * b.Height).Count(i => match(b.GetPixel(i % b.Width, i / b.Width)));
				}
			};
			Func<Form, int> maxPixels = f => pixels(f, c => c.ToArgb() == max.ToArgb());
			// In the list of the right click: whether the colouring has ended, and 地図表示's mark (CDataListCommon's OrangeRed).
			Action<Form, int> list = (f, i) =>
			{
				menus[i] = Steps.Field<MenuItem>(f.Owner, "mnuZukei").Enabled;
				coloured[i + 1] = maxPixels(f.Owner);
				Steps.Click(f, "btn_dispmap");
				marked[i] = pixels(f.Owner, c => c.ToArgb() == Color.OrangeRed.ToArgb());
				f.Close();
			};
			Steps run = env.Run(s => s
				.On("frmMain", f =>
				{
					Steps.Menu(f, "mnuColorHjnG");
					bars = Steps.Field<MapCtrl>(f, "MapCtrl1").GetEditULayerCnt(1, UFigureType.Rect);
					colouring = (Rsn009::Rsn.CRsnColoring)typeof(Rsn009::Rsn.CRsnColoring).GetField("m_Single", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
					barPixels = pixels(f, c => Enumerable.Range(0, 11).Any(i => colouring[i].ToArgb() == c.ToArgb()));
					// the shadow: half-transparent black on the white map
					shadowPixels = pixels(f, c => c.ToArgb() == Color.FromArgb(127, 127, 127).ToArgb());
					Steps.Menu(f, "mnuColorDel");
					Steps.Menu(f, "mnuColorBorderRsnCity");
					max = colouring.MaxMinColor(0);
					coloured[0] = maxPixels(f);
					RsnEnv.ClickMap(f, 1000, 1000, MouseButtons.Right);
				})
				.On("frmListRsn", f =>
				{
					listed = ((System.Data.DataView)Steps.Get<DataGrid>(f, "RsnDataGrid").DataSource).Count;
					list(f, 0);
				})
				.On("frmMain", f =>
				{
					Steps.Menu(f, "mnuColorBorderHjnCity");
					RsnEnv.ClickMap(f, 1000, 1000, MouseButtons.Right);
				})
				.On("frmListHjn", f => list(f, 1)));
			Assert.True(bars > 0, "no bar");
			// Drawn, the bar's fill covers some 30,000 of the map's pixels and its shadow 6,000; undrawn, the band colours
			// and that grey cover under 2,500 and 1,300.
			Assert.True(barPixels > 10000, "the bar is not filled in its band's colour: " + barPixels);
			Assert.True(shadowPixels > 3000, "no shadow: " + shadowPixels);
			Assert.True(coloured[0] > 0, "the highest route is not coloured");
			Assert.Equal(2, listed);
			Assert.Equal(new[] { true, true }, menus);
			Assert.Equal(new[] { 0, 0 }, coloured.Skip(1));
			Assert.True(marked.All(n => n > 0), "地図表示 marks nothing: " + string.Join(",", marked));
			Assert.Single(run.Messages);
		}

		/// <summary>
		/// 標準宅地: a new lot H2 is put at (1300,1300) inside J1, lot H1 is moved 100 down (全体移動) and then deleted.
		/// </summary>
		[Fact]
		public void LotAddMoveDelete()
		{
			string moved = null;
			env.Run(s => s
				.On("frmMain", f => Steps.Menu(f, "mnuZukeiHjnAdd"))
				.On("frmAttHjn", f =>
				{
					Steps.Get<TextBox>(f, "txtHjnNum").Text = "H2";
					Steps.Get<TextBox>(f, "txtPrice").Text = "85";
					Steps.Click(f, "btnEdit");
				})
				.On("frmMain", f =>
				{
					RsnEnv.ClickMap(f, 1300, 1300);
					RsnEnv.ClickMap(f, 1300, 1300);
				})
				.Answer(DialogResult.No)
				.On("frmMain", f =>
				{
					Steps.Menu(f, "mnuZukeiHjnEMove");
					RsnEnv.ClickMap(f, 1500, 1300);
					RsnEnv.ClickMap(f, 1500, 1200);
					RsnEnv.ClickMap(f, 1000, 1000, MouseButtons.Right);
					moved = UL("SELECT (RCLEFT + RCRIGHT) / 2, (RCTOP + RCBOTTOM) / 2 FROM SYMBOL15 WHERE LINKCODE = 1;");
					Steps.Menu(f, "mnuZukeiHjnDel");
					RsnEnv.ClickMap(f, 1500, 1200);
					RsnEnv.ClickMap(f, 1500, 1200);
					RsnEnv.ClickMap(f, 1000, 1000, MouseButtons.Right);
				}));
			Assert.Equal("H2|J1", City("SELECT 標準宅地番号, 状況類似番号 FROM M_HYOJN;"));
			Near("1500|1200", moved);
			Assert.Equal("1", UL("SELECT COUNT(*) FROM SYMBOL15;"));
		}

		/// <summary>Draws a polygon with the mouse: a click on each corner but the last, a double click on the last.</summary>
		static void Polygon(Form main, params int[] xy)
		{
			for (int i = 0; i < xy.Length - 2; i += 2) RsnEnv.ClickMap(main, xy[i], xy[i + 1]);
			DoubleClick(main, xy[xy.Length - 2], xy[xy.Length - 1]);
		}

		/// <summary>Enters an area number in the attribute window of a new area.</summary>
		static void NewArea(Steps s, string no)
		{
			s.On("frmAttJko", f => { Steps.Get<TextBox>(f, "txtJkoNo").Text = no; Steps.Click(f, "btnEdit"); });
		}

		/// <summary>
		/// 状況類似地域: new area J2 beside J1; 中抜き: new area J3 inside J1, which gets it as a hole; then J2 is deleted.
		/// </summary>
		[Fact]
		public void AreaAddHollowDelete()
		{
			string added = null;
			env.Run(s =>
			{
				s.On("frmMain", f => Steps.Menu(f, "mnuZukeiAreaAdd"));
				NewArea(s, "J2");
				s.On("frmMain", f => { Polygon(f, 2000, 1100, 2400, 1100, 2400, 1500, 2000, 1500); RsnEnv.ClickMap(f, 2200, 1300); })
					.Answer(DialogResult.No)
					.On("frmMain", f =>
					{
						added = City("SELECT COUNT(*) FROM M_RUIJI WHERE JkoNo = 'J2';") + UL("SELECT COUNT(*) FROM POLY16;");
						Steps.Menu(f, "mnuZukeiAreaEHollow");
					});
				NewArea(s, "J3");
				return s.On("frmMain", f =>
					{
						Polygon(f, 1300, 1300, 1400, 1300, 1400, 1400, 1300, 1400);
						RsnEnv.ClickMap(f, 1350, 1350);
					})
					.Answer(DialogResult.No)
					.On("frmMain", f =>
					{
						Steps.Menu(f, "mnuZukeiAreaDel");
						RsnEnv.ClickMap(f, 2200, 1300);
						RsnEnv.ClickMap(f, 2200, 1300);
						RsnEnv.ClickMap(f, 1000, 1000, MouseButtons.Right);
					});
			});
			Assert.Equal("12", added);
			Assert.Equal("J1\nJ3", City("SELECT JkoNo FROM M_RUIJI ORDER BY JkoNo;"));
			// J1's ring, then after a (-1,-1) marker the hole.
			Near("1100|1100|-1|-1|1300|1300", UL("SELECT PTX0, PTY0, PTX5, PTY5, PTX6, PTY6 FROM POLY16_PT WHERE CODE = 1 AND SUBCODE = 0;"));
		}

		/// <summary>Answers the number and land-use windows a split or merge asks for each new area.</summary>
		static Steps AreaNumber(Steps s, string no)
		{
			return s.On("frmInputNum", f => { Steps.Get<TextBox>(f, "txtNum").Text = no; Steps.Click(f, "btnOK"); })
				.On("frmMapLayerSelect", f => Steps.Click(f, "btnSelect"));
		}

		/// <summary>
		/// 状況類似地域の分割: J1 cut in two along x = 1500 (J4 west, J5 east), then 統合 of the two into J6.
		/// </summary>
		[Fact]
		public void AreaSplitAndMerge()
		{
			string split = null;
			env.Run(s =>
			{
				s.On("frmMain", f =>
				{
					Steps.Menu(f, "mnuZukeiAreaSep");
					RsnEnv.ClickMap(f, 1100, 1500);
					Polygon(f, 1500, 1000, 1500, 2000);
					RsnEnv.ClickMap(f, 1000, 1000, MouseButtons.Right);
					RsnEnv.ClickMap(f, 1000, 1000, MouseButtons.Right);
				}).Answer(DialogResult.Yes);
				AreaNumber(AreaNumber(s, "J4"), "J5");
				s.On("frmMain", f =>
				{
					split = City("SELECT JkoNo FROM M_RUIJI ORDER BY JkoNo;") + UL("SELECT COUNT(*) FROM POLY16;");
					Steps.Menu(f, "mnuZukeiAreaJoint");
					RsnEnv.ClickMap(f, 1200, 1500);
					RsnEnv.ClickMap(f, 1800, 1500);
					RsnEnv.ClickMap(f, 1000, 1000, MouseButtons.Right);
				}).Answer(DialogResult.Yes);
				return AreaNumber(s, "J6");
			});
			Assert.Equal("J4\nJ52", split);
			Assert.Equal("J6|1|1", City("SELECT JkoNo, COUNT(*) FROM M_RUIJI;") + "|" + UL("SELECT COUNT(*) FROM POLY16;"));
		}

		/// <summary>
		/// その他図形 on the map layer: a road line (58), a building (82), a white fill and a text (style 001) are added; a
		/// picked building is deleted, then 一括削除 empties the layer.
		/// </summary>
		[Fact]
		public void MapLayerFigures()
		{
			string added = null, picked = null;
			Func<string> count = () => string.Join("|", new[] { "LINE10", "POLY10", "TEXT10" }.Select(t => UL("SELECT COUNT(*) FROM " + t + ";")));
			Action<Steps> cancel = s => s.On("frmMapLayerSelect", f => Steps.Click(f, "btnCancel"));
			env.Run(s =>
			{
				s.On("frmMain", f => Steps.Menu(f, "mnuZukeiEtcLine")).On("frmMapLayerSelect", f => Steps.Click(f, "btnSelect"))
					.On("frmMain", f => { Polygon(f, 1200, 1800, 1800, 1800); RsnEnv.ClickMap(f, 1500, 1800); });
				cancel(s);
				s.On("frmMain", f => Steps.Menu(f, "mnuZukeiEtcPoly")).On("frmMapLayerSelect", f => Steps.Click(f, "btnSelect"))
					.On("frmMain", f => { Polygon(f, 1200, 1700, 1300, 1700, 1300, 1600); RsnEnv.ClickMap(f, 1250, 1650); });
				cancel(s);
				s.On("frmMain", f =>
				{
					Steps.Menu(f, "mnuZukeiEtcFill");
					Polygon(f, 1600, 1700, 1700, 1700, 1700, 1600);
					RsnEnv.ClickMap(f, 1650, 1650);
					RsnEnv.ClickMap(f, 1000, 1000, MouseButtons.Right);
					Steps.Menu(f, "mnuZukeiEtcText");
				}).On("frmFontSelect", f => { Steps.Get<TextBox>(f, "txtText").Text = "公園"; Steps.Click(f, "btnOK"); })
					.On("frmMain", f => { RsnEnv.ClickMap(f, 1500, 1200); RsnEnv.ClickMap(f, 1500, 1200); })
					.On("frmFontSelect", f => Steps.Click(f, "btnClose"));
				return s.On("frmMain", f =>
				{
					added = count() + "|" + UL("SELECT STRTEXT, NAME FROM TEXT10;");
					Steps.Menu(f, "mnuZukeiEtcDelEach");
					RsnEnv.ClickMap(f, 1200, 1700);
					RsnEnv.ClickMap(f, 1200, 1700);
					RsnEnv.ClickMap(f, 1000, 1000, MouseButtons.Right);
					picked = count();
					Steps.Menu(f, "mnuZukeiEtcDelAll");
				}).Answer(DialogResult.Yes);
			});
			Assert.Equal("1|2|1|公園|001", added);
			Assert.Equal("1|1|1", picked);
			Assert.Equal("0|0|0", count());
		}

		/// <summary>
		/// 新路線価反映 puts the real route's 新路線価 (105000) into 路線価格, and the map labels it 105 (千円) instead of 100.
		/// Then, in a simulation, 新路線価計算 of area J1 (a click on it) and of the city:
		/// route 101-3 of J1 (direct factor 南, +5 against the main street's 北 in the table 001直接格差率) gets the main street's
		/// price as now reflected, 105000 × 105 % = 110250, cut to 100 円 (S_路線価格端数処理), as 新路線価 and 105 as 総括格差率 in
		/// the trial data; 新路線価を表示 switches the labels to the new prices and 元の路線価を表示
		/// back; 現路線価と新路線価の色塗り colours the routes on the screen.
		/// </summary>
		[Fact]
		public void NewRoutePrices()
		{
			City(@"
INSERT INTO M_ROSEN (EL, 路線番号, 主要街路FLG, 路線価格, 状況類似番号, LINKCODE, CODE) VALUES ('14-G00000003', '101-3', '2', 95000, 'J1', 3, '13101');
CREATE TABLE [001直接格差率] (コード VARCHAR(10), 項目 VARCHAR(50), 直接格差率 DOUBLE);
INSERT INTO [001直接格差率] VALUES ('1', '北', 0), ('2', '南', 5);
INSERT INTO M_直接格差率 VALUES ('001', '方位', '01', '街路条件');
INSERT INTO M_要因 (EL, 要因項目CODE, 要因項目TableNo, 要因条件名称, 要因条件項目, 要因条件項目CODE, 価格形成要因CODE, 価格形成要因値, 状況類似番号) VALUES
	('14-G00000001', '04', '001', '方位', '街路条件', '01', '1', '北', 'J1'), ('14-G00000003', '04', '001', '方位', '街路条件', '01', '2', '南', 'J1');");
			string applied = null, byArea = null, labels = null, simdb = Path.Combine(env.Root, "AttMdb2601", "Sim", "Sim.mdb");
			Func<Form, string> label = f =>
			{
				MapCtrl map = Steps.Field<MapCtrl>(f, "MapCtrl1");
				map.MapScale = 1000;
				return RsnEnv.Drawn(map, "14-G00000001");
			};
			bool newShown = false;
			int compared = 0;
			env.Run(s => s
				.On("frmMain", f => { labels = label(f); Steps.Menu(f, "mnuSetNew"); }).Answer(DialogResult.Yes).Answer(DialogResult.OK)
				.On("frmMain", f =>
				{
					labels += " -> " + label(f);
					applied = City("SELECT 路線価格 FROM M_ROSEN WHERE EL = '14-G00000001';");
					Steps.Menu(f, "mnuSimuStart");
					Steps.Menu(f, "mnuSimuRead");
					Steps.Menu(f, "mnuSimuNewArea");
					RsnEnv.ClickMap(f, 1150, 1150);
					byArea = RsnEnv.Sql(simdb, "SELECT 新路線価 FROM M_ROSEN WHERE EL = '14-G00000003'; UPDATE M_ROSEN SET 新路線価 = NULL;");
					Steps.Menu(f, "mnuSimuNewCity");
				}).Answer(DialogResult.Yes).Answer(DialogResult.OK)
				.On("frmMain", f =>
				{
					Rsn009::Rsn.CRsnCommon cmn = Steps.Field<Rsn009::Rsn.CRsnCommon>(f, "m_RsnCommon");
					newShown = cmn.bNewRsn;
					Steps.Menu(f, "mnuSimuColorNewDisp");
					compared = Fills(f).Count;
					Steps.Menu(f, "mnuSimuColorDel");
					Steps.Menu(f, "mnuSimuOriginDisp");
					newShown &= !cmn.bNewRsn;
					Steps.Menu(f, "mnuSimuEnd");
				}).Answer(DialogResult.No));
			Assert.Equal("105000", applied);
			Assert.Equal("CULine|100 -> CULine|105", labels);
			Assert.Equal("110200.0", byArea);
			Assert.Equal("110200.0|105.0", RsnEnv.Sql(simdb, "SELECT 新路線価, 総括格差率 FROM M_ROSEN WHERE EL = '14-G00000003';"));
			Assert.True(newShown);
			Assert.True(compared > 0);
		}

		/// <summary>
		/// 価格形成要因設定 (直接格差率): a factor 002 幅員 is named in the list, its table 比準表作成 with two rows (広い +3,
		/// 狭い -2) and saved: M_直接格差率 lists it and the city database holds 002直接格差率.
		/// </summary>
		[Fact]
		public void FactorTableCreated()
		{
			env.Run(s => s
				.On("frmMain", f => Steps.Menu(f, "mnuSetYoinKakusa"))
				.On("frmSetFactorCode", f =>
				{
					System.Data.DataTable list = (System.Data.DataTable)Steps.Get<DataGrid>(f, "grdFactorList").DataSource;
					list.Rows.Add("002", "幅員", "01", "街路条件");
					Steps.Click(f, "btnFactDetails");
				})
				.On("frmFactDetails", f =>
				{
					System.Data.DataTable table = ((System.Data.DataView)Steps.Field<DataGrid>(f, "gridFactorTable").DataSource).Table;
					table.Rows.Add("1", "広い", 3.0);
					table.Rows.Add("2", "狭い", -2.0);
					Steps.Click(f, "btnUpdate");
				})
				.On("frmSetFactorCode", f => Steps.Click(f, "btnSave")));
			Assert.Equal("002|幅員|01|街路条件", City("SELECT * FROM M_直接格差率;"));
			Assert.Equal("1|広い|3.0\n2|狭い|-2.0", City("SELECT コード, 項目, 直接格差率 FROM [002直接格差率] ORDER BY コード;"));
		}

		/// <summary>
		/// 路線現況データ入力: area J1 picked, its attributes open with the factor picker below; the direct factor 001 方位 is
		/// added to the area's routes (M_要因) and saved.
		/// </summary>
		[Fact]
		public void RouteFactorsAdded()
		{
			City("INSERT INTO M_直接格差率 VALUES ('001', '方位', '01', '街路条件');");
			env.Run(s => s
				.On("frmMain", f => { Steps.Menu(f, "mnuSetPresent"); RsnEnv.ClickMap(f, 1150, 1150); })
				.On("frmAddFactor", f =>
				{
					Steps.Get<RadioButton>(f, "M_直接格差率").Checked = true;
					Steps.Field<DataGrid>(f, "grdFactorList").CurrentRowIndex = 0;
					((Button)Steps.Field<Button>(f, "btnAddFactor")).PerformClick();
				}).Answer(DialogResult.Yes).Answer(DialogResult.OK)
				.On("frmAddFactor", f => Steps.Field<Button>(f, "btnUpdate").PerformClick())
				.On("frmAttJko", f => f.Close()));
			Assert.Equal("14-G00000001|04|001|方位|J1", City("SELECT EL, 要因項目CODE, 要因項目TableNo, 要因条件名称, 状況類似番号 FROM M_要因;"));
		}

		/// <summary>
		/// 状況類似地域の点追加 on the south side at x = 1500, 点移動 of the corner (1900,1900) to (1950,1950) (the single point
		/// chosen, not the whole), then 点削除 of the added point.
		/// </summary>
		[Fact]
		public void AreaVertexEdits()
		{
			string added = null;
			env.Run(s => s.On("frmMain", f =>
			{
				Steps.Menu(f, "mnuZukeiAreaEAdd");
				RsnEnv.ClickMap(f, 1500, 1110);
				RsnEnv.ClickMap(f, 1500, 1110);
				RsnEnv.ClickMap(f, 1000, 1000, MouseButtons.Right);
				added = UL("SELECT PTCOUNT FROM POLY16;");
				Steps.Menu(f, "mnuZukeiAreaEMove");
				RsnEnv.ClickMap(f, 1900, 1900);
				RsnEnv.ClickMap(f, 1900, 1900, MouseButtons.Right);
				RsnEnv.ClickMap(f, 1900, 1900);
				RsnEnv.ClickMap(f, 1950, 1950);
				RsnEnv.ClickMap(f, 1000, 1000, MouseButtons.Right);
				Steps.Menu(f, "mnuZukeiAreaEDel");
				RsnEnv.ClickMap(f, 1500, 1100);
				RsnEnv.ClickMap(f, 1500, 1100);
				RsnEnv.ClickMap(f, 1000, 1000, MouseButtons.Right);
			}));
			Assert.Equal("6", added);
			Near("5|1100|1100|1900|1100|1950|1950", UL("SELECT PTCOUNT, PTX0, PTY0, PTX1, PTY1, PTX2, PTY2 FROM POLY16, POLY16_PT WHERE CODE = LINKCODE;"));
		}

		/// <summary>点削除 of the tip of J1 that holds its hole is refused with a message, and the area keeps its points.</summary>
		[Fact]
		public void AreaPointDeleteThatLeavesTheHoleOutside()
		{
			// J1 gets a tip (1500,2300) on its north side, and after the (-1,-1) mark a hole inside the tip.
			UL(@"UPDATE POLY16 SET PTCOUNT = 11, RCTOP = 2300;
DELETE FROM POLY16_PT;
INSERT INTO POLY16_PT (CODE, SUBCODE, PTX0, PTY0, PTX1, PTY1, PTX2, PTY2, PTX3, PTY3, PTX4, PTY4, PTX5, PTY5, PTX6, PTY6, PTX7, PTY7, PTX8, PTY8, PTX9, PTY9)
	VALUES (1, 0, 1100, 1100, 1900, 1100, 1900, 1900, 1500, 2300, 1100, 1900, 1100, 1100, -1, -1, 1450, 1950, 1550, 1950, 1500, 2100);
INSERT INTO POLY16_PT (CODE, SUBCODE, PTX0, PTY0) VALUES (1, 1, 1450, 1950);");
			Steps run = env.Run(s => s.On("frmMain", f =>
			{
				Steps.Menu(f, "mnuZukeiAreaEDel");
				RsnEnv.ClickMap(f, 1500, 2300);
				RsnEnv.ClickMap(f, 1500, 2300);
				RsnEnv.ClickMap(f, 1000, 1000, MouseButtons.Right);
			}).Answer(DialogResult.OK));
			Assert.Contains("指定した点を削除すると中抜き部分が多角形の外に出ます。", run.Messages);
			Assert.Equal("11", UL("SELECT PTCOUNT FROM POLY16;"));
		}

		/// <summary>地価: 全体移動 of the land price symbol 100 down, then 記号移動 100 left.</summary>
		[Fact]
		public void LandPriceMoves()
		{
			string all = null;
			env.Run(s => s
				.On("frmMain", f =>
				{
					Steps.Menu(f, "mnuZukeiTikaMove");
					RsnEnv.ClickMap(f, 1700, 1300);
					RsnEnv.ClickMap(f, 1700, 1200);
					RsnEnv.ClickMap(f, 1000, 1000, MouseButtons.Right);
					all = UL("SELECT (RCLEFT + RCRIGHT) / 2, (RCTOP + RCBOTTOM) / 2 FROM SYMBOL17;");
					Steps.Menu(f, "mnuZukeiTikaMark");
					RsnEnv.ClickMap(f, 1700, 1200);
					RsnEnv.ClickMap(f, 1600, 1200);
					RsnEnv.ClickMap(f, 1000, 1000, MouseButtons.Right);
				}));
			Near("1700|1200", all);
			Near("1600|1200", UL("SELECT (RCLEFT + RCRIGHT) / 2, (RCTOP + RCBOTTOM) / 2 FROM SYMBOL17;"));
		}

		/// <summary>
		/// The colourings of a picked area: price bands of area J1 (a click on it),
		/// highest/lowest in a drawn range (任意範囲), 現路線価と新路線価 of J1, 現路線価と読込み路線価 against the
		/// registered data 前年 (the route's price 90000 there), 地価変動率表示 of 地価公示 K1 against 2022 (frmChikaComparison); each
		/// draws something and none reports an error.
		/// </summary>
		[Fact]
		public void ColourPickedAreas()
		{
			City("INSERT INTO M_ROSEN (EL, 路線番号, 主要街路FLG, 路線価格, 状況類似番号, LINKCODE, CODE) VALUES ('14-G00000003', '101-3', '2', 95000, 'J1', 3, '13101');");
			string before = Path.Combine(env.Root, "before.mdb");
			File.Copy(env.City, before);
			RsnEnv.Sql(before, "UPDATE M_ROSEN SET 路線価格 = 90000;");
			RsnEnv.Sql(env.Rsnk, "INSERT INTO AttMdbView (タイトル, パス, 種類, FLG, 市区町村コード, 年度) VALUES ('前年', '" + before + "', '1', -1, '13101', '2601');");
			// 地価公示 K1 (layer 18) this year and the two years before, for the change rate.
			UL(@"INSERT INTO GROUP18 VALUES (1, 0, 1290, 1710, 1310, 1690, 13101, '');
INSERT INTO GROUP18_EL VALUES (1, 8, 1, 0, 0, 13101);
INSERT INTO SYMBOL18 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, NSYMBOL, NSIZE, PENCOLOR, PTX0, PTY0, PTX2, PTY2, FLGDRAW) VALUES (1290, 1710, 1310, 1690, 1, 1, 5, 255, 1290, 1710, 1310, 1690, 13101);");
			City(@"INSERT INTO M_KOUJI1 (EL, LINKCODE, 標準地番号, 地価, 調査年) VALUES ('18-G00000001', 1, 'K1', '300000', '2024');
INSERT INTO M_KOUJI2 SELECT * FROM M_KOUJI1;
UPDATE M_KOUJI2 SET 地価 = '290000', 調査年 = '2023';
INSERT INTO M_KOUJI3 SELECT * FROM M_KOUJI2;
UPDATE M_KOUJI3 SET 地価 = '280000', 調査年 = '2022';");
			Dictionary<string, int> drawn = new Dictionary<string, int>();
			Action<Form, string> note = (f, m) => { drawn[m] = Fills(f).Count; Steps.Menu(f, "mnuColorDel"); };
			Steps run = env.Run(s => s
				.On("frmMain", f => { Steps.Menu(f, "mnuColorRsnArea"); RsnEnv.ClickMap(f, 1150, 1150); note(f, "area"); })
				.On("frmMain", f => { Steps.Menu(f, "mnuColorBorderRsnRect"); Polygon(f, 1150, 1150, 1850, 1150, 1850, 1850, 1150, 1850); note(f, "range"); })
				.On("frmMain", f => { Steps.Menu(f, "mnuColorRsnNew"); RsnEnv.ClickMap(f, 1150, 1150); note(f, "new"); })
				.On("frmMain", f => Steps.Menu(f, "mnuColorRsnRead"))
				.On("frmRsnComparison", f => { Steps.Get<CheckedListBox>(f, "lstRsnData").SetItemChecked(0, true); Steps.Click(f, "btnExcute"); })
				.On("frmMain", f => { note(f, "read"); Steps.Menu(f, "mnuColorTika"); })
				.On("frmChikaComparison", f =>
				{
					CheckedListBox years = Steps.Get<CheckedListBox>(f, "lstNendo");
					years.SetItemChecked(0, true);
					years.SelectedIndex = 0;
					Steps.Click(f, "btnExecute");
				})
				.On("frmMain", f =>
				{
					// The change rates are drawn by the colouring itself at the marks it keeps.
					object colouring = typeof(Rsn009::Rsn.CRsnColoring).GetField("m_Single", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
					drawn["rate"] = Steps.Field<CVertices>(colouring, "m_MetaLocs").Count;
				}));
			Assert.Equal("area range new read rate", string.Join(" ", drawn.Where(d => d.Value > 0).Select(d => d.Key)));
			Assert.Single(run.Messages);
		}

		/// <summary>路線価線の全体移動 then 文字移動: the route moves 100 up, then its text right (the line stays).</summary>
		[Fact]
		public void RouteMoveAllAndText()
		{
			env.Run(s => s
				.On("frmMain", f =>
				{
					Steps.Menu(f, "mnuZukeiRsnEAMove");
					RsnEnv.ClickMap(f, 1700, 1500);
					RsnEnv.ClickMap(f, 1500, 1640);
					RsnEnv.ClickMap(f, 1300, 1300, MouseButtons.Right);
					Steps.Menu(f, "mnuZukeiRsnETMove");
					RsnEnv.ClickMap(f, 1430, 1660);
					RsnEnv.ClickMap(f, 1480, 1660);
					RsnEnv.ClickMap(f, 1300, 1300, MouseButtons.Right);
				}));
			Near("1200|1600|1800|1600", UL("SELECT PTX0, PTY0, PTX2, PTY2 FROM LINE14_PT;"));
			// The text's centre goes to the click, 50 right of the click that took it.
			Near("1480|1680", UL("SELECT (RCLEFT + RCRIGHT) / 2, PTY3 FROM TEXT14;"));
		}
	}
}
