/*
 * Keeps Setting documents in the LiteDB collection named by CollectionNames.Setting. It reads them
 * all with GetAll, adds one with Insert and replaces one with Update, opening the collection
 * through GetDatabase() on each call.
 */
using DataAccess.Interfaces;
using LiteDB;
using Share;
using System;
using System.Linq;
using System.Collections.Generic;
using Top.Facebook.Data.Base;

namespace DataAccess.LitedbDataProviders
{
    public class SettingLitedbDataProvider : BaseDataProvidercs<Setting>, ISettingDataProvider
    {
        public override string CollectionName => CollectionNames.Setting;

        public void Delete(ObjectId Id)
        {
            throw new NotImplementedException();
        }

        public void DeleteMany(IEnumerable<Setting> items)
        {
            throw new NotImplementedException();
        }

        public Setting FindById(ObjectId Id)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Reads every stored setting into a list, so the whole result is loaded before the method
        /// returns.
        /// </summary>
        public IEnumerable<Setting> GetAll()
        {
            try
            {
                var _collection = GetDatabase().GetCollection<Setting>(CollectionName);
                return _collection.FindAll().ToList();
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the instance passed in, after LiteDB has stored it.
        /// </summary>
        public Setting Insert(Setting requset)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<Setting>(CollectionName);
                _collection.Insert(requset);
                return requset;
            }
            catch
            {
                throw;
            }
        }

        public void Insert(IEnumerable<Setting> requset)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Finds the stored document by the Id of requset and replaces it with requset.
        /// </summary>
        public void Update(Setting requset)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<Setting>(CollectionName);
                _collection.Update(requset);
            }
            catch
            {
                throw;
            }
        }
    }
}
