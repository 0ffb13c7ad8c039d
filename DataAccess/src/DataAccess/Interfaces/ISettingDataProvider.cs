/*
 * Contract for the data provider of Setting records, adding nothing to its base.
 */
using Share;
using Top.Facebook.Data.Base;

namespace DataAccess.Interfaces
{
    public interface ISettingDataProvider : IBaseDataProvider<Setting>
    {
    }
}
