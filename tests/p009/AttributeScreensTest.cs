extern alias Rsn009;
using System;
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
	/// The jobs of the attribute, search, list, check, print and memo screens, each run from the main window on
	/// the data RsnEnv makes plus one record of each kind of the edit city 13101 and its figure in the prefecture's user
	/// layer: route 101-1 (a line (1200,1500)-(1800,1500)), lot H1 (a symbol at (1500,1300)), area J1 (the square
	/// (1100,1100)-(1900,1900)), land price point C1 (a symbol at (1300,1700)), inheritance-tax route 1 (a line
	/// (1200,1200)-(1800,1200)), multiplier area (a text at (1700,1700)).
	/// </summary>
	[Collection("StartupPath")]
	public class AttributeScreensTest : IDisposable
	{
		readonly RsnEnv env = new RsnEnv();
		string ULayer { get { return Path.Combine(env.Root, "AttMdb2601", "13", "13ULayer.mdb"); } }

		public AttributeScreensTest()
		{
			City(@"
UPDATE M_ROSEN SET 時点修正率FLG = '1', 用途区分 = '405', 時点修正率1 = '1.05', 時点修正率2 = '0.98';
INSERT INTO M_RUIJI (EL, LINKCODE, JkoNo, 用途地域, 主要街路路線番号, 時点修正率FLG, CODE) VALUES ('16-G00000001', 1, 'J1', '405', '101-1', '1', '13101');
INSERT INTO M_HYOJN (EL, LINKCODE, 標準宅地番号, 価格, 住所, 地区区分, 基準宅地FLG, 時点修正率FLG, 状況類似番号, CODE)
	VALUES ('15-G00000001', 1, 'H1', 90000, '千代田1-1', '405', '2', '1', 'J1', '13101');
UPDATE M_HYOJN SET 時点修正率1 = '1.01';
INSERT INTO M_CHOSA (EL, 標準地番号, 調査年, 所在, 地価, LINKCODE, CODE) VALUES ('17-G00000001', 'C1', 'R6', '千代田2-2', '150000', 1, '13101');
INSERT INTO M_SOUZOKU (EL, S_CODE, Z_CODE, LINKNO, ROSEN_K, SHAKUCHI, CHIKU_K) VALUES ('30-G00000001', '1', '01', '5', 300, 'C', 7);
INSERT INTO R_ZEIMUSYO VALUES ('13101', '01', '麹町', '東京');
INSERT INTO M_要因 (EL, 状況類似番号, 要因項目CODE, 要因項目TableNo, 要因条件名称, 要因条件項目, 要因条件項目CODE, 価格形成要因CODE, 価格形成要因値, 格差率)
	VALUES ('14-G00000001', 'J1', '1', '1', '幅員', '4m以上', '1', '1', '4.5', 100);");
			RsnEnv.Sql(ULayer, @"
INSERT INTO GROUP14 VALUES (1, 0, 1200, 1500, 1800, 1500, 13101, '');
INSERT INTO GROUP14_EL VALUES (1, 1, 1, 0, 0, 13101), (1, 5, 1, 0, 0, 13101);
INSERT INTO TEXT14 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, FORECOLOR, BACKCOLOR, PTX3, PTY3, NSIZE, STRFONTNAME, STRTEXT, FLGDRAW)
	VALUES (1400, 1580, 1600, 1540, 1, 0, -1, 1400, 1580, 40, 'MS UI Gothic', '100', 13101);
INSERT INTO LINE14 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, PTCOUNT, PENCOLOR, NPENSTYLE, NPENWIDTH, FLGDRAW) VALUES (1200, 1500, 1800, 1500, 1, 2, 255, 0, 1, 13101);
INSERT INTO LINE14_PT (CODE, SUBCODE, PTX0, PTY0, PTX1, PTY1) VALUES (1, 0, 1200, 1500, 1800, 1500);
INSERT INTO GROUP15 VALUES (1, 0, 1490, 1310, 1510, 1290, 13101, '');
INSERT INTO GROUP15_EL VALUES (1, 8, 1, 0, 0, 13101), (1, 5, 1, 0, 0, 13101);
INSERT INTO TEXT15 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, FORECOLOR, BACKCOLOR, PTX3, PTY3, NSIZE, STRFONTNAME, STRTEXT, FLGDRAW)
	VALUES (1520, 1320, 1580, 1300, 1, 0, -1, 1520, 1320, 20, 'MS UI Gothic', 'H1', 13101);
INSERT INTO SYMBOL15 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, NSYMBOL, NSIZE, PENCOLOR, FLGDRAW) VALUES (1490, 1310, 1510, 1290, 1, 1, 5, 255, 13101);
INSERT INTO GROUP16 VALUES (1, 0, 1100, 1900, 1900, 1100, 13101, '');
INSERT INTO GROUP16_EL VALUES (1, 2, 1, 0, 0, 13101);
INSERT INTO POLY16 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, PTCOUNT, HATCHCOLOR, NHATCHSTYLE, NPENSTYLE, NPENWIDTH, PENCOLOR, FLGDRAW) VALUES (1100, 1900, 1900, 1100, 1, 5, 0, 0, 0, 1, 255, 13101);
INSERT INTO POLY16_PT (CODE, SUBCODE, PTX0, PTY0, PTX1, PTY1, PTX2, PTY2, PTX3, PTY3, PTX4, PTY4) VALUES (1, 0, 1100, 1100, 1900, 1100, 1900, 1900, 1100, 1900, 1100, 1100);
INSERT INTO GROUP17 VALUES (1, 0, 1290, 1710, 1310, 1690, 13101, '');
INSERT INTO GROUP17_EL VALUES (1, 8, 1, 0, 0, 13101);
INSERT INTO SYMBOL17 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, NSYMBOL, NSIZE, PENCOLOR, FLGDRAW) VALUES (1290, 1710, 1310, 1690, 1, 1, 5, 255, 13101);
INSERT INTO GROUP30 VALUES (1, 0, 1200, 1200, 1800, 1200, 13101, '');
INSERT INTO GROUP30_EL VALUES (1, 1, 1, 0, 0, 13101);
INSERT INTO LINE30 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, PTCOUNT, PENCOLOR, NPENSTYLE, NPENWIDTH, FLGDRAW) VALUES (1200, 1200, 1800, 1200, 1, 2, 255, 0, 1, 13101);
INSERT INTO LINE30_PT (CODE, SUBCODE, PTX0, PTY0, PTX1, PTY1) VALUES (1, 0, 1200, 1200, 1800, 1200);
INSERT INTO TEXT31 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, FORECOLOR, BACKCOLOR, PTX3, PTY3, NSIZE, STRTEXT, FLGDRAW) VALUES (1680, 1720, 1720, 1680, 1, 0, -1, 1680, 1720, 40, '倍', 13101);");
		}

		public void Dispose()
		{
			env.Dispose();
		}

		string City(string sql) { return RsnEnv.Sql(env.City, sql); }

		/// <summary>Runs a menu of the main window and clicks its map at a map point (move, press, release).</summary>
		static Action<Form> Pick(string menu, int x, int y)
		{
			return main =>
			{
				Steps.Menu(main, menu);
				RsnEnv.ClickMap(main, x, y);
			};
		}

		static byte[] Shot(MapCtrl map)
		{
			using (Bitmap b = RsnEnv.Picture(map))
			using (MemoryStream m = new MemoryStream())
			{
				b.Save(m, System.Drawing.Imaging.ImageFormat.Bmp);
				return m.ToArray();
			}
		}

		static string[] Rows(Form f, string list)
		{
			return Steps.Get<ListView>(f, list).Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + "=" + i.SubItems[1].Text).ToArray();
		}

		/// <summary>
		/// 路線価線属性: a click on the route in edit mode opens its attributes; 要因 lists its price factor; a new price is
		/// saved after the confirmation.
		/// </summary>
		[Fact]
		public void RouteAttributesShowTheFactorAndSaveThePrice()
		{
			int factors = 0;
			env.Run(s => s.On("frmMain", Pick("mnuAtriRsnEdit", 1500, 1500))
				.On("frmAttRsn", f => { Steps.Click(f, "btnYouin"); })
				.On("frmAttRsnFactor", f => { factors = ((System.Data.DataView)Steps.Get<DataGrid>(f, "grdFactor").DataSource).Count; f.Close(); })
				.On("frmAttRsn", f => { Steps.Get<TextBox>(f, "txtRsnPrice").Text = "110000"; Steps.Click(f, "btnEdit"); })
				.Answer(DialogResult.Yes)
				.On("frmAttRsn", f => Steps.Click(f, "btnClose")));
			Assert.Equal(1, factors);
			Assert.Equal("110000", City("SELECT 路線価格 FROM M_ROSEN WHERE EL = '14-G00000001';"));
		}

		/// <summary>標準宅地属性: the lot is edited (number and price) and saved; the list of the number changes.</summary>
		[Fact]
		public void LotAttributesAreSaved()
		{
			string shown = null;
			env.Run(s => s.On("frmMain", Pick("mnuAtriHjnEdit", 1500, 1300))
				.On("frmAttHjn", f =>
				{
					shown = Steps.Get<TextBox>(f, "txtHjnNum").Text + "|" + Steps.Get<ComboBox>(f, "cboKijun").Text;
					Steps.Get<TextBox>(f, "txtHjnNum").Text = "h2";
					Steps.Get<TextBox>(f, "txtPrice").Text = "95000";
					Steps.Click(f, "btnEdit");
				})
				.Answer(DialogResult.Yes)
				.On("frmAttHjn", f => Steps.Click(f, "btnClose")));
			Assert.Equal("H1|標準宅地", shown);
			Assert.Equal("H2|95000", City("SELECT 標準宅地番号, 価格 FROM M_HYOJN;"));
		}

		/// <summary>状況類似地域属性: a new number is saved and handed on to the area's routes and lots.</summary>
		[Fact]
		public void AreaNumberIsSavedAndHandedOn()
		{
			env.Run(s => s.On("frmMain", Pick("mnuAtriAreaEdit", 1400, 1400))
				.On("frmAttJko", f => { Steps.Get<TextBox>(f, "txtJkoNo").Text = "J2"; Steps.Click(f, "btnEdit"); })
				.Answer(DialogResult.Yes)
				.On("frmAttJko", f => Steps.Click(f, "btnClose")));
			Assert.Equal("J2|J2|J2", City("SELECT (SELECT JkoNo FROM M_RUIJI), (SELECT 状況類似番号 FROM M_ROSEN LIMIT 1), (SELECT 状況類似番号 FROM M_HYOJN);"));
		}

		/// <summary>地価・相続税路線価属性: the point and the route show their records (tax office and district by name).</summary>
		[Fact]
		public void LandPriceAndInheritanceTaxAttributesAreShown()
		{
			string[] chika = null, szk = null;
			env.Run(s => s.On("frmMain", Pick("mnuAtriTika", 1300, 1700))
				.On("frmAttChika", f => { chika = Rows(f, "lvAttr"); Steps.Click(f, "btnClose"); })
				.On("frmMain", Pick("mnuAtriSzk", 1500, 1200))
				.On("frmAttSozok", f => { szk = Rows(f, "lvAttr"); Steps.Click(f, "btnClose"); }));
			Assert.Contains("標準地番号=C1", chika);
			Assert.Contains("地価=150000", chika);
			Assert.Equal(new[] { "税務署=麹町", "リンクNo=5", "路線価=300", "借地権割合=C", "地区区分=普通住宅地区", "備考=" }, szk);
		}

		/// <summary>
		/// 過去データ: with last year's data registered (AttMdbView), a route picked lists both years; the
		/// older row opens read-only with its own price.
		/// </summary>
		[Fact]
		public void PastDataListsTheRegisteredYear()
		{
			string old = Path.Combine(env.Root, "old.mdb");
			File.Copy(env.City, old);
			RsnEnv.Sql(old, "UPDATE M_ROSEN SET 路線価格 = 95000;");
			RsnEnv.Sql(env.Rsnk, "INSERT INTO AttMdbView (タイトル, パス, 種類, FLG, 市区町村コード, 年度) VALUES ('前年度', '" + old + "', '1', -1, '13101', '2601');");
			int rows = 0;
			string price = null;
			env.Run(s => s.On("frmMain", Pick("mnuAtriRsn", 1500, 1500))
				.On("frmRsnPastList", f =>
				{
					DataGrid grid = Steps.Get<DataGrid>(f, "dataGrid1");
					rows = ((System.Data.DataView)grid.DataSource).Count;
					grid.CurrentRowIndex = 1;
					Steps.Click(f, "Attbtn");
				})
				.On("frmAttRsn", f => { price = Steps.Get<TextBox>(f, "txtRsnPrice").Text; Steps.Click(f, "btnClose"); })
				.On("frmRsnPastList", f => Steps.Click(f, "btnclose")));
			Assert.Equal(2, rows);
			Assert.Equal("95,000", price);
		}

		/// <summary>
		/// 倍率地域属性: the multiplier area of a city with two tax offices lists them; the second office's table (two pages)
		/// is shown.
		/// </summary>
		[Fact]
		public void MultiplierAreaShowsTheOfficeTable()
		{
			City("INSERT INTO R_ZEIMUSYO VALUES ('13101', '02', '神田', '東京');");
			string dir = Path.Combine(env.Root, "AttMdb2601", "13", "13101");
			Directory.CreateDirectory(dir);
			foreach (string page in new[] { "13101_01_1", "13101_02_1", "13101_02_2" })
				using (Bitmap b = new Bitmap(20, 20)) b.Save(Path.Combine(dir, page + ".png"), System.Drawing.Imaging.ImageFormat.Png);
			int offices = 0;
			string page1 = null;
			env.Run(s => s.On("frmMain", Pick("mnuAtriBai", 1700, 1700))
				.On("frmListZeimu2", f =>
				{
					DataGrid grid = Steps.Get<DataGrid>(f, "dataGrid1");
					offices = grid.BindingContext[grid.DataSource, grid.DataMember].Count;
					grid.CurrentRowIndex = 1;
					Steps.Click(f, "btnExcute");
				})
				.On("frmBairitsu", f => { page1 = Steps.Get<Label>(f, "lblPage").Text; f.Close(); }));
			Assert.Equal(2, offices);
			Assert.Equal("1 / 2", page1);
		}

		/// <summary>
		/// 検索: each search finds its record by a condition and lists it; 地図表示 of the list centres the map on it and
		/// highlights its figure (the only one in the map's fill list). Each search window is disposed once closed (left
		/// to the finalizer, an owned form ends the program on Mono).
		/// </summary>
		[Fact]
		public void SearchesListTheHitAndJumpToIt()
		{
			var searches = new[] {
				new { Menu = "mnuSearchRsn", Form = "frmSearchRsn", Box = "txtRsnNo", Text = "1-1", List = "frmListRsn", Map = "btn_dispmap", Close = "btn_close" },
				new { Menu = "mnuSearchHjn", Form = "frmSearchHjn", Box = "txtJyuusyo", Text = "千代田", List = "frmListHjn", Map = "btn_dispmap", Close = "btn_close" },
				new { Menu = "mnuSearchArea", Form = "frmSearchJko", Box = "txtJkoNo", Text = "j", List = "frmListJko", Map = "btnDispmap", Close = "BtnClose" },
				new { Menu = "mnuSearchSzk", Form = "frmSearchSozok", Box = "txtPriceMin", Text = "200", List = "frmListSozok", Map = "btnDispmap", Close = "BtnClose" } };
			var centres = new System.Collections.Generic.List<string>();
			var shown = new System.Collections.Generic.List<Form>();
			bool disposed = false;
			env.Run(s =>
			{
				foreach (var q in searches)
				{
					s.On("frmMain", f => Steps.Menu(f, q.Menu))
						.On(q.Form, f =>
						{
							shown.Add(f);
							Steps.Get<TextBox>(f, q.Box).Text = q.Text;
							if (q.Form == "frmSearchSozok") Steps.Get<TextBox>(f, "txtPriceMax").Text = "400";
							Steps.Click(f, "btnSearch");
						})
						.On(q.List, f =>
						{
							Steps.Click(f, q.Map);
							CIRect r;
							MapCtrl map = Steps.Field<MapCtrl>(f.Owner.Owner, "MapCtrl1");
							map.GetWindowRect(out r);
							centres.Add((r.Left + r.Right) / 2 + "," + (r.Top + r.Bottom) / 2 + " "
								+ string.Join(",", Steps.Field<System.Collections.Generic.Dictionary<string, CAMObject>>(map, "m_Fill").Keys));
							Steps.Click(f, q.Close);
						})
						.On(q.Form, f => Steps.Click(f, "btnClose"));
				}
				return s.On("frmMain", f => disposed = shown.All(w => w.IsDisposed));
			});
			Assert.Equal(new[] { "1500,1500 14-G00000001", "1500,1300 15-G00000001", "1500,1500 16-G00000001", "1500,1200 30-G00000001" }, centres);
			Assert.True(disposed);
		}

		/// <summary>
		/// 目標物検索 on the CD's town data: the edit city's landmarks of the kind first chosen (学校) are listed, then all;
		/// 地図表示 centres the map on the one picked (東京駅, 0°00'17", 0°00'13" = 1700, 1300), the main window taking input
		/// again, and a left click on the map ends the search.
		/// </summary>
		[Fact]
		public void LandmarkSearchJumpsToTheLandmark()
		{
			Town();
			string[][] listed = new string[2][];
			string centre = null;
			bool usable = false;
			env.Run(s => s.On("frmMain", f => Steps.Menu(f, "mnuSearchMark"))
				.On("frmSearchObj", f =>
				{
					ListBox lst = Steps.Get<ListBox>(f, "lstObj");
					Func<string[]> items = () => lst.Items.Cast<System.Data.DataRowView>().Select(r => r[0].ToString()).ToArray();
					listed[0] = items();
					Steps.Get<RadioButton>(f, "rdoAll").Checked = true;
					listed[1] = items();
					lst.SelectedIndex = 1;
					Steps.Click(f, "btnDispMap");
					Form main = f.Owner ?? Application.OpenForms["frmMain"];
					MapCtrl map = Steps.Field<MapCtrl>(main, "MapCtrl1");
					IVertex c = map.GetCenterXY();
					centre = c.X + "," + c.Y;
					usable = main.Enabled;
					typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
						.Invoke(map, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
				}));
			Assert.Equal(new[] { "千代田小学校" }, listed[0]);
			Assert.Equal(new[] { "千代田小学校", "東京駅" }, listed[1]);
			Assert.Equal("1700,1300", centre);
			Assert.True(usable, "the main window takes the click that ends the search");
		}

		/// <summary>Prints the pages of frmDblistprint through its page handler on a bitmap (there is no printer here).</summary>
		static int PrintPages(Form f)
		{
			MethodInfo page = f.GetType().GetMethod("docList_PrintPage", BindingFlags.Instance | BindingFlags.NonPublic);
			f.GetType().GetMethod("docList_BeginPrint", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, null });
			int pages = 0;
			using (Bitmap b = new Bitmap(827, 1169))
			using (Graphics g = Graphics.FromImage(b))
			{
				System.Drawing.Printing.PrintPageEventArgs e;
				do
				{
					e = new System.Drawing.Printing.PrintPageEventArgs(g, new Rectangle(40, 40, 747, 124), new Rectangle(0, 0, 827, 1169), null);
					page.Invoke(f, new object[] { null, e });
					pages++;
				} while (e.HasMorePages && pages < 10);
			}
			return pages;
		}

		/// <summary>
		/// 路線価一覧: lists the edit city's routes, 地図表示 centres the map on the current one, 一覧印刷 prints them, and
		/// choosing another city (shown beside the edit city) lists that city's routes, whose 属性表示 shows that route.
		/// </summary>
		[Fact]
		public void RouteListJumpsPrintsAndSwitchesCity()
		{
			string other = Path.Combine(env.Root, "AttMdb2601", "13", "13102.mdb");
			File.Copy(env.City, other);
			RsnEnv.Sql(other, "DELETE FROM M_ROSEN WHERE EL = '14-G00000002'; UPDATE M_ROSEN SET 路線番号 = '102-1', CODE = '13102';");
			RsnEnv.Sql(env.Rsnk, "UPDATE MAP_VIEW2601 SET 表示地区 = -1 WHERE CODE = '13102';");
			City("INSERT INTO M_ROSEN (EL, 路線番号, 路線価格, 主要街路FLG, CODE) VALUES ('14-G00000003', '101-3', 1, '2', '13101'), ('14-G00000004', '101-4', 1, '2', '13101');");
			int[] rows = new int[2];
			string centre = null, viewed = null;
			int pages = 0;
			env.Run(s => s.On("frmMain", f => Steps.Menu(f, "mnuOptRsnList"))
				.On("frmListRsn", f =>
				{
					DataGrid grid = Steps.Get<DataGrid>(f, "RsnDataGrid");
					rows[0] = grid.BindingContext[grid.DataSource].Count;
					Steps.Click(f, "btn_dispmap");
					CIRect r;
					Steps.Field<MapCtrl>(f.Owner, "MapCtrl1").GetWindowRect(out r);
					centre = (r.Left + r.Right) / 2 + "," + (r.Top + r.Bottom) / 2;
					Steps.Click(f, "Prnbtn");
				})
				.On("frmDblistprint", f => { pages = PrintPages(f); f.Close(); })
				.On("frmListRsn", f =>
				{
					Steps.Get<ComboBox>(f, "cboCity").SelectedValue = "13102";
					DataGrid grid = Steps.Get<DataGrid>(f, "RsnDataGrid");
					rows[1] = grid.BindingContext[grid.DataSource].Count;
					Steps.Click(f, "cmb_dispatt");
				})
				.On("frmAttRsn", f => { viewed = Steps.Get<TextBox>(f, "txtRsnNum").Text; f.Close(); })
				.On("frmListRsn", f => Steps.Click(f, "btn_close")));
			Assert.Equal(new[] { 4, 1 }, rows);
			Assert.Equal("102-1", viewed);
			Assert.Equal("1500,1500", centre);
			Assert.Equal(2, pages);
		}

		/// <summary>地価公示標準地リスト: lists the public land price points with the prices of each year; 地図表示 centres the map.</summary>
		[Fact]
		public void PublicLandPriceListShowsTheYearsAndJumps()
		{
			City(@"INSERT INTO M_KOUJI1 (EL, 標準地番号, 調査年, 所在, 地価, LINKCODE, CODE) VALUES ('18-G00000001', '千代田-1', 'R6', '千代田3-3', '300000', 1, '13101');
INSERT INTO M_KOUJI2 SELECT * FROM M_KOUJI1;
UPDATE M_KOUJI2 SET 調査年 = 'R5', 地価 = '290000';");
			RsnEnv.Sql(ULayer, @"INSERT INTO GROUP18 VALUES (1, 0, 1390, 1810, 1410, 1790, 13101, '');
INSERT INTO GROUP18_EL VALUES (1, 8, 1, 0, 0, 13101);
INSERT INTO SYMBOL18 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, NSYMBOL, NSIZE, PENCOLOR, FLGDRAW) VALUES (1390, 1810, 1410, 1790, 1, 1, 5, 255, 13101);");
			string[] years = null;
			string centre = null;
			env.Run(s => s.On("frmMain", f => Steps.Menu(f, "mnuOptCikaList"))
				.On("frmListChika", f =>
				{
					years = ((System.Data.DataTable)Steps.Get<DataGrid>(f, "grdHistory").DataSource).Rows.Cast<System.Data.DataRow>()
						.Select(r => r["調査年"] + "=" + r["地価"]).ToArray();
					Steps.Click(f, "btnDispMap");
					CIRect r2;
					Steps.Field<MapCtrl>(f.Owner, "MapCtrl1").GetWindowRect(out r2);
					centre = (r2.Left + r2.Right) / 2 + "," + (r2.Top + r2.Bottom) / 2;
					Steps.Click(f, "btnClose");
				}));
			Assert.Equal(new[] { "R6=300,000", "R5=290,000" }, years);
			Assert.Equal("1400,1800", centre);
		}

		/// <summary>
		/// The town database of the install CD's edit city (tests/p006/makecd.sh), named by 接続情報 of the map database:
		/// the one beside the exe, or the CD's map database of the city copied into the folder map.
		/// </summary>
		void Town(string map = null)
		{
			string cd = RsnEnv.Cd(Path.Combine(env.Root, "cd")), town = Path.Combine(env.Root, "TOWN.MDB"), info = Path.Combine(RsnEnv.App, "MapInfoR.dat");
			File.Copy(Path.Combine(cd, "13101", "TOWN.MDB"), town);
			if (map != null) File.Copy(Path.Combine(cd, "13101", "MAPINFOR.MDB"), info = Path.Combine(map, "MAPINFOR.MDB"));
			RsnEnv.Sql(info, "DELETE FROM 接続情報; INSERT INTO 接続情報 VALUES (1, 'TOWN', 'Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + town + "');");
		}

		/// <summary>
		/// 住所指定 (with the background map installed, ROSENMAP.INI naming its folder) on the CD's map and town data: the
		/// engine's address window lists the named 大字, then its 字丁目; 表示 centres the map on the 字丁目's sheet.
		/// </summary>
		[Fact]
		public void AddressSearchJumpsToTheDistrict()
		{
			string map = Path.Combine(env.Root, "map");
			Directory.CreateDirectory(map);
			File.WriteAllText(Path.Combine(env.Root, "win", "ROSENMAP.INI"), "[SET]\r\nPath=" + map + "\r\n");
			RsnEnv.Sql(env.Rsnk, "UPDATE AttMdb SET Map = '2003';");
			Town(map);
			string title = null, centre = null;
			string[] names = null;
			env.Run(s => s.On("frmMain", f => Steps.Menu(f, "mnuSearchAddress"))
				.On("Form", f =>
				{
					title = f.Text;
					ListBox[] lists = f.Controls.OfType<ListBox>().ToArray();
					ListBox oaza = lists.Single(l => l.Dock == DockStyle.Top), cho = lists.Single(l => l.Dock == DockStyle.Fill);
					oaza.SelectedIndex = -1;
					oaza.SelectedIndex = 0;
					cho.SelectedIndex = 0;
					names = new[] { oaza.Text, cho.Text };
					f.Controls.OfType<Button>().Single().PerformClick();
					IVertex c = Steps.Field<MapCtrl>(f.Owner, "MapCtrl1").GetCenterXY();
					centre = c.X + "," + c.Y;
					f.Close();
				}));
			Assert.Equal("住所検索", title);
			Assert.Equal(new[] { "丸の内", "一丁目" }, names);
			Assert.Equal("1250,1750", centre);
		}

		/// <summary>
		/// 時点修正率表示: a click on the route draws its two rates with their periods beside it, a click on the lot its
		/// rate; a click on a route of 中央区, a city not shown, finds no figure and leaves the map drawing; 一括削除 clears
		/// the rates.
		/// </summary>
		[Fact]
		public void TimeAdjustedRatesAreDrawnAndCleared()
		{
			RsnEnv.Sql(ULayer, @"INSERT INTO GROUP14 VALUES (2, 0, 1200, 1000, 1800, 1000, 13102, '');
INSERT INTO GROUP14_EL VALUES (2, 1, 2, 0, 0, 13102), (2, 5, 2, 0, 0, 13102);
INSERT INTO LINE14 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, PTCOUNT, PENCOLOR, NPENSTYLE, NPENWIDTH, FLGDRAW) VALUES (1200, 1000, 1800, 1000, 2, 2, 255, 0, 1, 13102);
INSERT INTO LINE14_PT (CODE, SUBCODE, PTX0, PTY0, PTX1, PTY1) VALUES (2, 0, 1200, 1000, 1800, 1000);
INSERT INTO TEXT14 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, FORECOLOR, BACKCOLOR, PTX3, PTY3, NSIZE, STRFONTNAME, STRTEXT, FLGDRAW)
	VALUES (1400, 1080, 1600, 1040, 2, 0, -1, 1400, 1080, 40, 'MS UI Gothic', '102-1', 13102);");
			File.Copy(env.City, Path.Combine(env.Root, "AttMdb2601", "13", "13102.mdb"));
			string[] drawn = null;
			int left = -1;
			bool frozen = true;
			byte[] before = null, after = null;
			Steps run = env.Run(s => s.On("frmMain", f =>
			{
				before = Shot(Steps.Field<MapCtrl>(f, "MapCtrl1"));
				Pick("mnuAtriJitenRsn", 1500, 1500)(f);
				Pick("mnuAtriJitenHjn", 1500, 1300)(f);
				drawn = RateTexts(Steps.Field<MapCtrl>(f, "MapCtrl1"));
				Pick("mnuAtriJitenRsn", 1500, 1000)(f);
			}).Answer(DialogResult.OK)
				.On("frmMain", f =>
				{
					frozen = Steps.Field<MapCtrl>(f, "MapCtrl1").NotInvalidate;
					Steps.Menu(f, "mnuAtriJitenDel");
				}).Answer(DialogResult.Yes)
				.On("frmMain", f =>
				{
					left = Steps.Field<MapCtrl>(f, "MapCtrl1").GetEditULayerCnt(1, UFigureType.Point);
					RsnEnv.ClickMap(f, 1500, 1000, MouseButtons.Right);
					after = Shot(Steps.Field<MapCtrl>(f, "MapCtrl1"));
				}));
			Assert.Equal(new[] { "時点修正率1: 1.05(R5.1.1)", "時点修正率2: 0.98(R5.7.1)", "時点修正率1: 1.01(R5.1.1)" }, drawn);
			Assert.True(before.SequenceEqual(after), "the map looks other than before 時点修正率表示");
			Assert.Contains("図形が見つかりません。", run.Messages);
			Assert.False(frozen, "the map no longer redraws (NotInvalidate)");
			Assert.Equal(0, left);
		}

		/// <summary>The texts of the rate labels that 時点修正率表示 has drawn, in the order it keeps them.</summary>
		static string[] RateTexts(MapCtrl map)
		{
			return ((System.Data.DataTable)typeof(Rsn009::Rsn.CDrawJiten).GetProperty("Alreadys").GetValue(null, null)).Rows.Cast<System.Data.DataRow>()
				.SelectMany(r => r.ItemArray.Skip(1)).Where(o => !(o is DBNull)).Select(o =>
				{
					CAMObject a = new CAMObject();
					a.LinkCode = o.ToString();
					return ((CUText)map.GetItem(a)[1].ULayerObject).Text;
				}).ToArray();
		}

		/// <summary>
		/// 時点修正率表示 of a route and a lot whose rate 2 is blank and rate 3 set: each draws rate 3 under its own
		/// period, rate 2 as 0.0.
		/// </summary>
		[Fact]
		public void TimeAdjustedRatesKeepTheirPlaceWhenOneIsBlank()
		{
			City("UPDATE M_ROSEN SET 時点修正率2 = '', 時点修正率3 = '1.02'; UPDATE M_HYOJN SET 時点修正率FLG = '1', 時点修正率3 = '0.99';");
			string[] drawn = null;
			env.Run(s => s.On("frmMain", f =>
			{
				Pick("mnuAtriJitenRsn", 1500, 1500)(f);
				Pick("mnuAtriJitenHjn", 1500, 1300)(f);
				drawn = RateTexts(Steps.Field<MapCtrl>(f, "MapCtrl1"));
			}));
			Assert.Equal(new[] { "時点修正率1: 1.05(R5.1.1)", "時点修正率2: 0.0(R5.7.1)", "時点修正率3: 1.02(R6.1.1)",
				"時点修正率1: 1.01(R5.1.1)", "時点修正率2: 0.0(R5.7.1)", "時点修正率3: 0.99(R6.1.1)" }, drawn);
		}

		/// <summary>時点修正率表示 of a lot whose rates cannot be read tells the error and leaves the map drawing.</summary>
		[Fact]
		public void TimeAdjustedRatesOfAnUnreadableLotLeaveTheMapDrawing()
		{
			City("ALTER TABLE M_HYOJN RENAME COLUMN 時点修正率FLG TO 修正率FLG;");
			bool frozen = true;
			env.Run(s => s.On("frmMain", Pick("mnuAtriJitenHjn", 1500, 1300)).Answer(DialogResult.OK)
				.On("frmMain", f => frozen = Steps.Field<MapCtrl>(f, "MapCtrl1").NotInvalidate));
			Assert.False(frozen, "the map no longer redraws (NotInvalidate)");
		}

		/// <summary>
		/// 状況類似地域指定: a click on area J1 opens the check of its routes and lots: route 101-2 of J1 lies outside the
		/// area, and the logical check of the area counts its lots and routes; CSV出力 writes the list.
		/// </summary>
		[Fact]
		public void AreaCheckListsTheAreaAndWritesCsv()
		{
			RsnEnv.Sql(ULayer, @"INSERT INTO GROUP14 VALUES (2, 0, 2000, 1500, 2100, 1500, 13101, '');
INSERT INTO GROUP14_EL VALUES (2, 1, 2, 0, 0, 13101);
INSERT INTO LINE14 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, PTCOUNT, PENCOLOR, NPENSTYLE, NPENWIDTH, FLGDRAW) VALUES (2000, 1500, 2100, 1500, 2, 2, 255, 0, 1, 13101);
INSERT INTO LINE14_PT (CODE, SUBCODE, PTX0, PTY0, PTX1, PTY1) VALUES (2, 0, 2000, 1500, 2100, 1500);");
			string csv = Path.Combine(env.Root, "J1.csv");
			string[] listed = null, logical = null;
			env.Run(s => s.On("frmMain", Pick("mnuCheckConsiArea", 1400, 1400))
				.On("frmCheckAttr", f =>
				{
					Func<string, string[]> items = n => Steps.Get<ListView>(f, n).Items.Cast<ListViewItem>()
						.Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text))).ToArray();
					listed = items("lvwCheckAttr");
					logical = items("lvwLogicalCheck");
					Steps.Click(f, "btnSaveCSV");
				})
				.FileName(csv).Answer(DialogResult.OK)
				.On("frmCheckAttr", f => Steps.Click(f, "btnClose"))
				.On("frmMain", f => typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(Steps.Field<MapCtrl>(f, "MapCtrl1"), new object[] { new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0) })));
			Assert.Equal(new[] { "101-2|路線価線|J1|路線価線が状況類似地域外にあります。" }, listed);
			Assert.Contains("路線価線|確認が必要な路線価線があります。|", logical);
			Assert.Equal(new[] { "対象地域,J1", "番号,種類,状況類似番号,詳細情報", "101-2,路線価線,J1,路線価線が状況類似地域外にあります。" },
				File.ReadAllLines(csv, System.Text.Encoding.GetEncoding("shift-jis")));
		}

		/// <summary>状況類似地域属性設定: the area list in check mode checks the area chosen in it.</summary>
		[Fact]
		public void AreaListInCheckModeChecksTheChosenArea()
		{
			City("DELETE FROM M_ROSEN WHERE EL = '14-G00000002';");
			string status = null;
			env.Run(s => s.On("frmMain", f => Steps.Menu(f, "mnuCheckConsiList"))
				.On("frmListJko", f => Steps.Click(f, "btnCheckAttr"))
				.On("frmCheckAttr", f => { status = Steps.Get<StatusBar>(f, "stbExplain").Text; f.Close(); })
				.On("frmListJko", f => Steps.Click(f, "BtnClose")));
			Assert.EndsWith("チェックしている状況類似番号：J1", status);
		}

		/// <summary>状況類似地域指定 puts the areas' layer, not a stale one, into edit mode as the check starts.</summary>
		[Fact]
		public void AreaCheckEditsTheAreaLayer()
		{
			int edited = -1, expected = 0;
			env.Run(s => s.On("frmMain", f =>
			{
				Steps.Menu(f, "mnuCheckConsiArea");
				Rsn009::Rsn.CRsnCommon cmn = Steps.Field<Rsn009::Rsn.CRsnCommon>(f, "m_RsnCommon");
				edited = Steps.Field<int>(Steps.Field<MapCtrl>(f, "MapCtrl1"), "m_EditLayer");
				expected = cmn.GetLayerNo(Rsn009::Rsn.DataKind.Rij, cmn.EditCityCode);
			}));
			Assert.Equal(16, expected);
			Assert.Equal(expected, edited);
		}

		/// <summary>
		/// 状況類似地域指定 ended by a right click before any check window has shown lets go of the picks: 時点修正率表示
		/// of the route then draws its rates without an area check of the route.
		/// </summary>
		[Fact]
		public void AreaCheckEndedBeforeItsWindowLeavesLaterPicksAlone()
		{
			string[] drawn = null;
			Steps run = env.Run(s => s.On("frmMain", f =>
			{
				Steps.Menu(f, "mnuCheckConsiArea");
				RsnEnv.ClickMap(f, 1000, 1000, MouseButtons.Right);
				Pick("mnuAtriJitenRsn", 1500, 1500)(f);
				drawn = RateTexts(Steps.Field<MapCtrl>(f, "MapCtrl1"));
			}));
			Assert.DoesNotContain("属性チェックは編集対象市区町村以外では使用できません。", run.Messages);
			Assert.Equal(new[] { "時点修正率1: 1.05(R5.1.1)", "時点修正率2: 0.98(R5.7.1)" }, drawn);
		}

		/// <summary>
		/// バラツキ率・スラズレ率: a route (100,000), a lot (90,000) and an inheritance-tax route (300) picked in turn give
		/// the ratios to the first as 10.
		/// </summary>
		[Fact]
		public void PriceRatioOfThreePicks()
		{
			string[] ratios = null;
			env.Run(s => s.On("frmMain", f => Steps.Menu(f, "mnuAtriPrice"))
				.On("frmHirituSelect", f =>
				{
					foreach (var pick in new[] { new { B = "btnRsn", X = 1500, Y = 1500 }, new { B = "btnHjn", X = 1500, Y = 1300 }, new { B = "btnSzk", X = 1500, Y = 1200 } })
					{
						Steps.Click(f, pick.B);
						RsnEnv.ClickMap(f.Owner, pick.X, pick.Y);
					}
					ratios = new[] { "txt1", "txt2", "txt3", "lblCount" }.Select(n => Steps.Get<Control>(f, n).Text).ToArray();
					Steps.Click(f, "btnClose");
				}));
			Assert.Equal(new[] { "10", "9", "0.03", "図形選択 3/3回目" }, ratios);
		}

		/// <summary>
		/// 距離計測・面積計測: two clicks 6" of longitude apart near the equator measure about 185 m; three clicks measure
		/// the triangle's area (half of 185 m x 185 m); both to 1 %, a pixel of the map. Each ends with the double click on
		/// its last point (press, release, press, double click, release), which keeps the result and leaves no measuring
		/// line on the map.
		/// </summary>
		[Fact]
		public void DistanceAndAreaAreMeasured()
		{
			var shown = new System.Collections.Generic.List<double>();
			var measuring = new System.Collections.Generic.List<bool>();
			Action<Form, string, int[]> measure = (f, menu, pts) =>
			{
				Steps.Menu(f, menu);
				for (int i = 0; i < pts.Length; i += 2) RsnEnv.ClickMap(f, pts[i], pts[i + 1]);
				RsnEnv.Mouse(f, "OnMouseDown", MouseButtons.Left, pts[pts.Length - 2], pts[pts.Length - 1], 2);
				RsnEnv.Mouse(f, "OnMouseDoubleClick", MouseButtons.Left, pts[pts.Length - 2], pts[pts.Length - 1], 2);
				RsnEnv.Mouse(f, "OnMouseUp", MouseButtons.Left, pts[pts.Length - 2], pts[pts.Length - 1], 2);
			};
			Action<Form> read = f =>
			{
				shown.Add(double.Parse(Steps.Get<TextBox>(f, "txtResult1").Text));
				MapCtrl map = Steps.Field<MapCtrl>(f.Owner, "MapCtrl1");
				f.Close();
				measuring.Add(map.DuringCalc);
			};
			env.Run(s => s.On("frmMain", f => measure(f, "mnuOptCalDistance", new[] { 1200, 1500, 1800, 1500 }))
				.On("frmCalc", read)
				.On("frmMain", f => measure(f, "mnuOptCalArea", new[] { 1200, 1500, 1800, 1500, 1800, 2100 }))
				.On("frmCalc", read));
			Assert.InRange(shown[0], 183, 187);
			Assert.InRange(shown[1], 16950, 17300);
			Assert.Equal(new[] { false, false }, measuring);
		}

		/// <summary>
		/// 面積計測 started while a 距離計測 window is still open: closing the first window leaves the second one open, and
		/// the second then closes.
		/// </summary>
		[Fact]
		public void CalcWindowStartedAgainOutlivesTheFirst()
		{
			bool open = false;
			env.Run(s => s.On("frmMain", f =>
			{
				Func<Form> last = () => Application.OpenForms.Cast<Form>().Last(w => w.GetType().Name == "frmCalc");
				Steps.Menu(f, "mnuOptCalDistance");
				Form first = last();
				Steps.Menu(f, "mnuOptCalArea");
				Form second = last();
				first.Close();
				open = !second.IsDisposed && second.Visible;
				second.Close();
			}));
			Assert.True(open);
		}

		/// <summary>
		/// 画面内印刷 previews and prints the map in view, and 管内分割印刷 cuts the city into sheets, previews the sheet chosen
		/// and prints the two sheets ticked, after the warnings on the sheet count and the portrait paper (with no printer, the
		/// preview shows the page and the pages a printer prints go to %TEMP%/AmPrint1.png, AmPrint2.png, ...); the map
		/// draws the status area again when the printing ends.
		/// </summary>
		[Fact]
		public void MapIsPrintedWholeAndInSheets()
		{
			string png = Path.Combine(Path.GetTempPath(), "AmPrint1.png"), png2 = Path.Combine(Path.GetTempPath(), "AmPrint2.png");
			bool[] printed = new bool[3];
			var previews = new System.Collections.Generic.List<bool>();
			int sheets = 0;
			bool area = false, onSheet = false;
			File.Delete(png);
			File.Delete(png2);
			Action<Form> preview = f => { previews.Add(f.Controls.OfType<PictureBox>().Single().Image != null); f.Close(); };
			env.Run(s => s.On("frmMain", f => Steps.Menu(f, "mnuPrintDisp"))
				.On("frmPrint", f =>
				{
					Steps.Click(f, "btnPrint");
					printed[0] = File.Exists(png);
					File.Delete(png);
					Steps.Click(f, "btnPreview");
				})
				.On("Form", preview)
				.On("frmPrint", f => f.Close())
				.On("frmMain", f => Steps.Menu(f, "mnuPrintSep"))
				.On("frmPrintEx", f => { Steps.Get<ComboBox>(f, "cboZoom").Text = "500"; Steps.Click(f, "btnCut"); })
				.Answer(DialogResult.Yes)
				.On("frmPrintEx", f =>
				{
					CheckedListBox list = Steps.Get<CheckedListBox>(f, "CutKuwariListBox");
					sheets = list.Items.Count;
					// the sheets cover the city (MAP_VIEW's TOP is its smallest Y, as the installer writes it): area J1 lies on one
					onSheet = Steps.Field<Rsn009::Rsn.CRsnPrinter>(f, "m_cPrin").m_CutItems.Cast<CAMObject>()
						.Any(a => a.Rect.Left <= 1100 && 1100 <= a.Rect.Right && a.Rect.Bottom <= 1500 && 1500 <= a.Rect.Top);
					list.SetItemChecked(0, true);
					list.SetItemChecked(1, true);
					Steps.Get<RadioButton>(f, "rdoSelect").Checked = true;
					Steps.Click(f, "btnPrev");
				})
				.Answer(DialogResult.Yes)
				.On("Form", preview)
				.On("frmPrintEx", f => Steps.Click(f, "btnPrint"))
				.Answer(DialogResult.Yes).Answer(DialogResult.Yes)
				.On("frmPrintEx", f => { printed[1] = File.Exists(png); printed[2] = File.Exists(png2); Steps.Click(f, "btnClose"); })
				.On("frmMain", f =>
				{
					// the map still draws area J1 (its red border at (1100,1500))
					MapCtrl map = Steps.Field<MapCtrl>(f, "MapCtrl1");
					map.SetWindowRect(new CIRect(1000, 2000, 2000, 1000));
					using (Bitmap b = RsnEnv.Picture(map))
					{
						int x, y;
						map.MapXYToPixel(1100, 1500, out x, out y);
						area = Enumerable.Range(x - 2, 5).Any(px => b.GetPixel(px, y).R > 200 && b.GetPixel(px, y).G < 100);
					}
				}));
			Assert.Equal(new[] { true, true, true }, printed);
			Assert.True(area, "area J1 is no longer drawn");
			Assert.Equal(new[] { true, true }, previews);
			Assert.True(sheets > 1);
			Assert.True(onSheet, "the sheets miss the city");
		}

		/// <summary>
		/// 標準宅地メモ価格 on the install CD's user layer and city database (tests/p006/makecd.sh), after 画面内印刷 (which,
		/// as colouring and figure input do, leaves the map's database writes off): a memo price of lot H101 is imported
		/// for the edit city (placed on the map at the lot, 選定区分 4 所在図), listed, shown on the map, exported to text
		/// (with the point's place), and the city's memo prices and points deleted.
		/// </summary>
		[Fact]
		public void MemoPricesAreImportedShownExportedAndDeleted()
		{
			// The program keeps its memo store beside the exe: start it afresh (RsnEnv.Run drops the run's singleton).
			string memo = Path.Combine(RsnEnv.App, "HYOJN_MEMO");
			if (Directory.Exists(memo)) Directory.Delete(memo, true);
			System.Text.Encoding sjis = System.Text.Encoding.GetEncoding("shift-jis");
			string import = Path.Combine(env.Root, "memo.txt"), export = Path.Combine(env.Root, "out.txt"), cd = RsnEnv.Cd(Path.Combine(env.Root, "cd"));
			File.Copy(Path.Combine(cd, "ATTMDB", "13", "13ULayer.MDB"), ULayer, true);
			File.Copy(Path.Combine(cd, "ATTMDB", "13", "13101.mdb"), env.City, true);
			File.WriteAllLines(import, new[] {
				string.Join(",", Enumerable.Range(1, 43).Select(i => "項目" + i)),
				"13101,1,H101,101-1,住宅,1,91000,90000" + new string(',', 33) + "2,4," }, sjis);
			int[] rows = new int[2];
			bool drawn = false;
			Steps run = env.Run(s => s.On("frmMain", f => Steps.Menu(f, "mnuPrintDisp")).On("frmPrint", f => f.Close())
				.On("frmMain", f => Steps.Menu(f, "mnuMemoView"))
				.On("frmMemoMain", f => Steps.Click(f, "btnImport"))
				.FileName(import).Answer(DialogResult.OK)
				.On("frmMemoMain", f =>
				{
					rows[0] = ((System.Data.DataTable)Steps.Get<DataGrid>(f, "grdMemo").DataSource).Rows.Count;
					Steps.Get<CheckBox>(f, "chkDisp").Checked = true;
					// the map draws the memo point (a red dot) at lot H101 (1700,1500)
					MapCtrl map = Steps.Field<MapCtrl>(f.Owner, "MapCtrl1");
					using (Bitmap b = RsnEnv.Picture(map))
					{
						int x, y;
						map.MapXYToPixel(1700, 1500, out x, out y);
						drawn = b.GetPixel(x, y).R > 200 && b.GetPixel(x, y).G < 100;
					}
					Steps.Click(f, "btnExport");
				})
				.FileName(export).Answer(DialogResult.OK)
				.On("frmMemoMain", f => Steps.Click(f, "btnDelete")).Answer(DialogResult.Yes)
				.On("frmMemoMain", f =>
				{
					rows[1] = Steps.Get<DataGrid>(f, "grdMemo").DataSource == null ? 0 : -1;
					f.Close();
				}));
			string[] lines = File.ReadAllLines(export, sjis);
			Assert.Equal("インポート処理が終了しました。", run.Messages[0]);
			Assert.Equal(new[] { 1, 0 }, rows);
			Assert.Equal(2, lines.Length);
			Assert.True(drawn, "the memo point is not drawn");
			// the memo point placed at lot H101 (17", 15")
			Assert.StartsWith("13101,1,H101,101-1,住宅,1,91000,90000,", lines[1].Replace("\"", ""));
			Assert.EndsWith(",0.00.17.000,0.00.15.000", lines[1]);
			Assert.Equal("0|0", RsnEnv.Sql(Path.Combine(memo, "HYOJN.mdb"), "SELECT (SELECT COUNT(*) FROM HYOJN_MEMO), (SELECT COUNT(*) FROM GROUP35);"));
		}
	}
}
