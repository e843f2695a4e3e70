extern alias Rsn009;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;
using Tests.p010;
using Xunit;
using RU = Rsn009::Rsn.UIForm;

namespace Tests.p009
{
	/// <summary>
	/// The installed state Rsn.exe starts from, made beside the tests (Application.StartupPath): RsnK.MDB (the shipped
	/// schema) with the password "pw" and data group 2601 whose MAP_VIEW2601 holds the edit city 13101, ROSEN.INI in
	/// $WINDIR naming that folder, Checked.txt (UpdateCityRect has run), and the group's folder with the city's
	/// attribute database and the prefecture's user layer; beside them the marks of the WMF folder.
	/// </summary>
	public class RsnEnv : IDisposable
	{
		public static readonly string App = Application.StartupPath;
		/// <summary>bin/, where the build puts the shipped databases (the tests run from bin/tests/).</summary>
		public static readonly string Bin = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..");
		public readonly string Rsnk = Path.Combine(App, "RsnK.MDB");
		public readonly string Root = Path.Combine(Path.GetTempPath(), "p009_" + Guid.NewGuid().ToString("N"));
		public string City { get { return Path.Combine(Root, "AttMdb2601", "13", "13101.mdb"); } }

		/// <summary>The city database's schema and fixed rows (tests/city.sql, as the install CD holds it).</summary>
		public static readonly string CitySchema = File.ReadAllText(Path.Combine(Bin, "..", "tests", "city.sql"));
		const string CityRows = @"
INSERT INTO M_ROSEN (EL, LINKCODE, 路線番号, 路線価格, 主要街路FLG, 用途区分, 状況類似番号, CODE) VALUES
	('14-G00000001', 1, '101-1', 100000, '1', '405', 'J1', '13101'), ('14-G00000002', 2, '101-2', 120000, '2', '405', 'J1', '13101');
INSERT INTO S_InvDay VALUES ('13101', 'R5.1.1', 'R4.7.1', 'R5.1.1'), ('13101', 'R6.1.1', 'R5.7.1', 'R6.1.1');
INSERT INTO S_SozokDay VALUES ('13101', 'R6.1.1');
";

