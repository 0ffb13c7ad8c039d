/*
 * Account store contract adding a lookup of one account by name.
 */
using DataAccess.Filters;
using Share;
using Top.Facebook.Data.Base;

namespace DataAccess.Interfaces
{
    public interface IZaloAccountDataProvider : IBaseDataProvider<ZaloAccount>
    {
        ZaloAccount FindByName(string name);


    }
}
