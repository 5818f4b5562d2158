using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TBoxEthernetPro.USBCANLib.Common;

namespace CanTp
{
    /// <summary>
    /// CAN access over the USB-CAN adapter: raw frames, and ISO 15765-2 transfers for UDS.
    /// The TesterPresent timer and the upgrade worker use one instance from two threads, so each
    /// call holds the link lock for its whole transfer; no event is raised while it is held.
    /// </summary>
    public class CanTpWork
    {
        private const int FrameTimeout = 1000;    // flow control, consecutive frames, NormalRecive
        private const int P2Timeout = 2000;       // the first answer to a request
        private const int P2StarTimeout = 5000;   // the answer after 7F xx 78 (response pending)
        private const byte Padding = 0xAA;

        private readonly UcanAdapter adapter = new UcanAdapter();
        private readonly object link = new object();

        public bool OpenDev(int device)
        {
            return adapter.Open(device);
        }

        public bool InitCan(UcanChannel channel, UcanBaudrate baudrate)
        {
            return adapter.Init(channel, baudrate);
        }

        /// <summary>The response ID: the only 11-bit ID whose frames the adapter passes on.</summary>
        public void SetShowFrId(UcanChannel channel, uint id)
        {
            adapter.SetFilter(channel, id);
        }

        public bool CloseDev()
        {
            return adapter.Close();
        }

        public bool IsOpen()
        {
            return adapter.IsOpen;
        }

        public void ClrRecMsg()
        {
            lock (link)
            {
                adapter.ClearReceive();
            }
        }

        /// <summary>Sends one raw frame.</summary>
        public bool NormalSend(UcanChannel channel, uint id, byte[] data, bool extended)
        {
            lock (link)
            {
                return adapter.Send(channel, new UcanFrame { Id = id, Extended = extended, Data = data });
            }
        }

        /// <summary>The data of the next frame received on id, or null when none comes in time.</summary>
        public byte[] NormalRecive(UcanChannel channel, uint id)
        {
            lock (link)
            {
                return Receive(channel, id, FrameTimeout);
            }
        }

        /// <summary>
        /// Sends a request (hex) with ISO 15765-2 on reqId and, when wait is true, puts the answer
        /// from resId in hexResponse, waiting again while the ECU answers 7F xx 78.
        /// </summary>
        public bool SendHexLinkStr(UcanChannel channel, uint reqId, string hexRequest, uint resId, out string hexResponse, bool wait)
        {
            byte[] request = Enumerable.Range(0, hexRequest.Length / 2).Select(i => Convert.ToByte(hexRequest.Substring(i * 2, 2), 16)).ToArray();
            hexResponse = "";
            lock (link)
            {
                if (!SendTp(channel, reqId, resId, request))
                {
                    return false;
                }
                for (int timeout = P2Timeout; wait; timeout = P2StarTimeout)
                {
                    byte[] response = ReceiveTp(channel, reqId, resId, timeout);
                    if (response == null)
                    {
                        return false;
                    }
                    if (response.Length != 3 || response[0] != 0x7F || response[2] != 0x78)
                    {
                        hexResponse = BitConverter.ToString(response).Replace("-", "");
                        break;
                    }
                }
                return true;
            }
        }

        private bool SendFrame(UcanChannel channel, uint id, IEnumerable<byte> data)
        {
            byte[] frame = data.Concat(Enumerable.Repeat(Padding, 8)).Take(8).ToArray();
            return adapter.Send(channel, new UcanFrame { Id = id, Data = frame });
        }

        private byte[] Receive(UcanChannel channel, uint id, int timeout)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            for (UcanFrame frame; (frame = adapter.Receive(channel, (int)Math.Max(0, (end - DateTime.Now).TotalMilliseconds))) != null;)
            {
                if (frame.Id == id)
                {
                    return frame.Data;
                }
            }
            return null;
        }

        // Single frame, or first frame and then consecutive frames as the receiver's flow control allows.
        private bool SendTp(UcanChannel channel, uint reqId, uint resId, byte[] msg)
        {
            if (msg.Length <= 7)
            {
                return SendFrame(channel, reqId, new[] { (byte)msg.Length }.Concat(msg));
            }
            if (!SendFrame(channel, reqId, new[] { (byte)(0x10 | msg.Length >> 8), (byte)msg.Length }.Concat(msg.Take(6))))
            {
                return false;
            }
            int pos = 6, sn = 1;
            while (pos < msg.Length)
            {
                byte[] fc = Receive(channel, resId, FrameTimeout);
                if (fc == null || fc[0] >> 4 != 3 || fc[0] > 0x31)
                {
                    return false;   // no flow control, or overflow
                }
                if (fc[0] == 0x31)
                {
                    continue;       // wait for the next flow control
                }
                int blockSize = fc[1], stMin = fc[2] <= 0x7F ? fc[2] : 1;
                for (int n = 0; pos < msg.Length && (blockSize == 0 || n < blockSize); n++, pos += 7, sn = (sn + 1) & 0xF)
                {
                    if (stMin > 0)
                    {
                        Thread.Sleep(stMin);
                    }
                    if (!SendFrame(channel, reqId, new[] { (byte)(0x20 | sn) }.Concat(msg.Skip(pos).Take(7))))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        // Single frame, or first frame answered with flow control and then the consecutive frames.
        private byte[] ReceiveTp(UcanChannel channel, uint reqId, uint resId, int timeout)
        {
            byte[] frame = Receive(channel, resId, timeout);
            if (frame == null || frame[0] >> 4 > 1)
            {
                return null;
            }
            if (frame[0] >> 4 == 0)
            {
                return frame.Skip(1).Take(frame[0]).ToArray();
            }
            int length = (frame[0] & 0xF) << 8 | frame[1];
            List<byte> msg = new List<byte>(frame.Skip(2));
            SendFrame(channel, reqId, new byte[] { 0x30, 0, 0 });
            for (int sn = 1; msg.Count < length; sn = (sn + 1) & 0xF)
            {
                frame = Receive(channel, resId, FrameTimeout);
                if (frame == null || frame[0] != (0x20 | sn))
                {
                    return null;
                }
                msg.AddRange(frame.Skip(1));
            }
            return msg.Take(length).ToArray();
        }
    }
}
