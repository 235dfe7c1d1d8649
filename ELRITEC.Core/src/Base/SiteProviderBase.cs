/*
 * Declares a provider for sites: lookup by Guid, full list, insert, update and delete, plus a
 * query returning the Guids of the categories linked to a given site.
 */
using System;
using System.Configuration.Provider;
using System.Collections.Generic;
using ELRITEC.Core;

namespace ELRITEC.Core.Base
{
    /// <summary>
    /// Site Provider Base
    /// </summary>
    public abstract class SiteProviderBase : ProviderBase, IDisposable
    {
        public abstract ISite Select(Guid id);
        public abstract List<ISite> GetAll();
        public abstract void Insert(ISite site);
        public abstract void Update(ISite site);
        public abstract void Delete(ISite site);
        public abstract List<Guid> GetCategoriesIDBySite(ISite site);
        public abstract void Dispose();
    }
}
