/*
 * Declares the contract for a configuration provider of categories: look up one by Guid, list all,
 * insert, update and delete, plus a Dispose that each concrete provider must implement.
 */
using System;
using System.Configuration.Provider;
using System.Collections.Generic;
using ELRITEC.Core;

namespace ELRITEC.Core.Base
{
    /// <summary>
    /// Category Provider Base
    /// </summary>
    public abstract class CategoryProviderBase : ProviderBase, IDisposable
    {
        public abstract ICategory Select(Guid id);
        public abstract List<ICategory> GetAll();
        public abstract void Insert(ICategory category);
        public abstract void Update(ICategory category);
        public abstract void Delete(ICategory category);
        public abstract void Dispose();
    }
}
