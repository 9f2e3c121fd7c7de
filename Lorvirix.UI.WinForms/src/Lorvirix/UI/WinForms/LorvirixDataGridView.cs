/*
 * Lets the grid's selected rows be dragged as a block, with a picture of those rows following the
 * pointer while it is over the grid. A left press on a row records a drag box. When multi-row
 * dragging is on, the press is also held back from the base grid so the current selection
 * survives. A move out of that box builds the picture and starts the drag, and a release without a
 * drag replays the held press. Drag enter, over, leave and drop show, move and hide the picture,
 * and key events from a cell editor are passed on to the grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvirix.UI.WinForms
{
    public class LorvirixDataGridView : DataGridView
    {
        private bool _allowMultiRowDragDrop;
        /// <summary>
        /// Child picture box drawn over the grid as the drag picture. OnMouseMove sets its size
        /// before GetImageOfSelectedRows reads it, and it is visible only while a drag is over the
        /// grid.
        /// </summary>
        private PictureBox _cursor;
        /// <summary>
        /// Area of the system drag size centred on the last left press on a row. It is empty when
        /// the press missed every row or after a drag leaves, and then OnMouseMove starts no drag.
        /// </summary>
        private Rectangle _dragBoxFromMouseDown;
        /// <summary>
        /// Press held back from the base grid until release; set only when a left press hit a row
        /// while multi-row dragging was on.
        /// </summary>
        private MouseEventArgs _dragMouseEvent;
        /// <summary>
        /// Row hit by the last left press, or -1 when it hit headers or empty space.
        /// </summary>
        private int _rowIndexFromMouseDown;
        private EventHandler _allowMultiRowDragDropChanged;

        public LorvirixDataGridView()
        {
            this.DragLeave += this.DataGridView_DragLeave;

            // picture box for multi-row image
            _cursor = new PictureBox();
            _cursor.Parent = this;
            _cursor.Visible = false;

            // The field starts false and the default here is true, so this normally raises the
            // changed event, before any handler can have been attached.
            this.ResetAllowMultiRowDragDrop();
        }

        public event EventHandler AllowMultiRowDragDropChanged
        {
            add { _allowMultiRowDragDropChanged += value; }
            remove { _allowMultiRowDragDropChanged -= value; }
        }

        [DefaultValue(true)]
        public bool AllowMultiRowDragDrop
        {
            get { return _allowMultiRowDragDrop; }
            set
            {
                if (_allowMultiRowDragDrop != value)
                {
                    _allowMultiRowDragDrop = value;
                    this.OnAllowMultiRowDragDropChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual bool DefaultAllowMultiRowDragDrop
        {
            get { return true; }
        }

        private IEnumerable<DataGridViewRow> SortedSelectedRows()
        {
            var rows = new List<DataGridViewRow>(EnumerableHelper.Cast<DataGridViewRow>(SelectedRows));
            // Row indexes are non-negative, so subtraction sorts them ascending without overflow;
            // the dragged array and the stacked picture follow grid order whatever order the rows
            // were selected in.
            rows.Sort((row1, row2) => row1.Index - row2.Index);
            return rows;
        }

        public void ResetAllowMultiRowDragDrop()
        {
            this.AllowMultiRowDragDrop = this.DefaultAllowMultiRowDragDrop;
        }

        public void UnselectAll()
        {
            this.ClearSelection();
        }

        protected virtual void OnAllowMultiRowDragDropChanged(EventArgs e)
        {
            var handler = _allowMultiRowDragDropChanged;
            if (handler != null) { handler(this, e); }
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            // The base drop, and with it the DragDrop event, runs only while the picture is shown,
            // that is after DragEnter with no DragLeave since; the selection is cleared before it.
            if (_cursor.Visible)
            {
                _cursor.Visible = false;
                this.UnselectAll();
                base.OnDragDrop(e);
            }
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            // Every drag that enters is offered a move, whatever data it carries.
            e.Effect = DragDropEffects.Move;
            var point = this.PointToClient(new Point(e.X, e.Y));
            _cursor.Left = point.X;
            _cursor.Top = point.Y;
            _cursor.Visible = true;
            base.OnDragEnter(e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            var point = this.PointToClient(new Point(e.X, e.Y));
            _cursor.Left = point.X;
            _cursor.Top = point.Y;
            base.OnDragOver(e);
        }

        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            var control = e.Control;
            // The editing control can be reused across cells, so each handler is removed before it
            // is added to keep a single subscription.
            control.PreviewKeyDown -= control_PreviewKeyDown;
            control.PreviewKeyDown += control_PreviewKeyDown;
            control.KeyDown -= control_KeyDown;
            control.KeyDown += control_KeyDown;
            control.KeyPress -= control_KeyPress;
            control.KeyPress += control_KeyPress;
            control.KeyUp -= control_KeyUp;
            control.KeyUp += control_KeyUp;
            base.OnEditingControlShowing(e);
        }

        protected sealed override void OnMouseDown(MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                _rowIndexFromMouseDown = this.HitTest(e.X, e.Y).RowIndex;
                // -1 means the press hit headers or empty space, so no drag can start from it.
                if (_rowIndexFromMouseDown == -1)
                {
                    _dragBoxFromMouseDown = Rectangle.Empty;
                    _dragMouseEvent = null;
                }
                else
                {
                    // With a 4x4 drag size and a press at (100, 50), the box spans (98, 48) to
                    // (102, 52); the drag starts once the pointer leaves it.
                    var dragSize = SystemInformation.DragSize;
                    _dragBoxFromMouseDown = new Rectangle(
                        new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)),
                        dragSize);
                    if (this.AllowMultiRowDragDrop)
                    {
                        // Skipping the base press keeps a multi-row selection intact when one of
                        // its rows is pressed; OnMouseUp replays the press if no drag started.
                        _dragMouseEvent = e;
                        return;
                    }
                }
            }
            base.OnMouseDown(e);
        }

        protected sealed override void OnMouseMove(MouseEventArgs e)
        {
            var selectedRowCount = this.SelectedRows.Count;
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // Needs a selection, a recorded press on a row and a move past the drag box.
                if (selectedRowCount != 0 && !_dragBoxFromMouseDown.IsEmpty && !_dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    // The size is set here because GetImageOfSelectedRows sizes its bitmap from
                    // the picture box: three selected rows with a template height of 22 give 66
                    // pixels.
                    _cursor.Height = this.RowTemplate.Height * selectedRowCount;
                    _cursor.Width = this.Width;
                    // The previous picture is released before the new one replaces it.
                    _cursor.Image?.Dispose();
                    _cursor.Image = this.GetImageOfSelectedRows();
                    if (this.AllowMultiRowDragDrop)
                    {
                        // DoDragDrop blocks until the drop or cancel; only then does the base move
                        // run.
                        this.DoDragDrop(EnumerableHelper.ToArray<DataGridViewRow>(this.SortedSelectedRows()), DragDropEffects.Move);
                    }
                    else
                    {
                        // With multi-row dragging off, the base press has already run and selected
                        // the clicked row, and only the first entry of the selection is sent.
                        this.DoDragDrop(new[] { this.SelectedRows[0] }, DragDropEffects.Move);
                    }
                }
            }
            base.OnMouseMove(e);
        }

        protected sealed override void OnMouseUp(MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left && _dragMouseEvent != null)
            {
                // Replays the held press so a click without a drag selects as the base grid would;
                // the replay is skipped if multi-row dragging was switched off in between.
                if (this.AllowMultiRowDragDrop)
                {
                    base.OnMouseDown(_dragMouseEvent);
                }
                _dragMouseEvent = null;
            }
            base.OnMouseUp(e);
        }

        private Image GetRowImage(int rowIndex)
        {
            // A row scrolled out of view has no part inside the grid and no picture, so nothing is
            // rendered for it.
            var gridRectangle = new Rectangle(Point.Empty, this.Size);
            var rowRectangle = Rectangle.Intersect(this.GetRowDisplayRectangle(rowIndex, true), gridRectangle);
            if (rowRectangle.Width == 0 || rowRectangle.Height == 0)
                return null;
            // The whole grid is drawn and the row area cut out of it; the caller owns and disposes
            // the clone.
            using var fullImage = new Bitmap(this.Width, this.Height);
            this.DrawToBitmap(fullImage, gridRectangle);
            var clonedRowImage = fullImage.Clone(rowRectangle, fullImage.PixelFormat);
            using (var graphics = Graphics.FromImage(clonedRowImage))
            {
                // A one-pixel pen covers width plus one pixels, so the frame is one smaller than
                // the image: a 300x22 row gets a frame from (0,0) to (299,21).
                graphics.DrawRectangle(Pens.Black, new Rectangle(0, 0, clonedRowImage.Width - 1, clonedRowImage.Height - 1));
            }
            return clonedRowImage;
        }

        private Bitmap GetImageOfSelectedRows()
        {
            var rowHeight = this.RowTemplate.Height;
            // Sized from the picture box, so OnMouseMove must set its size first.
            var multiRowImage = new Bitmap(_cursor.Width, _cursor.Height);
            using (var graphics = Graphics.FromImage(multiRowImage))
            {
                var point = Point.Empty;
                foreach (var row in this.SortedSelectedRows())
                {
                    using (var rowImage = GetRowImage(row.Index))
                    {
                        if (rowImage != null)
                            graphics.DrawImage(rowImage, point);
                    }
                    // Row pictures are stacked top to bottom, one template height apart; a row
                    // without a picture leaves its place blank.
                    point.Y += rowHeight;
                }
            }
            return multiRowImage;
        }

        private void DataGridView_DragLeave(object sender, EventArgs e)
        {
            _cursor.Visible = false;
            _dragBoxFromMouseDown = Rectangle.Empty;
            _dragMouseEvent = null;
            // Repaints the grid and its children to clear where the hidden picture was drawn.
            this.Invalidate(true);
        }

        private void control_KeyDown(object sender, KeyEventArgs e)
        {
            // Left and Right stay with the editor; every other key also goes through the grid's
            // own key handling and events.
            if (e.KeyCode != Keys.Left && e.KeyCode != Keys.Right)
            {
                this.OnKeyDown(e);
            }
        }

        private void control_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every character is passed on, with no key excluded.
            this.OnKeyPress(e);
        }

        private void control_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Left && e.KeyCode != Keys.Right)
            {
                this.OnKeyUp(e);
            }
        }

        private void control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode != Keys.Left && e.KeyCode != Keys.Right)
            {
                this.OnPreviewKeyDown(e);
            }
        }
    }
}
