/*
 * Runs the serial tab against the serial TBox process, started for each test through
 * serial-tbox.sh on a port of its own, with the process's standard error gathered line by line
 * into report. The constructor waits for the port to appear, refreshes the port list and selects
 * it; Dispose stops the process, waits for the port-open button to show its closed caption and
 * puts back the log-hex box and update object that other tests expect. Upgrade sets path, address
 * and object, clicks the upgrade button and waits up to a minute for its caption to come back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The serial tab against the serial TBox stand-in, started with stubs/serial-tbox.sh on a port
    /// of its own. Opening a pty needs stubs/ptyshim.so in LD_PRELOAD (see the README).
    /// </summary>
    public class SerialTests : IDisposable
    {
        const string Port = "/dev/ttyUSB7";
        readonly Process tbox;
        readonly StringBuilder report = new StringBuilder();

        public SerialTests()
        {
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/serial-tbox.sh"));
            tbox = Process.Start(new ProcessStartInfo("sh", script + " " + Port) { UseShellExecute = false, RedirectStandardError = true });
            // The handler runs on another thread while a test reads Report, hence the lock on both
            // sides.
            tbox.ErrorDataReceived += (s, e) => { lock (report) report.AppendLine(e.Data); };
            tbox.BeginErrorReadLine();
            // The port exists as a file only once the script has linked its pty, so this polls for
            // the device to be ready.
            Assert.True(Ui.WaitFor(() => File.Exists(Port)));
            Ui.Click("bt_ComCheck_Click");
            Ui.Do(() => Ui.Get<ComboBox>("cb_ComNumList").SelectedItem = Port);
        }

        public void Dispose()
        {
            StopTBox();
            // Stopping the device makes the form close the link, as
            // StoppingTheDevice_ClosesTheLink checks; the result is not asserted, it only waits.
            Ui.WaitFor(() => Ui.Text("bt_ComOpen") == "打开串口");
            Ui.Do(() => Ui.Get<CheckBox>("cb_LogHex").Checked = false);   // as loaded at the start
            Ui.SetText("cb_UpdObj", "APP");
        }

        void StopTBox()
        {
            if (!tbox.HasExited)
            {
                // Sends the kill command's default signal, then waits for the command and for the
                // script's process to end.
                Process.Start("kill", tbox.Id.ToString()).WaitForExit();
                tbox.WaitForExit();
            }
        }

        string Report()
        {
            lock (report)
            {
                return report.ToString();
            }
        }

        // Sets the file and the address, runs Firmware upgrade and waits for its end.
        static string Upgrade(string file, string address, string obj)
        {
            Ui.SetText("tb_FilePath", file);
            Ui.SetText("tb_StartAddr", address);
            Ui.SetText("cb_UpdObj", obj);
            Ui.Click("bt_UpdOpt_Click");
            Assert.True(Ui.WaitFor(() => Ui.Text("bt_UpdOpt") == "Firmware upgrade", 60));
            // The status label is read after the caption has returned, when the run has set its
            // final text.
            return Ui.Text("lab_UpdSta");
        }

        [Fact]
        public void Upgrade_OfABin_EndsSuccessfully_AndClosesThePort()
        {
            string file = Path.GetTempFileName() + ".bin";
            // 10000 bytes counting 0 to 255 over and over.
            File.WriteAllBytes(file, Enumerable.Range(0, 10000).Select(i => (byte)i).ToArray());
            Ui.Click("bt_ComOpen_Click");
            Assert.Equal("关闭串口", Ui.Text("bt_ComOpen"));

            Assert.Equal("Upgrade successful", Upgrade(file, "0x10000", "APP"));

            Assert.Equal("100%", Ui.Text("lab_UpdPross"));
            Assert.Equal("打开串口", Ui.Text("bt_ComOpen"));
            // APP is sent as object 01; a .bin has no CRC, shown as -.
            Assert.True(Ui.WaitFor(() => Report().Contains("address 0x00010000, 10000 bytes, CRC -, object 01")));
            Assert.Contains("TBox: service 36\r\n", Ui.Text("rb_Log"));   // the device's text, LOG开关 on
        }

        [Fact]
        public void Upgrade_OfAnS19_TakesItsAddress_AndLogsHex_AndAHexFileIsRefused()
        {
            string file = Path.GetTempFileName() + ".S19";
            // Two S3 records with a gap of 4 bytes between them.
            File.WriteAllLines(file, new[] { "S00600004844521B", "S309080040000102030462", "S3070800400C0506D6", "S70508004000B2" });
            Ui.Do(() => Ui.Get<CheckBox>("cb_LogHex").Checked = true);

            Assert.Equal("Upgrade successful", Upgrade(file, "0x10000", "BOOT"));

            // The S7 start address replaces the 0x10000 typed in.
            Assert.Equal("0x8004000", Ui.Text("tb_StartAddr"));
            Assert.True(Ui.WaitFor(() => Report().Contains("address 0x08004000, 14 bytes, CRC -, object 00")));
            // The gap is filled with FF: 4 + 8 + 2 = 14 bytes written to update.bin and sent, BOOT
            // as object 00.
            Assert.Equal(new byte[] { 1, 2, 3, 4, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 5, 6 }, File.ReadAllBytes("update.bin"));
            // A timestamped hex line ending in the frame 5A A5, length 00 02, payload 51 01 (UDS
            // ECUReset, hard reset); earlier bytes on the line are allowed.
            Assert.Matches(@"\[\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}\]  (.. )*5A A5 00 02 51 01", Ui.Text("rb_Log"));

            // The dialog offers .hex, which has no parser: the last update.bin must not go out.
            File.WriteAllText(file = Path.ChangeExtension(file, ".hex"), ":00000001FF\n");
            // Cleared so an empty result shows the refused run set no status at all.
            Ui.SetText("lab_UpdSta", "");
            Assert.Equal("", Upgrade(file, "0x10000", "BOOT"));
            Assert.Contains("Unsupported file type: .hex", Ui.Text("rb_Log"));
        }

        [Fact]
        public void Cancel_StopsTheUpgrade_AndNoDeviceTextIsShownWithLogOff()
        {
            string file = Path.GetTempFileName() + ".bin";
            // 4 MB of zeros, so the run lasts long enough to be cancelled part way.
            File.WriteAllBytes(file, new byte[4000000]);
            Ui.Do(() => Ui.Get<CheckBox>("cb_RdbLog").Checked = false);
            try
            {
                Ui.SetText("tb_FilePath", file);
                Ui.Click("bt_UpdOpt_Click");
                Assert.True(Ui.WaitFor(() => Ui.Get<ProgressBar>("pb_Upd").Value > 6));
                Ui.Click("bt_UpdOpt_Click");
                Assert.True(Ui.WaitFor(() => Ui.Text("bt_UpdOpt") == "Firmware upgrade"));
            }
            finally
            {
                // Restored in finally, as other tests expect the device's text in the log.
                Ui.Do(() => Ui.Get<CheckBox>("cb_RdbLog").Checked = true);
            }
            Assert.Equal("User cancels upgrade", Ui.Text("lab_UpdSta"));
            // A cancelled run leaves the port open, unlike a finished one, which closes it.
            Assert.Equal("关闭串口", Ui.Text("bt_ComOpen"));
            Assert.DoesNotContain("TBox: service", Ui.Text("rb_Log"));
        }

        [Fact]
        public void Upgrade_WithoutAnAddress_LogsTheError()
        {
            Ui.SetText("tb_StartAddr", "");
            Ui.Click("bt_UpdOpt_Click");
            Assert.Contains("The download address and data block length cannot be empty.", Ui.Text("rb_Log"));
            // An empty address stops the run before the port is opened.
            Assert.Equal("打开串口", Ui.Text("bt_ComOpen"));
        }

        [Fact]
        public void StoppingTheDevice_ClosesTheLink()
        {
            Ui.Click("bt_ComOpen_Click");
            Assert.Equal("关闭串口", Ui.Text("bt_ComOpen"));
            StopTBox();
            Assert.True(Ui.WaitFor(() => Ui.Text("bt_ComOpen") == "打开串口"));
        }
    }
}
