using System;
using System.Linq;

namespace Lorvirix
{
    /// <summary>
    /// Provides the base implementation for a data source that produces license information.
    /// </summary>
    public abstract class LicenseDataSource : ILicenseDataSource, IDisposable
    {
        #region Felder

        private object syncRoot = new object();

        #endregion Felder

        #region Ereignisse

        /// <summary>
        /// Tritt auf, nachdem sich die Lizenz verändert hat.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Tritt auf, wenn die Lizenz abläuft.
        /// </summary>
        public event EventHandler Expired;

        #endregion Ereignisse

        #region Eigenschaften

        /// <summary>
        /// Ruft die Anzahl der gegenwärtigen Instanzen ab.
        /// </summary>
        /// <returns>Die Anzahl der gegenwärtigen Instanzen.</returns>
        public virtual short CurrentInstances => 0;

        /// <summary>
        /// Ruft die Laufzeit in Tagen ab.
        /// </summary>
        /// <returns>Die Laufzeit in Tagen.</returns>
        public virtual short CurrentRuntime => 0;

        /// <summary>
        /// Ruft die Anzahl der bereits genutzten Tage ab.
        /// </summary>
        /// <returns>Die Anzahl der bereits genutzten Tage.</returns>
        public virtual short CurrentUsageDays => 0;

        /// <summary>
        /// Ruft den Zeitpunkt ab, wann die Lizenz abläuft.
        /// </summary>
        /// <returns>Der Zeitpunkt, wann die Lizenz abläuft.</returns>
        public virtual DateTime DateExpires => DateTime.MaxValue;

        /// <summary>
        /// Ruft den Zeitpunkt ab, wann die Lizenz erzeugt wurde.
        /// </summary>
        /// <returns>Der Zeitpunkt, wann die Lizenz erzeugt wurde.</returns>
        public virtual DateTime DateGenerated => DateTime.MinValue;

        /// <summary>
        /// Ruft den Zeitpunkt ab, wann die Lizenz das letzte Male verwendet wurde.
        /// </summary>
        /// <returns>Der Zeitpunkt, wann die Lizenz das letzte Male verwendet wurde.</returns>
        public virtual DateTime DateLastUsed => DateTime.MinValue;

