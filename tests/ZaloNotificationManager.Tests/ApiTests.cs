/*
 * These tests run the Zalo API jobs against a fresh MainForm and its data providers, built by
 * TestApp. They cover token checks and refreshes, template loading, sending a due history detail
 * by detail, the first tokens from an authorization code, and the manual update check. API calls
 * go through TestApp.Run. Tests that rely on background sending poll the stored state with
 * TestApp.WaitFor.
 */
using AutoMarketing.UpdateHelpers;
using DataAccess.Filters;
using Share;
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZaloNotificationManager.SendMessager;

namespace ZaloNotificationManager.Tests
{
    /// <summary>
    /// Jobs that call the Zalo API, here its stand-in stubs/ZaloApi.
    /// </summary>
    public class ApiTests
    {
        [Fact]
        public void CheckToken_keeps_a_valid_token_and_templates_load()
        {
            using var main = TestApp.NewMainForm();
            var account = TestApp.AddAccount(main);
            var processor = new SendZnsProcessor(account);

            string msg = null, badMsg = null;
            var templates = TestApp.Run(() =>
            {
                processor.CheckToken();
                return processor.GetTemplates(out msg);
            });
            var helperTemplates = TestApp.Run(() => Helper.GetTemplates(account, out _));
            // A made-up token is expected to give the API's invalid-token message in badMsg.
            TestApp.Run(() => Helper.GetTemplates(new ZaloAccount { AccountName = "OA", AccessToken = "wrong-token" }, out badMsg));

            // A token far from expiry is expected to stay as stored.
            Assert.Equal(TestApp.AccessToken, main.ZaloAccountDataProvider.FindById(account.Id).AccessToken);
            Assert.Equal("", msg);
            Assert.Equal(new[] { "Mã xác thực", "Xác nhận đơn hàng" }, templates.Select(t => t.templateName).OrderBy(n => n));
            var otp = templates.Single(t => t.templateId == TestApp.OtpTemplateId);
            // The OTP parameter is a NUMBER of 4 to 6 characters; the send test relies on that
            // minimum to make its two-character value fail.
            Assert.Equal("otp:NUMBER:4-6", string.Join(",", otp.listParams.Select(p => $"{p.name}:{p.type}:{p.minLength}-{p.maxLength}")));
            Assert.Contains("\"otp\": \"123456\"", otp.SampleData);
            // Template 231001 has the four parameters that the send test fills in by hand.
            Assert.Equal(4, helperTemplates.Single(t => t.templateId == 231001).listParams.Count);
            Assert.Equal("Access token không hợp lệ", badMsg);
        }

        /// <summary>
        /// The first case is a valid token with 5 minutes left and the second an unrecognised token
        /// with 600 minutes left; both are expected to be refreshed.
        /// </summary>
        [Theory]
        [InlineData(TestApp.AccessToken, "demo-refresh-token", 5)]
        [InlineData("unknown-token", "demo-refresh-token-2", 600)]
        public void CheckToken_refreshes_a_token_near_expiry_or_invalid_and_saves_it(string accessToken, string refreshToken, int minutesLeft)
        {
            using var main = TestApp.NewMainForm();
            var account = TestApp.AddAccount(main, accessToken, refreshToken, minutesLeft);

            var processor = new SendZnsProcessor(account);
            TestApp.Run(() => { processor.CheckToken(); return 0; });

            var saved = main.ZaloAccountDataProvider.FindById(account.Id);
            Assert.StartsWith("AT-", saved.AccessToken);
            Assert.StartsWith("RT-", saved.RefreshToken);
            // The new expiry must fall within 1000 seconds of now plus the 90000-second lifetime
            // that the authorization-code test expects.
            Assert.InRange(saved.AccessTokenExpiredTime, DateTime.Now.AddSeconds(89000).DateTimeToUnixTimestamp(), DateTime.Now.AddSeconds(91000).DateTimeToUnixTimestamp());
            Assert.Equal("4318898001", TestApp.Run(() => Helper.GetOAInfo(saved)).data.oa_id);
        }

        [Fact]
        public void A_refused_refresh_stops_sending()
        {
            using var main = TestApp.NewMainForm();
            var account = TestApp.AddAccount(main, "unknown-token", "demo-expired-refresh-token");
            var history = TestApp.AddHistory(main, account, SendMessageHistoryStatus.Running, ("0912345678", "1234"));

            var processor = new SendZnsProcessor(account);
            var answer = TestApp.Run(() => processor.SendNow(history.Id));
            // A send that finds the token refused returns, and leaves the history to a later poll.
            TestApp.Run(() => { processor.SendMessage(history.Id); return 0; }, 30);

            Assert.Equal("Token không hợp lệ vui lòng thử lại sau.", answer);
            // The refused refresh should leave the detail unsent, the Running history back at
            // NotPerform and the stored token unchanged.
            Assert.Equal(SendMessageStatus.NotSend, main.SendMessageHistoryDetailDataProvider.Filter(new SendMessageHistoryDetailFilter { HistoryId = history.Id.ToString() }).Single().SendStatus);
            Assert.Equal(SendMessageHistoryStatus.NotPerform, main.SendMessageHistoryDataProvider.FindById(history.Id).Status);
            Assert.Equal("unknown-token", main.ZaloAccountDataProvider.FindById(account.Id).AccessToken);
        }

