/*
 * Base for LiteDB providers: subclasses override CollectionName, and all open one shared database
 * file via GetDatabase.
 */
using DataAccess.Base;
using LiteDB;
using System;
using System.IO;
using Top.Facebook.Data.MapperHelpers;

namespace Top.Facebook.Data.Base
{
    public class BaseDataProvidercs<T>
    {
        public virtual string CollectionName { get; }

        public LiteDatabase GetDatabase()
        {
            // The first call from any provider creates the database and stores it in the static
            // slot; later calls reuse it.
            if (LiteDbExtentions.DB == null)
            {
                LiteDbExtentions.DB = new LiteDatabase(GetConnectionString());
            }

            return LiteDbExtentions.DB;
        }

        public string GetConnectionString()
        {
            string dbName = "datadb.db";

            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dbName);
        }
    }
}
