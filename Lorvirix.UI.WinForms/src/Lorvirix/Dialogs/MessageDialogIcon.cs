namespace Lorvirix.Dialogs
{
    /// <summary>
    /// The icon of a message dialog; the values of <see cref="System.Windows.Forms.MessageBoxIcon"/>.
    /// </summary>
    public enum MessageDialogIcon
    {
        None = 0,
        Hand = 0x10,
        Stop = 0x10,
        Error = 0x10,
        Question = 0x20,
        Exclamation = 0x30,
        Warning = 0x30,
        Asterisk = 0x40,
        Information = 0x40
    }
}
