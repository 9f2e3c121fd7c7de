namespace Lorvirix {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using Lorvirix.Reflection;

    /// <summary>
    ///   Represents License.
    /// </summary>
    public class License : ILicense, IDisposable {
        #region Fields
        private ILicenseDataSource active;
        private readonly List<ILicenseDataSource> items;
        private readonly LicenseDataSourceCollection dataSources;
        private readonly AssemblyInfo owner;
        private ISynchronizeInvoke synchronizingObject;
        private readonly object syncRoot;

        /// <summary>
        ///   Called when [changed].
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        ///   Called when [expired].
        /// </summary>
        public event EventHandler Expired;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initializes the <see cref="T:Lorvirix.License" /> class.
        /// </summary>
        static License() {
            // The assembly resolver is activated first, so it is already in place when Machine's
            // type initializer is forced to run on the next line.
            AssemblyResolver.Activate();
            // This runs Machine's static constructor now, while License is being initialised,
            // rather than at Machine's first use.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Machine).TypeHandle);
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="License" /> class.
        /// </summary>
        /// <param name="dataSources">The data sources.</param>
        /// <exception cref="System.ArgumentNullException">The specified data source could not be null.</exception>
        public License(params ILicenseDataSource[] dataSources) {
            Guard.DenyNull(dataSources, "dataSources", true);
            // The sources are copied into a new list, so later changes to the caller's array do
            // not alter which sources this license consults.
            this.items = new List<ILicenseDataSource>(dataSources);
            this.dataSources = new LicenseDataSourceCollection(this.items);

            for (int i = 0; i < this.items.Count; i++) {
                ILicenseDataSource item = this.items[i];

                // Every source is subscribed, not only the active one, so a change or expiry in
                // any source causes the active source to be chosen again.
                item.Changed += this.OnChanged;
                item.Expired += this.OnExpired;
            }


            // syncRoot has to exist before Refresh runs, because Refresh locks on it and locking
            // on null throws.
            this.syncRoot = new object();
            // Refresh sets active, and every delegating property reads it, so no property is
            // usable until this call has returned.
            this.Refresh();
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="License" /> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="dataSources">The data sources.</param>
        /// <exception cref="System.ArgumentNullException">The specified owner is null.;owner</exception>
        public License(Assembly owner, params ILicenseDataSource[] dataSources)
            : this(dataSources) {
            // The chained constructor has already run Refresh by this point, so the first choice
            // of active source is made while owner is still null.
            Guard.DenyNull(owner, "owner", false);

            this.owner = new AssemblyInfo(owner);
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        ///   Gets the active data source.
        /// </summary>
        /// <value>The active data source.</value>
        public ILicenseDataSource ActiveDataSource {
            get {
                return this.active;
            }
        }

        /// <summary>
        ///   Gets the current instances.
        /// </summary>
        /// <value>The current instances.</value>
        public short CurrentInstances {
            get {
                return this.active.CurrentInstances;
            }
        }

        /// <summary>
        ///   Gets the current runtime.
        /// </summary>
        /// <value>The current runtime.</value>
        public short CurrentRuntime {
            get {
                return this.active.CurrentRuntime;
            }
        }

        /// <summary>
        ///   Gets the current usage days.
        /// </summary>
        /// <value>The current usage days.</value>
        public short CurrentUsageDays {
            get {
                return this.active.CurrentUsageDays;
            }
        }

        /// <summary>
        ///   Gets the data sources.
        /// </summary>
        /// <value>The data sources.</value>
        public LicenseDataSourceCollection DataSources {
            get {
                return this.dataSources;
            }
        }

        /// <summary>
        ///   Gets the date expires.
        /// </summary>
        /// <value>The date expires.</value>
        public DateTime DateExpires {
            get {
                return this.active.DateExpires;
            }
        }

        /// <summary>
        ///   Gets the date generated.
        /// </summary>
        /// <value>The date generated.</value>
        public DateTime DateGenerated {
            get {
                return this.active.DateGenerated;
            }
        }

        /// <summary>
        ///   Gets the date last used.
        /// </summary>
        /// <value>The date last used.</value>
        public DateTime DateLastUsed {
            get {
                return this.active.DateLastUsed;
            }
        }

        /// <summary>
        /// Gets the edition.
        /// </summary>
        /// <value>The edition.</value>
        public Edition Edition {
            get { return this.active.Edition; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="License" /> has a expire date.
        /// </summary>
        /// <value><c>true</c> if this instance has expire date; otherwise, <c>false</c>.</value>
        public bool HasDateExpires {
            get {
                return this.active.HasDateExpires;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="License" /> has maximum instances.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has maximum instances; otherwise, <c>false</c>.
        /// </value>
        public bool HasMaxInstances {
            get {
                return this.active.HasMaxInstances;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has maximum instances exceeded.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has maximum instances exceeded; otherwise, <c>false</c>.
        /// </value>
        public bool HasMaxInstancesExceeded {
            get {
                return this.active.HasMaxInstancesExceeded;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="License" /> has maximum runtime.
        /// </summary>
        /// <value><c>true</c> if this instance has maximum runtime; otherwise, <c>false</c>.</value>
        public bool HasMaxRuntime {
            get {
                return this.active.HasMaxRuntime;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="License" /> has maximum usage days.
        /// </summary>
        /// <value><c>true</c> if this instance has maximum usage days; otherwise, <c>false</c>.</value>
        public bool HasMaxUsageDays {
            get {
                return this.active.HasMaxUsageDays;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="License" /> has support expire date.
        /// </summary>
        /// <value><c>true</c> if this instance has support expire date; otherwise, <c>false</c>.</value>
        public bool HasSupportExpiryDate {
            get {
                return this.active.HasSupportExpiryDate;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is evaluation.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is evaluation; otherwise, <c>false</c>.
        /// </value>
        public bool IsEvaluation {
            get { return this.active.IsEvaluation; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is expired.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is expired; otherwise, <c>false</c>.
        /// </value>
        public bool IsExpired {
            get { return this.active.IsExpired; }
        }

        /// <summary>
        /// Gets a value indicating whether [is fulfilled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [is fulfilled]; otherwise, <c>false</c>.
        /// </value>
        public bool IsFulfilled {
            get {
                // A license is fulfilled only when all three checks pass; support expiry counts
                // only when an owner assembly was given.
                return this.IsValid && !this.IsExpired && !this.IsSupportExpired;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is support expired.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is support expired; otherwise, <c>false</c>.
        /// </value>
        public bool IsSupportExpired {
            get {
                // Without an owner assembly there is no build date to compare against, so support
                // never counts as expired.
                if (this.owner == null || !this.HasSupportExpiryDate) {
                    return false;
                }

                DateTime? value = this.owner.BuildDate;

                // An owner whose build date cannot be read is treated as out of support rather
                // than covered.
                if (!value.HasValue) {
                    return true;
                }

                DateTime now = this.SupportExpiryDate;
                // Only calendar days are compared. A build made on the support expiry day itself
                // is still covered, and a build one day later is not.
                return now.Date < value.Value.Date;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsValid {
            get { return this.active.IsValid; }
        }

        /// <summary>
        /// Gets the maximum instances.
        /// </summary>
        /// <value>The maximum instances.</value>
        public short MaxInstances {
            get {
                return this.active.MaxInstances;
            }
        }

        /// <summary>
        /// Gets the maximum runtime.
        /// </summary>
        /// <value>The maximum runtime.</value>
        public short MaxRuntime {
            get {
                return this.active.MaxRuntime;
            }
        }

        /// <summary>
        /// Gets the maximum usage days.
        /// </summary>
        /// <value>The maximum usage days.</value>
        public short MaxUsageDays {
            get {
                return this.active.MaxUsageDays;
            }
        }

        /// <summary>
        /// Gets the license model.
        /// </summary>
        /// <value>The license model.</value>
        public LicenseModel Model {
            get { return this.active.Model; }
        }

        /// <summary>
        /// Gets the owner.
        /// </summary>
        /// <value>The owner.</value>
        public Assembly Owner {
            get {
                // Owner is null whenever the license was built without an assembly.
                if (this.owner == null) {
                    return null;
                }

                return this.owner.Assembly;
            }
        }

        /// <summary>
        /// Gets the remaining instances.
        /// </summary>
        /// <value>The remaining instances.</value>
        public short RemainingInstances {
            get {
                return this.active.RemainingInstances;
            }
        }

        /// <summary>
        /// Gets the remaining runtime.
        /// </summary>
        /// <value>The remaining runtime.</value>
        public short RemainingRuntime {
            get {
                return this.active.RemainingRuntime;
            }
        }

        /// <summary>
        /// Gets the remaining usage days.
        /// </summary>
        /// <value>The remaining usage days.</value>
        public short RemainingUsageDays {
            get {
                return this.active.RemainingUsageDays;
            }
        }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        /// <value>The serial number.</value>
        public string SerialNumber {
            get { return this.active.SerialNumber; }
        }

        /// <summary>
        /// Gets the status.
        /// </summary>
        /// <value>The status.</value>
        public LicenseStatus Status {
            get {
                // The source's own status flags are kept. The support flag is added on top,
                // because only this class knows the owner's build date.
                LicenseStatus result = this.active.Status;

                if (this.IsSupportExpired) {
                    result |= LicenseStatus.LicenseSupportExpired;
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the support expiry date.
        /// </summary>
        /// <value>The support expiry date.</value>
        public DateTime SupportExpiryDate {
            get {
                return this.active.SupportExpiryDate;
            }
        }

        /// <summary>
        ///   Gets or sets the synchronizing object.
        /// </summary>
        /// <value>The synchronizing object.</value>
        [Browsable(true), DefaultValue(null)]
        public ISynchronizeInvoke SynchronizingObject {
            get {
                return this.synchronizingObject;
            }
            set {
                // With no synchronizing object, events are raised on whichever thread the data
                // source raised them on.
                this.synchronizingObject = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [use no branding].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use no branding]; otherwise, <c>false</c>.
        /// </value>
        public bool UseNoBranding {
            get { return this.active.UseNoBranding; }
        }

        /// <summary>
        /// Gets the user.
        /// </summary>
        /// <value>The user.</value>
        public ILicenseUser User {
            get { return this.active.User; }
        }

        /// <summary>
        /// Gets the volume.
        /// </summary>
        /// <value>The volume.</value>
        public int Volume {
            get { return this.active.Volume; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Determines whether the specified feature is present.
        /// </summary>
        /// <param name="feature">The feature.</param>
        /// <returns></returns>
        public bool IsFeaturePresent(int feature) {
            return this.active.IsFeaturePresent(feature);
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public void Refresh() {
            lock (this.syncRoot) {
                // All sources are refreshed before the choice is made, so the selection reads
                // their updated state.
                for (int i = 0; i < this.items.Count; i++) {
                    this.items[i].Refresh();
                }

                this.active = this.GetActiveDataSource();
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing) {
            // This class holds no unmanaged resources of its own, so a finalizer-path call has
            // nothing to release.
            if (!disposing) {
                return;
            }

            for (int i = 0; i < this.items.Count; i++) {
                var item = this.items[i];

                // Only sources that implement IDisposable are released, and the others are
                // skipped.
                IDisposable disposable = item as IDisposable;

                if (disposable == null) {
                    continue;
                }

                disposable.Dispose();
            }
        }

        /// <summary>
        /// Raises the <see cref="E:Changed" /> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        protected virtual void OnChanged(EventArgs e) {
            // The delegate is copied to a local so that a subscriber removed on another thread
            // between the check and the call cannot leave it null.
            EventHandler handler = this.Changed;

            if (handler == null) {
                return;
            }

            this.Invoke(handler, this, e);
        }

        /// <summary>
        /// Raises the <see cref="E:Expired" /> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        protected virtual void OnExpired(EventArgs e) {
            EventHandler handler = this.Expired;

            if (handler == null) {
                return;
            }

            this.Invoke(handler, this, e);
        }

        /// <summary>
        /// The first source in constructor order wins if it is not a dongle or if it is a present
        /// dongle. When every source is an absent dongle, the last source is used anyway. An empty
        /// source list makes Last throw InvalidOperationException.
        /// </summary>
        private ILicenseDataSource GetActiveDataSource() {
            return
                this.items.Select(item => new { DataSource = item, Dongle = item as LicenseDongle })
                    .Where(item => item.Dongle == null || item.Dongle.IsAvailable)
                    .Select(item => item.DataSource)
                    .FirstOrDefault() ??
                this.items.Last();
        }

        private T Find<T>(Func<ILicenseDataSource, T, T> action, T defaultResult, bool checkGenerated, bool expired, bool invalid) {
            T result = defaultResult;
            DateTime generated = DateTime.MinValue;

            lock (this.syncRoot) {
                for (int i = 0; i < this.items.Count; i++) {
                    ILicenseDataSource item = this.items[i];

                    bool acceptedSoFar = !item.IsExpired || expired;

                    if (acceptedSoFar) {
                        acceptedSoFar = generated < item.DateGenerated || !checkGenerated;
                    }

                    if (acceptedSoFar) {
                        acceptedSoFar = item.IsValid || invalid;
                    }

                    if (!acceptedSoFar) {
                        continue;
                    }

                    if (checkGenerated) {
                        generated = item.DateGenerated;
                    }

                    result = action(item, result);
                }

                return result;
            }
        }

        private void OnChanged(object sender, EventArgs e) {
            lock (this.syncRoot) {
                // The active source is chosen again before subscribers are told, so handlers that
                // read properties see the new choice.
                this.active = this.GetActiveDataSource();
                // Subscribers are called while syncRoot is held, so a Refresh on another thread
                // waits until they return.
                this.OnChanged(e);
            }
        }

        private void OnExpired(object sender, EventArgs e) {
            lock (this.syncRoot) {
                // As with Changed, the active source is recomputed before the Expired notice goes
                // out, and handlers run inside the lock.
                this.active = this.GetActiveDataSource();
                this.OnExpired(e);
            }
        }

        private void Invoke(Delegate method, params object[] args) {
            ISynchronizeInvoke invoke = this.SynchronizingObject;

            // When the target needs marshalling, ISynchronizeInvoke.Invoke blocks the raising
            // thread until the handler has finished on the target's thread.
            if (invoke != null && invoke.InvokeRequired) {
                invoke.Invoke(method, args);
            } else {
                // DynamicInvoke runs on the current thread and wraps any exception from a handler
                // in a TargetInvocationException.
                method.DynamicInvoke(args);
            }
        }
        #endregion Methods
    }
}
