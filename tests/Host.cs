using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ELRITEC.Tests
{
    /// <summary>
    /// Runs test code in a real ASP.NET application domain over a temporary copy of the example
    /// site's configuration and settings, inside a request, with a fresh storage folder each time
    /// </summary>
    public class Host : MarshalByRefObject
    {
        #region Private Fields

        private static readonly string _source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site");
        private static readonly string _site = Path.Combine(Path.GetTempPath(), "elritec-tests-" + Guid.NewGuid().ToString("N"));
        private static readonly Lazy<Host> _host = new Lazy<Host>(Create);

        #endregion

        private static Host Create()
        {
            Directory.CreateDirectory(Path.Combine(_site, "bin"));
            File.Copy(Path.Combine(_source, "web.config"), Path.Combine(_site, "web.config"));
            foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                File.Copy(dll, Path.Combine(_site, "bin", Path.GetFileName(dll)));
            return (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", _site);
        }

        /// <summary>
        /// Runs a captureless lambda in the site's domain; a failure comes back as an Exception
        /// with the original's text, since assertion exceptions don't cross domains
        /// </summary>
        public static void Run(Action action)
        {
            string storage = Path.Combine(_site, "App_Data");
            if (Directory.Exists(storage))
                Directory.Delete(storage, true);
            Directory.CreateDirectory(storage);
            File.Copy(Path.Combine(_source, "App_Data", "settings.xml"), Path.Combine(storage, "settings.xml"));
            _host.Value.Invoke(action);
        }

        public void Invoke(Action action)
        {
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("default.aspx", "", new StringWriter()));
            try
            {
                action();
            }
            catch (Exception e)
            {
                throw new Exception(e.ToString());
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
