/*
 * Builds a map folder (MAPINFOR.MDB, TOWN.MDB, two .MAP files, MapTemp) and puts RsnK.MDB and an
 * empty key file in the startup folder. It then runs frmMapUnInstall in-process through a scripted
 * sequence of form steps and message-box answers. The sequence removes one chosen city, records
 * what is left, removes the whole map and exits. The constructor builds a fresh fixture for each
 * test, and Dispose clears the shared startup folder again. The StartupPath collection keeps xUnit
 * from running this class alongside others that write the same folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using RosenMapUnInstall;
using Tests.p010;
using Xunit;

namespace Tests.p007
{
	/// <summary>
	/// The map uninstall of RosenMapUnInstall.exe from its start form, as the installer leaves it: the key file and
	/// RsnK.MDB beside the program, a map of two cities (13101, 13102) registered in MAP_PATH.
	/// </summary>
	[Collection("StartupPath")]
	public class MapUnInstallTest : IDisposable
	{
		/// <summary>
		/// The program runs inside the test process, so it looks for RsnK.MDB and the key file
		/// beside the test runner.
		/// </summary>
		readonly string app = Application.StartupPath;
		/// <summary>
		/// A GUID-named folder per instance keeps one run's map files apart from any other run's.
		/// </summary>
		readonly string map = Path.Combine(Path.GetTempPath(), "p007_" + Guid.NewGuid().ToString("N"));
		readonly string rsnk, mapinfo, town;

		public MapUnInstallTest()
		{
			rsnk = Path.Combine(app, "RsnK.MDB");
			mapinfo = Path.Combine(map, "MAPINFOR.MDB");
			town = Path.Combine(map, "TOWN.MDB");
			Directory.CreateDirectory(Path.Combine(map, "MapTemp"));
			// The build puts its template databases one level above the test binaries.
			string bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
			// Overwrite is needed because RsnK.MDB sits in the shared startup folder and may be
			// left from another class; the map folder is always new, so MapInfoR.dat needs no
			// overwrite.
			File.Copy(Path.Combine(bin, "RsnK.MDB"), rsnk, true);
			File.Copy(Path.Combine(bin, "MapInfoR.dat"), mapinfo);
			// Only the file's existence matters; the whole-map uninstall must delete it.
			File.WriteAllText(Path.Combine(app, "RosenMapUnInstallKey.dat"), "");
			// The map is registered as identity 2601, and its two cities appear in both
			// MAP_VIEW2601 and InstTown, which the uninstall must prune.
			Dialogs.Sql(rsnk, @"CREATE TABLE MAP_PATH (Identity VARCHAR(4), Name VARCHAR(32), Path VARCHAR(255));
INSERT INTO MAP_PATH VALUES ('2601', 'TestMap', '" + map + @"');
INSERT INTO AttMdb (Title, RootPath, Identity, Map) VALUES ('t', '/x', '2601', '2601');
CREATE TABLE MAP_VIEW2601 (CODE VARCHAR(5), 市区町村名 VARCHAR(24));
INSERT INTO MAP_VIEW2601 VALUES ('13101', '千代田区'), ('13102', '中央区');
INSERT INTO InstTown VALUES (2601, 2601, '13101'), (2601, 2601, '13102');");
			// The two city extents join into 1000..3000 by 1000..2000, so removing 13101 must
			// refit 地図種類 to 2000|1000|3000|2000.
			Dialogs.Sql(mapinfo, @"INSERT INTO 接続情報 VALUES (1, 'TOWN', 'Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + town + @";Mode=Read');
INSERT INTO 市区町村範囲 VALUES (13101, 1000, 1000, 2000, 2000), (13102, 2000, 1000, 3000, 2000);
INSERT INTO 図 (ファイル名, ファイルパス, 種類, 住所区分1, 左上図郭座標X, 左上図郭座標Y, 左下図郭座標X, 左下図郭座標Y, 右上図郭座標X, 右上図郭座標Y, 右下図郭座標X, 右下図郭座標Y)
 VALUES ('a.MAP', '" + map + "', 1, '13101', 1000, 1000, 1000, 2000, 2000, 1000, 2000, 2000), ('b.MAP', '" + map + @"', 1, '13102', 2000, 1000, 2000, 2000, 3000, 1000, 3000, 2000);
INSERT INTO 地図種類 (種類, 登録地図範囲LEFT) VALUES (1, 1000);");
			// Each city's 代表図番号 (101, 102) matches its 図番号, so the rows that survive show which
			// city was removed.
			Dialogs.Sql(town, @"CREATE TABLE 行政界管理 (座標系 SMALLINT, 代表図番号 INTEGER, 代表属性番号 INTEGER);
CREATE TABLE 市区町村 (都道府県コード SMALLINT, 特別行政界コード SMALLINT, 市区町村コード SMALLINT, 図番号 INTEGER, 図内属性番号 INTEGER, 座標系 SMALLINT);
CREATE TABLE 大字 AS SELECT * FROM 市区町村; CREATE TABLE 字丁目 AS SELECT * FROM 市区町村; CREATE TABLE 街区 AS SELECT * FROM 市区町村;
CREATE TABLE 目標物 (拡張市区町村コード INTEGER); CREATE TABLE 特別行政界 (都道府県コード SMALLINT, 特別行政界コード SMALLINT);
CREATE TABLE 都道府県 (都道府県コード SMALLINT);
INSERT INTO 行政界管理 VALUES (9, 101, 1), (9, 102, 1);
INSERT INTO 市区町村 VALUES (13, 0, 101, 101, 1, 9), (13, 0, 102, 102, 1, 9);
INSERT INTO 都道府県 VALUES (13);");
			// The contents do not matter; the checks only test whether each file exists.
			File.WriteAllText(Path.Combine(map, "a.MAP"), "a");
			File.WriteAllText(Path.Combine(map, "b.MAP"), "b");
		}

		/// <summary>
		/// File.Delete does not throw on a missing file, so cleanup also works after a run that
		/// already removed these files.
		/// </summary>
		public void Dispose()
		{
			File.Delete(rsnk);
			File.Delete(Path.Combine(app, "RosenMapUnInstallKey.dat"));
			// After the whole-map uninstall the folder may already be gone.
			if (Directory.Exists(map)) Directory.Delete(map, true);
		}

		[Fact]
		public void RemovesTheChosenCitiesThenTheWholeMap()
		{
			// These are filled inside the form handlers and checked only after the message loop
			// has returned.
			string[] cities = null, selected = null;
			// The steps follow the order in which the windows appear: uninstall confirmation
			// (Yes), done notice (OK), and then the form again for the next step.
			using (Dialogs d = new Dialogs()
				.On("frmMapUnInstall", f =>
				{
					CheckedListBox list = Dialogs.Get<CheckedListBox>(f, "clbCity");
					// The list order follows MAP_VIEW2601, so item 0 is 13101.
					cities = new[] { list.GetItemText(list.Items[0]), list.GetItemText(list.Items[1]) };
					// Only 13101 is ticked, which leaves 13102 for the whole-map step.
					list.SetItemChecked(0, true);
					Dialogs.Click(f, "btnUnInstall");
				})
				.Answer(DialogResult.Yes)
				.Answer(DialogResult.OK)
				.On("frmMapUnInstall", f =>
				{
					// This snapshot is taken between the two uninstalls, so it shows the selective
					// result before the whole map goes.
					selected = new[] { File.Exists(Path.Combine(map, "a.MAP")).ToString(), Directory.Exists(Path.Combine(map, "MapTemp")).ToString(),
						Dialogs.Sql(mapinfo, "SELECT 都道府県市区町村コード FROM 市区町村範囲;"), Dialogs.Sql(mapinfo, "SELECT ファイル名 FROM 図;"),
						Dialogs.Sql(mapinfo, "SELECT 登録地図範囲LEFT, 登録地図範囲TOP, 登録地図範囲RIGHT, 登録地図範囲BOTTOM FROM 地図種類;"),
						Dialogs.Sql(town, "SELECT 市区町村コード FROM 市区町村;"), Dialogs.Sql(town, "SELECT 代表図番号 FROM 行政界管理;"),
						Dialogs.Sql(rsnk, "SELECT 市区町村コード FROM InstTown;") };
					// rdoAll turns the same button into a removal of the whole map.
					Dialogs.Get<RadioButton>(f, "rdoAll").Checked = true;
					Dialogs.Click(f, "btnUnInstall");
				})
				.Answer(DialogResult.Yes)
				.Answer(DialogResult.OK)
				.On("frmMapUnInstall", f => Dialogs.Click(f, "btnExit")))
			{
				// Application.Run blocks until btnExit closes the form; d.Done then confirms that
				// the scripted steps were used up.
				Application.Run(new frmMapUnInstall());
				Assert.True(d.Done);
			}
			Assert.Equal(new[] { "千代田区", "中央区" }, cities);
			// Select: the chosen city's extent, map file, town rows and InstTown row are gone, the map is refitted
			Assert.Equal(new[] { "False", "False", "13102", "b.MAP", "2000|1000|3000|2000", "102", "102", "13102" }, selected);
			// All: the whole map
			Assert.False(File.Exists(Path.Combine(app, "RosenMapUnInstallKey.dat")));
			// The whole-map uninstall removes the map's databases as well as its files.
			Assert.False(File.Exists(mapinfo));
			Assert.False(File.Exists(town));
			Assert.False(File.Exists(Path.Combine(map, "b.MAP")));
			// Both the MAP_PATH registration and every InstTown row of the map must be gone.
			Assert.Equal("0|0", Dialogs.Sql(rsnk, "SELECT (SELECT COUNT(*) FROM MAP_PATH), (SELECT COUNT(*) FROM InstTown);"));
		}
	}
}
