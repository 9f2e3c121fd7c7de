namespace Lorvirix
{
    /// <summary>
    /// Window messages sent to controls.
    /// </summary>
    internal enum WindowMessages
    {
        /// <summary>Switches the redrawing of a window on (wParam 1) or off (wParam 0).</summary>
        WM_SETREDRAW = 0x000B
    }
}
