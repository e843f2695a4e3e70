/*
 * Builds a RsnK.MDB in the startup folder with three data groups (identities 2006, 2004, 2005
 * under titles A, B and C年度) whose files all lie in one temporary root. Each test starts
 * UnInstallAttr at its password window through Run, picks C年度 (identity 2005, folder AttMdb2005),
 * performs one uninstall job on Form1 and closes the program. The databases and folders are then
 * checked for what the job removed and what it kept. The constructor rebuilds the whole fixture
 * before every test, and Dispose removes it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tests.p010;
using UnInstallAttr;
using Xunit;

namespace Tests.p008
{
	/// <summary>
	/// The jobs of UnInstallAttr.exe, each run from the password window as Main runs it, on a RsnK.MDB beside the
	/// tests and three data groups (2004, 2005, 2006) the test makes; 2005 holds two Tokyo cities and one in Kanagawa.
	/// </summary>
	[Collection("StartupPath")]
	public class UnInstallAttrTest : IDisposable
	{
		/// <summary>
		/// The program reads RsnK.MDB and the layer version file from its startup folder, which is
		/// shared with the other classes of the collection.
		/// </summary>
		readonly string rsnk = Path.Combine(Application.StartupPath, "RsnK.MDB");
		readonly string ver = Path.Combine(Application.StartupPath, Form1.ULAYER_VER_FILE);
		/// <summary>
		/// Every group's RootPath points here, so the group folder resolves to root/AttMdb2005.
		/// </summary>
		readonly string root = Path.Combine(Path.GetTempPath(), "p008_" + Guid.NewGuid().ToString("N"));
		readonly string group;

		public UnInstallAttrTest()
		{
			group = Path.Combine(root, "AttMdb2005");
			// The file is deleted first so that Dialogs.Sql creates the tables on an empty
			// database instead of adding to an old one.
			File.Delete(rsnk);
			// AttMdbView and S_合併市区町村 hold rows of the group that name specific cities, and a city
			// uninstall must also drop the rows that refer to it.
			Dialogs.Sql(rsnk, string.Format(@"
CREATE TABLE S_PassWord(PassWord VARCHAR(50));
INSERT INTO S_PassWord VALUES('pw');
CREATE TABLE AttMdb(Title VARCHAR(50), RootPath VARCHAR(255), Identity VARCHAR(4), Date VARCHAR(8), BaseIdentity CHAR(255), DBVer CHAR(255), Map CHAR(4));
INSERT INTO AttMdb VALUES('A年度', '{0}', '2006', '', '', '', ''), ('B年度', '{0}', '2004', '', '', '', ''), ('C年度', '{0}', '2005', '', '', '', '');
CREATE TABLE AttMdbSort(AscDesc YESNO, How INTEGER);
INSERT INTO AttMdbSort VALUES(-1, 0);
CREATE TABLE AttMdbView(パス VARCHAR(255), 市区町村コード VARCHAR(5), 年度 VARCHAR(4));
INSERT INTO AttMdbView VALUES('{1}', '13101', '2005'), ('{2}', '14100', '2005');
CREATE TABLE S_合併市区町村(新市区町村コード VARCHAR(5), 旧市区町村コード VARCHAR(5), Identity VARCHAR(4));
INSERT INTO S_合併市区町村 VALUES('13101', '13999', '2005'), ('13102', '13998', '2005');
CREATE TABLE MAP_VIEW2005(CODE VARCHAR(5), 都道府県コード VARCHAR(2), 都道府県名 VARCHAR(8), 市区町村名 VARCHAR(24));
INSERT INTO MAP_VIEW2005 VALUES('13101', '13', '東京都', '千代田区'), ('13102', '13', '東京都', '中央区'), ('14100', '14', '神奈川県', '横浜市');",
				root, Path.Combine(group, "v13101.dat"), Path.Combine(group, "v14100.dat")));
			// Each city gets a prefecture folder (13 or 14), a city folder, a city database in the
			// prefecture folder and a v-file in the group folder.
			foreach (string code in new[] { "13101", "13102", "14100" })
			{
				string pref = Path.Combine(group, code.Substring(0, 2));
				Directory.CreateDirectory(Path.Combine(pref, code));
				File.WriteAllText(Path.Combine(pref, code + ".mdb"), "");
				File.WriteAllText(Path.Combine(group, "v" + code + ".dat"), "");
			}
			// The user layer of Tokyo (the shipped one): a background line and a standard-lot symbol of 13101, a line of 13102.
			string ulayer = Path.Combine(group, "13", "13ULayer.mdb");
			// 13ULayer.mdb is a copy of the shipped empty layer; FLGDRAW carries the city code, so
			// each figure can be traced to its city.
			File.Copy(Path.Combine(Tests.p009.RsnEnv.Bin, "ULayer.DAT"), ulayer);
			Dialogs.Sql(ulayer, @"INSERT INTO LINE10 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, PTCOUNT, FLGDRAW) VALUES (0, 10, 10, 0, 1, 2, 13101), (0, 10, 10, 0, 2, 2, 13102);
INSERT INTO LINE10_PT (CODE, SUBCODE) VALUES (1, 0), (1, 1), (2, 0);
INSERT INTO SYMBOL15 (RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, FLGDRAW) VALUES (0, 10, 10, 0, 3, 13101);");
			// Only the file's presence matters.
			File.WriteAllText(ver, "");
		}

		public void Dispose()
		{
			File.Delete(rsnk);
			File.Delete(ver);
			if (Directory.Exists(root)) Directory.Delete(root, true);
		}

		string Rsnk(string sql)
		{
			return Dialogs.Sql(rsnk, sql);
		}

		/// <summary>Starts the program at its password window (Application.Run(new PassForm()) as Main does), picks the
		/// data group by its title, runs the steps on Form1 and closes it (saying yes to the question).</summary>
		Dialogs Run(string title, Func<Dialogs, Dialogs> steps)
		{
			// Dialogs is disposed when Run returns, but the caller can still read its recorded
			// messages.
			using (Dialogs d = new Dialogs())
			{
				d.On("PassForm", f =>
				{
					ComboBox year = Dialogs.Get<ComboBox>(f, "cboYear");
					// FindStringExact picks the group by its title, not its identity, so "C年度"
					// selects 2005.
					year.SelectedIndex = year.FindStringExact(title);
					((PassForm)f).txtPassWord.Text = "pw";
					((PassForm)f).btnOK.PerformClick();
				});
				// Closing Form1 asks one question, and the appended Yes answers it after the
				// caller's steps.
				steps(d).On("Form1", f => Dialogs.Click(f, "btnClose")).Answer(DialogResult.Yes);
				Application.Run(new PassForm());
				// Failures collected while the forms run are reported together, joined line by
				// line.
				Assert.True(d.Failures.Count == 0, string.Join("\n", d.Failures));
				Assert.True(d.Done);
				return d;
			}
		}

		[Fact]
		public void PasswordAndYearPickTheChosenGroup()
		{
			string[] prefs = null;
			Run("C年度", d => d.On("Form1", f =>
			{
				// Each combo item is a DataRowView, so the prefecture name is read from its
				// column.
				prefs = Dialogs.Get<ComboBox>(f, "cmbAria1").Items.Cast<object>().Select(o => ((System.Data.DataRowView)o)["都道府県名"].ToString()).ToArray();
			}));
			// A correct pick leaves DBCommon pointing at the 2005 group and its MAP_VIEW table.
			Assert.Equal(group, DBCommon.AttMdbPath);
			Assert.Equal("MAP_VIEW2005", DBCommon.MapViewTBL);
			// Ordering by length (3 characters before 4) makes the check independent of the
			// combo's order.
			Assert.Equal(new[] { "東京都", "神奈川県" }, prefs.OrderBy(p => p.Length).ToArray());
		}

		[Fact]
		public void UninstallChosenCityAndRebuildTheCacheOnClose()
		{
			Dialogs ran = Run("C年度", d => d.On("Form1", f =>
			{
				// Choosing prefecture 13 fills listcity1 with its cities; index 0 is 13101.
				Dialogs.Get<ComboBox>(f, "cmbAria1").SelectedValue = "13";
				ListBox cities = Dialogs.Get<ListBox>(f, "listcity1");
				cities.SetSelected(0, true);
				Dialogs.Click(f, "btnUnInstall");
			}).Answer(DialogResult.Yes).Answer(DialogResult.OK));
			// group_concat over an ordered subquery gives a fixed order for the comparison.
			Assert.Equal("13102,14100", Rsnk("SELECT group_concat(CODE) FROM (SELECT CODE FROM MAP_VIEW2005 ORDER BY CODE);"));
			Assert.Equal("13102", Rsnk("SELECT group_concat(新市区町村コード) FROM S_合併市区町村;"));
			Assert.Equal("14100", Rsnk("SELECT group_concat(市区町村コード) FROM AttMdbView;"));
			Assert.False(File.Exists(Path.Combine(group, "13", "13101.mdb")));
			Assert.False(Directory.Exists(Path.Combine(group, "13", "13101")));
			Assert.False(File.Exists(Path.Combine(group, "v13101.dat")));
			Assert.True(File.Exists(Path.Combine(group, "13", "13102.mdb")));
			// Only the 13101 figures and points are removed: 13102's line and its single point
			// stay, and the symbol goes.
			Assert.Equal("13102|1|0", Dialogs.Sql(Path.Combine(group, "13", "13ULayer.mdb"), "SELECT (SELECT FLGDRAW FROM LINE10), (SELECT COUNT(*) FROM LINE10_PT), (SELECT COUNT(*) FROM SYMBOL15);"));
			// The cache of the layers that lost figures is rebuilt from what remains: the line of 13102, no symbol.
			string cache = Path.Combine(group, "13", "MapTemp");
			// One line in ULayer10.idx and none in ULayer15.idx match the figures left in each
			// layer.
			Assert.Equal(new[] { 1, 0 }, new[] { "ULayer10.idx", "ULayer15.idx" }.Select(n => File.ReadAllLines(Path.Combine(cache, n)).Length).ToArray());
			// The messages are the uninstall confirmation, the done notice and the close question,
			// in that order.
			Assert.Equal(new[] { "データアンインストールします。よろしいですか？\n ※データは完全に削除されます。", "アンインストールしました。", "システムを終了しますがよろしいですか？" }, ran.Messages);
		}

		[Fact]
		public void UninstallAWholePrefecture()
		{
			Run("C年度", d => d.On("Form1", f =>
			{
				Dialogs.Get<ComboBox>(f, "cmbAria1").SelectedValue = "13";
				// btnALLSelect selects every city of prefecture 13, so the whole prefecture folder
				// must go.
				Dialogs.Click(f, "btnALLSelect");
				Dialogs.Click(f, "btnUnInstall");
			}).Answer(DialogResult.Yes).Answer(DialogResult.OK));
			Assert.Equal("14100", Rsnk("SELECT group_concat(CODE) FROM MAP_VIEW2005;"));
			Assert.Equal("14100", Rsnk("SELECT group_concat(市区町村コード) FROM AttMdbView;"));
			// The prefecture folder goes with its cities, while Kanagawa's files remain.
			Assert.False(Directory.Exists(Path.Combine(group, "13")));
			Assert.True(File.Exists(Path.Combine(group, "14", "14100.mdb")));
		}

		[Fact]
		public void UninstallEverythingOfTheGroup()
		{
			// The whole-group uninstall needs no city choice: one confirmation and one done
			// notice.
			Run("C年度", d => d.On("Form1", f => Dialogs.Click(f, "btnAllUninstall")).Answer(DialogResult.Yes).Answer(DialogResult.OK));
			// RsnK.MDB here is SQLite, so the dropped MAP_VIEW2005 is checked in sqlite_master;
			// the other two groups stay in AttMdb.
			Assert.Equal("0|2004,2006|0|0", Rsnk("SELECT (SELECT COUNT(*) FROM sqlite_master WHERE name = 'MAP_VIEW2005'), (SELECT group_concat(Identity) FROM (SELECT Identity FROM AttMdb ORDER BY Identity)), (SELECT COUNT(*) FROM S_合併市区町村), (SELECT COUNT(*) FROM AttMdbView);"));
			Assert.False(Directory.Exists(group));
		}
	}
}