		public RsnEnv()
		{
			File.Copy(Path.Combine(Bin, "RsnK.MDB"), Rsnk, true);
			Directory.CreateDirectory(Path.Combine(App, "WMF"));
			foreach (string wmf in Directory.GetFiles(Path.Combine(Bin, "WMF")))
				File.Copy(wmf, Path.Combine(App, "WMF", Path.GetFileName(wmf)), true);
			Sql(Rsnk, @"
INSERT INTO S_PassWord VALUES ('pw', NULL);
INSERT INTO AttMdb VALUES ('テストデータ', '" + Root + @"', '2601', '20240401', '2601', '', '2601');
CREATE TABLE MAP_VIEW2601 (CODE VARCHAR(5), 都道府県コード VARCHAR(2), 市区町村コード VARCHAR(3), 都道府県名 VARCHAR(8), 市区町村名 VARCHAR(24),
	編集地区 YESNO, 表示地区 YESNO, 統廃合CODE VARCHAR(5), 座標系 SMALLINT, 登録範囲LEFT INTEGER, 登録範囲TOP INTEGER, 登録範囲RIGHT INTEGER, 登録範囲BOTTOM INTEGER);
INSERT INTO MAP_VIEW2601 VALUES ('13101', '13', '101', '東京都', '千代田区', -1, 0, '13101', 9, 100, 100, 200, 200),
	('13102', '13', '102', '東京都', '中央区', 0, 0, '13102', 9, 200, 100, 300, 200);");
			Directory.CreateDirectory(Path.GetDirectoryName(City));
			Sql(City, CitySchema + CityRows);
			File.Copy(Path.Combine(Bin, "ULayer.DAT"), Path.Combine(Root, "AttMdb2601", "13", "13ULayer.mdb"));
			string win = Path.Combine(Root, "win");
			Directory.CreateDirectory(win);
			File.WriteAllText(Path.Combine(win, "ROSEN.INI"), "[SET]\r\nPath=" + App + "\r\n");
			Environment.SetEnvironmentVariable("WINDIR", win);
			File.WriteAllText(Path.Combine(App, "Checked.txt"), "");
			// Mono's file dialog opens in the folder it used last (~/.mono/mwf_config), or on the desktop when that folder is
			// gone, as each test's own folder is; with no desktop folder it shows an error first.
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
			foreach (string shipped in new[] { "HYOJN.dat", "MapInfoR.dat", "User.mdb", "MapConfig.xml" })
				File.Copy(Path.Combine(Bin, shipped), Path.Combine(App, shipped), true);
		}

		public void Dispose()
		{
			File.Delete(Rsnk);
			File.Delete(Path.Combine(App, "Checked.txt"));
			if (Directory.Exists(Root)) Directory.Delete(Root, true);
		}

		public static string Sql(string file, string sql)
		{
			return Dialogs.Sql(file, sql);
		}

		/// <summary>Makes the install CD of tests/p006/makecd.sh in the folder (the cities' map and town data, ...).</summary>
		public static string Cd(string dir)
		{
			using (Process p = Process.Start("sh", "\"" + Path.Combine(Bin, "..", "tests", "p006", "makecd.sh") + "\" \"" + Bin + "\" \"" + dir + "\""))
				Assert.True(p.WaitForExit(60000));
			return dir;
		}

		/// <summary>Sends the map of the main window a mouse event at a map point.</summary>
		public static void Mouse(Form main, string ev, MouseButtons b, int x, int y, int clicks = 1)
		{
			MapCtrl map = Steps.Field<MapCtrl>(main, "MapCtrl1");
			int px, py;
			map.MapXYToPixel(x, y, out px, out py);
			typeof(Control).GetMethod(ev, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(map, new object[] { new MouseEventArgs(b, clicks, px, py, 0) });
		}

		/// <summary>The map as it draws itself now.</summary>
		public static System.Drawing.Bitmap Picture(MapCtrl map)
		{
			System.Drawing.Bitmap b = new System.Drawing.Bitmap(map.Width, map.Height);
			map.DrawToBitmap(b, new System.Drawing.Rectangle(0, 0, map.Width, map.Height));
			return b;
		}

		/// <summary>A click of the map (move, press, release).</summary>
		public static void ClickMap(Form main, int x, int y, MouseButtons b = MouseButtons.Left)
		{
			Mouse(main, "OnMouseMove", MouseButtons.None, x, y);
			Mouse(main, "OnMouseDown", b, x, y);
			Mouse(main, "OnMouseUp", b, x, y);
		}

		/// <summary>
		/// What the map draws of a figure's group: its parts that the drawer of its layer (the IDrawAMObject the map asks
		/// before drawing each figure) leaves visible, a text as its text and other figures as their kind, '|'-separated.
		/// </summary>
		public static string Drawn(MapCtrl map, string linkCode)
		{
			CAMObject group = map.GetItem(new CAMObject { LinkCode = linkCode })[1];
			IDrawAMObject draw = map.GetULayerDrawAMObject(0, group.ULayerObject.LayerNo);
			List<string> parts = new List<string>();
			foreach (CAMObject part in ((CUGroup)group.ULayerObject).ULayerObjects)
			{
				if (draw != null) draw.DrawObject(part);
				CUText text = part.ULayerObject as CUText;
				if (part.Visible && (text == null || text.Visible)) parts.Add(text != null ? text.Text : part.ULayerObject.GetType().Name);
			}
			return string.Join("|", parts);
		}

		/// <summary>
		/// Starts Rsn.exe at its Main (frmStart.Main: single-run checks, RsnK.MDB upgrade, the start window), enters the
		/// password, runs the steps on the windows that follow, and ends through 終了 with its confirmation.
		/// </summary>
		public Steps Run(Func<Steps, Steps> steps)
		{
			using (Steps s = new Steps())
			// A run whose thread takes no more messages (so the window timer below cannot act) ends the test process
			// after 5 minutes, so CI fails instead of hanging.
			using (new System.Threading.Timer(_ => Environment.FailFast("Rsn.exe hung; step left: " + s.Left), null, 300000, -1))
			{
				s.On("frmPassWord", f => { Steps.Get<TextBox>(f, "txtPassWord").Text = "pw"; Steps.Click(f, "btnOK"); });
				steps(s).On("frmMain", f => Steps.Menu(f, "mnuExit")).Answer(DialogResult.Yes);
				// The statics of a run (the colouring and its legend flags, the memo store, the rate labels, the check window's
				// flag) die with Rsn.exe's process, not with its Main: a new start has them unset, so what an earlier run here
				// left (on its closed map) is dropped.
				Action<Type, string, object> reset = (t, n, v) => t.GetField(n, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, v);
				reset(typeof(Rsn009::Rsn.CRsnColoring), "m_Single", null);
				reset(typeof(Rsn009::Rsn.CRsnColoring), "m_bShowNote", false);
				reset(typeof(Rsn009::Rsn.CRsnColoring), "m_bDrawMeta", false);
				reset(typeof(Rsn009::Rsn.CRsnMemoCommon), "m_RsnMemoCommon", null);
				reset(typeof(Rsn009::Rsn.CDrawJiten), "m_Single", null);
				reset(typeof(Rsn009::Rsn.CDrawJiten), "m_MouseDownMapEventCount", 0);
				reset(typeof(RU.frmCheckAttr), "IsShowing", false);
				typeof(RU.frmStart).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
				Assert.True(s.Done, "steps left: " + s.Left + " / windows: " + string.Join(", ", s.Windows) + " / messages: " + string.Join(" | ", s.Messages));
				return s;
			}
		}

		/// <summary>Runs a menu item of the main window, then the steps of the windows it opens.</summary>
		public Steps RunMenu(string item, Func<Steps, Steps> steps)
		{
			return Run(s => steps(s.On("frmMain", f => Steps.Menu(f, item))));
		}
	}

	/// <summary>
	/// Acts on the program's windows in turn: each step waits until a visible window of the given type can take input
	/// (the top modal one; while a step still runs, one it opened), then acts on it (MessageBoxForm for a message box).
	/// The texts of the message boxes are kept in Messages. A window that no step waits for within 20 seconds is closed;
	/// if 20 seconds more pass without a step, the run has failed: the steps left are dropped, message boxes are answered
	/// Yes and windows closed, and 30 seconds later the message loop is ended, so the test ends.
	/// </summary>
	public sealed class Steps : IDisposable
	{
		readonly Queue<KeyValuePair<string, Action<Form>>> steps = new Queue<KeyValuePair<string, Action<Form>>>();
		readonly Timer timer = new Timer { Interval = 100 };
		readonly Stopwatch idle = Stopwatch.StartNew();
		readonly HashSet<Form> seen = new HashSet<Form>();
		bool posted;
		int stalls;
		string stalled;
		int running;
		HashSet<Form> before = new HashSet<Form>();
		public readonly List<string> Messages = new List<string>();
		public readonly List<string> Windows = new List<string>();

		public Steps()
		{
			timer.Tick += Tick;
			timer.Start();
		}

		public Steps On(string formType, Action<Form> act)
		{
			steps.Enqueue(new KeyValuePair<string, Action<Form>>(formType, act));
			return this;
		}

		public Steps Answer(DialogResult r)
		{
			return On("MessageBoxForm", f => f.DialogResult = r);
		}

		/// <summary>Names the file in the open or save dialog (Mono's DialogForm) and presses its open/save button.</summary>
		public Steps FileName(string file)
		{
			return On("DialogForm", f =>
			{
				object dialog = Field<object>(f, "owner");
				Func<string, object> field = n => typeof(FileDialog).GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
				((ComboBox)field("fileNameComboBox")).Text = file;
				((Button)field("openSaveButton")).PerformClick();
			});
		}

		public bool Done { get { return steps.Count == 0 && stalled == null; } }
		public string Left { get { return stalled ?? (steps.Count > 0 ? steps.Peek().Key : ""); } }

		public static T Get<T>(Form f, string name) where T : Control
		{
			return (T)f.Controls.Find(name, true)[0];
		}

		public static void Click(Form f, string button)
		{
			Get<Button>(f, button).PerformClick();
		}

		/// <summary>Clicks a menu item of the form (its field of that name).</summary>
		public static void Menu(Form f, string item)
		{
			((MenuItem)f.GetType().GetField(item, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(f)).PerformClick();
		}

		public static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
		}

		void Tick(object sender, EventArgs e)
		{
			// A step posted to a window that closed before it ran never runs: after 20 seconds it is given up.
			if (posted && idle.Elapsed.TotalSeconds < 20) return;
			List<Form> open = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
			foreach (Form f in open)
			{
				if (!Windows.Contains(f.GetType().Name)) Windows.Add(f.GetType().Name);
				FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
				if (seen.Add(f) && text != null) Messages.Add((string)text.GetValue(f));
			}
			// Only the top modal window takes input while one is open, as for a user.
			Form modal = open.LastOrDefault(f => f.Modal);
			if (stalled != null)
			{
				// The run failed: end it (the program's exit asks for a confirmation).
				if (idle.Elapsed.TotalSeconds > 30) { Application.ExitThread(); return; }
				Form last = modal ?? open.LastOrDefault();
				if (last == null) return;
				posted = true;
				last.BeginInvoke((Action)(() =>
				{
					posted = false;
					if (last.GetType().Name == "MessageBoxForm") last.DialogResult = DialogResult.Yes; else last.Close();
				}));
				return;
			}
			for (int i = open.Count - 1; i >= 0; i--)
			{
				Form f = open[i];
				if (modal != null && f != modal) continue;
				// While a step runs (it may pump messages), only the windows it opened take the next steps.
				if (running > 0 && before.Contains(f)) continue;
				if (steps.Count > 0 && steps.Peek().Key == f.GetType().Name)
				{
					Action<Form> act = steps.Dequeue().Value;
					if (running == 0) before = new HashSet<Form>(open);
					posted = true;
					stalls = 0;
					idle.Restart();
					f.BeginInvoke((Action)(() =>
					{
						posted = false;
						running++;
						try { act(f); } catch (Exception ex) { Messages.Add(ex.ToString()); } finally { running--; }
					}));
					return;
				}
			}
			if (idle.Elapsed.TotalSeconds > 20)
			{
				idle.Restart();
				if (++stalls > 1 || open.Count == 0)
				{
					stalled = (steps.Count > 0 ? steps.Peek().Key : "the end") + " (stalled)";
					steps.Clear();
					return;
				}
				// A step that never came: close the top window so that the test ends and fails.
				Form top = modal ?? open[open.Count - 1];
				top.BeginInvoke((Action)top.Close);
			}
		}

		/// <summary>Stops, and disposes the windows a run left (the program's process would have ended).</summary>
		public void Dispose()
		{
			timer.Stop();
			timer.Dispose();
			// Also the closed dialogs the program leaves to the finalizer, which on Mono fails for an owned form.
			foreach (Form f in Application.OpenForms.Cast<Form>().Concat(seen).ToList())
				if (!f.IsDisposed) f.Dispose();
		}
	}
}
