/*
 * Wraps a CryptoLicensing license so the rest of the program can use it through ILicenseCodeObject
 * and ILicenseObject. When the storage mechanism is Software, Load, Save and Remove go through the
 * registry helpers here instead of the base class, and custom info is skipped; otherwise they
 * defer to the base. A stored registry value may be a plain string or encrypted bytes. Bytes are
 * decrypted with keys derived from _validationKey and this machine's codes, trying an
 * authenticated scheme first and an older symmetric scheme second. Apply sets a new code,
 * validates and optionally persists it, and rolls back on failure. Each constructor ends by
 * hooking the run-time events, and disposal unhooks them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

using LogicNP.CryptoLicensing;
using Lorvirix.Windows;
using RegistryKey = Microsoft.Win32.RegistryKey;

namespace Lorvirix.Platform
{
    internal class LicenseCodeObject : CryptoLicense, ILicenseCodeObject, ILicenseObject, IDisposable
    {
        /// <summary>
        /// Leaves the validation key, evaluation code and storage mechanism at their defaults. With
        /// a null _validationKey, Encoding.Unicode.GetBytes throws in key derivation, so
        /// LoadFromRegistry would treat any byte-valued registry entry as corrupt.
        /// </summary>
        public LicenseCodeObject()
        {
            Initialize();
        }

        public LicenseCodeObject(
            string validationKey
        ) : base(
            validationKey
        )
        {
            _validationKey = validationKey;

            Initialize();
        }

        /// <summary>
        /// The base receives the evaluation code as its license code, so the instance starts out
        /// checking that code. Validate uses this overload to test an arbitrary code in isolation.
        /// </summary>
        public LicenseCodeObject(
            string validationKey,
            string evaluationCode
        ) : base(
            evaluationCode,
            validationKey
        )
        {
            _validationKey = validationKey;
            _evaluationCode = evaluationCode;

            Initialize();
        }

        /// <summary>
        /// storageMode is cast straight to the library's LicenseStorageMode and storageMechanism to
        /// LicenseCodeStorageMechanism with no range check, so callers must pass values that exist
        /// in those enums.
        /// </summary>
        public LicenseCodeObject(
            int storageMode,
            int storageMechanism,
            string validationKey
        ) : base(
            (LicenseStorageMode)storageMode,
            validationKey
        )
        {
            _storageMechanism = (LicenseCodeStorageMechanism)storageMechanism;
            _validationKey = validationKey;

            Initialize();
        }

        public LicenseCodeObject(
            int storageMode,
            int storageMechanism,
            string validationKey,
            string storagePath
        ) : base(
            (LicenseStorageMode)storageMode,
            validationKey,
            storagePath
        )
        {
            _storageMechanism = (LicenseCodeStorageMechanism)storageMechanism;
            _validationKey = storagePath;

            Initialize();
        }

        /// <summary>
        /// Setting LicenseCode to the evaluation code before any Load means the instance holds the
        /// evaluation code until a stored license replaces it.
        /// </summary>
        public LicenseCodeObject(
            int storageMode,
            int storageMechanism,
            string validationKey,
            string storagePath,
            string evaluationCode
        ) : base(
            (LicenseStorageMode)storageMode,
            validationKey,
            storagePath
        )
        {
            _storageMechanism = (LicenseCodeStorageMechanism)storageMechanism;
            _validationKey = storagePath;
            _evaluationCode = evaluationCode;

            LicenseCode = evaluationCode;

            Initialize();
        }

        #region Private

        /// <summary>
        /// Status bit that IsValid masks out, so a status made up of only this bit still counts as
        /// valid.
        /// </summary>
        private const LogicNP.CryptoLicensing.LicenseStatus IgnoredStatusFlag =
            (LogicNP.CryptoLicensing.LicenseStatus)0x80000;

        /// <summary>
        /// Returned by EvaluationCode and used as the fallback whenever the registry holds no
        /// usable license. It is null when the constructor took no evaluation code.
        /// </summary>
        private readonly string _evaluationCode;

        /// <summary>
        /// Chooses between the registry route in this class (Software) and the base class storage
        /// in Load, Save, Remove and the custom-info overrides. Constructors that take no mechanism
        /// leave it at the enum's default value; StorageMechanism can change it later.
        /// </summary>
        private LicenseCodeStorageMechanism _storageMechanism;

        /// <summary>
        /// Password input to both key derivations used to decrypt registry bytes.
        /// </summary>
        private readonly string _validationKey;

        /// <summary>
        /// Set only by LoadFromRegistry when a byte value fails to decrypt. It is reset at the
        /// start of each registry load and left untouched when Load goes through the base class.
        /// </summary>
        private bool _storedLicenseWasCorrupt;

        /// <summary>
        /// Both run-time limit events end in this instance's Expired event. DisposeOfStuff removes
        /// the same pair of handlers, so the two methods must stay matched.
        /// </summary>
        private void Initialize()
        {
            this.RunTimeExceeded +=
                OnExpired;

            this.CumulativeRunTimeExceeded +=
                OnChanged;
        }

        /// <summary>
        /// Builds the key for the newer registry format. PBKDF2 (Rfc2898DeriveBytes) runs over the
        /// UTF-16 bytes of _validationKey at 3 iterations, salted with the first simplified machine
        /// code, and yields 32 key bytes; the machine code is also passed to
        /// AuthenticatedEncryptor. The derived key changes whenever that machine code changes.
        /// Rfc2898DeriveBytes throws if the salt is shorter than 8 bytes.
        /// </summary>
        private AuthenticatedEncryptor GetCryptoParameters()
        {
            var passwordBytes =
                Encoding.Unicode.GetBytes(
                    _validationKey
                )
            ;

            var machineCode =
                Machine.GetLocalMachineCodesSimplified().First()
            ;

            var parameters =
                new Rfc2898DeriveBytes(
                    passwordBytes,
                    machineCode,
                    3
                )
            ;

            // Create key

            var key =
                new AuthenticatedEncryptor(
                    parameters.GetBytes(32),
                    machineCode,
                    true
                )
            ;

            return key;
        }

        /// <summary>
        /// Builds the key material for the older format. PasswordDeriveBytes with MD5 runs over the
        /// same password at 3 iterations, salted with the last simplified machine code, and gives a
        /// 32-byte key. The IV is the first 16 bytes of that same machine code. The caller owns the
        /// returned algorithm and disposes it.
        /// </summary>
        private SymmetricAlgorithm GetCryptoAlgorithm()
        {
            var passwordBytes =
                Encoding.Unicode.GetBytes(
                    _validationKey
                )
            ;

            var machineCode =
                Machine.GetLocalMachineCodesSimplified().Last()
            ;

            var parameters =
                new PasswordDeriveBytes(
                    passwordBytes,
                    machineCode,
                    "md5",
                    3
                )
            ;

            var iv =
                new byte[16]
            ;

            // Array.Copy throws if the machine code is shorter than 16 bytes. Because this runs
            // inside Decrypt's catch block, that exception escapes Decrypt.
            Array.Copy(
                machineCode,
                iv,
                iv.Length
            );

            // The instance comes from AuthenticatedEncryptor.AesFactory. Its Key and IV are then
            // replaced with the derived values, which CreateDecryptor in Decrypt reads back.
            var r =
                AuthenticatedEncryptor.AesFactory()
            ;

            r.IV = iv;
            r.Key =
                parameters.GetBytes(
                    32
                )
            ;

            return r;
        }

        private string Decrypt(
            byte[] bytes
        )
        {
            // Key derivation sits outside the try, so a failure here, such as from a null
            // _validationKey, goes straight to the caller and never reaches the fallback.
            var key =
                this.GetCryptoParameters()
            ;

            string r;

            try
            {
                // Try via new crypto

                var c =
                new ArraySegment<byte>(
                    bytes
                );

                // The result is an ArraySegment, so only its Offset and Count range of the backing
                // array is decoded below, not the whole array.
                var b =
                    key.Decrypt(
                        c,
                        null
                    )
                ;

                var s =
                    Encoding.UTF8.GetString(
                        b.Array,
                        b.Offset,
                        b.Count
                    )
                ;

                // The marker confirms that the right key and format were used. Throwing here sends
                // control into the catch and on to the old format.
                if (
                    !s.StartsWith(
                        "@@@"
                    )
                )
                {
                    throw new ArgumentException(
                        "Decryption sanity test failed"
                    );
                }

                r =
                    s.Substring(
                        3
                    )
                ;
            }
            catch
            {
                // Fall to try old crypto

                using (
                    var r2 =
                        this.GetCryptoAlgorithm()
                )
                using (
                    var d =
                        r2.CreateDecryptor(
                            r2.Key,
                            r2.IV
                        )
                )
                using (
                    var m =
                        new MemoryStream(
                            bytes
                        )
                )
                using (
                    var c =
                        new CryptoStream(
                            m,
                            d,
                            CryptoStreamMode.Read
                        )
                )
                using (
                    var sr =
                        new StreamReader(
                            c
                        )
                )
                {
                    // Any decryption failure in the older format surfaces as an exception during
                    // this read and propagates out of Decrypt.
                    r =
                        sr.ReadToEnd()
                    ;
                }
            }

            return r;
        }

        /// <summary>
        /// Handler for RunTimeExceeded. It ignores the library's arguments and raises Expired with
        /// empty arguments.
        /// </summary>
        private void OnExpired(
            object sender,
            EventArgs e
        )
        {
            this.OnExpired(EventArgs.Empty);
        }

        /// <summary>
        /// Handler for CumulativeRunTimeExceeded. It calls the same OnExpired(EventArgs) as the
        /// run-time handler, so subscribers see Expired for both limits.
        /// </summary>
        private void OnChanged(
            object sender,
            EventArgs e
        )
        {
            this.OnExpired(EventArgs.Empty);
        }

        #region Load/Save/Remove stuff

        // Registry

        private bool RemoveFromRegistry()
        {
            // Deletes the license subkey. DeleteSubKey with false does not throw when the subkey
            // is missing, so this returns true even when nothing was stored. It does throw if the
            // subkey has child keys.
            var r =
                this.RegistryStoragePath
            ;

            var keyName =
                Registry.GetSubKeyName(
                    r
                )
            ;

            // IntPtr.Size is 4 in a 32-bit process, which uses a single view. A 64-bit process
            // deletes from both the 64-bit and 32-bit views, matching SaveToRegistry, which writes
            // to both.
            if (
                IntPtr.Size == 4
            )
            {
                var baseKey =
                    Registry.GetHiveKey(
                        r
                    )
                ;

                baseKey.DeleteSubKey(
                    keyName,
                    false
                );
            }
            else
            {
                var key64 =
                    Registry.GetHiveKey(
                        r,
                        RegistryView.Registry64
                    )
                ;

                key64.DeleteSubKey(
                    keyName,
                    false
                );

                var key32 =
                    Registry.GetHiveKey(
                        r,
                        RegistryView.Registry32
                    )
                ;

                key32.DeleteSubKey(
                    keyName,
                    false
                );
            }

            return
                true
            ;
        }

        /// <summary>
        /// Returns true only when a stored string, or a byte value that decrypts, became the
        /// license code. In every other case LicenseCode falls back to EvaluationCode and the
        /// result is false. It reads the hive's default view only, whereas Save and Remove in a
        /// 64-bit process touch both views.
        /// </summary>
        private bool LoadFromRegistry()
        {
            RegistryKey keyLicense;

            var b =
                false;

            // Reset on each call so a corrupt flag from an earlier load does not survive a later
            // clean one.
            _storedLicenseWasCorrupt =
                false
            ;

            var r =
                this.RegistryStoragePath
            ;

            var i =
                Registry.GetSubKeyName(
                    r
                )
            ;

            var b2 =
                Registry.GetHiveKey(
                    r
                )
            ;

            // OpenSubKey returns null for a missing key, and a using block accepts null, so the
            // missing case reaches the null branch below.
            using (
                keyLicense =
                    b2.OpenSubKey(
                        i,
                        false
                    )
            )
            {
                if (
                    keyLicense == null
                )
                {
                    LicenseCode =
                        EvaluationCode
                    ;
                }
                else
                {
                    // GetValue(null) reads the key's default, unnamed value, which is where
                    // SaveToRegistry writes the code.
                    var o =
                        keyLicense.GetValue(null)
                    ;

                    string s;

                    // A string value is taken as the license code with no decryption.
                    if (
                        (s = o as string) != null
                    )
                    {
                        LicenseCode =
                            s
                        ;

                        b =
                            true
                        ;
                    }
                    else
                    {
                        byte[] se;

                        if (
                            (se = o as byte[]) != null
                        )
                        {
                            // Decrypt first

                            try
                            {
                                // Decrypt fails if the bytes were written under another validation
                                // key or machine code, or were altered. That case is treated as
                                // tampering below.
                                LicenseCode =
                                    this.Decrypt(
                                        se
                                    )
                                ;

                                b =
                                    true
                                ;
                            }
                            catch
                            {
                                // Treat as tampered
                                // with.

                                LicenseCode =
                                    EvaluationCode
                                ;

                                // Callers read this through StoredLicenseWasCorrupt to tell a
                                // damaged entry from an absent one, since both make the load
                                // return false.
                                _storedLicenseWasCorrupt =
                                    true
                                ;
                            }
                        }
                        else
                        {
                            // Reached for a missing default value or a value type other than
                            // string or byte[]. The corrupt flag stays false and the load returns
                            // false.
                            LicenseCode =
                                EvaluationCode
                            ;
                        }
                    }
                }
            }

            return
                b;
        }

        /// <summary>
        /// Opens the license subkey for writing, creates it when absent, and writes the current
        /// LicenseCode. In a 64-bit process both views are written, and the result is true only
        /// when both writes succeed. Both writes are attempted even if the first returns false,
        /// because b64 is computed before the 32-bit write.
        /// </summary>
        private bool SaveToRegistry()
        {
            var b =
                false;

            var r =
                this.RegistryStoragePath
            ;

            var i =
                Registry.GetSubKeyName(
                    r
                )
            ;

            if (
                IntPtr.Size == 4
            )
            {
                var n =
                    Registry.GetHiveKey(
                        r
                    )
                ;

                // The key is opened writable so SetValue can succeed; CreateSubKey also returns a
                // writable key.
                var keyLicense =
                    n.OpenSubKey(
                        i,
                        true
                    )
                ;

                if (
                    keyLicense == null
                )
                {
                    keyLicense =
                        n.CreateSubKey(
                            i
                        )
                    ;
                }

                b =
                    SaveToRegistry(
                        keyLicense
                    )
                ;
            }
            else
            {
                var nx64 =
                    Registry.GetHiveKey(
                        r,
                        RegistryView.Registry64
                    )
                ;

                var key64 =
                    nx64.OpenSubKey(
                        i,
                        true
                    )
                ;

                if (
                    key64 == null
                )
                {
                    key64 =
                        nx64.CreateSubKey(
                            i
                        )
                    ;
                }

                var b64 =
                    SaveToRegistry(key64)
                ;

                var nx32 =
                    Registry.GetHiveKey(
                        r,
                        RegistryView.Registry32
                    )
                ;

                var key32 =
                    nx32.OpenSubKey(
                        i,
                        true
                    )
                ;

                if (
                    key32 == null
                )
                {
                    key32 =
                        nx32.CreateSubKey(
                            i
                        )
                    ;
                }

                var b32 =
                    SaveToRegistry(key32)
                ;

                b =
                    b64 && b32
                ;
            }

            return
                b
            ;
        }

        /// <summary>
        /// Writes LicenseCode as the key's default string value, which LoadFromRegistry reads back
        /// through its string branch. The key passed in is disposed here, so callers must not use
        /// it afterwards. A null key returns false and nothing is written.
        /// </summary>
        private bool SaveToRegistry(
            RegistryKey keyLicense
        )
        {
            var b =
                false;

            using (keyLicense)
            {
                if (
                    keyLicense != null
                )
                {
                    var l =
                        this.LicenseCode
                    ;

                    keyLicense.SetValue(
                        null,
                        l
                    );

                    b = true;
                }
            }

            return b;
        }

        #endregion

        #endregion

        #region ILicenseCodeObject

        /// <summary>
        /// Changed is raised through OnChanged(EventArgs); Expired is raised through
        /// OnExpired(EventArgs), which both run-time handlers call.
        /// </summary>
        public event EventHandler Changed;

        public event EventHandler Expired;

        /// <summary>
        /// Shorthand that persists the code: the same as Apply(code, true).
        /// </summary>
        public bool Apply(
            string code
        )
        {
            var r =
                this.Apply(
                    code,
                    true
                )
            ;

            return r;
        }

        /// <summary>
        /// Swaps in a new license code and keeps it only if it passes. The code is rejected when
        /// the setter throws, the signature fails, a machine code is present but does not match
        /// this machine, or saving fails. On rejection after the setter the previous code is
        /// restored. The &amp;&amp; chain short-circuits, so an invalid code is never saved.
        /// Example: a valid code with no machine code and save false returns true and leaves
        /// storage untouched.
        /// </summary>
        public bool Apply(
            string code,
            bool save
        )
        {
            // If no code was set yet, rollback restores the evaluation code instead of null.
            var previous =
                this.LicenseCode ?? this.EvaluationCode
            ;

            try
            {
                this.LicenseCode =
                    code
                ;
            }
            catch (
                Exception
            )
            {
                // A code the library cannot accept is rejected here, before any check or save.
                return false;
            }

            var b =
                this.ValidateSignature()
                &&
                (!this.HasMachineCode || this.IsMachineCodeValid())
                &&
                (!save || this.Save())
            ;

            if (!b)
            {
                this.LicenseCode =
                    previous
                ;

                return false;
            }

            // When saving, the result comes from reloading storage, so a value that cannot be read
            // back makes Apply return false even though it was written.
            return !save || this.Load();
        }

        public IEnumerable<byte[]> GetLocalMachineCodes()
        {
            return Machine.GetLocalMachineCodes();
        }

        /// <summary>
        /// Overrides the library's machine code with the first of Machine's codes. First throws
        /// InvalidOperationException if Machine returns none.
        /// </summary>
        public override byte[] GetLocalMachineCode()
        {
            var r =
                Machine.GetLocalMachineCodes().First()
            ;
            return r;
        }

        /// <summary>
        /// Exposes the library's IsFeaturePresentEx under the interface's name.
        /// </summary>
        public bool IsFeaturePresent(
            int feature
        )
        {
            var r =
                this.IsFeaturePresentEx(
                    feature
                )
            ;

            return r;
        }

        /// <summary>
        /// Checks the license's embedded machine code against this machine through
        /// Machine.IsMachineCodeValid. Any exception, including one from reading MachineCode,
        /// counts as invalid instead of escaping.
        /// </summary>
        public override bool IsMachineCodeValid()
        {
            byte[] b;

            try
            {
                b = this.MachineCode;

                var r =
                    Machine.IsMachineCodeValid(
                        b,
                        false
                    )
                ;

                return
                    r
                ;
            }
            catch (
                Exception
            )
            {
                return false;
            }
        }

        /// <summary>
        /// The Software mechanism loads from the registry in this class; every other mechanism uses
        /// the library's storage. Exceptions are rethrown, so callers see failures from either
        /// route.
        /// </summary>
        public override bool Load()
        {
            var r = false;

            try
            {
                if (
                    _storageMechanism ==
                        LicenseCodeStorageMechanism.Software
                )
                {
                    r =
                        this.LoadFromRegistry()
                    ;
                }
                else
                {
                    r = base.Load();
                }
            }
            catch (
                Exception e
            )
            {
                throw e;
            }

            return r;
        }

        /// <summary>
        /// Run this method SPARINGLY - it's probably not what you want to be calling, and is potentially dangerous.
        /// Removing the license after activation will stop the user from being able to verify their status.
        /// </summary>
        public override bool Remove()
        {
            var r = false;

            try
            {
                // Registry removal clears every view that SaveToRegistry writes for the current
                // process size.
                if (
                    _storageMechanism ==
                        LicenseCodeStorageMechanism.Software
                )
                {
                    r =
                        this.RemoveFromRegistry()
                    ;
                }
                else
                {
                    r = base.Remove();
                }
            }
            catch (
                Exception e
            )
            {
                throw e;
            }

            return r;
        }

        /// <summary>
        /// Follows the same routing as Load. Apply calls this when asked to save and rolls back if
        /// it returns false.
        /// </summary>
        public override bool Save()
        {
            var r = false;

            try
            {
                if (
                    _storageMechanism ==
                        LicenseCodeStorageMechanism.Software
                )
                {
                    r =
                        this.SaveToRegistry()
                    ;
                }
                else
                {
                    r = base.Save();
                }
            }
            catch (
                Exception e
            )
            {
                throw e;
            }

            return r;
        }

        /// <summary>
        /// The format string comes from ResourceStrings and receives the storage mode, the
        /// mechanism and the path, in that order. The storage mode is recast to LicenseCodeStorage
        /// by numeric value.
        /// </summary>
        public override string ToString()
        {
            var f =
                ResourceStrings.LookupString(
                    -1276213870
                )
            ;

            var s =
                string.Format(
                    f,
                    (LicenseCodeStorage)this.StorageMode,
                    this._storageMechanism,
                    this.StoragePath
                )
            ;

            return s;
        }

        /// <summary>
        /// Checks a code without changing this instance. The code goes into a throwaway
        /// LicenseCodeObject built with this instance's ValidationKey, so this object's
        /// LicenseCode, status and storage stay as they are. The code passes when its signature is
        /// valid and, if it carries a machine code, that code matches this machine. Example: valid
        /// signature and no machine code gives b true and b2 false, so the result is true.
        /// </summary>
        public bool Validate(
            string code
        )
        {
            LicenseCodeObject lco = null;

            try
            {
                // Any exception while building the throwaway object, such as from a code the
                // library cannot accept, means rejection.
                lco =
                    new LicenseCodeObject(
                        this.ValidationKey,
                        code
                    )
                ;
            }
            catch (
                Exception
            )
            {
                return false;
            }

            var b =
                lco.ValidateSignature()
            ;

            var b2 =
                lco.HasMachineCode
            ;

            var b3 =
                b2 && lco.IsMachineCodeValid()
            ;

            var v =
                b && (!b2 || b3)
            ;

            return v;
        }

        #region Storage overrides

        /// <summary>
        /// Under the Software mechanism, custom info is neither loaded nor saved, and this returns
        /// null to the library. Other mechanisms use the base storage.
        /// </summary>
        protected override byte[] LoadCustomInfo()
        {
            byte[] r = null;

            try
            {
                if (
                    _storageMechanism !=
                        LicenseCodeStorageMechanism.Software
                )
                {
                    r = base.LoadCustomInfo();
                }
            }
            catch (
                Exception e
            )
            {
                throw e;
            }

            return r;
        }

        /// <summary>
        /// Evaluation info always goes through base storage, whatever the mechanism, unlike custom
        /// info.
        /// </summary>
        protected override byte[] LoadEvaluationInfo()
        {
            byte[] r = null;

            try
            {
                r = base.LoadEvaluationInfo();
            }
            catch (
                Exception e
            )
            {
                throw e;
            }

            return r;
        }

        /// <summary>
        /// Paired with LoadCustomInfo: under Software the data is dropped.
        /// </summary>
        protected override void SaveCustomInfo(
            byte[] customInfo
        )
        {
            try
            {
                if (
                    _storageMechanism !=
                        LicenseCodeStorageMechanism.Software
                )
                {
                    base.SaveCustomInfo(
                        customInfo
                    );
                }
            }
            catch (
                Exception e
            )
            {
                throw e;
            }
        }

        protected override void SaveEvaluationInfo(
            byte[] evaluationInfo
        )
        {
            try
            {
                base.SaveEvaluationInfo(
                    evaluationInfo
                );
            }
            catch (
                Exception e
            )
            {
                throw e;
            }
        }

        #endregion

        #region Read-only

        /// <summary>
        /// Null when the constructor took no evaluation code. LoadFromRegistry uses it as the
        /// fallback, and Apply uses it when no previous code exists.
        /// </summary>
        public string EvaluationCode
        {
            get
            {
                var v =
                    this._evaluationCode;

                return v;
            }
        }

        /// <summary>
        /// False whenever the license sets no instance limit. Otherwise it is true only when the
        /// InstancesExceeded bit is set in Status.
        /// </summary>
        public bool HasMaxInstancesExceeded
        {
            get
            {
                var v = HasMaxInstances;

                if (v)
                {
                    v =
                        (Status &
                            LogicNP.CryptoLicensing.LicenseStatus.InstancesExceeded
                        ) ==
                            LogicNP.CryptoLicensing.LicenseStatus.InstancesExceeded
                        ;

                    return v;
                }

                return false;
            }
        }

        public bool IsEvaluation
        {
            get
            {
                var b =
                    IsEvaluationLicense()
                ;

                return b;
            }
        }

        /// <summary>
        /// ResetStatus runs before Status is read so the flags reflect a fresh check. The result is
        /// true if any of four limit bits is set: expiry date, run time, usage days or unique usage
        /// days. Other failures, such as a bad signature, do not count as expired.
        /// </summary>
        public bool IsExpired
        {
            get
            {
                this.ResetStatus();

                var v = this.Status;

                var b =
                    (v & LogicNP.CryptoLicensing.LicenseStatus.Expired)
                            == LogicNP.CryptoLicensing.LicenseStatus.Expired
                    ||
                    (v & LogicNP.CryptoLicensing.LicenseStatus.RunTimeExceeded)
                            == LogicNP.CryptoLicensing.LicenseStatus.RunTimeExceeded
                    ||
                    (v & LogicNP.CryptoLicensing.LicenseStatus.UsageDaysExceeded)
                            == LogicNP.CryptoLicensing.LicenseStatus.UsageDaysExceeded
                    ||
                    (v & LogicNP.CryptoLicensing.LicenseStatus.UniqueUsageDaysExceeded)
                            == LogicNP.CryptoLicensing.LicenseStatus.UniqueUsageDaysExceeded
                ;

                return b;
            }
        }

        /// <summary>
        /// Only registry storage is checked, and only for whether the key exists, not whether it
        /// holds a readable value. Every other storage mode returns false.
        /// </summary>
        public bool IsStored
        {
            get
            {
                var b =
                    false;

                if (
                    this.StorageMode ==
                        LicenseStorageMode.ToRegistry
                )
                {
                    var r =
                        this.RegistryStoragePath
                    ;

                    // Check registry

                    using (
                        var keyLicense =
                            Registry.OpenKey(
                                r
                            )
                    )
                    {
                        b =
                            keyLicense != null
                        ;
                    }
                }

                return
                    b
                ;
            }
        }

        /// <summary>
        /// Valid means no status bit is set apart from IgnoredStatusFlag. Example: a Status of only
        /// IgnoredStatusFlag is 0 after masking and so is valid; Expired plus that flag is not.
        /// </summary>
        public bool IsValid
        {
            get
            {
                this.ResetStatus();

                var s = this.Status;

                var b =
                    (s & ~IgnoredStatusFlag) == 0
                ;

                return b;
            }
        }

        /// <summary>
        /// The cast keeps the numeric value, so Lorvirix.LicenseStatus must use the same bit values
        /// as the library's enum.
        /// </summary>
        Lorvirix.LicenseStatus ILicenseCodeObject.Status =>
            (Lorvirix.LicenseStatus)this.Status;

        /// <summary>
        /// The setter casts any int with no check. It changes which route later Load, Save and
        /// Remove calls take but does not move data that is already stored.
        /// </summary>
        public int StorageMechanism
        {
            get
            {
                return (int)this._storageMechanism;
            }
            set
            {
                this._storageMechanism =
                    (LicenseCodeStorageMechanism)value
                ;
            }
        }

        /// <summary>
        /// Maps the library's storage mode to its matching path property. Mode 0, and any mode not
        /// listed, gives null.
        /// </summary>
        public string StoragePath
        {
            get
            {
                var b =
                    this.StorageMode != 0
                ;

                if (!b) return null;

                if (this.StorageMode ==
                    LicenseStorageMode.ToFile
                )
                {
                    var v =
                        this.FileStoragePath
                    ;

                    return v;
                }

                if (this.StorageMode ==
                    LicenseStorageMode.ToRegistry
                )
                {
                    var v =
                        this.RegistryStoragePath
                    ;

                    return v;
                }

                if (this.StorageMode ==
                    LicenseStorageMode.FromAssembly
                )
                {
                    var v =
                        this.AssemblyStoragePath
                    ;

                    return v;
                }

                if (this.StorageMode ==
                    LicenseStorageMode.ToIsolatedStorage
                )
                {
                    var v =
                        this.IsolatedStoragePath
                    ;

                    return v;
                }

                return null;
            }
        }

        /// <summary>
        /// Meaningful only after a registry load, and reset by each one.
        /// </summary>
        public bool StoredLicenseWasCorrupt =>
            this._storedLicenseWasCorrupt;

        /// <summary>
        /// Builds a new LicenseInfo on every read, by parsing the user data with a string taken
        /// from ResourceStrings.
        /// </summary>
        public object User
        {
            get
            {
                var u =
                    new global::LicenseInfo(
                        this.ParseUserData(
                            ResourceStrings.LookupString(
                                -1276213910
                            )
                        )
                    )
                ;

                return u;
            }
        }

        #endregion

        #region Read-write

        /// <summary>
        /// These explicit implementations forward unchanged to the library's properties of the same
        /// name.
        /// </summary>
        short ILicenseCodeObject.CurrentInstances =>
            this.CurrentInstances;

        short ILicenseCodeObject.CurrentRuntime =>
            this.CurrentRuntime;

        short ILicenseCodeObject.CurrentUniqueUsageDays =>
            this.CurrentUniqueUsageDays;

        short ILicenseCodeObject.CurrentUsageDays =>
            this.CurrentUsageDays;

        bool ILicenseCodeObject.DetectDateRollback =>
            this.DetectDateRollback;

        bool ILicenseCodeObject.DisallowInRemoteSession =>
            this.DisallowInRemoteSession;

        bool ILicenseCodeObject.EnableAntiDebuggerProtection =>
            this.EnableAntiDebuggerProtection;

        bool ILicenseCodeObject.EnableTamperChecking =>
            this.EnableTamperChecking;

        bool ILicenseCodeObject.HasDateExpires =>
            this.HasDateExpires;

        bool ILicenseCodeObject.HasMachineCode =>
            this.HasMachineCode;

        bool ILicenseCodeObject.HasMaxActivations =>
            this.HasMaxActivations;

        bool ILicenseCodeObject.HasMaxCumulativeRuntime =>
            this.HasMaxCumulativeRuntime;

        bool ILicenseCodeObject.HasMaxExecutions =>
            this.HasMaxExecutions;

        bool ILicenseCodeObject.HasMaxInstances =>
            this.HasMaxInstances;

        bool ILicenseCodeObject.HasMaxRuntime =>
            this.HasMaxRuntime;

        bool ILicenseCodeObject.HasMaxUniqueUsageDays =>
            this.HasMaxUniqueUsageDays;

        bool ILicenseCodeObject.HasMaxUsageDays =>
            this.HasMaxUsageDays;

        bool ILicenseCodeObject.HasNumberOfUsers =>
            this.HasNumberOfUsers;

        bool ILicenseCodeObject.HasSeparateRuntimeLicense =>
            this.HasSeparateRuntimeLicense;

        bool ILicenseCodeObject.HasUserData =>
            this.HasUserData;

        string ILicenseCodeObject.IsolatedStoragePath =>
            this.IsolatedStoragePath;

        string ILicenseCodeObject.LicenseCode =>
            this.LicenseCode;

        string ILicenseCodeObject.MachineCodeAsString =>
            this.MachineCodeAsString;

        short ILicenseCodeObject.MaxActivations =>
            this.MaxActivations;

        short ILicenseCodeObject.MaxCumulativeRuntime =>
            this.MaxCumulativeRuntime;

        short ILicenseCodeObject.MaxExecutions =>
            this.MaxExecutions;

        short ILicenseCodeObject.MaxRuntime =>
            this.MaxRuntime;

        short ILicenseCodeObject.MaxUniqueUsageDays =>
            this.MaxUniqueUsageDays;

        short ILicenseCodeObject.NumberOfUsers =>
            this.NumberOfUsers;

        /// <summary>
        /// The setter writes through to the library's RegistryStoragePath, which every registry
        /// load, save and remove, and IsStored, read.
        /// </summary>
        string ILicenseCodeObject.RegistryStoragePath
        {
            get
            {
                var v =
                    this.RegistryStoragePath
                ;

                return v;
            }
            set
            {
                this.RegistryStoragePath =
                    value
                ;
            }
        }

        short ILicenseCodeObject.RemainingCumulativeRuntime =>
            this.RemainingCumulativeRuntime;

        short ILicenseCodeObject.RemainingExecutions =>
            this.RemainingExecutions;

        short ILicenseCodeObject.RemainingInstances =>
            this.RemainingInstances;

        short ILicenseCodeObject.RemainingRuntime =>
            this.RemainingRuntime;

        short ILicenseCodeObject.RemainingUniqueUsageDays =>
            this.RemainingUniqueUsageDays;

        string ILicenseCodeObject.UserData =>
            this.UserData;

        bool ILicenseCodeObject.ValidAtDesignTime =>
            this.ValidAtDesignTime;

        string ILicenseCodeObject.ValidationKey =>
            this.ValidationKey;

        bool ILicenseCodeObject.ValidAtRunTime =>
            this.ValidAtRunTime;

        /// <summary>
        /// Exposes ResetStatus through the interface. IsExpired and IsValid already call it before
        /// reading Status.
        /// </summary>
        void ILicenseCodeObject.ResetStatus()
        {
            this.ResetStatus();
        }

        #endregion

        /// <summary>
        /// The null-conditional invoke makes raising with no subscribers a no-op. Derived types can
        /// override this to intercept the event.
        /// </summary>
        protected virtual void OnChanged(
            EventArgs e
        )
        {
            this.Changed
                ?.Invoke(
                    this,
                    e
                )
            ;
        }

        protected virtual void OnExpired(
            EventArgs e
        )
        {
            this.Expired
                ?.Invoke(
                    this,
                    e
                )
            ;
        }

        #endregion

        #region ILicenseObject

        /// <summary>
        /// These forward the library's values unchanged through ILicenseObject.
        /// </summary>
        DateTime ILicenseObject.DateExpires =>
            this.DateExpires;

        DateTime ILicenseObject.DateGenerated =>
            this.DateGenerated;

        DateTime ILicenseObject.DateLastUsed =>
            this.DateLastUsed;

        long ILicenseObject.ID =>
            this.ID;

        byte[] ILicenseObject.MachineCode =>
            this.MachineCode;

        short ILicenseObject.MaxInstances =>
            this.MaxInstances;

        short ILicenseObject.MaxUsageDays =>
            this.MaxUsageDays;

        short ILicenseObject.RemainingUsageDays =>
            this.RemainingUsageDays;

        #endregion

        #region IDisposable

        /// <summary>
        /// Inside the class, this.Dispose() binds to the inherited public Dispose, not to this
        /// explicit implementation, so the call does not recurse.
        /// </summary>
        void IDisposable.Dispose() => this.Dispose();

        /// <summary>
        /// The base disposes first. The event handlers are removed only when disposing is true.
        /// </summary>
        protected override void Dispose(
            bool disposing
        )
        {
            base.Dispose(
                disposing
            );

            if (disposing)
            {
                this.DisposeOfStuff();
            }
        }

        /// <summary>
        /// Undoes Initialize's subscriptions, using the same handler pair, so the library's events
        /// no longer reach this instance.
        /// </summary>
        void DisposeOfStuff()
        {
            this.RunTimeExceeded -=
                OnExpired;

            this.CumulativeRunTimeExceeded -=
                OnChanged;
        }

        #endregion
    }
}
