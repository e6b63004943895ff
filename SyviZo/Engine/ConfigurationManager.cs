/*
 * Keeps one shared Configuration, reached through the lazily created Instance, and moves it to and
 * from XML files with XmlSerializer. Save and Load use BaseDirectory plus ConfigName plus .xml, so
 * ConfigName must be set before either call. SaveAs and LoadFrom take an explicit path instead.
 * Load and LoadFrom replace the held object, so references taken earlier from Config or
 * AppSettings keep pointing at the old one.
 */
using SyviZo.Interface;
using System;
using System.Configuration;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SyviZo.Engine
{
    public class ConfigurationManager
    {
        private Configuration config = new Configuration();
        #region Singleton implementation
        private static ConfigurationManager instance = null;
        public static ConfigurationManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ConfigurationManager();
                }
                return instance;
            }
        }
        #endregion

        public Configuration Config { get { return config; } set { config = value; } }


        public void Save()
        {
            FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + configName + ".xml", FileMode.Create, FileAccess.Write);
            XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
            serializer.Serialize(fs, config);
            fs.Close();
        }

        public bool SaveAs(string fileName)
        {
            // Returns false without writing when the name has an extension other than xml; the
            // rule is in Save below.
            return Save(fileName, config);
        }
        public static bool Save(string fileName, Configuration config)
        {
            // A name with no dot gets .xml appended, and a name with a dot is accepted only if it
            // already ends in .xml, ignoring case. Example: backup becomes backup.xml, Backup.XML
            // is kept, and backup.txt returns false.
            if (fileName.IndexOf(".") < 0)
            {
                if (!fileName.EndsWith(".xml", StringComparison.InvariantCultureIgnoreCase)) fileName += ".xml";
            }
            else
            {
                if (!fileName.EndsWith(".xml", StringComparison.InvariantCultureIgnoreCase))
                {
                    return false;
                }
            }
           
            // FileMode.Create overwrites an existing file.
            FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
            serializer.Serialize(fs, config);
            fs.Close();
            return true;
        }

        private string configName = "PluginConfig";
        public string ConfigName { get { return configName; } set { configName = value; } }

        /// <summary>
        /// Each read goes through Instance, so the first read creates the manager, and every read
        /// returns the AppSettings of whichever Configuration is current at that moment.
        /// </summary>
        public static AppSettings AppSettings { get { return ConfigurationManager.Instance.config.AppSettings; } }

        public void Load()
        {
            // This path is under BaseDirectory, the same file that Save writes. A missing file is first written with
            // default settings, so the read below always finds one.
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + configName + ".xml"))
            {
                config = new Configuration();
                FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + configName + ".xml", FileMode.Create, FileAccess.Write);
                XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
                serializer.Serialize(fs, config);
                fs.Close();
            }
            FileStream fs1 = new FileStream(AppDomain.CurrentDomain.BaseDirectory + configName + ".xml", FileMode.Open, FileAccess.Read);
            XmlSerializer serializer1 = new XmlSerializer(typeof(Configuration));
            // The reader refuses DTDs and resolves no external resources while deserializing.
            XmlReader reader1 = XmlReader.Create(fs1, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
            config = (Configuration)serializer1.Deserialize(reader1);
            fs1.Close();
        }

        public void LoadFrom(string fileName)
        {
            // This suffix check is case-sensitive, so report.XML becomes report.XML.xml, and a
            // missing file makes the FileStream throw.
            if (!fileName.EndsWith(".xml")) fileName = fileName + ".xml";
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
            XmlReader reader = XmlReader.Create(fs, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
            config = (Configuration)serializer.Deserialize(reader);
            fs.Close();
        }
    }
}
