using System;
using System.Linq;
using LogicNP.CryptoLicensing;

namespace Lorvirix.Platform
{
	/// <summary>
	/// Represents license information of an application.
	/// </summary>
	internal class LicenseDongleObject : ILicenseDongleObject
	{
		#region Constructors

		public LicenseDongleObject()
		{
			// Starts with an empty LicenseInfo so the property getters can be read before the
			// first Load without a null check.
			m_licenseInfo = new LicenseInfo();
			m_syncRoot = new Object();
			m_dongleCheck = new ASynchronousDongleCheck();
			// Every completed dongle check reloads the license and raises Changed.
			m_dongleCheck.Complete += m_dongleCheck_Complete;
		}

		public LicenseDongleObject(Int32 appID, String password)
			: this()
		{
			m_appID = appID;
			// The password is held as a SecureString; the Password getter turns it back into plain
			// text on every read.
			m_password = TextHelper.ToSecureString(password);
		}

		#endregion
		#region Public Members

		/// <summary>
		/// Gets the application id.
		/// </summary>
		public Int32 AppID
		{
			get
			{
				return m_appID;
			}
		}

		/// <summary>
		/// Gets the expiry date of the license.
		/// </summary>
		/// <remarks>
		/// If the license doesn't expire, then returned date will be DateTime.MaxValue.
		/// </remarks>
		public DateTime DateExpires
		{
			get
			{
				return m_licenseInfo.DateExpires;
			}
		}

		/// <summary>
		/// Gets the date, when the license was first time used.
		/// </summary>
		public DateTime DateFirstUsed
		{
			get
			{
				return m_licenseInfo.DateFirstUsed;
			}
		}

		/// <summary>
		/// Gets the date, when the license was generated.
		/// </summary>
		public DateTime DateGenerated
		{
			get
			{
				return m_licenseInfo.DateGenerated;
			}
		}

		/// <summary>
		/// Gets the date, when the license was recently used.
		/// </summary>
		public DateTime DateLastUsed
		{
			get
			{
				return m_licenseInfo.DateLastUsed;
			}
		}

		/// <summary>
		/// Gets the edition number.
		/// </summary>
		public Int32 Edition
		{
			get
			{
				return m_licenseInfo.Edition;
			}
		}

		/// <summary>
		/// Gets the features.
		/// </summary>
		public Int32 Features
		{
			get
			{
				return m_licenseInfo.Features;
			}
		}

		/// <summary>
		/// Gets the 64-bit integer that uniquely identifies the license.
		/// </summary>
		public Int64 ID
		{
			get
			{
				return m_licenseInfo.ID;
			}
		}

		/// <summary>
		/// Gets a value indicating if the license is available.
		/// </summary>
		/// <remarks>
		/// A license is not available, if the license information cannot be retrieved for some reason.
		/// </remarks>
		public Boolean IsAvailable
		{
			get
			{
				// Both must hold: the background check is still running and the last Load found a
				// dongle.
				return m_dongleCheck.IsRunning && m_isLoaded;
			}
		}

		/// <summary>
		/// Gets a value indicating if the license is an evaluation license.
		/// </summary>
		/// <value>
		/// True if the license is an evaluation license, otherwise false.
		/// </value>
		/// <remarks>
		/// This property is meant to differentiate between standard and evaluation licenses.
		/// </remarks>
		public Boolean IsEvaluation
		{
			get
			{
				return m_licenseInfo.IsEvaluation;
			}
		}

		/// <summary>
		/// Gets the license code which is associated with a specific machine.
		/// </summary>
		public Byte[] MachineCode
		{
			get
			{
				return m_licenseInfo.MachineCode;
			}
		}

		/// <summary>
		/// Gets the maximum number of instances allowed to operate simultaneously.
		/// </summary>
		public Int16 MaxInstances
		{
			get
			{
				return m_licenseInfo.MaxInstances;
			}
		}

		/// <summary>
		/// Gets the maximum number of days in which the license can be used.
		/// </summary>
		public Int16 MaxUsageDays
		{
			get
			{
				return m_licenseInfo.MaxUsageDays;
			}
		}

		/// <summary>
		/// Gets the license model.
		/// </summary>
		public Int32 Model
		{
			get
			{
				return m_licenseInfo.Model;
			}
		}

		/// <summary>
		/// Gets the remaining number of days, after which the license will expire.
		/// </summary>
		public Int16 RemainingUsageDays
		{
			get
			{
				return m_licenseInfo.RemainingUsageDays;
			}
		}

		/// <summary>
		/// Gets the password.
		/// </summary>
		public String Password
		{
			get
			{
				return Utility.GetPlainText(m_password);
			}
		}

		/// <summary>
		/// Gets the license serial number.
		/// </summary>
		public String SerialNumber
		{
			get
			{
				return m_licenseInfo.SerialNumber;
			}
		}

		/// <summary>
		/// Gets the license status text.
		/// </summary>
		public String StatusText
		{
			get
			{
				return m_statusExceptionMessage;
			}
		}

		/// <summary>
		/// Gets the support expiry date.
		/// </summary>
		public DateTime SupportExpiryDate
		{
			get
			{
				return m_licenseInfo.DateSupportExpires;
			}
		}

		/// <summary>
		/// Gets the dongle uri.
		/// </summary>
		public String Uri
		{
			get
			{
				return m_synchronizationObjectUri;
			}
		}

		/// <summary>
		/// Gets a value indicating if the software's logo or copyright notice should not be displayed.
		/// </summary>
		public Boolean UseNoBranding
		{
			get
			{
				return m_licenseInfo.UseNoBranding;
			}
		}

