// Stand-in: the TBox at the other end of the serial line. stubs/serial-tbox.sh runs it under socat,
// its standard input and output joined to a pty linked as /dev/ttyACM0. It answers requests framed as
// 5A A5, length (2 bytes, high first), payload, low byte of the payload's sum, with the same UDS
// services as the CAN stand-in, and writes a text line of its own for each request, as a device's
// console does. Each download's summary goes to standard error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TBoxEthernetPro.USBCANLib;

namespace SerialTBox
{
    internal static class Program
    {
        private static void Main()
        {
            TBoxUds uds = new TBoxUds { Report = Console.Error };
            Stream input = Console.OpenStandardInput(), output = Console.OpenStandardOutput();
            List<byte> rx = new List<byte>();
            byte[] buffer = new byte[8192];
            for (int n; (n = input.Read(buffer, 0, buffer.Length)) > 0;)
            {
                rx.AddRange(buffer.Take(n));
                for (int start; (start = FindHeader(rx)) >= 0 && rx.Count >= start + 4;)
                {
                    int length = rx[start + 2] << 8 | rx[start + 3];
                    if (rx.Count < start + 5 + length)
                    {
                        break;
                    }
                    byte[] payload = rx.GetRange(start + 4, length).ToArray();
                    bool sumOk = (byte)payload.Sum(b => b) == rx[start + 4 + length];
                    rx.RemoveRange(0, start + 5 + length);
                    if (!sumOk || length == 0)
                    {
                        continue;
                    }
                    byte[] text = Encoding.ASCII.GetBytes("TBox: service " + payload[0].ToString("X2") + "\r\n");
                    output.Write(text, 0, text.Length);
                    foreach (byte[] answer in uds.Handle(payload))
                    {
                        byte[] frame = new byte[] { 0x5A, 0xA5, (byte)(answer.Length >> 8), (byte)answer.Length }
                            .Concat(answer).Concat(new[] { (byte)answer.Sum(b => b) }).ToArray();
                        output.Write(frame, 0, frame.Length);
                    }
                    output.Flush();
                }
            }
        }

        private static int FindHeader(List<byte> rx)
        {
            for (int i = 0; i + 1 < rx.Count; i++)
            {
                if (rx[i] == 0x5A && rx[i + 1] == 0xA5)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
