/*
 * Shared shape for disposable business objects: a Guid Id plus readable and writable Name and
 * Description.
 */
using System;

namespace ELRITEC.Core
{
    public interface IBussinessObj : IDisposable
    {
        Guid Id
        {
            get;
            set;
        }

        string Name
        {
            get;
            set;
        }

        string Description
        {
            get;
            set;
        }
    }
}
