/*
 * Part of the contact-group provider holding its bulk delete and full listing; each call opens the
 * shared database and the collection named by CollectionName.
 */
using DataAccess.Filters;
using DataAccess.Interfaces;
using LiteDB;
using Share;
using System;
using System.Collections.Generic;
using System.Linq;
using Top.Facebook.Data.Base;

namespace DataAccess.LitedbDataProviders
{
    public partial class ZaloContactGroupLitedbDataProvider : BaseDataProvidercs<ZaloContactGroup>, IZaloContactGroupDataProvider
    {
        public void DeleteMany(IEnumerable<ZaloContactGroup> items)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloContactGroup>(CollectionName);

                // Each group Id is wrapped as a BsonValue, and every document whose _id is in that
                // set goes in one DeleteMany call.
                var ids = items.Select(obj => new BsonValue(obj.Id)).ToArray();
                var condition = Query.In("_id", new BsonArray(ids));

                _collection.DeleteMany(condition);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public IEnumerable<ZaloContactGroup> GetAll()
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloContactGroup>(CollectionName);
                // ToList reads all documents before returning, so callers get a filled list rather
                // than a lazy cursor.
                return _collection.FindAll().ToList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }//end class
}//end namespace
