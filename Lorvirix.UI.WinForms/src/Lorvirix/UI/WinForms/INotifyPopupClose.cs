namespace Lorvirix.UI.WinForms
{
    /// <summary>
    /// Content of a <see cref="Popup"/> that asks the popup to close with a result.
    /// </summary>
    public interface INotifyPopupClose
    {
        /// <summary>Occurs when the content wants the popup closed.</summary>
        event System.EventHandler<PopupCloseEventArgs> Close;
    }
}
