extern alias RsnView;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.p009;
using Tests.p010;
using Xunit;

namespace Tests.p011
{
	/// <summary>
	/// 探す: from frmTop through frmSelect, each search screen opens the main screen centred on the place found (the map
	/// search's at 50050000, 12950000 in map units = 139°01'40", 35°58'20").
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

		/// <summary>
		/// The install CD's town data of the city (tests/p006/makecd.sh) in the map folder: its TOWN.MDB, named by 接続情報,
		/// and the sheets (図) of its map database.
		/// </summary>
		static void Town(ViewEnv env)
		{
			string cd = Path.Combine(RsnEnv.Cd(Path.Combine(env.Root, "cd")), "13101"), town = Path.Combine(env.Map, "TOWN.MDB");
			File.Copy(Path.Combine(cd, "TOWN.MDB"), town);
			Dialogs.Sql(Path.Combine(env.Map, "MAPINFOR.MDB"), "ATTACH '" + Path.Combine(cd, "MAPINFOR.MDB") + "' AS cd; INSERT INTO 図 SELECT * FROM cd.図;"
				+ "INSERT INTO 接続情報 VALUES (1, 'TOWN', 'Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + town + "');");
		}

		/// <summary>住所から探す on the CD's town data: the city's named 大字 and its 字丁目 are listed; 地図表示 centres the map on the 字丁目's sheet.</summary>
		[Fact]
		public void ByAddressJumpsToTheDistrict()
		{
			using (ViewEnv env = new ViewEnv())
			{
				Town(env);
				string[] names = null;
				Assert.Equal(new[] { 1250, 1750 }, Search(env, "btnAdr", "frmSearchAdrDetails", f =>
				{
					names = new[] { Steps.Field<ListBox>(f, "lstOoaza").Text, Steps.Field<ListBox>(f, "lstChoCho").Text };
					Click(f, "btnDispMap");
				}));
				Assert.Equal(new[] { "丸の内", "一丁目" }, names);
			}
		}

		/// <summary>
		/// 目標物から探す on the CD's town data: all the city's landmarks are listed, 駅 narrows them to the station; 地図表示
		/// centres the map on it (東京駅, 0°00'17", 0°00'13" = 1700, 1300).
		/// </summary>
		[Fact]
		public void ByLandmarkJumpsToTheLandmark()
		{
			using (ViewEnv env = new ViewEnv())
			{
				Town(env);
				string[][] listed = new string[2][];
				Assert.Equal(new[] { 1700, 1300 }, Search(env, "btnObj", "frmMapSearchMark", f =>
				{
					var mark = Steps.Field<RsnView::Torrorex.CMarkFindScreen>(f, "cMarkFindScreen2");
					ListBox lst = Steps.Field<ListBox>(mark, "lstObj");
					listed[0] = lst.Items.Cast<System.Data.DataRowView>().Select(r => r[0].ToString()).ToArray();
					Steps.Field<RadioButton>(mark, "rdoStation").Checked = true;
					listed[1] = lst.Items.Cast<System.Data.DataRowView>().Select(r => r[0].ToString()).ToArray();
					lst.SelectedIndex = 0;
					Steps.Field<Button>(mark, "btnDispMap").PerformClick();
				}));
				Assert.Equal(new[] { "千代田小学校", "東京駅" }, listed[0]);
				Assert.Equal(new[] { "東京駅" }, listed[1]);
			}
		}
	}
}
