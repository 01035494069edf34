/*
 * Covers start-up pieces: the assembly title, the language file and labels, licence storage and
 * key checks, the demo title and workspace folder, the licence-key dialog, machine identifiers,
 * and the Flash wrapper.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace NorlaRex.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartWritesTheSharedFilesAndOpensTheDemoWindow()
        {
            using (Harness h = new Harness())
            {
                Assert.Equal("NorlaRex", new Assembly_info().Title);
                // Creating the harness already writes langfile.csv into its folder.
                Assert.True(File.Exists(Path.Combine(h.Dir, "langfile.csv")));
                Assert.Equal("Record", h.Lang.Labels().Word(9));

                // The licence is stored encrypted with the processor id and read back.
                h.Settings.License = Program.DEMOSERIAL;
                h.Settings.Save();
                // The stored text must not hold the key in plain form, yet a new apSettings
                // reading the same file gets it back.
                Assert.DoesNotContain(Program.DEMOSERIAL, File.ReadAllText(Path.Combine(h.Dir, "settings")));
                Assert.Equal(Program.DEMOSERIAL, new apSettings(Path.Combine(h.Dir, "settings")).License);
                Assert.True(Program.validateClientKey(Program.DEMOSERIAL));
                Assert.False(Program.validateClientKey("999-9999"));

                Form1 form = h.Start(true);
                Assert.EndsWith("[DEMO]", form.Text);
                // Starting the form creates the workspace directory.
                Assert.True(Directory.Exists(form.Workspace.directory));
            }
        }

        [Fact]
        public void LicenceDialogRefusesAWrongKeyAndTakesTheDemoKey()
        {
            using (Harness h = new Harness())
            using (EnterLicenseKey dialog = new EnterLicenseKey(h.Lang.Labels(), h.Log, new SerialValidation("salt")))
            {
                dialog.Show();
                MaskedTextBox key = (MaskedTextBox)dialog.Controls.Find("txtinpLicenseKey", true)[0];
                Button ok = (Button)dialog.Controls.Find("buOk", true)[0];

                key.Text = "999-9999";
                ok.PerformClick();
                // Pumping lets the message box from the OK click be logged before it is checked.
                Harness.Pump();
                Assert.Equal("Invalid license!|Please check your license number.", Assert.Single(h.Messages));
                // After a refused key, LicenceKey stays empty and the dialog does not close with
                // OK.
                Assert.Equal("", dialog.LicenceKey);
                Assert.NotEqual(DialogResult.OK, dialog.DialogResult);

                key.Text = Program.DEMOSERIAL;
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                Assert.Equal(Program.DEMOSERIAL, dialog.LicenceKey);
            }
        }

        [Fact]
        public void MachineInfoGivesStableSerialMacAndCpuId()
        {
            MachineInfo.GetInfo info = new MachineInfo.GetInfo();
            Assert.Matches(new Regex("^[0-9A-F]{8}$"), info.GetVolumeSerial(""));
            // A null drive gives the same serial as "C".
            Assert.Equal(info.GetVolumeSerial("C"), info.GetVolumeSerial(null));
            // The MAC may be empty; otherwise it is 12 hex digits.
            Assert.Matches(new Regex("^([0-9A-F]{12})?$"), info.GetMACAddress());
            Assert.Matches(new Regex("^[0-9A-F]{16}$"), info.GetCPUId());
            // A second GetInfo gives the same CPU id.
            Assert.Equal(info.GetCPUId(), new MachineInfo.GetInfo().GetCPUId());
        }

        [Fact]
        public void WrapperHandsOutOneUnlockedMovie()
        {
            SWFWrapper.Wrapper wrapper = new SWFWrapper.Wrapper();
            // Each read of GetFlashMovie returns the same object.
            Assert.Same(wrapper.GetFlashMovie, wrapper.GetFlashMovie);
            Assert.NotNull(wrapper.GetFlashMovie.LicenseKey);
        }
    }
}
