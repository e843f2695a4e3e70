using System;
using System.Diagnostics;
using System.IO;
using Tests.p010;
using Xunit;

namespace Tests.p005
{
	/// <summary>
	/// UpdateCityRect.exe started as Rsn starts it: ROSEN.INI in $WINDIR names the folder of RsnK.MDB, and
	/// CITYRECT.mdb lies beside the exe. The databases are the ones the build makes from data/, with a few cities.
	/// </summary>
	public class StartTest
	{
		[Fact]
		public void CopiesTheCityExtentsIntoTheListedMapViews()
		{
			string bin = AppDomain.CurrentDomain.BaseDirectory;
			string dir = Path.Combine(Path.GetTempPath(), "p005_" + Guid.NewGuid().ToString("N"));
			string app = Path.Combine(dir, "app"), data = Path.Combine(dir, "data");
			Directory.CreateDirectory(app);
			Directory.CreateDirectory(data);
			foreach (string f in new[] { "UpdateCityRect.exe", "UpdateCityRect.exe.config", "libkernel32.so" })
				File.Copy(Path.Combine(bin, f), Path.Combine(app, f));
			File.Copy(Path.Combine(bin, "..", "CITYRECT.mdb"), Path.Combine(app, "CITYRECT.mdb"));
			File.Copy(Path.Combine(bin, "..", "RsnK.MDB"), Path.Combine(data, "RsnK.MDB"));
			File.WriteAllText(Path.Combine(dir, "ROSEN.INI"), "[SET]\r\nPath=" + data + "\r\n");
			Dialogs.Sql(Path.Combine(app, "CITYRECT.mdb"), "INSERT INTO 市区町村範囲 VALUES (13101,100,900,500,200), (13102,1000,1900,1500,1200);");
			Dialogs.Sql(Path.Combine(data, "RsnK.MDB"),
				"INSERT INTO AttMdb VALUES ('a','/a','2005','20050401','2005','1','2003'), ('b','/b','2004','20040401','2004','1','2003'),"
				+ " ('c','/c','2602','20060401','2602','1','2003');"
				+ "CREATE TABLE MAP_VIEW2005 (CODE VARCHAR(5), 登録範囲LEFT INTEGER, 登録範囲TOP INTEGER, 登録範囲RIGHT INTEGER, 登録範囲BOTTOM INTEGER);"
				+ "INSERT INTO MAP_VIEW2005 VALUES ('13101',0,0,0,0), ('13103',1,2,3,4);"
				+ "CREATE TABLE MAP_VIEW2004 AS SELECT * FROM MAP_VIEW2005;");

			ProcessStartInfo si = new ProcessStartInfo("mono", "UpdateCityRect.exe") { WorkingDirectory = app, UseShellExecute = false };
			si.EnvironmentVariables["WINDIR"] = dir;
			using (Process p = Process.Start(si))
				Assert.True(p.WaitForExit(60000));

			// 2005 and 2602 are listed base identities; 2004 is not, and 2602 has no MAP_VIEW table
			Assert.Equal("13101|100|900|500|200\n13103|1|2|3|4", Dialogs.Sql(Path.Combine(data, "RsnK.MDB"), "SELECT * FROM MAP_VIEW2005;"));
			Assert.Equal("13101|0|0|0|0\n13103|1|2|3|4", Dialogs.Sql(Path.Combine(data, "RsnK.MDB"), "SELECT * FROM MAP_VIEW2004;"));
			Assert.Equal(new[] { "2005_13101", "2602_00000" }, File.ReadAllLines(Path.Combine(data, "Checked.txt")));
			Directory.Delete(dir, true);
		}
	}
}
