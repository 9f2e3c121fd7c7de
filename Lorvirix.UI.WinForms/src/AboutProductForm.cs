using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvirix;
using Lorvirix.Globalization;
using Lorvirix.UI.WinForms;
using Lorvirix.Views;

/// <summary>
/// Provides an about information for a <see cref="IProduct"/>. This class is used
/// internally by the framework.
/// </summary> 
sealed class AboutProductForm : LorvirixProductView, IAboutView
{
    /// <summary>
    /// Cached designer templates, filled in OnLoad. The upgradeable template comes from
    /// labelLicenseExpirationDay.
    /// </summary>
    private string _licenseUpgradeableText;
    private string _licenseRetailerText;
    private string _licenseProductKeyText;
    private string _licenseSupportExpirationText;
    private string _licenseVolumeText;
    private string _licenseTypeText;
    private string _versionText;
    private IContainer components;
    private Label labelLicenseProductKey;
    private Label labelLicenseCityZipCode;
    private Label labelLicenseStreetName;
    private Label labelLicenseCompanyName;
    private Label labelType;
    private Label labelLicenseUserName;
    private Label labelLicenseUserEmail;
    private Label labelLicenseRetailer;
    private Label labelLicenseVolume;
    private Label labelLicenseExpirationDay;
    private Label labelLicenseSupportExpirationDate;
    private PictureBox pictureBoxRetailer;
    private Button buttonClose;
    private LinkLabel linkLabelWebsite;
    private Label labelVersion;
    private Label labelName;
    private PictureBox pictureBoxApplicationIcon;
    private TableLayoutPanel tableLayoutPanelLicense;
    private Panel panelTitle;
    private Label labelNoLicense;
    private Label labelCopyright;

    /// <summary>
    /// Initializes a new instance of the <see cref="AboutProductForm"/> class.
    /// </summary>
    public AboutProductForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Shows the view. It is shown on top of all other forms.
    /// </summary>
    public void ShowView()
    {
        // Prefers the open form that holds focus and otherwise takes the first open form. When no
        // form is open, the owner stays null and ShowOwnedDialog shows the dialog without one.
        Form activeForm = null;
        var forms = Application.OpenForms.Cast<Form>();
        if (forms.Any())
        {
            activeForm = forms.FirstOrDefault(f => f.ContainsFocus);
            if (activeForm == null)
            {
                activeForm = forms.FirstOrDefault();
            }
        }
        ShowOwnedDialog(activeForm);
    }

    /// <summary>
    /// Shows the view modally with the specified owner.
    /// </summary>
    /// <param name="owner">The window handle used to show the window.</param>
    public void ShowOwnedDialog(IWin32Window owner)
    {
        // A null owner falls back to the parameterless ShowDialog, which leaves the choice of
        // owner to WinForms.
        if (owner == null)
        {
            ShowDialog();
            return;
        }

        ShowDialog(owner);
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        // Designer texts are format templates; they are cached before the first RefreshView overwrites
        // the labels, so every later refresh formats from the original template rather than from
        // already formatted text.
        _licenseTypeText = labelType.Text;
        _versionText = labelVersion.Text;
        _licenseUpgradeableText = labelLicenseExpirationDay.Text;
        _licenseRetailerText = labelLicenseRetailer.Text;
        _licenseProductKeyText = labelLicenseProductKey.Text;
        _licenseSupportExpirationText = labelLicenseSupportExpirationDate.Text;
        _licenseVolumeText = labelLicenseVolume.Text;

        // The title template "About {0}" receives the product name; a null product gives "About ".
        Text = string.Format(Text, Product?.Name);

        labelCopyright.Text = Product?.Partner;

        // Runs only here and not in RefreshView, so the position swap inside it happens once per
        // form.
        ShowRetailerImage();

        var license = Product?.License;
        if (license != null)
        {
            license.Changed += LicenseChanged;
            // Unsubscribing on close stops the licence from keeping a closed form alive and
            // calling RefreshView on disposed controls.
            FormClosed += (sender, e) => license.Changed -= LicenseChanged;
        }

        RefreshView();
    }

