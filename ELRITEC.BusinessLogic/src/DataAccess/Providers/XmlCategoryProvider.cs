/*
 * Keeps categories as one XML file each, named by the category id, in a Categories folder under
 * the storage location, and reads and writes them with one shared serializer. Select loads one
 * file and throws a not-found ELRITECException when there is none. GetAll lists the folder and
 * loads each file through Select. Insert and Update both overwrite the file for the id, and Delete
 * removes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ELRITEC.Core;
using ELRITEC.Core.Base;
using ELRITEC.BusinessLogic.Helpers;

namespace ELRITEC.DataAccess.Providers
{
    /// <summary>
    /// Stores each category as Categories/&lt;id&gt;.xml in the storage location
    /// </summary>
    public class XmlCategoryProvider : CategoryProviderBase
    {
        #region Private Fields

        /// <summary>
        /// Built once and shared by every instance. It reads and writes the concrete Category type,
        /// so Select must cast its result back.
        /// </summary>
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(Category));

        #endregion

        /// <summary>
        /// Categories/ in the storage location, created when missing
        /// </summary>
        private static string Folder
        {
            get { return Directory.CreateDirectory(ELRITECHelper.StorageLocationMapPath() + "Categories/").FullName; }
        }

        private static string FilePath(Guid id)
        {
            return Path.Combine(Folder, id.ToString() + ".xml");
        }

        /// <summary>
        /// Throws ELRITECException with ErrType.NotFoundCategory for an unknown id
        /// </summary>
        public override ICategory Select(Guid id)
        {
            string file = FilePath(id);
            if (!File.Exists(file))
                throw new ELRITECException(SeverityLevel.Error, LogLevel.Normal, "Not found a category", ErrType.NotFoundCategory);

            using (FileStream stream = File.OpenRead(file))
            {
                return (Category)_serializer.Deserialize(stream);
            }
        }

        public override List<ICategory> GetAll()
        {
            // The Guid constructor throws a FormatException on any .xml file whose name is not a
            // Guid, and that fails the whole list.
            return Directory.GetFiles(Folder, "*.xml").Select(f => Select(new Guid(Path.GetFileNameWithoutExtension(f)))).ToList();
        }

        public override void Insert(ICategory category)
        {
            // File.Create truncates an existing file, so an insert with a known id replaces that
            // category rather than failing; Update relies on this.
            using (FileStream stream = File.Create(FilePath(category.Id)))
            {
                _serializer.Serialize(stream, category);
            }
        }

        public override void Update(ICategory category)
        {
            Insert(category);
        }

        public override void Delete(ICategory category)
        {
            // File.Delete does nothing when the file is missing, so deleting an unknown category
            // raises no error.
            File.Delete(FilePath(category.Id));
        }

        public override void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
