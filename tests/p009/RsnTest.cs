extern alias Rsn009;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests.p009
{
	/// <summary>
	/// The jobs of Rsn.exe (start, 設定, data in/out, map view), each run from Main on the data RsnEnv makes.
	/// </summary>
	[Collection("StartupPath")]
	public class RsnTest : IDisposable
	{
		readonly RsnEnv env = new RsnEnv();

		public void Dispose()
		{
			env.Dispose();
		}

		string Rsnk(string sql) { return RsnEnv.Sql(env.Rsnk, sql); }
		string City(string sql) { return RsnEnv.Sql(env.City, sql); }

		/// <summary>
		/// Route figures in the user layer: 14-G00000001 of the edit city (the line (1200,1500)-(1800,1500) and its label, the
		/// route number 101-1, as the program writes it) and 14-G00000002 of 中央区 (a line (1200,1300)-(1800,1300)).
		/// </summary>
		void Routes()
		{
			RsnEnv.Sql(Path.Combine(env.Root, "AttMdb2601", "13", "13ULayer.mdb"), @"
INSERT INTO GROUP14 VALUES (1, 0, 1200, 1580, 1800, 1500, 13101, ''), (2, 0, 1200, 1300, 1800, 1300, 13102, '');
INSERT INTO GROUP14_EL VALUES (1, 1, 1, 0, 0, 13101), (1, 5, 1, 0, 0, 13101), (2, 1, 2, 0, 0, 13102);
INSERT INTO LINE14 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, PTCOUNT, PENCOLOR, NPENSTYLE, NPENWIDTH, FLGDRAW)
	VALUES (1200, 1500, 1800, 1500, 1, 2, 255, 0, 1, 13101), (1200, 1300, 1800, 1300, 2, 2, 255, 0, 1, 13102);
INSERT INTO LINE14_PT (CODE, SUBCODE, PTX0, PTY0, PTX1, PTY1) VALUES (1, 0, 1200, 1500, 1800, 1500), (2, 0, 1200, 1300, 1800, 1300);
INSERT INTO TEXT14 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, FORECOLOR, BACKCOLOR, PTX3, PTY3, NSIZE, STRFONTNAME, STRTEXT, FLGDRAW)
	VALUES (1400, 1580, 1600, 1540, 1, 0, -1, 1400, 1580, 40, 'MS UI Gothic', '101-1', 13101);");
		}

		/// <summary>What the main window's map draws of the two routes (at 1:1000, where labels show).</summary>
		static string Drawn(Form main)
		{
			ActiveMap.Map.MapObject.MapCtrl map = Steps.Field<ActiveMap.Map.MapObject.MapCtrl>(main, "MapCtrl1");
			map.MapScale = 1000;
			return RsnEnv.Drawn(map, "14-G00000001") + " / " + RsnEnv.Drawn(map, "14-G00000002");
		}

		/// <summary>
		/// Start: RsnK.MDB upgraded (MAP_PATH), password, no edit city yet so the city is chosen (frmSelectMap), the
		/// cache built and the main window opened on that city's data group; 終了 ends the program.
		/// </summary>
		[Fact]
		public void StartChoosesTheEditCityAndOpensTheMainWindow()
		{
			Rsnk("UPDATE MAP_VIEW2601 SET 編集地区 = 0;");
			string title = null;
			env.Run(s => s
				.On("frmSelectMap", f => { Steps.Get<ComboBox>(f, "cboCity").SelectedValue = "13101"; Steps.Click(f, "btnOK"); })
				.On("frmMain", f => title = f.Text));
			Assert.Equal("シミュレーションプログラム テストデータ", title);
			Assert.Equal("13101", Rsnk("SELECT CODE FROM MAP_VIEW2601 WHERE 編集地区;"));
			Assert.Equal("2003", Rsnk("SELECT Identity FROM MAP_PATH;"));
		}

		[Fact]
		public void WrongPasswordEndsWithoutTheMainWindow()
		{
			using (Steps s = new Steps())
			{
				s.On("frmPassWord", f => { Steps.Get<TextBox>(f, "txtPassWord").Text = "PW"; Steps.Click(f, "btnOK"); })
					.Answer(DialogResult.OK)
					.On("frmPassWord", f => Steps.Click(f, "btnCancel"));
				typeof(Rsn009::Rsn.UIForm.frmStart).GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null);
				Assert.True(s.Done);
				Assert.Equal(new[] { "パスワードが違います。" }, s.Messages);
				Assert.DoesNotContain("frmMain", s.Windows);
			}
		}

		/// <summary>
		/// 表示内容の設定: a new password, route labels 番号と価格, 中央区 shown as another city; OK writes S_PassWord,
		/// S_環境設定 and MAP_VIEW2601, and the map draws the edit city's route with its number and price (千円) instead
		/// of the price alone, and 中央区's route, hidden before.
		/// </summary>
		[Fact]
		public void SetDispWritesPasswordDisplayAndCities()
		{
			Routes();
			string before = null, after = null;
			env.Run(s => s.On("frmMain", f => { before = Drawn(f); Steps.Menu(f, "mnuSetDisp"); })
				.On("frmSetDisp", f =>
				{
					Steps.Get<TextBox>(f, "txtPassword1").Text = "new";
					Steps.Get<TextBox>(f, "txtPassword2").Text = "new";
					Steps.Get<RadioButton>(f, "rdoRsnNumPrice").Checked = true;
					ListBox off = Steps.Get<ListBox>(f, "lstCityEtcOff");
					off.SelectedIndex = off.Items.Count - 1;
					Steps.Click(f, "btnCityEtcOff");
					Steps.Click(f, "btnOK");
				})
				.On("frmMain", f => after = Drawn(f)));
			Assert.Equal("new", Rsnk("SELECT PassWord FROM S_PassWord;"));
			Assert.Equal("-1", Rsnk("SELECT DispRsnNoKakaku FROM S_環境設定;"));
			Assert.Equal("13102", Rsnk("SELECT CODE FROM MAP_VIEW2601 WHERE 表示地区;"));
			Assert.Equal("CULine|100 / ", before);
			Assert.Equal("CULine|101-1/100 / CULine", after);
		}

		/// <summary>
		/// 表示内容の設定, 路線価調査基準日: a date changed in the grid is written for the edit city only; 中央区's row
		/// holding the same date keeps it.
		/// </summary>
		[Fact]
		public void SetDispWritesTheSurveyDateOfTheEditCityOnly()
		{
			City("UPDATE S_InvDay SET InvDay = '2023/1/1' WHERE InvDay = 'R5.1.1'; INSERT INTO S_InvDay VALUES ('13102', '2023/1/1', '', '');");
			env.RunMenu("mnuSetDisp", s => s.On("frmSetDisp", f =>
			{
				DataGrid grid = Steps.Field<DataGrid>(Steps.Field<object>(f, "uDays1"), "grdInvDay");
				((System.Data.DataView)grid.DataSource)[0].Row[0] = "2023/2/1";
				Steps.Click(f, "btnOK");
			}));
			Assert.Equal("13101|2023/2/1\n13102|2023/1/1", City("SELECT CODE, InvDay FROM S_InvDay WHERE InvDay LIKE '2023%' ORDER BY CODE;"));
		}

		/// <summary>データ基準日選択: the 固定資産税 date chosen is written to S_データ基準日 for the edit city.</summary>
		[Fact]
		public void SelectNendoWritesTheChosenDate()
		{
			env.RunMenu("mnuSetDate", s => s.On("frmSelectNendo", f =>
			{
				Steps.Get<ListBox>(f, "lstRsn").SelectedItem = "R5.1.1";
				Steps.Click(f, "btnSet");
			}));
			Assert.Equal("13101|R5.1.1|R6.1.1", Rsnk("SELECT CODE, 固定資産税, 地価公示 FROM S_データ基準日;"));
		}

		/// <summary>
		/// 表示切り替え: unticking 標準宅地 and 路線価線 stores DispHjn and DispRsn off and the route leaves the map; ticking
		/// 路線価線 again brings it back.
		/// </summary>
		[Fact]
		public void SelectLayerStoresTheTicks()
		{
			Routes();
			string stored = null, hidden = null, shown = null;
			Action<Form, bool, string[]> tick = (f, on, names) =>
			{
				CheckedListBox layers = Steps.Get<CheckedListBox>(f, "lstLayer");
				foreach (string name in names) layers.SetItemChecked(layers.FindStringExact(name), on);
				Steps.Click(f, "btnSet");
			};
			env.Run(s => s.On("frmMain", f => Steps.Menu(f, "mnuSetLayer"))
				.On("frmSelectLayer", f => tick(f, false, new[] { "標準宅地", "路線価線" }))
				.On("frmMain", f =>
				{
					stored = Rsnk("SELECT DispHjn, DispRsn FROM S_環境設定;");
					hidden = Drawn(f);
					Steps.Menu(f, "mnuSetLayer");
				})
				.On("frmSelectLayer", f => tick(f, true, new[] { "路線価線" }))
				.On("frmMain", f => shown = Drawn(f)));
			Assert.Equal("0|0", stored);
			Assert.Equal(" / ", hidden);
			Assert.Equal("CULine|100 / ", shown);
		}

		/// <summary>凡例表示: the legend shows the price unit the settings choose.</summary>
		[Fact]
		public void LegendShowsThePriceUnit()
		{
			string unit = null;
			env.RunMenu("mnuSetHanrei", s => s.On("frmDispSample", f => { unit = Steps.Get<Label>(f, "lblRsnTani2").Text; f.Close(); }));
			Assert.Equal("千円", unit);
		}

		/// <summary>市区町村情報: name, counts and survey dates of the edit city.</summary>
		[Fact]
		public void CityInfoShowsTheEditCity()
		{
			string[] shown = null;
			env.RunMenu("mnuSetCityInfo", s => s.On("frmAttAza", f =>
			{
				shown = new[] { "txtAzaname", "txtRsnCnt", "txtSozokDay", "txtInvDay" }.Select(n => Steps.Get<TextBox>(f, n).Text).ToArray();
				Steps.Click(f, "btnClose");
			}));
			Assert.Equal(new[] { "東京都 千代田区", "2", "R6.1.1", "R5.1.1" }, shown);
		}

		/// <summary>格差率計算方式設定: method C, 2 digits, 切り上げ are stored as one row.</summary>
		[Fact]
		public void CalGapStoresTheMethod()
		{
			env.RunMenu("mnuSetKakusa", s => s.On("frmSetCalGap", f =>
			{
				Steps.Get<RadioButton>(f, "rdoCalcC").Checked = true;
				Steps.Get<TextBox>(f, "txtSyosuu").Text = "2";
				Steps.Get<RadioButton>(f, "rdoSyosuu3").Checked = true;
				Steps.Click(f, "btnSet");
			}));
			Assert.Equal("3|2|3", City("SELECT * FROM S_格差率計算方式;"));
		}

		/// <summary>時点修正率設定: a period changed in the current year's row is written after the confirmation.</summary>
		[Fact]
		public void RlnTableWritesTheChangedPeriod()
		{
			env.RunMenu("mnuSetJiten", s => s.On("frmSetRlnTable", f =>
			{
				((System.Data.DataView)Steps.Get<DataGrid>(f, "grdCurrent").DataSource).Table.Rows[0]["期間2"] = "R6.8.1";
				Steps.Click(f, "btnUpdateSyusei");
			}).Answer(DialogResult.Yes).Answer(DialogResult.OK));
			Assert.Equal("R5.7.1\nR6.8.1", City("SELECT 期間2 FROM R_SYUUSEIRITU ORDER BY CODE;"));
		}

		/// <summary>端数処理: 千円 and 四捨五入 are stored and read back by the next start.</summary>
		[Fact]
		public void FractionIsStoredAndReadBack()
		{
			env.RunMenu("mnuSetHasuu", s => s.On("frmSetKakakuFraction", f =>
			{
				Steps.Get<RadioButton>(f, "rdoF1000").Checked = true;
				Steps.Get<RadioButton>(f, "rdoRoundOff").Checked = true;
				Steps.Click(f, "btnOK");
			}));
			Assert.Equal("2|1", City("SELECT * FROM S_路線価格端数処理;"));
			bool thousand = false;
			env.RunMenu("mnuSetHasuu", s => s.On("frmSetKakakuFraction", f => { thousand = Steps.Get<RadioButton>(f, "rdoF1000").Checked; f.Close(); }));
			Assert.True(thousand);
		}

		/// <summary>
		/// 路線価データ出力 to csv (the header names the survey periods, one line per route), then 路線価データ読込 of that file:
		/// after the overwrite question the route whose price was changed in the file takes it, an unknown number is logged
		/// with its line, and the closing message counts both.
		/// </summary>
		[Fact]
		public void RouteExportThenImport()
		{
			string file = Path.Combine(env.Root, "rsn.csv");
			System.Text.Encoding sjis = System.Text.Encoding.GetEncoding("shift-jis");
			string[] lines = null;
			Steps run = env.Run(s => s.On("frmMain", f => Steps.Menu(f, "mnuSetDataRsnOut")).FileName(file).Answer(DialogResult.OK)
				.On("frmMain", f =>
				{
					lines = File.ReadAllLines(file, sjis);
					File.WriteAllLines(file, new[] { lines[0], lines[1].Replace(",100000,", ",110000,"), "999" + lines[2].Substring(5) }, sjis);
					Steps.Menu(f, "mnuSetDataRsnRead");
				}).FileName(file).Answer(DialogResult.Yes).Answer(DialogResult.OK));
			Assert.Equal(new[] { "101-1,,1,主要な街路,100000,405,普通住宅,,,,,,,,J1", "101-2,,2,その他の街路,120000,405,普通住宅,,,,,,,,J1" }, lines.Skip(1));
			Assert.EndsWith(",時点修正率(R7.1.1),時点修正価格(R7.1.1),状況類似地域番号", lines[0]);
			string done = run.Messages.Single(m => m.Contains("更新件数"));
			Assert.Contains("更新件数:1 エラー件数:1", done);
			string log = done.Substring(done.IndexOf("ログ保存先:") + 6);
			Assert.Contains("3行目 路線価番号が一致しません。番号:999", File.ReadAllText(log, System.Text.Encoding.GetEncoding("shift-jis")));
			Assert.Equal("110000|120000", City("SELECT group_concat(路線価格, '|') FROM (SELECT 路線価格 FROM M_ROSEN ORDER BY 路線番号);"));
		}

		/// <summary>
		/// データ設定 (路線価): a new reference database is made from User.mdb under User/13/, registered for the edit city
		/// and data group, and shown once ticked.
		/// </summary>
		[Fact]
		public void ViewDataSetRegistersANewReferenceDatabase()
		{
			env.RunMenu("mnuSetDataRsnSet", s => s.On("frmViewDataSet", f =>
			{
				Steps.Get<TextBox>(f, "txtTitle").Text = "前年度";
				Steps.Click(f, "btnNew");
				((System.Data.DataTable)Steps.Get<DataGrid>(f, "dgData").DataSource).Rows[0]["FLG"] = true;
				Steps.Click(f, "btnOK");
			}));
			string[] row = Rsnk("SELECT タイトル, 種類, FLG, 市区町村コード, 年度, パス FROM AttMdbView;").Split('|');
			Assert.Equal(new[] { "前年度", "1", "-1", "13101", "2601" }, row.Take(5));
			Assert.Equal(Path.Combine(RsnEnv.App, "User", "13"), Path.GetDirectoryName(row[5]));
			Assert.Equal("0", RsnEnv.Sql(row[5], "SELECT COUNT(*) FROM M_ROSEN;"));
			File.Delete(row[5]);
		}

		/// <summary>
		/// CDからデータ設定: the disc (SETUP.DAT, ATTMDB/13/13101.mdb) is checked, and its routes and its lot go into a new
		/// reference database each (also when both are made within one second), matched to the local figures by number.
		/// </summary>
		[Fact]
		public void CdDataSetImportsTheDiscRoutes()
		{
			string cd = Path.Combine(env.Root, "cd");
			Directory.CreateDirectory(Path.Combine(cd, "ATTMDB", "13"));
			File.WriteAllText(Path.Combine(cd, "SETUP.DAT"), "");
			string disc = Path.Combine(cd, "ATTMDB", "13", "13101.mdb");
			File.Copy(env.City, disc);
			RsnEnv.Sql(disc, "UPDATE M_ROSEN SET EL = NULL, 路線価格 = 路線価格 + 5000; INSERT INTO M_HYOJN (標準宅地番号, 価格) VALUES ('H1', 90000);");
			string check = null;
			env.RunMenu("mnuSetDataCD", s => s.On("frmViewCdDataSet", f =>
			{
				Steps.Get<TextBox>(f, "txtPath").Text = cd;
				Steps.Click(f, "btnCheck");
				check = Steps.Get<Label>(f, "lblKakunin").Text;
				Steps.Get<TextBox>(f, "txtTitle").Text = "CD";
				// at the turn of a second, so that both databases are made within one (the import waits 500 ms between)
				while (DateTime.Now.Millisecond > 10) System.Threading.Thread.Sleep(1);
				Steps.Click(f, "btnInport");
			}).Answer(DialogResult.OK).On("frmViewCdDataSet", f => f.Close()));
			Assert.Equal("路線価線,標準宅地属性データを読み込みますか？", check);
			string[] row = Rsnk("SELECT タイトル, 種類, パス FROM AttMdbView ORDER BY 種類;").Split('|', '\n');
			Assert.Equal(new[] { "CD", "1" }, row.Take(2));
			Assert.Equal("14-G00000001|105000\n14-G00000002|125000", RsnEnv.Sql(row[2], "SELECT EL, 路線価格 FROM M_ROSEN ORDER BY EL;"));
			Assert.Equal("DELL|90000", RsnEnv.Sql(row[5], "SELECT EL, 価格 FROM M_HYOJN;"));
			File.Delete(row[2]);
			File.Delete(row[5]);
		}

		/// <summary>
		/// 価格形成要因: a matrix factor file of folder 1 (街路条件) is read into the list M_要因コード and its own table
		/// 001要因コード, then written out again from them.
		/// </summary>
		[Fact]
		public void FactorIsReadAndWrittenBack()
		{
			string root = Path.Combine(RsnEnv.App, "価格形成要因");
			if (Directory.Exists(root)) Directory.Delete(root, true);
			string file = Path.Combine(root, "1", "幅員.TXT");
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			System.Text.Encoding sjis = System.Text.Encoding.GetEncoding("shift-jis");
			File.WriteAllLines(file, new[] { "01\t街路条件\t幅員\t01\tマトリクス", "4m未満\t1\t0.95", "4m以上\t1.05\t1" }, sjis);
			try
			{
				env.RunMenu("mnuSetDataYoin", s => s.On("frmYouinIO", f =>
				{
					Steps.Get<CheckBox>(f, "chkFactor").Checked = true;
					Steps.Get<ListBox>(f, "lstGairo").SelectedIndex = 0;
					Steps.Click(f, "btnSelectedRead");
				}).Answer(DialogResult.Yes).Answer(DialogResult.OK).On("frmYouinIO", f =>
				{
					File.Delete(file);
					Steps.Get<RadioButton>(f, "rdoOut").Checked = true;
					Steps.Get<CheckBox>(f, "chkFactor").Checked = true;
					Steps.Get<ListBox>(f, "lstGairo").SelectedIndex = 0;
					Steps.Click(f, "btnSelectedRead");
				}).Answer(DialogResult.Yes).Answer(DialogResult.OK).On("frmYouinIO", f => Steps.Click(f, "btnFinish")));
				Assert.Equal("001|幅員|01|街路条件", City("SELECT * FROM M_要因コード;"));
				Assert.Equal("02|4m以上|1.05|1.0|0.0", City("SELECT コード, 項目, \"01\", \"02\", \"03\" FROM [001要因コード] WHERE コード = '02';"));
				string[] lines = File.ReadAllLines(file, sjis);
				Assert.Equal("01\t街路条件\t幅員\t01\tマトリックス型(項目)", lines[0]);
				Assert.StartsWith("4m未満\t1.000000\t0.950000\t0.000000\t", lines[1]);
				Assert.Equal(3, lines.Length);
			}
			finally
			{
				Directory.Delete(root, true);
			}
		}

		/// <summary>
		/// 価格形成要因: a continuous factor file read again over its stored table (上書き はい) whose detail row lacks
		/// fields is logged as an error, and the table keeps the rows read before.
		/// </summary>
		[Fact]
		public void FactorOverwriteThatFailsKeepsTheStoredRows()
		{
			string root = Path.Combine(RsnEnv.App, "価格形成要因");
			if (Directory.Exists(root)) Directory.Delete(root, true);
			string file = Path.Combine(root, "1", "距離.TXT");
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			System.Text.Encoding sjis = System.Text.Encoding.GetEncoding("shift-jis");
			string head = "01\t街路条件\t距離\t03\t連続量";
			File.WriteAllLines(file, new[] { head, "0\t100\t1\t1", "100\t\t0.9\t0.9" }, sjis);
			Action<Form> read = f =>
			{
				Steps.Get<CheckBox>(f, "chkFactor").Checked = true;
				Steps.Get<ListBox>(f, "lstGairo").SelectedIndex = 0;
				Steps.Click(f, "btnSelectedRead");
			};
			try
			{
				env.RunMenu("mnuSetDataYoin", s => s.On("frmYouinIO", read).Answer(DialogResult.Yes).Answer(DialogResult.OK)
					.On("frmYouinIO", f => { File.WriteAllLines(file, new[] { head, "0\t100" }, sjis); read(f); })
					.Answer(DialogResult.Yes).On("frmMessageBox", f => Steps.Click(f, "btnYes")).Answer(DialogResult.No)
					.On("frmYouinIO", f => Steps.Click(f, "btnFinish")));
				Assert.Equal("0.0|100.0|1.0|1.0\n100.0||0.9|0.9", City("SELECT * FROM [001要因計算];"));
			}
			finally
			{
				Directory.Delete(root, true);
			}
		}

		/// <summary>The main map's scale and centre, "scale@x,y".</summary>
		static string View(Form main)
		{
			ActiveMap.Map.MapObject.MapCtrl map = Steps.Field<ActiveMap.Map.MapObject.MapCtrl>(main, "MapCtrl1");
			return map.MapScale + "@" + map.GetCenterXY().X + "," + map.GetCenterXY().Y;
		}

		/// <summary>Presses a button of the main window's tool bar (its field name).</summary>
		static void Tool(Form main, string button)
		{
			main.GetType().GetMethod("tbrMain_ButtonClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(main, new object[] { null, new ToolBarButtonClickEventArgs(Steps.Field<ToolBarButton>(main, button)) });
		}

		/// <summary>Left button pressed at one map point and released at another (a click when they are the same).</summary>
		static void Drag(ActiveMap.Map.MapObject.MapCtrl map, int x1, int y1, int x2, int y2)
		{
			int[] p = new int[4];
			map.MapXYToPixel(x1, y1, out p[0], out p[1]);
			map.MapXYToPixel(x2, y2, out p[2], out p[3]);
			foreach (var ev in new[] { Tuple.Create("OnMouseMove", MouseButtons.None, 0), Tuple.Create("OnMouseDown", MouseButtons.Left, 0),
				Tuple.Create("OnMouseMove", MouseButtons.Left, 2), Tuple.Create("OnMouseUp", MouseButtons.Left, 2) })
				typeof(Control).GetMethod(ev.Item1, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(map, new object[] { new MouseEventArgs(ev.Item2, 1, p[ev.Item3], p[ev.Item3 + 1], 0) });
		}

		/// <summary>
		/// Map view: whole city, zoom ×2 and ½, the scale box, view undo, then jump to a clicked point, rectangle zoom and
		/// a click on the wide-area map.
		/// </summary>
		[Fact]
		public void MapViewZoomsMovesAndUndoes()
		{
			var views = new System.Collections.Generic.List<string>();
			env.Run(s => s.On("frmMain", f =>
			{
				var map = Steps.Field<ActiveMap.Map.MapObject.MapCtrl>(f, "MapCtrl1");
				Tool(f, "tbnCity"); views.Add(View(f));
				Steps.Menu(f, "mnuZoomIn"); views.Add(View(f));
				Steps.Menu(f, "mnuZoomOut"); Steps.Menu(f, "mnuZoomOut"); views.Add(View(f));
				ComboBox scale = Steps.Get<ComboBox>(f, "cboZoom");
				scale.SelectedIndex = scale.Items.IndexOf("1000"); views.Add(View(f) + " " + scale.Text);
				Tool(f, "tbnUndo"); views.Add(View(f));
				Tool(f, "tbnJump"); Drag(map, 1200, 1300, 1200, 1300); views.Add(View(f));
				Steps.Menu(f, "mnuZoomArea"); Drag(map, 1100, 1400, 1300, 1200); views.Add(View(f));
				Form sub = Application.OpenForms.Cast<Form>().First(w => w.GetType().Name == "frmSubMap");
				Drag(Steps.Field<ActiveMap.Map.MapObject.MapCtrl>(sub, "MapCtrl1"), 1700, 1600, 1700, 1600); views.Add(View(f));
				Form zoom = Application.OpenForms.Cast<Form>().First(w => w.GetType().Name == "frmZoom");
				HScrollBar bar = Steps.Get<HScrollBar>(zoom, "hsbZoom");
				bar.Value = 500;
				zoom.GetType().GetMethod("hsbZoom_Scroll", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(zoom, new object[] { bar, new ScrollEventArgs(ScrollEventType.EndScroll, 500) });
				views.Add(View(f).Split('@')[0] + " " + zoom.Text);
			}));
			Func<int, int> scale = i => int.Parse(views[i].Split('@')[0]);
			Assert.EndsWith("@1500,1500", views[0]);
			Assert.InRange(scale(1) * 2, scale(0) - 2, scale(0) + 2);
			Assert.InRange(scale(2), scale(0) * 2 - 4, scale(0) * 2 + 4);
			Assert.Equal("1000@1500,1500 1000", views[3]);
			Assert.Equal(views[2], views[4]);
			Func<int, int[]> centre = i => views[i].Split('@')[1].Split(',').Select(int.Parse).ToArray();
			Assert.Equal(scale(4), scale(5));
			foreach (var at in new[] { Tuple.Create(5, 1200, 1300), Tuple.Create(6, 1200, 1300), Tuple.Create(7, 1700, 1600) })
			{
				Assert.InRange(centre(at.Item1)[0], at.Item2 - 20, at.Item2 + 20);
				Assert.InRange(centre(at.Item1)[1], at.Item3 - 20, at.Item3 + 20);
			}
			Assert.InRange(scale(6), 100, 999);
			Assert.Equal("2000 拡大・縮小(1/2000)", views[8]);
		}
	}
}
