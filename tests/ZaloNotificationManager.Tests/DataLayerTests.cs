/*
 * These tests exercise the LiteDB-backed data providers that MainForm exposes. Most tests start
 * from TestApp.NewMainForm, which gives them an empty in-memory store. Each test seeds accounts,
 * groups, contacts, histories and details through the providers, then checks what the Filter
 * methods return and the summary strings they compute. One test writes to a temporary file through
 * providers created directly, then reopens that file with plain LiteDB. Every provider reads the
 * static LiteDbExtentions.DB at call time, so the order in which that field is set matters.
 */
using DataAccess.Base;
using DataAccess.Filters;
using LiteDB;
using Share;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Top.Facebook.Data.Base;
using Xunit;

namespace ZaloNotificationManager.Tests
{
    public class DataLayerTests
    {
        [Fact]
        public void Providers_insert_find_update_and_delete()
        {
            // NewMainForm replaces LiteDbExtentions.DB with a new in-memory database, so GetAll
            // below sees only the rows this test inserts.
            using var main = TestApp.NewMainForm();
            var account = TestApp.AddAccount(main);
            account.AccountName = "OA mới";
            main.ZaloAccountDataProvider.Update(account);
            Assert.Equal("OA mới", main.ZaloAccountDataProvider.FindByName("OA mới").AccountName);

            var groups = main.ZaloContactGroupDataProvider;
            // Both groups store the account's Id as AccountId, and GetByGroupIds is then given
            // that account id; the test expects both groups back.
            groups.Insert(new[] { new ZaloContactGroup { Name = "A", AccountId = account.Id.ToString() }, new ZaloContactGroup { Name = "B", AccountId = account.Id.ToString() } });
            Assert.Equal(2, groups.GetAll().Count());
            Assert.Equal(2, groups.GetByGroupIds(new List<string> { account.Id.ToString() }).Count());
            // DeleteMany takes entities rather than ids, so group "A" is first looked up by name.
            groups.DeleteMany(new[] { groups.FindByName("A") });
            Assert.Equal(new[] { "B" }, groups.GetAll().Select(g => g.Name));

            var contacts = main.ZaloContactDataProvider;
            var group = groups.FindByName("B");
            // The number has neither a leading 0 nor 84; the expected PhoneNumberFull
            // "84912345678" shows that 84 is put in front.
            contacts.Insert(new ZaloContact("912345678", group.Id.ToString(), account.Id.ToString()));
            Assert.Equal("84912345678", contacts.GetContactsByGroups(new List<ZaloContactGroup> { group }).Single().PhoneNumberFull);
            // DeleteByGroupId takes the ObjectId, while the contact stores the group id as a
            // string.
            contacts.DeleteByGroupId(group.Id);
            Assert.Empty(contacts.GetAll());

            // This provider is built directly rather than taken from main. Insert returns the
            // stored entity, and Update below needs that entity's id.
            var settings = new DataAccess.LitedbDataProviders.SettingLitedbDataProvider();
            var setting = settings.Insert(new Setting { Email = "a@b.vn" });
            setting.Email = "c@d.vn";
            settings.Update(setting);
            Assert.Equal("c@d.vn", settings.GetAll().Single().Email);

            // After Delete, FindById gives null rather than throwing.
            main.ZaloAccountDataProvider.Delete(account.Id);
            Assert.Null(main.ZaloAccountDataProvider.FindById(account.Id));
        }

        [Fact]
        public void Store_written_through_providers_reads_back_from_its_data_file_after_dispose()
        {
            // A fresh ObjectId gives each run its own file name in the temp folder.
            var file = Path.Combine(Path.GetTempPath(), ObjectId.NewObjectId() + ".db");
            var store = new LiteDatabase(file);
            // The providers below are new instances that read LiteDbExtentions.DB when they run,
            // so their inserts land in this file store.
            LiteDbExtentions.DB = store;
            var account = new DataAccess.LitedbDataProviders.ZaloAccountLitedbDataProvider().Insert(new ZaloAccount { AccountName = "OA 1" });
            var history = new DataAccess.LitedbDataProviders.SendMessageHistoryLitedbDataProvider().Insert(new SendMessageHistory { AccountId = account.Id.ToString(), Status = SendMessageHistoryStatus.Running });
            // Inserts 503 details as a single list. D8 pads to eight digits, so i = 7 gives
            // "0900000007".
            new DataAccess.LitedbDataProviders.SendMessageHistoryDetailLitedbDataProvider().Insert(Enumerable.Range(0, 503).Select(i => new SendMessageHistoryDetail { HistoryId = history.Id.ToString(), PhoneNumber = "09" + i.ToString("D8") }).ToList());
            // The static field is moved to a new in-memory store before the file store is
            // disposed, so it never points at a disposed database.
            LiteDbExtentions.DB = new LiteDatabase(new MemoryStream());

            store.Dispose();
            // For "x.db" the name built here is "x-log.db". Once that log is deleted, the reads
            // below pass only if the disposed store had already written everything into the data
            // file itself.
            File.Delete(Path.ChangeExtension(file, null) + "-log.db");

            // Reads straight from LiteDB by collection name, without any provider, so the check
            // depends only on what is on disk.
            using var reread = new LiteDatabase(file);
            Assert.Equal("OA 1", reread.GetCollection<ZaloAccount>(CollectionNames.ZaloAccount).FindById(account.Id).AccountName);
            Assert.Equal(SendMessageHistoryStatus.Running, reread.GetCollection<SendMessageHistory>(CollectionNames.SendMessageHistory).FindById(history.Id).Status);
            Assert.Equal(503, reread.GetCollection<SendMessageHistoryDetail>(CollectionNames.SendMessageHistoryDetail).Count());
        }

