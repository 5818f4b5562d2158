using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OBD_Test;
using TBOX_OBD_Tool;
using Xunit;

namespace Tests
{
    public class CanTests : IDisposable
    {
        static TestConfig Cfg
        {
            get { return TestConfig.GetInstance(); }
        }

        static string SettingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestConfig.ini");
        /// <summary>
        /// Read once per test instance, before the test runs, so Dispose can restore the file byte
        /// for byte.
        /// </summary>
        readonly string settings = File.ReadAllText(SettingsFile);

        public CanTests()
        {
            Connected(false);   // starts the form, whose Load reads the settings, before a test changes them
        }

        public void Dispose()
        {
            Connected(false);
            File.WriteAllText(SettingsFile, settings);
            Cfg.Load("");
        }

        static void Connected(bool on)
        {
            // The button caption is the only connection state read; the toggle handler is clicked
            // only when it differs, so calling this twice in a row does nothing the second time.
            if ((Ui.Text("btn_Wcan") == "CAN:connected") != on)
            {
                Ui.Click("btn_Wcan_Click");
            }
        }

        // An S-record line with its checksum: type, address and data (hex).
        static string Record(string type, string address, string data)
        {
            // The count byte covers the address, the data and the checksum: S1 with address 1000
            // and data 3132333435 gives (4 + 10) / 2 + 1 = 8, so the body is 0810003132333435.
            string body = ((address.Length + data.Length) / 2 + 1).ToString("X2") + address + data;
            int sum = Enumerable.Range(0, body.Length / 2).Sum(i => Convert.ToByte(body.Substring(i * 2, 2), 16));
            // The checksum is the ones' complement of the low byte of the body's sum:
            // 08+10+00+31+32+33+34+35 = 0x117, low byte 17, complement E8.
            return type + body + ((byte)~sum).ToString("X2");
        }

        static string Hex(string ascii)
        {
            return BitConverter.ToString(System.Text.Encoding.ASCII.GetBytes(ascii)).Replace("-", "");
        }

        // Loads the file as btn_loada does, runs Firmware upgrade and gives the stand-in's report.
        static string Upgrade(string type, string newline, params string[] records)
        {
            string file = Path.GetTempFileName();
            // The S9 record ends the file, its FC being the complement of 03+00+00; the trailing
            // empty string makes the file end with a newline.
            File.WriteAllText(file, string.Join(newline, records.Concat(new[] { "S9030000FC", "" })));
            StringWriter report = new StringWriter();
            TextWriter console = Console.Out;
            // Restored in finally so a failed assertion does not leave later tests writing into
            // this report.
            Console.SetOut(report);
            try
            {
                Cfg.Type = type;
                Connected(true);
                Ui.Do(() => { Ui.Get<TextBox>("tb_softa").Text = file; Cfg.isload = true; });
                Ui.Click("btn_born_Click");
                // btn_born becomes enabled again when the run ends, pass or fail; a run gets up to
                // 60 s.
                Assert.True(Ui.WaitFor(() => Ui.Get<Button>("btn_born").Enabled, 60));
                Assert.False(Ui.Do(() => Ui.Get<Timer>("timer2").Enabled));   // TesterPresent ends with the run
            }
            finally
            {
                Console.SetOut(console);
            }
            return report.ToString();
        }

        [Fact]
        public void Start_LoadsBothSettingsAndListsThePorts()
        {
            Assert.Equal("7C6", Cfg.CANreqw);
            Assert.Equal("115200", Ui.Text("cb_ComBandList"));
            Assert.Equal("APP", Ui.Text("cb_UpdObj"));
            Assert.True(Ui.Do(() => Ui.Get<CheckBox>("cb_RdbLog").Checked && !Ui.Get<CheckBox>("cb_LogHex").Checked));
            Ui.Click("bt_ComCheck_Click");
            // Both lists are sorted because the form may list the ports in any order.
            Assert.Equal(System.IO.Ports.SerialPort.GetPortNames().OrderBy(p => p),
                Ui.Do(() => Ui.Get<ComboBox>("cb_ComNumList").Items.Cast<string>().OrderBy(p => p).ToArray()));
        }

        [Fact]
        public void ParameterSetting_OkSavesAndReconnects_CancelKeepsAll()
        {
            foreach (string button in new[] { "btn_Cancel", "btn_OK" })
            {
                // BeginInvoke, not Invoke: the handler shows a modal dialog, and a blocking Invoke
                // would not return until it closed.
                Ui.Form.BeginInvoke(new Action(() => Ui.Click("参数设置ToolStripMenuItem_Click")));
                configForm dialog = null;
                Assert.True(Ui.WaitFor(() => (dialog = Application.OpenForms.OfType<configForm>().FirstOrDefault()) != null));
                Ui.Do(() =>
                {
                    dialog.Controls["cb_Type"].Text = "Geely";
                    dialog.Controls["tb_ReqW"].Text = "7C7";
                    ((Button)dialog.Controls[button]).PerformClick();
                });
                Assert.True(Ui.WaitFor(() => !Application.OpenForms.OfType<configForm>().Any()));
                // Cancel runs first, so the file still holds the original lines then; CANbtl stays
                // 500 because the dialog's baud box is left as loaded.
                Assert.Equal(button == "btn_OK", File.ReadAllLines(SettingsFile).Take(3).SequenceEqual(new[] { "Type=Geely", "CANbtl=500", "CANreqw=7C7" }));
                // The menu handler goes on after the dialog has closed: wait for its reconnect.
                Assert.True(Ui.WaitFor(() => Ui.Text("btn_Wcan") == (button == "btn_OK" ? "CAN:connected" : "CAN:Not connected")));
            }
            Cfg.Load("");
            // Load re-reads the saved file, so Geely here comes from OK's save, not from the
            // singleton's memory.
            Assert.Equal("Geely", Cfg.Type);
        }

