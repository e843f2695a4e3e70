/*
 * Drives AppCity end to end through its real windows. Each test copies a fresh RsnK.MDB into the
 * startup folder, builds a unique temp tree holding three city databases and a user layer for
 * prefecture 13, then runs the PassForm message loop. A Dialogs script answers each window and
 * message box in the order they appear. Run always enters the password first and closes Form1
 * last, and Merge fills the merge window in between. Results are read back with Dialogs.Sql, whose
 * rows come back as lines of pipe-separated columns. The tests share RsnK.MDB, StartupPath files
 * and DBCommon's static values, so the xUnit collection keeps them from running in parallel.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AppCity;
using Tests.p010;
using Xunit;

namespace Tests.p001
{
	/// <summary>
	/// The jobs of AppCity.exe, each run from the password window as Main runs it, on a RsnK.MDB beside the tests
	/// (the shipped one plus a data group 001 with three cities of prefecture 13) and city databases and a
	/// user layer the test makes.
	/// </summary>
	[Collection("StartupPath")]
	public class AppCityTest : IDisposable
	{
		/// <summary>
		/// Parent of the test base directory, which holds the shipped RsnK.MDB and ULayer.DAT that
		/// each test copies.
		/// </summary>
		static readonly string bin = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..");
		/// <summary>
		/// The app reads this file from its startup folder, so each test overwrites it and Dispose
		/// deletes it.
		/// </summary>
		readonly string rsnk = Path.Combine(Application.StartupPath, "RsnK.MDB");
		/// <summary>
		/// A new folder per test instance, so no test sees another's city databases.
		/// </summary>
		readonly string root = Path.Combine(Path.GetTempPath(), "p001_" + Guid.NewGuid().ToString("N"));
		readonly string pref;


		public AppCityTest()
		{
			// Prefecture 13 of data group 001, under the root folder that the AttMdb row below
			// points at.
			pref = Path.Combine(root, "AttMdb001", "13");
			Directory.CreateDirectory(pref);
			File.Copy(Path.Combine(bin, "RsnK.MDB"), rsnk, true);
			// The two overlapping ranges of 13101 (100,100,200,200) and 13102 (150,50,300,180) let
			// the merge test check their union, 100,50,300,200. 13999 in the Org table is a code
			// that already exists, and the 14100 row is an older merge that must survive.
			Dialogs.Sql(rsnk, "INSERT INTO S_PassWord VALUES('pw', NULL); INSERT INTO AttMdb VALUES('年度A', '" + root + @"', '001', '20200101', '2005', '', '');
CREATE TABLE MAP_VIEW001(CODE VARCHAR(5), 都道府県コード VARCHAR(2), 市区町村コード VARCHAR(3), 都道府県名 VARCHAR(8), 市区町村名 VARCHAR(24), 座標系 SMALLINT,
	登録範囲LEFT INTEGER, 登録範囲TOP INTEGER, 登録範囲RIGHT INTEGER, 登録範囲BOTTOM INTEGER);
INSERT INTO MAP_VIEW001 VALUES('13101', '13', '101', '東京都', '千代田区', 9, 100, 100, 200, 200), ('13102', '13', '102', '東京都', '中央区', 9, 150, 50, 300, 180),
	('13103', '13', '103', '東京都', '港区', 9, 0, 0, 10, 10), ('14101', '14', '101', '神奈川県', '川崎区', 9, 0, 0, 10, 10);
INSERT INTO S_都道府県市区町村Org VALUES('13999', '旧町'); INSERT INTO S_合併市区町村 VALUES('14100', '14101,14102', '001');");
			// The shipped user layer becomes prefecture 13's layer, and City then adds figures to
			// it.
			File.Copy(Path.Combine(bin, "ULayer.DAT"), Path.Combine(pref, "13ULayer.mdb"));
			// Link codes 1, 2 and 3 are the ones the merge later renumbers to 1001 and 1002.
			City("13101", 1, "R1");
			City("13102", 2, "R2");
			City("13103", 3, "R3");
		}

		public void Dispose()
		{
			File.Delete(rsnk);
			if (Directory.Exists(root)) Directory.Delete(root, true);
		}

		/// <summary>A city: its attribute database with one road price row and its figures in the user layer, all under one link code.</summary>
		void City(string code, int link, string rsn)
		{
			// Link 1 gives EL '14-G00000001', price 100000 and similar-area number 'J1' for both
			// the road price row and the similar-area row.
			Dialogs.Sql(Path.Combine(pref, code + ".mdb"), Tests.p009.RsnEnv.CitySchema + string.Format(@"
INSERT INTO M_ROSEN (CODE, EL, LINKCODE, 路線番号, 路線価格, 時点修正率1, 時点修正率2, 時点修正率3, 状況類似番号)
	VALUES('{0}', '14-G0000000{1}', {1}, '{2}', 100000, '0.9', '0.8', '0.7', 'J{1}');
INSERT INTO M_RUIJI (CODE, EL, LINKCODE, JkoNo, 用途地域, 主要街路路線番号, 時点修正率1, 時点修正率2, 時点修正率3)
	VALUES('{0}', '16-G0000000{1}', {1}, 'J{1}', '405', '{2}', '0.9', '0.8', '0.7');", code, link, rsn));
			// FLGDRAW takes the city code as a number and the label text is the route number, so
			// the asserts can tell which city each renumbered figure came from. The group elements
			// of type 1 and 5 both point at the link.
			Dialogs.Sql(Path.Combine(pref, "13ULayer.mdb"), string.Format(@"
INSERT INTO LINE14(LINKCODE, FLGDRAW) VALUES({1}, {0}); INSERT INTO LINE14_PT(CODE) VALUES({1});
INSERT INTO TEXT14(LINKCODE, FLGDRAW, STRTEXT, NSIZE, NORIENTATION, PTX2, PTY2) VALUES({1}, {0}, '{2}', 100, 125, 0, 0);
INSERT INTO GROUP14(LINKCODE) VALUES({1}); INSERT INTO GROUP14_EL(LINKCODE, TYPE, CODE) VALUES({1}, 1, {1}), ({1}, 5, {1});", code, link, rsn));
		}

		string Q(string file, string sql)
		{
			// Runs SQL against a database in the prefecture 13 folder.
			return Dialogs.Sql(Path.Combine(pref, file), sql);
		}

		/// <summary>Runs AppCity from its password window to the merge window, does the steps there, and closes it.</summary>
		Dialogs Run(Func<Dialogs, Dialogs> steps)
		{
			using (Dialogs d = new Dialogs())
			{
				// The password window is always the first one shown, so its handler is queued
				// first.
				d.On("PassForm", f => { ((PassForm)f).txtPassWord.Text = "pw"; ((PassForm)f).btnOK.PerformClick(); });
				// The caller's steps are queued before the closing of Form1, so they run on the
				// merge window before it is closed.
				steps(d).On("Form1", f => Dialogs.Click(f, "btnClose"));
				// Blocks until the app's last window closes, with the queued handlers firing as
				// each window appears.
				Application.Run(new PassForm());
				// If the script was not finished, the failure reports the startup folder and every
				// message box text that was shown.
				Assert.True(d.Done, Application.StartupPath + ": " + string.Join(" | ", d.Messages));
				return d;
			}
		}

		/// <summary>Adds the given cities (by list position) to the merge list and starts the merge with the new code and name.</summary>
		static Dialogs Merge(Dialogs d, string code, int[] cities, params string[] checks)
		{
			// Indexes are positions in listCity, where 0, 1, 2 are 13101, 13102 and 13103.
			return d.On("Form1", f =>
			{
				ListBox list = Dialogs.Get<ListBox>(f, "listCity");
				foreach (int i in cities) list.SetSelected(i, true);
				Dialogs.Click(f, "btnAdd");
				// The check boxes are ticked after the cities are added and before the merge
				// starts.
				foreach (string c in checks) Dialogs.Get<CheckBox>(f, c).Checked = true;
				Dialogs.Get<TextBox>(f, "txtNewCode").Text = code;
				Dialogs.Get<TextBox>(f, "txtNewName").Text = "新市";
				Dialogs.Click(f, "btnCombin");
			});
		}

		[Fact]
		public void PasswordOpensTheMergeWindowOnTheChosenGroup()
		{
			// The group comes from the single AttMdb row, whose path and identity '001' give both
			// values.
			Run(d => d.On("Form1", f =>
			{
				Assert.Equal(Path.Combine(root, "AttMdb001"), DBCommon.AttMdbPath);
				Assert.Equal("MAP_VIEW001", DBCommon.MapViewTBL);
			}));
		}

		[Fact]
		public void EmptyYearListIsReportedOnThePasswordWindow()
		{
			// With no year rows, OK shows one message, which is answered. The still-open password
			// window is then cancelled to end the loop.
			Dialogs.Sql(rsnk, "DELETE FROM AttMdb;");
			using (Dialogs d = new Dialogs()
				.On("PassForm", f => { ((PassForm)f).txtPassWord.Text = "pw"; ((PassForm)f).btnOK.PerformClick(); })
				.Answer(DialogResult.OK)
				.On("PassForm", f => Dialogs.Click(f, "btnCancel")))
			{
				Application.Run(new PassForm());
				Assert.True(d.Done, string.Join("\n", d.Failures));
				Assert.Equal(new[] { "年度が選択されていません。" }, d.Messages);
			}
		}

		[Fact]
		public void CitiesMoveBetweenTheLists()
		{
			string[] left = null, right = null;
			Run(d => d.On("Form1", f =>
			{
				ListBox city = Dialogs.Get<ListBox>(f, "listCity"), add = Dialogs.Get<ListBox>(f, "listAdd");
				// Moves 13101 and 13103 across. Index 1 of listAdd is then 13103, which goes back,
				// so listCity ends as 13102 and 13103.
				city.SetSelected(0, true);
				city.SetSelected(2, true);
				Dialogs.Click(f, "btnAdd");
				add.SetSelected(1, true);
				Dialogs.Click(f, "btnDel");
				left = city.Items.Cast<ListItem>().Select(i => i.DisplayMember).ToArray();
				right = add.Items.Cast<ListItem>().Select(i => i.DisplayMember).ToArray();
				Assert.Equal("13", DBCommon.AREACODE);
			}));
			Assert.Equal(new[] { "【13102】中央区", "【13103】港区" }, left);
			Assert.Equal(new[] { "【13101】千代田区" }, right);
		}

		[Fact]
		public void NewCodeMustBeFreeOrOneOfTheMergedCities()
		{
			// 13999 is rejected because the Org table holds it. 13103 exists but is not one of the
			// merged cities 13101 and 13102, which gives the second message.
			Dialogs d = Run(x => Merge(x, "13999", new[] { 0, 1 }).Answer(DialogResult.OK)
				.On("Form1", f => { Dialogs.Get<TextBox>(f, "txtNewCode").Text = "13103"; Dialogs.Click(f, "btnCombin"); }).Answer(DialogResult.OK));
			Assert.Equal(new[] { "入力された市区町村コードは既に存在します。", "入力された市区町村コードの市区町村が合併する市区町村に追加されていません。" }, d.Messages);
		}

		[Fact]
		public void MergeJoinsTheCitiesIntoTheNewCode()
		{
			// The merge test alone needs this file in the startup folder, and the finally block
			// removes it.
			File.WriteAllText(Path.Combine(Application.StartupPath, CCityCombin.ULAYER_VER_FILE), "");
			// the city list of the year tables before MAP_VIEW<Identity>, whose columns the merge information takes
			Dialogs.Sql(rsnk, "INSERT INTO MAP_VIEW (CODE, 都道府県コード, 市区町村コード, 都道府県名, 市区町村名, 座標系) VALUES('13103', '13', '103', '東京都', '港区', 9);");
			// Gives 13102's label half the size of 13101's (100), for the width check below.
			Q("13ULayer.mdb", "UPDATE TEXT14 SET NSIZE = 50 WHERE LINKCODE = 2;");
			try
			{
				// With both boxes ticked, the asserts below find route numbers prefixed by the old
				// city code and 13102.mdb deleted.
				Dialogs d = Run(x => Merge(x, "13101", new[] { 0, 1 }, "chkRsn", "chkOldDel").Answer(DialogResult.OK));
				Assert.Equal(new[] { "合併が終了しました。" }, d.Messages);
			}
			finally { File.Delete(Path.Combine(Application.StartupPath, CCityCombin.ULAYER_VER_FILE)); }
			// The rows of both cities are renumbered in list order to links 1001 and 1002, and EL
			// is rebuilt from the new link.
			Assert.Equal("13101|1001|14-G00001001|13101R1|J1\n13101|1002|14-G00001002|13102R2|J2", Q("13101.mdb", "SELECT CODE, LINKCODE, EL, 路線番号, 状況類似番号 FROM M_ROSEN ORDER BY LINKCODE;"));
			// The old table keeps the route numbers as they were before the prefix.
			Assert.Equal("1001|R1\n1002|R2", Q("13101.mdb", "SELECT LINKCODE, 路線番号 FROM M_ROSEN_OLD ORDER BY LINKCODE;"));
			Assert.Equal("13101,13102|13101|新市", Q("13101.mdb", "SELECT (SELECT group_concat(CODE) FROM (SELECT CODE FROM 合併List ORDER BY 1)), (SELECT group_concat(CODE) FROM 合併Info), (SELECT 市区町村名 FROM 合併Info);"));
			Assert.False(File.Exists(Path.Combine(pref, "13102.mdb")));
			// 13101 takes the new name and the union of both ranges, 13102's row is gone, and the
			// 13103 and prefecture 14 rows are unchanged.
			Assert.Equal("13101|新市|9|100|50|300|200\n13103|港区|9|0|0|10|10\n14101|川崎区|9|0|0|10|10",
				Dialogs.Sql(rsnk, "SELECT CODE, 市区町村名, 座標系, 登録範囲LEFT, 登録範囲TOP, 登録範囲RIGHT, 登録範囲BOTTOM FROM MAP_VIEW001 ORDER BY CODE;"));
			// The old codes may be stored in either order. The older 14100 row stays.
			Assert.Equal("13101|1|001\n14100|0|001", Dialogs.Sql(rsnk, "SELECT 新市区町村コード, 旧市区町村コード IN ('13101,13102', '13102,13101'), Identity FROM S_合併市区町村 ORDER BY 1;"));
			// 13103's figures keep link 3, while the merged cities' figures move to 1001 and 1002
			// with FLGDRAW set to 13101.
			Assert.Equal("3|13103|R3\n1001|13101|13101R1\n1002|13101|13102R2", Q("13ULayer.mdb", "SELECT LINKCODE, FLGDRAW, STRTEXT FROM TEXT14 ORDER BY 1;"));
			Assert.Equal("3|13103|3,3\n1001|13101|1001,1001\n1002|13101|1002,1002", Q("13ULayer.mdb",
				"SELECT LINKCODE, FLGDRAW, (SELECT group_concat(CODE) FROM GROUP14_EL e WHERE e.LINKCODE = l.LINKCODE) FROM LINE14 l JOIN LINE14_PT p ON p.CODE = l.LINKCODE ORDER BY 1;"));
			// The label with NORIENTATION 125 (12.5 degrees) is turned about its anchor PTX2/PTY2 (0, 0) at latitude 0.
			string[] pt = Q("13ULayer.mdb", "SELECT PTX1, PTY1 FROM TEXT14 WHERE LINKCODE = 1001;").Split('|');
			// y is negated before atan2 so that the measured angle can be compared with 12.5
			// degrees.
			Assert.InRange(Math.Atan2(-double.Parse(pt[1]), double.Parse(pt[0])) * 180 / Math.PI, 12, 13);
			// Each label is measured at its own size: 13102's, at half the size, is half as wide.
			string[] w = Q("13ULayer.mdb", "SELECT RCRIGHT - RCLEFT FROM TEXT14 WHERE LINKCODE IN (1001, 1002) ORDER BY LINKCODE;").Split('\n');
			Assert.InRange(double.Parse(w[1]) * 2 / double.Parse(w[0]), 0.9, 1.1);
			Assert.False(File.Exists(Path.Combine(pref, "bk_13ULayer.mdb")));
			Assert.True(Directory.Exists(Path.Combine(pref, "MapTemp")));
		}

		[Fact]
		public void SameNumbersStopTheMergeAndAreListed()
		{
			// 13104 gets link 4 but the same route number R1 as 13101, which is the conflict the
			// check must find.
			City("13104", 4, "R1");
			Dialogs.Sql(rsnk, "INSERT INTO MAP_VIEW001 VALUES('13104', '13', '104', '東京都', '新宿区', 9, 0, 0, 10, 10);");
			string[] lines = null;
			string kept = null;
			// once the number is changed, the merge is started again in the same session
			Dialogs d = Run(x => Merge(x, "13101", new[] { 0, 3 }).Answer(DialogResult.OK)
				.On("FormCheck", f => { lines = Dialogs.Get<ListBox>(f, "listCheck").Items.Cast<string>().ToArray(); f.Close(); })
				.On("Form1", f => { kept = Q("13101.mdb", "SELECT 路線番号 FROM M_ROSEN;"); Q("13104.mdb", "UPDATE M_ROSEN SET 路線番号 = 'R4';"); Dialogs.Click(f, "btnCombin"); })
				.Answer(DialogResult.OK));
			Assert.Equal(new[] { "番号の重複があるため合併はできません。", "合併が終了しました。" }, d.Messages);
			Assert.Equal(new[] { "【千代田区】と【新宿区】", "路線価線番号の重複番号", "R1" }, lines);
			Assert.Equal("R1", kept);
			Assert.Contains("合併成功", File.ReadAllText(Path.Combine(Application.StartupPath, "ERRLOG", "合併状態.Log"), System.Text.Encoding.GetEncoding("shift-jis")));
		}

		[Fact]
		public void TooLongPrefixedRouteNumberStopsTheMerge()
		{
			// 21 characters, which with the 5-character city code prefix is 26, over the 25-digit
			// limit.
			Q("13102.mdb", "UPDATE M_ROSEN SET 路線番号 = '123456789012345678901';");
			Dialogs d = Run(x => Merge(x, "13101", new[] { 0, 1 }, "chkRsn").Answer(DialogResult.OK));
			Assert.Equal(new[] { "合併に失敗しました。ERRLOGフォルダのログを確認してください。" }, d.Messages);
			Assert.Contains("25桁を超える路線価番号が存在します。(中央区:123456789012345678901)",
				File.ReadAllText(Path.Combine(Application.StartupPath, "ERRLOG", "AppError.log"), System.Text.Encoding.GetEncoding("shift-jis")));
			// 13101 keeps its unprefixed number, so nothing of the merge was written.
			Assert.Equal("R1", Q("13101.mdb", "SELECT 路線番号 FROM M_ROSEN;"));
		}

		[Fact]
		public void FailedNumberCheckStopsTheMerge()
		{
			// Without M_RUIJI the number check fails. The first of the two messages is not checked
			// here.
			Q("13102.mdb", "DROP TABLE M_RUIJI;");
			Dialogs d = Run(x => Merge(x, "13101", new[] { 0, 1 }).Answer(DialogResult.OK).Answer(DialogResult.OK));
			Assert.Equal(2, d.Messages.Count);
			Assert.Equal("合併に失敗しました。ERRLOGフォルダのログを確認してください。", d.Messages[1]);
			// the merge stops at the check, before its work copy is made
			Assert.False(File.Exists(Path.Combine(pref, "Dammy.mdb")));
			Assert.Contains("番号重複チェック失敗", File.ReadAllText(Path.Combine(Application.StartupPath, "ERRLOG", "合併状態.Log"), System.Text.Encoding.GetEncoding("shift-jis")));
		}

		[Theory]
		[InlineData("BITMAP32")]
		[InlineData("TEXT10")]
		public void FailedShapeStepStopsTheMergeAndKeepsTheUserLayer(string table)
		{
			// Dropping one user layer table makes the shape step fail, and the first message names
			// that table.
			Q("13ULayer.mdb", "DROP TABLE " + table + ";");
			string before = Q("13ULayer.mdb", "SELECT LINKCODE, FLGDRAW, STRTEXT FROM TEXT14 ORDER BY 1;");
			Dialogs d = Run(x => Merge(x, "13101", new[] { 0, 1 }).Answer(DialogResult.OK).Answer(DialogResult.OK));
			Assert.Equal(2, d.Messages.Count);
			Assert.Contains(table, d.Messages[0]);
			Assert.Equal("合併に失敗しました。ERRLOGフォルダのログを確認してください。", d.Messages[1]);
			Assert.Equal(before, Q("13ULayer.mdb", "SELECT LINKCODE, FLGDRAW, STRTEXT FROM TEXT14 ORDER BY 1;"));
		}

		/// <summary>Makes 13101 a merged city of 13101 and 13102 whose road price R1 was 90000 before the merge.</summary>
		void Merged()
		{
			// Gives 13101 the tables of a finished merge without running one, with an old table
			// that differs in number (A1) and price (90000).
			Q("13101.mdb", @"CREATE TABLE 合併Info(CODE VARCHAR(5)); CREATE TABLE 合併List(CODE VARCHAR(5), 市区町村名 VARCHAR(24));
INSERT INTO 合併List VALUES('13101', '千代田区'), ('13102', '中央区');
CREATE TABLE M_ROSEN_OLD AS SELECT * FROM M_ROSEN; UPDATE M_ROSEN_OLD SET 路線番号 = 'A1', 路線価格 = 90000;");
		}

		[Fact]
		public void MergedCitiesAreListed()
		{
			Merged();
			Run(d => d.On("Form1", f => Assert.Equal(new[] { "【13101】千代田区" },
				Dialogs.Get<ListBox>(f, "listAfter").Items.Cast<ListItem>().Select(i => i.DisplayMember))));
		}

		[Fact]
		public void ComparisonListIsExported()
		{
			Merged();
			string file = Path.Combine(root, "rsn.txt");
			// The export opens a save dialog, which Save answers, and OK closes the message that
			// follows.
			Run(d => d.On("Form1", f => { Dialogs.Get<ListBox>(f, "listAfter").SelectedIndex = 0; Dialogs.Click(f, "btnExport"); })
				.On("DialogForm", f => Save(f, file))
				.Answer(DialogResult.OK));
			// Each row pairs the current values of a route with its old ones, in Shift JIS.
			Assert.Equal(new[] { "路線価番号\t路線価(円/㎡)\t時点修正率1\t時点修正率2\t時点修正率3\t状況類似地域番号\t旧路線価番号\t旧路線価(円/㎡)\t旧時点修正率1\t旧時点修正率2\t旧時点修正率3\t旧状況類似地域番号",
				"R1\t100000\t0.9\t0.8\t0.7\tJ1\tA1\t90000\t0.9\t0.8\t0.7\tJ1" }, File.ReadAllLines(file, System.Text.Encoding.GetEncoding("shift-jis")));
		}

		/// <summary>Types the file name into the save dialog and presses its save button.</summary>
		static void Save(Form f, string file)
		{
			// The save dialog object is read from the form's private owner field, and FileDialog's
			// private file name box and save button are then reached through it.
			object sfd = f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
			Func<string, object> field = n => typeof(FileDialog).GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sfd);
			((ComboBox)field("fileNameComboBox")).Text = file;
			((Button)field("openSaveButton")).PerformClick();
		}

		[Fact]
		public void KindWithoutComparisonListExportsNothingAndKeepsTheFile()
		{
			Merged();
			string file = Path.Combine(root, "tika.txt");
			File.WriteAllText(file, "kept");
			bool exported = true;
			// ExportDialog is called directly for kind Tika, and Yes answers the message it shows.
			Run(d => d.On("Form1", f => exported = new CRsnCsv().ExportDialog("13101", CRsnCsv.DataKind.Tika, f))
				.On("DialogForm", f => Save(f, file))
				.Answer(DialogResult.Yes));
			Assert.False(exported);
			Assert.Equal("kept", File.ReadAllText(file));
		}

		[Fact]
		public void OriginalCitiesOfAMergedCityAreShown()
		{
			Merged();
			Run(d => d.On("Form1", f =>
			{
				Dialogs.Get<ListBox>(f, "listAfter").SelectedIndex = 0;
				// listOrg shows the 合併List rows of the selected merged city.
				Assert.Equal(new[] { "【13101】千代田区", "【13102】中央区" }, Dialogs.Get<ListBox>(f, "listOrg").Items.Cast<string>());
			}));
		}
	}
}
