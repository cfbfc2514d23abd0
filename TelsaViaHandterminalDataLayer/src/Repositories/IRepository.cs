/*
 * Declares the single and batch insert, update, upsert and delete calls that every repository
 * shares. T must be a class with a parameterless constructor.
 */
using System.Collections.Generic;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public interface IRepository<T> where T : class, new()
    {
        void Insert(T entity);

        void Insert(List<T> entities);

        void UpdateOrInsert(List<T> entities);

        void Delete(T entity);

        void Update(T entity);

        void Update(List<T> entities);
    }
}
