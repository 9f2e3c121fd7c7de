// Stand-in for CryptoLicense of the licence library LogicNP.CryptoLicensing, which cannot be had.
// It is a licence check that accepts no code: it holds no key, so no signature is ever verified,
// no licence field is ever read from a code and the status is never valid. Keeping the code, its
// storage and the user-data parsing work for real.
using System;
using System.Collections;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace LogicNP.CryptoLicensing
{
    /// <summary>
    /// A licence code with its validation key and its storage in the registry.
    /// </summary>
    public class CryptoLicense : IDisposable
    {
        /// <summary>
        /// The stand-in's own status bit, set while the code is not verified (always); Lorvirix.LicenseStatus leaves it unused.
        /// </summary>
        private const LicenseStatus NotVerified = (LicenseStatus)0x1;

        private const string CustomInfoName = "CustomInfo";
        private const string EvaluationInfoName = "EvaluationInfo";

        private string licenseCode;
        private LicenseStatus status;

        public CryptoLicense()
            : this(LicenseStorageMode.None, null, null)
        {
        }

        public CryptoLicense(string validationKey)
            : this(LicenseStorageMode.None, null, validationKey)
        {
        }

        public CryptoLicense(string licenseCode, string validationKey)
            : this(validationKey)
        {
            LicenseCode = licenseCode;
        }

        public CryptoLicense(LicenseStorageMode storageMode, string validationKey)
            : this(storageMode, null, validationKey)
        {
        }

        /// <summary>
        /// An empty storage path gives the mode's default path, derived from the validation key.
        /// </summary>
        public CryptoLicense(LicenseStorageMode storageMode, string storagePath, string validationKey)
        {
            StorageMode = storageMode;
            ValidationKey = validationKey;

            using (var sha = SHA256.Create())
                IsolatedStoragePath = string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(validationKey ?? string.Empty)).Take(8).Select(b => b.ToString("X2")));
            RegistryStoragePath = @"HKEY_CURRENT_USER\Software\Licenses\" + IsolatedStoragePath;

            if (!string.IsNullOrEmpty(storagePath) && storageMode == LicenseStorageMode.ToRegistry)
                RegistryStoragePath = storagePath;

            ResetStatus();
        }

        // Raised when a runtime limit is passed; no verified code has one, so they never are.
        public event EventHandler RunTimeExceeded;

        public event EventHandler CumulativeRunTimeExceeded;

        public string LicenseCode
        {
            get { return licenseCode; }
            set
            {
                licenseCode = value;
                ResetStatus();
            }
        }

        public string ValidationKey { get; }

        public LicenseStorageMode StorageMode { get; }

        public string RegistryStoragePath { get; set; }

        public string FileStoragePath { get; }

        public string AssemblyStoragePath { get; }

        public string IsolatedStoragePath { get; }

        public LicenseStatus Status => status;

        // No code is ever verified, so none of its fields is ever read: there is no machine code,
        // no limit, no date and no user data, and nothing has been counted against a limit.

        public byte[] MachineCode => null;

        public string MachineCodeAsString => string.Empty;

        public string UserData => string.Empty;

        public long ID => 0;

        public DateTime DateExpires => DateTime.MaxValue;

        public DateTime DateGenerated => DateTime.MinValue;

        public DateTime DateLastUsed => DateTime.MinValue;

        public bool HasMachineCode => MachineCode != null;

        public bool HasUserData => UserData.Length != 0;

        public bool HasDateExpires => false;

        public bool HasMaxInstances => false;

        public bool HasMaxActivations => false;

        public bool HasMaxCumulativeRuntime => false;

        public bool HasMaxExecutions => false;

        public bool HasMaxRuntime => false;

        public bool HasMaxUniqueUsageDays => false;

        public bool HasMaxUsageDays => false;

        public bool HasNumberOfUsers => false;

        public bool HasSeparateRuntimeLicense => false;

        public bool DetectDateRollback => false;

        public bool DisallowInRemoteSession => false;

        public bool EnableAntiDebuggerProtection => false;

        public bool EnableTamperChecking => false;

        public bool ValidAtDesignTime => false;

        public bool ValidAtRunTime => false;

        public short MaxActivations => 0;

        public short MaxCumulativeRuntime => 0;

        public short MaxExecutions => 0;

        public short MaxInstances => 0;

        public short MaxRuntime => 0;

        public short MaxUniqueUsageDays => 0;

        public short MaxUsageDays => 0;

        public short NumberOfUsers => 0;

        public short CurrentInstances => 0;

        public short CurrentRuntime => 0;

        public short CurrentUniqueUsageDays => 0;

        public short CurrentUsageDays => 0;

        public short RemainingCumulativeRuntime => short.MaxValue;

        public short RemainingExecutions => short.MaxValue;

        public short RemainingInstances => short.MaxValue;

        public short RemainingRuntime => short.MaxValue;

        public short RemainingUniqueUsageDays => short.MaxValue;

        public short RemainingUsageDays => short.MaxValue;

        /// <summary>
        /// There is no key to verify a signature with, so no code is ever genuine.
        /// </summary>
        public bool ValidateSignature()
        {
            return false;
        }

        public bool IsFeaturePresentEx(int feature)
        {
            return false;
        }

        public bool IsEvaluationLicense()
        {
            return false;
        }

        /// <summary>
        /// Evaluates the status anew: the code is checked again, and a code that fails keeps a flag set.
        /// </summary>
        public void ResetStatus()
        {
            status = ValidateSignature() ? 0 : NotVerified;
        }

        /// <summary>
        /// Reads the user data as "key=value" entries divided by the separator; entries without "=" are skipped.
        /// </summary>
        public Hashtable ParseUserData(string separator)
        {
            var table = new Hashtable();

            if (string.IsNullOrEmpty(separator) || string.IsNullOrEmpty(UserData))
                return table;

            foreach (string entry in UserData.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                int index = entry.IndexOf('=');
                if (index > 0)
                    table[entry.Substring(0, index).Trim()] = entry.Substring(index + 1).Trim();
            }

            return table;
        }

        public virtual byte[] GetLocalMachineCode()
        {
            using (var sha = SHA256.Create())
                return sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName));
        }

        public virtual bool IsMachineCodeValid()
        {
            return MachineCode != null && MachineCode.SequenceEqual(GetLocalMachineCode());
        }

        /// <summary>
        /// Reads the stored code; false when none is stored.
        /// </summary>
        public virtual bool Load()
        {
            object code = Read(string.Empty);
            if (code == null)
                return false;

            LicenseCode = (string)code;
            return true;
        }

        public virtual bool Save()
        {
            return licenseCode != null && Write(string.Empty, licenseCode);
        }

        /// <summary>
        /// Deletes the stored code together with its custom and evaluation info.
        /// </summary>
        public virtual bool Remove()
        {
            switch (StorageMode)
            {
                case LicenseStorageMode.ToRegistry:
                    OpenHive(RegistryStoragePath, out string subKey).DeleteSubKeyTree(subKey, false);
                    return true;
                default:
                    return false;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual byte[] LoadCustomInfo()
        {
            return Read(CustomInfoName) as byte[];
        }

        protected virtual byte[] LoadEvaluationInfo()
        {
            return Read(EvaluationInfoName) as byte[];
        }

        protected virtual void SaveCustomInfo(byte[] customInfo)
        {
            Write(CustomInfoName, customInfo);
        }

        protected virtual void SaveEvaluationInfo(byte[] evaluationInfo)
        {
            Write(EvaluationInfoName, evaluationInfo);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// The hive named before the first backslash (HKEY_CURRENT_USER or HKCU and so on; the current user's when none is named).
        /// </summary>
        private static RegistryKey OpenHive(string path, out string subKey)
        {
            int index = path.IndexOf('\\');
            string hive = index < 0 ? path : path.Substring(0, index);
            subKey = index < 0 ? string.Empty : path.Substring(index + 1);

            switch (hive.ToUpperInvariant())
            {
                case "HKEY_LOCAL_MACHINE": case "HKLM": return Registry.LocalMachine;
                case "HKEY_CLASSES_ROOT": case "HKCR": return Registry.ClassesRoot;
                case "HKEY_USERS": case "HKU": return Registry.Users;
                case "HKEY_CURRENT_CONFIG": case "HKCC": return Registry.CurrentConfig;
                case "HKEY_CURRENT_USER": case "HKCU": return Registry.CurrentUser;
                default:
                    subKey = path;
                    return Registry.CurrentUser;
            }
        }

        private object Read(string name)
        {
            switch (StorageMode)
            {
                case LicenseStorageMode.ToRegistry:
                    using (RegistryKey key = OpenHive(RegistryStoragePath, out string subKey).OpenSubKey(subKey, false))
                        return key?.GetValue(name);
                default:
                    return null;
            }
        }

        private bool Write(string name, object value)
        {
            switch (StorageMode)
            {
                case LicenseStorageMode.ToRegistry:
                    using (RegistryKey key = OpenHive(RegistryStoragePath, out string subKey).CreateSubKey(subKey))
                        key.SetValue(name, value);
                    return true;
                default:
                    return false;
            }
        }
    }
}