        [Fact]
        public void A_due_history_is_sent_detail_by_detail()
        {
            using var main = TestApp.NewMainForm();
            var account = TestApp.AddAccount(main);
            // The three details are a valid one, one whose two-character OTP is below the
            // four-character minimum, and one with no phone number.
            var history = TestApp.AddHistory(main, account, SendMessageHistoryStatus.NotPerform, ("0912345678", "1234"), ("0912345679", "12"), (null, "1234"));
            // A fourth detail, for template 231001, holds a double quote and a backslash in its
            // values and is still expected to send.
            main.SendMessageHistoryDetailDataProvider.Insert(new SendMessageHistoryDetail
            {
                HistoryId = history.Id.ToString(),
                PhoneNumber = "0912345670",
                TemplateId = 231001,
                Params = Helper.GetParams(new[] { ("customer_name", "Nguyễn Văn \"Tí\""), ("order_code", "DH\\01"), ("amount", "150000"), ("order_date", "13/12/2026") }
                    .Select(p => new ZaloTemplateParam { name = p.Item1, value = p.Item2 }).ToList()),
                SendStatus = SendMessageStatus.NotSend
            });

            // The test only constructs the processor and relies on construction alone to start
            // sending due histories.
            new SendZnsProcessor(account);
            TestApp.WaitFor(() => main.SendMessageHistoryDataProvider.FindById(history.Id).Status == SendMessageHistoryStatus.Finished);

            var details = main.SendMessageHistoryDetailDataProvider.Filter(new SendMessageHistoryDetailFilter { HistoryId = history.Id.ToString() }).ToList();
            Assert.Equal(SendMessageStatus.Sent, details[0].SendStatus);
            // The sent detail should carry a 32-character message id and a sent_time in Unix
            // milliseconds from the last minute.
            Assert.Equal(32, details[0].MessageId.Length);
            Assert.InRange(long.Parse(details[0].sent_time), DateTimeOffset.Now.AddMinutes(-1).ToUnixTimeMilliseconds(), DateTimeOffset.Now.ToUnixTimeMilliseconds());
            Assert.Equal(SendMessageStatus.SendError, details[1].SendStatus);
            Assert.Equal("Template data otp has an invalid length. Code -1139", details[1].Result);
            Assert.Equal(SendMessageStatus.SendError, details[2].SendStatus);
            Assert.Equal(SendMessageStatus.Sent, details[3].SendStatus);
            // AllowUserToAddRows is off, so one row means exactly this account's single history.
            TestApp.WaitFor(() => TestApp.Find<DataGridView>(main, "dgvSendMessageHistory").Rows.Count == 1);
        }

        [Fact]
        public void A_new_account_gets_tokens_from_an_authorization_code_once()
        {
            using var main = TestApp.NewMainForm();
            const string verifier = "verifier-0123456789abcdef0123456789abcdef";

            // The same code and verifier are used twice, and the second exchange is expected to
            // return null.
            var tokens = TestApp.Run(() => Helper.GetNewAccessToken("OA", "demo-secret-key", "1234567890", "demo-authorization-code", verifier));
            var again = TestApp.Run(() => Helper.GetNewAccessToken("OA", "demo-secret-key", "1234567890", "demo-authorization-code", verifier));
            var info = TestApp.Run(() => Helper.GetOAInfo(new ZaloAccount { AccountName = "OA", AccessToken = tokens.access_token }));
            var refused = TestApp.Run(() => Helper.GetOAInfo(new ZaloAccount { AccountName = "OA", AccessToken = "demo-expired-access-token" }));

            Assert.Equal(90000, tokens.expires_in);
            Assert.Null(again);
            Assert.Equal("OA Demo", info.data.name);
            Assert.Equal("Access token has expired", refused.message);
        }

        [Fact]
        public void Manual_update_check_offers_the_newer_version()
        {
            using var main = TestApp.NewMainForm();
            string offer = null;
            var dialog = TestApp.WhenShown<Form>(form => TestApp.Ui(form, () =>
            {
                offer = form.Controls.OfType<Control>().Select(c => c.Text).FirstOrDefault(t => t.Contains("1.1.0.0")) ?? form.Text;
                form.DialogResult = DialogResult.No;
            }), form => form.Text == "Top Zalo marketing");

            new UpdateHelper().ManualCheckForUpdate();

            dialog.Wait();
            Assert.True(UpdateHelper.IsUpdateAvailable);
            Assert.Equal("1.1.0.0", UpdateHelper.CurrentVersion);
            Assert.NotNull(offer);
        }
    }
}
