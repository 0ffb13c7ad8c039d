/*
 * Names of the LiteDB collections, one per stored entity; providers pass them to GetCollection, so
 * changing a value points them at another collection.
 */
namespace Top.Facebook.Data.Base
{
    public static class CollectionNames
    {
        public static string ZaloTemplate = "ZaloTemplates";
        public static string ZaloContact = "ZaloContacts";
        public static string ZaloContactGroup = "ZaloContactGroups";
        public static string Setting = "Settings";
        public static string SendMessageHistory = "SendMessageHistories";
        public static string ZaloAccount = "ZaloAccounts";
        public static string SendMessageHistoryDetail = "SendMessageHistoryDetails";
    }
}
