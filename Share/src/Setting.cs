/*
 * Stored settings record holding one email address, keyed by the inherited Id.
 */
namespace Share
{
    public class Setting : ItemBase
    {
        public string Email { get; set; }
    }
}
