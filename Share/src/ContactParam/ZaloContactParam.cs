/*
 * Holds one named message parameter whose value may be any type.
 */
namespace Share.ContactParam
{
    public class ZaloContactParam
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
