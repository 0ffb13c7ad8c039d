/*
 * Stores and queries contacts in the shared LiteDB file. Each method opens the database through
 * GetDatabase and the contacts collection, runs one LiteDB operation and rethrows failures
 * unchanged. Filter turns ZaloContactFilter into conditions and paging, reads the contacts, then
 * joins them to the send details of the filter group's histories to rate and summarise each one.
 * whereCondition supplies the per-contact send-count rule Filter applies.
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
    public class ZaloContactLitedbDataProvider : BaseDataProvidercs<ZaloContact>, IZaloContactDataProvider
    {
        public override string CollectionName => CollectionNames.ZaloContact;

        public void Delete(ObjectId Id)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloContact>(CollectionName);
                _collection.Delete(Id);
            }
            catch (Exception ex)
            {
                // throw; rethrows the original exception with its stack intact; every method here
                // uses the same pattern.
                throw;
            }
        }

        public void DeleteByGroupId(ObjectId groupId)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloContact>(CollectionName);

                // GroupId is matched as the string form of the ObjectId, so contacts must store
                // GroupId as that string to be removed.
                var condition = Query.EQ("GroupId", groupId.ToString());

                _collection.DeleteMany(condition);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void DeleteMany(IEnumerable<ZaloContact> items)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloContact>(CollectionName);

                // Deletes by _id in one pass for every Id in items; a duplicate only repeats a
                // value in the set.
                var ids = items.Select(obj => new BsonValue(obj.Id)).ToArray();
                var condition = Query.In("_id", new BsonArray(ids));

                _collection.DeleteMany(condition);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Combines the optional criteria, reads one page of contacts, joins send details, drops
        /// contacts failing FilterStatus and returns copies carrying a summary.
        /// </summary>
        public IEnumerable<ZaloContact> Filter(ZaloContactFilter filter)
        {
            try
            {
                IEnumerable<ZaloContact> zaloContacts = null;
                var db = GetDatabase();
                var contactCollection = db.GetCollection<ZaloContact>(CollectionName);
                var historyDetailCollection = db.GetCollection<SendMessageHistoryDetail>(CollectionNames.SendMessageHistoryDetail);
                var historyCollection = db.GetCollection<SendMessageHistory>(CollectionNames.SendMessageHistory);

                var conditions = new List<BsonExpression>();

                // Accounts are matched by the ObjectId's string form; a null AccountId applies no
                // account restriction.
                if (filter.AccountId != null)
                {
                    conditions.Add(Query.EQ("AccountId", filter.AccountId.ToString()));
                }

                if (!string.IsNullOrEmpty(filter.Phone))
                {
                    // Substring match, so Phone "123" also finds a contact whose number is
                    // "0123456".
                    conditions.Add(Query.Contains("PhoneNumber", filter.Phone));
                }

                if (!string.IsNullOrEmpty(filter.GroupId))
                {
                    conditions.Add(Query.EQ("GroupId", filter.GroupId));
                }

                // An empty list is skipped like null; otherwise the number must equal one of these
                // exactly.
                if (filter.PhoneNumbers != null && filter.PhoneNumbers.Any())
                {
                    var phones = filter.PhoneNumbers.Select(obj => new BsonValue(obj)).ToArray();
                    var condition = Query.In("PhoneNumber", new BsonArray(phones));
                    conditions.Add(condition);
                }

                BsonExpression expression = null;
                // Several conditions are joined with And, one is used as is, none leaves
                // expression null and selects Query.All() below.
                if (conditions.Count > 1)
                {
                    expression = Query.And(conditions.ToArray());
                }
                else if (conditions.Count == 1)
                {
                    expression = conditions[0];
                }

                int skip = 0;
                int limit = 0;

                // Pages count from 1: PageSize 20, PageIndex 3 gives skip 40, limit 20; the -1
                // defaults or a zero read everything.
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

                List<SendMessageHistory> histories = new List<SendMessageHistory>();
                // Histories are loaded only when GroupId is not null, so an empty string still
                // runs the query; their Id strings select which details the join can see.
                if (filter.GroupId != null)
                {
                    histories = historyCollection.Find(Query.EQ("GroupId", filter.GroupId.ToString())).ToList();
                }

                if (expression != null)
                {
                    // Skip and limit apply here, before status filtering, so a page may return
                    // fewer than PageSize contacts.
                    zaloContacts = contactCollection.Find(expression, skip, limit).ToList(); 
                }
                else
                {
                    zaloContacts = contactCollection.Find(Query.All(), skip, limit).ToList();
                }

                // Contact Id strings join to detail ContactId; the summary counts details with
                // SendStatus Sent over all joined ones, so 2 sent of 3 ends in 2/3.
                return zaloContacts
                        .GroupJoin(historyDetailCollection.Find(Query.In("HistoryId", histories.Select(l => new BsonValue(l.Id.ToString())).ToArray())), r => r.Id.ToString(), h => h.ContactId, (r, g) => new { r, g })
                        .Where(g => whereCondition(g.g, filter.FilterStatus))
                        .Select(g => new ZaloContact(g.r) { StatusSumary = "Đã gửi: " + g.g.Where(x => x.SendStatus == SendMessageStatus.Sent).Count() + "/" + g.g.Count()
                        }).ToList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }//end method

        /// <summary>
        /// Cases 1 to 4 count joined details of any status, 5 and 6 count only MessageStatus
        /// SendError, and unknown values keep the contact like 0.
        /// </summary>
        private bool whereCondition(IEnumerable<SendMessageHistoryDetail> g, int statusFilter = 0)
        {
            switch (statusFilter)
            {
                case 0: // tất cả
                    return true;
                case 1: // có gửi
                    return g.Any();
                case 2: // chưa gửi
                    return !g.Any();
                case 3: // gửi 1 lần
                    return g.Count() == 1;
                case 4: //gửi nhiều lần
                    return g.Count() > 1;
                case 5: // gửi lỗi 1 lần
                    return g.Where(x => x.MessageStatus == SendMessageStatus.SendError).Count() == 1;
                case 6: // gửi lỗi nhiều lần
                    return g.Where(x => x.MessageStatus == SendMessageStatus.SendError).Count() > 1;
                default: return true;
            }
        }

        public ZaloContact FindById(ObjectId Id)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloContact>(CollectionName);
                // Looks up by _id; LiteDB's FindById gives null when nothing matches.
                return _collection.FindById(Id);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public IEnumerable<ZaloContact> GetAll()
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloContact>(CollectionName);
                return _collection.FindAll().ToList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public IEnumerable<ZaloContact> GetContactsByGroups(List<ZaloContactGroup> groups)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloContact>(CollectionName);

                // Matches contacts whose AccountId equals any group's AccountId, not the group's
                // Id; repeated accounts just repeat values in the set.
                var ids = groups.Select(obj => new BsonValue(obj.AccountId)).ToArray();
                var condition = Query.In("AccountId", new BsonArray(ids));

                return _collection.Find(condition).ToList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public ZaloContact Insert(ZaloContact requset)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloContact>(CollectionName);

                _collection.Insert(requset);

                // The same instance passed in is handed back after LiteDB writes it.
                return requset;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void Insert(IEnumerable<ZaloContact> requset)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloContact>(CollectionName);

                _collection.Insert(requset);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void Update(ZaloContact requset)
        {
            try
            {
                var _collection = GetDatabase().GetCollection<ZaloContact>(CollectionName);

                // Replaces the stored document matched by the contact's Id.
                _collection.Update(requset);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }//end class
}//end namespace
