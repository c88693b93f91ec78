/*
 * Gives path-based access to the Firebase realtime database: create, read, update and delete
 * objects by path, query lists of items, and register child listeners that pass events to an
 * IFirebaseChildHandler. GetChildAutoId supplies a unique key that a caller can add to a parent
 * path before CreateAsync to make a new child. UpdateAsync and DeleteAsync report a bool, while
 * CreateAsync only completes its task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanvaNix.Services.Chat;

namespace LanvaNix.Services.Firebase
{
	/// <summary>
	/// The two CreateChildListener overloads differ only in target: a whole path, or a
	/// FirebaseQuery that can narrow it, in the same way that GetItemsAsync takes a query.
	/// </summary>
	public interface IFirebaseDatabase
	{
		/// <summary>
		/// Return a unique identifier that can be used to create new children entities
		/// </summary>
		/// <returns></returns>
		Task<string> GetChildAutoId();

		/// <summary>
		/// Creates a new object at the specified path
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="path"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		Task CreateAsync<T>(string path, T data) where T : class;

		/// <summary>
		/// Attempt to get the object at the specified path
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="path"></param>
		/// <returns></returns>
		Task<T> GetAsync<T>(string path) where T : class;

		/// <summary>
		/// Updates the object at the specified path
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="path"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		Task<bool> UpdateAsync<T>(string path, T data) where T : class;

		/// <summary>
		/// Deletes the object at the specified path
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		Task<bool> DeleteAsync(string path);

		/// <summary>
		/// Get recently submitted chats and apply pagination to the result
		/// </summary>
		/// <returns></returns>
		Task<List<T>> GetItemsAsync<T>(FirebaseQuery query) where T : class;


		/// <summary>
		/// Register a listener to receive events for children of the specified path
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="path"></param>
		/// <param name="handler"></param>
		/// <returns></returns>
		FirebaseChildListener<T> CreateChildListener<T>(string path, IFirebaseChildHandler<T> handler) where T : class;


		/// <summary>
		/// Register a listener to receive events for children of the specified path
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="query"></param>
		/// <param name="handler"></param>
		/// <returns></returns>
		FirebaseChildListener<T> CreateChildListener<T>(FirebaseQuery query, IFirebaseChildHandler<T> handler) where T : class;
	}
}
