// Stand-in for ListViewEx, a ListView whose cells can be edited in place with any control; MainForm
// edits its roto mask list with it. No package registry serves the original, so this file provides
// only the members MainForm calls.
namespace ListViewEx
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;

    public delegate void SubItemEventHandler(object sender, SubItemEventArgs e);

    /// <summary>The row and column of a clicked cell.</summary>
    public class SubItemEventArgs : EventArgs
    {
        public SubItemEventArgs(ListViewItem item, int subItem)
        {
            this.Item = item;
            this.SubItem = subItem;
        }

        public ListViewItem Item { get; private set; }

        /// <summary>Column index of the cell (0 is the item's own text).</summary>
        public int SubItem { get; private set; }
    }

    /// <summary>
    /// A Details-view ListView that reports clicks on cells and lets the owner edit a cell with any
    /// control: StartEditing puts the control over the cell, EndEditing writes its text back.
    /// In the editor, Enter accepts, Escape cancels and leaving it accepts.
    /// </summary>
    public class ListViewEx : ListView
    {
        private Control editor;
        private ListViewItem editItem;
        private int editSubItem;

        /// <summary>Raised when a cell is clicked with the left button (double-clicked when
        /// DoubleClickActivation is set).</summary>
        public event SubItemEventHandler SubItemClicked;

        /// <summary>true: a double click on a cell raises SubItemClicked; false: a single click.</summary>
        public bool DoubleClickActivation { get; set; }

        /// <summary>
        /// Shows editor over the cell of item at column subItem, loaded with the cell's text, and
        /// focuses it. An edit already running is accepted first.
        /// </summary>
        public void StartEditing(Control editor, ListViewItem item, int subItem)
        {
            this.EndEditing(true);
            this.EnsureVisible(item.Index);

            // The editor goes beside the list view rather than into it: under Mono the list view's
            // own child controls (items area, header) would paint over it.
            Control host = this.Parent ?? this;
            if (editor.Parent != host)
                editor.Parent = host;

            Rectangle cell = this.GetCellBounds(item, subItem);
            Point location = host == this ? cell.Location : host.PointToClient(this.PointToScreen(cell.Location));
            editor.Bounds = new Rectangle(location, cell.Size);

            // Loading the value may raise the editor's own change events, whose handlers may call
            // EndEditing; no edit is active yet, so those calls do nothing.
            string text = subItem < item.SubItems.Count ? item.SubItems[subItem].Text : string.Empty;
            LoadEditor(editor, text);

            editor.BringToFront();
            editor.Visible = true;
            editor.Focus();

            this.editor = editor;
            this.editItem = item;
            this.editSubItem = subItem;
            editor.KeyPress += this.EditorKeyPress;
            editor.Leave += this.EditorLeave;
        }

        /// <summary>
        /// Ends the active edit, writing the editor's value into the cell when acceptChanges is set,
        /// and hides the editor. Does nothing when no edit is active.
        /// </summary>
        public void EndEditing(bool acceptChanges)
        {
            Control editor = this.editor;
            if (editor == null)
                return;

            // Cleared first, so calls from events raised below (Leave on hiding) do nothing.
            ListViewItem item = this.editItem;
            this.editor = null;
            this.editItem = null;
            editor.KeyPress -= this.EditorKeyPress;
            editor.Leave -= this.EditorLeave;

            if (acceptChanges)
            {
                string text = EditorText(editor);
                if (text != null)
                    item.SubItems[this.editSubItem].Text = text;
            }

            bool hadFocus = editor.ContainsFocus;
            editor.Visible = false;
            if (hadFocus)
                this.Focus();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (!this.DoubleClickActivation)
                this.RaiseSubItemClicked(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (this.DoubleClickActivation)
                this.RaiseSubItemClicked(e);
        }

        private void RaiseSubItemClicked(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || this.View != View.Details || this.SubItemClicked == null)
                return;

            ListViewItem item = this.Items.Cast<ListViewItem>()
                .FirstOrDefault(i => e.Y >= i.Bounds.Top && e.Y < i.Bounds.Bottom);
            if (item == null)
                return;

            // Columns are laid out in display order from the row's left edge, which moves left
            // when the view is scrolled sideways.
            int x = item.Bounds.Left;
            foreach (ColumnHeader column in this.ColumnsInDisplayOrder())
            {
                if (e.X >= x && e.X < x + column.Width)
                {
                    this.SubItemClicked(this, new SubItemEventArgs(item, column.Index));
                    return;
                }

                x += column.Width;
            }
        }

        private ColumnHeader[] ColumnsInDisplayOrder()
        {
            return this.Columns.Cast<ColumnHeader>().OrderBy(c => c.DisplayIndex).ToArray();
        }

        /// <summary>Bounds of a cell in the list view's client coordinates.</summary>
        private Rectangle GetCellBounds(ListViewItem item, int subItem)
        {
            Rectangle row = item.Bounds;
            int x = row.Left;
            foreach (ColumnHeader column in this.ColumnsInDisplayOrder())
            {
                if (column.Index == subItem)
                    return new Rectangle(x, row.Top, column.Width, row.Height);

                x += column.Width;
            }

            return row;
        }

        private static void LoadEditor(Control editor, string text)
        {
            ComboBox comboBox = editor as ComboBox;
            NumericUpDown numericUpDown = editor as NumericUpDown;
            if (comboBox != null)
            {
                int index = comboBox.FindStringExact(text);
                if (index >= 0 || comboBox.DropDownStyle == ComboBoxStyle.DropDownList)
                    comboBox.SelectedIndex = index;
                else
                    comboBox.Text = text;
            }
            else if (numericUpDown != null)
            {
                decimal value;
                if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out value))
                    numericUpDown.Value = Math.Min(numericUpDown.Maximum, Math.Max(numericUpDown.Minimum, value));
            }
            else
            {
                editor.Text = text;
            }
        }

        /// <summary>The text to write back, or null to leave the cell as it was.</summary>
        private static string EditorText(Control editor)
        {
            ComboBox comboBox = editor as ComboBox;
            NumericUpDown numericUpDown = editor as NumericUpDown;
            if (numericUpDown != null)
                return numericUpDown.Value.ToString();
            // A drop-down list with nothing chosen has no text; the cell keeps its value.
            if (comboBox != null && comboBox.DropDownStyle == ComboBoxStyle.DropDownList && comboBox.SelectedIndex < 0)
                return null;
            return editor.Text;
        }

        private void EditorKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter || e.KeyChar == (char)Keys.Escape)
            {
                e.Handled = true;
                this.EndEditing(e.KeyChar == (char)Keys.Enter);
            }
        }

        private void EditorLeave(object sender, EventArgs e)
        {
            this.EndEditing(true);
        }
    }
}