        /// <summary>
        ///     Ruft die Ausgabe ab, die diese Lizenz aktiviert.
        /// </summary>
        /// <returns>Die Ausgabe, die diese Lizenz aktiviert.</returns>
        public abstract Edition Edition { get; }

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob die Lizenz ein Ablaufdatum hat.
        /// </summary>
        /// <returns>true, wenn die Lizenz ein Ablaufdatum hat, andernfalls false.</returns>
        public virtual bool HasDateExpires
        {
            // A date of DateTime.MinValue or DateTime.MaxValue means no expiry date. With the base
            // default of MaxValue this is false.
            get
            {
                // Both comparisons read DateExpires separately. The lock keeps an override that
                // also locks SyncRoot from changing between the reads. Monitor locks are
                // reentrant, so nested locking getters do not deadlock.
                lock (SyncRoot)
                    return DateExpires > DateTime.MinValue && DateExpires < DateTime.MaxValue;
            }
        }

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob die Maschinencodefunktion verwendet wurde.
        /// </summary>
        /// <returns>true, wenn die Lizenz die Maschinencodefunktion verwendet, andernfalls false.</returns>
        public virtual bool HasMachineCode
        {
            // A null, empty or all-zero code counts as no machine binding. This keeps Status from
            // calling IsMachineCodeValid for an unbound license.
            get
            {
                lock (SyncRoot)
                {
                    var mc = MachineCode;

                    // Any() on an empty array is false, so the Length check only short-circuits
                    // earlier.
                    return mc != null && mc.Length > 0 && mc.Any(c => c != 0);
                }
            }
        }

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob die Lizenz einen maximale Anzahl von Instanzen hat.
        /// </summary>
        /// <returns>true, wenn die Lizenz einen maximale Anzahl von Instanzen hat, andernfalls false.</returns>
        public virtual bool HasMaxInstances
        {
            // Zero, negative values and short.MaxValue all mean unlimited. The base default of
            // short.MaxValue therefore gives false.
            get
            {
                lock (SyncRoot)
                {
                    var x = MaxInstances;

                    // Example: MaxInstances 5 gives true, while 0 or 32767 gives false.
                    return x > 0 && x < short.MaxValue;
                }
            }
        }

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob die Lizenz einen maximale Anzahl von Instanzen hat, die überschritten wurde.
        /// </summary>
        /// <returns>true, wenn die die maximale Anzahl von Instanzen, andernfalls false.</returns>
        public virtual bool HasMaxInstancesExceeded
        {
            // Reaching the limit is not exceeding it. With Max 5, Current 5 gives 0, which is
            // false, and Current 6 gives -1, which is true.
            get
            {
                lock (SyncRoot)
                    return HasMaxInstances ? MaxInstances - CurrentInstances < 0 : false;
            }
        }

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob die Lizenz einen maximale Laufzeit in Tagen hat.
        /// </summary>
        /// <returns>true, wenn die Lizenz einen maximale Laufzeit in Tagen hat, andernfalls false.</returns>
        public virtual bool HasMaxRuntime
        {
            // Same rule as HasMaxInstances: 0 or short.MaxValue means no runtime limit.
            get
            {
                lock (SyncRoot)
                {
                    var x = MaxRuntime;

                    return x > 0 && x < short.MaxValue;
                }
            }
        }

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob die Lizenz eine maximale Anzahl von Tagen hat.
        /// </summary>
        /// <returns>true, wenn die Lizenz eine maximale Anzahl von Tagen hat, andernfalls false.</returns>
        public virtual bool HasMaxUsageDays
        {
            // Same rule as HasMaxInstances: 0 or short.MaxValue means no usage-day limit.
            get
            {
                lock (SyncRoot)
                {
                    var x = MaxUsageDays;

                    return x > 0 && x < short.MaxValue;
                }
            }
        }

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob die Lizenz eine Supportlaufzeit hat.
        /// </summary>
        /// <returns>true, wenn die Lizenz eine Supportlaufzeit hat, andernfalls false.</returns>
        public virtual bool HasSupportExpiryDate
        {
            // MinValue and MaxValue both mean no support end date. LicenseDongle returns MinValue
            // when the dongle is absent, so this is false in that case.
            get
            {
                lock (SyncRoot)
                    return SupportExpiryDate > DateTime.MinValue && SupportExpiryDate < DateTime.MaxValue;
            }
        }

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob die Lizenz eine Auswertungslizenz ist.
        /// </summary>
        /// <returns>true, wenn die Lizenz eine Auswertungslizenz ist, andernfalls false.</returns>
        public virtual bool IsEvaluation => Edition == Edition.Evaluation;

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob die Lizenz abgelaufen ist.
        /// </summary>
        /// <returns>true, wenn die Lizenz abgelaufen ist, andernfalls false.</returns>
        public virtual bool IsExpired
        {
            // Only the usage-day limit decides expiry here. DateExpires is not consulted. Only a
            // remainder of exactly 0 sets it.
            get
            {
                // RemainingUsageDays is virtual. In LicenseDongle the remainder comes from the
                // dongle instead of Max minus Current.
                lock (SyncRoot)
                    return HasMaxUsageDays ? RemainingUsageDays == 0 : false;
            }
        }

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob die Lizenz gültig ist.
        /// </summary>
        /// <returns>true, wenn die Lizenz gültig ist, andernfalls false.</returns>
        public virtual bool IsValid
        {
            // A status of 0 means valid. Every flag except UsingDebuggerAttached makes the license
            // invalid, so running under a debugger alone never invalidates it.
            get
            {
                lock (SyncRoot)
                {
                    var status = Status;

                    // Clearing the debugger bit before comparing leaves only the flags that
                    // represent real license problems.
                    return (status & ~LicenseStatus.UsingDebuggerAttached /* Während des Designs oftmals gesetzt, nur verwenden wenn nicht gesetzt */) == 0;
                }
            }
        }

        /// <summary>
        /// Ruft den Maschinencode ab.
        /// </summary>
        /// <returns>Der Maschinencode.</returns>
        public virtual byte[] MachineCode => new byte[0];

        /// <summary>
        /// Ruft den Maschinencode im base64-Format ab.
        /// </summary>
        /// <returns>Der Maschinencode im base64-Format.</returns>
        public virtual string MachineCodeAsString
        {
            // Null, empty and all-zero codes give an empty string, matching the rule in
            // HasMachineCode. All() on an empty array is true.
            get
            {
                lock (SyncRoot)
                {
                    var mc = MachineCode;

                    // Any other code is Base64 text. For example, 6 bytes give 8 characters.
                    return mc == null || mc.All(c => c == 0) ? string.Empty : Convert.ToBase64String(mc);
                }
            }
        }

