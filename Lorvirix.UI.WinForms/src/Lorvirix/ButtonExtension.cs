using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Lorvirix.Platform.Windows;

namespace Lorvirix
{
    /// <summary>
    /// Provides extensions for <see cref="Button" /> class.
    /// </summary>
    [SuppressMessage(
        "Microsoft.Interoperability",
        "CA1404:CallGetLastErrorImmediatelyAfterPInvoke",
        Justification = "We don't need the GetLastWin32Error call here.")]
    public static class ButtonExtension
    {
        #region Methods

        /// <summary>
        /// Sets the button in elevated state.
        /// </summary>
        /// <param name="button">The button.</param>
        /// <param name="isElevated">if set to <c>true</c> the button shows the elevation shield.</param>
        public static void SetElevated(this Button button, bool isElevated)
        {
            // Button.Handle below would create or need a live window handle, so a null button is
            // rejected first.
            Guard.DenyNull(button, nameof(button), false);

            // The elevation shield is only drawn by the system when the button uses the system flat style.
            button.FlatStyle = FlatStyle.System;
            // BCM_SETSHIELD takes 1 to show the shield and 0 to hide it in lParam; reading Handle
            // creates the handle if needed, so the flat style set above is applied before the
            // message is sent.
            User32.SendMessage(button.Handle, 0x160C /* BCM_SETSHIELD */, IntPtr.Zero,
                (IntPtr)(isElevated ? 1 : 0));
        }

        #endregion // Methods
    }
}