        /// <summary>
        /// The expected lists follow from the seeded details. Code 0 returns every contact, 1
        /// returns those with any detail, 2 returns the one with none, and 4 returns those with at
        /// least one "Gửi lỗi". Codes 3, 5 and 6 each single out one contact: the one with only "Đã
        /// gửi", the one with exactly one error, and the one with two.
        /// </summary>
        [Theory]
        [InlineData(0, "0911111111,0922222222,0933333333,0944444444")]
        [InlineData(1, "0911111111,0922222222,0933333333")]
        [InlineData(2, "0944444444")]
        [InlineData(3, "0911111111")]
        [InlineData(4, "0922222222,0933333333")]
        [InlineData(5, "0922222222")]
        [InlineData(6, "0933333333")]
        public void Contact_filter_status_codes_select_by_send_details(int status, string expected)
        {
            using var main = TestApp.NewMainForm();
            var account = TestApp.AddAccount(main);
            var group = main.ZaloContactGroupDataProvider.Insert(new ZaloContactGroup { Name = "G", AccountId = account.Id.ToString() });
            var history = main.SendMessageHistoryDataProvider.Insert(new SendMessageHistory { AccountId = account.Id.ToString(), GroupId = group.Id.ToString() });
            // details per contact: none, two (one error), three (two errors), for the 2nd to 4th contacts
            var sends = new Dictionary<string, string[]>
            {
                { "0911111111", new[] { "Đã gửi" } },
                { "0922222222", new[] { "Đã gửi", "Gửi lỗi" } },
                { "0933333333", new[] { "Gửi lỗi", "Gửi lỗi", "Đã gửi" } },
                { "0944444444", new string[0] }
            };
            // Every detail carries both HistoryId and ContactId, so the filter can tie send
            // results back to each contact.
            foreach (var send in sends)
            {
                var contact = main.ZaloContactDataProvider.Insert(new ZaloContact(send.Key, group.Id.ToString(), account.Id.ToString()));
                main.SendMessageHistoryDetailDataProvider.Insert(send.Value.Select(s => new SendMessageHistoryDetail
                {
                    HistoryId = history.Id.ToString(), ContactId = contact.Id.ToString(), SendStatus = s, MessageStatus = s
                }).ToList());
            }

            // AccountId is compared as an ObjectId, while GroupId is given as a string.
            var found = main.ZaloContactDataProvider.Filter(new ZaloContactFilter { AccountId = account.Id, GroupId = group.Id.ToString(), FilterStatus = status }).ToList();

            // Numbers are sorted before joining, so the result does not depend on the order Filter
            // returns them in.
            Assert.Equal(expected, string.Join(",", found.Select(c => c.PhoneNumber).OrderBy(p => p)));
            if (status == 4)
            {
                // StatusSumary counts "Đã gửi" details over all of a contact's details: 0922222222
                // has 1 of 2, and 0933333333 has 1 of 3.
                Assert.Equal(new[] { "Đã gửi: 1/2", "Đã gửi: 1/3" }, found.Select(c => c.StatusSumary).OrderBy(s => s));
            }
        }

        [Fact]
        public void Contact_filter_matches_phone_numbers_and_phone_part()
        {
            using var main = TestApp.NewMainForm();
            foreach (var phone in new[] { "0911111111", "0922222222", "0933333333" })
            {
                // Group "g" and account "a" are fixed ids; the filters below set neither, so they
                // do not narrow the results.
                main.ZaloContactDataProvider.Insert(new ZaloContact(phone, "g", "a"));
            }

            // PhoneNumbers matches whole numbers from the list, while Phone matches a part of a
            // number; only 0922222222 contains "2222".
            var byList = main.ZaloContactDataProvider.Filter(new ZaloContactFilter { PhoneNumbers = new List<string> { "0911111111", "0933333333" } });
            var byPart = main.ZaloContactDataProvider.Filter(new ZaloContactFilter { Phone = "2222" });

            Assert.Equal(new[] { "0911111111", "0933333333" }, byList.Select(c => c.PhoneNumber).OrderBy(p => p));
            Assert.Equal("0922222222", byPart.Single().PhoneNumber);
        }

