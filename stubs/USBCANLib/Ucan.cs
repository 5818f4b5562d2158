// Stand-in for the USB-CAN adapter library (TBoxEthernetPro.USBCANLib), a device that can't be had
// here. One adapter, device 0; its channel A sits on a bus with the simulated TBox (CanTBox), which
// answers at once, inside Send.
using System.Collections.Generic;
using System.Threading;

namespace TBoxEthernetPro.USBCANLib.Common
{
    public enum UcanChannel
    {
        UcanChA
    }

    public enum UcanBaudrate
    {
        UcanBaud100KBit,
        UcanBaud250KBit,
        UcanBaud500KBit
    }

    public class UcanFrame
    {
        public uint Id;
        public bool Extended;   // 29-bit ID
        public byte[] Data;
    }

    public class UcanAdapter
    {
        private readonly Queue<UcanFrame> received = new Queue<UcanFrame>();
        private CanTBox tbox;
        private UcanBaudrate? baudrate;
        private uint? filter;

        public bool IsOpen
        {
            get { return tbox != null; }
        }

        public bool Open(int device)
        {
            if (device != 0)
            {
                return false;
            }
            tbox = new CanTBox();
            baudrate = null;
            return true;
        }

        public bool Init(UcanChannel channel, UcanBaudrate rate)
        {
            baudrate = rate;
            return IsOpen;
        }

        /// <summary>Acceptance filter: of the 11-bit frames, only those on id are received.</summary>
        public void SetFilter(UcanChannel channel, uint id)
        {
            filter = id;
        }

        /// <summary>False when the adapter is closed, or no node at its rate acknowledges.</summary>
        public bool Send(UcanChannel channel, UcanFrame frame)
        {
            if (!IsOpen || baudrate != CanTBox.Baudrate)
            {
                return false;
            }
            lock (received)
            {
                foreach (UcanFrame answer in tbox.OnFrame(frame))
                {
                    if (answer.Extended || filter == null || answer.Id == filter)
                    {
                        received.Enqueue(answer);
                    }
                }
                Monitor.PulseAll(received);
            }
            return true;
        }

        /// <summary>The next received frame, or null when none comes within timeout ms.</summary>
        public UcanFrame Receive(UcanChannel channel, int timeout)
        {
            lock (received)
            {
                if (received.Count == 0)
                {
                    Monitor.Wait(received, timeout);
                }
                return received.Count > 0 ? received.Dequeue() : null;
            }
        }

        public void ClearReceive()
        {
            lock (received)
            {
                received.Clear();
            }
        }

        public bool Close()
        {
            bool wasOpen = IsOpen;
            tbox = null;
            return wasOpen;
        }
    }
}