    /// <summary>
    /// Shows the application icon.
    /// </summary>
    private void ShowApplicationIcon()
    {
        // Without an icon, the name label moves to the icon's left edge so the title doesn't start
        // with a gap. An icon that is not an Image becomes null through the as cast, which leaves
        // the picture box empty.
        var icon = Product?.Icon;
        if (icon == null)
        {
            pictureBoxApplicationIcon.Visible = false;
            labelName.Left = pictureBoxApplicationIcon.Left;
            return;
        }
        pictureBoxApplicationIcon.Image = icon as Image;
    }

    /// <summary>
    /// Shows the version.
    /// </summary>
    private void ShowVersion()
    {
        // Each refresh starts from the designer template cached in OnLoad.
        labelVersion.Text = _versionText;

        // For this retailer the cached template is replaced by four localized address lines joined
        // with newlines. The Format calls below then use that text as the template, so any {0} to
        // {3} placeholders in it are filled the same way.
        if (Product?.Retailer == ProductRetailer.LorvirixWerk)
        {
            labelVersion.Text = LocalizationManager.Localize(Lorvirix.Resources.LorvirixAboutView_Address1);
            labelVersion.Text += Environment.NewLine;
            labelVersion.Text += LocalizationManager.Localize(Lorvirix.Resources.LorvirixAboutView_Address2);
            labelVersion.Text += Environment.NewLine;
            labelVersion.Text += LocalizationManager.Localize(Lorvirix.Resources.LorvirixAboutView_Address3);
            labelVersion.Text += Environment.NewLine;
            labelVersion.Text += LocalizationManager.Localize(Lorvirix.Resources.LorvirixAboutView_Address4);
        }

        var license = Product?.License;

        // Without a licence the edition slot {1} is filled with an empty string. The year is
        // always the current year, not a build date.
        if (license == null)
        {
            labelVersion.Text = string.Format(labelVersion.Text,
                                              Product?.Name,
                                              string.Empty,
                                              Product?.Version,
                                              DateTime.Now.Year);
            return;
        }

        labelVersion.Text = string.Format(labelVersion.Text,
                                          Product?.Name,
                                          license.Edition,
                                          Product?.Version,
                                          DateTime.Now.Year);
    }