        [Fact]
        public void Connect_TogglesTheAdapter_AndAnUnknownBaudRateIsLogged()
        {
            Connected(true);
            Assert.True(Ui.Do(() => Ui.Get<Button>("btn_ReadVersion").Enabled && Ui.Get<Button>("btn_born").Enabled));
            Ui.Click("btn_Wcan_Click");
            Assert.Equal("CAN:Not connected", Ui.Text("btn_Wcan"));

            // 125 is not among the adapter's rates (100, 250, 500 kbit/s).
            Cfg.CANbtl = "125";
            Ui.Click("btn_Wcan_Click");
            Assert.Equal("CAN:Not connected", Ui.Text("btn_Wcan"));
            Assert.Contains("Baud rate error", Ui.Text("rtb_log"));
            // The log file is named by today's date in the output folder; the error must be both
            // shown and its last line.
            string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log_" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
            Assert.EndsWith("Baud rate error", File.ReadAllLines(logFile).Last());
        }

        [Theory]
        [InlineData("Flair", "D64E", "\r\n")]
        [InlineData("Geely", "CBF43926", "\r\n")]
        [InlineData("Chery_WH", "29B1", "\n")]
        [InlineData("Cowin", "29B1", "\r\n")]
        public void Upgrade_Passes_WithTheCrcOfTheType(string type, string crc, string newline)
        {
            // "123456789" is the check input of both CRCs: CRC-16/CCITT-FALSE 29B1, CRC-32 CBF43926.
            string report = Upgrade(type, newline, Record("S1", "1000", Hex("12345")), Record("S2", "001005", Hex("6789")));

            Assert.Equal("PASS", Ui.Text("lb_result"));
            Assert.Equal("100%", Ui.Text("lb_probar"));
            // UDS RequestDownload: 34, data format 00, address and length format 44 (four bytes
            // each), address 0x00001000 and size 9, since the S2 record at 0x1005 follows the five
            // bytes at 0x1000 without a gap.
            Assert.Contains("Tx: 3400440000100000000009", Ui.Text("rtb_log"));
            Assert.Contains("address 0x00001000, 9 bytes, CRC " + crc + ",", report);
        }

        [Fact]
        public void Upgrade_OfSeveralBlocks_SendsEveryByte()
        {
            // 8001 bytes in records of 32 bytes: 8001 / 32 + 1 = 251 records, the last holding one
            // byte at 0x20000 + 250 × 32.
            string data = string.Concat(Enumerable.Range(0, 8001).Select(i => ((byte)(i * 7)).ToString("X2")));
            string[] records = Enumerable.Range(0, 8001 / 32 + 1)
                .Select(i => Record("S2", (0x20000 + i * 32).ToString("X6"), data.Substring(i * 64, Math.Min(64, data.Length - i * 64)))).ToArray();

            string report = Upgrade("Chery_WH", "\r\n", records);

            Assert.Equal("PASS", Ui.Text("lb_result"));
            // TransferData with block sequence counter 03 shows the data went out in at least
            // three blocks.
            Assert.Contains("Tx: 3603", Ui.Text("rtb_log"));
            Assert.Contains("address 0x00020000, 8001 bytes,", report);
        }

        [Fact]
        public void Upgrade_WithoutAnAnswer_Fails()
        {
            Cfg.CANreqw = "7C0";

            string report = Upgrade("Flair", "\r\n", Record("S1", "1000", Hex("12345")));

            Assert.Equal("FAIL", Ui.Text("lb_result"));
            Assert.Contains("Rx: no answer", Ui.Text("rtb_log"));
            Assert.DoesNotContain("Tx: 3400", Ui.Text("rtb_log"));
            // No download started, so nothing reached Console.Out.
            Assert.Equal("", report);
        }

        [Fact]
        public void Upgrade_OfAMissingFile_WarnsAndStartsNothing()
        {
            Connected(true);
            Ui.Do(() => Ui.Get<TextBox>("tb_softa").Text = "/nonexistent.s19");
            // The warning is a modal message box, so the click is posted and the box found by its
            // caption.
            Ui.Form.BeginInvoke(new Action(() => Ui.Click("btn_born_Click")));
            Form box = null;
            Assert.True(Ui.WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Warning")) != null));
            Ui.Do(() => box.Close());
            Assert.True(Ui.Do(() => Ui.Get<Button>("btn_born").Enabled));
            // Only the last non-blank log line is checked, since earlier tests may have logged a
            // start.
            Assert.DoesNotContain("Start firmware upgrade", Ui.Text("rtb_log").Split('\n').Last(l => l.Trim() != ""));
        }

        [Fact]
        public void ReadVersion_ShowsTheEthernetModulesVersion_OnlyWhenConnected()
        {
            Connected(false);
            Ui.Click("btn_ReadVersion_Click");
            Assert.Contains("CAN NOT connected", Ui.Text("rtb_log"));

            Connected(true);
            Ui.Click("btn_ReadVersion_Click");
            Assert.Equal("ETH-V2.1.07-B", Ui.Text("lb_Version"));
            Assert.Contains("版本号：ETH-V2.1.07-B", Ui.Text("rtb_log"));
        }
    }
}
