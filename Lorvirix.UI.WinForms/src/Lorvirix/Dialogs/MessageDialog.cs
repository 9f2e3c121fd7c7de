/*
 * Wraps the WinForms MessageBox so that every title and content string passes through Localize
 * before display, and the WinForms DialogResult comes back as a MessageDialogResult. Overloads
 * come in pairs: those without an owner call MessageBox.Show directly, while those with an owner
 * go through InvokeCenteredOnOwner. InvokeCenteredOnOwner installs a WH_CALLWNDPROCRET hook for
 * just that one modal call. While the box is open, the hook passes each processed message to
 * MessageBoxHookCallback, which moves the window receiving WM_INITDIALOG so that its centre sits
 * over the owner's centre. The ShowError, ShowInformation, ShowWarning and ShowQuestion families
 * fix the icon, and their shortest forms use Application.ProductName as the caption and a default
 * button set.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Lorvirix.Globalization;
using Lorvirix.Platform.Windows;

namespace Lorvirix.Dialogs
{
    /// <summary>
    /// The only field is a constant, so calls share no state. Every enum conversion here is a plain
    /// cast that carries the numeric value across, so MessageDialogResult, MessageDialogButtons,
    /// MessageDialogIcon and MessageDialogDefaultButton must keep the same values as DialogResult,
    /// MessageBoxButtons, MessageBoxIcon and MessageBoxDefaultButton. Otherwise a button set or
    /// result would silently map to the wrong member.
    /// </summary>
    public static class MessageDialog
    {
        /// <summary>
        /// Only this message triggers repositioning. It is sent to the box itself, not to its
        /// buttons and text, and by the time the hook sees it, the box has its final size, so its
        /// rectangle can be measured.
        /// </summary>
        private const uint WM_INITDIALOG = 0x0110;

        /// <summary>
        /// Shows the content with no caption, and the system decides where the box appears, because
        /// no owner means no hook is installed.
        /// </summary>
        public static MessageDialogResult Show( string content )
        {
            content = content.Localize();
            // Closing the single-OK box yields DialogResult.OK, which reaches the caller as
            // whichever MessageDialogResult member has the same number.
            return ( MessageDialogResult )MessageBox.Show( content ); 
        }

        public static MessageDialogResult Show( IWin32Window owner, string content )
        {
            // Content is localized before the lambda is built, so the closure captures the
            // translated text rather than the key passed in.
            content = content.Localize();
            // Owner overloads go through InvokeCenteredOnOwner so the hook is installed only for the
            // lifetime of this one call.
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content ) );
        }

        /// <summary>
        /// WinForms takes the message first and the caption second, so the arguments are passed in
        /// the reverse order of this method's parameters; swapping them would put the message in
        /// the title bar.
        /// </summary>
        public static MessageDialogResult Show( string title, string content )
        {
            title   = title.Localize();
            content = content.Localize();
            return ( MessageDialogResult )MessageBox.Show( content, title );
        }

        public static MessageDialogResult Show( IWin32Window owner, string title, string content )
        {
            title   = title.Localize();
            content = content.Localize();
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content, title ) );
        }

        /// <summary>
        /// The buttons value is cast rather than mapped, so any MessageDialogButtons value reaches
        /// MessageBox.Show unchanged as a number.
        /// </summary>
        public static MessageDialogResult Show( string title, string content, MessageDialogButtons buttons )
        {
            title   = title.Localize();
            content = content.Localize();
            return ( MessageDialogResult )MessageBox.Show( content, title, ( MessageBoxButtons )buttons );
        }

        public static MessageDialogResult Show( IWin32Window owner, string title, string content, MessageDialogButtons buttons )
        {
            title   = title.Localize();
            content = content.Localize();
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content, title, ( MessageBoxButtons )buttons ) );
        }

        public static MessageDialogResult Show( string title, string content, MessageDialogButtons buttons, MessageDialogIcon icon )
        {
            title   = title.Localize();
            content = content.Localize();
            return ( MessageDialogResult )MessageBox.Show( content, title, ( MessageBoxButtons )buttons, ( MessageBoxIcon )icon );
        }

        public static MessageDialogResult Show( IWin32Window owner, string title, string content, MessageDialogButtons buttons, MessageDialogIcon icon )
        {
            title   = title.Localize();
            content = content.Localize();
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content, title, ( MessageBoxButtons )buttons, ( MessageBoxIcon )icon ) );
        }

        public static MessageDialogResult Show( string title, string content, MessageDialogButtons buttons, MessageDialogIcon icon, MessageDialogDefaultButton defaultButton )
        {
            title   = title.Localize();
            content = content.Localize();
            return ( MessageDialogResult )MessageBox.Show( content, title, ( MessageBoxButtons )buttons, ( MessageBoxIcon )icon, ( MessageBoxDefaultButton )defaultButton );
        }

        public static MessageDialogResult Show( IWin32Window owner, string title, string content, MessageDialogButtons buttons, MessageDialogIcon icon, MessageDialogDefaultButton defaultButton )
        {
            title   = title.Localize();
            content = content.Localize();
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content, title, ( MessageBoxButtons )buttons, ( MessageBoxIcon )icon, ( MessageBoxDefaultButton )defaultButton ) );
        }

        /// <summary>
        /// The error family always shows the Error icon; this shortest form also supplies
        /// Application.ProductName as the caption and a single OK button.
        /// </summary>
        public static MessageDialogResult ShowError( string content )
        {
            content = content.Localize();
            return ( MessageDialogResult )MessageBox.Show( content, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error );
        }

        public static MessageDialogResult ShowError( IWin32Window owner, string content )
        {
            content = content.Localize();
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error ) );
        }

        public static MessageDialogResult ShowError( string title, string content )
        {
            title   = title.Localize();
            content = content.Localize();
            return ( MessageDialogResult )MessageBox.Show( content, title, MessageBoxButtons.OK, MessageBoxIcon.Error );
        }

        public static MessageDialogResult ShowError( IWin32Window owner, string title, string content )
        {
            title   = title.Localize();
            content = content.Localize();
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content, title, MessageBoxButtons.OK, MessageBoxIcon.Error ) );
        }

        public static MessageDialogResult ShowError( string title, string content, MessageDialogButtons buttons )
        {
            title   = title.Localize();
            content = content.Localize();
            return ( MessageDialogResult )MessageBox.Show( content, title, ( MessageBoxButtons )buttons, MessageBoxIcon.Error );
        }

        public static MessageDialogResult ShowError( IWin32Window owner, string title, string content, MessageDialogButtons buttons )
        {
            title   = title.Localize();
            content = content.Localize();
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content, title, ( MessageBoxButtons )buttons, MessageBoxIcon.Error ) );
        }

        public static MessageDialogResult ShowError( string title, string content, MessageDialogButtons buttons, MessageDialogDefaultButton defaultButton )
        {
            title   = title.Localize();
            content = content.Localize();
            return ( MessageDialogResult )MessageBox.Show( content, title, ( MessageBoxButtons )buttons, MessageBoxIcon.Error, ( MessageBoxDefaultButton )defaultButton );
        }

        public static MessageDialogResult ShowError( IWin32Window owner, string title, string content, MessageDialogButtons buttons, MessageDialogDefaultButton defaultButton )
        {
            title   = title.Localize();
            content = content.Localize();
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content, title, ( MessageBoxButtons )buttons, MessageBoxIcon.Error, ( MessageBoxDefaultButton )defaultButton ) );
        }

        /// <summary>
        /// The information family uses MessageBoxIcon.Asterisk, which in WinForms has the same
        /// value as MessageBoxIcon.Information, so the same icon appears either way.
        /// </summary>
        public static MessageDialogResult ShowInformation( string content )
        {
            content = content.Localize();
            return ( MessageDialogResult )MessageBox.Show( content, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
        }

        public static MessageDialogResult ShowInformation( IWin32Window owner, string content )
        {
            content = content.Localize();
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk ) );
        }

        public static MessageDialogResult ShowInformation( string title, string content )
        {
            title   = title.Localize();
            content = content.Localize();
            return ( MessageDialogResult )MessageBox.Show( content, title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
        }

        public static MessageDialogResult ShowInformation( IWin32Window owner, string title, string content )
        {
            title   = title.Localize();
            content = content.Localize();
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content, title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk ) );
        }

        public static MessageDialogResult ShowInformation( string title, string content, MessageDialogButtons buttons )
        {
            title   = title.Localize();
            content = content.Localize();
            return ( MessageDialogResult )MessageBox.Show( content, title, ( MessageBoxButtons )buttons, MessageBoxIcon.Asterisk );
        }

        public static MessageDialogResult ShowInformation( IWin32Window owner, string title, string content, MessageDialogButtons buttons )
        {
            title   = title.Localize();
            content = content.Localize();
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content, title, ( MessageBoxButtons )buttons, MessageBoxIcon.Asterisk ) );
        }

        public static MessageDialogResult ShowInformation( string title, string content, MessageDialogButtons buttons, MessageDialogDefaultButton defaultButton )
        {
            title   = title.Localize();
            content = content.Localize();
            return ( MessageDialogResult )MessageBox.Show( content, title, ( MessageBoxButtons )buttons, MessageBoxIcon.Asterisk, ( MessageBoxDefaultButton )defaultButton );
        }

        public static MessageDialogResult ShowInformation( IWin32Window owner, string title, string content, MessageDialogButtons buttons, MessageDialogDefaultButton defaultButton )
        {
            title   = title.Localize();
            content = content.Localize();
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content, title, ( MessageBoxButtons )buttons, MessageBoxIcon.Asterisk, ( MessageBoxDefaultButton )defaultButton ) );
        }

        /// <summary>
        /// The two shortest warning forms pass Exclamation, while the forms that take buttons pass
        /// Warning; in WinForms both members have the same value, so every ShowWarning overload
        /// shows the same icon.
        /// </summary>
        public static MessageDialogResult ShowWarning( string content )
        {
            content = content.Localize();
            return ( MessageDialogResult )MessageBox.Show( content, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
        }

        public static MessageDialogResult ShowWarning( IWin32Window owner, string content )
        {
            content = content.Localize();
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation ) );
        }

        public static MessageDialogResult ShowWarning( string title, string content )
        {
            title   = title.Localize();
            content = content.Localize();
            return ( MessageDialogResult )MessageBox.Show( content, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
        }

        public static MessageDialogResult ShowWarning( IWin32Window owner, string title, string content )
        {
            title   = title.Localize();
            content = content.Localize();
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation ) );
        }

        public static MessageDialogResult ShowWarning( string title, string content, MessageDialogButtons buttons )
        {
            title   = title.Localize();
            content = content.Localize();
            return ( MessageDialogResult )MessageBox.Show( content, title, ( MessageBoxButtons )buttons, MessageBoxIcon.Warning );
        }

        public static MessageDialogResult ShowWarning( IWin32Window owner, string title, string content, MessageDialogButtons buttons )
        {
            title   = title.Localize();
            content = content.Localize();
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content, title, ( MessageBoxButtons )buttons, MessageBoxIcon.Warning ) );
        }

        public static MessageDialogResult ShowWarning( string title, string content, MessageDialogButtons buttons, MessageDialogDefaultButton defaultButton )
        {
            title   = title.Localize();
            content = content.Localize();
            return ( MessageDialogResult )MessageBox.Show( content, title, ( MessageBoxButtons )buttons, MessageBoxIcon.Warning, ( MessageBoxDefaultButton )defaultButton );
        }

        public static MessageDialogResult ShowWarning( IWin32Window owner, string title, string content, MessageDialogButtons buttons, MessageDialogDefaultButton defaultButton )
        {
            title   = title.Localize();
            content = content.Localize();
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content, title, ( MessageBoxButtons )buttons, MessageBoxIcon.Warning, ( MessageBoxDefaultButton )defaultButton ) );
        }

        /// <summary>
        /// With no buttons given, questions get Yes and No, so the caller should test for the Yes
        /// and No results rather than OK.
        /// </summary>
        public static MessageDialogResult ShowQuestion( string content )
        {
            content = content.Localize();
            return ( MessageDialogResult )MessageBox.Show( content, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question );
        }

        public static MessageDialogResult ShowQuestion( IWin32Window owner, string content )
        {
            content = content.Localize();
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) );
        }

        public static MessageDialogResult ShowQuestion( string title, string content )
        {
            title   = title.Localize();
            content = content.Localize();
            return ( MessageDialogResult )MessageBox.Show( content, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question );
        }

        public static MessageDialogResult ShowQuestion( IWin32Window owner, string title, string content )
        {
            title   = title.Localize();
            content = content.Localize();
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) );
        }

        /// <summary>
        /// The caller's buttons replace the default Yes and No; the Question icon stays fixed.
        /// </summary>
        public static MessageDialogResult ShowQuestion( string title, string content, MessageDialogButtons buttons )
        {
            title   = title.Localize();
            content = content.Localize();
            return ( MessageDialogResult )MessageBox.Show( content, title, ( MessageBoxButtons )buttons, MessageBoxIcon.Question );
        }

        public static MessageDialogResult ShowQuestion( IWin32Window owner, string title, string content, MessageDialogButtons buttons )
        {
            title   = title.Localize();
            content = content.Localize();
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content, title, ( MessageBoxButtons )buttons, MessageBoxIcon.Question ) );
        }

        public static MessageDialogResult ShowQuestion( string title, string content, MessageDialogButtons buttons, MessageDialogDefaultButton defaultButton )
        {
            title   = title.Localize();
            content = content.Localize();
            return ( MessageDialogResult )MessageBox.Show( content, title, ( MessageBoxButtons )buttons, MessageBoxIcon.Question, ( MessageBoxDefaultButton )defaultButton );
        }

        public static MessageDialogResult ShowQuestion( IWin32Window owner, string title, string content, MessageDialogButtons buttons, MessageDialogDefaultButton defaultButton )
        {
            title   = title.Localize();
            content = content.Localize();
            return InvokeCenteredOnOwner( owner, () => MessageBox.Show( owner, content, title, ( MessageBoxButtons )buttons, MessageBoxIcon.Question, ( MessageBoxDefaultButton )defaultButton ) );
        }

        /// <summary>
        /// Runs for messages seen by the hook while a dialog is open, and recentres the dialog that
        /// received WM_INITDIALOG over the owner. lParam points to a CWPRETSTRUCT describing a message
        /// that has already been processed.
        /// </summary>
        private static void MessageBoxHookCallback( IWin32Window owner, IntPtr lParam )
        {
            // Copies the structure behind lParam into a managed value so that its hWnd and Message
            // fields can be read.
            var msg = ( CWPRETSTRUCT )Marshal.PtrToStructure( lParam, typeof( CWPRETSTRUCT ) );

            // Only this message is acted on, and every other message passes through untouched. Any
            // window on this thread that receives WM_INITDIALOG while the hook is active is moved,
            // not just the message box.
            if( msg.Message == WM_INITDIALOG )
            {
                var ownerRect = System.Drawing.Rectangle.Empty;
                // The arithmetic below reads the filled Rectangle as left, top, right and bottom:
                // Width and Height hold the right and bottom edges, which is why sizes are
                // computed as Width - X and Height - Y.
                User32.GetWindowRectangle( owner.Handle, ref ownerRect );

                var ownerCenter = Point.Empty;
                // Example: an owner with left 100, top 50, right 900 and bottom 650 gives a centre
                // X of 100 + (900 - 100) / 2 = 500 and a centre Y of 50 + (650 - 50) / 2 = 350.
                // Integer division drops the half pixel on odd spans.
                ownerCenter.X = ownerRect.X + ( ownerRect.Width - ownerRect.X ) / 2;
                ownerCenter.Y = ownerRect.Y + ( ownerRect.Height - ownerRect.Y ) / 2;

                var windowRect = Rectangle.Empty;
                // The dialog's rectangle comes back in the same left, top, right, bottom layout as
                // the owner's.
                User32.GetWindowRectangle( msg.hWnd, ref windowRect );
                    
                // Example: a dialog reported at left 0, top 0, right 300 and bottom 200 gives a
                // width of 300 and a height of 200.
                var width = windowRect.Width - windowRect.X;
                var height = windowRect.Height - windowRect.Y;

                var topLeft = Point.Empty;
                // Continuing the example, the top-left corner is (500 - 150, 350 - 100) = (350,
                // 250), which puts the dialog's centre on the owner's centre at (500, 350).
                topLeft.X = ownerCenter.X - width / 2;
                topLeft.Y = ownerCenter.Y - height / 2;

                // Only a negative left or top is clamped to 0. This happens when the owner sits
                // near the left or top edge and is smaller than the dialog, for example an owner
                // centre X of 100 with a dialog width of 300 gives -50, which becomes 0. The right
                // and bottom edges are not checked.
                windowRect.X = topLeft.X < 0 ? 0 : topLeft.X;
                windowRect.Y = topLeft.Y < 0 ? 0 : topLeft.Y;

                // From here on, Width and Height hold the real size instead of edges, so the
                // rectangle passed on is position plus size: (350, 250, 300, 200) in the example.
                windowRect.Width = width;
                windowRect.Height = height;

                // WM_INITDIALOG arrives before the dialog is first shown, so the box appears
                // directly at the new position.
                User32.MoveWindow( msg.hWnd, windowRect, false );
            }
        }

        /// <summary>
        /// Runs invoke inside a hook scope and converts its DialogResult. The hook has to exist
        /// before the box is created, because WM_INITDIALOG is sent during creation inside the
        /// MessageBox.Show call; a hook installed afterwards would never see it.
        /// </summary>
        private static MessageDialogResult InvokeCenteredOnOwner( IWin32Window owner, Func<DialogResult> invoke )
        {
            // The using block disposes the hook context when Show returns or throws, so the hook
            // never outlives this one dialog. The lambda ignores code and wParam, and it captures
            // owner so the callback knows whose rectangle to centre on.
            using( HookContext.Create( HookType.WH_CALLWNDPROCRET, ( code, wParam, lParam ) => MessageBoxHookCallback( owner, lParam ) ) )
            {
                // MessageBox.Show blocks until the box closes, so the whole lifetime of the dialog
                // runs inside the hook scope; the result is then cast to MessageDialogResult by
                // its numeric value.
                return ( MessageDialogResult )invoke();
            }
        }
   }
}
