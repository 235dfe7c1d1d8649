/*
 * Extends the business object with a site permission flag, enable flag, parent Guid and slug.
 */
using System;

namespace ELRITEC.Core
{
    public interface ICategory : IBussinessObj, IDisposable
    {
        bool AllowSites { get; set; }

        bool Enable { get; set; }

        Guid ParentId { get; set; }

        string Slug { get; set; }
    }
}
