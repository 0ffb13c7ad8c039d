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
    /// <summary>
    /// Stores contact groups in the ZaloContactGroups collection.
    /// </summary>
    public class ZaloContactGroupLitedbDataProvider : BaseDataProvidercs<ZaloContactGroup>, IZaloContactGroupDataProvider
    {
        public string CollectionName => CollectionNames.ZaloContactGroup;

        public void Delete(ObjectId Id)
        {
            try
            {
                var result = GetDatabase().GetCollection<ZaloContactGroup>(CollectionName);
                result.Delete(Id);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes by the Id of each passed group; no other field is read.
        /// </summary>
        public void DeleteMany(IEnumerable<ZaloContactGroup> Ids)
        {
            try
            {
                var result = GetDatabase().GetCollection<ZaloContactGroup>(CollectionName);

                var ids = Ids.Select(obj => new BsonValue(obj.Id)).ToArray();
                var condition = Query.In("_id", new BsonArray(ids));

                result.DeleteMany(condition);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Exact match on Name. If several groups share the name, only one is returned.
        /// </summary>
        public ZaloContactGroup FindByName(string name)
        {
            try
            {
                var result = GetDatabase().GetCollection<ZaloContactGroup>(CollectionName);
                return result.FindOne(Query.EQ("Name", name));
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public ZaloContactGroup FindById(ObjectId Id)
        {
            try
            {
                var result = GetDatabase().GetCollection<ZaloContactGroup>(CollectionName);
                return result.FindById(Id);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns groups matching every set criterion, with paging. Name is a substring match, and
        /// AccountId is compared as a string.
        /// </summary>
        public IEnumerable<ZaloContactGroup> Filter(ZaloContactGroupFilter filter)
        {
            try
            {
                var result = GetDatabase().GetCollection<ZaloContactGroup>(CollectionName);

                var conditions = new List<BsonExpression>();

                if (filter.AccountId != null)
                {
                    conditions.Add(Query.EQ("AccountId", filter.AccountId.ToString()));
                }


                if (!string.IsNullOrEmpty(filter.Name))
                {
                    conditions.Add(Query.Contains("Name", filter.Name));
                }

                // Two or more conditions are ANDed, one is used alone, and none falls back to
                // Query.All.
                BsonExpression expression = null;
                if (conditions.Count > 1)
                {
                    expression = Query.And(conditions.ToArray());
                }
                else if (conditions.Count == 1)
                {
                    expression = conditions[0];
                }

                int page = 0;
                int number = 0;

                // PageIndex is 1-based, so PageSize 10 and PageIndex 2 skip 10 and take 10. The -1
                // defaults return all groups.
                if (filter.PageSize > 0 && filter.PageIndex > 0)
                {
                    page = filter.PageSize * (filter.PageIndex - 1);
                    number = filter.PageSize;
                }
                else
                {
                    page = 0;
                    number = int.MaxValue;
                }

                if (expression != null)
                {
                    return result.Find(expression, page, number).ToList();
                }
                else
                {
                    return result.Find(Query.All(), page, number).ToList();
                }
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
                var result = GetDatabase().GetCollection<ZaloContactGroup>(CollectionName);
                return result.FindAll().ToList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The passed strings are compared with the stored AccountId string.
        /// </summary>
        public IEnumerable<ZaloContactGroup> GetByGroupIds(List<string> groupIds)
        {
            try
            {
                var result = GetDatabase().GetCollection<ZaloContactGroup>(CollectionName);

                var ids = groupIds.Select(obj => new BsonValue(obj)).ToArray();
                var condition = Query.In("AccountId", new BsonArray(ids));

                return result.Find(condition).ToList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the passed instance itself after the insert.
        /// </summary>
        public ZaloContactGroup Insert(ZaloContactGroup requset)
        {
            try
            {
                var result = GetDatabase().GetCollection<ZaloContactGroup>(CollectionName);

                result.Insert(requset);

                return requset;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void Insert(IEnumerable<ZaloContactGroup> requset)
        {
            try
            {
                var result = GetDatabase().GetCollection<ZaloContactGroup>(CollectionName);

                result.Insert(requset);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void Update(ZaloContactGroup requset)
        {
            try
            {
                var result = GetDatabase().GetCollection<ZaloContactGroup>(CollectionName);

                result.Update(requset);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }//end class
}//end namespace
