using System;
using CanTp;
using TBoxEthernetPro.USBCANLib.Common;

namespace OBD_Test
{
    /// <summary>
    /// The UDS steps that the test classes share, and the events through which mainForm shows them.
    /// mainForm keeps one instance in TestConfig.bt and joins its log, rows and progress bar to it.
    /// </summary>
    public class BasicTest
    {
        public event Action<string, LogLevel> InserMassage;
        public event Action<string, string, string> InserRowsData;
        public event Action<int> ChangeProcessBar;

        /// <summary>
        /// Sends a UDS request (hex) to the physical request ID, waits for the answer on CANres and
        /// tells whether it is positive. Request and answer go to the log.
        /// </summary>
        public bool Request(string request)
        {
            TestConfig cfg = TestConfig.GetInstance();
            string response;
            InserMassage?.Invoke("Tx: " + request, LogLevel.Debug);
            bool answered = cfg.canTpWork.SendHexLinkStr(UcanChannel.UcanChA, Convert.ToUInt32(cfg.CANreqw, 16), request,
                Convert.ToUInt32(cfg.CANres, 16), out response, true);
            // A positive answer carries the request's service ID plus 0x40.
            bool positive = answered && response.StartsWith((Convert.ToByte(request.Substring(0, 2), 16) + 0x40).ToString("X2"));
            InserMassage?.Invoke("Rx: " + (answered ? response : "no answer"), positive ? LogLevel.Info : LogLevel.Error);
            return positive;
        }

        /// <summary>
        /// Downloads the image that LoadAPP put in TestConfig; crcBytes is the length of the CRC
        /// that the check routine takes. Stops at the first negative answer or timeout.
        /// </summary>
        public bool Upgrade(int crcBytes)
        {
            TestConfig cfg = TestConfig.GetInstance();
            if (!Request("1002") || !Request("340044" + cfg.appBeginaddr + int.Parse(cfg.appCachelength).ToString("X8")))
            {
                return false;
            }
            for (int i = 0; i < cfg.appDetailValue.Count; i++)
            {
                // The block counter starts at 01 and wraps from FF to 00.
                if (!Request("36" + ((i + 1) & 0xFF).ToString("X2") + cfg.appDetailValue[i]))
                {
                    return false;
                }
                ChangeProcessBar?.Invoke((i + 1) * 100 / cfg.appDetailValue.Count);
            }
            return Request("37") && Request("31010202" + cfg.appCrc.ToString("X8").Substring(8 - crcBytes * 2)) && Request("1101");
        }
    }
}
