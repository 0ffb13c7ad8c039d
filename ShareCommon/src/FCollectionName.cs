/*
 * Holds two string constants whose values match their own names.
 */
namespace ShareCommon
{
  public  class FCollectionName
    {
        public const string OAUsers = "OAUsers";
        public const string Admin = "Admin";
    }
}
