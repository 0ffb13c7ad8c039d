/*
 * Contact query criteria; FilterStatus picks a send-count rule, 0 to 6, in the contact provider.
 */
using System.Collections.Generic;

namespace DataAccess.Filters
{
    public class ZaloContactFilter : FilterBase
    {
        public string Phone { get; set; }
        public string GroupId { get; set; }
        public List<string> PhoneNumbers { get; set; }
        public int FilterStatus { get; set; }
    }
}
