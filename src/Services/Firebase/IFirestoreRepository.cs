/*
 * Generic CRUD for entities of type T keyed by string id; CreateAsync returns the new id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanvaNix.Services.Firebase
{
	public interface IFirestoreRepository<T> where T : class
	{
		Task<string> CreateAsync(T entity);

		Task<T> GetAsync(string id);

		Task<IList<T>> GetAllAsync();

		Task UpdateAsync(string id, T entity);

		Task DeleteAsync(string id);
	}
}
