using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using ELRITEC.Core;
using ELRITEC.Core.Base;
using ELRITEC.BusinessLogic.Helpers;

namespace ELRITEC.DataAccess.Providers
{
    /// <summary>
    /// Stores each site as Sites/&lt;id&gt;.xml in the storage location, with a CategoryId element
    /// for each of its categories
    /// </summary>
    public class XmlSiteProvider : SiteProviderBase
    {
        #region Private Fields

        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(Site), IgnoreCategories());

        #endregion

        /// <summary>
        /// Categories is a list of interfaces, which XmlSerializer can't write; their ids are kept instead
        /// </summary>
        private static XmlAttributeOverrides IgnoreCategories()
        {
            XmlAttributeOverrides overrides = new XmlAttributeOverrides();
            overrides.Add(typeof(Site), "Categories", new XmlAttributes { XmlIgnore = true });
            return overrides;
        }

        /// <summary>
        /// Sites/ in the storage location, created when missing
        /// </summary>
        private static string Folder
        {
            get { return Directory.CreateDirectory(ELRITECHelper.StorageLocationMapPath() + "Sites/").FullName; }
        }

        private static string FilePath(Guid id)
        {
            return Path.Combine(Folder, id.ToString() + ".xml");
        }

        /// <summary>
        /// Throws ELRITECException with ErrType.NotFoundSite for an unknown id
        /// </summary>
        private static XDocument Read(Guid id)
        {
            string file = FilePath(id);
            if (!File.Exists(file))
                throw new ELRITECException(SeverityLevel.Error, LogLevel.Normal, "Not found a site", ErrType.NotFoundSite);

            return XDocument.Load(file);
        }

        /// <summary>
        /// The site comes with an empty Categories list; GetCategoriesIDBySite gives their ids
        /// </summary>
        public override ISite Select(Guid id)
        {
            using (XmlReader reader = Read(id).CreateReader())
            {
                return (Site)_serializer.Deserialize(reader);
            }
        }

        public override List<ISite> GetAll()
        {
            return Directory.GetFiles(Folder, "*.xml").Select(f => Select(new Guid(Path.GetFileNameWithoutExtension(f)))).ToList();
        }

        public override void Insert(ISite site)
        {
            XDocument document = new XDocument();
            using (XmlWriter writer = document.CreateWriter())
            {
                _serializer.Serialize(writer, site);
            }
            foreach (ICategory category in site.Categories)
                document.Root.Add(new XElement("CategoryId", category.Id));
            document.Save(FilePath(site.Id));
        }

        public override void Update(ISite site)
        {
            Insert(site);
        }

        public override void Delete(ISite site)
        {
            File.Delete(FilePath(site.Id));
        }

        public override List<Guid> GetCategoriesIDBySite(ISite site)
        {
            return Read(site.Id).Root.Elements("CategoryId").Select(e => new Guid(e.Value)).ToList();
        }

        public override void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
