using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvirix;
using Lorvirix.UI.WinForms;
using Lorvirix.Views;

internal sealed partial class ProductSplashView : LorvirixProductView, IEvaluationView
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="ProductSplashView"/> class.
    /// </summary>
    public ProductSplashView()
    {
        InitializeComponent();
    }

    #endregion // Construction

    #region Methods

    /// <summary>
    /// Shows this instance as modal dialog.
    /// </summary>
    public void ShowView()
    {
        // The first maximized open form becomes the owner, falling back to the first open form, so
        // the splash centers over and stays above the main window; with no open forms it is shown
        // unowned.
        var owner = Application.OpenForms.Cast<Form>().Any()
            ? Application.OpenForms.Cast<Form>().FirstOrDefault(
                form => { return form.WindowState == FormWindowState.Maximized; })
            ?? Application.OpenForms.Cast<Form>().FirstOrDefault()
            : null;
        ShowModal(owner);
    }

    /// <summary>
    /// Shows this instance as modal dialog.
    /// </summary>
    /// <param name="owner">The owner.</param>
    public void ShowModal(IWin32Window owner)
    {
        // A null owner goes to the parameterless ShowDialog, which lets Windows Forms pick the
        // active window as owner.
        if (owner == null)
        {
            ShowDialog();
            return;
        }

        ShowDialog(owner);
    }

    #endregion // Methods

    #region Protected Members

    /// <summary>Raises the <see cref="E:System.Windows.Forms.Form.Load" /> event.</summary>
    /// <param name="e">An <see cref="T:System.EventArgs" />that contains the event data.</param>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        // Product may be null; the controls then keep no icon and an empty name instead of
        // throwing.
        this.productIconPictureBox.Image = this.Product?.Icon as Image;
        this.productNameLabel.Text = this.Product?.Name;
        var productLicense = this.Product?.License;
        if (productLicense != null)
        {
            // A lifetime license has no remaining usage days.
            var usageDays = (productLicense.Status & LicenseStatus.LifeTime) == LicenseStatus.LifeTime
                ? 0
                : productLicense.RemainingUsageDays + 1;

            // The label text from resources is used as the format pattern, so this runs once per
            // load; formatting again would find no placeholder left. The added day counts the
            // current day, e.g. 0 remaining days shows 1.
            this.evaluationPeriodLabel.Text = StringHelper.Format(this.evaluationPeriodLabel.Text, usageDays);
        }

        // Started after the texts are set so the five second interval counts from the load; each
        // tick closes the dialog, which ends ShowDialog.
        this.closeTimer.Start();
    }

    /// <summary>Paints the background and draws a border around the form.</summary>
    /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs" /> that contains the event data.</param>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
        base.OnPaintBackground(e);
        // The form has no border style, so a one-pixel frame is drawn by hand; Width - 1 and
        // Height - 1 keep the right and bottom edges inside the client area.
        e.Graphics.DrawRectangle(Pens.DarkGray, 0, 0, Width - 1, Height - 1);
    }

    #endregion // Protected Members

    #region Event Handling

    private void OnCloseTimerTick(object sender, EventArgs e)
    {
        Close();
    }

    #endregion // Event Handling
}
