/*
 * Runs the PellaTia program's group jobs through its real windows and checks the files and
 * RsnK.MDB rows they leave, read back with sqlite3. Each test instance rebuilds RsnK.MDB in the
 * startup folder from Schema and adds group 001 under a fresh temp root, and Dispose removes both.
 * Run queues a Dialogs script: the password first, then the test's own steps, then closing frmTop.
 * It runs PassForm's message loop and afterwards asserts that no step threw and every step was
 * used. The StartupPath collection keeps xUnit from running these tests in parallel with others
 * that share that folder's RsnK.MDB.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PellaTia;
using Xunit;

namespace Tests.p010
{
	/// <summary>
	/// The jobs of PellaTia.exe, each run from the password window as Main runs it, on a RsnK.MDB beside the tests
	/// and data-group folders the test makes.
	/// </summary>
	[Collection("StartupPath")]
	public class PellaTiaTest : IDisposable
	{
		/// <summary>
		/// RsnK.MDB lies beside the program in the one startup folder, so every test overwrites the
		/// same file.
		/// </summary>
		readonly string rsnk = Path.Combine(Application.StartupPath, "RsnK.MDB");
		/// <summary>
		/// A GUID in "N" form (32 hex digits) gives each test instance its own group root, so one
		/// test's folders never meet another's.
		/// </summary>
		readonly string root = Path.Combine(Path.GetTempPath(), "p010_" + Guid.NewGuid().ToString("N"));

		const string Schema = @"
CREATE TABLE S_PassWord(PassWord VARCHAR(50));
INSERT INTO S_PassWord VALUES('pw');
CREATE TABLE AttMdb(Title VARCHAR(50), RootPath VARCHAR(255), Identity VARCHAR(4) PRIMARY KEY, Date VARCHAR(8), BaseIdentity CHAR(255), DBVer CHAR(255), Map CHAR(4));
CREATE TABLE AttMdbSort(AscDesc YESNO, How INTEGER);
INSERT INTO AttMdbSort VALUES(-1, 0);
CREATE TABLE AttMdbView(タイトル VARCHAR(50), パス VARCHAR(255), 種類 VARCHAR(50), FLG YESNO, 市区町村コード VARCHAR(5), 年度 VARCHAR(4));
CREATE TABLE S_合併市区町村(新市区町村コード VARCHAR(5), 旧市区町村コード VARCHAR(5), Identity VARCHAR(4));
";
		/// <summary>
		/// The road, lot and region rows carry rates 0.9, 0.8 and 0.7 with prices worked from them,
		/// e.g. 100000 × 0.9 = 90000; the submission test checks that these are cleared in the new
		/// group and kept in the base group.
		/// </summary>
		static readonly string City = Tests.p009.RsnEnv.CitySchema + @"
INSERT INTO M_ROSEN (路線番号, 路線価格, 時点修正率FLG, 時点修正率1, 時点修正率2, 時点修正率3, 時点修正1価格, 時点修正2価格, 時点修正3価格)
	VALUES('R1', 100000, '1', '0.9', '0.8', '0.7', 90000, 80000, 70000);
INSERT INTO M_HYOJN (標準宅地番号, 価格, 時点修正率FLG, 時点修正率1, 時点修正率2, 時点修正率3, 時点修正1価格, 時点修正2価格, 時点修正3価格)
	VALUES('H1', 50000, '1', '0.9', '0.8', '0.7', 45000, 40000, 35000);
INSERT INTO M_RUIJI (JkoNo, 時点修正率FLG, 時点修正率1, 時点修正率2, 時点修正率3) VALUES('J1', '1', '0.9', '0.8', '0.7');
INSERT INTO S_InvDay (CODE, InvDay) VALUES('13101', '平成22年1月1日');
INSERT INTO R_SYUUSEIRITU VALUES('4', 'old', 'old', 'old', 1);
";

		public PellaTiaTest()
		{
			// sqlite3 would run the script against any file left over, and -bail turns the first
			// CREATE TABLE on an existing table into an exception, so the old file goes first.
			File.Delete(rsnk);
			Dialogs.Sql(rsnk, Schema);
			AddGroup("データA", "001", "20200101");
		}

		public void Dispose()
		{
			File.Delete(rsnk);
			if (Directory.Exists(root)) Directory.Delete(root, true);
		}

		/// <summary>A data group: its AttMdb row, MAP_VIEW table, merged-city row, listed file and city database.</summary>
		string AddGroup(string title, string id, string date)
		{
			// The city database sits at 13/13101.mdb, matching the prefecture code 13 and city
			// code 13101 in the MAP_VIEW row below.
			string group = Path.Combine(root, "AttMdb" + id);
			Directory.CreateDirectory(Path.Combine(group, "13"));
			Dialogs.Sql(Path.Combine(group, "13", "13101.mdb"), City);
			// The listed file's path goes into AttMdbView, so the delete and submission tests can
			// check or lock a file that belongs to one group.
			string listed = Path.Combine(group, "view" + id + ".dat");
			File.WriteAllText(listed, "x");
			// {2}, the identity, serves as the AttMdb key, BaseIdentity, the MAP_VIEW table suffix
			// and the AttMdbView year, which ties all of a group's rows to it.
			Dialogs.Sql(rsnk, string.Format(@"
INSERT INTO AttMdb VALUES('{0}', '{1}', '{2}', '{3}', '{2}', '', '2003');
CREATE TABLE MAP_VIEW{2}(CODE VARCHAR(5), 都道府県コード VARCHAR(2), 市区町村コード VARCHAR(3), 都道府県名 VARCHAR(8), 市区町村名 VARCHAR(24));
INSERT INTO MAP_VIEW{2} VALUES('13101', '13', '101', '東京都', '千代田区');
INSERT INTO S_合併市区町村 VALUES('13101', '13999', '{2}');
INSERT INTO AttMdbView VALUES('t', '{4}', 'k', 0, '13101', '{2}');", title, root, id, date, listed));
			return group;
		}

		string Rsnk(string sql)
		{
			return Dialogs.Sql(rsnk, sql);
		}

		/// <summary>Starts the program at its password window (Application.Run(new PassForm()) as Main does).</summary>
		Dialogs Run(Func<Dialogs, Dialogs> steps)
		{
			using (Dialogs d = new Dialogs())
			{
				// 'pw' is the one password that Schema stores.
				d.On("PassForm", f => { ((PassForm)f).txtPassWord.Text = "pw"; ((PassForm)f).btnOK.PerformClick(); });
				// Closing frmTop is queued after the test's own steps, so it can only run once
				// they have all been matched.
				steps(d).On("frmTop", f => Dialogs.Click(f, "btnClose"));
				Application.Run(new PassForm());
				// Failures is checked before Done, so a step that threw reports its exception text
				// instead of a bare false.
				Assert.True(d.Failures.Count == 0, string.Join("\n", d.Failures));
				// If a window never comes, its step stays queued and Dialogs closes the stuck
				// window after 20 idle seconds, so this assertion fails rather than hangs.
				Assert.True(d.Done);
				return d;
			}
		}

		[Fact]
		public void WrongPasswordKeepsTheMenuClosed()
		{
			using (Dialogs d = new Dialogs())
			{
				// 'PW' differs from the stored 'pw' only in case and is refused; OK dismisses the
				// message, and the password window returns with its text cleared. No frmTop step
				// is queued, because the menu must never open.
				d.On("PassForm", f => { ((PassForm)f).txtPassWord.Text = "PW"; ((PassForm)f).btnOK.PerformClick(); })
					.Answer(DialogResult.OK)
					.On("PassForm", f => { Assert.Equal("", ((PassForm)f).txtPassWord.Text); ((PassForm)f).btnCancel.PerformClick(); });
				Application.Run(new PassForm());
				Assert.True(d.Done);
				Assert.Equal(new[] { "入力されたパスワードが不正です。" }, d.Messages);
			}
		}

		[Fact]
		public void CopyMakesANewGroup()
		{
			// The folder must exist, because the folder step writes the path straight into the
			// dialog without browsing.
			string dest = Path.Combine(root, "bk");
			Directory.CreateDirectory(dest);
			Run(d => d.On("frmTop", f => Dialogs.Click(f, "btnCopy"))
				.On("frmMain", f => Dialogs.Click(f, "btnTitleList"))
				.On("frmTitleList", f => { Dialogs.Get<ListBox>(f, "lstTitle").SelectedIndex = 0; Dialogs.Click(f, "btnOK"); })
				.On("frmMain", f => { Dialogs.Get<RadioButton>(f, "rdoBkUp").Checked = true; Dialogs.Click(f, "btnSelectRootFolder"); })
				.Folder(dest)
				.On("frmMain", f => Dialogs.Click(f, "btnOpration"))
				.Answer(DialogResult.OK)
				.On("frmMain", f => Dialogs.Click(f, "btnExit")));
			Assert.True(File.Exists(Path.Combine(dest, "AttMdb002", "13", "13101.mdb")));
			Assert.True(File.Exists(Path.Combine(root, "AttMdb001", "13", "13101.mdb")));
			// The copy takes the next identity, 002, gets the title with 複製_1 added, and records
			// 001 as its BaseIdentity.
			Assert.Equal("データA複製_1|" + dest + "|001", Rsnk("SELECT Title, RootPath, BaseIdentity FROM AttMdb WHERE Identity = '002';"));
			Assert.Equal("13101", Rsnk("SELECT CODE FROM MAP_VIEW002;"));
			Assert.Equal("13999", Rsnk("SELECT 旧市区町村コード FROM S_合併市区町村 WHERE Identity = '002';"));
		}

		/// <summary>Moves group 001 to dest through 複写・移動 and leaves.</summary>
		void Move(string dest)
		{
			Run(d => d.On("frmTop", f => Dialogs.Click(f, "btnCopy"))
				.On("frmMain", f => Dialogs.Click(f, "btnTitleList"))
				.On("frmTitleList", f => { Dialogs.Get<ListBox>(f, "lstTitle").SelectedIndex = 0; Dialogs.Click(f, "btnOK"); })
				.On("frmMain", f => { Dialogs.Get<RadioButton>(f, "rdoMove").Checked = true; Dialogs.Click(f, "btnSelectRootFolder"); })
				.Folder(dest)
				.On("frmMain", f => Dialogs.Click(f, "btnOpration"))
				.Answer(DialogResult.Yes)
				.Answer(DialogResult.OK)
				.On("frmMain", f => Dialogs.Click(f, "btnExit")));
		}

		[Fact]
		public void MoveOverAnOldCopyChangesTheGroupFolder()
		{
			string dest = Path.Combine(root, "mv");
			// A stale copy holding the text "old" sits where the move lands; reading R1 from it
			// afterwards shows it was replaced by the real database.
			string old = Path.Combine(dest, "AttMdb001", "13", "13101.mdb");
			Directory.CreateDirectory(Path.GetDirectoryName(old));
			File.WriteAllText(old, "old");
			Move(dest);
			Assert.Equal("R1", Dialogs.Sql(old, "SELECT 路線番号 FROM M_ROSEN;"));
			Assert.False(Directory.Exists(Path.Combine(root, "AttMdb001")));
			Assert.Equal(dest, Rsnk("SELECT RootPath FROM AttMdb WHERE Identity = '001';"));
		}

		[Fact]
		public void MoveThatFailsKeepsTheGroup()
		{
			string dest = Path.Combine(root, "mv");
			// a folder of the city database's name in the old copy: that file cannot be moved
			Directory.CreateDirectory(Path.Combine(dest, "AttMdb001", "13", "13101.mdb"));
			Move(dest);
			Assert.Equal("R1", Dialogs.Sql(Path.Combine(root, "AttMdb001", "13", "13101.mdb"), "SELECT 路線番号 FROM M_ROSEN;"));
			Assert.Equal(root, Rsnk("SELECT RootPath FROM AttMdb WHERE Identity = '001';"));
		}

		[Fact]
		public void DeleteRemovesTheGroupAndItsData()
		{
			// Group 002 stays unchecked, so the test shows that only the checked group is removed.
			string keep = AddGroup("データB", "002", "20200202");
			Run(d => d.On("frmTop", f => Dialogs.Click(f, "btnDelete"))
				.On("frmEditEnv", f =>
				{
					CheckedListBox list = Dialogs.Get<CheckedListBox>(f, "clbEnv");
					int i = list.Items.IndexOf("データA");
					list.SetItemChecked(i, true);
					list.SelectedIndex = i;
					Dialogs.Click(f, "btnOK");
				})
				.Answer(DialogResult.Yes));
			Assert.Equal("002", Rsnk("SELECT Identity FROM AttMdb;"));
			// "0|0|1" means MAP_VIEW001 is gone, no merged-city row of 001 remains, and only group
			// 002's AttMdbView row is left.
			Assert.Equal("0|0|1", Rsnk("SELECT (SELECT COUNT(*) FROM sqlite_master WHERE name = 'MAP_VIEW001'), (SELECT COUNT(*) FROM S_合併市区町村 WHERE Identity = '001'), COUNT(*) FROM AttMdbView;"));
			Assert.False(Directory.Exists(Path.Combine(root, "AttMdb001")));
			Assert.True(File.Exists(Path.Combine(keep, "view002.dat")));
		}

		[Fact]
		public void RenameChangesTheTitle()
		{
			Run(d => d.On("frmTop", f => Dialogs.Click(f, "btnRename"))
				.On("frmRenameEnv", f =>
				{
					Dialogs.Get<ListView>(f, "lvwNewName").Items[0].Selected = true;
					TextBox txt = Dialogs.Get<TextBox>(f, "txtNew");
					// Focus enters the text box and then moves to OK before the click, as a user's
					// typing and clicking would.
					txt.Focus();
					txt.Text = "新しい名称";
					Dialogs.Get<Button>(f, "btnOK").Focus();
					Dialogs.Click(f, "btnOK");
				})
				.Answer(DialogResult.Yes));
			Assert.Equal("新しい名称", Rsnk("SELECT Title FROM AttMdb WHERE Identity = '001';"));
		}

		[Fact]
		public void SortOrderOrdersTheGroupLists()
		{
			// Against A's date 20200101, descending date order gives C (2021), A (2020), B (2019),
			// which is the order checked at the end.
			AddGroup("データB", "002", "20190101");
			AddGroup("データC", "003", "20210101");
			string[] shown = null;
			Run(d => d.On("frmTop", f => Dialogs.Click(f, "btnAsc"))
				.On("frmAsc", f =>
				{
					Dialogs.Get<RadioButton>(f, "rdoDate").Checked = true;
					Dialogs.Get<RadioButton>(f, "rdoDesc").Checked = true;
					Dialogs.Click(f, "btnOK");
				})
				.On("frmTop", f => Dialogs.Click(f, "btnDelete"))
				.On("frmEditEnv", f => { shown = Dialogs.Get<CheckedListBox>(f, "clbEnv").Items.Cast<string>().ToArray(); Dialogs.Click(f, "btnCancel"); }));
			// The row goes from its initial -1|0 to 0|1 once date and descending are chosen.
			Assert.Equal("0|1", Rsnk("SELECT AscDesc, How FROM AttMdbSort;"));
			Assert.Equal(new[] { "データC", "データA", "データB" }, shown);
		}

		[Fact]
		public void SubmissionGroupIsMadeFromTheBaseGroup()
		{
			string baseGroup = AddGroup("基準", "3201", "20200101");
			AddGroup("古い作業", "3202", "20200101");
			Run(d => d.On("frmTop", f => Dialogs.Click(f, "btnSubmit"))
				.Answer(DialogResult.Yes)
				.Answer(DialogResult.OK));
			string city = Path.Combine(root, "AttMdb3202", "13", "13101.mdb");
			// Group 3202, the old work group, is rebuilt from base 3201; sqlite3 joins columns
			// with '|', and the cleared fields print empty, as in "4|||".
			Assert.Equal("平成24年度評価センター提供用作業データ|3202", Rsnk("SELECT Title, BaseIdentity FROM AttMdb WHERE Identity = '3202';"));
			Assert.Equal("13101", Rsnk("SELECT CODE FROM MAP_VIEW3202;"));
			Assert.Equal("4|||", Dialogs.Sql(city, "SELECT 時点修正率FLG, 路線価格, 時点修正率1, 時点修正3価格 FROM M_ROSEN;"));
			Assert.Equal("平成23年1月1日", Dialogs.Sql(city, "SELECT InvDay FROM S_InvDay;"));
			Assert.Equal("H23.1.1～H23.7.1|0", Dialogs.Sql(city, "SELECT 期間１, FLG FROM R_SYUUSEIRITU WHERE CODE = '4';"));
			Assert.Equal("100000", Dialogs.Sql(Path.Combine(baseGroup, "13", "13101.mdb"), "SELECT 路線価格 FROM M_ROSEN;"));
		}

		[Fact]
		public void SubmissionThatCannotCopyAFileReportsTheFailure()
		{
			string baseGroup = AddGroup("基準", "3201", "20200101");
			Dialogs d;
			// FileShare.None keeps the base group's listed file locked for the whole run, so
			// copying it fails; only the failure message's OK is queued.
			using (File.Open(Path.Combine(baseGroup, "view3201.dat"), FileMode.Open, FileAccess.Read, FileShare.None))
				d = Run(steps => steps.On("frmTop", f => Dialogs.Click(f, "btnSubmit")).Answer(DialogResult.OK));
			Assert.Equal(new[] { "提出作業ワークグループ作成に失敗しました。" }, d.Messages);
		}
	}
}
