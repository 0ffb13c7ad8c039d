namespace Share
{
    /// <summary>
    ///  "data": 
    //{
    //    "delivery_time": "2023-07-07T09:40:32.859+07:00",
    //    "message": "Delivered",
    //    "status 0 (int32): the status of the original message:
    //    0: pending send
    //    1: currently being sent
    //    2: sent successfully
    //    3: not sent
    //}
    /// </summary>
    public class ZaloMessageStatusResultData
    {
        /// <summary>
        /// Delivery status reply. status 0 pending, 1 sending, 2 sent, 3 not sent.
        /// </summary>
        public string delivery_time { get; set; }
        public string message { get; set; }
        public int status { get; set; }
    }

    public class ZaloMessageStatusResult : ZaloRequestResult
    {
        public ZaloMessageStatusResultData data { get; set; }
    }
}
