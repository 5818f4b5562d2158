// Stand-in: the TBox on the adapter's bus, at 500 kbit/s. It answers UDS (TBoxUds) over ISO 15765-2
// on its physical request ID and single frames on the functional one, and its Ethernet module
// answers the version read on 0x74C and 0x1FFFA55A.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TBoxEthernetPro.USBCANLib.Common;

namespace TBoxEthernetPro.USBCANLib
{
    internal class CanTBox
    {
        public const UcanBaudrate Baudrate = UcanBaudrate.UcanBaud500KBit;
        public const uint PhysicalId = 0x7C6, FunctionalId = 0x7DF, ResponseId = 0x7CE;
        private const uint EthModeId = 0x74C, EthRequestId = 0x1FFFA55A, EthResponseId = 0x1FFFA55B;
        private static readonly byte[] Mac = { 0x12, 0x34, 0x56, 0x78 };
        private const string EthVersion = "eth-v2.1.07-build5";

        private readonly TBoxUds uds = new TBoxUds();
        private List<byte> request;      // a segmented request being reassembled
        private int requestLength, requestSn;
        private byte[] response;         // a segmented response waiting for flow control
        private bool ethMode;

        /// <summary>Takes one frame off the bus and gives the frames the TBox sends in answer.</summary>
        public List<UcanFrame> OnFrame(UcanFrame frame)
        {
            List<UcanFrame> bus = new List<UcanFrame>();
            byte[] d = frame.Data;
            if (!frame.Extended && frame.Id == EthModeId)
            {
                string command = Encoding.ASCII.GetString(d);
                ethMode = command == "TECHANGE" || ethMode && command != "APCHANGE";
            }
            else if (frame.Extended && frame.Id == EthRequestId && ethMode)
            {
                if (d[0] == 0x10 && d[1] == 0x00)
                {
                    bus.Add(Frame(EthResponseId, true, new byte[] { 0x10, 0x01, 0x00 }.Concat(Mac).Concat(new byte[] { 0x00 })));
                }
                else if (d[0] == 0xA0 && d[1] == 0x01 && d.Skip(2).Take(4).SequenceEqual(Mac))
                {
                    byte[] text = Encoding.ASCII.GetBytes(EthVersion);
                    bus.Add(Frame(EthResponseId, true, new byte[] { 0xA0, 0x01 }.Concat(text.Take(6))));
                    bus.Add(Frame(EthResponseId, true, new byte[] { 0x02 }.Concat(text.Skip(6).Take(7))));
                    bus.Add(Frame(EthResponseId, true, new byte[] { 0x03 }.Concat(text.Skip(13))));
                }
            }
            else if (!frame.Extended && (frame.Id == PhysicalId || frame.Id == FunctionalId && d[0] >> 4 == 0))
            {
                IsoTp(d, bus);
            }
            return bus;
        }

        private void IsoTp(byte[] d, List<UcanFrame> bus)
        {
            switch (d[0] >> 4)
            {
                case 0:
                    Answer(uds.Handle(d.Skip(1).Take(d[0]).ToArray()), bus);
                    break;
                case 1:
                    requestLength = (d[0] & 0xF) << 8 | d[1];
                    request = new List<byte>(d.Skip(2));
                    requestSn = 1;
                    bus.Add(Frame(ResponseId, false, new byte[] { 0x30, 0x00, 0x00 }));
                    break;
                case 2:
                    if (request == null || (d[0] & 0xF) != requestSn)
                    {
                        request = null;   // out of sequence: the transfer is dropped
                        break;
                    }
                    requestSn = (requestSn + 1) & 0xF;
                    request.AddRange(d.Skip(1));
                    if (request.Count >= requestLength)
                    {
                        byte[] message = request.Take(requestLength).ToArray();
                        request = null;
                        Answer(uds.Handle(message), bus);
                    }
                    break;
                case 3:
                    // The block size and separation time in the flow control are ignored here, and
                    // every consecutive frame goes out at once. ISO 15765-2 has the sender pause
                    // after each block. Any status other than 0x30 drops the answer, whereas the
                    // standard keeps waiting after a wait status.
                    for (int pos = 6, sn = 1; response != null && d[0] == 0x30 && pos < response.Length; pos += 7, sn = (sn + 1) & 0xF)
                    {
                        bus.Add(Frame(ResponseId, false, new[] { (byte)(0x20 | sn) }.Concat(response.Skip(pos).Take(7))));
                    }
                    response = null;
                    break;
            }
        }

        private void Answer(List<byte[]> answers, List<UcanFrame> bus)
        {
            foreach (byte[] a in answers)
            {
                if (a.Length <= 7)
                {
                    bus.Add(Frame(ResponseId, false, new[] { (byte)a.Length }.Concat(a)));
                }
                else
                {
                    response = a;
                    bus.Add(Frame(ResponseId, false, new[] { (byte)(0x10 | a.Length >> 8), (byte)a.Length }.Concat(a.Take(6))));
                }
            }
        }

        private static UcanFrame Frame(uint id, bool extended, IEnumerable<byte> data)
        {
            return new UcanFrame { Id = id, Extended = extended, Data = data.Concat(Enumerable.Repeat((byte)0xAA, 8)).Take(8).ToArray() };
        }
    }
}
