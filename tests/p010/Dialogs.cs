using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Tests.p010
{
	/// <summary>
	/// Answers the program's modal windows in turn: each step waits for the top window of the given type
	/// (MessageBoxForm for a message box, DialogForm for a folder dialog) and acts on it; the next step may act
	/// on the same window once the step before has returned.
	/// The texts of the message boxes shown are collected in Messages.
	/// </summary>
	public sealed class Dialogs : IDisposable
	{
		readonly Queue<KeyValuePair<string, Action<Form>>> steps = new Queue<KeyValuePair<string, Action<Form>>>();
		readonly Timer timer = new Timer { Interval = 100 };
		readonly Stopwatch idle = Stopwatch.StartNew();
		Form handled, seen;
		public readonly List<string> Messages = new List<string>();
		/// <summary>Exceptions out of the steps (the program's handlers run inside them).</summary>
		public readonly List<string> Failures = new List<string>();

		public Dialogs()
		{
			timer.Tick += Tick;
			timer.Start();
		}

		public Dialogs On(string formType, Action<Form> act)
		{
			steps.Enqueue(new KeyValuePair<string, Action<Form>>(formType, act));
			return this;
		}

		/// <summary>Answers the next message box with the given button.</summary>
		public Dialogs Answer(DialogResult r)
		{
			return On("MessageBoxForm", f => f.DialogResult = r);
		}

		/// <summary>Answers the next folder dialog with OK and the given folder.</summary>
		public Dialogs Folder(string path)
		{
			return On("DialogForm", f =>
			{
				object dialog = f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
				typeof(FolderBrowserDialog).GetField("selectedPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, path);
				f.DialogResult = DialogResult.OK;
			});
		}

		public bool Done { get { return steps.Count == 0; } }

		public static T Get<T>(Form f, string name) where T : Control
		{
			return (T)f.Controls.Find(name, true)[0];
		}

		public static void Click(Form f, string button)
		{
			Get<Button>(f, button).PerformClick();
		}

		void Tick(object sender, EventArgs e)
		{
			FormCollection open = Application.OpenForms;
			Form top = null;
			for (int i = open.Count - 1; i >= 0 && top == null; i--)
				if (open[i].Visible) top = open[i];
			if (top == null) return;
			if (top != seen && top.GetType().Name == "MessageBoxForm")
				Messages.Add((string)top.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(top));
			seen = top;
			if (top != handled && steps.Count > 0 && steps.Peek().Key == top.GetType().Name)
			{
				Action<Form> act = steps.Dequeue().Value;
				handled = top;
				idle.Restart();
				top.BeginInvoke((Action)(() =>
				{
					try { act(top); }
					catch (Exception ex) { Failures.Add(ex.ToString()); top.Close(); }
					if (handled == top) handled = null;
				}));
			}
			else if (idle.Elapsed.TotalSeconds > 20)
			{
				// An unexpected window, or a step that never came: close it so that the test ends and fails.
				idle.Restart();
				top.BeginInvoke((Action)top.Close);
			}
		}

		public void Dispose()
		{
			timer.Stop();
			timer.Dispose();
		}

		/// <summary>Runs SQL on an SQLite file (a Jet database here) with the sqlite3 tool; returns what it prints.</summary>
		public static string Sql(string file, string sql)
		{
			string script = Path.GetTempFileName();
			File.WriteAllText(script, sql);
			ProcessStartInfo psi = new ProcessStartInfo("sqlite3", "-bail \"" + file + "\" \".read '" + script + "'\"")
				{ RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false, StandardOutputEncoding = System.Text.Encoding.UTF8 };
			using (Process p = Process.Start(psi))
			{
				string r = p.StandardOutput.ReadToEnd().Trim();
				string err = p.StandardError.ReadToEnd();
				p.WaitForExit();
				File.Delete(script);
				if (p.ExitCode != 0 || err.Length > 0) throw new Exception(err);
				return r;
			}
		}
	}
}
