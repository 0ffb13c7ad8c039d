/*
 * Contract for per-contact send-detail records: base CRUD, a filtered query, and removal of all
 * details belonging to one history id.
 */
using DataAccess.Filters;
using Share;
using System.Collections.Generic;
using Top.Facebook.Data.Base;

namespace DataAccess.Interfaces
{
    public interface ISendMessageHistoryDetailDataProvider : IBaseDataProvider<SendMessageHistoryDetail>
    {
        IEnumerable<SendMessageHistoryDetail> Filter(SendMessageHistoryDetailFilter filter);
        void DeleteBySendMessageHistory(string historyId);


    }
}
