using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvirix.UI.WinForms;
using Xunit;

namespace Lorvirix.Tests
{
    public class ControlTests
    {
        /// <summary>A list panel whose items can be clicked from the test.</summary>
        private class ClickableListPanel : ListPanel
        {
            public void ClickItem(int index) => InvokeOnClick((Control)Items[index], EventArgs.Empty);
        }

        /// <summary>Popup content that asks to close with a result.</summary>
        private class ClosingContent : UserControl, INotifyPopupClose
        {
            public event EventHandler<PopupCloseEventArgs> Close;

            public void Finish(DialogResult result) => Close?.Invoke(this, new PopupCloseEventArgs(result));
        }

        /// <summary>A data grid whose mouse handlers the test can call.</summary>
        private class DraggableGrid : LorvirixDataGridView
        {
            public void Press(Point p) => OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));

            public void Drag(Point p) => OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, p.X, p.Y, 0));
        }

        /// <summary>A form with a menu in a field, as the designer makes it.</summary>
        private class MenuForm : Form
        {
            public readonly MenuStrip Strip = new MenuStrip();
        }

        /// <summary>Shows a form holding the control while the action runs.</summary>
        private static T WithForm<T>(Control control, Func<Form, T> action)
        {
            var result = default(T);
            var form = new Form { ClientSize = new Size(300, 200) };
            form.Controls.Add(control);
            form.Shown += (s, e) => { result = action(form); form.Close(); };
            Application.Run(form);
            return result;
        }

        [Fact]
        public void ListPanelShowsItemsFromItsDataSourceAndClickingSelects()
        {
            var values = new BindingList<string> { "red", "green", "blue" };
            var state = Ui.Run(() =>
            {
                var panel = new ClickableListPanel { Dock = DockStyle.Fill, Orientation = ListPanelOrientation.Vertical, DataSource = values };
                return WithForm(panel, form =>
                {
                    panel.ClickItem(1);
                    var repainted = false;
                    var item = (ListPanelItem)panel.Items[0];
                    item.Invalidated += (s, e) => repainted = true;
                    item.BackGradient = new Lorvirix.Drawing.ColorGradientMap();
                    return "repainted " + repainted + " " + string.Join(",", panel.Items.Select(i => i.Value)) + " at " + string.Join(",", panel.Items.Cast<Control>().Select(c => c.Top))
                        + " selected " + panel.SelectedIndex + " " + panel.SelectedValue + " of " + panel.Items.Count(i => i.IsSelected);
                });
            });

            Assert.Equal("repainted True red,green,blue at 1,153,305 selected 1 green of 1", state);
        }

        /// <summary>
        /// Shows a popup whose content closes it with the result; gives the popup's result, close reason,
        /// visibility and size once it has closed.
        /// </summary>
        private static object[] ClosePopupWith(DialogResult result) => Ui.Run(() =>
        {
            var content = new ClosingContent { Size = new Size(120, 60) };
            var popup = new Popup(content);
            ToolStripDropDownCloseReason? reason = null;
            popup.Closed += (s, e) => reason = e.CloseReason;
            popup.Opened += (s, e) => content.Finish(result);
            return WithForm(new Panel(), form =>
            {
                popup.Show(form, Point.Empty);
                while (reason == null)
                    Application.DoEvents();
                return new object[] { popup.DialogResult, reason, popup.Visible, popup.Size };
            });
        });

        [Fact]
        public void PopupClosesWithTheResultOfItsContent()
        {
            Assert.Equal(new object[] { DialogResult.OK, ToolStripDropDownCloseReason.ItemClicked, false, new Size(123, 63) }, ClosePopupWith(DialogResult.OK));
        }

        [Fact]
        public void DataGridDragsAllSelectedRowsAtOnce()
        {
            var dropped = Ui.Run(() =>
            {
                var grid = new DraggableGrid { Dock = DockStyle.Fill, AllowDrop = true, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
                grid.Columns.Add("name", "Name");
                // Row 25 lies below the grid's visible part.
                for (var index = 0; index < 30; index++)
                    grid.Rows.Add("row " + index);
                var result = new List<int>();
                var entered = false;
                var queries = 0;
                grid.DragEnter += (s, e) => entered = true;
                grid.DragDrop += (s, e) => result.AddRange(((DataGridViewRow[])e.Data.GetData(typeof(DataGridViewRow[]))).Select(r => r.Index));
                // The drop is let happen once the dragged rows entered the grid; a drag that never does is cancelled.
                grid.QueryContinueDrag += (s, e) => e.Action = entered ? DragAction.Drop : ++queries > 200 ? DragAction.Cancel : DragAction.Continue;
                return WithForm(grid, form =>
                {
                    grid.ClearSelection();
                    grid.Rows[25].Selected = true;
                    grid.Rows[3].Selected = true;
                    grid.Rows[1].Selected = true;
                    var row = grid.GetRowDisplayRectangle(1, true);
                    var press = new Point(row.X + 20, row.Y + row.Height / 2);
                    Cursor.Position = grid.PointToScreen(new Point(press.X, press.Y + 30));
                    grid.Press(press);
                    grid.Drag(new Point(press.X, press.Y + 30));
                    return new { Rows = result.ToArray(), Selected = grid.SelectedRows.Count };
                });
            });

            Assert.Equal(new[] { 1, 3, 25 }, dropped.Rows);
            Assert.Equal(0, dropped.Selected);
        }

        [Fact]
        public void BusyIndicatorShowsTheWaitCursorUntilDisposed()
        {
            var states = Ui.Run(() =>
            {
                bool during;
                using (BusyIndicator.Start())
                    during = Application.UseWaitCursor;
                return new[] { during, Application.UseWaitCursor };
            });

            Assert.Equal(new[] { true, false }, states);
        }

        [Fact]
        public void ControlExtensionLocalizesTheTextsOfAForm()
        {
            var texts = new Dictionary<string, string> { ["Title"] = "Titel", ["Name"] = "Name:", ["Cancel"] = "Abbrechen", ["Column"] = "Spalte", ["Input"] = "Eingabe" };
            using (new TestTranslations(texts))
            {
                var shown = Ui.Run(() =>
                {
                    var grid = new DataGridView();
                    grid.Columns.Add("c", "Column");
                    var group = new GroupBox { Text = "Name" };
                    group.Controls.Add(new Button { Text = "Cancel" });
                    var menu = new ToolStripMenuItem("Title") { ToolTipText = "Name" };
                    var subMenu = new ToolStripMenuItem("Cancel");
                    menu.DropDownItems.Add(subMenu);
                    using (var form = new MenuForm { Text = "Title" })
                    {
                        form.Strip.Items.Add(menu);
                        form.Controls.AddRange(new Control[] { group, grid, new TextBox { Text = "Input" } });
                        form.Localize();
                        return new[] { form.Text, group.Text, group.Controls[0].Text, grid.Columns[0].HeaderText, form.Controls[2].Text, menu.Text, menu.ToolTipText, subMenu.Text };
                    }
                });

                Assert.Equal(new[] { "Titel", "Name:", "Abbrechen", "Spalte", "Input", "Titel", "Name:", "Abbrechen" }, shown);
            }
        }

        [Fact]
        public void ListPanelKeepsItsItemsAndTheBoundListInStep()
        {
            var values = new BindingList<string> { "red", "green" };
            var other = new BindingList<string> { "one" };
            var state = Ui.Run(() =>
            {
                var panel = new ListPanel { DataSource = values };
                values.Add("blue");
                values.RemoveAt(0);
                values.Insert(0, "white");
                panel.SelectedValue = "blue";
                var shown = string.Join(",", panel.Items.Select(i => i.Value)) + " selected " + panel.SelectedValue;
                panel.DataSource = other;
                return shown + " now " + string.Join(",", panel.Items.Select(i => i.Value));
            });

            Assert.Equal("white,green,blue selected blue now one", state);
            Assert.Equal(new[] { "white", "green", "blue" }, values);
        }

        [Fact]
        public void ListPanelWritesItsOwnChangesToTheListOnceAndSelectsByEqualValue()
        {
            var values = new BindingList<string> { "a", "b", "c", "d" };
            var state = Ui.Run(() =>
            {
                var panel = new ClickableListPanel { DataSource = values };
                var changes = 0;
                panel.SelectedIndexChanged += (s, e) => changes++;
                var before = panel.SelectedIndex;
                panel.ClickItem(0);
                var clicked = before + " " + panel.SelectedIndex + " " + changes;
                panel.Items.Add(new ListPanelItem { Value = "e" });
                panel.Items.Insert(1, new ListPanelItem { Value = "x" });
                panel.Items.RemoveAt(0);
                panel.SelectedValue = new string('d', 1);
                return clicked + " " + string.Join(",", panel.Items.Select(i => i.Value)) + " selected " + panel.SelectedIndex;
            });

            Assert.Equal("-1 0 1 x,b,c,d,e selected 3", state);
            Assert.Equal(new[] { "x", "b", "c", "d", "e" }, values);
        }

        [Fact]
        public void ListPanelLaysItemsSideBySideByDefault()
        {
            var bounds = Ui.Run(() =>
            {
                var panel = new ListPanel { Size = new Size(300, 52), DataSource = new[] { 1, 2 } };
                var square = (ListPanelItem)panel.Items[1];
                square.SizeMode = ListPanelItemSizeMode.Square;
                panel.Size = new Size(300, 62);
                return panel.Items.Cast<Control>().Select(c => c.Bounds).ToArray();
            });

            Assert.Equal(new[] { new Rectangle(1, 1, 150, 60), new Rectangle(153, 1, 60, 60) }, bounds);
        }

        [Fact]
        public void PopupClosesOnAnyOtherResultAsCalled()
        {
            object[] closed = ClosePopupWith(DialogResult.Cancel);

            Assert.Equal(new object[] { DialogResult.Cancel, ToolStripDropDownCloseReason.CloseCalled }, closed.Take(2).ToArray());
        }

        [Fact]
        public void PopupWithoutContentPaintsEmpty()
        {
            var shown = Ui.Run(() => WithForm(new Panel(), form =>
            {
                var popup = new Popup();
                popup.Show(form, Point.Empty);
                popup.Refresh();
                var visible = popup.Visible;
                popup.Close();
                return visible;
            }));

            Assert.True(shown);
        }

        [Fact]
        public void BusyIndicatorOnAControlDisablesItsFormUntilDisposed()
        {
            var states = Ui.Run(() =>
            {
                var button = new Button();
                return WithForm(button, form =>
                {
                    bool[] during;
                    using (BusyIndicator.Start(button))
                        during = new[] { form.Enabled, form.UseWaitCursor };
                    return during.Concat(new[] { form.Enabled, form.UseWaitCursor }).ToArray();
                });
            });

            Assert.Equal(new[] { false, true, true, false }, states);
        }

        [Fact]
        public void ControlExtensionsSwitchDoubleBufferingDrawingAndTheShield()
        {
            var state = Ui.Run(() =>
            {
                var button = new Button();
                return WithForm(button, form =>
                {
                    form.SetDoubleBuffered(true);
                    var buffered = form.GetDoubleBuffered();
                    var invalidated = false;
                    form.SuspendDrawing();
                    form.Invalidated += (s, e) => invalidated = true;
                    form.ResumeDrawing();
                    button.SetElevated(true);
                    return new object[] { buffered, invalidated, button.FlatStyle };
                });
            });

            Assert.Equal(new object[] { true, true, FlatStyle.System }, state);
        }
    }
}
