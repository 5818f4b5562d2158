// Stand-in: the TBox's UDS services (ISO 14229) for a firmware download, shared by the TBox on the
// CAN bus (CanTBox) and the one on the serial line (stubs/SerialTBox). It keeps the bytes it
// receives and reports each download with one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TBoxEthernetPro.USBCANLib
{
    public class TBoxUds
    {
        public TextWriter Report = Console.Out;
        public readonly List<byte> Image = new List<byte>();
        private uint address, length;
        private int counter = -1;        // the next block counter, -1 outside a download
        private bool downloaded;
        private string crc = "-", updObject = "-";

        /// <summary>The answers to one request, in order; none for a suppressed positive answer.</summary>
        public List<byte[]> Handle(byte[] req)
        {
            List<byte[]> answers = new List<byte[]>();
            byte sid = req[0];
            switch (sid)
            {
                case 0x10:
                    // The stub answers with only the service ID plus 0x40 and the session, and
                    // always answers. ISO 14229 also puts the session's P2 and P2* timings after
                    // the session, and for 0x10 and 0x11 a subfunction with bit 7 set suppresses
                    // the positive answer, which this stub ignores.
                    answers.Add(new byte[] { 0x50, req[1] });
                    break;
                case 0x11:
                    answers.Add(new byte[] { 0x51, req[1] });
                    if (downloaded)
                    {
                        Report.WriteLine("TBox download: address 0x{0:X8}, {1} bytes, CRC {2}, object {3}", address, Image.Count, crc, updObject);
                        downloaded = false;
                    }
                    break;
                case 0x3E:
                    if ((req[1] & 0x80) == 0)
                    {
                        answers.Add(new byte[] { 0x7E, req[1] });
                    }
                    break;
                case 0x31:
                    // Erase (FF00, with the object) and check (0202, with the CRC) take a while.
                    answers.Add(new byte[] { 0x7F, 0x31, 0x78 });
                    string routine = BitConverter.ToString(req, 2, 2).Replace("-", "");
                    string arguments = BitConverter.ToString(req, 4).Replace("-", "");
                    if (routine == "FF00")
                    {
                        updObject = arguments;
                    }
                    else if (routine == "0202")
                    {
                        crc = arguments;
                    }
                    answers.Add(new byte[] { 0x71, req[1], req[2], req[3] });
                    break;
                case 0x34:
                    address = BigEndian(req, 3);
                    length = BigEndian(req, 7);
                    Image.Clear();
                    counter = 1;
                    downloaded = true;
                    answers.Add(new byte[] { 0x74, 0x20, 0x0F, 0xFF });
                    break;
                case 0x36:
                    if (counter < 0)
                    {
                        answers.Add(new byte[] { 0x7F, sid, 0x24 });
                    }
                    else if (req[1] != (byte)counter)
                    {
                        answers.Add(new byte[] { 0x7F, sid, 0x73 });
                    }
                    else
                    {
                        Image.AddRange(req.Skip(2));
                        counter++;
                        answers.Add(new byte[] { 0x76, req[1] });
                    }
                    break;
                case 0x37:
                    if (counter < 0 || Image.Count != length)
                    {
                        answers.Add(new byte[] { 0x7F, sid, 0x24 });
                    }
                    else
                    {
                        counter = -1;
                        answers.Add(new byte[] { 0x77 });
                    }
                    break;
                default:
                    answers.Add(new byte[] { 0x7F, sid, 0x11 });
                    break;
            }
            return answers;
        }

        private static uint BigEndian(byte[] b, int at)
        {
            return (uint)(b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]);
        }
    }
}
