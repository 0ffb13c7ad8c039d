/*
 * Contract for the contact store; ZaloContactLitedbDataProvider implements it with filtering, bulk
 * removal by group and lookup by a list of groups.
 */
using DataAccess.Filters;
using LiteDB;
using Share;
using System.Collections.Generic;
using Top.Facebook.Data.Base;

namespace DataAccess.Interfaces
{
    public interface IZaloContactDataProvider : IBaseDataProvider<ZaloContact>
    {
        IEnumerable<ZaloContact> Filter(ZaloContactFilter filter);
        void DeleteByGroupId(ObjectId groupId);
        IEnumerable<ZaloContact> GetContactsByGroups(List<ZaloContactGroup> groups);


    }
}
