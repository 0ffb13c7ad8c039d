/*
 * Runs the background work for one Zalo account: it sends ZNS template messages from stored send
 * histories and keeps the account's access and refresh tokens usable. The constructor starts two
 * endless tasks. One calls CheckToken every five minutes, which sets IsValidToken and
 * IsRefreshTokenValid and calls RefreshToken when a token is near expiry or rejected. The other
 * polls every two seconds for due histories and, while both flags are true, passes each one to
 * SendMessage, which posts every unsent detail as JSON and stores the outcomes. GetFromUrl and
 * PostToUrl both count each call against a request budget that all instances share through static
 * fields.
 */
using DataAccess.Filters;
using LiteDB;
using ML.Common;
using Newtonsoft.Json;
using Share;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using NLog;

namespace ZaloNotificationManager.SendMessager
{
    /// <summary>
    /// Building an instance starts its loops straight away, so two instances for the same account
    /// would run two checkers and two senders over the same histories.
    /// </summary>
    public class SendZnsProcessor
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        public event EventHandler TokenStatusEvent;
        /// <summary>
        /// Start of the current rate-limit window. Because it is static, every instance and account
        /// shares it, and it is read and written only under requestCountLock.
        /// </summary>
        private static DateTime startRequestCheckpoint = DateTime.Now;
        /// <summary>
        /// Number of requests counted in the current window, shared process-wide. It is changed
        /// only inside CheckExceedRequestMaxCount.
        /// </summary>
        private static int CurrentZaloRequestCount = 0;
        private static readonly object requestCountLock = new object();
        /// <summary>
        /// Starts false, so nothing is sent and GetTemplates refuses until CheckToken or
        /// RefreshToken sets it. It is cleared only when the API reports that the refresh token has
        /// expired, or when the token check returns nothing that can be parsed.
        /// </summary>
        public bool IsRefreshTokenValid { get; set; }
        /// <summary>
        /// Starts false, like IsRefreshTokenValid. CheckToken, RefreshToken and CheckTokenExpired
        /// all write it, and the send loop and SendNow read it before sending.
        /// </summary>
        private bool IsValidToken { get; set; }
        /// <summary>
        /// Read from MainForm.Instance on every access rather than captured, so it follows whatever
        /// provider the form holds at that moment.
        /// </summary>
        private DataAccess.Interfaces.ISendMessageHistoryDataProvider SendMessageHistoryDataProvider => MainForm.Instance.SendMessageHistoryDataProvider;
        public ZaloAccount Account { get; set; }
        /// <summary>
        /// Serializes GetTemplates and CheckToken on this instance. A token refresh started by
        /// CheckToken runs while the lock is held, so template loading waits for it to finish.
        /// </summary>
        private object lockObj = new object();
        /// <summary>
        /// Account has to be assigned before the loops start, because both loops read it at once.
        /// The send loop idles until the first token check has set both flags.
        /// </summary>
        public SendZnsProcessor(ZaloAccount zaloAccount)
        {
            Account = zaloAccount;
            CheckTokenAuto();
            SendZns();
        }

