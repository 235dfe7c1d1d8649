using System;
using System.Collections.Generic;
using System.Linq;

namespace ELRITEC.Core.Base
{
    /// <summary>
    /// Helper base
    /// </summary>
    public abstract class HelperBase<PTYPE, TYPE>
        where PTYPE : HelperBase<PTYPE, TYPE>, new()
        where TYPE : new()
    {

        /// <summary>
        /// Load a TYPE by id
        /// </summary>
        public TYPE Load(Guid id)
        {
            // A fresh PTYPE is created on every call rather than using this instance, so any state
            // held by the current helper is not used.
            PTYPE provider = new PTYPE();
            return provider.Select(id);
        }

        /// <summary>
        /// Select the TYPE
        /// </summary>
        public abstract TYPE Select(Guid id);

        /// <summary>
        /// Insert a TYPE
        /// </summary>
        public abstract void Insert(TYPE item);

        /// <summary>
        /// Update a TYPE
        /// </summary>
        public abstract void Update(TYPE item);

        /// <summary>
        /// Delete a TYPE
        /// </summary>
        public abstract void Delete(TYPE item);

        /// <summary>
        /// Get all TYPE
        /// </summary>
        public abstract List<TYPE> GetAll();

        /// <summary>
        /// Loads every item through GetAll and then keeps the first iTop in list order; a zero or
        /// negative iTop gives an empty list, and iTop beyond the count gives all items.
        /// </summary>
        public List<TYPE> GetTop(int iTop)
        {
            PTYPE provider = new PTYPE();
            // OfType drops null entries, so for 5 items with one null and iTop 10 the result holds
            // 4.
            return provider.GetAll().OfType<TYPE>().Take(iTop).ToList();
        }
    }
}
