extern alias RsnView;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Tests.p009;
using Tests.p010;
using Xunit;

namespace Tests.p011
{
	/// <summary>
	/// 探す: from frmTop through frmSelect, each search screen opens the main screen centred on the place found
	/// (50050000, 12950000 in map units = 139°01'40", 35°58'20").
	/// </summary>
	[Collection("StartupPath")]
	public class SearchTest
	{
		const int X = 50050000, Y = 12950000;

		static void Click(Form f, string button)
		{
			Steps.Field<Button>(f, button).PerformClick();
		}

		static void Call(object o, string method, params object[] args)
		{
			o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
		}

		/// <summary>Runs the search from the home screen and returns the main map's centre.</summary>
		static int[] Search(ViewEnv env, string button, string screen, System.Action<Form> find)
		{
			int[] centre = null;
			env.Run(s => ViewEnv.Password(s
				.On("frmTop", f => Click(f, "btnSearch"))
				.On("frmSelect", f => Click(f, button))
				.On(screen, find)
				.On("frmViewMain", f =>
				{
					var v = ((RsnView::Rsn.UIForm.frmViewMain)f).RsnCommon.MapCtrl1.GetCenterXY();
					centre = new[] { v.X, v.Y };
					f.Close();
				})));
			return centre;
		}

		[Fact]
		public void ByMapJumpsToTheClickedPoint()
		{
			using (ViewEnv env = new ViewEnv())
				Assert.Equal(new[] { X, Y }, Search(env, "btnMap", "frmSubMapScreen",
					f => Call(f, "MapCtrl1_MouseDownMap", null, new MouseEventArgs(MouseButtons.Left, 1, X, Y, 0))));
		}

		[Fact]
		public void ByAddressJumpsToTheDistrict()
		{
			using (ViewEnv env = new ViewEnv())
			{
				// the map's town data (named in 接続情報): district 1 on sheet 1, its block 1 on sheet 2 (centred on X, Y)
				string town = Path.Combine(env.Map, "TOWN.MDB");
				Dialogs.Sql(Path.Combine(env.Map, "MAPINFOR.MDB"), "INSERT INTO 接続情報 VALUES (1, 'TOWN', 'Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + town + "');");
				Dialogs.Sql(town, @"
CREATE TABLE 大字 (都道府県コード SMALLINT, 特別行政界コード SMALLINT, 市区町村コード SMALLINT, 大字コード INTEGER, 図番号 INTEGER, 図内属性番号 INTEGER, 座標系 SMALLINT);
INSERT INTO 大字 VALUES (13, 0, 101, 1, 1, 1, 9);
CREATE TABLE 字丁目 (都道府県コード SMALLINT, 特別行政界コード SMALLINT, 市区町村コード SMALLINT, 大字コード INTEGER, 字丁目コード INTEGER, 図番号 INTEGER, 図内属性番号 INTEGER, 座標系 SMALLINT);
INSERT INTO 字丁目 VALUES (13, 0, 101, 1, 1, 2, 1, 9);");
				Dialogs.Sql(Path.Combine(env.Map, "MAPINFOR.MDB"), string.Format(@"
INSERT INTO 図 VALUES ('1.MAP', '', 1, 9, 1, 20080101, '13101', NULL, NULL, NULL, {0}, {3}, {0}, {1}, {2}, {3}, {2}, {1});
INSERT INTO 図 VALUES ('2.MAP', '', 2, 9, 1, 20080101, '13101', NULL, NULL, NULL, {4}, {7}, {4}, {5}, {6}, {7}, {6}, {5});",
					X - 30000, Y - 30000, X - 10000, Y - 10000, X - 1000, Y - 1000, X + 1000, Y + 1000));
				Assert.Equal(new[] { X, Y }, Search(env, "btnAdr", "frmSearchAdrDetails", f => Click(f, "btnDispMap")));
			}
		}

		[Fact]
		public void ByLandmarkJumpsToTheLandmark()
		{
			using (ViewEnv env = new ViewEnv())
			{
				string town = Path.Combine(env.Map, "TOWN.MDB");
				Dialogs.Sql(town, @"CREATE TABLE 目標物 (目標物名称 VARCHAR(50), 経度 VARCHAR(10), 緯度 VARCHAR(9), 拡張市区町村コード INTEGER);
INSERT INTO 目標物 VALUES ('千代田区役所', '1390140000', '355820000', 13101);");
				Dialogs.Sql(Path.Combine(env.Map, "MAPINFOR.MDB"), "INSERT INTO 接続情報 VALUES (1, 'TOWN', 'Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + town + "');");
				File.WriteAllText(Path.Combine(ViewEnv.App, "MapConfig.xml"), "<MapConfig><ConnectMap/><ConnectULayer/><MapTempPath/></MapConfig>");
				try
				{
					Assert.Equal(new[] { X, Y }, Search(env, "btnObj", "frmMapSearchMark", f =>
					{
						var mark = Steps.Field<RsnView::Torrorex.CMarkFindScreen>(f, "cMarkFindScreen2");
						Steps.Field<ListBox>(mark, "lstObj").SelectedIndex = 0;
						Steps.Field<Button>(mark, "btnDispMap").PerformClick();
					}));
				}
				finally { File.Delete(Path.Combine(ViewEnv.App, "MapConfig.xml")); }
			}
		}
	}
}
