extern alias RsnView;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Tests.p009;
using Tests.p010;
using Xunit;

namespace Tests.p011
{
	[Collection("StartupPath")]
	public class StartTest
	{
		/// <summary>
		/// Start: RsnK.MDB gets MAP_PATH from ROSENMAP.INI, the data group's city opens on frmTop (city, counts, survey
		/// date, each drawn: its line fits the label), 用語の説明 opens frmManual, and leaving with the password saves the
		/// group in RsnViewCfg.xml.
		/// </summary>
		[Fact]
		public void StartShowsHomeScreenAndManual()
		{
			using (ViewEnv env = new ViewEnv())
			{
				string city = null, rosen = null, day = null;
				int drawn = 0;
				env.Run(s => ViewEnv.Password(s
					.On("frmTop", f =>
					{
						city = Steps.Field<Label>(f, "lblCityNm").Text;
						rosen = Steps.Field<Label>(f, "lblRosenCnt").Text;
						day = Steps.Field<Label>(f, "lblInvDay").Text;
						foreach (Label l in new[] { "lblCityNm", "lblRosenCnt", "lblTakutiCnt", "lblInvDay" }.Select(n => Steps.Field<Label>(f, n)))
							using (Bitmap b = new Bitmap(l.Width, l.Height))
							{
								l.DrawToBitmap(b, new Rectangle(0, 0, l.Width, l.Height));
								if (Enumerable.Range(0, l.Width * l.Height).Any(i => b.GetPixel(i % l.Width, i / l.Width).GetBrightness() < 0.3f)) drawn++;
							}
						Steps.Click(f, "btnSetumei");
					})
					.On("frmManual", f => Steps.Click(f, "btnBack"))
					.On("frmTop", f => f.Close())));
				Assert.Equal("千代田区", city);
				Assert.Contains("1本", rosen);
				Assert.Contains("平成20年1月1日", day);
				Assert.Equal(4, drawn);
				Assert.Equal(env.Map, Dialogs.Sql(env.Rsnk, "SELECT Path FROM MAP_PATH"));
				Assert.Contains("<Identity>2008</Identity>", File.ReadAllText(Path.Combine(ViewEnv.App, "RsnViewCfg.xml")));
			}
		}

		/// <summary>
		/// A city database whose S_SozokDay holds no inheritance date still opens on frmTop with its notice.
		/// </summary>
		[Fact]
		public void HomeScreenWithoutInheritanceDate()
		{
			using (ViewEnv env = new ViewEnv())
			{
				Dialogs.Sql(env.City, "DELETE FROM S_SozokDay;");
				string comment = null;
				env.Run(s => ViewEnv.Password(s.On("frmTop", f => { comment = Steps.Field<Label>(f, "lblComment").Text; f.Close(); })));
				Assert.StartsWith("はじめに", comment);
			}
		}

