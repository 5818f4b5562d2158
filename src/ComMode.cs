/*
 * Opens one serial port at a time and passes every chunk read from it to comReceiveDataEvent,
 * which is raised on a background reader thread, not on the UI thread. Each DevOpen starts a
 * reader for the port it opened, and that reader runs until its port closes. ComSend writes on the
 * caller's thread to the current port.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Threading;

namespace TBOX_OBD_Tool
{
    public class SerialPortEventArgs : EventArgs
    {
        public byte[] receivedBytes;
    }

    public delegate void SerialPortEventHandler(object sender, SerialPortEventArgs e);

    /// <summary>
    /// The serial port of the serial tab. Mono never raises DataReceived, so a thread of its own
    /// reads the port and raises comReceiveDataEvent.
    /// </summary>
    public class ComMode
    {
        private static readonly ComMode instance = new ComMode();
        public static ComMode GetInstance()
        {
            return instance;
        }

        public event SerialPortEventHandler comReceiveDataEvent;
        private SerialPort port;

        public bool DevOpen(string portName, string baudRate)
        {
            try
            {
                // The 100 ms ReadTimeout makes Read return regularly, so the loop can recheck
                // IsOpen after a close. A bad port name, or a baud rate that is not a number, ends
                // in the catch and returns false.
                port = new SerialPort(portName, int.Parse(baudRate)) { ReadTimeout = 100 };
                port.Open();
            }
            catch (Exception)
            {
                return false;
            }
            // The reader keeps its own reference, so a later DevOpen that replaces port leaves
            // each thread on the port it started with.
            SerialPort opened = port;
            new Thread(() => ReadLoop(opened)) { IsBackground = true }.Start();
            return true;
        }

        public bool DevClose()
        {
            try
            {
                port?.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void ComSend(string data)
        {
            port.Write(data);
        }

        public void ComSend(byte[] data)
        {
            port.Write(data, 0, data.Length);
        }

        private void ReadLoop(SerialPort opened)
        {
            byte[] buffer = new byte[4096];
            try
            {
                while (opened.IsOpen)
                {
                    int n;
                    try
                    {
                        n = opened.Read(buffer, 0, buffer.Length);
                    }
                    catch (TimeoutException)
                    {
                        continue;
                    }
                    if (n > 0)
                    {
                        // Only the n bytes just read are copied out, because the next Read reuses
                        // buffer.
                        comReceiveDataEvent?.Invoke(this, new SerialPortEventArgs { receivedBytes = buffer.Take(n).ToArray() });
                    }
                }
            }
            catch (Exception)
            {
                // The port was closed under the read, or the device went away: the monitor thread
                // in mainForm closes the link.
            }
        }
    }
}