        /// <summary>
        /// Claims this account's histories that are still NotPerform and whose SendDate, a Unix
        /// timestamp, is now or past. Each one is set to Running and saved before it is returned,
        /// so the next poll's NotPerform filter no longer matches it. If anything throws, the error
        /// is logged and an empty list is returned.
        /// </summary>
        private List<SendMessageHistory> LoadSendMessageHistory()
        {
            try
            {
                List<SendMessageHistory> results = SendMessageHistoryDataProvider.Filter(new SendMessageHistoryFilter()
                {
                    Status = SendMessageHistoryStatus.NotPerform,
                    AccountId = Account.Id
                }).ToList();
                List<SendMessageHistory> executingResults = new List<SendMessageHistory>();
                foreach (SendMessageHistory item in results)
                {
                    // A history dated ten minutes ahead is left as NotPerform on this poll, and it
                    // is claimed on the first poll after that time has passed.
                    if (item.SendDate.UnixTimeStampToDateTime() <= DateTime.Now)
                    {
                        item.Status = SendMessageHistoryStatus.Running;
                        Helper.UpdateSendMessageHistory(item);
                        executingResults.Add(item);
                    }
                }
                return executingResults;
            }
            catch (Exception ex)
            {
                Log(ex.Message);
            }
            return new List<SendMessageHistory>();
        }
        /// <summary>
        /// Sends a blocking GET on a new HttpClient. It returns the body on a 2xx status and an
        /// empty string on any other status. On an exception it returns a JSON string with error -1
        /// and the exception message, so callers can parse failures the same way they parse API
        /// replies.
        /// </summary>
        public string GetFromUrl(string domain, string path, string param, Dictionary<string, string> headers = null)
        {
            try
            {
                // Counts this call against the shared budget. The call can block for about 61
                // seconds when the budget is used up.
                CheckExceedRequestMaxCount();
                HttpClient client = new HttpClient();
                client.BaseAddress = new Uri(domain);
                client.DefaultRequestHeaders.Accept.Clear();
                if (headers != null)
                {
                    foreach (var header in headers)
                    {
                        client.DefaultRequestHeaders.Add(header.Key, header.Value);
                    }
                }
                // param is appended after "?" exactly as given. Callers join their key=value pairs
                // with "&", and no URL encoding is applied here.
                HttpResponseMessage response = client.GetAsync(path + "?" + param).Result;
                if (response.IsSuccessStatusCode)
                {
                    return response.Content.ReadAsStringAsync().Result;
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(new { error = -1, message = ex.Message });
            }
        }
        /// <summary>
        /// Fetches one template's details, sending the token both in the query string and as a
        /// header. It returns the data only when the reply parses, error is 0 and data is present.
        /// Otherwise it logs and returns null. GetTemplates calls it from parallel tasks.
        /// </summary>
        public ZaloTemplate GetTemplateInfo(ZaloAccount zaloAccount, long templateId)
        {
            try
            {
                MainForm.Instance.Log(string.Format("{0} lấy thông tin template {1}", zaloAccount.AccountName, templateId));
                List<string> param = new List<string>()
                {
                    $"access_token={zaloAccount.AccessToken}",
                    $"template_id={templateId}",
                };
                var headers = new Dictionary<string, string>
                {
                    { "access_token", zaloAccount.AccessToken }
                };
                string result = GetFromUrl(Config.BusinessOpenApiUrl, Config.Zalo_get_template_info, string.Join("&", param), headers);
                ZaloTemplateInfoResult templateInfoResult = JsonConvert.DeserializeObject<ZaloTemplateInfoResult>(result);
                if (templateInfoResult != null && templateInfoResult.error == 0 && templateInfoResult.data != null)
                {
                    return templateInfoResult.data;
                }
                else
                {
                    MainForm.Instance.Log(string.Format("{0} lấy thông tin template {1} lỗi {2}", zaloAccount.AccountName, templateId, TranslateToVN(templateInfoResult.message)));
                }
            }
            catch (Exception ex)
            {
                MainForm.Instance.Log(string.Format("{0} lấy thông tin template {1} lỗi {2}", zaloAccount.AccountName, templateId, ex.Message));
            }
            return null;
        }
        /// <summary>
        /// Works the same way as GetTemplateInfo but for a template's sample data. The data is
        /// returned as dynamic, and GetTemplates serializes it back to indented JSON.
        /// </summary>
        public dynamic GetTemplateSampleData(ZaloAccount zaloAccount, long templateId)
        {
            try
            {
                MainForm.Instance.Log(string.Format("{0} lấy dữ liệu mẫu {1}", zaloAccount.AccountName, templateId));
                List<string> param = new List<string>()
                {
                    $"access_token={zaloAccount.AccessToken}",
                    $"template_id={templateId}",
                };
                var headers = new Dictionary<string, string>
                {
                    { "access_token", zaloAccount.AccessToken }
                };
                string result = GetFromUrl(Config.BusinessOpenApiUrl, Config.Zalo_get_template_sample_data, string.Join("&", param), headers);
                ZaloTemplateSampleDataResult sampleData = JsonConvert.DeserializeObject<ZaloTemplateSampleDataResult>(result);
                if (sampleData != null && sampleData.error == 0 && sampleData.data != null)
                {
                    return sampleData.data;
                }
                else
                {
                    MainForm.Instance.Log(string.Format("{0} lấy dữ liệu mẫu {1} lỗi {2}", zaloAccount.AccountName, templateId, TranslateToVN(sampleData.message)));
                }
            }
            catch (Exception ex)
            {
                MainForm.Instance.Log(string.Format("{0} lấy dữ liệu mẫu {1} lỗi {2}", zaloAccount.AccountName, templateId, ex.Message));
            }
            return null;
        }
        /// <summary>
        /// Holds lockObj for the whole call, including the per-template fetches. It returns an
        /// empty list with a message in msg when either token flag is false or the request fails,
        /// and it leaves msg empty on success.
        /// </summary>
        public List<ZaloTemplate> GetTemplates(out string msg,bool refreshToken = false, int tryRefreshToken = 1)
        {
            lock (lockObj)
            {
                msg = "";
                if (!IsRefreshTokenValid || !IsValidToken)
                {
                    msg = "Token không hợp lệ.";
                    return new List<ZaloTemplate>();
                }
                ZaloAccount zaloAccount = Account;
                try
                {
                    MainForm.Instance.Log(zaloAccount.AccountName + " tải danh sách template");
                    // One request with offset 0 and limit 100. It is not repeated for later pages.
                    List<string> param = new List<string>()
                    {
                        $"access_token={zaloAccount.AccessToken}",
                        $"offset=0",
                        $"limit=100",
                        $"status=1"
                    };
                    var headers = new Dictionary<string, string>
                    {
                        { "access_token", zaloAccount.AccessToken }
                    };
                    string result = GetFromUrl(Config.BusinessOpenApiUrl, Config.Zalo_get_templates_Url, string.Join("&", param), headers);
                    ZaloTemplateResult templateResult = JsonConvert.DeserializeObject<ZaloTemplateResult>(result);
                    if (templateResult != null && templateResult.error == 0 && templateResult.data != null)
                    {
                        List<ZaloTemplate> templates = templateResult.data;
                        // Parallel.ForEach returns only after every body finishes, and each body
                        // waits for both of its tasks. The list is therefore fully filled in when
                        // it is returned. Each template costs two counted requests, so 10
                        // templates use 21 requests in total, including the list call.
                        Parallel.ForEach(templates, (template) =>
                        {
                            Task.WaitAll(new[]{  Task.Factory.StartNew(() =>
                            {
                                ZaloTemplate templateInfo = GetTemplateInfo(zaloAccount, template.templateId);
                                if (templateInfo != null)
                                {
                                    template.listParams = templateInfo.listParams;
                                    template.status = templateInfo.status;
                                }
                                // Ensures listParams is never null, even when the detail fetch
                                // failed or returned no parameters.
                                if (template.listParams == null)
                                {
                                    template.listParams = new List<ZaloTemplateParam>();
                                }
                            }),
                            Task.Factory.StartNew(() =>
                            {
                                dynamic sampleData = GetTemplateSampleData(zaloAccount, template.templateId);
                                if (sampleData != null)
                                {
                                    // Stored as indented JSON text. When the fetch fails,
                                    // SampleData keeps whatever the list reply gave.
                                    template.SampleData = JsonConvert.SerializeObject(sampleData, Formatting.Indented);
                                }
                            })});
                        });
                        return templates;
                    }
                    else if(templateResult.message.ToStr("").Contains("Access token invalid") && tryRefreshToken > 0)
                    {
                            MainForm.Instance.Log(string.Format("{0} tải danh sách template lỗi {1} {2}", zaloAccount.AccountName,templateResult.error, TranslateToVN(templateResult.message)));
                        msg = TranslateToVN(templateResult.message);
                        return new List<ZaloTemplate>();

                    }
                    else
                    {
                        // Any other error reply also sets msg from the translated message, then
                        // falls through to the log line and the empty list.
                        msg = TranslateToVN(templateResult.message);
                    }
                    MainForm.Instance.Log(string.Format("{0} tải danh sách template lỗi {1} {2}", zaloAccount.AccountName, templateResult.error, TranslateToVN(templateResult.message)));
                }
                catch (Exception ex)
                {
                    msg = ex.Message;
                    MainForm.Instance.Log(zaloAccount.AccountName + " tải danh sách template lỗi " + ex.Message);
                }
                return new List<ZaloTemplate>();
            }
        }
        /// <summary>
        /// Posts a form-encoded refresh request with the secret_key header, up to tryTime times,
        /// blocking on each reply. On the first reply that carries an access_token, it saves the
        /// new tokens and expiry times to the account store, sets both flags true and stops. A
        /// tryTime of 0 sends nothing.
        /// </summary>
        public void RefreshToken(int tryTime)
        {
            try
            {
                MainForm.Instance.Log(string.Format("{0} làm mới token", Account.AccountName));
                HttpClient client = new HttpClient(new HttpClientHandler() { UseCookies = false });
                client.BaseAddress = new Uri(Config.oauthUrl);
                string path = "/v4/oa/access_token";
                client.DefaultRequestHeaders.Add("secret_key", Account.SecretKey);

                StringContent data = new StringContent($"refresh_token={Account.RefreshToken}&app_id={Account.AppId}&grant_type=refresh_token", Encoding.UTF8, "application/x-www-form-urlencoded");
                for (int i = 0; i < tryTime; i++)
                {
                    // The same StringContent instance is posted on every attempt.
                    HttpResponseMessage response = client.PostAsync(path, data).Result;
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        RefreshTokenResult refreshTokenResult = JsonConvert.DeserializeObject<RefreshTokenResult>(response.Content.ReadAsStringAsync().Result.ToStr(""));
                        if (refreshTokenResult != null && !string.IsNullOrWhiteSpace(refreshTokenResult.access_token))
                        {
                            Account.AccessToken = refreshTokenResult.access_token;
                            Account.RefreshToken = refreshTokenResult.refresh_token;
                            // Expiry times are stored as Unix timestamps. For example, an
                            // expires_in of 3600 gives now plus one hour. The refresh token's
                            // expiry is always set to now plus 90 days, whatever the reply says.
                            Account.AccessTokenExpiredTime = DateTime.Now.AddSeconds(refreshTokenResult.expires_in).DateTimeToUnixTimestamp();
                            Account.RefreshTokenExpiredTime = DateTime.Now.AddDays(90).DateTimeToUnixTimestamp();
                            MainForm.Instance.ZaloAccountDataProvider.Update(Account);
                            MainForm.Instance.Log(Account.AccountName + " làm mới token thành công");
                            IsValidToken = true;
                            IsRefreshTokenValid = true;
                            break;
                        }
                        else
                        {
                            if (refreshTokenResult != null)
                            {
                                // Only an error description containing "Refresh token expired"
                                // clears IsRefreshTokenValid. Other errors leave it as it is, and
                                // the loop keeps retrying in either case.
                                if (refreshTokenResult.error_description.Contains("Refresh token expired"))
                                {
                                    IsRefreshTokenValid = false;
                                }
                                MainForm.Instance.Log(Account.AccountName + " làm mới token lỗi " + TranslateToVN(refreshTokenResult.error_description));
                            }
                        }
                    }
                    else
                    {
                        MainForm.Instance.Log(string.Format("{0} làm mới token lỗi {1}", Account.AccountName, response.StatusCode));
                    }
                    // Reached after every unsuccessful attempt, because success leaves the loop
                    // with break. With tryTime 3 and every attempt failing, the caller is blocked
                    // for three posts plus about 15 seconds of delays.
                    IsValidToken = false;
                    Task.Delay(5000).Wait();
                }
            }
            catch (Exception ex)
            {
                MainForm.Instance.Log(Account.AccountName + " làm mới token lỗi " + ex.Message);
            }
        }
        /// <summary>
        /// Maps known English error substrings to fixed Vietnamese messages. Matching is
        /// case-sensitive and by substring, and the first branch that matches decides. Text that
        /// matches nothing is returned unchanged.
        /// </summary>
        public static string TranslateToVN(string text)
        {
            if (text.Contains("OA does not have permission"))
            {
                return "Tài khoản OA không có quyền sử dụng tính năng này";
            }
            else if (text.Contains("template not approved"))
            {
                return "Mẫu ZNS chưa được duyệt";
            }
            else if (text.Contains("Access token invalid"))
            {
                return "Access token không hợp lệ";
            }
            else if (text.Contains("Refresh token expired"))
            {
                return "Refresh token đã hết hạn";
            }
            else if (text.Contains("Invalid refresh token"))
            {
                return "Refresh token không hợp lệ";
            }
            else if (text.Contains("Zalo account not existed"))
            {
                return "Tài khoản Zalo không tồn tại";
            }
            else if (text.Contains("ZNS template not approved."))
            {
                return "Mẫu ZNS chưa được duyệt";
            }
            else return text;
        }
        /// <summary>
        /// Calls the getoa endpoint with the current access token while holding lockObj, and sets
        /// the token flags from the reply. Exceptions are only written to the logger and leave the
        /// flags unchanged.
        /// </summary>
        public void CheckToken()
        {
            lock (lockObj)
            {
                try
                {
                    MainForm.Instance.Log(Account.AccountName + " kiểm tra token");
                    HttpClient client = new HttpClient(new HttpClientHandler() { UseCookies = false });
                    client.BaseAddress = new Uri(Config.OpenApiUrl);
                    string path = "/v2.0/oa/getoa";
                    client.DefaultRequestHeaders.Add("access_token", Account.AccessToken);

                    // The body is read whatever the HTTP status is. Only the parsed error field
                    // decides what happens next.
                    string dataString = client.GetAsync(path).Result.Content.ReadAsStringAsync().Result;
                    OAInfo oaInfo = JsonConvert.DeserializeObject<OAInfo>(dataString.ToStr(""));
                    if (oaInfo != null && oaInfo.error == 0)
                    {
                        IsValidToken = true;
                        IsRefreshTokenValid = true;
                        // A token counts as near expiry when its stored timestamp is earlier than
                        // now plus 10 minutes. For example, an access token that expires in 5
                        // minutes triggers RefreshToken(3).
                        if (Account.AccessTokenExpiredTime < DateTime.Now.AddMinutes(10).DateTimeToUnixTimestamp())
                        {
                            RefreshToken(3);
                            // Only one refresh runs per check, even when both expiries are close.
                            // A successful refresh renews both tokens and sets both flags.
                            return;
                        }
                        if (Account.RefreshTokenExpiredTime < DateTime.Now.AddMinutes(10).DateTimeToUnixTimestamp())
                        {
                            RefreshToken(3);
                            return;
                        }
                    }

                    // Error messages other than the three matched below leave both flags as the
                    // previous step set them.
                    if (oaInfo != null && oaInfo.error != 0)
                    {
                        if (oaInfo.message.Contains("Access token is invalid"))
                        {
                            MainForm.Instance.Log(Account.AccountName + " token hết hạn");
                            IsValidToken = false;
                            RefreshToken(3);
                        }
                        else if (oaInfo.message.Contains("Access token has expired"))
                        {
                            MainForm.Instance.Log(Account.AccountName + " token hết hạn");
                            IsValidToken = false;
                            RefreshToken(3);
                        }
                        else if (oaInfo.message.Contains("Refresh token expired"))
                        {
                            MainForm.Instance.Log(Account.AccountName + " refresh token hết hạn");
                            IsRefreshTokenValid = false;
                        }
                    }
                    // A reply that cannot be parsed into an object clears both flags. This stops
                    // the send loop until a later check succeeds.
                    if (oaInfo == null)
                    {
                        IsValidToken = false;
                        IsRefreshTokenValid = false;
                    }

                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                }
            }
        }
        /// <summary>
        /// The first check runs at once. After that a check runs every five minutes plus however
        /// long the previous check took. The task has no exit or cancellation.
        /// </summary>
        public void CheckTokenAuto()
        {
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    CheckToken();
                    Task.Delay(TimeSpan.FromMinutes(5)).Wait();
                }
            });
        }
        /// <summary>
        /// Each pass claims the due histories and sends them in parallel. The loop pauses two
        /// seconds between passes and catches and logs any error, so one failure does not end the
        /// task.
        /// </summary>
        public void SendZns()
        {
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    try
                    {
                        // continue still runs the finally block, so while the token is invalid the
                        // loop wakes every two seconds.
                        if (!IsValidToken || !IsRefreshTokenValid)
                        {
                            continue;
                        }
                        List<SendMessageHistory> executingResults = LoadSendMessageHistory();
                        Parallel.ForEach(executingResults, (history) =>
                        {
                            SendMessage(history.Id);
                            // SendMessage catches its own exceptions, so Completed is set here
                            // even when a send failed or returned early.
                            history.Completed = true;
                        });
                        while (!executingResults.All(i => i.Completed == true))
                        {
                            Task.Delay(1000).Wait();
                        }
                    }
                    catch (Exception ex)
                    {
                        Log(ex.Message);
                    }
                    finally
                    {
                        Task.Delay(2000).Wait();                      
                    }
                }
            });
        }
        /// <summary>
        /// Works like GetFromUrl but posts data as a UTF-8 JSON body. The rate check runs before
        /// the try, so its wait happens before any client is created. Replies are handled the same
        /// way: body, empty string or an error -1 JSON.
        /// </summary>
        public string PostToUrl(string domain, string path, string data, Dictionary<string, string> headers = null)
        {
            CheckExceedRequestMaxCount();
            try
            {
                HttpClient client = new HttpClient();
                client.BaseAddress = new Uri(domain);
                client.DefaultRequestHeaders.Accept.Clear();
                if (headers != null)
                {
                    foreach (var header in headers)
                    {
                        client.DefaultRequestHeaders.Add(header.Key, header.Value);
                    }
                }
                var contentToPost = new StringContent(data, Encoding.UTF8, "application/json");
                HttpResponseMessage response = client.PostAsync(path, contentToPost).Result;
                if (response.IsSuccessStatusCode)
                {
                    return response.Content.ReadAsStringAsync().Result;
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(new { error = -1, message = ex.Message });
            }
        }
        /// <summary>
        /// Returns true only when getoa answers 200 and reports error 0, and it sets IsValidToken
        /// to match. A non-200 status, an API error or an exception returns false and clears
        /// IsValidToken. A 200 reply that does not parse returns false and leaves the flag as it
        /// was. IsRefreshTokenValid is never changed here.
        /// </summary>
        private bool CheckTokenExpired()
        {
            try
            {
                HttpClient client = new HttpClient(new HttpClientHandler() { UseCookies = false });
                client.BaseAddress = new Uri(Config.OpenApiUrl);
                string path = "/v2.0/oa/getoa";
                client.DefaultRequestHeaders.Add("access_token", Account.AccessToken);

                HttpResponseMessage response = client.GetAsync(path).Result;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    OAInfo oaInfo = JsonConvert.DeserializeObject<OAInfo>(response.Content.ReadAsStringAsync().Result.ToStr(""));
                    if (oaInfo != null && oaInfo.error == 0)
                    {
                        IsValidToken = true;
                        return true;
                    }
                    if (oaInfo != null)
                    {
                        IsValidToken = false;
                        return false;
                    }
                }
                else
                {
                    IsValidToken = false;
                    return false;
                }
            }
            catch (Exception)
            {
                IsValidToken = false;
                return false;
            }
            return false;
        }
        /// <summary>
        /// Runs a full token check first, which may wait on lockObj and refresh the token. The send
        /// then runs on the calling thread. An empty return means the send was attempted, not that
        /// every detail succeeded.
        /// </summary>
        public string SendNow(ObjectId sendMessageHistoryId)
        {
            CheckToken();
            if (!IsValidToken || !IsRefreshTokenValid)
            {
                return "Token không hợp lệ vui lòng thử lại sau.";
            }
            SendMessage(sendMessageHistoryId);
            return string.Empty;
        }
        /// <summary>
        /// Sends one history. Its details that are still NotSend are split with Split(50), and the
        /// groups are sent one after another: one task per detail, then a wait until the group is
        /// done, then a one-second pause. Statuses are saved only after all groups finish, and then
        /// the history is marked Finished.
        /// </summary>
        public void SendMessage(ObjectId sendMessageHistoryId)
        {
            try
            {
                SendMessageHistory sendMessageHistory = GetSendMessageHistory(sendMessageHistoryId);
                // Returns early when the history is missing, leaving it untouched, and the
                // completion log at the end is not written.
                if (sendMessageHistory == null) return;

                ZaloAccount zaloAccount = Account;
                if (zaloAccount == null) return;

                List<SendMessageHistoryDetail> sendMessageHistoryDetails = GetSendMessageHistoryDetails(sendMessageHistoryId);
                // Details that are already Sent or SendError are skipped, so running a history
                // again only retries those never attempted.
                sendMessageHistoryDetails = sendMessageHistoryDetails.Where(i => i.SendStatus == SendMessageStatus.NotSend).ToList();
                List<IEnumerable<SendMessageHistoryDetail>> batchedSendMessageHistoryDetails = sendMessageHistoryDetails.Split(50).ToList();
                // The token is checked once per history, and only when there is something to send,
                // because && stops evaluation when the list is empty.
                if (batchedSendMessageHistoryDetails.Any() && CheckTokenExpired())
                {
                    while (batchedSendMessageHistoryDetails.Any())
                    {
                        // Removing the first group each time works through the groups in order
                        // until the list is empty.
                        IEnumerable<SendMessageHistoryDetail> details = batchedSendMessageHistoryDetails[0];
                        batchedSendMessageHistoryDetails.RemoveAt(0);

                        foreach (var detail in details)
                        {
                                // Each number in the batch is posted on its own task. The task
                                // sets Completed after every outcome, including failures and
                                // exceptions, so the wait loop below can finish.
                                Task.Factory.StartNew(() =>
                                {
                                    try
                                    {
                                        string postData = BuildSendMessagePostData(detail);
                                        var headers = new Dictionary<string, string>
                                        {
                                            { "access_token", zaloAccount.AccessToken }
                                        };
                                        // The token goes both in the query string and as a header.
                                        // A failed HTTP call comes back as an error -1 JSON and is
                                        // stored as a SendError with its message.
                                        ZaloSendMessageResult result = JsonConvert.DeserializeObject<ZaloSendMessageResult>(PostToUrl(Config.BusinessOpenApiUrl, Config.Zalo_SendMessage_Url + "?access_token=" + zaloAccount.AccessToken, postData, headers));
                                        if (result == null)
                                        {
                                            detail.SendStatus = SendMessageStatus.SendError;
                                            // When the reply does not parse, the status becomes
                                            // SendError and Result keeps its earlier value.
                                            MainForm.Instance.Log("Đã gửi tin nhắn đến liên lạc " + detail.PhoneNumber + ". Thông báo từ zalo: " + detail.Result);
                                        }
                                        else if (result.error != 0)
                                        {
                                            detail.SendStatus = SendMessageStatus.SendError;
                                            detail.Result = result.message + ". Code " + result.error;
                                            MainForm.Instance.Log("Đã gửi tin nhắn đến liên lạc " + detail.PhoneNumber + ". Thông báo từ zalo: " + detail.Result);
                                        }
                                        else
                                        {
                                            detail.SendStatus = SendMessageStatus.Sent;
                                            // msg_id and sent_time are copied from the reply's
                                            // data for later tracking.
                                            detail.MessageId = result.data.msg_id;
                                            detail.sent_time = result.data.sent_time;
                                            MainForm.Instance.Log("Đã gửi tin nhắn đến liên lạc " + detail.PhoneNumber);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure before or while reading the reply leaves the
                                        // detail as a send error.
                                        detail.SendStatus = SendMessageStatus.SendError;
                                        detail.Result = ex.Message;
                                        MainForm.Instance.Log(ex);
                                    }
                                    // Placed after the try/catch, so Completed is set on every
                                    // outcome.
                                    detail.Completed = true;
                                });

                        }

                        // Polls once a second until every task in this group has finished, so at
                        // most one group's requests are in flight for this history.
                        while (!details.All(i => i.Completed == true))
                        {
                            Task.Delay(1000).Wait();
                        }
                        Task.Delay(1000).Wait();
                    }
                }
                else if (batchedSendMessageHistoryDetails.Any())
                {
                    // Nothing was sent, so the history goes back to "Chưa thực hiện" and a later
                    // poll sends it once the token is valid again.
                    sendMessageHistory.Status = SendMessageHistoryStatus.NotPerform;
                    UpdateSendMessageHistory(sendMessageHistory);
                    MainForm.Instance.Log(zaloAccount.AccountName + " Token không hợp lệ vui lòng thử lại sau.");
                    return;
                }
                // When there were no unsent details, All is true on the empty list, so the history
                // goes straight to Finished with nothing sent.
                while (!sendMessageHistoryDetails.All(i => i.Completed == true))
                {
                    Task.Delay(1000).Wait();
                }

                // Each detail is written back one by one with its final status, message id and
                // result.
                UpdateSendMessageHistoryDetails(sendMessageHistoryDetails);
                sendMessageHistory.Status = SendMessageHistoryStatus.Finished;
                UpdateSendMessageHistory(sendMessageHistory);
                // Reloads the form's history list for this account so the new statuses show.
                MainForm.Instance.LoadSendMessageHistory(zaloAccount.Id);
            }
            catch (Exception ex)
            {
                MainForm.Instance.Log(ex);
            }

            // Logged after a normal finish and after a caught exception, but not after the early
            // returns.
            MainForm.Instance.Log("Gửi tin nhắn hoàn thành");
        }
        private SendMessageHistory GetSendMessageHistory(ObjectId id)
        {
            return MainForm.Instance.SendMessageHistoryDataProvider.FindById(id);
        }
        private List<SendMessageHistoryDetail> GetSendMessageHistoryDetails(ObjectId sendMessageHistoryId)
        {
            // Details are found by the history id in its string form.
            return MainForm.Instance.SendMessageHistoryDetailDataProvider.Filter(new DataAccess.Filters.SendMessageHistoryDetailFilter()
            {
                HistoryId = sendMessageHistoryId.ToStr("")
            }).ToList();
        }
        private void Log(string message)
        {
            MainForm.Instance.Log(message);
        }
        /// <summary>
        /// Saves each detail separately. An empty list returns at once.
        /// </summary>
        public void UpdateSendMessageHistoryDetails(List<SendMessageHistoryDetail> list)
        {
            if (!list.Any())
            {
                return;
            }
            var provider = MainForm.Instance.SendMessageHistoryDetailDataProvider;
            foreach (var item in list)
            {
                provider.Update(item);
            }
        }
        public void UpdateSendMessageHistory(SendMessageHistory history)
        {
            MainForm.Instance.SendMessageHistoryDataProvider.Update(history);
        }
        /// <summary>
        /// Keeps a shared budget of 3999 counted requests per window of about 55 seconds. The first
        /// call starts a window with count 1, and later calls inside the window add one. When the
        /// count has reached 3999, the next caller waits 61 seconds while holding the lock, then
        /// starts a new window with itself as request 1. For example, after 3999 requests in 30
        /// seconds, request 4000 blocks for 61 seconds.
        /// </summary>
        private void CheckExceedRequestMaxCount()
        {
          const int  maxRequestPerMinute = 4000-1;
            lock (requestCountLock)
            {
                if (CurrentZaloRequestCount == 0)
                {
                    startRequestCheckpoint = DateTime.Now;
                    CurrentZaloRequestCount++;
                }
                else
                {
                    // A window lasts 55 seconds from its first request.
                    if (startRequestCheckpoint.AddSeconds(55) > DateTime.Now && CurrentZaloRequestCount < maxRequestPerMinute)
                    {
                        CurrentZaloRequestCount++;
                    }
                    else
                    {
                        // When the budget is used up, the calling thread blocks, whether it is a send
                        // task or a template fetch. The other callers wait on the lock meanwhile, so the
                        // wait is not interrupted.
                        if (CurrentZaloRequestCount >= maxRequestPerMinute)
                        {
                            MainForm.Instance.Log("Đã vượt quá 4000 request api trong 1 phút. đang đợi 1 phút ...");
                            Task.Delay(61 * 1000).Wait();
                            startRequestCheckpoint = DateTime.Now;
                            CurrentZaloRequestCount = 1;
                        }
                        else
                        {
                            // An expired window that still had room is reset, and the current call
                            // counts as its first request.
                            if (startRequestCheckpoint.AddSeconds(55) < DateTime.Now && CurrentZaloRequestCount < maxRequestPerMinute)
                            {
                                startRequestCheckpoint = DateTime.Now;
                                CurrentZaloRequestCount = 1;
                            }
                        }

                    }
                }
            }

        }
        /// <summary>
        /// Builds the send body by string concatenation, for example {"phone":
        /// "84912…","template_id": "…","tracking_id": "…","template_data": {…}}. Phone, template id
        /// and tracking id are inserted without escaping, so they must not contain quotes or
        /// backslashes. Only the template_data entries are escaped. tracking_id is empty when the
        /// detail has no Id.
        /// </summary>
        private string BuildSendMessagePostData(SendMessageHistoryDetail detail)
        {
            var sb = new StringBuilder();
            sb.Append("{");
            sb.Append("\"phone\": \"" + GetPhoneNumberFull(detail.PhoneNumber) + "\",");
            sb.Append("\"template_id\": \"" + detail.TemplateId + "\",");
            sb.Append("\"tracking_id\": \"" + detail.Id?.ToString() + "\",");
            sb.Append("\"template_data\": {" + BuildTemplateParamForPost(detail.Params) + "}");
            sb.Append("}");
            return sb.ToString();
        }
        /// <summary>
        /// Replaces a single leading 0 with 84, so "0912345678" becomes "84912345678". Numbers that
        /// do not start with 0 are returned unchanged.
        /// </summary>
        public string GetPhoneNumberFull(string phoneNumber)
        {
            if (phoneNumber.StartsWith("0"))
            {
                return "84" + phoneNumber.Remove(0, 1);
            }
            return phoneNumber;
        }
        /// <summary>
        /// Turns the stored parameter text into the body of the template_data object. Empty or
        /// whitespace text gives an empty string, which makes template_data {}.
        /// </summary>
        public string BuildTemplateParamForPost(string param)
        {
            List<string> result = new List<string>();
            if (string.IsNullOrWhiteSpace(param))
            {
                return string.Empty;
            }
            List<ZaloTemplateParam> tempParams = BuildTemplateParam(param);
            tempParams.ForEach(item =>
            {
                 // Names and values are written as escaped JSON strings. The result is the body of
                 // the template_data object, for example "a": "b","c": "d".
                 result.Add($"{JsonConvert.ToString(item.name)}: {JsonConvert.ToString(item.value)}");
            });
            return string.Join(",", result);
        }
        /// <summary>
        /// Parses text of the form
        /// &lt;var&gt;&lt;name&gt;N&lt;/name&gt;&lt;value&gt;V&lt;/value&gt;&lt;/var&gt;, repeated,
        /// into name/value pairs. Splitting on the var tags gives one entry per variable, and
        /// whitespace between variables is skipped. For example,
        /// &lt;var&gt;&lt;name&gt;a&lt;/name&gt;&lt;value&gt;b&lt;/value&gt;&lt;/var&gt; splits on
        /// the name tags into ["a", "&lt;value&gt;b&lt;/value&gt;"], so name is "a". Splitting on
        /// the value tags gives ["&lt;name&gt;a&lt;/name&gt;", "b"], so value is "b".
        /// </summary>
        public List<ZaloTemplateParam> BuildTemplateParam(string param)
        {
            List<ZaloTemplateParam> results = new List<ZaloTemplateParam>();
            if (string.IsNullOrWhiteSpace(param))
            {
                return results;
            }
            List<string> variables = param.Split(new[] { "<var>", "</var>" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            variables.ForEach(variable =>
            {
                if (string.IsNullOrWhiteSpace(variable))
                {
                    return;
                }
                List<string> names = variable.Split(new[] { "<name>", "</name>" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                // An empty <value></value> is dropped by RemoveEmptyEntries, which leaves one
                // piece, so value falls back to an empty string.
                List<string> values = variable.Split(new[] { "<value>", "</value>" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                var templateParam = new ZaloTemplateParam
                {
                    name = names[0],
                    value = values.Count > 1 ? values[1] : string.Empty,
                };
                results.Add(templateParam);
            });
            return results;
        }
    }
}
