namespace Lorvirix.Dialogs
{
    /// <summary>
    /// The default button of a message dialog; the values of <see cref="System.Windows.Forms.MessageBoxDefaultButton"/>.
    /// </summary>
    public enum MessageDialogDefaultButton
    {
        Button1 = 0,
        Button2 = 0x100,
        Button3 = 0x200
    }
}
