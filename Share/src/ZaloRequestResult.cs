/*
 * Common reply fields inherited by the typed result classes: an error code and its message.
 */
namespace Share
{
    public class ZaloRequestResult
    {
        public int error { get; set; }
        public string message { get; set; }
    }
}
