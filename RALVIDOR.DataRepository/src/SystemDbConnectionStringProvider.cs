using RALVIDOR.DataModel.Interfaces;
using System;
using System.Configuration;

namespace RALVIDOR.DataRepository
{
    public class SystemDbConnectionStringProvider : ISystemDbConnectionStringProvider, IDisposable
    {
        #region ctor

        public SystemDbConnectionStringProvider()
        {
            // Read once at construction, so this instance never sees later configuration changes.
            // A missing "SELVIBEXDbSystemContext" entry makes the constructor throw.
            ConnectionString = ConfigurationManager.ConnectionStrings["SELVIBEXDbSystemContext"].ConnectionString;
        }

        #endregion

        /// <summary>
        /// Connection String from Configuration File
        /// </summary>
        public string ConnectionString
        {
            get; private set;
        }

        #region dispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~SystemDbConnectionStringProvider() => Dispose(false);

        protected virtual void Dispose(bool disposing) { }

        #endregion dispose
    }
}
