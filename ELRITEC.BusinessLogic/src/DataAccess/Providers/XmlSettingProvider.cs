using System;
using System.Collections;
using System.IO;
using System.Xml.Linq;
using ELRITEC.Core.Base;
using ELRITEC.BusinessLogic.Helpers;

namespace ELRITEC.DataAccess.Providers
{
    /// <summary>
    /// Stores the settings as settings.xml in the storage location, one element a key
    /// </summary>
    public class XmlSettingProvider : SettingProviderBase
    {
        private static string FilePath
        {
            get { return ELRITECHelper.StorageLocationMapPath() + "settings.xml"; }
        }

        /// <summary>
        /// Values come back as strings; a missing file gives no settings
        /// </summary>
        public override Hashtable GetSettings()
        {
            Hashtable settings = new Hashtable();
            string file = FilePath;
            if (File.Exists(file))
            {
                foreach (XElement setting in XDocument.Load(file).Root.Elements())
                    settings[setting.Name.LocalName] = setting.Value;
            }
            return settings;
        }

        public override void SaveSettings(Hashtable settings)
        {
            XElement root = new XElement("settings");
            foreach (DictionaryEntry setting in settings)
                root.Add(new XElement(setting.Key.ToString(), setting.Value));
            root.Save(FilePath);
        }

        public override void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
