/*
 * Narrows send-history queries by a status string, plus the inherited criteria.
 */
namespace DataAccess.Filters
{
    public class SendMessageHistoryFilter : FilterBase
    {
        public string Status { get; set; }

    }
}
