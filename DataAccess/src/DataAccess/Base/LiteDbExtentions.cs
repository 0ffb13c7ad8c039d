/*
 * Static slot holding the shared LiteDatabase, filled lazily by BaseDataProvidercs.
 */
using LiteDB;

namespace DataAccess.Base
{
    public static class LiteDbExtentions {
        public static LiteDatabase DB { get; set; }
    }
}
