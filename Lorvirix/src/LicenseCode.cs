/*
 * Wraps a platform license object behind the LicenseDataSource API. Every read runs under
 * SyncRoot, and loads, saves, applies, removals and validation go through a helper that runs them
 * on a separate thread and waits for it. Construction builds up to three candidate license objects
 * for different storage locations and keeps one, chosen by stored state and generation date. It
 * then subscribes to that object's Changed and Expired events and loads the user data. Apply and
 * Save point the object at a registry path derived from the vendor code before storing it. User,
 * serial, volume and support data are read by name through a reflection wrapper, which Load and
 * the Changed handler rebuild.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
namespace Lorvirix
{
    using Platform;
    using Reflection;
    /// <summary>
    /// Most members lock SyncRoot from the base class and forward to the single underlying object
    /// held in value. The lock is reentrant on one thread, so members such as Apply can read
    /// IsExpired or Value while already holding it.
    /// </summary>
    public class LicenseCode
      : LicenseDataSource
    {
        /// <summary>
        /// Entries tried in order by GetFallbackEvaluationLicenseCode. The params array is never
        /// null here, but it may be empty, which makes that method return null.
        /// </summary>
        private readonly IEnumerable<string> alternateProductCodes;
        /// <summary>
        /// Once set, a lazy Load stops reloading from storage. Apply sets it when a code is applied
        /// successfully without saving, so the in-memory code survives the Load that follows. A
        /// later successful Save clears it again.
        /// </summary>
        private bool keepStoredLicense;
        /// <summary>
        /// When false, Load never calls the underlying Load and only rebuilds the user wrappers.
        /// </summary>
        private readonly bool lazy;
        private readonly string productCode;
        /// <summary>
        /// Although named for a key, after construction this holds the registry path built by
        /// CreatePublicEvaluationValue. Apply and Save use it as RegistryStoragePath.
        /// </summary>
        private readonly string publicKey;
        /// <summary>
        /// Rebuilt together with userProperties by Load and OnValueChanged, so User always reflects
        /// the object's most recent user data.
        /// </summary>
        private LicenseUser user;
        /// <summary>
        /// Name-based accessor over value.User, used by SerialNumber, Volume, UseNoBranding and the
        /// support-expiry members.
        /// </summary>
        private ReflectionObject userProperties;
        private readonly string vendorCode;
        /// <summary>
        /// Becomes null after Dispose(true). Every member except User dereferences it.
        /// </summary>
        private ILicenseCodeObject value;

        /// <summary>
        /// Runs once per process before any instance exists. It activates the assembly resolver and
        /// then forces the Machine type's static initializer to run, if it has not run already.
        /// </summary>
        static LicenseCode()
        {
            AssemblyResolver.Activate();
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Machine).TypeHandle);
        }
        /// <summary>
        /// Field order matters here. productCode must be set before CreateLicenseCodeObject runs,
        /// because the evaluation path is built from the field. The events are hooked before Load
        /// so the wrappers and handlers exist from the start. The publicKey field is assigned last,
        /// and its value is a registry path, not the key that was passed in.
        /// </summary>
        public LicenseCode(string productCode, string vendorCode, string publicKey, bool lazy, params string[] alternateProductCodes)
        {
            // Throws for null or empty codes and key. alternateProductCodes is checked only for
            // null.
            Guard.DenyNullOrEmpty(productCode, nameof(productCode));
            Guard.DenyNullOrEmpty(vendorCode, nameof(vendorCode));
            Guard.DenyNullOrEmpty(publicKey, nameof(publicKey));
            Guard.DenyNull(alternateProductCodes, nameof(alternateProductCodes), false);
            this.productCode = productCode;
            this.vendorCode = vendorCode;
            this.lazy = lazy;
            this.alternateProductCodes = alternateProductCodes;
            // The candidate objects are created and compared on a worker thread. Any exception is
            // rethrown here with its original stack.
            value = Execution(() => CreateLicenseCodeObject(this.vendorCode, publicKey));
            value.Changed += OnValueChanged;
            value.Expired += OnValueExpired;
            // In lazy mode this reads the stored license immediately, because keepStoredLicense is
            // still false.
            Load();
            this.publicKey = CreatePublicEvaluationValue(vendorCode, productCode);
        }
        /// <summary>
        /// Gets the current number instances that hit the license.
        /// </summary>
        public override Int16 CurrentInstances
        {
            // Monitor.Enter with a ref flag marks the lock as taken atomically, so the finally
            // block releases SyncRoot only when it was actually acquired. The same pattern repeats
            // in each locked member below.
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.CurrentInstances;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the current runtime of the license.
        /// </summary>
        public override Int16 CurrentRuntime
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.CurrentRuntime;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the current usage days.
        /// </summary>
        public override Int16 CurrentUsageDays
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.CurrentUsageDays;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the date that this license expires.
        /// </summary>
        public override DateTime DateExpires
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.DateExpires;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the license generation date.
        /// </summary>
        public override DateTime DateGenerated
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.DateGenerated;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the license last used date.
        /// </summary>
        public override DateTime DateLastUsed
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.DateLastUsed;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the license edition.
        /// </summary>
        public override Edition Edition
        {
            // Checks run in order and the first match wins. If features 1 and 3 are both present,
            // the result is Standard. A license with none of features 1 to 3 reports Evaluation.
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    if (IsFeaturePresent(1))
                        return Edition.Standard;
                    if (IsFeaturePresent(2))
                        return Edition.Advanced;
                    if (IsFeaturePresent(3))
                        return Edition.Expert;
                    return Edition.Evaluation;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the license evaluation value.
        /// </summary>
        public string EvaluationValue
        {
            // Returns the underlying EvaluationCode. Value compares against this to hide the
            // evaluation code from callers.
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.EvaluationCode;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Indicates whether the license has an expiry date.
        /// </summary>
        public override bool HasDateExpires
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.HasDateExpires;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Indicates whether the license has a machine code.
        /// </summary>
        public override bool HasMachineCode
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.HasMachineCode;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Determines whether the license governs the MaxInstances property.
        /// </summary>
        public override bool HasMaxInstances
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.HasMaxInstances;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Determines whether the allowed maximum instances of this license have been exceeded already.
        /// </summary>
        public override bool HasMaxInstancesExceeded
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.HasMaxInstancesExceeded;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets whether the license governs the MaxRuntime property.
        /// </summary>
        public override bool HasMaxRuntime
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.HasMaxRuntime;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets whether the license governs the MaxUsageDays property.
        /// </summary>
        public override bool HasMaxUsageDays
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.HasMaxUsageDays;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Indicates whether the license has a support expire date.
        /// </summary>
        public override bool HasSupportExpiryDate
        {
            // True only when the user data yields a non-null SupportExpiryDate. The value is read
            // by name on each call.
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    DateTime? supportExpiryDate = userProperties.GetValue<DateTime?>("SupportExpiryDate");
                    return supportExpiryDate != null;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the license id.
        /// </summary>
        public override Int64 ID
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.ID;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets whether the license is expired.
        /// </summary>
        public override bool IsExpired
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.IsExpired;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets whether the license is an evaluation license.
        /// </summary>
        public override bool IsEvaluation
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.IsEvaluation;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets whether the license code is valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.IsValid;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the machine code of the current machine.
        /// </summary>
        public override Byte[] MachineCode
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.MachineCode;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the machine code of the current machine as string.
        /// </summary>
        public override string MachineCodeAsString
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.MachineCodeAsString;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the current number allowed instances per machine for this license.
        /// </summary>
        public override Int16 MaxInstances
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.MaxInstances;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the maximum runtime of the license.
        /// </summary>
        public override Int16 MaxRuntime
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.MaxRuntime;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the maximum allowed usage days that you may run your license.
        /// </summary>
        public override Int16 MaxUsageDays
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.MaxUsageDays;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the license model.
        /// </summary>
        public override LicenseModel Model
        {
            // Feature 10 is checked before 11, so a license carrying both reports Developer. The
            // result of the feature 12 check is not used. Any license without 10 or 11 reports
            // Runtime.
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    if (IsFeaturePresent(10))
                        return LicenseModel.Developer;
                    if (IsFeaturePresent(11))
                        return LicenseModel.Single;
                    IsFeaturePresent(12);
                    return LicenseModel.Runtime;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the current remaining license instances of the current machine.
        /// </summary>
        public override Int16 RemainingInstances
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.RemainingInstances;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the remaining runtime days.
        /// </summary>
        public override Int16 RemainingRuntime
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.RemainingRuntime;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the remaining usage days.
        /// </summary>
        public override Int16 RemainingUsageDays
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.RemainingUsageDays;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the license serial number.
        /// </summary>
        public override string SerialNumber
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return userProperties.GetValue<String>("SerialNumber");
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the license status.
        /// </summary>
        public override LicenseStatus Status
        {
            // ResetStatus is called on every read, just before Status is returned.
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    value.ResetStatus();
                    return value.Status;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the license storage path.
        /// </summary>
        public override string Storage
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.StoragePath;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets whether the stored license was corrupt.
        /// </summary>
        public bool StoredLicenseWasCorrupt
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.StoredLicenseWasCorrupt;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the license support expiry date, or <see cref="DateTime.MinValue"/> if none is set.
        /// </summary>
        public override DateTime SupportExpiryDate
        {
            // A missing date comes back as DateTime.MinValue, not null. Callers that need to tell
            // the two apart use HasSupportExpiryDate.
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    DateTime? supportExpiryDate = userProperties.GetValue<DateTime?>("SupportExpiryDate");
                    return supportExpiryDate ?? DateTime.MinValue;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets whether to suppress the branding.
        /// </summary>
        public override Boolean UseNoBranding
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return userProperties.GetValue<Boolean>("UseNoBranding");
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the user instance.
        /// </summary>
        public override ILicenseUser User
        {
            // Not locked. Returns whichever wrapper Load or OnValueChanged built most recently.
            get { return user; }
        }
        /// <summary>
        /// Gets the license validation key.
        /// </summary>
        public string ValidationKey
        {
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    return value.ValidationKey;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }
        /// <summary>
        /// Gets the license code.
        /// </summary>
        /// <remarks>
        /// Returns NULL if the license code equals <see cref="LicenseCode.EvaluationValue"/>.
        /// </remarks>
        public string Value
        {
            // The EvaluationValue read takes SyncRoot again on the same thread, which Monitor
            // allows.
            get
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref isLockTaken);
                    String licenseCode = value.LicenseCode;
                    // If the held code equals the evaluation code, callers see null instead of
                    // that string.
                    if (licenseCode == EvaluationValue)
                        return null;
                    return licenseCode;
                }
                finally
                {
                    if (isLockTaken)
                        Monitor.Exit(SyncRoot);
                }
            }
        }

        /// <summary>
        /// Gets the license volume.
        /// </summary>
        public override Int32 Volume
        {
            // Unlike the other user-data reads, this one runs without taking SyncRoot.
            get { return userProperties.GetValue<Int32>("Volume"); }
        }

        /// <summary>
        /// Runs function on a new thread and blocks the caller until that thread ends, then returns
        /// its result. Any exception from function is captured and rethrown on the caller through
        /// ExceptionDispatchInfo, which keeps the original stack trace. Callers usually hold
        /// SyncRoot while waiting here. Code run through this helper must therefore not take
        /// SyncRoot itself, because the waiting thread owns it.
        /// </summary>
        private static T Execution<T>(Func<T> function)
        {
            Exception exception = null;
            Thread thread = null;
            T returnValue = default(T);
            thread = new Thread(delegate ()
            {
                try
                {
                    returnValue = function();
                }
                catch (Exception ex)
                {
                    exception = ex;
                }
                finally
                {
                    // The barrier makes the writes to returnValue or exception visible before the
                    // thread ends.
                    Thread.MemoryBarrier();
                }
            });
            thread.Start();
            thread.Join();
            // Pairs with the barrier on the worker, so the values read below are the ones the
            // worker wrote.
            Thread.MemoryBarrier();
            if (exception != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception).Throw();
            return returnValue;
        }

        /// <summary>
        /// Applies a new license code to the current instance of this class.
        /// </summary>
        /// <param name="value">
        /// The new license code.
        /// </param>
        /// <returns>
        /// True if the license code is valid; otherwise false.
        /// </returns>
        public bool Apply(string value)
        {
            // Delegates with save set to true, so a valid code is also stored.
            return Apply(value, true);
        }
        /// <summary>
        /// Applies a new license code to the current instance of this class.
        /// </summary>
        /// <param name="value">
        /// The new license code.
        /// </param>
        /// <param name="save">
        /// True if the license code should be saved if it is valid; otherwise false.
        /// </param>
        /// <returns>
        /// True if the license code is valid; otherwise false.
        /// </returns>
        public bool Apply(string value, bool save)
        {
            lock (SyncRoot)
            {
                // The current storage settings are captured first, so they can be restored if the
                // code is refused.
                string storagePath = this.value.RegistryStoragePath;
                int storageMechanism = this.value.StorageMechanism;
                if (save)
                {
                    // A save is directed to the registry path held in the publicKey field,
                    // whatever storage the object used before.
                    this.value.RegistryStoragePath = publicKey;
                    this.value.StorageMechanism = StorageMechanism.Registry;
                }
                bool success = Execution(() => this.value.Apply(value, save));
                // A refused code leaves the held code where it is stored.
                if (!success)
                {
                    this.value.RegistryStoragePath = storagePath;
                    this.value.StorageMechanism = storageMechanism;
                }
                // The flag is only ever switched on here, never off. It becomes true when save is
                // false and the code was accepted, so a later lazy Load will not overwrite the
                // applied code with the stored one.
                if (!keepStoredLicense)
                    keepStoredLicense = !save && success;
                // Rebuilds the user wrappers for the new code. A reload from storage also happens
                // here when the instance is lazy and keepStoredLicense is false.
                Load();
                if (success)
                {
                    // Events are raised only after a successful apply. Expired follows Changed
                    // when the new code is already past its expiry.
                    OnChanged(EventArgs.Empty);
                    if (IsExpired)
                        OnExpired(EventArgs.Empty);
                }
                return success;
            }
        }
        /// <summary>
        /// Returns only the first entry from GetLocalMachineCodes. If that sequence is empty, First
        /// throws InvalidOperationException.
        /// </summary>
        public override Byte[] GetLocalMachineCode()
        {
            bool isLockTaken = false;
            try
            {
                Monitor.Enter(SyncRoot, ref isLockTaken);
                return this.value.GetLocalMachineCodes().First();
            }
            finally
            {
                if (isLockTaken)
                    Monitor.Exit(SyncRoot);
            }
        }
        /// <summary>
        /// Determines whether the license supports the specified feature.
        /// </summary>
        /// <param name="feature">
        /// The numeric feature.
        /// </param>
        /// <returns>
        /// True if the license supports the specified feature; otherwise false.
        /// </returns>
        public override bool IsFeaturePresent(int feature)
        {
            bool isLockTaken = false;
            try
            {
                Monitor.Enter(SyncRoot, ref isLockTaken);
                // Edition and Model call this under a lock they already hold. Because the lock is
                // reentrant, that does not block.
                return value.IsFeaturePresent(feature);
            }
            finally
            {
                if (isLockTaken)
                    Monitor.Exit(SyncRoot);
            }
        }
        /// <summary>
        /// Determines whether the machine code of the license is valid.
        /// </summary>
        /// <returns>
        /// True if the machine code is valid; otherwise false.
        /// </returns>
        public override bool IsMachineCodeValid()
        {
            bool isLockTaken = false;
            try
            {
                Monitor.Enter(SyncRoot, ref isLockTaken);
                return value.IsMachineCodeValid();
            }
            finally
            {
                if (isLockTaken)
                    Monitor.Exit(SyncRoot);
            }
        }
        /// <summary>
        /// Loads a license from <see cref="LicenseCode.Storage"/>.
        /// </summary>
        /// <returns>
        /// True if a valid license code was loaded; otherwise false.
        /// </returns>
        public bool Load()
        {
            lock (SyncRoot)
            {
                bool success = true;
                // In non-lazy mode, or while keepStoredLicense is set, storage is not read and
                // success stays true. The user wrappers are still rebuilt either way.
                if (lazy)
                {
                    if (!keepStoredLicense)
                        success = Execution(() => this.value.Load());
                }
                userProperties = new ReflectionObject(value.User);
                user = new LicenseUser(userProperties);
                return success;
            }
        }
        /// <summary>
        /// Gets a suitable license object that serves as a fallback for the license object
        /// pointed to by this <see cref="LicenseCode"/> instance.
        /// </summary>
        /// <param name="requiredRemainingUsageDays">
        /// The required remaining usage days, defaulting to five.
        /// </param>
        /// <returns>
        /// The first valid, not expired <see cref="LicenseCode"/> object with remaining usage days equal to or greater
        /// than <paramref name="requiredRemainingUsageDays"/>. Otherwise the last valid, not expired license found,
        /// or null if there is none.
        /// </returns>
        public LicenseCode GetFallbackEvaluationLicenseCode(int requiredRemainingUsageDays = 5)
        {
            string licenseCode = null;
            LicenseCode license = null;
            foreach (string alternateProductCode in alternateProductCodes)
            {
                licenseCode = alternateProductCode;
                LicenseCode alternateLicenseCode =
                    new LicenseCode(productCode, vendorCode, licenseCode, false);
                if (alternateLicenseCode.IsValid == false)
                    continue;
                if (alternateLicenseCode.IsExpired)
                    continue;
                if (alternateLicenseCode.RemainingUsageDays >= requiredRemainingUsageDays)
                    return alternateLicenseCode;
                license = alternateLicenseCode;
            }
            return license;
        }
        /// <summary>
        /// Reloads the current condition of the license.
        /// </summary>
        public override void Refresh()
        {
            // Same as Load, except that the success flag is discarded.
            Load();
        }
        /// <summary>
        /// Removes the license code from the license code storage.
        /// </summary>
        /// <returns>
        /// True if the license is removed successfully; otherwise false.
        /// </returns>
        public bool Remove()
        {
            lock (SyncRoot)
            {
                // The method group binds to the object currently in value, and the removal runs on
                // the worker thread. When removal fails, nothing is reloaded.
                bool success = Execution(this.value.Remove);
                if (success)
                    Load();
                return success;
            }
        }
        /// <summary>
        /// Saves the license code to <see cref="LicenseCode.Storage"/>.
        /// </summary>
        /// <returns>
        /// True if the license code was saved successfully; otherwise false.
        /// </returns>
        public bool Save()
        {
            bool success = false;
            lock (SyncRoot)
            {
                // Unlike Apply, the switch to registry storage below is kept even if saving fails.
                if (Value != EvaluationValue)
                {
                    value.RegistryStoragePath = publicKey;
                    value.StorageMechanism = StorageMechanism.Registry;
                    success = Execution(this.value.Save);
                    // A successful save clears keepStoredLicense, so lazy loads read from storage
                    // again. A failed save leaves it set.
                    if (keepStoredLicense)
                        keepStoredLicense = success == false;
                    Load();
                }
            }
            return success;
        }
        /// <summary>
        /// Determines whether the supplied license code is valid.
        /// </summary>
        /// <param name="licenseCode">
        /// The license code to check against.
        /// </param>
        /// <returns>
        /// True if the supplied license code is valid; otherwise false.
        /// </returns>
        public bool Validate(string licenseCode)
        {
            lock (SyncRoot)
            {
                // Checks a code through the underlying object on the worker thread. Nothing is
                // applied, saved or reloaded here.
                return Execution(() => value.Validate(licenseCode));
            }
        }
        /// <summary>
        /// Releases the underlying license object.
        /// </summary>
        /// <param name="disposing">
        /// True if called from Dispose(); false if called from finalizer.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases anything. The finalizer path leaves value
            // untouched. The events are unhooked before disposal, so this instance is not kept
            // alive by value or called back afterwards.
            if (disposing)
            {
                if (value != null)
                {
                    value.Changed -= OnValueChanged;
                    value.Expired -= OnValueExpired;
                    value.Dispose();
                    value = null;
                }
            }
        }
        /// <summary>
        /// Keeps one of the candidates and disposes every other one. The first candidate is taken
        /// as-is. After that, a new candidate always replaces the kept one when the kept one is not
        /// stored. When the kept one is stored, the new one replaces it only if its IsStored is not
        /// false and its generation date is the same or later. If either date is null, the new one
        /// is dropped. Example: kept is stored from day 10, new is stored from day 12, so the new
        /// one wins. With day 8 instead, the new one is disposed.
        /// </summary>
        private ILicenseCodeObject CreateLicenseCodeObject(string vendorCode, string publicKey)
        {
            ILicenseCodeObject licenseCode = null;
            ILicenseCodeObject newerLicenseCode = null;
            DateTime? newerVersionDate = null;
            Boolean? newerIsStored = null;
            foreach (ILicenseCodeObject instance in CreateLicenseCodeObjectInstances(vendorCode, publicKey))
            {
                licenseCode = instance;
                if (newerLicenseCode == null)
                {
                    newerLicenseCode = licenseCode;
                    newerVersionDate = licenseCode.DateGenerated;
                    newerIsStored = licenseCode.IsStored;
                    continue;
                }
                DateTime? newVersionDate = licenseCode.DateGenerated;
                Boolean? newIsStored = licenseCode.IsStored;
                if (newerIsStored == true)
                {
                    // A lifted <= with any null operand is false, so a missing date counts as "not
                    // newer" and the new candidate is discarded.
                    if (newIsStored == false || !(newerVersionDate <= newVersionDate))
                    {
                        licenseCode.Dispose();
                        continue;
                    }
                }
                newerLicenseCode.Dispose();
                newerLicenseCode = licenseCode;
                newerVersionDate = newVersionDate;
                newerIsStored = newIsStored;
            }
            // Null only when the sequence yields no objects.
            return newerLicenseCode;
        }
        /// <summary>
        /// Builds a GUID-shaped string from two hashes of productCode. The MD5 of its UTF-8 bytes
        /// gives 16 bytes, and the first 16 of the 20-byte SHA-1 of its ASCII bytes are used. Byte
        /// positions 0, 3, 6, 9, 12 and 15 are combined with AND, positions 4 and 8 with OR, and
        /// the rest with XOR. Every byte is then ORed with format. The result is 36 uppercase
        /// characters with hyphens.
        /// </summary>
        private string CreateValidationKey(string productCode, byte format)
        {
            byte[] vendorCodeHash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(productCode));
            byte[] partialVendorCodeHash = new byte[16];
            Array.Copy(vendorCodeHash, partialVendorCodeHash, Math.Min(partialVendorCodeHash.Length, vendorCodeHash.Length));
            byte[] productCodeHash = SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(productCode));
            byte[] partialProductCodeHash = new byte[16];
            Array.Copy(productCodeHash, partialProductCodeHash, Math.Min(partialProductCodeHash.Length, productCodeHash.Length));
            byte[] hash = new byte[16];
            for (int i = 0; i < hash.Length; i++)
            {
                // The modulo 3 test comes first, so index 12, which is divisible by both 3 and 4,
                // gets AND rather than OR.
                if (i % 3 == 0)
                    hash[i] = (byte)(partialVendorCodeHash[i] & partialProductCodeHash[i]);
                else if (i % 4 == 0)
                    hash[i] = (byte)(partialVendorCodeHash[i] | partialProductCodeHash[i]);
                else
                    hash[i] = (byte)(partialVendorCodeHash[i] ^ partialProductCodeHash[i]);
                // With format 3, as CreatePublicEvaluationValue passes, the two lowest bits of
                // every byte end up set.
                hash[i] |= format;
            }
            // The Guid constructor reads its first eight bytes as little-endian fields. The
            // printed text therefore shows those bytes in a different order than the array holds
            // them.
            Guid guid = new Guid(hash);
            return guid.ToString("D").ToUpper();
        }
        /// <summary>
        /// Builds HKEY_CURRENT_USER\Software\Wow6432Node\ followed by the object's isolated storage
        /// path and \License. An isolated path of X becomes
        /// HKEY_CURRENT_USER\Software\Wow6432Node\X\License.
        /// </summary>
        private string CreatePrivateRegistryStoragePath(ILicenseCodeObject underlyingLicenseCode)
        {
            string isolatedStoragePath = underlyingLicenseCode.IsolatedStoragePath;
            string privateRegistryStoragePath =
                $"{@"HKEY_CURRENT_USER\Software\Wow6432Node" + "\\"}{isolatedStoragePath}{@"\License"}";
            return privateRegistryStoragePath;
        }
        /// <summary>
        /// The productCode parameter is not read. The key part of the path comes only from the
        /// vendorCode argument, with format 3.
        /// </summary>
        private string CreatePublicEvaluationValue(string vendorCode, string productCode)
        {
            string publicKey = CreateValidationKey(vendorCode, 3);
            string publicEvaluationValue =
                $"{@"HKEY_CURRENT_USER\Software\Evaluation" + "\\"}{publicKey}";
            return publicEvaluationValue;
        }
        /// <summary>
        /// An iterator, so nothing runs until the first MoveNext. At that point all three platform
        /// objects are created before anything is yielded. They differ in the second numeric
        /// argument and in the path passed: empty, the private registry path derived from the first
        /// object, and the evaluation path. If any one is unsupported, NotSupportedException is
        /// thrown before any object is returned. The objects are yielded in creation order, and
        /// null instances are skipped.
        /// </summary>
        private IEnumerable<ILicenseCodeObject> CreateLicenseCodeObjectInstances(string vendorCode, string publicKey)
        {
            var isolatedStorageLicense = PlatformObject.Create("Lorvirix.Platform.LicenseCodeObject, Lorvirix.Runtime.Machine",
                2, 0, String.Empty, vendorCode, publicKey);
            if (isolatedStorageLicense.IsSupported == false)
                throw new NotSupportedException("The license instance is not supported.");
            var isolatedStorageLicenseInstance = (ILicenseCodeObject)isolatedStorageLicense.Instance;
            string privateRegistryStoragePath = CreatePrivateRegistryStoragePath(isolatedStorageLicenseInstance);
            var registryFileLicense = PlatformObject.Create("Lorvirix.Platform.LicenseCodeObject, Lorvirix.Runtime.Machine",
                2, 1, privateRegistryStoragePath,
                vendorCode, publicKey);
            if (registryFileLicense.IsSupported == false)
                throw new NotSupportedException("The license instance is not supported.");
            var registryFileLicenseInstance = (ILicenseCodeObject)registryFileLicense.Instance;
            // Reads the productCode field, which the constructor sets before this iterator runs.
            string publicEvaluationValue = CreatePublicEvaluationValue(vendorCode, productCode);
            var evaluationCodeInstance = PlatformObject.Create("Lorvirix.Platform.LicenseCodeObject, Lorvirix.Runtime.Machine",
                2, 2,
                publicEvaluationValue, vendorCode, publicKey);
            if (evaluationCodeInstance.IsSupported == false)
                throw new NotSupportedException("The license instance is not supported.");
            var evaluationCode = (ILicenseCodeObject)evaluationCodeInstance.Instance;
            if (isolatedStorageLicenseInstance != null)
                yield return isolatedStorageLicenseInstance;
            if (registryFileLicenseInstance != null)
                yield return registryFileLicenseInstance;
            if (evaluationCode != null)
                yield return evaluationCode;
        }
        /// <summary>
        /// Runs on whichever thread the underlying object raises Changed on, without taking
        /// SyncRoot. It refreshes the user wrappers before forwarding, so handlers of Changed see
        /// the new user data.
        /// </summary>
        private void OnValueChanged(object sender, EventArgs e)
        {
            userProperties = new ReflectionObject(value.User);
            user = new LicenseUser(userProperties);
            OnChanged(e);
        }
        /// <summary>
        /// Forwards the underlying Expired event unchanged to this instance's subscribers.
        /// </summary>
        private void OnValueExpired(object sender, EventArgs e)
        {
            OnExpired(e);
        }
    }
}
