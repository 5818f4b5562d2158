/*
 * Small helpers of the serial tab: saving bytes to a file in the working directory, reading a
 * number typed as hex or decimal, formatting bytes and numbers as hex, and turning an S-record
 * file into one flat image.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TBOX_OBD_Tool
{
    /// <summary>
    /// Helpers of the serial tab.
    /// </summary>
    public static class Cmn
    {
        public static void fileSaveCurDir(string fileName, byte[] data)
        {
            // Environment.CurrentDirectory is the process's working directory, not necessarily the
            // program's folder; an existing file of that name is replaced.
            File.WriteAllBytes(Path.Combine(Environment.CurrentDirectory, fileName), data);
        }

        /// <summary>"0x10000" is read as hex, "4096" as decimal.</summary>
        public static int StringToInt(string text)
        {
            text = text.Trim();
            // The prefix test ignores case, so "0X1F" gives 31.
            return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? Convert.ToInt32(text.Substring(2), 16) : int.Parse(text);
        }

        public static string IntToStringFromHex(int value)
        {
            return "0x" + value.ToString("X");
        }

        public static string bytesToString(byte[] data)
        {
            // Bytes 01 A2 FF come out as "01 A2 FF".
            return BitConverter.ToString(data).Replace('-', ' ');
        }

        /// <summary>
        /// Reads the data records (S1, S2, S3) of an S-record file: startAddr is the first record's
        /// address, buf the image from there, with gaps between records filled with 0xFF.
        /// </summary>
        public static void ParseS19(string path, ref uint startAddr, ref List<byte> buf)
        {
            bool first = true;
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Length < 4 || line[0] != 'S' || line[1] < '1' || line[1] > '3')
                {
                    continue;
                }
                // S1 carries 2 address bytes, S2 3 and S3 4.
                int addrBytes = line[1] - '0' + 1;
                // The count byte covers address, data and checksum: an S1 count of 0x13 leaves 19
                // - 2 - 1 = 16 data bytes; the checksum itself is not read.
                int dataBytes = Convert.ToInt32(line.Substring(2, 2), 16) - addrBytes - 1;
                uint addr = Convert.ToUInt32(line.Substring(4, addrBytes * 2), 16);
                if (first)
                {
                    startAddr = addr;
                    first = false;
                }
                int at = (int)(addr - startAddr);
                while (buf.Count < at)
                {
                    buf.Add(0xFF);
                }
                for (int i = 0; i < dataBytes; i++)
                {
                    byte b = Convert.ToByte(line.Substring(4 + addrBytes * 2 + i * 2, 2), 16);
                    // A record over bytes already placed overwrites them.
                    if (at + i < buf.Count)
                    {
                        buf[at + i] = b;
                    }
                    else
                    {
                        buf.Add(b);
                    }
                }
            }
        }
    }
}