        /// <summary>
        /// Ruft die maximale Anzahl der gleichzeitigen Instanzen ab.
        /// </summary>
        /// <returns>Die maximale Anzahl der gleichzeitigen Instanzen.</returns>
        public virtual short MaxInstances => short.MaxValue;

        /// <summary>
        /// Ruft die maximale Laufzeit in Tagen ab.
        /// </summary>
        /// <returns>Die maximale Laufzeit in Tagen.</returns>
        public virtual short MaxRuntime => short.MaxValue;

        /// <summary>
        /// Ruft die maximale Anzahl der Tage ab.
        /// </summary>
        /// <returns>Die maximale Anzahl der Tage.</returns>
        public virtual short MaxUsageDays => short.MaxValue;

        /// <summary>
        /// Ruft die Anzahl der gegenwärtig unterstützten Instanzen ab.
        /// </summary>
        /// <returns>Die Anzahl der gegenwärtig unterstützten Instanzen.</returns>
        public virtual short RemainingInstances
        {
            // With no limit this returns short.MaxValue. Otherwise, Max 5 and Current 2 give 3.
            // The result can be negative when the limit is exceeded.
            get
            {
                lock (SyncRoot)
                    return HasMaxInstances ? (short)(MaxInstances - CurrentInstances) : short.MaxValue;
            }
        }

        /// <summary>
        /// Ruft die noch verbleibende Laufzeit ab.
        /// </summary>
        /// <returns>Die noch verbleibende Laufzeit.</returns>
        public virtual short RemainingRuntime
        {
            // Max 30 and Current 12 give 18. Without a limit the result is short.MaxValue.
            get
            {
                lock (SyncRoot)
                    return HasMaxRuntime ? (short)(MaxRuntime - CurrentRuntime) : short.MaxValue;
            }
        }

        /// <summary>
        /// Ruft die noch verbleibende Anzahl von Tagen ab.
        /// </summary>
        /// <returns>Die noch verbleibende Anzahl von Tagen.</returns>
        public virtual short RemainingUsageDays
        {
            // The same pattern as RemainingInstances. IsExpired and Status compare this value
            // against 0.
            get
            {
                lock (SyncRoot)
                    return HasMaxUsageDays ? (short)(MaxUsageDays - CurrentUsageDays) : short.MaxValue;
            }
        }

        /// <summary>
        /// Ruft den Zustand der Lizenz ab.
        /// </summary>
        /// <returns>Der Zustand der Lizenz.</returns>
        public virtual LicenseStatus Status
        {
            // This getter takes no lock itself. Each property it reads locks on its own, so the
            // flags may come from slightly different moments.
            get
            {
                // new LicenseStatus() is the zero value, meaning no flags set, which IsValid
                // treats as valid.
                var status = new LicenseStatus();

                // This flag is set whenever a debugger is attached. IsValid masks it out.
                if (System.Diagnostics.Debugger.IsAttached)
                    status |= LicenseStatus.UsingDebuggerAttached;

                if (IsExpired)
                    status |= LicenseStatus.Expired;

                // An expired evaluation sets both Expired and EvaluationExpired.
                if (IsEvaluation && IsExpired)
                    status |= LicenseStatus.EvaluationExpired;

                if (HasMaxInstancesExceeded)
                    status |= LicenseStatus.UsingExceeded;

                // This is the same condition as IsExpired, so UsageDaysExceeded and Expired are
                // always set together here.
                if (HasMaxUsageDays && RemainingUsageDays == 0)
                    status |= LicenseStatus.UsageDaysExceeded;

                // The abstract IsMachineCodeValid is only called when a machine code exists.
                if (HasMachineCode && !IsMachineCodeValid())
                    status |= LicenseStatus.MachineChanged;

                return status;
            }
        }

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob die Lizenz ohne Hinweise auf den Lizenzgeber genutzt werden soll.
        /// </summary>
        /// <returns>true, wenn die Lizenz ohne Hinweise auf den Lizenzgeber genutzt werden soll, andernfalls false.</returns>
        public virtual bool UseNoBranding => false;

