using System;
using System.Windows.Forms;

namespace Lorvirix.UI.WinForms
{
    /// <summary>
    /// Data of <see cref="INotifyPopupClose.Close"/>: the result the popup closes with.
    /// </summary>
    public class PopupCloseEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance with the given result.</summary>
        public PopupCloseEventArgs(DialogResult dialogResult)
        {
            DialogResult = dialogResult;
        }

        /// <summary>Gets the result the popup closes with.</summary>
        public DialogResult DialogResult { get; }
    }
}