    /// <summary>
    /// Shows the license.
    /// </summary>
    private void ShowLicense()
    {
        var license = Product?.License;
        if (license == null)
        {
            // The no-licence label takes the table's place on screen. labelType still gets its
            // text even though it sits inside the hidden table.
            labelNoLicense.Left = tableLayoutPanelLicense.Left;
            labelNoLicense.Top = tableLayoutPanelLicense.Top;
            tableLayoutPanelLicense.Visible = false;
            labelNoLicense.Visible = true;
            labelType.Text = string.Format(_licenseTypeText, LocalizationManager.Localize(Lorvirix.Resources.LorvirixAboutView_NoLicense));
            return;
        }
        labelNoLicense.Visible = false;
        labelType.Visible = true;
        // The label type depends on the runtime type of the active data source. Any source other
        // than a code or a dongle hides the type line.
        if (license.ActiveDataSource is LicenseCode)
        {
            labelType.Text = string.Format(_licenseTypeText, LocalizationManager.Localize(Lorvirix.Resources.LorvirixAboutView_ProductKey));
        }
        else if (license.ActiveDataSource is LicenseDongle)
        {
            labelType.Text = string.Format(_licenseTypeText, LocalizationManager.Localize(Lorvirix.Resources.LorvirixAboutView_Dongle));
        }
        else
        {
            labelType.Visible = false;
        }

        var user = license.User;
        labelLicenseCompanyName.Text = user.CompanyName;
        labelLicenseStreetName.Text = string.Format("{0} {1}", user.StreetName, user.StreetNumber);
        // The country, when present, follows a comma, for example "12345 Town, Land"; without it
        // the line reads "12345 Town".
        if (string.IsNullOrEmpty(user.CountryName))
        {
            labelLicenseCityZipCode.Text = string.Format("{0} {1}", user.ZipCode, user.CityName);
        }
        else
        {
            labelLicenseCityZipCode.Text = string.Format("{0} {1}, {2}", user.ZipCode, user.CityName, user.CountryName);
        }
        labelLicenseUserName.Text = string.Format("{0} {1}", user.FirstName, user.LastName);
        labelLicenseUserEmail.Text = user.Email;
        // The label is hidden when the retailer name is empty, but it is still formatted so that
        // it stays current if the licence changes later.
        labelLicenseRetailer.Visible = !string.IsNullOrEmpty(user.RetailerName);
        labelLicenseRetailer.Text = string.Format(_licenseRetailerText, user.RetailerName);
        labelLicenseVolume.Text = string.Format(_licenseVolumeText, license.Volume);

        // Typed as object because the value is either localized text or a day count. With a usage
        // limit, the Maintenance flag forces 0; otherwise the remaining days plus one are shown,
        // so a value of 4 displays as 5.
        object expirationDay = LocalizationManager.Localize(Lorvirix.Resources.LorvirixAboutView_Upgradeable);
        if (license.HasMaxUsageDays)
        {
            expirationDay = (license.Status & LicenseStatus.Maintenance) == LicenseStatus.Maintenance
                             ? 0 : license.RemainingUsageDays + 1;
        }
        labelLicenseExpirationDay.Text = string.Format(_licenseUpgradeableText, expirationDay);

        // Visibility follows HasSupportExpiryDate, while the date text is still formatted whether
        // or not the label is shown.
        labelLicenseSupportExpirationDate.Visible = license.HasSupportExpiryDate;
        labelLicenseSupportExpirationDate.Text = string.Format(_licenseSupportExpirationText, license.SupportExpiryDate.ToShortDateString());

        // The product key line is shown only for a non-empty serial number.
        labelLicenseProductKey.Visible = !string.IsNullOrEmpty(license.SerialNumber);
        labelLicenseProductKey.Text = string.Format(_licenseProductKeyText, license.SerialNumber);
    }

    /// <summary>
    /// Shows the name of the application.
    /// </summary>
    private void ShowApplicationName()
    {
        // A null name hides the title label. An empty string still shows it, only blank.
        var name = Product?.Name;
        if (name == null)
        {
            labelName.Visible = false;
            return;
        }
        labelName.Text = name;
    }

    /// <summary>
    /// Shows the retailer image if the product retailer isn't LorvirixWerk.
    /// </summary>
    private void ShowRetailerImage()
    {
        // The LorvirixWerk branch hides both the logo and the website link. For any other retailer
        // the logo and labelVersion swap their Top values; with the designer values 95 and 212,
        // the version moves to 212 and the logo to 95.
        if (Product?.Retailer == ProductRetailer.LorvirixWerk)
        {
            pictureBoxRetailer.Visible = false;
            linkLabelWebsite.Visible = false;
            return;
        }
        var versionTop = labelVersion.Top;
        labelVersion.Top = pictureBoxRetailer.Top;
        pictureBoxRetailer.Top = versionTop;
        pictureBoxRetailer.Visible = true;
    }

    /// <summary>
    /// Handles the Changed event of the license.
    /// </summary>
    private void LicenseChanged(object sender, EventArgs e)
    {
        try
        {
            // The Changed event may be raised off the UI thread, so Invoke runs RefreshView
            // synchronously on the form's thread.
            Invoke(new Action(RefreshView));
        }
        catch (InvalidOperationException)
        {
            // ignore Invoking if parent form is closed
        }
    }