		/// <summary>
		/// Main runs UpdateCityRect.exe (005) and waits for it when Checked.txt is missing (the updater writes it), then
		/// opens the viewer. The updater is ended after a minute if it has not ended by itself.
		/// </summary>
		[Fact]
		public void MainRunsTheUpdaterFirst()
		{
			string[] copied = { "UpdateCityRect.exe", "UpdateCityRect.exe.config", "libkernel32.so", "CITYRECT.mdb" };
			using (ViewEnv env = new ViewEnv())
			using (Steps s = new Steps())
			using (new System.Threading.Timer(o => KillChild("UpdateCityRect.exe"), null, 60000, Timeout.Infinite))
			{
				string checkedTxt = Path.Combine(ViewEnv.App, "Checked.txt");
				File.Delete(checkedTxt);
				foreach (string f in copied)
					File.Copy(Path.Combine(ViewEnv.Bin, f), Path.Combine(ViewEnv.App, f), true);
				File.WriteAllText(Path.Combine(env.Root, "win", "ROSEN.INI"), "[SET]\r\nPath=" + ViewEnv.App + "\r\n");
				try
				{
					ViewEnv.Password(s.On("frmStartButton", f => Steps.Click(f, "btnStart")).On("frmTop", f => f.Close()));
					MethodInfo main = typeof(RsnView::Rsn.frmStartView).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
					main.Invoke(null, null);
					Assert.True(s.Done, "steps left: " + s.Left + " / messages: " + string.Join(" | ", s.Messages));
					Assert.Equal("00000", File.ReadAllText(checkedTxt).Trim());
				}
				finally
				{
					// Main keeps the single-run names for the life of the program: give them back
					foreach (string n in new[] { "m_mx", "m_mxCommon" })
						try { ((Mutex)typeof(RsnView::Rsn.frmStartView).GetField(n, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).ReleaseMutex(); } catch (System.ApplicationException) { }
					foreach (string f in copied) File.Delete(Path.Combine(ViewEnv.App, f));
				}
			}
		}

		/// <summary>Ends a child of this process started from the named program.</summary>
		static void KillChild(string exe)
		{
			string parent = "PPid:\t" + System.Diagnostics.Process.GetCurrentProcess().Id + "\n";
			foreach (string d in Directory.GetDirectories("/proc"))
			{
				int pid;
				if (!int.TryParse(Path.GetFileName(d), out pid)) continue;
				try
				{
					if (File.ReadAllText(Path.Combine(d, "cmdline")).Contains(exe) && File.ReadAllText(Path.Combine(d, "status")).Contains(parent))
						System.Diagnostics.Process.GetProcessById(pid).Kill();
				}
				catch (IOException) { }
			}
		}

		/// <summary>
		/// The data group saved in RsnViewCfg.xml is opened again although a newer group is installed (which the
		/// start takes when there is no saved group).
		/// </summary>
		[Fact]
		public void LastDataGroupIsRestored()
		{
			using (ViewEnv env = new ViewEnv())
			{
				Dialogs.Sql(env.Rsnk, @"
INSERT INTO AttMdb VALUES ('新しい', '" + env.Root + @"', '2009', '20090101', '2009', '', '2003');
CREATE TABLE MAP_VIEW2009 (CODE VARCHAR(5), 都道府県コード VARCHAR(2), 市区町村コード VARCHAR(3), 都道府県名 VARCHAR(8), 市区町村名 VARCHAR(24),
	編集地区 YESNO, 表示地区 YESNO, 統廃合CODE VARCHAR(5), 座標系 SMALLINT, 登録範囲LEFT INTEGER, 登録範囲TOP INTEGER, 登録範囲RIGHT INTEGER, 登録範囲BOTTOM INTEGER);
INSERT INTO MAP_VIEW2009 VALUES ('13102', '13', '102', '東京都', '中央区', -1, -1, NULL, 9, 5000000, 1300000, 5010000, 1290000);");
				string group = Path.Combine(env.Root, "AttMdb2009", "13");
				Directory.CreateDirectory(group);
				File.Copy(Path.Combine(ViewEnv.Bin, "ULayer.DAT"), Path.Combine(group, "13ULayer.mdb"));
				File.WriteAllText(Path.Combine(ViewEnv.App, "RsnViewCfg.xml"), "<Group><Title>テスト</Title><Identity>2008</Identity></Group>");
				string city = null;
				env.Run(s => ViewEnv.Password(s.On("frmTop", f => { city = Steps.Field<Label>(f, "lblCityNm").Text; f.Close(); })));
				Assert.Equal("千代田区", city);
			}
		}

		/// <summary>
		/// First start after an install (no UlayerVer.dat): the user layer of each installed prefecture gets its display
		/// meshes, and UlayerVer.dat records that it is done.
		/// </summary>
		[Fact]
		public void FirstStartBuildsTheUserLayerMeshes()
		{
			string done = Path.Combine(ViewEnv.App, "UlayerVer.dat");
			File.Delete(done);
			try
			{
				using (ViewEnv env = new ViewEnv())
				{
					env.Run(s => ViewEnv.Password(s.On("frmTop", f => f.Close())));
					Assert.Equal("14|1000|50", Dialogs.Sql(Path.Combine(env.Group, "13ULayer.mdb"), "SELECT * FROM ULAYER_MESH ORDER BY LAYERNO, MESHSIZE LIMIT 1;"));
					Assert.True(File.Exists(done));
				}
			}
			finally { File.Delete(done); }
		}
	}
}
