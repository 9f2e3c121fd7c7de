/*
 * Exposes license information read from a hardware dongle through a platform object that is loaded
 * by type name at construction. Each getter takes SyncRoot and asks the dongle object only while
 * IsAvailable is true; otherwise it falls back to the base defaults or fixed values, and the base
 * class's derived checks (HasMaxUsageDays, IsExpired, Status) run on top of these answers. Load,
 * called by the constructor, Refresh and the dongle's Changed event, rebuilds the cached user
 * wrapper. The dongle's Changed and Expired events are re-raised as this instance's own events
 * until Dispose unsubscribes and releases the dongle object.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

using Lorvirix.Reflection;

namespace Lorvirix
{
    /// <summary>
    /// Stellt die Lizenzinformationen von einem Dongle bereit.
    /// </summary>
    public class LicenseDongle : LicenseDataSource
    {
        #region Auto-initialization

        /// <summary>
        /// Activates the assembly resolver before anything else runs, then forces Machine's type
        /// initializer to run now instead of on its first use.
        /// </summary>
        static LicenseDongle()
        {
            AssemblyResolver.Activate();

            RuntimeHelpers.RunClassConstructor(typeof(Machine).TypeHandle);
        }

        #endregion Auto-initialization

        #region Felder

        /// <summary>
        /// Set to null by Dispose, so every member that reads it must be used only before disposal.
        /// </summary>
        private Platform.ILicenseDongleObject _LicenseDongle;
        private ILicenseUser _User;
        /// <summary>
        /// Rebuilt together with _User by Load and by the dongle's Changed handler, so the user
        /// always wraps the dongle's latest user object.
        /// </summary>
        private ReflectionObject _UserReflection;

        #endregion Felder

        #region Konstruktoren

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="LicenseDongle"/> Klasse.
        /// </summary>
        /// <param name="appID">Die Anwendungskennung, die verwendet werden soll.</param>
        public LicenseDongle(int appID)
        {
            // The dongle object is created and its events are wired before Load runs, so _User is
            // set when the constructor returns and later dongle changes are not missed.
            _LicenseDongle = CreateLicenseDongle(appID);
            _LicenseDongle.Changed += LicenseDongle_Changed;
            _LicenseDongle.Expired += LicenseDongle_Expired;

            Load();
        }

        #endregion Konstruktoren

        #region Eigenschaften

        /// <summary>
        /// Ruft die Anwendungskennung ab.
        /// </summary>
        /// <returns>Die Anwendungskennung.</returns>
        public int AppID
        {
            get
            {
                lock (SyncRoot)
                    return _LicenseDongle.AppID;
            }
        }

        /// <summary>
        /// Ruft die Anzahl der bereits genutzten Tage ab.
        /// </summary>
        /// <returns>Die Anzahl der bereits genutzten Tage.</returns>
        public override short CurrentUsageDays
        {
            get
            {
                // The cast truncates fractional days toward zero: a gap of 10.75 days between
                // first and last use counts as 10.
                lock (SyncRoot)
                    return IsAvailable ? (short)(_LicenseDongle.DateLastUsed.Subtract(_LicenseDongle.DateFirstUsed).TotalDays) : base.CurrentUsageDays;
            }
        }

        public override DateTime DateExpires
        {
            get
            {
                lock (SyncRoot)
                    return IsAvailable ? _LicenseDongle.DateExpires : base.DateExpires;
            }
        }

        public override DateTime DateGenerated
        {
            get
            {
                lock (SyncRoot)
                    return IsAvailable ? _LicenseDongle.DateGenerated : base.DateGenerated;
            }
        }

        public override DateTime DateLastUsed
        {
            get
            {
                lock (SyncRoot)
                    return IsAvailable ? _LicenseDongle.DateLastUsed : base.DateLastUsed;
            }
        }

        public override Edition Edition
        {
            get
            {
                // Edition is abstract in the base class, so there is no base value to fall back to
                // and Standard is used instead.
                lock (SyncRoot)
                    return IsAvailable ? (Edition)_LicenseDongle.Edition : Edition.Standard;
            }
        }

        public override long ID
        {
            get
            {
                lock (SyncRoot)
                    return IsAvailable ? _LicenseDongle.ID : 0;
            }
        }

        public bool IsAvailable
        {
            get
            {
                // Nearly every getter checks this while already holding SyncRoot; Monitor locks
                // are re-entrant on the same thread, so the nested lock does not block.
                lock (SyncRoot)
                    return _LicenseDongle.IsAvailable;
            }
        }

        public override bool IsEvaluation
        {
            get
            {
                lock (SyncRoot)
                    return IsAvailable ? _LicenseDongle.IsEvaluation : base.IsEvaluation;
            }
        }

        public override byte[] MachineCode
        {
            get
            {
                lock (SyncRoot)
                    return IsAvailable ? _LicenseDongle.MachineCode : base.MachineCode;
            }
        }

        public override short MaxInstances
        {
            get
            {
                lock (SyncRoot)
                    return IsAvailable ? _LicenseDongle.MaxInstances : base.MaxInstances;
            }
        }

        public override short MaxUsageDays
        {
            get
            {
                lock (SyncRoot)
                    return IsAvailable ? _LicenseDongle.MaxUsageDays : base.MaxUsageDays;
            }
        }

        public override LicenseModel Model
        {
            get
            {
                lock (SyncRoot)
                    return IsAvailable ? (LicenseModel)_LicenseDongle.Model : LicenseModel.Runtime;
            }
        }

        /// <summary>
        /// Taken from the dongle instead of computed as MaxUsageDays minus CurrentUsageDays; the
        /// base IsExpired and Status compare this value with 0.
        /// </summary>
        public override short RemainingUsageDays
        {
            get
            {
                lock (SyncRoot)
                    return IsAvailable ? _LicenseDongle.RemainingUsageDays : base.RemainingUsageDays;
            }
        }

        public override string SerialNumber
        {
            get
            {
                lock (SyncRoot)
                    return IsAvailable ? _LicenseDongle.SerialNumber : null;
            }
        }

        public override LicenseStatus Status
        {
            get
            {
                // When the dongle is unavailable, the overridden members return their fallbacks.
                // MaxUsageDays is short.MaxValue, so HasMaxUsageDays is false, and MachineCode is
                // an empty array, so HasMachineCode is false and IsMachineCodeValid is never
                // asked. NotAvailable is then the only added flag besides UsingDebuggerAttached.
                var status = base.Status;

                if (!IsAvailable)
                    status |= LicenseStatus.NotAvailable;

                return status;
            }
        }

        public string StatusText
        {
            get
            {
                lock (SyncRoot)
                    return _LicenseDongle.StatusText;
            }
        }

        public override string Storage
        {
            get
            {
                // Unlike most getters, this one reads the dongle's Uri even when the dongle is
                // unavailable.
                lock (SyncRoot)
                    return _LicenseDongle.Uri;
            }
        }

        public override DateTime SupportExpiryDate
        {
            get
            {
                lock (SyncRoot)
                    return IsAvailable ? _LicenseDongle.SupportExpiryDate : DateTime.MinValue;
            }
        }

        public override bool UseNoBranding
        {
            get
            {
                lock (SyncRoot)
                    return IsAvailable ? _LicenseDongle.UseNoBranding : base.UseNoBranding;
            }
        }

        /// <summary>
        /// Returns the wrapper cached by the last Load or Changed event without taking the lock.
        /// </summary>
        public override ILicenseUser User => _User;

        public override int Volume
        {
            get
            {
                lock (SyncRoot)
                    return IsAvailable ? _LicenseDongle.Volume : base.Volume;
            }
        }

        private int _Features
        {
            get
            {
                // A bitmask in which bit n stands for feature n+1; 0 when unavailable, so every
                // feature then reads as absent.
                lock (SyncRoot)
                    return IsAvailable ? _LicenseDongle.Features : 0;
            }
        }

        #endregion Eigenschaften

        #region Methoden

        public bool Load()
        {
            lock (SyncRoot)
            {
                // The user wrapper is rebuilt whatever the load result is; only the boolean tells
                // the caller whether loading succeeded.
                var result = _LicenseDongle.Load();
                _UserReflection = new ReflectionObject(_LicenseDongle.User);
                _User = new LicenseUser(_UserReflection);

                return result;
            }
        }

        public override bool IsMachineCodeValid()
        {
            lock (SyncRoot)
                return _LicenseDongle.IsMachineCodeValid();
        }

        /// <summary>
        /// Bestimmt, ob die Funktion aktiv ist.
        /// </summary>
        /// <param name="feature">Die zu überprüfende Funktion.</param>
        /// <returns>true, wenn die Funktion aktiv ist, andernfalls false.</returns>
        public override bool IsFeaturePresent(int feature)
        {
            // Features are numbered from 1, so anything below 1 is rejected here.
            if (feature < 1)
                throw new ArgumentOutOfRangeException("feature", "Feature can only be satisfied from 1 to 32.");

            // Feature 1 maps to bit 0, and feature 5 maps to 1 << 4 = 16. Feature 32 uses bit 31,
            // the sign bit, which the nonzero test still detects.
            feature--;

            // Numbers above 32 return false instead of throwing, because shifting by 32 or more
            // would wrap the shift count.
            if (feature >= 32)
                return false;

            var f = _Features;
            return (f & (1 << feature)) != 0;
        }

        public override void Refresh()
        {
            Load();
        }

        public override byte[] GetLocalMachineCode()
        {
            // Uses the first of the simplified local codes; First throws InvalidOperationException
            // if the sequence is empty.
            return Machine.GetLocalMachineCodesSimplified().First();
        }

        /// <summary>
        /// Gibt alle durch diese Instanz verwendeten Ressourcen frei.
        /// </summary>
        /// <param name="disposing">true, um verwaltete und nicht verwaltete Ressourcen freizugeben; false, um nur nicht verwaltete Ressourcen freizugeben.</param>
        protected override void Dispose(bool disposing)
        {
            // Handlers are removed before the dongle is disposed so that no event reaches this
            // instance afterwards. Setting the field to null makes a second Dispose call do
            // nothing.
            if (disposing && _LicenseDongle != null)
            {
                _LicenseDongle.Changed -= LicenseDongle_Changed;
                _LicenseDongle.Expired -= LicenseDongle_Expired;
                _LicenseDongle.Dispose();
                _LicenseDongle = null;
            }
        }

        private static Platform.ILicenseDongleObject CreateLicenseDongle(int appID)
        {
            // The dongle implementation is created from an assembly-qualified type name with the
            // application ID as a constructor argument; if the platform reports no support,
            // construction fails with NotSupportedException.
            var platformObject = Platform.PlatformObject.Create("Lorvirix.Platform.LicenseDongleObject, Lorvirix.Runtime.Machine", new object[] { appID, "Lorvirix.Platform" });
            if (!platformObject.IsSupported)
                throw new NotSupportedException("Dongle support is not present. Make sure you have the correct NuGet installed.");

            return (Platform.ILicenseDongleObject)platformObject.Instance;
        }

        private void LicenseDongle_Changed(object sender, EventArgs e)
        {
            // Runs on whatever thread the dongle raises the event on, without SyncRoot; the user
            // is rebuilt before Changed is re-raised so handlers see the new user.
            _UserReflection = new ReflectionObject(_LicenseDongle.User);
            _User = new LicenseUser(_UserReflection);

            OnChanged(e);
        }

        private void LicenseDongle_Expired(object sender, EventArgs e)
        {
            // Re-raised with the same event data and this instance as sender.
            OnExpired(e);
        }

        #endregion Methoden
    }
}
