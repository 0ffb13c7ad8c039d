/*
 * Stores message-run records in LiteDB and, when listing them, adds a delivery summary drawn from
 * the detail collection. Filter pages the runs by AccountId and Status. It then fetches, in one
 * query, every detail whose HistoryId is among the page's run ids and groups those details back
 * onto their run. Each returned run is a new SendMessageHistory built from the stored one, with
 * MessageStatus set to the sent count over the total details. The other methods are plain reads
 * and writes on the run collection through GetDatabase().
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
    public class SendMessageHistoryLitedbDataProvider : BaseDataProvidercs<SendMessageHistory>, ISendMessageHistoryDataProvider
    {
        public override string CollectionName => CollectionNames.SendMessageHistory;
        public void Delete(ObjectId Id)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<SendMessageHistory>(CollectionName);
                _collection.Delete(Id);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Only each item's Id is used; the ids are gathered into one $in on _id so that the whole
        /// set is deleted in one call.
        /// </summary>
        public void DeleteMany(IEnumerable<SendMessageHistory> items)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<SendMessageHistory>(CollectionName);
                var values = items.Select(obj => new BsonValue(obj.Id)).ToArray();
                var condition = Query.In("_id", new BsonArray(values));
                _collection.DeleteMany(condition);
            }
            catch
            {
                throw;
            }
        }
        public IEnumerable<SendMessageHistory> Filter(SendMessageHistoryFilter filter)
        {
            try
            {
                IEnumerable<SendMessageHistory> histories = null;
                var database = GetDatabase();
                var _collection = database.GetCollection<SendMessageHistory>(CollectionName);
                // Both collections come from the same GetDatabase() result, so the detail lookup
                // below reads the same database as the runs.
                var _collectionDetail = database.GetCollection<SendMessageHistoryDetail>(CollectionNames.SendMessageHistoryDetail);

                var list = new List<BsonExpression>();

                // AccountId is compared as its ToString text, so the stored field must hold that
                // same string to match.
                if (filter.AccountId != null)
                {
                    list.Add(Query.EQ("AccountId", filter.AccountId.ToString()));
                }
                // A null or empty Status adds no condition.
                if (!string.IsNullOrEmpty(filter.Status))
                {
                    list.Add(Query.EQ("Status", filter.Status));
                }

                BsonExpression query = null;
                // Conditions are ANDed when there are several, used alone when there is one, and
                // with none every run matches.
                if (list.Count > 1)
                {
                    query = Query.And(list.ToArray());
                }
                else if (list.Count == 1)
                {
                    query = list[0];
                }
                int skip = 0;
                int limit = 0;
                // PageIndex counts from 1: PageSize 10 and PageIndex 2 give skip 10 and limit 10.
                // A zero or negative value in either turns paging off.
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

                if (query != null)
                {
                    histories = _collection.Find(query,
                        skip: skip, limit: limit).ToList();
                }
                else
                {
                    histories = _collection.Find(Query.All(), skip: skip, limit: limit).ToList();
                }

                // The detail query runs only for a non-empty page; an empty page comes back as the
                // empty list produced by ToList.
                if (histories != null && histories.Any())
                {
                    // Run ids are turned into strings to match the string HistoryId on details,
                    // and the join keys use the same form. A run with 3 details, 2 of them Sent,
                    // gets a MessageStatus ending in 2/3, and a run with no details gets 0/0.
                    return histories.GroupJoin(_collectionDetail.Find(
                  Query.In("HistoryId", new BsonArray(histories.Select(l => new BsonValue(l.Id.ToString())))), 0, int.MaxValue),
                res => res.Id.ToString(),
                      detail => detail.HistoryId,
                      (r, details) => new SendMessageHistory(r)
                      {
                          MessageStatus = "Thành công: " + details.Where(x => x.SendStatus == SendMessageStatus.Sent).Count().ToString() + "/" +
                                              details.Count().ToString()
                      }).ToList();
                }
                return histories;


            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Looks the run up by _id; LiteDB returns null when none matches.
        /// </summary>
        public SendMessageHistory FindById(ObjectId Id)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<SendMessageHistory>(CollectionName);
                return _collection.FindById(Id);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Loads every run without paging and without the MessageStatus summary that Filter adds.
        /// </summary>
        public IEnumerable<SendMessageHistory> GetAll()
        {
            try
            {
                var _collection = GetDatabase().GetCollection<SendMessageHistory>(CollectionName);
                return _collection.FindAll().ToList();
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the instance passed in, after it has been stored.
        /// </summary>
        public SendMessageHistory Insert(SendMessageHistory requset)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<SendMessageHistory>(CollectionName);
                _collection.Insert(requset);
                return requset;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Stores the whole sequence through one LiteDB insert call.
        /// </summary>
        public void Insert(IEnumerable<SendMessageHistory> requset)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<SendMessageHistory>(CollectionName);
                _collection.Insert(requset);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Finds the stored run by the Id of requset and replaces it.
        /// </summary>
        public void Update(SendMessageHistory requset)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<SendMessageHistory>(CollectionName);
                _collection.Update(requset);
            }
            catch
            {
                throw;
            }
        }
    }
}
