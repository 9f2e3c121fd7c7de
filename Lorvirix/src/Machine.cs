using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Lorvirix
{
    /// <summary>
    /// The fingerprints of this computer, taken once from its name, its machine id (the Windows
    /// MachineGuid or /etc/machine-id), its processor count and its platform. They stay the same
    /// between runs; a licence bound to a machine carries one of them.
    /// </summary>
    public static class Machine
    {
        private static readonly byte[][] machineCodes;
        private static readonly byte[][] simplifiedMachineCodes;

        static Machine()
        {
            string name = Environment.MachineName;
            string id = ReadMachineId();
            string hardware = Environment.ProcessorCount + "|" + Environment.OSVersion.Platform;

            machineCodes = new[] { Hash(name, id, hardware), Hash(name, id) };
            simplifiedMachineCodes = new[] { Hash(id), Hash(name) };
        }

        public static IEnumerable<byte[]> GetLocalMachineCodes()
        {
            return machineCodes.Select(code => (byte[])code.Clone());
        }

        public static IEnumerable<byte[]> GetLocalMachineCodesSimplified()
        {
            return simplifiedMachineCodes.Select(code => (byte[])code.Clone());
        }

        /// <summary>
        /// Determines whether a licence's machine code is one of this computer's codes.
        /// </summary>
        public static bool IsMachineCodeValid(byte[] code, bool simplified)
        {
            if (code == null)
                return false;

            return (simplified ? simplifiedMachineCodes : machineCodes).Any(c => c.SequenceEqual(code));
        }

        private static byte[] Hash(params string[] parts)
        {
            using (var sha = SHA256.Create())
                return sha.ComputeHash(Encoding.UTF8.GetBytes(string.Join("|", parts)));
        }

        private static string ReadMachineId()
        {
            try
            {
                if (NativeHelper.IsWindows())
                {
                    using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
                        return Convert.ToString(key?.GetValue("MachineGuid"));
                }

                foreach (string path in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
                {
                    if (File.Exists(path))
                        return File.ReadAllText(path).Trim();
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }

            return string.Empty;
        }
    }
}
