/*
 * Contract for the contact-group store: base CRUD plus lookup by name, a filtered query and a
 * fetch for several group ids at once.
 */
using DataAccess.Filters;
using LiteDB;
using Share;
using System.Collections.Generic;
using Top.Facebook.Data.Base;

namespace DataAccess.Interfaces
{
    public interface IZaloContactGroupDataProvider : IBaseDataProvider<ZaloContactGroup>
    {
        ZaloContactGroup FindByName(string name);
        IEnumerable<ZaloContactGroup> Filter(ZaloContactGroupFilter filter);
        IEnumerable<ZaloContactGroup> GetByGroupIds(List<string> groupIds);


    }
}