        /// <summary>
        /// Ruft den Umfang ab, den diese Lizenz mit sich führt.
        /// </summary>
        /// <returns>Der Umfang, den diese Lizenz mit sich führt.</returns>
        public virtual int Volume => 1;

        /// <summary>
        /// Ruft ein <see cref="Object"/> ab, das einen gemeinsam genutzten Sperrenraum für Lizenzdatenquellen beinhaltet.
        /// </summary>
        /// <returns>Ein <see cref="Object"/>, das einen gemeinsam genutzten Sperrenraum für Lizenzdatenquellen beinhaltet.</returns>
        protected object SyncRoot => syncRoot;

        #endregion Eigenschaften

        #region Methoden

        /// <summary>
        /// Gibt alle durch diese Instanz verwendeten Ressourcen frei.
        /// </summary>
        public void Dispose()
        {
            // Managed cleanup happens in the virtual overload. Derived classes override that
            // overload, not this method.
            Dispose(true);

            // This class has no finalizer. The call only stops a finalizer in a derived class from
            // running again after explicit disposal.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Ruft den Maschinencode im base64-Format ab.
        /// </summary>
        /// <returns>Der Maschinencode im base64-Format.</returns>
        public virtual string GetLocalMachineCodeAsString() => Convert.ToBase64String(GetLocalMachineCode());

        /// <summary>
        /// Bestimmt, ob die Funktion aktiv ist.
        /// </summary>
        /// <param name="feature">Die zu überprüfende Funktion.</param>
        /// <returns>true, wenn die Funktion aktiv ist, andernfalls false.</returns>
        public virtual bool IsFeaturePresent(int feature) => false;

        /// <summary>
        /// Gibt alle durch diese Instanz verwendeten Ressourcen frei.
        /// </summary>
        /// <param name="disposing">true, um verwaltete und nicht verwaltete Ressourcen freizugeben; false, um nur nicht verwaltete Ressourcen freizugeben.</param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Löst das <see cref="Changed"/>-Ereignis aus.
        /// </summary>
        /// <param name="e">Die Ereignisdaten.</param>
        protected virtual void OnChanged(EventArgs e)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call cannot cause a NullReferenceException.
            var handler = Changed;

            handler?.Invoke(this, e);
        }

        /// <summary>
        /// Löst das <see cref="Expired"/>-Ereignis aus.
        /// </summary>
        /// <param name="e">Die Ereignisdaten.</param>
        protected virtual void OnExpired(EventArgs e)
        {
            // Same local copy as in OnChanged, for the same reason.
            var handler = Expired;

            handler?.Invoke(this, e);
        }

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob der Maschinencode gültig ist.
        /// </summary>
        /// <returns>true, wenn der Maschinencode gültig ist, andernfalls false.</returns>
        public abstract bool IsMachineCodeValid();

        /// <summary>
        /// Erneuert die Lizenzdaten.
        /// </summary>
        public abstract void Refresh();

        /// <summary>
        /// Ruft ein <see cref="Byte"/>-Array ab, das einen lokalen Maschinencode beinhaltet.
        /// </summary>
        /// <returns>Ein <see cref="Byte"/>-Array, das einen lokalen Maschinencode beinhaltet.</returns>
        public abstract byte[] GetLocalMachineCode();

        /// <summary>
        /// Ruft die gegenwärtige Seriennummer ab.
        /// </summary>
        /// <returns>Die gegenwärtige Seriennummer.</returns>
        public abstract string SerialNumber { get; }

        /// <summary>
        /// Ruft ab, wo die Lizenzdaten gelagert haben.
        /// </summary>
        /// <returns>Wo die Lizenzdaten gelagert haben.</returns>
        public abstract string Storage { get; }

        /// <summary>
        /// Ruft ab, bis wann die Supportlaufzeit geht.
        /// </summary>
        public abstract DateTime SupportExpiryDate { get; }

        /// <summary>
        /// Ruft den Lizenzbenutzer ab.
        /// </summary>
        /// <returns>Der Lizenzbenutzer.</returns>
        public abstract ILicenseUser User { get; }

        /// <summary>
        /// Ruft die eindeutige Kennzeichnung ab.
        /// </summary>
        public abstract long ID { get; }

        /// <summary>
        /// Ruft das Lizenzmodell ab.
        /// </summary>
        /// <returns>Das Lizenzmodell.</returns>
        public abstract LicenseModel Model { get; }

        #endregion Methoden
    }
}
