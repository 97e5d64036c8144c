/*
 * Keeps each setting as a child element of a Config root in an XML file under the user's
 * application-data folder. Getters reload the file on every access and cache nothing, and a
 * missing file or element reads as null.
 */
using System;
using System.IO;
using System.Xml.Linq;

namespace PPTChecker
{
    /// <summary>
    /// PPTService的设置文件（Config.xml，每项设置一个元素），每次读取都重新读文件，以便看到服务写入的值
    /// </summary>
    public class ConfigHelper
    {
        public static ConfigHelper Instance { get; } = new ConfigHelper();

        private const string RootElementName = "Config";

        public string ConfigFilePath { get; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Sytazo", "PPTService", "Config.xml");

        /// <summary>
        /// 暂不开启PPT功能项是否为开启状态
        /// </summary>
        public bool IsNeedStart
        {
            get => GetBool(nameof(IsNeedStart));
            set => SetValue(nameof(IsNeedStart), value.ToString());
        }

        public string OfficeVersion => GetValue(nameof(OfficeVersion));

        public bool IsVelsatecLinkConnected => GetBool(nameof(IsVelsatecLinkConnected));

        public bool IsWpsInstalled => GetBool(nameof(IsWpsInstalled));

        private bool GetBool(string name)
        {
            // A missing or unparsable value leaves false; bool parsing ignores case, so "True" and
            // "true" both give true.
            bool.TryParse(GetValue(name), out var value);
            return value;
        }

        private string GetValue(string name)
        {
            return File.Exists(ConfigFilePath) ? XDocument.Load(ConfigFilePath).Root?.Element(name)?.Value : null;
        }

        private void SetValue(string name, string value)
        {
            // A missing file starts from an empty Config root; SetElementValue adds or replaces
            // the element, and the folder is created before saving.
            var document = File.Exists(ConfigFilePath) ? XDocument.Load(ConfigFilePath) : new XDocument(new XElement(RootElementName));
            document.Root.SetElementValue(name, value);
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFilePath));
            document.Save(ConfigFilePath);
        }
    }
}
