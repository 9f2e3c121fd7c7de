namespace Lorvirix.Dialogs
{
    /// <summary>
    /// The buttons of a message dialog; the values of <see cref="System.Windows.Forms.MessageBoxButtons"/>.
    /// </summary>
    public enum MessageDialogButtons
    {
        OK = 0,
        OKCancel = 1,
        AbortRetryIgnore = 2,
        YesNoCancel = 3,
        YesNo = 4,
        RetryCancel = 5
    }
}
