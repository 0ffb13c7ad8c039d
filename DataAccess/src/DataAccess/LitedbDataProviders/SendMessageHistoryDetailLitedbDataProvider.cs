/*
 * Stores and queries the per-recipient send records of a message run in a LiteDB collection. Each
 * method opens the collection through GetDatabase() under the name from CollectionName. Records
 * link to their run through a string HistoryId, which DeleteBySendMessageHistory and Filter match
 * on. Filter ANDs whichever filter fields are set, writes the unpaged match count into
 * filter.TotalRows and then returns one page. Exceptions from LiteDB reach the caller unchanged.
 */
using DataAccess.Filters;
using DataAccess.Interfaces;
using LiteDB;
using System.Linq;
using Top.Facebook.Data.Base;
using System.Collections.Generic;
using Share;

namespace DataAccess.LitedbDataProviders
{
    public class SendMessageHistoryDetailLitedbDataProvider : BaseDataProvidercs<SendMessageHistoryDetail>, ISendMessageHistoryDetailDataProvider
    {
        /// <summary>
        /// Every method below resolves its collection from this name, so it decides where records
        /// are read and written.
        /// </summary>
        public override string CollectionName => CollectionNames.SendMessageHistoryDetail;
        public void Delete(ObjectId Id)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<SendMessageHistoryDetail>(CollectionName);
                _collection.Delete(Id);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Removes every record whose HistoryId equals the given string in one DeleteMany call;
        /// only the detail collection is touched, so the history document itself stays.
        /// </summary>
        public void DeleteBySendMessageHistory(string historyId)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<SendMessageHistoryDetail>(CollectionName);
                var condition = Query.EQ("HistoryId", historyId);
                _collection.DeleteMany(condition);
            }
            catch
            {
                throw;
            }
        }
        public void DeleteMany(IEnumerable<SendMessageHistoryDetail> items)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<SendMessageHistoryDetail>(CollectionName);
                // Only each item's Id is read, and the ids are gathered into one $in on _id so
                // that all listed records go in a single delete.
                var values = items.Select(obj => new BsonValue(obj.Id)).ToArray();
                var condition = Query.In("_id", new BsonArray(values));
                _collection.DeleteMany(condition);
            }
            catch
            {
                throw;
            }
        }
        public IEnumerable<SendMessageHistoryDetail> Filter(SendMessageHistoryDetailFilter filter)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<SendMessageHistoryDetail>(CollectionName);
                var list = new List<BsonExpression>();

                // AccountId is compared in its ToString form, so it only matches documents whose
                // AccountId field holds that same string.
                if (filter.AccountId != null)
                {
                    list.Add(Query.EQ("AccountId", filter.AccountId.ToString()));
                }

                // A null or empty string means no condition on that field, not a match on empty
                // text.
                if (!string.IsNullOrEmpty(filter.HistoryId))
                {
                    list.Add(Query.EQ("HistoryId", filter.HistoryId));
                }

                if (!string.IsNullOrEmpty(filter.SendStatus))
                {
                    list.Add(Query.EQ("SendStatus", filter.SendStatus));
                }
                if (!string.IsNullOrEmpty(filter.MessageStatus))
                {
                    list.Add(Query.EQ("MessageStatus", filter.MessageStatus));
                }
                // Two or more conditions are ANDed, one is used alone, and with none query stays
                // null so every record matches.
                BsonExpression query = null;
                if (list.Count > 1)
                {
                    query = Query.And(list.ToArray());
                }
                else if (list.Count == 1)
                {
                    query = list[0];
                }
                // The number of matches before paging, read back by callers after Filter.
                filter.TotalRows = query != null ? _collection.Count(query) : _collection.Count();
                int skip = 0;
                int limit = 0;
                // PageIndex counts from 1: PageSize 20 and PageIndex 3 give skip 40 and limit 20,
                // the 41st to 60th matches. If either value is zero or negative, paging is off and
                // all matches are returned.
                if (filter.PageSize > 0 && filter.PageIndex > 0)
                {
                    skip = filter.PageSize * (filter.PageIndex - 1);
                    limit = filter.PageSize;
                }
                else
                {
                    skip = 0;
                    limit = int.MaxValue;
                }

                // Both branches use the same skip and limit; Query.All is used when no condition
                // was set.
                if (query != null)
                {
                    return _collection.Find(query,
                        skip: skip,
                    limit: limit).ToList();
                }
                return _collection.Find(Query.All(), skip: skip,
                    limit: limit).ToList();
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Looks the record up by _id; LiteDB returns null when no record has that id.
        /// </summary>
        public SendMessageHistoryDetail FindById(ObjectId Id)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<SendMessageHistoryDetail>(CollectionName);
                return _collection.FindById(Id);
            }
            catch
            {
                throw;
            }
        }
        public IEnumerable<SendMessageHistoryDetail> GetAll()
        {
            throw new System.NotImplementedException();
        }

        public IEnumerable<SendMessageHistoryDetail> GetAll(ObjectId accId)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Returns the same instance it was given, after LiteDB has stored it.
        /// </summary>
        public SendMessageHistoryDetail Insert(SendMessageHistoryDetail requset)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<SendMessageHistoryDetail>(CollectionName);
                _collection.Insert(requset);
                return requset;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Stores every record of the sequence through one LiteDB insert call.
        /// </summary>
        public void Insert(IEnumerable<SendMessageHistoryDetail> requset)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<SendMessageHistoryDetail>(CollectionName);
                _collection.Insert(requset);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Replaces the stored record that has the same Id as requset.
        /// </summary>
        public void Update(SendMessageHistoryDetail requset)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<SendMessageHistoryDetail>(CollectionName);
                _collection.Update(requset);
            }
            catch
            {
                throw;
            }
        }
    }
}
