/*
 * Runs the installer as its Main does, a back cover form then frmSetUp, against a temporary CD
 * folder, map and data folders and a ROSEN.INI in a temporary WINDIR. Each test scripts the forms
 * through a Dialogs object: On runs an action when the named form appears, and Folder and Answer
 * give the folder choices and message replies. The test then checks the databases and files the
 * installer wrote. The constructor copies the template databases into Application.StartupPath and
 * Dispose deletes them with the installer's output. Tests sharing that folder are kept in one
 * xUnit collection so they do not run in parallel.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RosenInstall;
using Tests.p010;
using Xunit;

namespace Tests.p006
{
	/// <summary>
	/// The jobs of RosenInstall.exe run from its start as Main runs it (back cover, then frmSetUp), on the CD folder
	/// tests/p006/makecd.sh makes. The application folder (ROSEN.INI [SET] Path) is Application.StartupPath, where the
	/// installer also looks for RsnK.MDB; the test puts it there with the templates, as they lie beside the exe in bin/.
	/// </summary>
	[Collection("StartupPath")]
	public class RosenInstallTest : IDisposable
	{
		/// <summary>
		/// Template files put beside the exe for each test and deleted again in Dispose.
		/// </summary>
		static readonly string[] Copied = { "RsnK.MDB", "MapInfoR.dat", "ULayer.DAT", "adjustment.mdb" };
		readonly string app = Application.StartupPath;
		/// <summary>
		/// xUnit makes one instance per test, so each test gets its own folder.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "p006_" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// windir holds the caller's WINDIR so Dispose can put it back.
		/// </summary>
		readonly string cd, map, data, windir = Environment.GetEnvironmentVariable("WINDIR");

		public RosenInstallTest()
		{
			cd = Path.Combine(dir, "cd");
			map = Path.Combine(dir, "map");
			data = Path.Combine(dir, "data");
			Directory.CreateDirectory(data);
			// The templates lie one folder above the test assembly's base directory.
			string bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
			foreach (string f in Copied)
				File.Copy(Path.Combine(bin, f), Path.Combine(app, f), true);
			Tests.p009.RsnEnv.Cd(cd);
			File.WriteAllText(Path.Combine(dir, "ROSEN.INI"), "[SET]\r\nPath=" + app + "\r\n[SETUP]\r\nPath=" + cd + "\r\n");
			// The installer reads ROSEN.INI, and writes ROSENMAP.INI, in the folder WINDIR names.
			Environment.SetEnvironmentVariable("WINDIR", dir);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("WINDIR", windir);
			// Files the installer leaves in the application folder.
			foreach (string f in new[] { "Install.log", "UlayerVer.dat", "RosenMapUnInstallKey.dat" })
				File.Delete(Path.Combine(app, f));
			foreach (string f in Copied)
				File.Delete(Path.Combine(app, f));
			Directory.Delete(dir, true);
		}

		static void Run(Dialogs d)
		{
			// Disposing d ends its scripting even when an assertion throws.
			using (d)
			{
				frmBackCover cover = new frmBackCover();
				cover.Show();
				// Returns when frmSetUp closes; only then can the script's outcome be checked.
				Application.Run(new frmSetUp(cover));
				// The failure text joins every message shown and every scripted step that failed.
				Assert.True(d.Done, string.Join("|", d.Messages) + string.Join("|", d.Failures));
			}
		}

		/// <summary>セットアップ of every city of the CD into map and data.</summary>
		Dialogs InstallAll()
		{
			Dialogs d = new Dialogs();
			// The two path buttons take the two Folder answers in order, map then data, as the
			// MAP_PATH and AttMdb rows checked later show.
			Run(d.On("frmSetUp", f =>
				{
					Dialogs.Click(f, "btnAllSelect");
					Dialogs.Click(f, "btnInstallPath");
					Dialogs.Click(f, "btnInstallDataPath");
					Dialogs.Click(f, "btnSetUp");
				})
				.Folder(map)
				.Folder(data)
				.Answer(DialogResult.Yes)
				.Answer(DialogResult.OK));
			return d;
		}

		[Fact]
		public void SetupInstallsTheSelectedCitiesFromTheCd()
		{
			Dialogs d = InstallAll();
			Assert.Equal("インストールが終了しました。", d.Messages[d.Messages.Count - 1]);

			string rsnk = Path.Combine(app, "RsnK.MDB");
			// AttMdb records the title, the data folder as root and the map identity 2601.
			Assert.Equal("テスト年度|" + data + "|2601", Dialogs.Sql(rsnk, "SELECT Title, RootPath, Map FROM AttMdb;"));
			Assert.Equal("2601|TestMap|" + map, Dialogs.Sql(rsnk, "SELECT * FROM MAP_PATH;"));
			Assert.Equal("13101|千代田区|100|100|200|200\n13102|中央区|200|100|300|200",
				Dialogs.Sql(rsnk, "SELECT CODE, 市区町村名, 登録範囲LEFT, 登録範囲TOP, 登録範囲RIGHT, 登録範囲BOTTOM FROM MAP_VIEW2601 ORDER BY CODE;"));
			Assert.Contains("Path=" + map, File.ReadAllText(Path.Combine(dir, "ROSENMAP.INI")));

			// the map: the cities' map information merged, their town data and map files
			string mapinfo = Path.Combine(map, "MAPINFOR.MDB");
			// Each of the four map sheet files is registered under map/TOPOGRA.
			Assert.Equal(string.Join("\n", new[] { "13101.MAP", "131011.MAP", "13102.MAP", "131021.MAP" }.Select(f => f + "|" + map + "/TOPOGRA")),
				Dialogs.Sql(mapinfo, "SELECT ファイル名, ファイルパス FROM 図 ORDER BY ファイル名;"));
			Assert.Equal("13101\n13102", Dialogs.Sql(mapinfo, "SELECT 都道府県市区町村コード FROM 市区町村範囲 ORDER BY 1;"));
			Assert.Equal("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + map + "/TOWN.MDB;Mode=Read", Dialogs.Sql(mapinfo, "SELECT 接続文字 FROM 接続情報;"));
			Assert.Equal("14|4|1000|1000|3000|2000\n15|4|1000|1000|3000|2000", Dialogs.Sql(mapinfo,
				"SELECT 種類, 図数, 登録地図範囲LEFT, 登録地図範囲TOP, 登録地図範囲RIGHT, 登録地図範囲BOTTOM FROM 地図種類 ORDER BY 種類;"));
			Assert.True(File.Exists(Path.Combine(map, "TOPOGRA", "131021.MAP")));
			string town = Path.Combine(map, "TOWN.MDB");
			Assert.Equal("101\n102", Dialogs.Sql(town, "SELECT 市区町村コード FROM 市区町村 ORDER BY 1;"));
			Assert.Equal("丸の内|一丁目|1011\n日本橋|一丁目|1021", Dialogs.Sql(town, "SELECT 大字名称, 字丁目名称, 字丁目.図番号 FROM 大字 JOIN 字丁目 USING (市区町村コード, 大字コード) ORDER BY 1;"));
			Assert.Equal("中央小学校|0000025000|000015000\n千代田小学校|0000013000|000017000\n東京駅|0000017000|000013000",
				Dialogs.Sql(town, "SELECT 目標物名称, 経度, 緯度 FROM 目標物 ORDER BY 1;"));
			// The temporary install folder is removed once the install ends.
			Assert.False(Directory.Exists(Path.Combine(map, "InstallTemp")));

			// the data: the user layer of the prefecture with both cities' figures, the cities' attribute databases
			string group = Path.Combine(data, "AttMdb2601", "13");
			string ulayer = Path.Combine(group, "13ULayer.mdb");
			// link codes follow on from the installed ones whichever city comes first, and stay joined:
			// lines and points, group elements, groups and the city's attribute rows
			Assert.Equal("1|2|3|4", Dialogs.Sql(ulayer, "SELECT group_concat(LINKCODE, '|') FROM (SELECT LINKCODE FROM LINE14 ORDER BY 1);"));
			foreach (string city in new[] { "13101", "13102" })
			{
				// FLGDRAW holds each line's city code, which separates the two cities' lines.
				string lines = Dialogs.Sql(ulayer, "SELECT group_concat(LINKCODE) FROM (SELECT LINKCODE FROM LINE14 WHERE FLGDRAW = " + city + " ORDER BY 1);");
				Assert.Equal(lines, Dialogs.Sql(ulayer, "SELECT group_concat(CODE) FROM (SELECT CODE FROM LINE14_PT WHERE CODE IN (" + lines + ") ORDER BY 1);"));
				Assert.Equal(lines, Dialogs.Sql(ulayer, "SELECT group_concat(CODE) FROM (SELECT CODE FROM GROUP14_EL WHERE TYPE = 1 AND CODE IN (" + lines + ") ORDER BY 1);"));
				string groups = Dialogs.Sql(ulayer, "SELECT group_concat(LINKCODE) FROM (SELECT g.LINKCODE FROM GROUP14 g JOIN GROUP14_EL e ON e.LINKCODE = g.LINKCODE WHERE e.TYPE = 1 AND e.CODE IN (" + lines + ") ORDER BY 1);");
				Assert.Equal(groups, Dialogs.Sql(Path.Combine(group, city + ".mdb"), "SELECT group_concat(LINKCODE) FROM (SELECT LINKCODE FROM M_ROSEN ORDER BY 1);"));
				// substr(EL, 5) drops the "14-G" prefix: '14-G00000002' gives '00000002', and 0 +
				// makes it 2, which must match the group's LINKCODE.
				Assert.Equal(groups, Dialogs.Sql(Path.Combine(group, city + ".mdb"), "SELECT group_concat(0 + substr(EL, 5)) FROM (SELECT EL FROM M_ROSEN WHERE EL LIKE '14-G%' ORDER BY 1);"));
			}
			// each lot's group holds its label, the lot number (the 時点修正率表示 of a lot reads its city from it)
			Assert.Equal("H101|H102", Dialogs.Sql(ulayer, "SELECT group_concat(STRTEXT, '|') FROM (SELECT t.STRTEXT FROM GROUP15_EL e JOIN TEXT15 t ON t.LINKCODE = e.CODE WHERE e.TYPE = 5 ORDER BY 1);"));
			Assert.Equal("29", Dialogs.Sql(ulayer, "SELECT COUNT(*) FROM ULAYER_MESH;"));
			// Install.log is written in Shift_JIS.
			Assert.Contains("●インストール作業完了", File.ReadAllText(Path.Combine(app, "Install.log"), System.Text.Encoding.GetEncoding("shift_jis")));
		}

		[Fact]
		public void MergedCityGetsNoExtentWhenOneOfItsOldCitiesHasNone()
		{
			// 13102 joins 13101, and neither the CD nor the application holds 13102's extent
			File.WriteAllBytes(Path.Combine(cd, "SETUP.DAT"), System.Text.Encoding.GetEncoding("shift_jis").GetBytes(
				"2601,テスト年度\r\n13,13101,東京都,千代田区,13101,千代田区,9,1,1,1\r\n13,13102,東京都,中央区,13101,千代田区,9,1,1,1\r\n"));
			Dialogs.Sql(Path.Combine(cd, "CITYRECT.MDB"), "DELETE FROM 市区町村範囲 WHERE 都道府県市区町村コード = 13102;");
			Dialogs.Sql(Path.Combine(cd, "13102", "MAPINFOR.MDB"), "DELETE FROM 市区町村範囲;");
			Dialogs d = InstallAll();
			Assert.Equal("インストールが終了しました。", d.Messages[d.Messages.Count - 1]);
			// No MAP_VIEW2601 row is written when one old city lacks an extent.
			Assert.Equal("0", Dialogs.Sql(Path.Combine(app, "RsnK.MDB"), "SELECT COUNT(*) FROM MAP_VIEW2601;"));
		}

		[Fact]
		public void MapSizesOfOtherMapsOnTheCdAreNotCopiedAgain()
		{
			// the CD's MapSize.mdb also holds the sizes of map 2003, which the application already holds
			string rsnk = Path.Combine(app, "RsnK.MDB"), row = "INSERT INTO TOWNⅡ VALUES ('2003','13101',10,20);";
			Dialogs.Sql(Path.Combine(cd, "MapSize.mdb"), row);
			Dialogs.Sql(rsnk, "CREATE TABLE TOWNⅡ (Identity VARCHAR(4), 市区町村コード VARCHAR(5), DSPサイズ INTEGER, サイズ INTEGER);" + row);
			InstallAll();
			// The 2003 row appears once, with its size 20 unchanged; only the 2601 rows come from
			// the CD.
			Assert.Equal("2003|13101|20\n2601|13101|20\n2601|13102|30",
				Dialogs.Sql(rsnk, "SELECT Identity, 市区町村コード, サイズ FROM TOWNⅡ ORDER BY 1, 2;"));
		}

		[Fact]
		public void SelectAllClearAllFolderChoiceAndFreeSpace()
		{
			string other = Path.Combine(dir, "other");
			Directory.CreateDirectory(other);
			// A MAPINFOR.MDB makes "other" look like an existing map environment, so the installer
			// refuses it.
			File.WriteAllText(Path.Combine(other, "MAPINFOR.MDB"), "");
			ListBox list = null;
			bool[] states = new bool[2];
			int[] counts = new int[2];
			string path = null, refused = null, space = null;
			Dialogs d = new Dialogs();
			Run(d.On("frmSetUp", f =>
				{
					list = Dialogs.Get<ListBox>(f, "lbxInstallList");
					Dialogs.Click(f, "btnAllSelect");
					counts[0] = list.SelectedIndices.Count;
					states[0] = Dialogs.Get<Button>(f, "btnSetUp").Enabled;
					Dialogs.Click(f, "btnAllCancel");
					counts[1] = list.SelectedIndices.Count;
					states[1] = Dialogs.Get<Button>(f, "btnSetUp").Enabled;
					path = Dialogs.Get<TextBox>(f, "txtInstallPath").Text;
					Dialogs.Click(f, "btnInstallPath");
				})
				.Folder(other)
				.Answer(DialogResult.OK)
				.On("frmSetUp", f =>
				{
					// After the refusal the path box still holds the default, StartupPath/Map2601.
					refused = Dialogs.Get<TextBox>(f, "txtInstallPath").Text;
					Dialogs.Click(f, "btnInstallPath");
				})
				.Folder(map)
				.On("frmSetUp", f =>
				{
					path = Dialogs.Get<TextBox>(f, "txtInstallPath").Text;
					space = Dialogs.Get<Label>(f, "lblSpaceValue").Text;
					Dialogs.Click(f, "btnExit");
				}));
			Assert.Equal(new[] { "千代田区", "中央区" }, new[] { (string)list.Items[0], (string)list.Items[1] });
			Assert.Equal(new[] { 2, 0 }, counts);
			Assert.Equal(new[] { true, false }, states);
			Assert.Equal(Path.Combine(app, "Map2601"), refused);
			Assert.StartsWith("このフォルダには、既に年度が違う地図環境が存在します。", d.Messages[0]);
			Assert.Equal(map, path);
			// The shown free space is compared in MB, within 100 MB of the drive's, since free
			// space moves during the test.
			long free = new DriveInfo("/").AvailableFreeSpace / 1024 / 1024;
			Assert.Matches("^ +/：残り" + "[0-9]+MB$", space);
			// The trimmed text drops its four leading characters "/：残り": "/：残り1234MB" gives
			// "1234MB", then TrimEnd leaves "1234".
			Assert.InRange(long.Parse(space.Trim().Substring(4).TrimEnd('M', 'B')), free - 100, free + 100);
		}

		[Fact]
		public void MapUnInstallButtonStartsTheUnInstaller()
		{
			string key = Path.Combine(app, "RosenMapUnInstallKey.dat"), exe = Path.Combine(app, "RosenMapUnInstall.exe");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RosenMapUnInstall.exe"), exe, true);
			Dialogs d = new Dialogs();
			Run(d.On("frmSetUp", f => Dialogs.Click(f, "btnMapUnInstall")));
			// the uninstaller takes the key file the button leaves for it, then waits on its window
			Stopwatch w = Stopwatch.StartNew();
			// Polls every 200 ms for up to 60 s until the uninstaller has taken the key file.
			while (File.Exists(key) && w.Elapsed.TotalSeconds < 60)
				System.Threading.Thread.Sleep(200);
			int started = 0;
			foreach (Process p in Process.GetProcesses())
			{
				string cmd = "";
				// Processes that exit or cannot be read give no command line and are skipped.
				try { cmd = File.ReadAllText("/proc/" + p.Id + "/cmdline"); } catch (Exception) { }
				if (cmd.Contains(exe))
				{
					// Killing every match stops the waiting uninstaller; the count must be exactly
					// one launch.
					p.Kill();
					started++;
				}
			}
			File.Delete(exe);
			Assert.Equal(1, started);
			Assert.False(File.Exists(key));
		}
	}
}
