using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Lorvirix
{
    /// <summary>
    /// Represents a busy indicator object, which prevents all <see cref="Application"/>s and forms windows from
    /// any user interaction and changes the cursor into the wait icon. This class controls
    /// are used to provide the busy condition, that is, at the start of a time-consuming process user interaction
    /// is disabled. Hence at the end of the process, i.e., after time-consuming process has ended or must abord
    /// into return of the method control, call the <see cref="Dispose()"/> method. Only if the instance of the
    /// respective <see cref="Application"/> and <see cref="BusyIndicator"/> no longer require resources call the
    /// <see cref="Dispose()"/> method but not upon Garbage Collection.
    /// </summary>
    /// <remarks>
    /// Use <see cref="BusyIndicator"/>s with the using statement:
    /// <code>
    /// using (BusyIndicator.Start()) {
    ///     // do long running task here
    ///     // idle time of the application, time-consuming process
    /// }
    /// </code>
    /// or wrap try and finally statements together with <see cref="BusyIndicator"/> to dispose after a time-consuming
    /// process executed.
    /// </remarks>
    /// <example>
    /// The following code example shows how to use the <see cref="BusyIndicator"/>.
    /// <code>
    /// using (BusyIndicator.Start(this)) {
    ///     // do long running task here
    ///     // idle time of the application, time-consuming process
    /// }
    /// </code>
    /// The next example shows the opposite way.
    /// <code>
    /// BusyIndicator busyIndicator = null;
    /// try {
    ///     busyIndicator = BusyIndicator.Start(this);
    ///     // do long running task here
    ///     // idle time of the application, time-consuming process
    /// } finally {
    ///     if (busyIndicator != null) {
    ///         busyIndicator.Dispose();
    ///     }
    /// }
    /// </code>
    /// </example>
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T",
        Justification = "The T refers to LORVIRIX TECHNOLOGY.")]
    public class BusyIndicator : IDisposable
    {
        private Control control;
        private bool isDisposed;

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="BusyIndicator"/> class.
        /// </summary>
        /// <param name="control">
        /// The input <see cref="T:System.Windows.Forms.Control"/> of a form which should be clicked (treated like).
        /// </param>
        private BusyIndicator(Control control) {
            // The control is kept so Dispose can undo exactly the state changed here; a null
            // control means the whole application was marked busy.
            this.control = control;
            if (control == null) {
                // Without a control only the cursor changes; no window is disabled, so input is
                // still accepted.
                Application.UseWaitCursor = true;
            } else {
                // The containing form is disabled when there is one, so every control on it
                // ignores input, not just the one passed.
                var form = control.FindForm();
                if (form == null) {
                    // A control not yet placed on a form is disabled by itself.
                    control.Enabled = false;
                    control.UseWaitCursor = true;
                } else {
                    form.Enabled = false;
                    form.UseWaitCursor = true;
                }
            }

            // Make sure the message pump is running to process events. This is required to show the
            // hourglass, for example.
            Application.DoEvents();
        }

        #endregion // Construction

        #region Class Methods

        /// <summary>
        /// Starts the busy indicator which changes into the busy condition.
        /// </summary>
        public static BusyIndicator Start() { return Start(null); }

        /// <summary>
        /// Starts the busy indicator which changes into the busy condition. The parameter
        /// control is the input <see cref="Control" /> of a form which should be clicked (treated
        /// like) to prevent it from the user gatherings.
        /// </summary>
        /// <param name="control">
        /// The input <see cref="Control" /> of a form which should be clicked (treated like).
        /// </param>
        public static BusyIndicator Start(Control control) { return new BusyIndicator(control); }

        #endregion // Class Methods

        #region Public Members

        /// <summary>
        /// Releases allocated resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion // Public Members

        #region Methods

        /// <summary>
        /// Releases allocated resources. Dispose() calls Dispose(true), since
        /// explicit Dispose of the <see cref="BusyIndicator" /> contains
        /// managed code.
        /// </summary>
        /// <param name="disposing">
        /// If true, managed and unmanaged resources can be disposed.
        /// If false, only unmanaged resources can be disposed.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // The UI state is only restored on an explicit Dispose; when called with false nothing
            // is touched, because controls must not be accessed from the finalizer thread. Only the
            // first Dispose restores it, so a second one cannot end another indicator's state.
            if (disposing && !this.isDisposed) {
                // Leave the busy condition and allow user interaction again.
                if (this.control == null) {
                    Application.UseWaitCursor = false;
                } else {
                    // Re-enabled before the form lookup so the control can take focus even if its
                    // own Enabled was cleared.
                    this.control.Enabled = true;
                    var form = this.control.FindForm();
                    if (form == null) {
                        this.control.Enabled = true;
                        this.control.UseWaitCursor = false;
                    } else {
                        // The form must be enabled before Activate and Focus, since a disabled
                        // window cannot be activated or receive focus.
                        form.Enabled = true;
                        form.UseWaitCursor = false;

                        // Activate to move the form to the front.
                        form.Activate();
                    }

                    // Give the input focus back to the control.
                    this.control.Focus();
                }

                this.control = null;
                this.isDisposed = true;
            }
        }

        #endregion // Methods
    }
}
