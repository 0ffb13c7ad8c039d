/*
 * Stores contact groups in LiteDB and, when listing them, attaches a text summary of the message
 * runs that targeted each group. Filter pages the groups by AccountId and Name, then loads every
 * SendMessageHistory without a filter. It joins runs to groups where the run's GroupId equals the
 * group's Id as a string. The two Filter branches write different summaries: with a condition,
 * finished runs over all runs; without one, separate counts for finished, system-shutdown, running
 * and not-performed runs. The other methods read or write the group collection alone.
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
    public partial class ZaloContactGroupLitedbDataProvider : BaseDataProvidercs<ZaloContactGroup>, IZaloContactGroupDataProvider
    {
        /// <summary>
        /// Every method resolves the group collection from this name.
        /// </summary>
        public override string CollectionName => CollectionNames.ZaloContactGroup;

        /// <summary>
        /// Removes the group whose _id equals Id; runs in the history collection are left as they
        /// are.
        /// </summary>
        public void Delete(ObjectId Id)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloContactGroup>(CollectionName);
                _collection.Delete(Id);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Each returned group is a new ZaloContactGroup built from the stored one, so
        /// HistoryStatus is set only on the returned objects and not in the database.
        /// </summary>
        public IEnumerable<ZaloContactGroup> Filter(ZaloContactGroupFilter filter)
        {
            try
            {
                var database = GetDatabase();
                var _collection = database.GetCollection<ZaloContactGroup>(CollectionName);
                // Runs are read from their own collection in the same database so they can be
                // counted per group.
                var _collectionHistory = database.GetCollection<SendMessageHistory>(CollectionNames.SendMessageHistory);
                var list = new List<BsonExpression>();

                // AccountId is compared as its ToString text, so the stored field must hold that
                // string.
                if (filter.AccountId != null)
                {
                    list.Add(Query.EQ("AccountId", filter.AccountId.ToString()));
                }

                // Name is matched by equality, not as a substring; a null or empty Name adds no
                // condition.
                if (!string.IsNullOrEmpty(filter.Name))
                {
                    list.Add(Query.EQ("Name", filter.Name));
                }

                // Several conditions are ANDed, a single one is used alone, and with none every
                // group matches.
                BsonExpression query = null;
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
                // PageIndex counts from 1: PageSize 5 and PageIndex 1 give skip 0 and limit 5. A
                // zero or negative value in either returns every match.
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
                    // The page is loaded into a list first, then joined in memory against every
                    // run. A group with 4 runs, 3 of them Finished, gets a HistoryStatus ending in
                    // 3/4, and a group that no run points at gets 0/0.
                    return _collection.Find(query,
                        skip: skip, limit: limit)
                        .ToList()
                    .GroupJoin(_collectionHistory.FindAll(),
                    r=> r.Id.ToString(),
                        h => h.GroupId,
                        (r, g) => new ZaloContactGroup(r)
                        {
                            HistoryStatus = "Đã thực hiện: " + g.Where(x=>x.Status == SendMessageHistoryStatus.Finished).Count().ToString()+ "/" + g.Count().ToString()
                        }).ToList();

                }

                // With no condition, the same paging and join apply, but HistoryStatus joins four
                // labelled counts, one for each of the Finished, SystemShutdown, Running and
                // NotPerform statuses, with no total.
                return _collection.Find(Query.All(),
                    skip: skip, limit: limit)
                    .ToList()
                .GroupJoin(_collectionHistory.FindAll(),
                r => r.Id.ToString(),
                    h => h.GroupId,
                    (r, g) => new ZaloContactGroup(r)
                    {
                        HistoryStatus = "Đã thực hiện: " + g.Where(x => x.Status == SendMessageHistoryStatus.Finished).Count().ToString() + "Hệ thống tắt khi đang thực hiện: " + g.Where(x => x.Status == SendMessageHistoryStatus.SystemShutdown).Count().ToString()
                        + "Đang thực hiện: " + g.Where(x => x.Status == SendMessageHistoryStatus.Running).Count().ToString()
                        + "Chưa thực hiện: " + g.Where(x => x.Status == SendMessageHistoryStatus.NotPerform).Count().ToString()
                    }).ToList();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the group with that _id, or null from LiteDB if none exists.
        /// </summary>
        public ZaloContactGroup FindById(ObjectId Id)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloContactGroup>(CollectionName);
                return _collection.FindById(Id);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Query.In with one value acts as equality on Name, so FindOne returns the first group
        /// with exactly that name, or null.
        /// </summary>
        public ZaloContactGroup FindByName(string name)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloContactGroup>(CollectionName);
                var condition = Query.In("Name", new BsonValue[] { name });

                return _collection.FindOne(condition);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Each string in groupIds becomes one value of a single $in on the AccountId field. The
        /// method returns every group whose AccountId appears in the list, with no paging.
        /// </summary>
        public IEnumerable<ZaloContactGroup> GetByGroupIds(List<string> groupIds)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloContactGroup>(CollectionName);
                var values = groupIds.Select(obj => new BsonValue(obj)).ToArray();

                var condition = Query.In("AccountId", new BsonArray(values));
                return _collection.Find(condition, 0, int.MaxValue).ToList();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the same instance it was given, after it has been stored.
        /// </summary>
        public ZaloContactGroup Insert(ZaloContactGroup requset)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloContactGroup>(CollectionName);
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
        public void Insert(IEnumerable<ZaloContactGroup> requset)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloContactGroup>(CollectionName);
                _collection.Insert(requset);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Finds the stored group by the Id of requset and replaces it.
        /// </summary>
        public void Update(ZaloContactGroup requset)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloContactGroup>(CollectionName);
                _collection.Update(requset);
            }
            catch
            {
                throw;
            }
        }
    }
}