    /// <summary>
    /// Handles the LinkClicked event of the linkLabelWebsite control.
    /// </summary>
    private void linkLabelWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // The label's own text is passed to Process.Start, so the displayed address is also the
        // address that gets opened.
        System.Diagnostics.Process.Start(linkLabelWebsite.Text);
    }

    /// <summary>
    /// Refreshs all GUI elements on the view.
    /// </summary>
    private void RefreshView()
    {
        // The icon step runs before the name step because it may move labelName. Each step reads
        // Product again, so a refresh always reflects the product's current state.
        ShowApplicationIcon();
        ShowApplicationName();
        ShowVersion();
        ShowLicense();
    }

    protected override void Dispose(bool disposing)
    {
        // The components container is released only on an explicit dispose (disposing true),
        // before the base form disposes its controls.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Initializes the component.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(AboutProductForm));
        labelLicenseProductKey = new Label();
        labelLicenseCityZipCode = new Label();
        labelLicenseStreetName = new Label();
        labelLicenseCompanyName = new Label();
        labelType = new Label();
        labelLicenseUserName = new Label();
        labelLicenseUserEmail = new Label();
        labelLicenseRetailer = new Label();
        labelLicenseVolume = new Label();
        labelLicenseExpirationDay = new Label();
        labelLicenseSupportExpirationDate = new Label();
        pictureBoxRetailer = new PictureBox();
        buttonClose = new Button();
        linkLabelWebsite = new LinkLabel();
        labelVersion = new Label();
        labelName = new Label();
        pictureBoxApplicationIcon = new PictureBox();
        tableLayoutPanelLicense = new TableLayoutPanel();
        panelTitle = new Panel();
        labelNoLicense = new Label();
        labelCopyright = new Label();
        ((ISupportInitialize)(pictureBoxRetailer)).BeginInit();
        ((ISupportInitialize)(pictureBoxApplicationIcon)).BeginInit();
        tableLayoutPanelLicense.SuspendLayout();
        panelTitle.SuspendLayout();
        SuspendLayout();
        // 
        // labelLicenseProductKey
        // 
        labelLicenseProductKey.Anchor = AnchorStyles.Left;
        labelLicenseProductKey.AutoSize = true;
        labelLicenseProductKey.Location = new System.Drawing.Point(3, 163);
        labelLicenseProductKey.Name = "labelLicenseProductKey";
        labelLicenseProductKey.Size = new System.Drawing.Size(97, 13);
        labelLicenseProductKey.TabIndex = 10;
        labelLicenseProductKey.Text = "Serial number: {0}";
        labelLicenseProductKey.UseMnemonic = false;
        // 
        // labelLicenseCityZipCode
        // 
        labelLicenseCityZipCode.Anchor = AnchorStyles.Left;
        labelLicenseCityZipCode.AutoSize = true;
        labelLicenseCityZipCode.Location = new System.Drawing.Point(3, 42);
        labelLicenseCityZipCode.Name = "labelLicenseCityZipCode";
        labelLicenseCityZipCode.Size = new System.Drawing.Size(177, 13);
        labelLicenseCityZipCode.TabIndex = 3;
        labelLicenseCityZipCode.Text = "label_UserCityZipCodeCountry";
        labelLicenseCityZipCode.UseMnemonic = false;
        // 
        // labelLicenseStreetName
        // 
        labelLicenseStreetName.Anchor = AnchorStyles.Left;
        labelLicenseStreetName.AutoSize = true;
        labelLicenseStreetName.Location = new System.Drawing.Point(3, 29);
        labelLicenseStreetName.Name = "labelLicenseStreetName";
        labelLicenseStreetName.Size = new System.Drawing.Size(140, 13);
        labelLicenseStreetName.TabIndex = 2;
        labelLicenseStreetName.Text = "label_UserStreetNrNr";
        labelLicenseStreetName.UseMnemonic = false;
        // 
        // labelLicenseCompanyName
        // 
        labelLicenseCompanyName.Anchor = AnchorStyles.Left;
        labelLicenseCompanyName.AutoSize = true;
        labelLicenseCompanyName.Location = new System.Drawing.Point(3, 16);
        labelLicenseCompanyName.Name = "labelLicenseCompanyName";
        labelLicenseCompanyName.Size = new System.Drawing.Size(84, 13);
        labelLicenseCompanyName.TabIndex = 1;
        labelLicenseCompanyName.Text = "label_UserName";
        labelLicenseCompanyName.UseMnemonic = false;
        // 
        // labelType
        // 
        labelType.Anchor = AnchorStyles.Left;
        labelType.AutoSize = true;
        labelType.Location = new System.Drawing.Point(3, 0);
        labelType.Margin = new Padding(3, 0, 3, 3);
        labelType.Name = "labelLicenseUser";
        labelType.Size = new System.Drawing.Size(100, 13);
        labelType.TabIndex = 0;
        labelType.Text = "License type: {0}";
        labelType.UseMnemonic = false;
        // 
        // labelLicenseUserName
        // 
        labelLicenseUserName.Anchor = AnchorStyles.Left;
        labelLicenseUserName.AutoSize = true;
        labelLicenseUserName.Location = new System.Drawing.Point(3, 65);
        labelLicenseUserName.Name = "labelLicenseUserName";
        labelLicenseUserName.Size = new System.Drawing.Size(110, 13);
        labelLicenseUserName.TabIndex = 4;
        labelLicenseUserName.Text = "label_UserNameSeperated";
        labelLicenseUserName.UseMnemonic = false;
        // 
        // labelLicenseUserEmail
        // 
        labelLicenseUserEmail.Anchor = AnchorStyles.Left;
        labelLicenseUserEmail.AutoSize = true;
        labelLicenseUserEmail.Location = new System.Drawing.Point(3, 78);
        labelLicenseUserEmail.Name = "labelLicenseUserEmail";
        labelLicenseUserEmail.Size = new System.Drawing.Size(34, 13);
        labelLicenseUserEmail.TabIndex = 5;
        labelLicenseUserEmail.Text = "label_Email";
        labelLicenseUserEmail.UseMnemonic = false;
        // 
        // labelLicenseRetailer
        // 
        labelLicenseRetailer.Anchor = AnchorStyles.Left;
        labelLicenseRetailer.AutoSize = true;
        labelLicenseRetailer.Location = new System.Drawing.Point(3, 101);
        labelLicenseRetailer.Name = "labelLicenseRetailer";
        labelLicenseRetailer.Size = new System.Drawing.Size(64, 13);
        labelLicenseRetailer.TabIndex = 6;
        labelLicenseRetailer.Text = "Retailer: {0}";
        labelLicenseRetailer.UseMnemonic = false;
        // 
        // labelLicenseVolume
        // 
        labelLicenseVolume.Anchor = AnchorStyles.Left;
        labelLicenseVolume.AutoSize = true;
        labelLicenseVolume.Location = new System.Drawing.Point(3, 114);
        labelLicenseVolume.Name = "labelLicenseVolume";
        labelLicenseVolume.Size = new System.Drawing.Size(67, 13);
        labelLicenseVolume.TabIndex = 7;
        labelLicenseVolume.Text = @"Licenses: {0}";
        labelLicenseVolume.UseMnemonic = false;
        // 
        // labelLicenseExpirationDay
        // 
        labelLicenseExpirationDay.Anchor = AnchorStyles.Left;
        labelLicenseExpirationDay.AutoSize = true;
        labelLicenseExpirationDay.Location = new System.Drawing.Point(3, 127);
        labelLicenseExpirationDay.Name = "labelLicenseExpirationDay";
        labelLicenseExpirationDay.Size = new System.Drawing.Size(125, 13);
        labelLicenseExpirationDay.TabIndex = 8;
        labelLicenseExpirationDay.Text = "Upgradeable (days left): {0}";
        labelLicenseExpirationDay.UseMnemonic = false;
        // 
        // labelLicenseSupportExpirationDate
        // 
        labelLicenseSupportExpirationDate.Anchor = AnchorStyles.Left;
        labelLicenseSupportExpirationDate.AutoSize = true;
        labelLicenseSupportExpirationDate.Location = new System.Drawing.Point(3, 140);
        labelLicenseSupportExpirationDate.Name = "labelLicenseSupportExpirationDate";
        labelLicenseSupportExpirationDate.Size = new System.Drawing.Size(147, 13);
        labelLicenseSupportExpirationDate.TabIndex = 9;
        labelLicenseSupportExpirationDate.Text = "Support until: {0}";
        labelLicenseSupportExpirationDate.UseMnemonic = false;
        // 
        // pictureBoxRetailer
        // 
        pictureBoxRetailer.Image = (Image)ImageResources.GetRetailerLogo();
        pictureBoxRetailer.Location = new System.Drawing.Point(12, 212);
        pictureBoxRetailer.Name = "pictureBoxRetailer";
        pictureBoxRetailer.Size = new System.Drawing.Size(251, 63);
        pictureBoxRetailer.SizeMode = PictureBoxSizeMode.Zoom;
        pictureBoxRetailer.TabIndex = 12;
        pictureBoxRetailer.TabStop = false;
        // 
        // buttonClose
        // 
        buttonClose.DialogResult = DialogResult.Cancel;
        buttonClose.Location = new System.Drawing.Point(497, 281);
        buttonClose.Name = "buttonClose";
        buttonClose.Size = new System.Drawing.Size(75, 23);
        buttonClose.TabIndex = 11;
        buttonClose.Text = "OK";
        buttonClose.UseVisualStyleBackColor = true;
        // 
        // linkLabelWebsite
        // 
        linkLabelWebsite.ActiveLinkColor = SystemColors.ActiveCaption;
        linkLabelWebsite.AutoSize = true;
        linkLabelWebsite.Location = new System.Drawing.Point(12, 160);
        linkLabelWebsite.Name = "linkLabelWebsite";
        linkLabelWebsite.Size = new System.Drawing.Size(90, 13);
        linkLabelWebsite.TabIndex = 10;
        linkLabelWebsite.TabStop = true;
        linkLabelWebsite.Text = "http://www.vendor.example";
        linkLabelWebsite.LinkClicked += linkLabelWebsite_LinkClicked;
        // 
        // labelVersion
        // 
        labelVersion.Location = new System.Drawing.Point(12, 95);
        labelVersion.Name = "labelVersion";
        labelVersion.Size = new System.Drawing.Size(275, 55);
        labelVersion.TabIndex = 9;
        labelVersion.Text = "{0} {1}\r\nVersion: {2}\r\nCopyright {3}";
        labelVersion.UseMnemonic = false;
        // 
        // labelName
        // 
        labelName.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        labelName.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
        labelName.Location = new System.Drawing.Point(57, 11);
        labelName.Name = "labelName";
        labelName.Size = new System.Drawing.Size(305, 46);
        labelName.TabIndex = 1;
        labelName.Text = "label_Product";
        labelName.TextAlign = ContentAlignment.MiddleLeft;
        labelName.UseMnemonic = false;
        // 
        // pictureBoxApplicationIcon
        // 
        pictureBoxApplicationIcon.Location = new System.Drawing.Point(20, 20);
        pictureBoxApplicationIcon.MaximumSize = new Size(32, 32);
        pictureBoxApplicationIcon.MinimumSize = new Size(32, 32);
        pictureBoxApplicationIcon.Name = "pictureBoxApplicationIcon";
        pictureBoxApplicationIcon.Size = new Size(32, 32);
        pictureBoxApplicationIcon.SizeMode = PictureBoxSizeMode.CenterImage;
        pictureBoxApplicationIcon.TabIndex = 4;
        pictureBoxApplicationIcon.TabStop = false;
        // 
        // tableLayoutPanelLicense
        // 
        tableLayoutPanelLicense.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
        | AnchorStyles.Left)
        | AnchorStyles.Right)));
        tableLayoutPanelLicense.ColumnCount = 1;
        tableLayoutPanelLicense.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        tableLayoutPanelLicense.Controls.Add(labelLicenseProductKey, 0, 13);
        tableLayoutPanelLicense.Controls.Add(labelLicenseCityZipCode, 0, 3);
        tableLayoutPanelLicense.Controls.Add(labelLicenseStreetName, 0, 2);
        tableLayoutPanelLicense.Controls.Add(labelLicenseCompanyName, 0, 1);
        tableLayoutPanelLicense.Controls.Add(labelType, 0, 0);
        tableLayoutPanelLicense.Controls.Add(labelLicenseUserName, 0, 5);
        tableLayoutPanelLicense.Controls.Add(labelLicenseUserEmail, 0, 6);
        tableLayoutPanelLicense.Controls.Add(labelLicenseRetailer, 0, 8);
        tableLayoutPanelLicense.Controls.Add(labelLicenseVolume, 0, 9);
        tableLayoutPanelLicense.Controls.Add(labelLicenseExpirationDay, 0, 10);
        tableLayoutPanelLicense.Controls.Add(labelLicenseSupportExpirationDate, 0, 11);
        tableLayoutPanelLicense.Location = new System.Drawing.Point(297, 95);
        tableLayoutPanelLicense.Name = "tableLayoutPanelLicense";
        tableLayoutPanelLicense.RowCount = 15;
        tableLayoutPanelLicense.RowStyles.Add(new RowStyle());
        tableLayoutPanelLicense.RowStyles.Add(new RowStyle());
        tableLayoutPanelLicense.RowStyles.Add(new RowStyle());
        tableLayoutPanelLicense.RowStyles.Add(new RowStyle());
        tableLayoutPanelLicense.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
        tableLayoutPanelLicense.RowStyles.Add(new RowStyle());
        tableLayoutPanelLicense.RowStyles.Add(new RowStyle());
        tableLayoutPanelLicense.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
        tableLayoutPanelLicense.RowStyles.Add(new RowStyle());
        tableLayoutPanelLicense.RowStyles.Add(new RowStyle());
        tableLayoutPanelLicense.RowStyles.Add(new RowStyle());
        tableLayoutPanelLicense.RowStyles.Add(new RowStyle());
        tableLayoutPanelLicense.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
        tableLayoutPanelLicense.RowStyles.Add(new RowStyle());
        tableLayoutPanelLicense.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        tableLayoutPanelLicense.Size = new System.Drawing.Size(275, 180);
        tableLayoutPanelLicense.TabIndex = 13;
        // 
        // panelTitle
        // 
        panelTitle.BackColor = System.Drawing.Color.White;
        panelTitle.Controls.Add(labelName);
        panelTitle.Controls.Add(pictureBoxApplicationIcon);
        panelTitle.Dock = DockStyle.Top;
        panelTitle.Location = new System.Drawing.Point(1, 1);
        panelTitle.Name = "panelTitle";
        panelTitle.Size = new System.Drawing.Size(582, 72);
        panelTitle.TabIndex = 8;
        // 
        // labelNoLicense
        // 
        labelNoLicense.AutoEllipsis = true;
        labelNoLicense.Location = new System.Drawing.Point(355, 31);
        labelNoLicense.Name = "labelNoLicense";
        labelNoLicense.Size = new System.Drawing.Size(275, 178);
        labelNoLicense.TabIndex = 14;
        labelNoLicense.Text = resources.GetString("label_License");
        labelNoLicense.UseMnemonic = false;
        // 
        // labelCopyright
        // 
        labelCopyright.Anchor = AnchorStyles.Left;
        labelCopyright.AutoSize = true;
        labelCopyright.Location = new System.Drawing.Point(12, 176);
        labelCopyright.Name = "labelCopyright";
        labelCopyright.Size = new System.Drawing.Size(0, 13);
        labelCopyright.TabIndex = 15;
        labelCopyright.UseMnemonic = false;
        // 
        // AboutProductForm
        // 
        AutoScaleDimensions = new SizeF(96F, 96F);
        AutoScaleMode = AutoScaleMode.Dpi;
        BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
        ClientSize = new System.Drawing.Size(584, 311);
        Controls.Add(labelCopyright);
        Controls.Add(labelNoLicense);
        Controls.Add(pictureBoxRetailer);
        Controls.Add(buttonClose);
        Controls.Add(linkLabelWebsite);
        Controls.Add(labelVersion);
        Controls.Add(tableLayoutPanelLicense);
        Controls.Add(panelTitle);
        Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "LorvirixAboutView";
        Padding = new Padding(1);
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "About {0}";
        ((ISupportInitialize)(pictureBoxRetailer)).EndInit();
        ((ISupportInitialize)(pictureBoxApplicationIcon)).EndInit();
        tableLayoutPanelLicense.ResumeLayout(false);
        tableLayoutPanelLicense.PerformLayout();
        panelTitle.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }
}
