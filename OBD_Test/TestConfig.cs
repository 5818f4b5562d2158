using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CanTp;

namespace OBD_Test
{
    /// <summary>
    /// The CAN tab's settings and the state that mainForm shares with the test classes it runs by name.
    /// </summary>
    public class TestConfig
    {
        private static readonly TestConfig instance = new TestConfig();
        public static TestConfig GetInstance()
        {
            return instance;
        }

        // The fields kept in the settings file, one "name=value" line each.
        private static readonly string[] savedFields = { "Type", "CANbtl", "CANreqw", "CANreqg", "CANres", "APPPath" };
        private string path;

        public string Type;
        public string CANbtl;
        public string CANreqw;  // physical request ID (hex)
        public string CANreqg;  // functional request ID (hex)
        public string CANres;   // response ID (hex)
        public string APPPath;

        public bool isload;
        public bool result;
        public int select;
        public BasicTest bt;
        public CanTpWork canTpWork;
        public List<string> rdidids = new List<string>();
        public List<string> wdidids = new List<string>();

        // The application image as LoadAPP parsed it: start address (8 hex digits), byte count
        // (decimal), CRC, and the data in hex chunks of 4000 bytes.
        public string appBeginaddr;
        public string appCachelength;
        public uint appCrc;
        public List<string> appDetailValue = new List<string>();

        /// <summary>Reads the settings file; "" means TestConfig.ini beside the program.</summary>
        public void Load(string file)
        {
            path = file == "" ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestConfig.ini") : file;
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (eq > 0 && savedFields.Contains(line.Substring(0, eq)))
                {
                    GetType().GetField(line.Substring(0, eq)).SetValue(this, line.Substring(eq + 1));
                }
            }
        }

        /// <summary>Writes the settings back to the file they were loaded from.</summary>
        public void Save()
        {
            File.WriteAllLines(path, savedFields.Select(f => f + "=" + GetType().GetField(f).GetValue(this)));
        }
    }
}
