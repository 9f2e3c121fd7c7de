/*
 * Shows a single control in a drop-down sized to that control plus three pixels each way and
 * pinned there. Setting the content swaps the hosting item and, for content implementing
 * INotifyPopupClose, the close subscription. When that content asks to close, the result is stored
 * and the drop-down closes with a matching reason. Transparency can be switched on, which changes
 * paint styles, adds a transparent window style and skips the drop-down's own painting.
 */
using System;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Lorvirix.UI.WinForms
{
    public class Popup : ToolStripDropDown
    {
        private Control _content;
        private ToolStripControlHost _host;
        private DialogResult _dialogResult;
        private bool _isTransparent;

        public Popup()
        {
            InitControls();
        }

        public Popup(Control content)
            : this()
        {
            this.Content = content;
        }

        public Control Content
        {
            get { return _content; }
            set
            {
                // Setting the same control does nothing; null removes the current one and leaves
                // the popup empty.
                if (_content != value)
                {
                    if (_content != null) { Remove(); }
                    _content = value;
                    if (_content != null) { Add(); }
                }
            }
        }

        public DialogResult DialogResult
        {
            get { return _dialogResult; }
        }

        public bool IsTransparent
        {
            get { return _isTransparent; }
            set
            {
                if (_isTransparent != value)
                {
                    _isTransparent = value;
                    // CreateParams is read when the window handle is created, so the transparent
                    // window style follows this value from the next handle creation, while these
                    // paint styles apply at once.
                    SetStyle(ControlStyles.SupportsTransparentBackColor, _isTransparent);
                    SetStyle(ControlStyles.OptimizedDoubleBuffer, !_isTransparent);
                    SetStyle(ControlStyles.UserPaint, _isTransparent);
                    // Without transparency support only an opaque colour is allowed, so the default
                    // comes back.
                    this.BackColor = _isTransparent ? Color.Transparent : Color.Empty;
                    this.Refresh();
                }
            }
        }

        protected override CreateParams CreateParams
        {
            [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
            get
            {
                var cp = base.CreateParams;
                if (IsTransparent) { cp.ExStyle |= 0x20; } // WS_EX_TRANSPARENT
                return cp;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // While transparent, the drop-down's own painting is skipped; the hosted control still
            // paints itself as a child.
            if (!IsTransparent) { base.OnPaint(e); }
            // Size is reapplied on every paint, so the popup follows any later change to the
            // content's size; a popup without content keeps its size.
            if (_content != null) { ResizeAndStretch(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (!IsTransparent) { base.OnPaintBackground(e); }
        }

        private void Add()
        {
            _content.Dock = DockStyle.Fill;
            // No margin or padding, so the hosted control fills the item edge to edge.
            _host = new ToolStripControlHost(_content) { Margin = Padding.Empty, Padding = Padding.Empty };
            this.Items.Add(_host);
            ResizeAndStretch();
            var closable = _content as INotifyPopupClose;
            // Unsubscribed again in Remove, so a replaced control can no longer close this popup.
            if (closable != null) { closable.Close += Content_Close; }
        }

        private void Remove()
        {
            this.Items.Remove(_host);
            var closable = _content as INotifyPopupClose;
            if (closable != null) { closable.Close -= Content_Close; }
        }

        private void Content_Close(object sender, PopupCloseEventArgs e)
        {
            // Stored before closing so Closing and Closed handlers read the new result; OK reports
            // ItemClicked, any other result CloseCalled.
            _dialogResult = e.DialogResult;
            if (_dialogResult == DialogResult.OK)
            {
                Close(ToolStripDropDownCloseReason.ItemClicked);
            }
            else
            {
                Close(ToolStripDropDownCloseReason.CloseCalled);
            }
        }

        private void InitControls()
        {
            // Double buffering and painting only in WM_PAINT cut flicker; ResizeRedraw repaints on
            // every size change.
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        private void ResizeAndStretch()
        {
            var contentSize = _content.Size;
            // A 200x100 control gives a 203x103 popup, and minimum and maximum are set to the same
            // sizes so neither popup nor control is resized later.
            var combinedSize = new Size(contentSize.Width + 3, contentSize.Height + 3);
            // AutoSize is off so the size set here is not recalculated from the items.
            this.AutoSize = false;
            this.Size = combinedSize;
            // Setting the popup size can resize the docked control, so its measured size is put
            // back.
            _content.Size = contentSize;
            this.MinimumSize = combinedSize;
            _content.MinimumSize = contentSize;
            this.MaximumSize = combinedSize;
            _content.MaximumSize = contentSize;
        }
    }
}
