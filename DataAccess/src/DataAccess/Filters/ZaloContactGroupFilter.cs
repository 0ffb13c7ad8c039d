/*
 * Contact-group query criteria adding a name on top of the shared ones.
 */
namespace DataAccess.Filters
{
    public class ZaloContactGroupFilter : FilterBase
    {
        public string Name { get; set; }

    }
}
