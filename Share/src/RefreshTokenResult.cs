namespace Share
{
    /// <summary>
    /// Token reply; access_token is empty and error_description set when the request is refused.
    /// </summary>
    public class RefreshTokenResult
    {
        public string access_token { get; set; }
        public string refresh_token { get; set; }
        public long expires_in { get; set; }
        public string error_description { get; set; }
    }
}
