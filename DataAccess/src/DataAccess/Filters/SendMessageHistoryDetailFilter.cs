/*
 * Criteria for querying send-history detail records by history and their statuses.
 */
namespace DataAccess.Filters
{
    public class SendMessageHistoryDetailFilter : FilterBase
    {
        public string HistoryId { get; set; }
        public string SendStatus { get; set; }
        public string MessageStatus { get; set; }
    }
}
