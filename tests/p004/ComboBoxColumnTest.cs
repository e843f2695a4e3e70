/*
 * Tests grid column styles that edit cells through a ComboBox: a fixed-item column that commits
 * free text, its Commit refusing text an int column cannot take, and a DataView-backed column that
 * commits the selected value. ShowGrid builds and shows a form holding the grid and gives it the X
 * keyboard focus. EditCell then opens the combo editor on row 0. Each test types or sets a value,
 * moves the current cell or calls Commit so the grid writes back, closes the form and checks the
 * table rows.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torrorex;
using Xunit;

namespace Tests.p004
{
	public class ComboBoxColumnTest
	{
		/// <summary>
		/// Xlib entry points used only by ShowGrid to hand the keyboard to the form's window.
		/// </summary>
		[DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
		[DllImport("libX11.so.6")] static extern int XSetInputFocus(IntPtr display, IntPtr window, int revert, IntPtr time);
		[DllImport("libX11.so.6")] static extern int XSync(IntPtr display, bool discard);

		// A form with a DataGrid whose first column edits through the given style, as README's example sets it up.
		static DataGrid ShowGrid(DataTable table, DataGridColumnStyle style, string mapping, out Form form)
		{
			form = new Form();
			DataGrid grid = new DataGrid { Dock = DockStyle.Fill, DataSource = table };
			DataGridTableStyle ts = new DataGridTableStyle { MappingName = table.TableName };
			style.MappingName = mapping;
			ts.GridColumnStyles.Add(style);
			grid.TableStyles.Add(ts);
			form.Controls.Add(grid);
			form.Show();
			// the keyboard goes to the form, as a window manager gives it on a click (Xvfb runs none)
			IntPtr display = XOpenDisplay(IntPtr.Zero);
			XSetInputFocus(display, form.Handle, 2, IntPtr.Zero);
			// Flushes the focus request to the server before DoEvents, so keys sent later reach
			// the form.
			XSync(display, false);
			Application.DoEvents();
			return grid;
		}

		static ComboBox EditCell(DataGrid grid)
		{
			// Moving to row 1 and back makes row 0 a freshly entered cell, so the grid shows its
			// editor there.
			grid.CurrentCell = new DataGridCell(1, 0);
			grid.CurrentCell = new DataGridCell(0, 0);
			Application.DoEvents();
			// Single throws unless exactly one combo is visible, so a missing or doubled editor
			// fails here.
			return grid.Controls.OfType<ComboBox>().Single(c => c.Visible);
		}

		[Fact]
		public void FixedItemsColumnCommitsFreeText()
		{
			DataTable t = new DataTable("T");
			t.Columns.Add("用途", typeof(string));
			t.Rows.Add("住宅");
			t.Rows.Add(DBNull.Value);
			DataGrid grid = ShowGrid(t, new DataGridComboBoxColumn(new[] { "住宅", "商業", "工業" }), "用途", out Form form);
			EditCell(grid);
			Clipboard.SetText("併用");
			// Home then Ctrl+V pastes the clipboard before the existing text: "併用" + "住宅" gives
			// "併用住宅", a value not among the column's items.
			SendKeys.SendWait("{HOME}^v");
			// the empty cell is entered and left untouched
			grid.CurrentCell = new DataGridCell(1, 0);
			grid.CurrentCell = new DataGridCell(0, 0);
			form.Close();
			Assert.Equal("併用住宅", t.Rows[0]["用途"]);
			// Entering and leaving the empty row must not turn DBNull into an empty string.
			Assert.Equal(DBNull.Value, t.Rows[1]["用途"]);
		}

		[Fact]
		public void FixedItemsColumnFailsCommitOfTextTheColumnCannotTake()
		{
			DataTable t = new DataTable("T");
			t.Columns.Add("階数", typeof(int));
			t.Rows.Add(2);
			t.Rows.Add(3);
			DataGridComboBoxColumn style = new DataGridComboBoxColumn(new[] { "1", "2", "3" });
			DataGrid grid = ShowGrid(t, style, "階数", out Form form);
			// "二" cannot be converted for the int column "階数".
			EditCell(grid).Text = "二";
			// the grid's own Commit call (Mono's grid drops its result)
			object ok = typeof(DataGridColumnStyle).GetMethod("Commit", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(style, new object[] { (CurrencyManager)grid.BindingContext[t], 0 });
			form.Close();
			// Commit returns its bool boxed; false means the edit was refused, and row 0 keeps 2.
			Assert.Equal(false, ok);
			Assert.Equal(2, t.Rows[0]["階数"]);
		}

		[Fact]
		public void DataViewColumnCommitsSelectedValue()
		{
			DataTable codes = new DataTable("R_YOUTO");
			codes.Columns.Add("CODE", typeof(string));
			codes.Columns.Add("用途", typeof(string));
			codes.Rows.Add("1", "住宅");
			codes.Rows.Add("2", "商業");
			DataTable t = new DataTable("T");
			t.Columns.Add("用途区分", typeof(string));
			t.Rows.Add("1");
			t.Rows.Add("1");
			// The view shows "用途" and stores "CODE", so the cell's "1" selects the row 住宅.
			DataGrid grid = ShowGrid(t, new DataGridComboBoxColumnDB(new DataView(codes), "用途", "CODE"), "用途区分", out Form form);
			ComboBox combo = EditCell(grid);
			Assert.Equal("1", combo.SelectedValue);
			// Index 1 is the 商業 row, whose CODE is "2"; leaving row 0 commits that value.
			combo.SelectedIndex = 1;
			grid.CurrentCell = new DataGridCell(1, 0);
			form.Close();
			Assert.Equal("2", t.Rows[0]["用途区分"]);
		}
	}
}
