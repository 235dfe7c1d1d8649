/*
 * Reads all settings through ProxyProvider as one Hashtable and writes a whole table back. Callers
 * such as SetRootCategory change one key in the table from GetAll and pass that table to Save.
 */
using System;
using System.Data.SqlClient;
using System.Collections;
using ELRITEC.Core;
using ELRITEC.DataAccess;
using ELRITEC.DataAccess.Providers;

namespace ELRITEC.BusinessLogic.Helpers
{
    public class SettingHelper : IDisposable
    {
        /// <summary>
        /// GetAll Function
        /// </summary>
        /// <returns>System.Collections.Hashtable</returns>
        public Hashtable GetAll()
        {
            return ProxyProvider.GetSettings();
        }
        /// <summary>
        /// Save Action
        /// </summary>
        /// <param name="settings"></param>  
        public void Save(Hashtable settings)
        {
            ProxyProvider.SaveSettings(settings);
        }
        public void Dispose()
        {
            // Holds no resources, so Dispose only suppresses finalization, letting callers wrap
            // the helper in using blocks.
            GC.SuppressFinalize(this);
        }
    }
 } 
