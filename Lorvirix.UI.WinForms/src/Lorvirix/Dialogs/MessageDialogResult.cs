namespace Lorvirix.Dialogs
{
    /// <summary>
    /// The button a message dialog was closed with; the values of <see cref="System.Windows.Forms.DialogResult"/>.
    /// </summary>
    public enum MessageDialogResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Abort = 3,
        Retry = 4,
        Ignore = 5,
        Yes = 6,
        No = 7
    }
}
