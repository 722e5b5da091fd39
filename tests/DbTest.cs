using System;
using System.Data.Common;
using System.IO;
using Dot.StreamObject;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.Tests
{
    /// <summary>
    /// Each test on a fresh database built from db/ixlelin.sql in a temp folder that DataDirectory points at.
    /// </summary>
    public class DbTest : IDisposable
    {
        protected string Folder = Path.Combine(Path.GetTempPath(), "ixlelin-" + Guid.NewGuid().ToString("N"));

        public DbTest()
        {
            Directory.CreateDirectory(Folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", Folder);
            Sql(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ixlelin.sql")));
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// Runs SQL on the database outside the program; gives the first value of a query.
        /// </summary>
        protected object Sql(string cSql)
        {
            DbConnection objConnection = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection();
            objConnection.ConnectionString = "Data Source=" + Path.Combine(Folder, "ixlelin.db");
            objConnection.Open();
            try
            {
                DbCommand objCommand = objConnection.CreateCommand();
                objCommand.CommandText = cSql;
                return objCommand.ExecuteScalar();
            }
            finally
            {
                objConnection.Close();
            }
        }

        /// <summary>
        /// UID02207AM as the action joins it: a Writeable context of the app's DbName, the user, Initialize.
        /// </summary>
        protected UID02207AM Logic(string cLogonId)
        {
            StreamContext objTrans = new StreamContext(ZZGeneral.DbName());
            objTrans.Writeable = true;
            UID02207AM objLogic = new UID02207AM();
            objLogic.Trans = objTrans;
            objLogic.ZZLOGON_ID = cLogonId;
            objLogic.Initialize();
            return objLogic;
        }
    }
}
