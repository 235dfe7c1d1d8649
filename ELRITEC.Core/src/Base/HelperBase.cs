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
            // This new instance is overwritten by the provider result below, so TYPE needs a
            // parameterless constructor only to satisfy this line.
            TYPE item = new TYPE();

            // A fresh PTYPE is created on every call rather than using this instance, so any state
            // held by the current helper is not used.
            PTYPE provider = new PTYPE();
            item = provider.Select(id);

            return item;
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
            List<TYPE> allItems = default(List<TYPE>);
            PTYPE provider = new PTYPE();
            allItems = provider.GetAll();
            // OfType drops null entries, so for 5 items with one null and iTop 10 the result holds
            // 4.
            List<TYPE> items = (List<TYPE>)allItems.OfType<TYPE>().Select<TYPE, TYPE>((t) => t).Take<TYPE>(iTop).ToList();
            return items;
        }
    }
}
