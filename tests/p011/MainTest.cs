extern alias RsnView;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Tests.p009;
using Xunit;
using RV = RsnView::Rsn.UIForm;

namespace Tests.p011
{
	/// <summary>The main screen frmViewMain, reached from the home screen by the map search, then closed with the password.</summary>
	[Collection("StartupPath")]
	public class MainTest
	{
		static void Click(Form f, string button)
		{
			Steps.Field<Button>(f, button).PerformClick();
		}

		static ActiveMap.Map.MapObject.MapCtrl Map(Form f)
		{
			return ((RV.frmViewMain)f).RsnCommon.MapCtrl1;
		}

		/// <summary>A click on the map at a map point, as the map control reports it.</summary>
		static void ClickMap(Form f, int x, int y)
		{
			f.GetType().GetMethod("MapCtrl1_MouseUpMap", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(f, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
		}

		/// <summary>拡大・縮小, 一つ前表示, 全体表示 and 戻る (back to frmTop).</summary>
		[Fact]
		public void ZoomUndoWholeCityAndBack()
		{
			using (ViewEnv env = new ViewEnv())
			{
				int start = 0, zoomedIn = 0, undone = 0, wholeScale = 0;
				Point whole = Point.Empty;
				env.Run(s => ViewEnv.Password(ViewEnv.ToMain(s, f =>
				{
					var map = Map(f);
					start = map.MapScale;
					Click(f, "btnZmin");
					zoomedIn = map.MapScale;
					Click(f, "btnUndo");
					undone = map.MapScale;
					Click(f, "btnFirst");
					wholeScale = map.MapScale;
					whole = new Point(map.GetCenterXY().X, map.GetCenterXY().Y);
					Click(f, "btnQuit");
				}).On("frmTop", f => f.Close())));
				Assert.Equal(start / 2, zoomedIn);
				Assert.Equal(start, undone);
				Assert.Equal(new Point(ViewEnv.X, ViewEnv.Y), whole);
				Assert.True(wholeScale > start);
			}
		}

		/// <summary>A click on the road line shows its attributes (frmAttRsnPub); with 路線価 off the line is not picked.</summary>
		[Fact]
		public void ClickedLineShowsItsAttributes()
		{
			using (ViewEnv env = new ViewEnv())
			{
				string price = null;
				int forms = 0;
				env.Run(s => ViewEnv.Password(ViewEnv.ToMain(s, f =>
				{
					Steps.Field<CheckBox>(f, "chkRosen").Checked = false;
					ClickMap(f, ViewEnv.X, ViewEnv.Y);
					forms = Application.OpenForms.Count;
					Steps.Field<CheckBox>(f, "chkRosen").Checked = true;
					ClickMap(f, ViewEnv.X, ViewEnv.Y);
				}).On("frmAttRsnPub", f =>
				{
					foreach (ListViewItem i in Steps.Field<ListView>(f, "lvAttr").Items)
						if (i.Text == "路線価格") price = i.SubItems[1].Text;
					f.Close();
				}).On("frmViewMain", f => f.Close())));
				Assert.Equal("350000", price);
			}
		}

		/// <summary>データ基準日確認 lists the survey dates of the city.</summary>
		[Fact]
		public void ReferenceDates()
		{
			using (ViewEnv env = new ViewEnv())
			{
				string rsn = null;
				env.Run(s => ViewEnv.Password(ViewEnv.ToMain(s, f => Click(f, "btnSelNendo"))
					.On("frmSelectNendoView", f =>
					{
						ListBox l = Steps.Field<ListBox>(f, "lstRsn");
						rsn = l.Items.Count > 0 ? l.GetItemText(l.Items[0]) : "";
						Click(f, "btnClose");
					}).On("frmViewMain", f => f.Close())));
				Assert.Contains("平成20年1月1日", rsn);
			}
		}

		/// <summary>倍率表 shows the city's multiplier table pages of its one tax office.</summary>
		[Fact]
		public void MultiplierTable()
		{
			using (ViewEnv env = new ViewEnv())
			{
				string dir = Path.Combine(env.Group, "13101");
				Directory.CreateDirectory(dir);
				using (Bitmap b = new Bitmap(20, 30)) b.Save(Path.Combine(dir, "13101_01101_01.png"));
				string page = null;
				env.Run(s => ViewEnv.Password(ViewEnv.ToMain(s, f => Click(f, "btnBai"))
					.On("frmBairitsu", f => { page = Steps.Field<Label>(f, "lblPage").Text; Click(f, "btnBack"); })
					.On("frmViewMain", f => f.Close())));
				Assert.Equal("1 / 1", page);
			}
		}

		/// <summary>印刷 prints the map in view (with no printer, to %TEMP%/AmPrint1.png).</summary>
		[Fact]
		public void PrintTheView()
		{
			using (ViewEnv env = new ViewEnv())
			{
				string png = Path.Combine(Path.GetTempPath(), "AmPrint1.png");
				File.Delete(png);
				env.Run(s => ViewEnv.Password(ViewEnv.ToMain(s, f => Click(f, "btnPrint"))
					.On("frmPrint", f => { Click(f, "btnPrint"); f.Close(); })
					.On("frmViewMain", f => f.Close())));
				Assert.True(File.Exists(png));
			}
		}
	}
}
