/*
 * Runs a UDS flash sequence on a background thread: session, erase, request download, one transfer
 * per block of update.bin, transfer exit and reset. Each Step frames a request, sends it through
 * ComMode and blocks in Answer until a valid frame shows up in rxBuf. Only RxComAdd fills rxBuf,
 * and Answer drains it. Progress, TX/RX lines and the result go out through fwUpdStaEvent from the
 * worker thread. The worker reads startAddr, blockSize and updObj, so set them before Start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace TBOX_OBD_Tool
{
    /// <summary>
    /// Firmware upgrade over the serial port. Each request and answer is a frame: 5A A5, the payload
    /// length (2 bytes, high first), the payload (UDS), the low byte of the payload's sum. Bytes
    /// outside frames are the device's own text output and are skipped. The image is update.bin in
    /// the current directory.
    /// </summary>
    public class FwUpd
    {
        private static readonly FwUpd instance = new FwUpd();
        public static FwUpd GetInstance()
        {
            return instance;
        }

        public class FwUpdStaEventArgs : EventArgs
        {
            public string text;
            public int updProgess;   // 0..100, or 0xff for a log line
            public bool finish;
        }

        public event EventHandler<FwUpdStaEventArgs> fwUpdStaEvent;

        private const int AnswerTimeout = 3000;
        private const string Success = "Upgrade successful", Cancelled = "User cancels upgrade";
        private readonly List<byte> rxBuf = new List<byte>();
        private int startAddr, blockSize;
        private byte updObj;
        private volatile bool stop;

        public void FwUpdInit()
        {
            lock (rxBuf)
            {
                rxBuf.Clear();
            }
            stop = false;
        }

        public void SetStartAddr(int addr)
        {
            startAddr = addr;
        }

        public void SetBlockSize(int size)
        {
            blockSize = size;
        }

        /// <summary>0 BOOT, 1 APP.</summary>
        public void SetUpdObj(int obj)
        {
            updObj = (byte)obj;
        }

        public void Start()
        {
            // Clearing first drops bytes and a stop request left over from an earlier run.
            FwUpdInit();
            new Thread(Upgrade) { IsBackground = true }.Start();
        }

        /// <summary>Asks the upgrade to stop before its next request.</summary>
        public void Stop()
        {
            // This is checked only when the next Step begins, so a Step already waiting for an
            // answer runs until it gets one or times out.
            stop = true;
        }

        public void RxComAdd(byte[] data)
        {
            lock (rxBuf)
            {
                rxBuf.AddRange(data);
                // Wakes Answer if it is blocked in Monitor.Wait on this list.
                Monitor.PulseAll(rxBuf);
            }
        }

        private void Upgrade()
        {
            string result = Success;
            try
            {
                byte[] image = File.ReadAllBytes(Path.Combine(Environment.CurrentDirectory, "update.bin"));
                Step("Enter programming session", 1, 0x10, 0x02);
                // Routine control start on routine FF00, with updObj as its one parameter byte.
                Step("Erase", 3, 0x31, 0x01, 0xFF, 0x00, updObj);
                Step("Request download", 5, new byte[] { 0x34, 0x00, 0x44 }.Concat(BigEndian(startAddr)).Concat(BigEndian(image.Length)).ToArray());
                byte counter = 1;
                // counter is a byte, so the block number after 0xFF wraps to 0x00.
                for (int pos = 0; pos < image.Length; pos += blockSize, counter++)
                {
                    byte[] block = image.Skip(pos).Take(blockSize).ToArray();
                    // Progress runs from 5 to 95 by bytes sent. With 1000 bytes and blockSize 400,
                    // the blocks end at 400, 800 and 1000, giving 41, 77 and 95.
                    Step("Transfer data", 5 + (pos + block.Length) * 90 / image.Length, new byte[] { 0x36, counter }.Concat(block).ToArray());
                }
                Step("Transfer exit", 97, 0x37);
                Step("ECU reset", 100, 0x11, 0x01);
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            // On failure the text is the exception's message, such as Cancelled or a refused step,
            // and progress drops to 0.
            Report(result, result == Success ? 100 : 0, true);
        }

        // Sends one request and reports progress on its positive answer; throws with the reason when
        // it is cancelled or not answered positively.
        private void Step(string name, int progress, params byte[] request)
        {
            if (stop)
            {
                throw new Exception(Cancelled);
            }
            Report("TX " + (request.Length > 16 ? Cmn.bytesToString(request.Take(2).ToArray()) + " ... (" + request.Length + " bytes)" : Cmn.bytesToString(request)), 0xff, false);
            // For 10 02 the frame is 5A A5 00 02 10 02 12, where the last byte is 0x10 + 0x02 kept
            // to one byte.
            ComMode.GetInstance().ComSend(new byte[] { 0x5A, 0xA5, (byte)(request.Length >> 8), (byte)request.Length }
                .Concat(request).Concat(new[] { (byte)request.Sum(b => b) }).ToArray());
            byte[] answer;
            // A 7F xx 78 answer (response pending) is logged and followed by another wait, each
            // with a fresh AnswerTimeout.
            do
            {
                answer = Answer(name);
                Report("RX " + Cmn.bytesToString(answer), 0xff, false);
            }
            while (answer.Length == 3 && answer[0] == 0x7F && answer[2] == 0x78);
            // A positive answer starts with the request's service ID plus 0x40, for example 0x74
            // for 0x34. Answer never returns an empty payload, so answer[0] exists.
            if (answer[0] != request[0] + 0x40)
            {
                throw new Exception(name + " refused: " + Cmn.bytesToString(answer));
            }
            Report(name, progress, false);
        }

        // The payload of the next valid frame from the device.
        private byte[] Answer(string name)
        {
            DateTime end = DateTime.Now.AddMilliseconds(AnswerTimeout);
            lock (rxBuf)
            {
                while (true)
                {
                    // i + 4 < Count keeps the header and length bytes inside the buffer. A 5A A5
                    // whose payload and checksum have not all arrived ends the scan until more
                    // bytes come.
                    for (int i = 0; i + 4 < rxBuf.Count; i++)
                    {
                        if (rxBuf[i] != 0x5A || rxBuf[i + 1] != 0xA5)
                        {
                            continue;
                        }
                        int length = rxBuf[i + 2] << 8 | rxBuf[i + 3];
                        if (rxBuf.Count < i + 5 + length)
                        {
                            break;
                        }
                        byte[] payload = rxBuf.GetRange(i + 4, length).ToArray();
                        // A candidate with zero length or a wrong checksum is passed over, and the
                        // scan goes on at the next byte.
                        if (length > 0 && (byte)payload.Sum(b => b) == rxBuf[i + 4 + length])
                        {
                            // The device's text and anything else before the frame is dropped
                            // along with the frame.
                            rxBuf.RemoveRange(0, i + 5 + length);
                            return payload;
                        }
                    }
                    int left = (int)(end - DateTime.Now).TotalMilliseconds;
                    // Monitor.Wait releases the lock so RxComAdd can append. The deadline is fixed
                    // on entry, so new bytes that hold no valid frame do not extend it.
                    if (left <= 0 || !Monitor.Wait(rxBuf, left))
                    {
                        throw new Exception(name + ": no answer");
                    }
                }
            }
        }

        private void Report(string text, int progress, bool finish)
        {
            fwUpdStaEvent?.Invoke(this, new FwUpdStaEventArgs { text = text, updProgess = progress, finish = finish });
        }

        private static byte[] BigEndian(int value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }
    }
}
