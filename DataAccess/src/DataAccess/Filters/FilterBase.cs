/*
 * Common criteria every filter inherits: owning account, paging, sorting and a total-row slot.
 */
using LiteDB;

namespace DataAccess.Filters
{
    public class FilterBase
    {
        /// <summary>
        /// -1 means unpaged; the contact provider pages only when both are above zero.
        /// </summary>
        public FilterBase()
        {
            PageIndex = -1;
            PageSize = -1;
        }
        public ObjectId AccountId { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public string SortField { get; set; }
        public bool IsAsc { get; set; }
        public long TotalRows { get; set; }

    } //end class
}//end namespace
