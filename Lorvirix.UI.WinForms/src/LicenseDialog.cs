/*
 * Shows a borderless modal dialog where the user reads the state of the product's license, enters
 * a new license code, copies the machine code to the clipboard, or removes the license. Each
 * handler looks up the LicenseCode data source again from Product.License instead of caching it.
 * Typing a code validates it at once and enables activation. Every button click goes through one
 * handler that sets _success, and OnClosing uses that flag to block closing until an action
 * succeeds. Activation and removal run in-process when the user already has elevated privileges,
 * and otherwise relaunch the executable through UserAccountControl.Start with command-line
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Lorvirix;
using Lorvirix.Globalization;
using Lorvirix.Security;
using Lorvirix.UI.WinForms;
using Lorvirix.Views;

/// <summary>
/// Dialog behind ILicenseView; all license data it shows comes from the inherited Product property.
/// </summary>
internal sealed class LicenseDialog : LorvirixProductView, ILicenseView, IProductView
{
    //---------------------------------------------------------------------
    //  Constructor(s) / Destructor
    //---------------------------------------------------------------------
    #region === Constructor(s) / Destructor ================================================

    public LicenseDialog()
    {
        InitializeComponent();

        // The designer stores the valid-key image in Image and the invalid-key image in
        // InitialImage; both are captured before Image is overwritten, so OnLicenseCodeTextChanged
        // can swap between them.
        _imageLicenseKeyValid = _imageLicenseKey.Image;
        _imageLicenseKeyInvalid = _imageLicenseKey.InitialImage;

        Text = Lorvirix.Resources.Planetpin;
        // Activation stays disabled, and the invalid image stays shown, until
        // OnLicenseCodeTextChanged validates the typed text.
        _buttonActivateProduct.Enabled = false;
        _imageLicenseKey.Image = _imageLicenseKeyInvalid;
        UpdateView();
    }

    #endregion

    //---------------------------------------------------------------------
    //  Member(s)
    //---------------------------------------------------------------------
    #region === Member(s) ==================================================================

    public bool ShowView()
    {
        // The owner is preferably a LorvirixWindow, otherwise any open form. With no forms open,
        // the dialog is shown without an owner.
        var windows = Application.OpenForms.Cast<Form>();
        Form owner = null;
        if (windows.Any())
        {
            owner = windows.FirstOrDefault(window => window is LorvirixWindow);
            if (owner == null)
                owner = windows.FirstOrDefault();
        }

        return this.ShowModal(owner);
    }
    public bool ShowModal(IWin32Window owner)
    {
        // A true result needs DialogResult.OK, which the designer gives only to the activate
        // button; the cancel button carries DialogResult.Cancel and so yields false.
        return (owner == null ? ShowDialog() : ShowDialog(owner)) == DialogResult.OK;
    }
    protected override void OnClosing(CancelEventArgs e)
    {
        // Blocks every close while _success is false, so a failed activation keeps the dialog open
        // even though the activate button carries DialogResult.OK.
        e.Cancel = !_success;
        base.OnClosing(e);
    }
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        _pictureBoxProduct.Image = Product?.Icon as Image;
        _labelProduct.Text = Product?.Name;

        // Both buttons are marked with SetElevated because their actions may relaunch the
        // executable through UserAccountControl.Start when the user lacks elevated privileges.
        _buttonRemoveLicense.SetElevated(true);
        _buttonActivateProduct.SetElevated(true);

        UpdateView();
    }
    protected override void OnPaintBackground(PaintEventArgs e)
    {
        base.OnPaintBackground(e);

        // FormBorderStyle.None leaves the form without a frame, so a one-pixel border is drawn;
        // Width - 1 and Height - 1 keep its right and bottom edges inside the form.
        e.Graphics.DrawRectangle(Pens.DarkGray, 0, 0, Width - 1, Height - 1);
    }
    /// <summary>
    /// Returns true when the code was applied in-process or UserAccountControl.Start returned true;
    /// false when elevated without a LicenseCode data source, or when the relaunch fails.
    /// </summary>
    bool ActivateProduct(string licenseCode)
    {
        bool success = false;

        string executablePath = Application.ExecutablePath;
        ILicense license = Product?.License;
        LicenseCode licensecode = null;
        if (license != null)
            licensecode = license.DataSources.OfType<LicenseCode>().FirstOrDefault();

        if (WindowsUser.HasElevatedPrivileges)
        {
            if (licensecode != null)
            {
                // The existing license data is removed before Apply, so the new code replaces it.
                licensecode.Remove();
                success = licensecode.Apply(licenseCode);
            }
        }
        else
        {
            // Without elevation the executable is relaunched with check, remove and apply
            // arguments; the validation key and the new code are wrapped in double quotes so each
            // stays one argument, and a null key formats as an empty pair of quotes.
            var args = new string[]
            {
                UserAccountControl.Argument_CheckLicense,
                UserAccountControl.Argument_RemoveLicense + string.Format(@"""{0}""", licensecode?.ValidationKey),
                UserAccountControl.Argument_ApplyLicense + string.Format(@"""{0}""", licenseCode),
            };
            // Success is taken from Start alone; the local Remove is then called without checking
            // its result.
            if (UserAccountControl.Start(executablePath, args))
            {
                success = true;
                if (licensecode != null)
                    licensecode.Remove();
            }
        }

        return success;
    }
    void OnLicenseCodeKeyDown(object sender, KeyEventArgs e)
    {
        var textBox = sender as TextBox;
        // A multiline text box does not handle Ctrl+A by itself, so this provides select-all.
        if (textBox != null && (e.Control) && (e.KeyCode == Keys.A))
        {
            textBox.SelectAll();
        }
    }
    void OnLicenseCodeTextChanged(object sender, EventArgs e)
    {
        if (sender == _licenseCode)
        {
            bool isValid = false;

            ILicense license = Product?.License;
            LicenseCode licensecode = null;
            if (license != null)
                licensecode = license.DataSources.OfType<LicenseCode>().FirstOrDefault();

            // With no LicenseCode data source the text never validates, so activation stays
            // disabled.
            if (licensecode != null)
                isValid = licensecode.Validate(_licenseCode.Text);

            if (isValid)
                _imageLicenseKey.Image = _imageLicenseKeyValid;
            else
                _imageLicenseKey.Image = _imageLicenseKeyInvalid;

            _buttonActivateProduct.Enabled = isValid;
        }
    }
    void OnButtonClicked(object sender, EventArgs e)
    {
        ILicense license = Product?.License;
        LicenseCode licensecode = null;
        if (license != null)
            licensecode = license.DataSources.OfType<LicenseCode>().FirstOrDefault();

        // Activate and cancel start out as successful. Copy, remove and a click on the form
        // itself, which the designer also wires here, leave _success false, so the dialog
        // refreshes instead of closing.
        _success = sender == _buttonActivateProduct || sender == _buttonCancel;
        if (sender == _buttonCopyToClipboard)
        {
            if (licensecode != null)
            {
                // The BusyIndicator scope is disposed when the using block exits, including on the
                // early returns below.
                using (BusyIndicator.Start(_buttonCopyToClipboard))
                {
                    string copyString;
                    try
                    {
                        // If the machine code cannot be read, the error is shown with its message
                        // and the handler returns without touching the clipboard.
                        copyString = licensecode.GetLocalMachineCodeAsString();
                    }
                    catch (Exception ex) when (ex.CanCatch())
                    {
                        MessageBox.Show(LocalizationManager.Localize(Lorvirix.Resources.ProductView_UnableToCopyLocalMachineCode) + " " +
                            Lorvirix.Resources.TryAgainIfProblemPersist + ex.Message,
                            LorvirixApplication.Name ?? Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Clipboard.SetText throws while another process holds the clipboard, so the
                    // call is retried. Attempts 0 to 49 each sleep 20 ms after failing, and a
                    // failure at attempt 50 shows the error: 51 tries over about one second.
                    int attempt = 0;
                    while (true)
                    {
                        try
                        {
                            Clipboard.SetText(copyString);
                            break;
                        }
                        catch (Exception ex) when (ex.CanCatch())
                        {
                            if (attempt >= 50)
                            {
                                MessageBox.Show(LocalizationManager.Localize(Lorvirix.Resources.MachineCodeCouldNotBeCopied) + " " +
                                    Lorvirix.Resources.TryAgainIfProblemPersist + ex.Message,
                                    LorvirixApplication.Name ?? Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            else
                                System.Threading.Thread.Sleep(20);
                        }
                        ++attempt;
                    }
                }
                MessageBox.Show(LocalizationManager.Localize(Lorvirix.Resources.MachineCodeCopiedToClipboard), LorvirixApplication.Name ?? Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        else if (sender == _buttonRemoveLicense)
        {
            if (licensecode != null)
            {
                // Removal happens only after a Yes answer. Its result is unused and _success stays
                // false, so UpdateView then refreshes the status.
                if (MessageBox.Show(LocalizationManager.Localize(Lorvirix.Resources.RemoveLicense), LorvirixApplication.Name ?? Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    using (BusyIndicator.Start(_buttonRemoveLicense))
                    {
                        RemoveLicense();
                    }
                }
            }
        }
        else if (sender == _buttonActivateProduct && licensecode != null)
        {
            using (BusyIndicator.Start(_buttonActivateProduct))
            {
                // Replaces the true set above, so a failed activation keeps the dialog open and
                // refreshes it.
                _success = ActivateProduct(_licenseCode.Text);
            }
        }

        if (_success)
            Close();
        else
            UpdateView();
    }
    /// <summary>
    /// Mirrors ActivateProduct: it removes in-process when elevated, and otherwise relaunches with
    /// check, remove and activate arguments and then removes locally. It returns the local Remove
    /// result, or false when there is no LicenseCode or the relaunch fails.
    /// </summary>
    bool RemoveLicense()
    {
        bool success = false;

        string executablePath = Application.ExecutablePath;
        ILicense license = Product?.License;
        LicenseCode licensecode = null;
        if (license != null)
            licensecode = license.DataSources.OfType<LicenseCode>().FirstOrDefault();

        // Built before the privilege check but used only on the relaunch path.
        var args = new string[]
        {
            UserAccountControl.Argument_CheckLicense,
            UserAccountControl.Argument_RemoveLicense + string.Format(@"""{0}""", licensecode?.ValidationKey),
            UserAccountControl.Argument_ActivateLicense + string.Format(@"""{0}""", licensecode?.Value),
        };
        if (WindowsUser.HasElevatedPrivileges)
        {
            if (licensecode != null)
                success = licensecode.Remove();
        }
        else if (UserAccountControl.Start(executablePath, args) && licensecode != null)
            success = licensecode.Remove();

        return success;
    }
    /// <summary>
    /// Rebuilds the status line, its colour and the licensee line, then enables remove only for a
    /// valid, non-evaluation license. Without a license, only the remove button is updated.
    /// </summary>
    void UpdateView()
    {
        ILicense license = Product?.License;
        if (license != null)
        {
            bool expired = false;
            ILicenseUser user = license.User;

            // The label's designer text is kept on the first call as the template, since later
            // calls overwrite the label with formatted text.
            if (_productTextTemplate == null)
                _productTextTemplate = _labelProductEditionAndLicensedTo.Text;

            var productText = LocalizationManager.Localize(_productTextTemplate);

            string status;
            var days = 0;
            var expiresToday = DateTime.MaxValue;
            // Each flag test masks the status with one constant, so other bits set at the same
            // time don't affect it.
            bool expiry = license.HasMaxUsageDays && ((int)license.Status & LicenseStatusDayLimitExceeded) == LicenseStatusDayLimitExceeded;
            bool expiryOnDate = license.HasDateExpires && ((int)license.Status & LicenseStatusDateExpired) == LicenseStatusDateExpired;

            #region Product Expiry based on Days / Date

            // With no usage-day, runtime or date limit the license never expires; the licensee
            // text leaves out the name when either first or last name is empty.
            if (!license.HasMaxUsageDays && !license.HasMaxRuntime && !license.HasDateExpires)
            {
                status = LocalizationManager.Localize(Lorvirix.Resources.ProductView_LicenseNeverExpiresAndUsageIsUnlimited);

                if (string.IsNullOrEmpty(user.FirstName) || string.IsNullOrEmpty(user.LastName))
                    productText = LocalizationManager.Localize(Lorvirix.Resources.ProductView_AnonymousLicenseGeneratedOn);
                else
                    productText = LocalizationManager.Localize(Lorvirix.Resources.ProductView_LicenseGeneratedOn);

                if (license.IsSupportExpired)
                {
                    expired = true;
                    status = LocalizationManager.Localize(Lorvirix.Resources.ProductView_LicenseIsValidButSoftwareReleaseDateIsGreaterThanSupportExpirtyDate);
                    productText = LocalizationManager.Localize(Lorvirix.Resources.ProductView_WarningSupportHasExpired);
                }
            }
            else
            {
                status = null;

                bool hasMessage = false;
                string part = LocalizationManager.Localize(Lorvirix.Resources.ProductView_LicenseWillExpire);
                string delim = LocalizationManager.Localize(Lorvirix.Resources.ProductView_And);

                // The first message starts status with the "will expire" prefix; later ones are
                // joined with the localized "and".
                void AddMessage(string s)
                {
                    if (hasMessage)
                        status += delim;
                    else
                        status = part;
                    status += s;
                    hasMessage = true;
                }

                // expiresDate becomes the earlier of the fixed expiry date and today plus
                // RemainingUsageDays + 1. Example: an expiry 10 days away and 3 usage days left
                // give today + 4, so days is 4 and the "expires soon" text is used, since 4 is not
                // over 30.
                if (license.HasMaxUsageDays || license.HasDateExpires)
                {
                    var today = DateTime.Now;
                    expiresToday = DateTime.MaxValue;
                    DateTime expiresDate = new DateTime(expiresToday.Ticks, DateTimeKind.Local);
                    if (license.HasDateExpires)
                    {
                        expiresToday = license.DateExpires;
                        expiresToday = expiresToday.ToLocalTime();
                        expiresDate = expiresToday.Date;
                    }
                    if (license.HasMaxUsageDays)
                    {
                        expiresToday = today.Date;
                        DateTime date = expiresToday.AddDays(license.RemainingUsageDays + 1);
                        if (date < expiresDate)
                            expiresDate = date;
                    }
                    // Both dates are cut to midnight, so days counts whole calendar days. With
                    // only a runtime limit this block is skipped, days stays 0 and expiresToday
                    // stays DateTime.MaxValue.
                    days = (int)(new TimeSpan(expiresDate.Date.Ticks - today.Date.Ticks).Ticks / TimeSpan.TicksPerDay);
                    expiresToday = expiresDate;
                    if (expiryOnDate || expiry)
                    {
                        expired = true;
                        AddMessage(LocalizationManager.Localize(Lorvirix.Resources.ProductView_LicenseHasExpired));
                    }
                    else if (days > 30)
                        AddMessage(LocalizationManager.Localize(Lorvirix.Resources.ProductView_LicenseExpiresOn));
                    else
                        AddMessage(LocalizationManager.Localize(Lorvirix.Resources.ProductView_LicenseErxpiresSoon));
                }

                if (license.HasMaxRuntime)
                {
                    // When nothing had expired yet, hasMessage is reset, so the runtime text
                    // replaces a pending "expires on/soon" text instead of joining it. If a date
                    // or day limit already expired, both expired texts are joined.
                    if (((int)license.Status & LicenseStatusMaxRuntimeExceeded) == LicenseStatusMaxRuntimeExceeded)
                    {
                        if (!expired)
                            hasMessage = false;

                        expired = true;
                        AddMessage(LocalizationManager.Localize(Lorvirix.Resources.ProductView_runtimeHasExpired));
                    }
                    else if (!expired)
                        AddMessage(LocalizationManager.Localize(Lorvirix.Resources.ProductView_LicenseUnlimited));
                }

                if (license.IsSupportExpired)
                {
                    var wasExpired = expired;
                    expired = true;
                    // Appended without the "and" delimiter; the "is expired" piece is left out
                    // when another limit had already expired.
                    status += LocalizationManager.Localize(Lorvirix.Resources.ProductView_TheVersionOfTheProductIsNotCovered + (wasExpired ? "" : Lorvirix.Resources.ProductView_IsExpired) + Lorvirix.Resources.ProductView_ForYourRelease);
                }

                status += ".";
            }

            #endregion

            // These three checks run after the limit texts and each replaces status outright, so
            // the last match wins. The unfulfilled-license text is used only if nothing else
            // marked the license expired.
            if (((int)license.Status & LicenseStatusLockMismatch) == LicenseStatusLockMismatch)
            {
                expired = true;
                status = LocalizationManager.Localize(Lorvirix.Resources.ProductView_LicenseIsForAnotherMachine);
            }

            if (((int)license.Status & LicenseStatusExpired) == LicenseStatusExpired)
            {
                expired = true;
                status = LocalizationManager.Localize(Lorvirix.Resources.ProductView_LicenseHasExpired);
            }

            if (!license.IsFulfilled && !expired)
            {
                expired = true;
                status = LocalizationManager.Localize(Lorvirix.Resources.ProductView_ThereIsAProblemWithThisLicense);
            }

            // The status template receives the day count, the remaining runtime and the expiry
            // date as arguments.
            _labelDate.Text = StringHelper.Format(status, days, license.RemainingRuntime, expiresToday.ToShortDateString());
            // Expired or faulty licenses are shown in dark red.
            _labelDate.ForeColor = expired ? Color.FromArgb(180, 0, 0) : SystemColors.ControlText;

            // The licensee template receives first name, last name and the generation date in
            // local time.
            _labelProductEditionAndLicensedTo.Text = StringHelper.Format(productText,
                user.FirstName, user.LastName, license.DateGenerated.ToLocalTime().ToShortDateString());
        }

        _buttonRemoveLicense.Enabled = license != null && license.IsValid && !license.IsEvaluation;
    }

    #endregion

    //---------------------------------------------------------------------
    //  Override(s)
    //---------------------------------------------------------------------
    #region === Override(s) ================================================================

    protected override void Dispose(bool disposing)
    {
        // The designer container is disposed only on explicit disposal, not from a finalizer.
        if (disposing && (_components != null))
            _components.Dispose();
        base.Dispose(disposing);
    }

    #endregion

    //---------------------------------------------------------------------
    //  Designer
    //---------------------------------------------------------------------
    #region === Designer ===================================================================

    void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(LicenseDialog));
        _labelProduct = new Label();
        _labelDate = new Label();
        _labelProductEditionAndLicensedTo = new Label();
        _labelLicenseCode = new Label();
        _licenseCode = new TextBox();
        _imageLicenseKey = new PictureBox();
        _pictureBoxProduct = new PictureBox();
        _buttonCancel = new Button();
        _buttonActivateProduct = new Button();
        _buttonRemoveLicense = new Button();
        _buttonCopyToClipboard = new Button();
        ((ISupportInitialize)_imageLicenseKey).BeginInit();
        ((ISupportInitialize)_pictureBoxProduct).BeginInit();
        SuspendLayout();

        _labelProduct.AutoEllipsis = true;
        _labelProduct.Font = new Font(StringResolver.GetString(-1495948691), 18F);
        _labelProduct.ForeColor = Color.FromArgb(85, 85, 85);
        _labelProduct.Location = new Point(74, 28);
        _labelProduct.Name = StringResolver.GetString(-1495948501);
        _labelProduct.Size = new Size(342, 46);
        _labelProduct.TabIndex = 0;
        _labelProduct.Text = StringResolver.GetString(-1495948544);
        _labelProduct.TextAlign = ContentAlignment.MiddleLeft;
        _labelProduct.UseMnemonic = false;

        _labelDate.Anchor = AnchorStyles.Left;
        _labelDate.AutoSize = false;
        _labelDate.Location = new Point(33, 86);
        _labelDate.Name = StringResolver.GetString(-1495948750);
        _labelDate.Size = new Size(350, 29);
        _labelDate.TabIndex = 1;
        _labelDate.Text = StringResolver.GetString(-1495945853);
        _labelDate.UseMnemonic = false;

        _labelProductEditionAndLicensedTo.Anchor = AnchorStyles.Left;
        _labelProductEditionAndLicensedTo.AutoEllipsis = true;
        _labelProductEditionAndLicensedTo.Location = new Point(33, 115);
        _labelProductEditionAndLicensedTo.Name = StringResolver.GetString(-1495945867);
        _labelProductEditionAndLicensedTo.Size = new Size(401, 30);
        _labelProductEditionAndLicensedTo.TabIndex = 2;
        _labelProductEditionAndLicensedTo.Text = StringResolver.GetString(-1495945879);
        _labelProductEditionAndLicensedTo.UseMnemonic = false;

        _labelLicenseCode.Anchor = AnchorStyles.Left;
        _labelLicenseCode.AutoSize = true;
        _labelLicenseCode.Location = new Point(33, 143);
        _labelLicenseCode.Name = StringResolver.GetString(-1495945964);
        _labelLicenseCode.Size = new Size(77, 13);
        _labelLicenseCode.TabIndex = 3;
        _labelLicenseCode.Text = StringResolver.GetString(-1495945971);

        _licenseCode.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        _licenseCode.Location = new Point(36, 161);
        _licenseCode.Multiline = true;
        _licenseCode.Name = StringResolver.GetString(-1495945991);
        _licenseCode.ScrollBars = ScrollBars.Vertical;
        _licenseCode.Size = new Size(360, 57);
        _licenseCode.TabIndex = 3;
        _licenseCode.TextChanged += new EventHandler(OnLicenseCodeTextChanged);
        _licenseCode.KeyDown += new KeyEventHandler(OnLicenseCodeKeyDown);

        _imageLicenseKey.Anchor = AnchorStyles.Right;
        _imageLicenseKey.Image = (Image)resources.GetObject(StringResolver.GetString(-1495946017));
        _imageLicenseKey.InitialImage = (Image)resources.GetObject(StringResolver.GetString(-1495946062));
        _imageLicenseKey.Location = new Point(402, 173);
        _imageLicenseKey.Name = StringResolver.GetString(-1495946082);
        _imageLicenseKey.Size = new Size(32, 32);
        _imageLicenseKey.SizeMode = PictureBoxSizeMode.AutoSize;
        _imageLicenseKey.TabIndex = 6;
        _imageLicenseKey.TabStop = false;

        _pictureBoxProduct.Location = new Point(36, 36);
        _pictureBoxProduct.MaximumSize = new Size(32, 32);
        _pictureBoxProduct.MinimumSize = new Size(32, 32);
        _pictureBoxProduct.Name = StringResolver.GetString(-1495948547);
        _pictureBoxProduct.Size = new Size(32, 32);
        _pictureBoxProduct.SizeMode = PictureBoxSizeMode.CenterImage;
        _pictureBoxProduct.TabIndex = 0;
        _pictureBoxProduct.TabStop = false;

        _buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _buttonCancel.DialogResult = DialogResult.Cancel;
        _buttonCancel.Location = new Point(359, 275);
        _buttonCancel.Name = StringResolver.GetString(-1495946121);
        _buttonCancel.Size = new Size(75, 23);
        _buttonCancel.TabIndex = 5;
        _buttonCancel.Text = StringResolver.GetString(-1495946144);
        _buttonCancel.UseVisualStyleBackColor = true;
        _buttonCancel.Click += new EventHandler(OnButtonClicked);

        _buttonActivateProduct.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _buttonActivateProduct.DialogResult = DialogResult.OK;
        _buttonActivateProduct.Location = new Point(278, 275);
        _buttonActivateProduct.Name = StringResolver.GetString(-1495948315);
        _buttonActivateProduct.Size = new Size(75, 23);
        _buttonActivateProduct.TabIndex = 4;
        _buttonActivateProduct.Text = StringResolver.GetString(-1495948330);
        _buttonActivateProduct.UseVisualStyleBackColor = true;
        _buttonActivateProduct.Click += new EventHandler(OnButtonClicked);

        _buttonRemoveLicense.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _buttonRemoveLicense.Location = new Point(36, 224);
        _buttonRemoveLicense.Name = StringResolver.GetString(-1495946153);
        _buttonRemoveLicense.Size = new Size(122, 23);
        _buttonRemoveLicense.TabIndex = 7;
        _buttonRemoveLicense.Text = StringResolver.GetString(-1495946167);
        _buttonRemoveLicense.UseVisualStyleBackColor = true;
        _buttonRemoveLicense.Click += new EventHandler(OnButtonClicked);

        _buttonCopyToClipboard.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _buttonCopyToClipboard.Location = new Point(36, 275);
        _buttonCopyToClipboard.Name = StringResolver.GetString(-1495946204);
        _buttonCopyToClipboard.Size = new Size(146, 23);
        _buttonCopyToClipboard.TabIndex = 8;
        _buttonCopyToClipboard.Text = StringResolver.GetString(-1495946216);
        _buttonCopyToClipboard.UseVisualStyleBackColor = true;
        _buttonCopyToClipboard.Click += new EventHandler(OnButtonClicked);

        AcceptButton = _buttonActivateProduct;
        AutoScaleDimensions = new SizeF(96F, 96F);
        AutoScaleMode = AutoScaleMode.Dpi;
        BackColor = Color.FromArgb(240, 240, 240);
        CancelButton = _buttonCancel;
        ClientSize = new Size(460, 310);
        ControlBox = false;
        Controls.Add(_buttonCopyToClipboard);
        Controls.Add(_buttonRemoveLicense);
        Controls.Add(_buttonActivateProduct);
        Controls.Add(_buttonCancel);
        Controls.Add(_imageLicenseKey);
        Controls.Add(_licenseCode);
        Controls.Add(_labelLicenseCode);
        Controls.Add(_labelProductEditionAndLicensedTo);
        Controls.Add(_labelDate);
        Controls.Add(_labelProduct);
        Controls.Add(_pictureBoxProduct);
        Font = new Font(StringResolver.GetString(-1495948691), 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        FormBorderStyle = FormBorderStyle.None;
        MinimizeBox = false;
        Name = StringResolver.GetString(-1495946256);
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = StringResolver.GetString(-1495946256);
        Click += new EventHandler(OnButtonClicked);
        ((ISupportInitialize)_imageLicenseKey).EndInit();
        ((ISupportInitialize)_pictureBoxProduct).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion

    //---------------------------------------------------------------------
    //  Fields
    //---------------------------------------------------------------------
    #region === Fields =====================================================================

    const int LicenseStatusExpired = 8;
    /// <summary>
    /// Bit flags of license.Status, each tested by masking the status cast to int.
    /// </summary>
    const int LicenseStatusDateExpired = 16;
    const int LicenseStatusDayLimitExceeded = 128;
    const int LicenseStatusLockMismatch = 4096;
    const int LicenseStatusMaxRuntimeExceeded = 8192;

    /// <summary>
    /// Set by OnButtonClicked and read by OnClosing; true lets the dialog close.
    /// </summary>
    bool _success;
    Image _imageLicenseKeyValid;
    Image _imageLicenseKeyInvalid;
    /// <summary>
    /// Null until the first UpdateView call that finds a license.
    /// </summary>
    string _productTextTemplate;

    IContainer _components;
    PictureBox _pictureBoxProduct;
    Label _labelProduct;
    Label _labelDate;
    Label _labelProductEditionAndLicensedTo;
    Label _labelLicenseCode;
    TextBox _licenseCode;
    PictureBox _imageLicenseKey;
    Button _buttonCancel;
    Button _buttonActivateProduct;
    Button _buttonRemoveLicense;
    Button _buttonCopyToClipboard;

    #endregion
}
