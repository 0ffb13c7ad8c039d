/*
 * Base record for stored items, where LiteDB persists Id and leaves Checked and Index in memory
 * only.
 */
using LiteDB;
using System;

namespace Share
{
    public class ItemBase
    {
        [BsonIgnore]
        public bool Checked { get; set; }
        [BsonIgnore]
        public long Index { get; set; }
        public ObjectId Id { get; set; }
    }
}
