namespace Lorvirix
{
	using System;
	using System.Drawing;
	using System.Reflection;

	/// <summary>
	/// Implementiert eine einfache Datenübertragungsklasse zur Angabe von Produktinformationen zur Laufzeitumgebung.
	/// </summary>
	public class ProductInfo
	{
		/// <summary>
		/// Stores only Image; an Icon assigned through the Icon property is converted to a Bitmap
		/// first.
		/// </summary>
		private Image icon;
		private ILicense license;
		private string name;
		private string partner;
		private ProductRetailer retailer;
		private Uri retailerUri;
		private Uri uri;
		private Version version;
		/// <summary>
		/// Initialisiert die <see cref="T:Lorvirix.ProductInfo"/>-Klasse.
		/// </summary>
		public ProductInfo()
		{
			// The application icon is taken only when it is already an Image; any other value,
			// including an Icon, leaves the field null.
			Image appIcon = LorvirixApplication.Icon as Image;
			if (appIcon != null)
				this.icon = appIcon;

			this.license = LorvirixApplication.License;
			this.name = LorvirixApplication.Name;
			this.retailer = LorvirixApplication.Retailer;
			this.version = LorvirixApplication.Version;
		}
		/// <summary>
		/// Ruft das Icon für die Kurzbeschreibung ab oder legt dieses fest.
		/// </summary>
		public object Icon
		{
			get { return this.icon; }
			set
			{
				// Icon is not an Image, so it is converted; without this step the "as Image" below
				// would store null.
				if (value is Icon)
					value = ((Icon)value).ToBitmap();

				// Any value that is neither an Icon nor an Image sets the field to null.
				this.icon = value as Image;
			}
		}
		/// <summary>
		/// Ruft die Lizenzvereinbarung für die Ausführung der Anwendung ab oder legt diese fest.
		/// </summary>
		public ILicense License
		{
			get { return this.license; }
			set { this.license = value; }
		}
		/// <summary>
		/// Ruft den Kurznamen der Anwendung ab oder legt diesen fest.
		/// </summary>
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}
		/// <summary>
		/// Ruft den Partner der Anwendung ab oder legt diesen fest.
		/// </summary>
		public string Partner
		{
			get { return this.partner; }
			set { this.partner = value; }
		}
		/// <summary>
		/// Ruft den Mediahändler der Anwendung ab oder legt diesen fest.
		/// </summary>
		public ProductRetailer Retailer
		{
			get { return this.retailer; }
			set { this.retailer = value; }
		}
		/// <summary>
		/// Ruft den URL des Mediahändlers ab oder legt diesen fest.
		/// </summary>
		public Uri RetailerUri
		{
			get { return this.retailerUri; }
			set { this.retailerUri = value; }
		}
		/// <summary>
		/// Ruft den URL für weitere Informationen über die Anwendung ab oder legt diesen fest.
		/// </summary>
		public Uri Uri
		{
			get { return this.uri; }
			set { this.uri = value; }
		}
		/// <summary>
		/// Ruft die Version der Anwendung ab oder legt diese fest.
		/// </summary>
		public Version Version
		{
			get { return this.version; }
			set { this.version = value; }
		}
		/// <summary>
		/// Ruft die aktuelle Produktinformationen für die Anwendung ab.
		/// </summary>
		/// <returns>Die Produktinformationen zur Laufzeitanwendung.</returns>
		public static ProductInfo GetCurrent()
		{
			// Starts with the values taken from LorvirixApplication and replaces name and version
			// from the entry assembly where its attributes give them.
			ProductInfo info = new ProductInfo();

			// GetEntryAssembly returns null when called from unmanaged code or some hosts, and the
			// next line then fails.
			Assembly assembly = Assembly.GetEntryAssembly();
			var productAttribute = assembly.GetAttribute<AssemblyProductAttribute>();
			// The name is replaced only when the attribute exists and its Product is not null; an
			// empty Product string still replaces it.
			info.name = productAttribute != null && productAttribute.Product != null ? productAttribute.Product : info.name;
			var versionAttribute = assembly.GetAttribute<AssemblyFileVersionAttribute>();
			if (versionAttribute != null && !string.IsNullOrEmpty(versionAttribute.Version))
				info.version = new Version(versionAttribute.Version);

			return info;
		}
	}
}
