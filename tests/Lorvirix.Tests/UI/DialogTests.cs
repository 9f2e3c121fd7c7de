using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Lorvirix.Dialogs;
using Microsoft.Win32;
using Xunit;

namespace Lorvirix.Tests
{
    public class DialogTests
    {
        private static License StandardLicense() => new License(new TestLicenseSource());

        [Fact]
        public void AboutDialogShowsProductVersionEditionAndHolder()
        {
            var shown = Ui.Run(() =>
            {
                string[] texts = null;
                Ui.OnNextForm(form => { texts = Ui.Texts(form).Append(form.Text).ToArray(); form.Close(); });
                AboutDialog.Show(StandardLicense(), "Demo", null, ProductRetailer.Lorvirix, new Version(1, 2, 3));
                return texts;
            });

            Assert.Contains("About Demo", shown);
            Assert.Contains(shown, t => t.StartsWith("Demo Standard\r\nVersion: 1.2.3\r\n"));
            Assert.Contains("Ada Lovelace", shown);
            Assert.Contains("Analytical Engines Ltd", shown);
        }

        [Fact]
        public void EvaluationDialogShowsTheRemainingDaysAndClosesItself()
        {
            var license = new License(new TestLicenseSource { Kind = Edition.Evaluation, MaxDays = 30, UsedDays = 12 });
            var shown = Ui.Run(() =>
            {
                string[] texts = null;
                Ui.OnNextForm(form => texts = Ui.Texts(form));
                EvaluationDialog.Show(license, "Demo");
                return texts;
            });

            Assert.Contains("Demo", shown);
            Assert.Contains(shown, t => t.StartsWith("Your evaluation period ends in 19 days."));
        }

        [Fact]
        public void LicenseDialogRefusesACodeCopiesTheMachineCodeRemovesAndCancels()
        {
            var code = new LicenseCode("UI-TEST-PRODUCT", "UI-TEST-VENDOR", "UI-TEST-KEY", true);
            var stored = code.Storage.Substring(@"HKEY_CURRENT_USER\".Length);
            using (var key = Registry.CurrentUser.CreateSubKey(stored))
                key.SetValue("", "STORED-CODE");
            code.Load();
            var license = new License(new TestLicenseSource(), code);
            var seen = new List<string>();
            string clipboard = null;

            var result = Ui.Run(() =>
            {
                Ui.OnNextForm(dialog =>
                {
                    seen.AddRange(Ui.Texts(dialog));
                    // The buttons' texts are hidden strings (empty); remove is tab stop 7, copy machine code 8.
                    var buttons = Ui.All(dialog).OfType<Button>().ToList();
                    Ui.All(dialog).OfType<TextBox>().Single().Text = "NOT-A-LICENSE-CODE";
                    Assert.False(buttons.Single(b => b.DialogResult == DialogResult.OK).Enabled);
                    Ui.OnNextForm(copied =>
                    {
                        seen.AddRange(Ui.Texts(copied));
                        clipboard = Clipboard.GetText();
                        Ui.Click(copied, "OK");
                        Ui.OnNextForm(question =>
                        {
                            seen.AddRange(Ui.Texts(question));
                            Ui.Click(question, "Yes");
                            Ui.Click(buttons.Single(b => b.DialogResult == DialogResult.Cancel));
                        });
                        Ui.Click(buttons.Single(b => b.TabIndex == 7));
                    });
                    Ui.Click(buttons.Single(b => b.TabIndex == 8));
                });
                return Lorvirix.Dialogs.LicenseDialog.Show(license, "Demo");
            });

            Assert.Equal(LicenseDialogResult.Cancel, result);
            Assert.Contains("The license never expires and its usage is unlimited.", seen);
            Assert.Contains(seen, t => t.StartsWith("Licensed to Ada Lovelace on "));
            Assert.Contains("The machine code has been copied to the clipboard.", seen);
            Assert.Equal(code.GetLocalMachineCodeAsString(), clipboard);
            Assert.Contains("Do you really want to remove the license?", seen);
            Assert.Null(Registry.CurrentUser.OpenSubKey(stored));
            Assert.Null(code.Value);
        }

        [Fact]
        public void MessageDialogShowsTheLocalizedTextAndReturnsTheClickedButton()
        {
            using (new TestTranslations(new Dictionary<string, string> { ["Proceed?"] = "Fortfahren?" }))
            {
                string[] texts = null;
                var result = Ui.Run(() =>
                {
                    Ui.OnNextForm(box => { texts = Ui.Texts(box); Ui.Click(box, "No"); });
                    return MessageDialog.ShowQuestion("Proceed?");
                });

                Assert.Contains("Fortfahren?", texts);
                Assert.Equal(MessageDialogResult.No, result);
            }
        }

        [Fact]
        public void MessageDialogOverAnOwnerReturnsTheClickedButton()
        {
            var results = Ui.Run(() =>
            {
                using (var owner = new Form())
                {
                    owner.Show();
                    Ui.OnNextForm(box => Ui.Click(box, "Yes"));
                    var question = MessageDialog.ShowQuestion(owner, "Title", "Proceed?");
                    Ui.OnNextForm(box => Ui.Click(box, "OK"));
                    return new[] { question, MessageDialog.ShowError(owner, "Title", "Failed.") };
                }
            });

            Assert.Equal(new[] { MessageDialogResult.Yes, MessageDialogResult.OK }, results);
        }

        [Fact]
        public void AboutDialogWithoutALicenseShowsTheNoLicenseTextAndTheVendorsLines()
        {
            var shown = Ui.Run(() =>
            {
                string[] texts = null;
                Ui.OnNextForm(form => { texts = Ui.Texts(form); form.Close(); });
                AboutDialog.Show(null, "Demo", null, ProductRetailer.LorvirixWerk, new Version(1, 2, 3));
                return texts;
            });

            Assert.Contains("This product is not licensed.", shown);
            Assert.Contains(shown, t => t.StartsWith("Demo " + Environment.NewLine + "Version: 1.2.3" + Environment.NewLine));
            Assert.DoesNotContain("Ada Lovelace", shown);
        }

        [Theory]
        [InlineData(12, "License: expires in 19 days.", false)]
        [InlineData(30, "The license has expired", true)]
        public void LicenseDialogStatusTellsTheDaysLeftOrTheExpiry(short usedDays, string status, bool red)
        {
            var license = new License(new TestLicenseSource { MaxDays = 30, UsedDays = usedDays });
            var label = Ui.Run(() =>
            {
                Label shown = null;
                Ui.OnNextForm(form =>
                {
                    shown = Ui.All(form).OfType<Label>().Single(l => l.Text == status);
                    Ui.Click(Ui.All(form).OfType<Button>().Single(b => b.DialogResult == DialogResult.Cancel));
                });
                Lorvirix.Dialogs.LicenseDialog.Show(license);
                return shown;
            });

            Assert.Equal(red, label.ForeColor.ToArgb() == System.Drawing.Color.FromArgb(180, 0, 0).ToArgb());
        }
    }
}
