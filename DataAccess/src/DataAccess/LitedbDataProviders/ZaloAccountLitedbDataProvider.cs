/*
 * Persists ZaloAccount documents in LiteDB, opening the collection through GetDatabase() in each
 * method. Accounts are fetched by _id, by exact AccountName or all at once, and are added,
 * replaced or removed one at a time.
 */
using DataAccess.Interfaces;
using LiteDB;
using System.Linq;
using Top.Facebook.Data.Base;
using System.Collections.Generic;
using Share;

namespace DataAccess.LitedbDataProviders
{
    public class ZaloAccountLitedbDataProvider : BaseDataProvidercs<ZaloAccount>, IZaloAccountDataProvider
    {
        public override string CollectionName => CollectionNames.ZaloAccount;

        /// <summary>
        /// Removes the account whose _id equals Id.
        /// </summary>
        public void Delete(ObjectId Id)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloAccount>(CollectionName);
                _collection.Delete(Id);
            }
            catch
            {
                throw;
            }
        }

        public void DeleteMany(IEnumerable<ZaloAccount> items)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Returns the account with that _id, or null from LiteDB if there is none.
        /// </summary>
        public ZaloAccount FindById(ObjectId Id)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloAccount>(CollectionName);
                return _collection.FindById(Id);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Query.In with a single value acts as equality on AccountName, so FindOne returns the
        /// first account with exactly that name, or null if there is none.
        /// </summary>
        public ZaloAccount FindByName(string name)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloAccount>(CollectionName);
                var condition = Query.In("AccountName",  new BsonValue[] { name });

                return _collection.FindOne(condition);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Loads all accounts into a list before returning, without paging.
        /// </summary>
        public IEnumerable<ZaloAccount> GetAll()
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloAccount>(CollectionName);
                return _collection.FindAll().ToList();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the same instance it was given, after it has been stored.
        /// </summary>
        public ZaloAccount Insert(ZaloAccount requset)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloAccount>(CollectionName);
                _collection.Insert(requset);
                return requset;
            }
            catch
            {
                throw;
            }
        }

        public void Insert(IEnumerable<ZaloAccount> requset)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Finds the stored account by the Id of requset and replaces it.
        /// </summary>
        public void Update(ZaloAccount requset)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloAccount>(CollectionName);
                _collection.Update(requset);
            }
            catch
            {
                throw;
            }
        }
    }
}
