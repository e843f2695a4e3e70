using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace Torrorex
{
    /// <summary>
    /// This DataGridTable class uses a ComboBox
    //  for editing in a grid.
    /// </summary>
    public class DataGridComboBoxColumnDB : DataGridColumnStyle
    {

        private ComboBox combo;
        private bool isEditing;
        private DataView sourceView;

        /// <summary>
        /// Default constructor. Inits the embedded ComboBox.
        /// </summary>

        public DataGridComboBoxColumnDB() : base()
        {
            combo = new ComboBox();
            combo.Visible = false;
            // DropDownList lets the user pick only list entries, so SelectedValue is always a key
            // from the source view or nothing.
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public DataGridComboBoxColumnDB(DataView dataSource, string displayMember, string valueMember) : this()
        {
            SetDatas(dataSource, displayMember, valueMember);
        }

        public void SetDatas(DataView dataSource, String displayMember, String valueMember)
        {
            sourceView = dataSource;
            // FindRows in Paint searches by the view's sort key, so the sort must be the value
            // member. Without a sort, FindRows throws, and with another column it would match
            // against the wrong field.
            sourceView.Sort = valueMember;
            combo.DataSource = dataSource;
            combo.DisplayMember = displayMember;
            combo.ValueMember = valueMember;
        }

        // You must override at least the following methods
        // to get custom column to look and act how you want.
        // Even though there are other methods that can be overridden,
        // these methods are generally the minimum:

        /// <summary>
        /// Ingores and entry in progress.
        /// </summary>

        protected override void Abort(int rowNum)
        {
            isEditing = false;
            // Detaching the handler keeps later selection changes from flagging an edit once the
            // entry is dropped.
            combo.SelectedValueChanged -= SelectedValue_Changed;
            Invalidate();
        }

        /// <summary>
        /// Commits an edit of any type in the combobox to the
        /// DataGridTable. Invokes whenever the user leaves the
        /// current edit cell. Notifies the system that you are
        /// finished editing and applies the new value to the
        /// underlying data source.
        /// </summary>

        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            // The combobox is hidden on every commit, including when nothing changed.
            combo.Visible = false;
            combo.SelectedValueChanged -= SelectedValue_Changed;

            // if (the user didn't change the value in the edit box)
            // Return true but don't do anything.
            // This stops edited rows from having the edit arrow.
            if (!isEditing)
            {
                return true;
            }

            // The flag is cleared before writing, so a later commit with no new change returns
            // early.
            isEditing = false;

            try
            {
                // Index -1 means nothing is selected, which is written back as DBNull rather than
                // as an empty string.
                if (combo.SelectedIndex == -1)
                    SetColumnValueAtRow(dataSource, rowNum, DBNull.Value);
                else
                {
                    // The key is stored as its string form, whatever type the source column has.
                    SetColumnValueAtRow(dataSource, rowNum, combo.SelectedValue.ToString());
                };
            }
            catch (Exception e)
            {
                Abort(rowNum);
                return false;
            }

            Invalidate();

            return true;

        }

        /// <summary>
        ///  Prepares the combobox for updating.
        ///  It reparents the combobox to the datagrid
        ///  control, sets up its coordinates, puts it
        ///  in the cell and prepares it for updating the
        ///  combobox contents.
        /// </summary>

        protected override void Edit
                        (CurrencyManager source, int rowNum, Rectangle bounds,
                         bool readOnly, string instantText, bool cellIsVisible)
        {
            try
            {
                // Check for NULL and assign if DBNULL.
                // This allows updates to NULL values,
                // should none exist in the table:

                if (Information.IsDBNull(GetColumnValueAtRow(source, rowNum)))
                    combo.SelectedIndex = -1;
                else{
                    // The cell value is used as the key to select the matching list entry.
                    combo.SelectedValue = GetColumnValueAtRow(source, rowNum);
                    combo.Text = Convert.ToString(combo.SelectedValue);
                }

                if (cellIsVisible)
                {
                    // The combobox is only placed and shown when the cell is on screen. Otherwise
                    // it stays hidden.
                    combo.Bounds = bounds;
                    combo.Visible = true;
                    // The grid repaints the cell area under the newly shown combobox.
                    DataGridTableStyle.DataGrid.Invalidate(bounds);
                    // The handler is attached only after SelectedValue is set above, so loading
                    // the cell's own value does not count as an edit.
                    combo.SelectedValueChanged += SelectedValue_Changed;
                }
                else
                {
                    combo.Visible = false;
                }
            }
            catch (Exception exp)
            {
                throw;
            }
        }
        protected override int GetMinimumHeight()
        {
            // A row must stay tall enough to hold the combobox.
            return combo.PreferredHeight;
        }

        protected override int GetPreferredHeight(Graphics g, object value)
        {
            return combo.PreferredHeight;
        }

        protected override Size GetPreferredSize(Graphics g, object value)
        {
            // The width is fixed at 60 pixels, and the height follows the combobox.
            Size s = new Size(60, combo.PreferredHeight);
            return (s);
        }

        /// <summary>
        /// Paints the display text of the cell.
        /// </summary>

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
        {
            Paint(g, bounds, source, rowNum, false);
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
        {
            // The brushes go in backBrush, foreBrush order, so the cell is filled with black and
            // drawn with white text.
            Paint(g, bounds, source, rowNum, Brushes.Black, Brushes.White, alignToRight);

        }

        protected override void Paint
                   (Graphics g, Rectangle bounds, CurrencyManager source,
                    int rowNum, Brush backBrush, Brush foreBrush,
                                        bool alignToRight)
        {
            string displayText;
            DataRowView[] b;

            if (!Information.IsDBNull(GetColumnValueAtRow(source, rowNum)))
            {
                // The cell holds the key, so the key is looked up in the sorted view and the first
                // matching row's display member becomes the label. A key with no matching row
                // leaves the text unset.
                b = sourceView.FindRows(GetColumnValueAtRow(source, rowNum));
                if (b.Length > 0)
                    displayText = Convert.ToString(b[0][combo.DisplayMember]);
                else
                    displayText = default;
            }
            else
            {
                // DBNull cells show the column's NullText instead of a looked-up label.
                displayText = NullText;
            }

            g.FillRectangle(backBrush, bounds);
            g.DrawString(displayText, DataGridTableStyle.DataGrid.Font, foreBrush, new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height));

        }
        private void SelectedValue_Changed(object sender, EventArgs e)
        {
            // Any selection change while editing marks the cell changed and tells the grid that
            // editing began.
            isEditing = true;
            ColumnStartedEditing(combo);
        }

        protected override void SetDataGridInColumn(DataGrid value)
        {
            base.SetDataGridInColumn(value);
            // The single combobox moves with the column, so it is removed from any previous grid
            // before joining the new one.
            if (!Information.IsNothing(combo.Parent))
                combo.Parent.Controls.Remove(combo);

            // A null grid leaves the combobox without a parent.
            if (!Information.IsNothing(value))
                value.Controls.Add(combo);
        }
    }

    /// <summary>
    /// This DataGridTable class uses a ComboBox
    //  for editing in a grid.
    /// </summary>
    public class DataGridComboBoxColumn : DataGridColumnStyle
    {

        private ComboBox combo;
        private bool isEditing;

        /// <summary>
        /// Inits the embedded ComboBox with the given items.
        /// </summary>

        public DataGridComboBoxColumn(string[] itemValues) : base()
        {
            combo = new ComboBox();
            combo.Visible = false;
            // Without DropDownList the user may also type text that is not in this list.
            combo.Items.AddRange(itemValues);
        }

        // You must override at least the following methods
        // to get custom column to look and act how you want.
        // Even though there are other methods that can be overridden,
        // these methods are generally the minimum:

        /// <summary>
        /// Ingores and entry in progress.
        /// </summary>

        protected override void Abort(int rowNum)
        {
            isEditing = false;
            // Detaching the handler keeps later text changes from flagging an edit once the entry
            // is dropped.
            combo.TextChanged -= ComboText_Changed;
            Invalidate();
        }

        /// <summary>
        /// Commits an edit of any type in the combobox to the
        /// DataGridTable. Invokes whenever the user leaves the
        /// current edit cell. Notifies the system that you are
        /// finished editing and applies the new value to the
        /// underlying data source.
        /// </summary>
        ///

        protected override bool Commit
                        (CurrencyManager dataSource, int rowNum)
        {
            // The combobox is hidden on every commit, including when nothing changed.
            combo.Visible = false;
            combo.TextChanged -= ComboText_Changed;

            // if the user didn't change the value in the edit box
            // Return true but don't do anything.
            // This stops edited rows from having the edit arrow.
            if (!isEditing)
            {
                return true;
            }

            // The flag is cleared before writing, so a later commit with no new change returns
            // early.
            isEditing = false;

            try
            {
                // The typed or picked text is stored as is, so it need not be one of the given
                // items.
                var entry = combo.Text;
                // Push the data into the dataset. The new data in the
                // combobox is assigned to the cell in the datagrid.

                SetColumnValueAtRow(dataSource, rowNum, entry);

            }
            catch (Exception e)
            {
                Abort(rowNum);
                return false;
            }

            Invalidate();

            return true;

        }

        /// <summary>
        ///  Prepares the combobox for updating.
        ///  It reparents the combobox to the datagrid
        ///  control, sets up its coordinates, puts it
        ///  in the cell and prepares it for updating the
        ///  combobox contents.
        /// </summary>

        protected override void Edit
                        (CurrencyManager source, int rowNum, Rectangle bounds,
                         bool readOnly, string instantText, bool cellIsVisible)
        {
            string text;
            // The grid may call Edit again for a cell; the handler attached before is taken off.
            combo.TextChanged -= ComboText_Changed;

            // Check for NULL and assign if DBNULL.
            // This allows updates to NULL values,
            // should none exist in the table:

            if (Information.IsDBNull(GetColumnValueAtRow(source, rowNum)))
                text = "";
            else
            {
                text = Convert.ToString(GetColumnValueAtRow(source, rowNum));
            }


            if (cellIsVisible)
            {
                combo.Bounds = bounds;
                combo.Text = text;
                combo.Visible = true;
                // The grid repaints the cell area under the newly shown combobox.
                DataGridTableStyle.DataGrid.Invalidate(bounds);

                // The handler is attached after Text is set, so loading the cell's current text
                // does not mark the column as edited.
                combo.TextChanged += ComboText_Changed;
                combo.Focus();
            }
            else
            {
                combo.Text = text;
                combo.Visible = false;
            }
        }


        // Combobox height used when adjusting rows:
        protected override int GetMinimumHeight()
        {
            return combo.PreferredHeight;
        }

        protected override int GetPreferredHeight(Graphics g, object value)
        {
            return combo.PreferredHeight;
        }

        protected override Size GetPreferredSize(Graphics g, object value)
        {
            // The width is fixed at 60 pixels, and the height follows the combobox.
            Size s = new Size(60, combo.PreferredHeight);
            return (s);
        }

        /// <summary>
        /// Paints the display text of the cell.
        /// </summary>

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
        {
            Paint(g, bounds, source, rowNum, false);
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
        {
            // The brushes go in backBrush, foreBrush order, so the cell is filled with black and
            // drawn with white text.
            Paint(g, bounds, source, rowNum, Brushes.Black, Brushes.White, alignToRight);

        }

        protected override void Paint
                   (Graphics g, Rectangle bounds, CurrencyManager source,
                    int rowNum, Brush backBrush, Brush foreBrush,
                                        bool alignToRight)
        {
            string displayText;
            if (!Information.IsDBNull(GetColumnValueAtRow(source, rowNum)))
                displayText = Convert.ToString(GetColumnValueAtRow(source, rowNum));
            else
            {
                // DBNull cells show the column's NullText.
                displayText = NullText;
            }

            g.FillRectangle(backBrush, bounds);
            g.DrawString(displayText, DataGridTableStyle.DataGrid.Font, foreBrush, new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height));
        }

        private void ComboText_Changed(object sender, EventArgs e)
        {
            // Any text change while editing marks the cell changed and tells the grid that editing
            // began.
            isEditing = true;
            ColumnStartedEditing(combo);
        }

        protected override void SetDataGridInColumn(DataGrid value)
        {
            base.SetDataGridInColumn(value);
            if (!Information.IsNothing(combo.Parent))
                combo.Parent.Controls.Remove(combo);

            // A null grid leaves the combobox without a parent.
            if (!Information.IsNothing(value))
                value.Controls.Add(combo);
        }

    }
}