		/// <summary>
		/// Gets an arbitrary user defined license object that can contain additional custom license data.
		/// </summary>
		public Object User
		{
			get
			{
				return m_licenseInfo.User;
			}
		}

		/// <summary>
		/// Gets the volume number.
		/// </summary>
		public Int32 Volume
		{
			get
			{
				return m_licenseInfo.Volume;
			}
		}

		/// <summary>
		/// Represents an event that is raised when the license information is changed.
		/// </summary>
		public event EventHandler Changed;

		/// <summary>
		/// Represents an event that is raised when the support expiry date passed.
		/// </summary>
		public event EventHandler Expired;

		/// <summary>
		/// Releases resources used by the object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Determines whether the <see cref="ILicenseObject.MachineCode"/> property holds a valid machine code.
		/// </summary>
		public Boolean IsMachineCodeValid()
		{
			return Machine.IsMachineCodeValid(MachineCode, true);
		}

		/// <summary>
		/// Loads licensing information.
		/// </summary>
		/// <returns>True if the information was loaded, otherwise false.</returns>
		public Boolean Load()
		{
			Boolean found = false;
			// A fresh LicenseInfo is built on every call, so a failed load replaces the previous
			// values with empty ones instead of keeping stale data.
			LicenseInfo licenseInfo = new LicenseInfo();

			lock (m_syncRoot)
			{
				if (m_dongleCheck.IsRunning)
				{
					// Cleared first so a failed lookup leaves no URI from an earlier dongle.
					m_synchronizationObjectUri = null;
					CryptoboxSession dongle;
					if (GetDongle(out dongle))
					{
						m_statusExceptionMessage = null;
						try
						{
							m_synchronizationObjectUri = dongle.GetUri().ToString();

							licenseInfo.InitializeData(dongle);
							m_statusExceptionMessage = null;

							found = true;
						}
						catch (SmarxRuntime.SmarxException ex)
						{
							// Only Smarx errors are turned into StatusText; any other exception
							// leaves Load and is not caught here.
							m_statusExceptionMessage = ex.Message;
							found = false;
						}
					}
				}
			}

			// The result is published outside the lock, and Changed is raised on every call,
			// including failed ones.
			m_licenseInfo = licenseInfo;
			m_isLoaded = found;
			OnChanged(EventArgs.Empty);
			return found;
		}

		/// <summary>
		/// Returns a string representation of the current object.
		/// </summary>
		public override String ToString()
		{
			return String.Format("ID: {0};\r\nURI: {1}", m_appID, m_synchronizationObjectUri);
		}

		/// <summary>
		/// Releases resources used by the object.
		/// </summary>
		/// <param name="disposing">True to release both managed and unmanaged resources, otherwise false to release only unmanaged resources.</param>
		protected virtual void Dispose(Boolean disposing)
		{
			if (disposing)
			{
				// Unsubscribed before disposing so a late completion cannot call Load on this
				// object.
				m_dongleCheck.Complete -= m_dongleCheck_Complete;
				m_dongleCheck.Dispose();
			}
		}

		/// <summary>
		/// Represents a method that raises the <see cref="ILicenseObject.Changed"/> event.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected virtual void OnChanged(EventArgs e)
		{
			EventHandler handler = Changed;
			if (handler == null)
			{
				return;
			}

			handler(this, e);
		}

		/// <summary>
		/// Raises the <see cref="ILicenseObject.Expired"/> event.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected virtual void OnExpired(EventArgs e)
		{
			EventHandler handler = Expired;
			if (handler == null)
			{
				return;
			}

			handler(this, e);
		}

		#endregion
		#region Private Members

		private void m_dongleCheck_Complete(Object sender, EventArgs e)
		{
			// The result is not needed here; Load itself records it in m_isLoaded and raises
			// Changed.
			Load();
		}

		private Boolean GetDongle(out CryptoboxSession dongle)
		{
			dongle = null;

			Int32 num = 0;
			// Empty by default so that, if every attempt throws, the open loop below runs zero
			// times.
			BoxAccessor[] licenseDongles = new BoxAccessor[0];
			// Up to four attempts (num 0 to 3). The one-second pause follows only an exception; an
			// empty list without an error is retried at once.
			do
			{
				try
				{
					// Dongles that are not active are never tried.
					licenseDongles = m_dongleCheck.GetLicenseDongles().Where(d => d.IsActive).ToArray();
				}
				catch
				{
					System.Threading.Thread.Sleep(1000);
				}

				if (licenseDongles.Length != 0)
					break;

			} while (++num <= 3);

			// The first dongle that opens wins; each gets up to four open attempts, so the worst
			// case waits about four seconds per dongle plus four for the listing.
			for (Int32 index = 0; index < licenseDongles.Length; ++index)
			{
				num = 0;
				BoxAccessor licenseDongle = licenseDongles[index];
				do
				{
					try
					{
						dongle = licenseDongle.OpenBox(m_appID, LoginMode.Standard, Password);
						if (dongle != null)
							break;
					}
					catch
					{
						System.Threading.Thread.Sleep(1000);
					}

					if (dongle != null)
						break;

				} while (++num <= 3);

				if (dongle != null)
					break;
			}

			return dongle != null;
		}

		private Int32
		 m_appID;
		private LicenseInfo
		 m_licenseInfo;
		private Boolean
		 m_isLoaded;
		private ISynchronousDongleCheck
		 m_dongleCheck;
		private System.Security.SecureString
		 m_password;
		private String
		 m_statusExceptionMessage;
		private object
		 m_syncRoot;
		private String
		 m_synchronizationObjectUri;
		#endregion
	}
}
