/*
 * Describes a disposable script with a name and numeric version.
 */
using System;

namespace ELRITEC.Core
{
    public  interface IScript : IDisposable
    {
        string Name { get; set; }

        double Version { get; set; }
    }
}