        [Fact]
        public void Group_filter_history_status_counts_runs_of_each_group()
        {
            using var main = TestApp.NewMainForm();
            var account = TestApp.AddAccount(main);
            var group = main.ZaloContactGroupDataProvider.Insert(new ZaloContactGroup { Name = "G", AccountId = account.Id.ToString() });
            // Four runs: two Finished, one NotPerform and one SystemShutdown.
            foreach (var status in new[] { SendMessageHistoryStatus.Finished, SendMessageHistoryStatus.Finished, SendMessageHistoryStatus.NotPerform, SendMessageHistoryStatus.SystemShutdown })
            {
                // The histories carry only a GroupId and no AccountId, so the group's counts are
                // found through GroupId alone.
                main.SendMessageHistoryDataProvider.Insert(new SendMessageHistory { GroupId = group.Id.ToString(), Status = status });
            }

            // With AccountId and Name set, HistoryStatus is finished runs over all runs (2/4).
            // With an empty filter it lists a count per status, joined with no separator: 2
            // finished, 1 shut down, 0 running, 1 not performed.
            var filtered = main.ZaloContactGroupDataProvider.Filter(new ZaloContactGroupFilter { AccountId = account.Id, Name = "G" }).Single();
            var all = main.ZaloContactGroupDataProvider.Filter(new ZaloContactGroupFilter()).Single();

            Assert.Equal("Đã thực hiện: 2/4", filtered.HistoryStatus);
            Assert.Equal("Đã thực hiện: 2Hệ thống tắt khi đang thực hiện: 1Đang thực hiện: 0Chưa thực hiện: 1", all.HistoryStatus);
            // A name that matches no group gives an empty result, not an error.
            Assert.Empty(main.ZaloContactGroupDataProvider.Filter(new ZaloContactGroupFilter { Name = "Gx" }));
        }

        [Fact]
        public void History_filter_sums_up_sent_details_and_filters_status()
        {
            using var main = TestApp.NewMainForm();
            var account = TestApp.AddAccount(main);
            // The first history gets two NotSend details; the second gets none.
            TestApp.AddHistory(main, account, SendMessageHistoryStatus.Finished, ("0911111111", "1234"), ("0922222222", "1234"));
            var notDone = TestApp.AddHistory(main, account, SendMessageHistoryStatus.NotPerform);
            // One of the two details is marked Sent, so the first history reads 1 out of 2.
            var detail = main.SendMessageHistoryDetailDataProvider.Filter(new SendMessageHistoryDetailFilter { AccountId = account.Id }).First();
            detail.SendStatus = SendMessageStatus.Sent;
            main.SendMessageHistoryDetailDataProvider.Update(detail);

            var histories = main.SendMessageHistoryDataProvider.Filter(new SendMessageHistoryFilter { AccountId = account.Id }).ToList();
            var pending = main.SendMessageHistoryDataProvider.Filter(new SendMessageHistoryFilter { AccountId = account.Id, Status = SendMessageHistoryStatus.NotPerform }).Single();

            // MessageStatus is Sent details over all details; the history with no details shows
            // 0/0. The order asserted is the order the histories were inserted.
            Assert.Equal(new[] { "Thành công: 1/2", "Thành công: 0/0" }, histories.Select(h => h.MessageStatus));
            Assert.Equal(notDone.Id, pending.Id);
            // An account id that no row uses yields an empty result.
            Assert.Empty(main.SendMessageHistoryDataProvider.Filter(new SendMessageHistoryFilter { AccountId = ObjectId.NewObjectId() }));
        }

        [Fact]
        public void Detail_filter_sets_total_rows_and_pages()
        {
            using var main = TestApp.NewMainForm();
            var account = TestApp.AddAccount(main);
            // Seven details, 0900000000 through 0900000006.
            var history = TestApp.AddHistory(main, account, SendMessageHistoryStatus.Finished, Enumerable.Range(0, 7).Select(i => ("09" + i.ToString("D8"), "1234")).ToArray());
            // PageIndex counts from 1 here: page 2 of size 5 skips five rows and leaves details 5
            // and 6. Filter writes TotalRows back into this same filter object.
            var filter = new SendMessageHistoryDetailFilter { HistoryId = history.Id.ToString(), PageIndex = 2, PageSize = 5 };

            var page = main.SendMessageHistoryDetailDataProvider.Filter(filter).ToList();

            Assert.Equal(7, filter.TotalRows);
            Assert.Equal(new[] { "0900000005", "0900000006" }, page.Select(d => d.PhoneNumber));
            // DeleteBySendMessageHistory takes the history id as a string, the same form that
            // details store in HistoryId.
            main.SendMessageHistoryDetailDataProvider.DeleteBySendMessageHistory(history.Id.ToString());
            Assert.Empty(main.SendMessageHistoryDetailDataProvider.Filter(new SendMessageHistoryDetailFilter { HistoryId = history.Id.ToString() }));
        }
    }
}
