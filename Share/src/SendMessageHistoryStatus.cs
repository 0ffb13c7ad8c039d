namespace Share
{
    /// <summary>
    /// Run states of a whole send job. SystemShutdown marks a job that was still running when the
    /// app stopped.
    /// </summary>
    public class SendMessageHistoryStatus
    {
        /// <summary>
        /// Chưa thực hiện
        /// </summary>
        public const string NotPerform = "Chưa thực hiện";

        /// <summary>
        /// Đã thực hiện
        /// </summary>
        public const string Finished = "Đã thực hiện";

        /// <summary>
        /// Đang thực hiện
        /// </summary>
        public const string Running = "Đang thực hiện";

        /// <summary>
        /// Hệ thống tắt khi đang thực hiện
        /// </summary>
        public const string SystemShutdown = "Hệ thống tắt khi đang thực hiện";
    }
}
