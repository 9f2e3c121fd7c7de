using System;
using Lorvirix.Configuration;
using Microsoft.Win32;
using Xunit;
using LorvirixRegistry = Lorvirix.Windows.Registry;
using LorvirixRegistryView = Lorvirix.Windows.RegistryView;

namespace Lorvirix.Tests
{
    public class RegistrySettingsTests : IDisposable
    {
        private const string KeyPath = @"Software\Lorvirix.Tests\Settings";

        private class Settings : RegistryBase
        {
            public Settings() : base(RegistryHive.CurrentUser, KeyPath) { }

            [RegistryValue("user.name")]
            public string UserName { get => (string)this[nameof(UserName)]; set => this[nameof(UserName)] = value; }

            [RegistryValue(DefaultValue = Verbosity.None)]
            public Verbosity Verbosity { get => (Verbosity)this[nameof(Verbosity)]; set => this[nameof(Verbosity)] = value; }
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Lorvirix.Tests", false);
        }

        [Fact]
        public void SavedPropertiesAreLoadedAgain()
        {
            new Settings { UserName = "Ada", Verbosity = Verbosity.Console }.Save();

            var settings = new Settings();
            settings.Load();

            Assert.Equal("Ada", settings.UserName);
            Assert.Equal(Verbosity.Console, settings.Verbosity);
            settings.Verbosity = Verbosity.None;
            settings.Save();
            using (RegistryKey key = LorvirixRegistry.OpenKey(@"HKCU\" + KeyPath))
            {
                Assert.Equal("Ada", key.GetValue("user.name"));
                Assert.Null(key.GetValue("Verbosity"));
            }
        }

        [Fact]
        public void ResetDeletesTheValuesAndDefaultsReturn()
        {
            var settings = new Settings { UserName = "Ada" };
            settings.Save();
            settings.Reset();
            settings.Load();

            Assert.Null(settings.UserName);
            Assert.Equal(Verbosity.None, settings.Verbosity);
        }

        [Fact]
        public void HiveNamesAndViewsResolve()
        {
            Assert.Same(LorvirixRegistry.CurrentUser, LorvirixRegistry.GetHiveKey(@"hkcu\Software"));
            Assert.Same(LorvirixRegistry.LocalMachine, LorvirixRegistry.GetHiveKey("HKEY_LOCAL_MACHINE"));
            Assert.Null(LorvirixRegistry.GetHiveKey(@"Software\Evaluation"));
            Assert.Equal(@"Software\X", LorvirixRegistry.GetSubKeyName(@"HKEY_CURRENT_USER\Software\X"));
            Assert.Equal("HKEY_USERS", LorvirixRegistry.GetHiveKey(RegistryHive.Users, LorvirixRegistryView.Registry32).Name);
        }
    }
}
