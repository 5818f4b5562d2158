/*
 * Main window of a firmware upgrade tool with two independent paths, one over a CAN adapter and
 * one over a serial port. On the CAN page, btn_Wcan_Click opens the adapter into the shared
 * TestConfig singleton (mTesCfg), and btn_born_Click has LoadAPP turn an S-record file into a
 * start address, a length, a checksum and hex chunks stored on that singleton. A BackgroundWorker
 * then runs a test class found by reflection, whose BasicTest events come back to the log and
 * progress bar through Invoke. On the serial page, ComMode delivers received bytes to the FwUpd
 * singleton, which reports progress through fwUpdStaEvent, while a background thread polls whether
 * the opened port still exists. mainForm_Load wires the serial side first, then the BasicTest
 * events, then the CAN configuration, and only after that attaches the worker handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using OBD_Test;
using System.IO;
using CanTp;
using TBoxEthernetPro.USBCANLib.Common;
using System.Threading;
using System.Reflection;

namespace TBOX_OBD_Tool
{
    public partial class mainForm : Form
    {
        /// <summary>
        /// Filled by GetCRC32Table with 256 entries; each entry fits in 32 bits even though it is
        /// held as a ulong. GetCRC32 rebuilds it on every call, so nothing else has to fill it
        /// first.
        /// </summary>
        protected static ulong[] Crc32Table;

        /// <summary>
        /// Shared settings object used from both the UI thread and the worker thread. It carries
        /// the CAN connection (canTpWork), the parsed image, the run selector (select), the pass
        /// flag (result) and the reparse flag (isload).
        /// </summary>
        TestConfig mTesCfg = TestConfig.GetInstance();
        /// <summary>
        /// Its DoWork and RunWorkerCompleted handlers are attached in mainForm_Load, so the worker
        /// does nothing useful before the form has loaded.
        /// </summary>
        System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();

        //CAN:CRC16查表法
        private uint[] Cal_Crc16Tab = new uint[] {
            0x0000,0x1021,0x2042,0x3063,0x4084,0x50a5,0x60c6,0x70e7,
            0x8108,0x9129,0xa14a,0xb16b,0xc18c,0xd1ad,0xe1ce,0xf1ef,
            0x1231,0x0210,0x3273,0x2252,0x52b5,0x4294,0x72f7,0x62d6,
            0x9339,0x8318,0xb37b,0xa35a,0xd3bd,0xc39c,0xf3ff,0xe3de,
            0x2462,0x3443,0x0420,0x1401,0x64e6,0x74c7,0x44a4,0x5485,
            0xa56a,0xb54b,0x8528,0x9509,0xe5ee,0xf5cf,0xc5ac,0xd58d,
            0x3653,0x2672,0x1611,0x0630,0x76d7,0x66f6,0x5695,0x46b4,
            0xb75b,0xa77a,0x9719,0x8738,0xf7df,0xe7fe,0xd79d,0xc7bc,
            0x48c4,0x58e5,0x6886,0x78a7,0x0840,0x1861,0x2802,0x3823,
            0xc9cc,0xd9ed,0xe98e,0xf9af,0x8948,0x9969,0xa90a,0xb92b,
            0x5af5,0x4ad4,0x7ab7,0x6a96,0x1a71,0x0a50,0x3a33,0x2a12,
            0xdbfd,0xcbdc,0xfbbf,0xeb9e,0x9b79,0x8b58,0xbb3b,0xab1a,
            0x6ca6,0x7c87,0x4ce4,0x5cc5,0x2c22,0x3c03,0x0c60,0x1c41,
            0xedae,0xfd8f,0xcdec,0xddcd,0xad2a,0xbd0b,0x8d68,0x9d49,
            0x7e97,0x6eb6,0x5ed5,0x4ef4,0x3e13,0x2e32,0x1e51,0x0e70,

            0xff9f,0xefbe,0xdfdd,0xcffc,0xbf1b,0xaf3a,0x9f59,0x8f78,
            0x9188,0x81a9,0xb1ca,0xa1eb,0xd10c,0xc12d,0xf14e,0xe16f,
            0x1080,0x00a1,0x30c2,0x20e3,0x5004,0x4025,0x7046,0x6067,
            0x83b9,0x9398,0xa3fb,0xb3da,0xc33d,0xd31c,0xe37f,0xf35e,
            0x02b1,0x1290,0x22f3,0x32d2,0x4235,0x5214,0x6277,0x7256,
            0xb5ea,0xa5cb,0x95a8,0x8589,0xf56e,0xe54f,0xd52c,0xc50d,
            0x34e2,0x24c3,0x14a0,0x0481,0x7466,0x6447,0x5424,0x4405,
            0xa7db,0xb7fa,0x8799,0x97b8,0xe75f,0xf77e,0xc71d,0xd73c,
            0x26d3,0x36f2,0x0691,0x16b0,0x6657,0x7676,0x4615,0x5634,
            0xd94c,0xc96d,0xf90e,0xe92f,0x99c8,0x89e9,0xb98a,0xa9ab,
            0x5844,0x4865,0x7806,0x6827,0x18c0,0x08e1,0x3882,0x28a3,
            0xcb7d,0xdb5c,0xeb3f,0xfb1e,0x8bf9,0x9bd8,0xabbb,0xbb9a,
            0x4a75,0x5a54,0x6a37,0x7a16,0x0af1,0x1ad0,0x2ab3,0x3a92,
            0xfd2e,0xed0f,0xdd6c,0xcd4d,0xbdaa,0xad8b,0x9de8,0x8dc9,
            0x7c26,0x6c07,0x5c64,0x4c45,0x3ca2,0x2c83,0x1ce0,0x0cc1,
            0xef1f,0xff3e,0xcf5d,0xdf7c,0xaf9b,0xbfba,0x8fd9,0x9ff8,
            0x6e17,0x7e36,0x4e55,0x5e74,0x2e93,0x3eb2,0x0ed1,0x1ef0,
        };


        /// <summary>
        /// Only builds the controls; all event and device wiring happens in mainForm_Load.
        /// </summary>
        public mainForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Settings menu handler, shared by both settings menu items.
        /// </summary>
        private void 参数设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saves the current application path before the dialog opens, so the dialog works on a
            // config file that already holds it.
            UIToconfig();
            configForm c = new configForm();
            if (c.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // After OK, the edited config is read back, the image is marked for reparsing on
                // the next upgrade, and the CAN button handler is called. That handler opens the
                // adapter when the button shows not connected and closes it otherwise.
                configToUI();
                mTesCfg.isload = true;
                btn_Wcan_Click(sender, e);
            }
        }
        /// <summary>
        /// Order matters: ComDemo_Load sets up the serial side and applies the XML settings, then
        /// the BasicTest events are hooked up, then the config is loaded.
        /// </summary>
        private void mainForm_Load(object sender, EventArgs e)
        {
            ComDemo_Load(sender, e);
            // A new BasicTest is stored on the shared config; its message, row and progress events
            // arrive on the worker thread and are marshalled by InsertMsg and ChangeBar.
            mTesCfg.bt = new BasicTest();
            mTesCfg.bt.InserMassage += new Action<string, LogLevel>(InsertMsg);
            mTesCfg.bt.InserRowsData += new Action<string, string, string>(InserRow);
            mTesCfg.bt.ChangeProcessBar += new Action<int>(ChangeBar);
            configToUI();
            // Runs after ComDemo_Load, so it replaces any upgrade object read from the XML
            // settings with the first list item, "APP".
            cb_UpdObj.Text = cb_UpdObj.Items[0].ToString();
            bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
        }
        /// <summary>
        /// Runs on the UI thread once bw_DoWork returns or throws.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Exceptions thrown inside the reflected Test method reach here wrapped in a
            // TargetInvocationException, so the inner exception carries the real message; a
            // failure before Invoke (such as an unknown type) has no inner exception and its own
            // message is used.
            if (e.Error != null)
            {
                InsertMsg((e.Error.InnerException ?? e.Error).Message, LogLevel.Error);
            }
            // select picks the end-of-run message; btn_born_Click sets it to 1.
            switch (mTesCfg.select)
            {
                case 1:
                    InsertMsg("固件升级结束", LogLevel.Assert);
                    break;
                case 2:
                    InsertMsg("读DID结束", LogLevel.Assert);
                    break;
                case 3:
                    InsertMsg("写DID结束", LogLevel.Assert);
                    break;
                case 4:
                    InsertMsg("读所有DTC结束", LogLevel.Assert);
                    break;
                case 5:
                    InsertMsg("读历史DTC结束", LogLevel.Assert);
                    break;
                case 6:
                    InsertMsg("读当前DTC结束", LogLevel.Assert);
                    break;
                case 7:
                    InsertMsg("清除DTC结束", LogLevel.Assert);
                    break;
                case 8:
                    InsertMsg("查看快照结束", LogLevel.Assert);
                    break;
                case 9:
                    InsertMsg("查看扩展数据结束", LogLevel.Assert);
                    break;
                case 10:
                    InsertMsg("下线检测结束", LogLevel.Assert);
                    break;
            }
            // timer2 is started by every Assert-level message in InsertMsg and sends "3E80" every
            // 2000 ms. That is UDS TesterPresent with the suppress-positive-response bit, which
            // keeps the diagnostic session open during long runs. It is stopped here, once the
            // worker finishes and after the Assert-level end message that would start it again.
            timer2.Stop();
            // result is reset to false by TestBefore and is expected to be set by the test run;
            // the PASS/FAIL text is kept only for the firmware upgrade run (select 1).
            lb_result.ForeColor = mTesCfg.result ? System.Drawing.Color.Green : System.Drawing.Color.Red;
            lb_result.Text = mTesCfg.result ? "PASS" : "FAIL";
            if (mTesCfg.select != 1)
            {
                lb_result.Text = "";
            }
            // Re-enables the upgrade button that btn_born_Click disabled to prevent a second
            // RunWorkerAsync while busy.
            btn_born.Enabled = true;
        }

        private void bw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The test class is found by name as "OBD_Test." + Type + "Test". It must have a
            // public parameterless constructor and a parameterless method named Test. An unknown
            // Type gives a null type, and Activator then throws. An exception here ends the worker;
            // RunWorkerCompleted logs its cause from e.Error, and the result label falls back to
            // mTesCfg.result.
            Type type = Assembly.Load("OBD_Test").GetType("OBD_Test." + mTesCfg.Type + "Test");
            object test = Activator.CreateInstance(type);
            MethodInfo testMethod = type.GetMethod("Test");
            // Runs synchronously on the worker thread, with no arguments and the return value
            // ignored.
            testMethod.Invoke(test, null);
        }
        /// <summary>
        /// Reloads the saved configuration and empties both DID lists; load errors are written to
        /// the CAN log instead of being thrown.
        /// </summary>
        private void configToUI()
        {
            try
            {
                mTesCfg.Load("");
                mTesCfg.rdidids.Clear();
                mTesCfg.wdidids.Clear();
            }
            catch (Exception ex)
            {
                InsertMsg(ex.Message, LogLevel.Error);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Copies the chosen application path into the config and saves it; called before the
        /// settings dialog and on form closing.
        /// </summary>
        private void UIToconfig()
        {
            mTesCfg.APPPath = tb_softa.Text;
            mTesCfg.Save();
        }

        /// <summary>
        /// Starts a CAN firmware upgrade on the background worker after checking that the chosen
        /// file still exists.
        /// </summary>
        private void btn_born_Click(object sender, EventArgs e)
        {
            if (!File.Exists(tb_softa.Text))
            {
                MessageShow.Warning("Application package does not exist. Please reload.");
                return;
            }

            // The file is parsed only when a new file was picked or settings were confirmed;
            // clearing the flag lets repeated upgrades reuse the data already in mTesCfg.
            if (mTesCfg.isload)
            {
                LoadAPP(tb_softa.Text);
                mTesCfg.isload = false;
            }
            // Clears the log and resets result before the start message, so the message stays
            // visible.
            TestBefore();

            ChangeBar(0);
            lb_result.Text = "";
            mTesCfg.select = 1;
            // An Assert-level message also starts timer2, so the keep-alive runs for the whole
            // upgrade.
            InsertMsg("Start firmware upgrade", LogLevel.Assert);
            btn_born.Enabled = false;
            // The button is disabled first because RunWorkerAsync throws InvalidOperationException
            // if the worker is still busy.
            bw.RunWorkerAsync();
        }
        /// <summary>
        /// Turns packed hex text into bytes, two characters per byte; for example "0A1F" gives
        /// {0x0A, 0x1F}. Convert.ToByte throws on a pair that is not hex.
        /// </summary>
        public byte[] HexStringToByteArray(string s)  //16进制转byte数组
        {
            s = s.Replace("   ", " ");
            byte[] buffer = new byte[s.Length / 2];
            for (int i = 0; i < s.Length; i += 2)
                buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
            return buffer;
        }

        #region CAN相关
        /// <summary>
        /// The button's fore color is the connection state: red means not connected and the click
        /// connects, any other color means connected and the click disconnects.
        /// </summary>
        private void btn_Wcan_Click(object sender, EventArgs e)
        {
            if (btn_Wcan.ForeColor == System.Drawing.Color.Red)
            {
                // A fresh CanTpWork replaces any earlier one on every connect attempt; the adapter
                // is opened as device 0 on channel A.
                mTesCfg.canTpWork = new CanTpWork();
                if (mTesCfg.canTpWork.OpenDev(0))
                {
                    // CANbtl must be the text "100", "250" or "500" (kbit/s); any other value
                    // closes the device again and leaves the button red.
                    switch(mTesCfg.CANbtl)
                    {
                        case "100":
                            mTesCfg.canTpWork.InitCan(UcanChannel.UcanChA, UcanBaudrate.UcanBaud100KBit);
                            break;
                        case "250":
                            mTesCfg.canTpWork.InitCan(UcanChannel.UcanChA, UcanBaudrate.UcanBaud250KBit);
                            break;
                        case "500":
                            mTesCfg.canTpWork.InitCan(UcanChannel.UcanChA, UcanBaudrate.UcanBaud500KBit);
                            break;
                        default:
                            InsertMsg("Baud rate error", LogLevel.Error);
                            mTesCfg.canTpWork.CloseDev();
                            return;
                    }
                    // CANres is parsed as hex without a prefix; for example "7E8" gives 0x7E8 =
                    // 2024. uint.Parse throws on text that is not hex.
                    mTesCfg.canTpWork.SetShowFrId(UcanChannel.UcanChA, uint.Parse(mTesCfg.CANres, System.Globalization.NumberStyles.HexNumber));
                    btn_Wcan.ForeColor = System.Drawing.Color.Green;
                    btn_Wcan.Text = "CAN:connected";
                    btn_born.Enabled = true;
                    btn_ReadVersion.Enabled = true;
                }
                else
                {
                    // On a failed open, the application group and the upgrade button are disabled.
                    InsertMsg("Connection to CAN failed.", LogLevel.Error);
                    gb_softa.Enabled = btn_born.Enabled = false;
                }
            }
            else
            {
                // If CloseDev reports failure, the state stays connected and both CAN action
                // buttons are left enabled.
                if (mTesCfg.canTpWork.CloseDev())
                {
                    btn_Wcan.ForeColor = System.Drawing.Color.Red;
                    btn_Wcan.Text = "CAN:Not connected";
                    btn_born.Enabled = false;
                }
                else
                {
                    InsertMsg("Failed to disconnect CAN.", LogLevel.Error);
                    btn_born.Enabled = true;
                    btn_ReadVersion.Enabled = true;
                }
            }
        }
        #endregion

        #region UI界面函数
        public void InserRow(string c1, string c2, string c3)
        {
        }

        /// <summary>
        /// Progress values come from the worker thread, so the call is re-run on the UI thread
        /// through Invoke; ProgressBar.Value throws ArgumentOutOfRangeException for a value outside
        /// 0..100 (the default range).
        /// </summary>
        public void ChangeBar(int value)
        {
           
            if (progressBar1.InvokeRequired)
            {
                this.Invoke(new Action<int>(ChangeBar), value);
            }
            else
            {
                progressBar1.Value = value;
                lb_probar.Text = value.ToString() + "%";
            }
        }
        /// <summary>
        /// Invoke blocks the calling worker thread until the message has been shown, so log lines
        /// keep their order with the test's progress.
        /// </summary>
        private void InsertMsg(string strMsg, LogLevel level)
        {
            if (rtb_log.InvokeRequired)
            {
                // 这个操作是非线程安全的，需要通过调用delegate的方式调用
                this.Invoke(new Action<string, LogLevel>(InsertMsg), strMsg, level);
            }
            else
            {
                // The level is matched by its enum name; Assert keeps whatever SelectionColor was
                // last set and instead starts the keep-alive timer.
                switch (level.ToString())
                {
                    case "Error":
                        rtb_log.SelectionColor = System.Drawing.Color.Red;
                        break;
                    case "Info":
                        rtb_log.SelectionColor = System.Drawing.Color.Green;
                        break;
                    case "Debug":
                        rtb_log.SelectionColor = System.Drawing.Color.Blue;
                        break;
                    case "Assert":
                        timer2.Start();
                        break;
                    default:
                        rtb_log.SelectionColor = System.Drawing.Color.Black;
                        break;
                }

                // The timestamp uses the current culture's date and time format.
                rtb_log.AppendText(DateTime.Now.ToString() + "  " + strMsg);
                rtb_log.AppendText("\r\n");
                rtb_log.ScrollToCaret();
                // Every message goes to the file log with LogLevel.Assert, whatever level it was
                // shown with.
                Logger log = new Logger();
                log.WriteLog(LogLevel.Assert, strMsg);
            }
        }

        #endregion

        /// <summary>
        /// Saves the application path and closes the CAN adapter when it is open; a null canTpWork
        /// means the adapter was never opened.
        /// </summary>
        private void mainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            UIToconfig();
            if (mTesCfg.canTpWork != null && mTesCfg.canTpWork.IsOpen())
                mTesCfg.canTpWork.CloseDev();
        }

        /// <summary>
        /// Prepares a run: empties the CAN log and sets result to false, so a run that never sets
        /// it ends as FAIL.
        /// </summary>
        private void TestBefore()
        {
            rtb_log.Clear();
            mTesCfg.result = false;
        }
        /// <summary>
        /// CRC16校验计算过程
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        private ushort Cal_ComputeCrc16(byte[] buf, uint size)  
        {
            uint i;
            // Table-driven CRC-16, processed high bit first and preset to 0xFFFF. An empty buffer
            // returns 0xFFFF unchanged.
            uint crc = 0xFFFF;
            for (i = 0; i < size; i++)
            {
                // The table index uses only bits 8..15 of crc XOR the data byte. Bits shifted
                // above bit 15 build up in the uint but never reach the index, and the final
                // ushort cast drops them. A size larger than buf.Length throws
                // IndexOutOfRangeException.
                crc = Cal_Crc16Tab[((crc >> 8) ^ buf[i]) & 0xFF] ^ (crc << 8);
            }
            return (ushort)crc;
        }
        /// <summary>
        /// Builds the reflected, low-bit-first table for the common CRC-32 with polynomial constant
        /// 0xEDB88320.
        /// </summary>
        public static void GetCRC32Table()
        {
            Crc32Table = new UInt64[256];
            UInt64 Crc;
            for (int i = 0; i < 256; i++)
            {
                // Each entry starts as its own index and is put through eight shift rounds,
                // applying the polynomial whenever the low bit is set.
                Crc = (UInt32)i;
                for (int j = 8; j > 0; j--)
                {
                    if ((Crc & 1) == 1)
                        Crc = (Crc >> 1) ^ 0xEDB88320;
                    else
                        Crc >>= 1;
                }
                Crc32Table[i] = Crc;
            }
        }
        public static UInt64 GetCRC32(byte[] buffer)
        {
            // The table is rebuilt on every call, so this method works without any prior setup.
            GetCRC32Table();
            UInt64 value = 0xFFFFFFFF;
            int len = buffer.Length;
            for (int i = 0; i < len; i++)
            {
                // The low byte of the running value XOR the next byte selects the entry, and the
                // value moves right by one byte.
                value = (value >> 8) ^ Crc32Table[((value & 0xFF) ^ buffer[i])];
            }
            // The final inversion completes the 0xFFFFFFFF preset; an empty buffer gives
            // 0xFFFFFFFF ^ 0xFFFFFFFF = 0. The result always fits in 32 bits, so LoadAPP's uint
            // cast keeps every bit.
            return value ^ 0xFFFFFFFF;
        }
        //原版加载固件
        private void btn_loada_Click(object sender, EventArgs e)
        {
            // The chosen file fills the path boxes on both pages and marks the image for reparsing
            // before the next CAN upgrade.
            OpenFileDialog of = new OpenFileDialog();
            of.Filter = "File (*.s19;*.srec;*.bin)|*.s19;*.srec;*.bin";
            if (of.ShowDialog() == DialogResult.OK)
            {
                tb_softa.Text = of.FileName;
                tb_FilePath.Text = of.FileName;
                mTesCfg.isload = true;
            }
        }
        /// <summary>
        /// Parses an S-record file into the fields on mTesCfg that the CAN upgrade reads: start
        /// address, byte length, checksum and hex chunks.
        /// </summary>
        private void LoadAPP(string filename)
        {
            mTesCfg.appDetailValue.Clear();
            StreamReader srd = new StreamReader(filename);
            // Both CRLF and LF line endings are accepted, and blank lines are dropped.
            string[] contents = srd.ReadToEnd().Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            srd.Close();
            //寻址格式
            Dictionary<string, string> inforLine = new Dictionary<string, string>();
            // Only S1 (16-bit address) and S2 (24-bit address) records are kept; all other record
            // types are skipped. Keys are padded to eight hex digits. For "S1071000AABBCCDD" plus
            // two checksum characters (18 chars), the key is "00001000" and Substring(8, 18 - 10)
            // gives data "AABBCCDD", without the checksum. A repeated address makes Dictionary.Add
            // throw ArgumentException, and a line under two characters makes Substring throw.
            for (var i = 0; i < contents.Length; i++)
            {
                switch (contents[i].Substring(0, 2))
                {
                    case "S1":
                        inforLine.Add("0000" + contents[i].Substring(4, 4), contents[i].Substring(8, contents[i].Length - 10));
                        break;
                    case "S2":
                        inforLine.Add("00" + contents[i].Substring(4, 6), contents[i].Substring(10, contents[i].Length - 12));
                        break;
                }
            }
            // 描述 APP的元数据进行下行传递
            mTesCfg.appBeginaddr = inforLine.Keys.First(); // 开始搬运地址 从内存正式地址开始
            // The record data are joined back to back in enumeration order, with no fill for
            // address gaps. If no S1/S2 record was found, Keys.First() above throws
            // InvalidOperationException.
            List<byte> sumStacks = new List<byte>();
            foreach (var item in inforLine)
            {
                foreach (var it in HexStringToByteArray(item.Value))
                {
                    sumStacks.Add(it);
                }
            }
            // The length is stored as decimal text, such as "10500" for 10,500 bytes.
            mTesCfg.appCachelength = sumStacks.Count.ToString();  //需要的内存长度

            // mTesCfg.Type selects the checksum: an inverted CRC-16, a CRC-32, or a plain CRC-16
            // shared by two types. Any other Type leaves appCrc at its earlier value.
            switch (mTesCfg.Type)
            {
                case "Flair":
                    mTesCfg.appCrc = Cal_ComputeCrc16(sumStacks.ToArray(), (uint)sumStacks.Count());
                    mTesCfg.appCrc ^= 0xFFFF;
                    break;
                case "Geely":
                    mTesCfg.appCrc = (uint)GetCRC32(sumStacks.ToArray());
                    break;
                case "Chery_WH":
                case "Cowin":
                    mTesCfg.appCrc = Cal_ComputeCrc16(sumStacks.ToArray(), (uint)sumStacks.Count());
                    break;
            }
           
            // The image is cut into 4000-byte pieces, each stored as an uppercase hex string of
            // 8000 chars. For example, 10,500 bytes gives chunkCount = 2, remainder = 2,500, and
            // three list entries. An image that is an exact multiple of 4000 gets no short tail
            // entry.
            int remainder = (sumStacks.Count()) % 4000;  //  分块bytes[]十六进制存块数和个数 字符串传输转化
            int chunkCount = (sumStacks.Count() / 4000);

            for (var i = 0; i < chunkCount; i++)
            {
                // BitConverter.ToString gives "0A-1F-..."; removing the dashes leaves "0A1F...",
                // two uppercase hex characters per byte.
                mTesCfg.appDetailValue.Add(BitConverter.ToString(sumStacks.Skip(i * 4000).Take(4000).ToArray()).Replace("-", ""));
            }
            if (remainder != 0)
            {
                mTesCfg.appDetailValue.Add(BitConverter.ToString(sumStacks.Skip(chunkCount * 4000).Take(remainder).ToArray()).Replace("-", ""));
            }
        }
        #region 过渡软件

       
        /// <summary>
        /// Keep-alive tick, every 2000 ms while timer2 runs.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            try
            {
                string outString = string.Empty;
                // The request and response IDs are parsed from hex text on every tick. Any
                // exception, such as a null canTpWork when no adapter was opened, is swallowed so
                // the timer keeps running.
                mTesCfg.canTpWork.SendHexLinkStr(UcanChannel.UcanChA, Convert.ToUInt32(mTesCfg.CANreqg, 16), "3E80", Convert.ToUInt32(mTesCfg.CANres, 16), out outString, false);
            }
            catch
            { }
        }




        #endregion
        #region 串口控件

        /// <summary>
        /// Connects the serial page's shared logger to rb_Log; Log and LogError below write through
        /// the same logger.
        /// </summary>
        public void LoggerInit()
        {
            Loggers logger = Loggers.GetInstance();
            logger.loggerEvent += LoggerEventFunc;            
        }
        //打印输出事件
        public void LoggerEventFunc(object sender, LoggerEventArgs e)
        {
            // Logger events can come from any thread; if Invoke fails, for example while the form
            // is closing, the text is dropped.
            if (this.InvokeRequired)
            {
                try
                {//invoke实现线程安全调用
                    this.Invoke(new Action<Object, LoggerEventArgs>(LoggerEventFunc), sender, e);
                }
                catch (Exception)
                {

                }
            }
            else
            {

                try
                {
                    Color color = new Color();
                    // The level selects the color: None (used by Log) is green and Error is red.
                    // Levels not listed are dropped without being shown.
                    switch(e.logLevels)
                    {
                        case LogLevels.Error:
                        color = Color.Red;
                        break;
                        case LogLevels.Debug:
                        color = Color.Blue;
                        break;
                        case LogLevels.None:
                        color = Color.Green;
                        break;
                        case LogLevels.All:
                        color = Color.Black;
                        break;
                        default:
                        return;
                    }
                    rb_Log.SelectionColor = color;
                    rb_Log.AppendText(e.strData);
                    rb_Log.ScrollToCaret();
                    return;
                }
                catch (Exception ex)
                {                   
                    // A display failure is reported in a message box instead of being rethrown
                    // into the logger.
                    MessageBox.Show(ex.Message);
                    return;
                }
            }
        }
        /// <summary>
        /// Adds CRLF, so each call shows as its own line in rb_Log.
        /// </summary>
        public void Log(string str)
        {
            Loggers logger = Loggers.GetInstance();
            logger.WriteLog(LogLevels.None, str + "\r\n", true);
        }
        public void LogError(string str)
        {
            Loggers logger = Loggers.GetInstance();
            logger.WriteLog(LogLevels.Error, str + "\r\n", true);
        }
        /// <summary>
        /// Writes a byte array as one line, formatted by Cmn.bytesToString.
        /// </summary>
        public void Log(byte[] data)
        {
            Loggers logger = Loggers.GetInstance();
            logger.WriteLog(LogLevels.None, Cmn.bytesToString(data) + "\r\n", true);
        }
        /***********************COM*************************/
        public void ComDevInit()
        {
            // Received serial bytes arrive through this event on a thread other than the UI
            // thread.
            ComDev.comReceiveDataEvent += new SerialPortEventHandler(SerialRxEventFunc);
        }

        //serial event
        public void SerialRxEventFunc(object sender, SerialPortEventArgs e)
        {
            // Re-enters on the UI thread, so FwUpd and rb_Log are only touched there.
            if (this.InvokeRequired)
                try
                {//invoke实现线程安全调用
                    this.Invoke(new Action<Object, SerialPortEventArgs>(SerialRxEventFunc), sender, e);
                }
                catch (Exception)
                {

                }
            else
            {
                try
                {
                    // Every received chunk goes to the upgrade engine first, whether logging is on
                    // or off.
                    fwUpd.RxComAdd(e.receivedBytes);
                    if (cb_RdbLog.Checked == true)
                    {
                        // Text mode decodes with the system default encoding and appends as
                        // received; hex mode adds a millisecond timestamp and a line break for
                        // each chunk.
                        string srdstr = Encoding.Default.GetString(e.receivedBytes);
                        if (cb_LogHex.Checked == true)
                        {
                            rb_Log.AppendText("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "]  " + Cmn.bytesToString(e.receivedBytes) + "\r\n");
                        }
                        else
                        {
                            rb_Log.AppendText(srdstr);
                        }
                        rb_Log.ScrollToCaret();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }


        /***************************************update file***********************************/
        public void FwUpdInit()
        {
            // FwUpd is initialised before its status event is subscribed.
            fwUpd.FwUpdInit();
            fwUpd.fwUpdStaEvent += FwUpdStaEvent;
        }
        public void FwUpdStaEvent(object sender, FwUpd.FwUpdStaEventArgs e)  //eventargs 为跨线程传输打印数据类
        {
            // Status rules: updProgess 0xff means a text-only log line. finish ends the run, and
            // the exact text tells apart cancel, success and error. Any other event is a progress
            // step. All handling runs on the UI thread.
            if (this.InvokeRequired)
                try
                {
                    this.Invoke(new Action<Object, FwUpd.FwUpdStaEventArgs>(FwUpdStaEvent), sender, e);
                }
                catch (Exception)
                {
                }
            else
            {
                try
                {
                    if (e.updProgess == 0xff)
                    {
                        Log(e.text);
                    }
                    else
                    {
                        if (e.finish)
                        {
                            // Restores the controls only if they are still in the running state,
                            // so repeated finish events are harmless.
                            if (bt_UpdOpt.Text != "Firmware upgrade")
                            {
                                UpdControlEnable(true);
                                bt_UpdOpt.Text = "Firmware upgrade";
                            }
                            // A cancel leaves the serial port open; success and error both go on
                            // to close it.
                            if (e.text == "User cancels upgrade")
                            {
                                lab_UpdSta.Text = (e.text);
                            }
                            else
                            {
                                if (e.text != "Upgrade successful")
                                {
                                    lab_UpdSta.Text = ("Upgrade exception  [" + e.text + "]");
                                    lab_UpdSta.ForeColor = Color.Red;
                                }
                                else
                                {
                                    lab_UpdSta.Text = (e.text);
                                    // On this branch the value is not clamped, so a progress above
                                    // 100 throws in ProgressBar and ends in the message box below.
                                    pb_Upd.Value = (e.updProgess);
                                }

                                // The port is open here, so the open button handler takes its
                                // close branch after rescanning the ports.
                                bt_ComOpen_Click(sender, e);  //释放了串口
                            }
                        }
                        else
                        {
                            // Any caption other than "Firmware upgrade" is treated as cancel by
                            // bt_UpdOpt_Click, so this caption and the one UpdControlEnable sets
                            // both act as cancel.
                            if (bt_UpdOpt.Text != "Cancel update")
                            {
                                bt_UpdOpt.Text = "Cancel update";
                            }
                            pb_Upd.BackColor = Color.Green;

                            // Clamps overshoot; for example 105 becomes 100, since ProgressBar
                            // throws above its Maximum of 100.
                            if (e.updProgess > 100)
                            {
                                e.updProgess = 100;
                            }
                            pb_Upd.Value = (e.updProgess);

                            lab_UpdSta.ForeColor = Color.Blue;
                            lab_UpdPross.Text = e.updProgess.ToString() + "%";

                            // The percentage turns red at exactly 100 and stays blue below.
                            if (e.updProgess == 100)
                            {
                                lab_UpdPross.ForeColor = Color.Red;
                            }
                            else
                            {
                                lab_UpdPross.ForeColor = Color.Blue;
                            }

                            lab_UpdSta.Text = (e.text);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /********************串口打开***********************/
        public void comStaInit()
        {
            //界面显示初始化
            gCom.LinkSta = false;
            // Clears the remembered port, so the next comPortCheck falls back to the first port
            // listed.
            gCom.LinkPort = "";
            bt_ComOpen.Text = ("打开串口");
            bt_ComCheck.Enabled = (true);
            bt_ComCheck.Enabled = (true);
            cb_ComBandList.Enabled = (true);
            cb_ComNumList.Enabled = true;
        }

        /// <summary>
        /// Refreshes the port list and keeps the remembered port selected if it still exists.
        /// </summary>
        public void comPortCheck()
        {
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            bool res = false;
            cb_ComNumList.Items.Clear();

            if (ports.Length == 0)  //打开失败 没有串口
            {
                cb_ComNumList.Text = ("");
                comStaInit();
            }
            else
            {
                // String sort, so "COM10" sorts before "COM2", and the fallback "first port" is
                // the first in that order.
                Array.Sort(ports);

                for (int i = 0; i < ports.Length; i++)
                {
                    cb_ComNumList.Items.Add(ports[i]);
                    if (gCom.LinkPort == ports[i])
                    {
                        res = true;
                    }
                }

                if (res)
                {
                    cb_ComNumList.Text = (gCom.LinkPort);
                }
                else
                {
                    // The remembered port vanished; the first listed port is chosen and the link
                    // is marked down.
                    cb_ComNumList.Text = (ports[0]);
                    gCom.LinkSta = false;
                }

                // Stores the displayed port back, so LinkPort always matches the combo box after a
                // non-empty scan.
                gCom.LinkPort = cb_ComNumList.Text;
            }
        }
        
        /// <summary>
        /// Opens or closes the selected port. The baud combo is hidden but still holds a value,
        /// 115200 or the one from the XML settings. Closing always clears LinkSta, which also stops
        /// the monitor thread.
        /// </summary>
        public bool comOpenOpt(bool opt)
        {
            if (opt == true)
            {
                if (ComDev.DevOpen(cb_ComNumList.Text, cb_ComBandList.Text) == true)
                {
                    gCom.LinkSta = true;
                    return true;
                }
                else
                {
                    gCom.LinkSta = false;
                    return false;
                }
            }
            else
            {
                gCom.LinkSta = false;
                return ComDev.DevClose();
            }
        }

        public void comSend(string data)  //发送字符串
        {
            ComDev.ComSend(data);
        }

        /// <summary>
        /// true locks port and baud selection while open and enables the upgrade button; false
        /// unlocks them but leaves the upgrade button as it was.
        /// </summary>
        private void comControlView(bool swi)
        {
            //界面控制
            if (swi == false)
            {
                bt_ComOpen.Text = ("打开串口");
                bt_ComCheck.Enabled = (true);
                cb_ComBandList.Enabled = (true);
                cb_ComNumList.Enabled = (true);
            }
            else
            {
                bt_ComOpen.Text = ("关闭串口");
                bt_ComCheck.Enabled = (false);
                cb_ComBandList.Enabled = (false);
                cb_ComNumList.Enabled = (false);
                bt_UpdOpt.Enabled = true;
            }
        }

        /// <summary>
        /// Runs on the UI thread after the monitor thread sees the port disappear: close, unlock
        /// the controls, then rescan.
        /// </summary>
        public void ComPortDisEventFunc(Object sender)
        {
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new Action<Object>(ComPortDisEventFunc), sender);
                }
                catch (Exception)
                {

                }
            }
            else
            {
                comOpenOpt(false);
                comControlView(false);
                comPortCheck();
            }

        }

        //阻塞查询一次串口设备是否掉线
        public bool GetPortLinkSta()
        {
            // Returns true only if the remembered port name is among the current names; an empty
            // list gives false.
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            if (ports.Length != 0)
            {
                Array.Sort(ports);

                for (int i = 0; i < ports.Length; i++)
                {
                    if (gCom.LinkPort == ports[i])
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        /*********************COM*************************/
        
        
        public delegate void PortLinkEventHandler(Object sender);
        /// <summary>
        /// Raised from the monitor thread; its handler marshals itself to the UI thread.
        /// </summary>
        public event PortLinkEventHandler portLinkEvent = null;
        //com口状态
        public struct comSta_t
        {
            /// <summary>
            /// Shared state for the serial link, read and written by both the UI thread and the
            /// monitor thread.
            /// </summary>
            public String LinkPort;
            public bool LinkSta;
            public String band;
        };
        /// <summary>
        /// A struct field on the form, so both threads work on this one instance rather than on
        /// copies.
        /// </summary>
        public comSta_t gCom;

        public void ThreadComPortCheck()
        {
            try
            {
                while (gCom.LinkSta)
                {
                    // GetPortLinkSta only checks that the port name still exists, polled every 200
                    // ms. Opening or locking the port is not tested. Closing the port clears
                    // LinkSta, which ends the loop.
                    gCom.LinkSta = GetPortLinkSta();
                    if (gCom.LinkSta == false)
                    {
                        // The handler is removed before it is added, so it stays in the list once
                        // however many disconnects there are. The loop breaks right after, so each
                        // monitor thread raises the event once.
                        portLinkEvent -= ComPortDisEventFunc;
                        portLinkEvent += ComPortDisEventFunc;   //通知外围dllcom口关闭
                        if (portLinkEvent != null)
                        {
                            // Raised on the monitor thread; ComPortDisEventFunc then runs the
                            // UI-side cleanup through Invoke.
                            portLinkEvent(this);
                        }
                        break;
                    }
                    Thread.Sleep(200);
                }
            }
            catch (Exception)
            {
                return;  //界面关闭了 不会执行这条语句   线程没有正常return退出影响退出程序
            }
        }

        /// <summary>
        /// A background thread, so it does not keep the process alive after the form closes.
        /// </summary>
        public void ComPortCheckInit()
        {
            Thread thCom = new Thread(ThreadComPortCheck);
            thCom.IsBackground = true;
            thCom.Start();
        }

        public XmlSave xmlsave = XmlSave.GetInstance();
        /// <summary>
        /// Rescans first, then uses the button caption as the state: the open caption means open,
        /// the close caption means close.
        /// </summary>
        private void bt_ComOpen_Click(object sender, EventArgs e)
        {
            comPortCheck();

            // An empty LinkPort after the rescan means no port exists; the view is reset and an
            // error is logged.
            if (gCom.LinkPort == "")
            {
                bt_ComOpen.Text = ("打开串口");
                comControlView(false);
                LogError("找不到串口设备");
            }
            else if (bt_ComOpen.Text == "打开串口")
            {
                if (comOpenOpt(true) == false)
                {
                    LogError("端口打开错误");
                    return;
                }
                else
                {
                    comControlView(true);
                }

                // Each successful open starts a new monitor thread. The earlier one has already
                // exited on its disconnect or on the close.
                ComPortCheckInit();

            }
            else
            {
                comOpenOpt(false);
                comControlView(false);
            }
        }

        ComMode ComDev = ComMode.GetInstance();
        FwUpd fwUpd = FwUpd.GetInstance();

        /// <summary>
        /// Serial page setup: subscriptions first, then the baud list, then the XML settings, and
        /// finally a port scan with the link reset.
        /// </summary>
        private void ComDemo_Load(object sender, EventArgs e)
        {
            LoggerInit();
            ComDevInit();
            FwUpdInit();
            cb_ComBandList.Items.Add(2400);  //1f
            cb_ComBandList.Items.Add(4800);  //10
            cb_ComBandList.Items.Add(9600);  //0c
            cb_ComBandList.Items.Add(19200); //08
            cb_ComBandList.Items.Add(38400); //06
            cb_ComBandList.Items.Add(57600); //0e
            cb_ComBandList.Items.Add(115200);//03
            cb_ComBandList.Items.Add(460800);//0b
            cb_ComBandList.Items.Add(1000000);
            cb_ComBandList.Items.ToString();
            // Index 6 is 115200, the default until the XML settings below replace it.
            cb_ComBandList.Text = cb_ComBandList.Items[6].ToString();
            XmlConfigVeiwIint();
            comStaInit();
            comPortCheck();
        }

        private void bt_ComCheck_Click(object sender, EventArgs e)
        {
            comPortCheck();
        }
        //更新文件可选中界面数据
        private void bt_LoadFile_Click(object sender, EventArgs e)
        {
            // The dialog starts in the folder of the current path; a folder that is missing or
            // cannot be worked out falls back to the process's current directory.
            try
            {
                string fileName = tb_FilePath.Text;
                OpenFileDialog openFileDialog = new OpenFileDialog();
                string initialDirectory;
                try
                {
                    initialDirectory = Path.GetDirectoryName(fileName);
                    if (!Directory.Exists(initialDirectory))
                    {
                        initialDirectory = Environment.CurrentDirectory;
                    }
                }
                catch
                {
                    initialDirectory = Environment.CurrentDirectory;
                }
                openFileDialog.InitialDirectory = initialDirectory;
                openFileDialog.Filter = "|*.bin;*.srec;*.s19;*.S19;*.hex";

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    tb_FilePath.Text = (openFileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message);
            }
        }
        
        /// <summary>
        /// false locks the port and file controls during an upgrade and turns the button into
        /// cancel; true restores them.
        /// </summary>
        private void UpdControlEnable(bool swi)
        {
            bt_ComOpen.Enabled = (swi);
            bt_LoadFile.Enabled = (swi);
            tb_FilePath.Enabled = (swi);
            if (swi == false)
            {
                bt_UpdOpt.Text = "Cancel upgrade";
                bt_UpdOpt.ForeColor = Color.Red;
            }
            else
            {
                bt_UpdOpt.Text = "Firmware upgrade";
                bt_UpdOpt.ForeColor = Color.Black;
                lab_UpdSta.ForeColor = Color.Blue;
            }
        }

        //打开bin文件 在指定位置开始以数据块拆分升级
        private void bt_UpdOpt_Click(object sender, EventArgs e)
        {
            // Runs the serial upgrade. Both text boxes must be filled, even when an S-record file
            // later replaces the address.
            if (string.IsNullOrEmpty(tb_StartAddr.Text) || string.IsNullOrEmpty(tb_BLockSize.Text))
            {
                LogError("The download address and data block length cannot be empty.");
                return;
            }
            try
            {
                // Opens the port first if needed. If opening fails, the caption stays at open, the
                // block below is skipped, and the error was already logged.
                if (bt_UpdOpt.Text == "Firmware upgrade" && bt_ComOpen.Text == "打开串口")
                {//强制性动作 先打开串口
                    bt_ComOpen_Click(sender, e);
                }
                if (bt_ComOpen.Text == "关闭串口")
                {
                    if (bt_UpdOpt.Text == "Firmware upgrade")
                    {
                        rb_Log.Text = "";
                        Log("Start firmware upgrade");

                        string path = tb_FilePath.Text;
                        if (!File.Exists(path))
                        {
                            Log("upgrade file“" + path + "”does not exist");
                            return;
                        }
                        var file = new FileInfo(path);
                        Log("upgrade file“" + path + "”，size " + (file.Length).ToString());
                        // 下面这一步是转FLash。因为需要搬运到指定存储区
                        // get file suffix
                        string suffix = System.IO.Path.GetExtension(path).ToLower();
                        // The extension is compared in lower case, so ".S19" is accepted. The
                        // image reaches FwUpd as update.bin in the current directory.
                        if (suffix == ".bin")
                        {// 只有.bin格式会修改本地缓存区
                            byte[] buff = File.ReadAllBytes(path);
                            Cmn.fileSaveCurDir("update.bin", buff);
                            // For a raw .bin file the start address comes from the text box.
                            fwUpd.SetStartAddr(Cmn.StringToInt(tb_StartAddr.Text));
                        }
                        else if (suffix == ".srec" || suffix == ".s19")
                        {
                            uint startAddr = 0;
                            List<byte> buf = new List<byte>();
                            // S-records give the start address themselves; it is written back to
                            // the text box as hex.
                            Cmn.ParseS19(path, ref startAddr, ref buf);

                            byte[] barray = new byte[buf.Count];
                            for (int i = 0; i < buf.Count; i++)
                            {
                                barray[i] = buf[i];
                            }
                            Cmn.fileSaveCurDir("update.bin", barray);
                            fwUpd.SetStartAddr((int)startAddr);
                            tb_StartAddr.Text = Cmn.IntToStringFromHex((int)startAddr);
                        }
                        else
                        {
                            LogError("Unsupported file type: " + suffix);
                            return;
                        }

                        // Block size and target must be set before Start.
                        fwUpd.SetBlockSize(Cmn.StringToInt(tb_BLockSize.Text));

                        Log("Upgrade target file type: " + cb_UpdObj.Text);
                        // Any text other than "BOOT" selects mode 1, the APP target.
                        if (cb_UpdObj.Text == "BOOT")
                        {
                            fwUpd.SetUpdObj(0);
                        }
                        else
                        {
                            fwUpd.SetUpdObj(1);//APP
                        }

                        Log("Transmission data block size=“" + (Cmn.StringToInt(tb_BLockSize.Text)).ToString());

                        // Start returns at once; progress and the end of the run arrive through
                        // FwUpdStaEvent.
                        fwUpd.Start();  //开启升级进程 串口转换数据

                        UpdControlEnable(false);
                    }
                    else
                    {
                        Log("Cancel firmware upgrade");

                        // Cancel only asks FwUpd to stop; the controls are restored when the
                        // cancel status event arrives.
                        fwUpd.Stop();
                    }
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message);
            }
        }

        /// <summary>
        /// Applies saved serial-page settings; cb_UpdObj is overwritten again later in
        /// mainForm_Load.
        /// </summary>
        private void XmlConfigVeiwIint()
        {
            xmlsave.Load();
            cb_ComBandList.Text = xmlsave.ParamReadStr(eParam.ComBand);
            cb_RdbLog.Checked = xmlsave.ParamReadBool(eParam.LogSwitch);
            cb_LogHex.Checked = xmlsave.ParamReadBool(eParam.LogHex);
            cb_UpdObj.Text = xmlsave.ParamReadStr(eParam.UpdObj);
        }
        #endregion

        /// <summary>
        /// Only a real list selection updates the remembered port; typed text is ignored.
        /// </summary>
        private void cb_ComNumList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cb_ComNumList.SelectedIndex >= 0) gCom.LinkPort = cb_ComNumList.Text;
        }

        /// <summary>
        /// Runs on the UI thread with blocking sleeps of 4 s and 6 s, so the window freezes for at
        /// least 10 s. The WinForms timer2 cannot tick during that time, even though the Assert
        /// message starts it.
        /// </summary>
        private void btn_ReadVersion_Click(object sender, EventArgs e)
        {
            #region 读取版本号功能

            try
            {
                // The check uses the button caption, which btn_Wcan_Click sets together with the
                // green color.
                if (btn_Wcan.Text != "CAN:connected")
                {
                    InsertMsg("CAN NOT connected", LogLevel.Error);
                    return;
                }
                InsertMsg("Reading the version number....", LogLevel.Assert);

                // A fixed frame goes on a standard ID, then a request on extended ID 0x1FFFA55A;
                // replies are read on 0x1FFFA55B.
                mTesCfg.canTpWork.NormalSend(UcanChannel.UcanChA, 1868, new byte[] { 0x54, 0x45, 0x43, 0x48, 0x41, 0x4E, 0x47, 0x45 }, false);
                Thread.Sleep(4000);
                mTesCfg.canTpWork.NormalSend(UcanChannel.UcanChA, 0x1FFFA55A, new byte[] { 0x10, 0x00, 0, 0, 0, 0, 0, 0 }, true);
                byte[] vOut = mTesCfg.canTpWork.NormalRecive(UcanChannel.UcanChA, 0x1FFFA55B);
                // A null reply ends the read; the exception is caught below and logged in red.
                if (vOut == null)
                {
                    throw new Exception("Failed to read MAC address.");
                }
                
                mTesCfg.canTpWork.ClrRecMsg();
                // Bytes 3..6 of the first reply are echoed in the next request, so a reply shorter
                // than 7 bytes throws IndexOutOfRangeException, which is logged.
                mTesCfg.canTpWork.NormalSend(UcanChannel.UcanChA, 0x1FFFA55A, new byte[] { 0xA0, 0x01, vOut[3], vOut[4], vOut[5], vOut[6], 0x00, 0x00 }, true);

                byte[] vOut1 = mTesCfg.canTpWork.NormalRecive(UcanChannel.UcanChA, 0x1FFFA55B);
                byte[] vOut2 = mTesCfg.canTpWork.NormalRecive(UcanChannel.UcanChA, 0x1FFFA55B);
                byte[] vOut3 = mTesCfg.canTpWork.NormalRecive(UcanChannel.UcanChA, 0x1FFFA55B);
                string str1 = "";
                string str2 =" ";
                if (vOut1 != null && vOut2 != null && vOut3 != null)
                {
                    // The first reply's payload starts at byte 2 and the second's at byte 1. vOut3
                    // is read only to drain the frame. A missing reply gives the read failure below.
                    str1 = System.Text.Encoding.ASCII.GetString(vOut1.Skip(2).ToArray()).ToUpper(); 
                    str2 = System.Text.Encoding.ASCII.GetString(vOut2.Skip(1).ToArray()).ToUpper(); 
                }
                else
                {
                    throw new Exception("Failed to read version number.");
                }
                // The two decoded parts are joined without a separator; str2 keeps its one-space
                // value only if this line is never reached.
                lb_Version.Text = str1+ str2;
                // A second fixed frame is sent on the same standard ID, followed by a 6 s wait
                // before the result is logged.
                mTesCfg.canTpWork.NormalSend(UcanChannel.UcanChA, 1868, new byte[] { 0x41, 0x50, 0x43, 0x48, 0x41, 0x4E, 0x47, 0x45 }, false);
                Thread.Sleep(6000);
                InsertMsg("版本号：" + str1 + str2, LogLevel.Info);
            }
            catch (Exception ex)
            {
                InsertMsg(ex.Message, LogLevel.Error);
            }

            #endregion
        }
    }
}
