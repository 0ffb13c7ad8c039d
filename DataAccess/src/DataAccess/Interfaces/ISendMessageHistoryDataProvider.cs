/*
 * Contract for the send-history store: the base CRUD operations plus a query driven by
 * SendMessageHistoryFilter.
 */
using DataAccess.Filters;
using Share;
using System.Collections.Generic;
using Top.Facebook.Data.Base;

namespace DataAccess.Interfaces
{
    public interface ISendMessageHistoryDataProvider : IBaseDataProvider<SendMessageHistory>
    {
        IEnumerable<SendMessageHistory> Filter(SendMessageHistoryFilter filter);
    }
}
