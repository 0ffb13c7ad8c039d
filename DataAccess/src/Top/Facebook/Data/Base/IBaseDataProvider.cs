/*
 * Generic CRUD contract every data provider implements, keyed by LiteDB ObjectId, with the
 * collection name exposed for GetCollection.
 */
using LiteDB;
using System.Collections.Generic;

namespace Top.Facebook.Data.Base
{
    public interface IBaseDataProvider<T>
    {
        IEnumerable<T> GetAll();
        T Insert(T requset);
        void Insert(IEnumerable<T> requset);
        T FindById(ObjectId Id);
        void Update(T requset);
        void Delete(ObjectId Id);
        void DeleteMany(IEnumerable<T> items);

        string CollectionName { get; }
    }
}
