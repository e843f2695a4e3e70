extern alias RsnView;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Tests.p009;
using Tests.p010;

namespace Tests.p011
{
	/// <summary>
	/// The installed state RsnView.exe starts from, beside the tests (Application.StartupPath): RsnK.MDB (the shipped
	/// schema) with the password "pw" and data group 2008 whose MAP_VIEW2008 holds the edit city 13101 (千代田区),
	/// ROSENMAP.INI in $WINDIR naming the map folder (MAPINFOR.MDB), Checked.txt, and the group's folder with the
	/// city's database (tests/city.sql and a route, a lot and an area) and the prefecture's user layer.
	/// </summary>
	public class ViewEnv : IDisposable
	{
		public static readonly string App = Application.StartupPath;
		public static readonly string Bin = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..");
		public readonly string Rsnk = Path.Combine(App, "RsnK.MDB");
		public readonly string Root = Path.Combine(Path.GetTempPath(), "p011_" + Guid.NewGuid().ToString("N"));
		public string Group { get { return Path.Combine(Root, "AttMdb2008", "13"); } }
		public string City { get { return Path.Combine(Group, "13101.mdb"); } }
		public string Map { get { return Path.Combine(Root, "map"); } }

		public ViewEnv()
		{
			File.Copy(Path.Combine(Bin, "RsnK.MDB"), Rsnk, true);
			File.Copy(Path.Combine(Bin, "MapConfig.xml"), Path.Combine(App, "MapConfig.xml"), true);
			File.Delete(Path.Combine(App, "RsnViewCfg.xml"));
			Dialogs.Sql(Rsnk, @"
INSERT INTO S_PassWord VALUES ('pw', NULL);
INSERT INTO AttMdb VALUES ('テスト', '" + Root + @"', '2008', '20080101', '2008', '', '2003');
CREATE TABLE MAP_VIEW2008 (CODE VARCHAR(5), 都道府県コード VARCHAR(2), 市区町村コード VARCHAR(3), 都道府県名 VARCHAR(8), 市区町村名 VARCHAR(24),
	編集地区 YESNO, 表示地区 YESNO, 統廃合CODE VARCHAR(5), 座標系 SMALLINT, 登録範囲LEFT INTEGER, 登録範囲TOP INTEGER, 登録範囲RIGHT INTEGER, 登録範囲BOTTOM INTEGER);
INSERT INTO MAP_VIEW2008 VALUES ('13101', '13', '101', '東京都', '千代田区', -1, -1, NULL, 9, 5000000, 1300000, 5010000, 1290000);");
			Directory.CreateDirectory(Group);
			Dialogs.Sql(City, RsnEnv.CitySchema + @"
INSERT INTO M_ROSEN (EL, 路線番号, 主要街路FLG, 路線価格, 用途区分, 時点修正率FLG, 時点修正率1, 時点修正1価格, 状況類似番号, LINKCODE, CODE)
	VALUES ('14-G00000001', '101', '1', 350000, '405', '1', '-1.5', 344750, 'J1', 1, '13101');
INSERT INTO M_HYOJN (EL, 標準宅地番号, 基準宅地FLG, 住所, 地区区分, 価格, 時点修正率FLG, 時点修正率1, 状況類似番号, 時点修正1価格, LINKCODE, CODE)
	VALUES ('15-G00000001', 'H1', '0', '千代田一丁目1番', '405', 300000, '1', '-1.0', 'J1', 297000, 1, '13101');
INSERT INTO M_RUIJI (EL, JkoNo, 用途地域, 時点修正率1, 主要街路路線番号, 時点修正率FLG, LINKCODE, CODE) VALUES ('16-G00000001', 'J1', '405', '-1.5', '101', '1', 1, '13101');
INSERT INTO S_InvDay VALUES ('13101', '平成20年1月1日', '平成19年7月1日', '平成20年1月1日');
INSERT INTO S_SozokDay VALUES ('13101', '平成20年1月1日');
INSERT INTO R_ZEIMUSYO VALUES ('13101', '01101', '麹町', '東京');");
			File.Copy(Path.Combine(Bin, "ULayer.DAT"), Path.Combine(Group, "13ULayer.mdb"));
			Dialogs.Sql(Path.Combine(Group, "13ULayer.mdb"), File.ReadAllText(Path.Combine(Bin, "..", "tests", "p011", "ulayer.sql")));
			Directory.CreateDirectory(Map);
			File.Copy(Path.Combine(Bin, "MapInfoR.dat"), Path.Combine(Map, "MAPINFOR.MDB"));
			Dialogs.Sql(Path.Combine(Map, "MAPINFOR.MDB"), "INSERT INTO 市区町村範囲 VALUES (13101, 50000000, 13000000, 50100000, 12900000);");
			string win = Path.Combine(Root, "win");
			Directory.CreateDirectory(win);
			File.WriteAllText(Path.Combine(win, "ROSENMAP.INI"), "[SET]\r\nPath=" + Map + "\r\n");
			Environment.SetEnvironmentVariable("WINDIR", win);
			File.WriteAllText(Path.Combine(App, "Checked.txt"), "");
		}

		public void Dispose()
		{
			File.Delete(Rsnk);
			File.Delete(Path.Combine(App, "Checked.txt"));
			File.Delete(Path.Combine(App, "RsnViewCfg.xml"));
			if (Directory.Exists(Root)) Directory.Delete(Root, true);
		}

		/// <summary>
		/// Starts the viewer as Main does after its single-run checks (RsnK.MDB upgrade, start window frmStartView), presses
		/// 開始 on the start button window and runs the steps on the windows that follow; the steps end the program
		/// (closing frmTop asks for the password, which the last step gives).
		/// </summary>
		public Steps Run(Func<Steps, Steps> steps, string start = "btnStart")
		{
			using (Steps s = new Steps())
			{
				s.On("frmStartButton", f => Steps.Click(f, start));
				steps(s);
				RsnView::Rsn.CRsnCommon.RsnK_VersionUp();
				Application.Run(new RsnView::Rsn.frmStartView());
				if (!s.Done)
					throw new Exception("steps left: " + s.Left + " / windows: " + string.Join(", ", s.Windows) + " / messages: " + string.Join(" | ", s.Messages));
				return s;
			}
		}

		/// <summary>The centre of the city in map units, where the map search jumps.</summary>
		public const int X = 50050000, Y = 12950000;

		/// <summary>
		/// Steps from the home screen to the main screen (探す, 地図から探す, a click on the city's centre); the main
		/// screen's step runs act.
		/// </summary>
		public static Steps ToMain(Steps s, Action<Form> act)
		{
			return s.On("frmTop", f => Steps.Field<Button>(f, "btnSearch").PerformClick())
				.On("frmSelect", f => Steps.Field<Button>(f, "btnMap").PerformClick())
				.On("frmSubMapScreen", f => f.GetType().GetMethod("MapCtrl1_MouseDownMap", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(f, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, X, Y, 0) }))
				.On("frmViewMain", act);
		}

		/// <summary>The step that answers the exit password window.</summary>
		public static Steps Password(Steps s, string pw = "pw")
		{
			return s.On("frmPassWordView", f => { Steps.Get<TextBox>(f, "txtPassWord").Text = pw; Steps.Click(f, "btnOK"); });
		}
	}
}
