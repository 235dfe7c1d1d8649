/*
 * Declares a provider that reads all settings as one Hashtable and writes them back as one
 * Hashtable; subclasses implement Dispose.
 */
using System;
using System.Configuration.Provider;
using System.Collections;

namespace ELRITEC.Core.Base
{
    /// <summary>
    /// SettingProvider Provider base
    /// </summary>
    public abstract class SettingProviderBase : ProviderBase, IDisposable
    {
        public abstract Hashtable GetSettings();
        public abstract void SaveSettings(Hashtable settings);
        public abstract void Dispose();
    }
}
