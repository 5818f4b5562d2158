/*
 * Load reads SerialConfig.xml into root. Each read then takes the child element named like its
 * eParam member, for example <ComBand>, so Load must run first.
 */
using System;
using System.IO;
using System.Xml.Linq;

namespace TBOX_OBD_Tool
{
    public enum eParam
    {
        ComBand,
        LogSwitch,
        LogHex,
        UpdObj
    }

    /// <summary>
    /// The serial tab's settings, read from SerialConfig.xml beside the program.
    /// </summary>
    public class XmlSave
    {
        private static readonly XmlSave instance = new XmlSave();
        public static XmlSave GetInstance()
        {
            return instance;
        }

        private XElement root;

        public void Load()
        {
            root = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SerialConfig.xml"));
        }

        public string ParamReadStr(eParam param)
        {
            return (string)root.Element(param.ToString());
        }

        public bool ParamReadBool(eParam param)
        {
            // The element's text must be true, false, 1 or 0. A missing element makes this cast
            // throw, while ParamReadStr returns null for one.
            return (bool)root.Element(param.ToString());
        }
    }
}
