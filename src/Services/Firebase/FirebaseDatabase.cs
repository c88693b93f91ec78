/*
 * Wraps the native Realtime Database SDK under one collection path. Its callback APIs become Tasks
 * through TaskCompletionSource, and values are converted between .NET dictionaries and Foundation
 * objects with ToNative and FromNative. Reads go through DataSnapshotExtensions, which maps a
 * snapshot to T and writes the snapshot key into a DataSnapshotID property.
 * FirebaseQueryExtensions turns a FirebaseQuery into a native query for GetItemsAsync and the
 * query-based listener. Each child listener registers four observers and gets a PlatformDispose
 * callback that removes them, and native errors become exceptions through NSErrorExtensions.
 */
using System;
using System.Collections.Generic;
using Firebase.Database;
using LanvaNix.ExtensionMethods;
using FDatabase = Firebase.Database.Database;
using Foundation;
namespace LanvaNix.Services.Firebase
{
    public class FirebaseDatabase : IFirebaseDatabase
    {
        /// <summary>
        /// Reference built from the constructor's collection path. Every path argument below is
        /// resolved relative to it.
        /// </summary>
        protected readonly DatabaseReference databaseReference;
        public FirebaseDatabase(string collectionPath)
        {
            databaseReference = FDatabase.DefaultInstance.GetReferenceFromPath(collectionPath);
        }
        /// <summary>
        /// GetChildByAutoId only makes a child reference with a generated key; nothing is written.
        /// The key is meant for a later CreateAsync or UpdateAsync at that path.
        /// </summary>
        public Task<string> GetChildAutoId()
        {
            var id = databaseReference.GetChildByAutoId().Key;
            return Task.FromResult(id);
        }
        /// <summary>
        /// SetValue replaces everything at path with the converted dictionary form of data. The
        /// task completes when the write callback runs, and it faults if that callback carries an
        /// error.
        /// </summary>
        public Task CreateAsync<T>(string path, T data) where T : class
        {
            var tcs = new TaskCompletionSource();
            var value = data.ToJsonDictionary().ToNative();
            databaseReference.GetChild(path).SetValue(value, (error, child) =>
            {
                if (error != null)
                {
                    tcs.TrySetException(error.ToException());
                    return;
                }
                tcs.TrySetResult();
            });
            return tcs.Task;
        }
        /// <summary>
        /// Completes with the mapped object when data exists at path. Completes with null when
        /// nothing is there. Faults on a read error or when mapping to T throws.
        /// </summary>
        public Task<T> GetAsync<T>(string path) where T : class
        {
            var tcs = new TaskCompletionSource<T>();
            databaseReference.GetChild(path).GetData((error, snapshot) =>
            {
                if (error != null)
                {
                    tcs.TrySetException(error.ToException());
                    return;
                }
                if (snapshot?.Exists == true)
                {
                    try
                    {
                        var result = snapshot.AsObject<T>();
                        tcs.TrySetResult(result);
                    }
                    catch (Exception ex)
                    {
                        tcs.TrySetException(ex);
                    }
                }
                else
                {
                    // T is a class, so default is null; a missing node reads as null rather than
                    // as an error.
                    tcs.TrySetResult(default);
                }
            });
            return tcs.Task;
        }
        /// <summary>
        /// UpdateChildValues merges only the keys present in data into path and leaves other
        /// children in place, unlike the full replace in CreateAsync.
        /// </summary>
        public Task<bool> UpdateAsync<T>(string path, T data) where T : class
        {
            var tcs = new TaskCompletionSource<bool>();
            // The as cast gives null whenever ToNative returns something other than a dictionary.
            var value = data.ToJsonDictionary().ToNative() as NSDictionary;
            databaseReference.GetChild(path).UpdateChildValues(value, (error, child) =>
            {
                if (error != null)
                {
                    tcs.TrySetException(error.ToException());
                    return;
                }
                tcs.TrySetResult(true);
            });
            return tcs.Task;
        }
        /// <summary>
        /// Removes the whole subtree at path. The result is true on success; a native error faults
        /// the task instead of returning false.
        /// </summary>
        public Task<bool> DeleteAsync(string path)
        {
            var tcs = new TaskCompletionSource<bool>();
            databaseReference.GetChild(path).RemoveValue((error, child) =>
            {
                if (error != null)
                {
                    tcs.TrySetException(error.ToException());
                    return;
                }
                tcs.TrySetResult(true);
            });
            return tcs.Task;
        }
        /// <summary>
        /// Reads the built query once. When the result does not exist the task completes with null,
        /// not an empty list. The error callback faults the task with the converted native error,
        /// or with a plain Exception when none is given.
        /// </summary>
        public Task<List<T>> GetItemsAsync<T>(FirebaseQuery query) where T : class
        {
            var databaseQuery = FirebaseQueryExtensions.CreateDatabaseQuery(databaseReference, query);
            var tcs = new TaskCompletionSource<List<T>>();
            databaseQuery.ObserveSingleEvent(DataEventType.Value, (snapshot, prevChild) =>
            {
                if (snapshot?.Exists == true)
                {
                    // AsList also returns null when the snapshot has no children, and it skips
                    // children that fail to map.
                    var result = snapshot.AsList<T>();
                    tcs.TrySetResult(result);
                }
                else
                {
                    tcs.TrySetResult(null);
                }
            }, error =>
            {
                tcs.TrySetException(error != null ? error.ToException() : new Exception());
            });
            return tcs.Task;
        }
        /// <summary>
        /// Observes ChildAdded, ChildChanged, ChildMoved and ChildRemoved under path. Each child
        /// snapshot is mapped to T and passed to the listener with the event kind and the previous
        /// sibling's key. Mapping failures and observer errors go to InvokeError, and the observers
        /// stay registered.
        /// </summary>
        public FirebaseChildListener<T> CreateChildListener<T>(string path, IFirebaseChildHandler<T> handler) where T : class
        {
            var listener = new FirebaseChildListener<T>(handler);
            var databaseRef = databaseReference.GetChild(path);
            var childAddedRef = databaseRef.ObserveEvent(DataEventType.ChildAdded, (snapshot, previousChildName) =>
            {
                // A snapshot that does not exist is dropped silently, with no event and no error.
                if (snapshot?.Exists == true)
                {
                    try
                    {
                        var item = snapshot.AsObject<T>();
                        listener.InvokeEvent(FirebaseChildEvents.Added, item, previousChildName);
                    }
                    catch (Exception ex)
                    {
                        listener.InvokeError(ex);
                    }
                }
            }, error => { listener.InvokeError(error.ToException()); });
            var childChangedRef = databaseRef.ObserveEvent(DataEventType.ChildChanged, (snapshot, previousChildName) =>
            {
                if (snapshot?.Exists == true)
                {
                    try
                    {
                        var item = snapshot.AsObject<T>();
                        listener.InvokeEvent(FirebaseChildEvents.Changed, item, previousChildName);
                    }
                    catch (Exception ex)
                    {
                        listener.InvokeError(ex);
                    }
                }
            }, error => { listener.InvokeError(error.ToException()); });
            var childMovedRef = databaseRef.ObserveEvent(DataEventType.ChildMoved, (snapshot, previousChildName) =>
            {
                if (snapshot?.Exists == true)
                {
                    try
                    {
                        var item = snapshot.AsObject<T>();
                        listener.InvokeEvent(FirebaseChildEvents.Moved, item, previousChildName);
                    }
                    catch (Exception ex)
                    {
                        listener.InvokeError(ex);
                    }
                }
            }, error => { listener.InvokeError(error.ToException()); });
            var childRemovedRef = databaseRef.ObserveEvent(DataEventType.ChildRemoved, (snapshot, previousChildName) =>
            {
                if (snapshot?.Exists == true)
                {
                    try
                    {
                        var item = snapshot.AsObject<T>();
                        listener.InvokeEvent(FirebaseChildEvents.Removed, item, previousChildName);
                    }
                    catch (Exception ex)
                    {
                        listener.InvokeError(ex);
                    }
                }
            }, error => { listener.InvokeError(error.ToException()); });
            // Observer handles are removed from databaseRef, the same child reference they were
            // registered on, not from the collection reference.
            listener.PlatformDispose = () =>
            {
                databaseRef?.RemoveObserver(childAddedRef);
                databaseRef?.RemoveObserver(childChangedRef);
                databaseRef?.RemoveObserver(childMovedRef);
                databaseRef?.RemoveObserver(childRemovedRef);
            };
            return listener;
        }
        /// <summary>
        /// Registers the same four observers as the path overload, but on the built query, so
        /// events cover only children inside its limit and bounds. The FirebaseQuery is also given
        /// to the listener.
        /// </summary>
        public FirebaseChildListener<T> CreateChildListener<T>(FirebaseQuery query, IFirebaseChildHandler<T> handler) where T : class
        {
            var listener = new FirebaseChildListener<T>(query, handler);
            var databaseQuery = FirebaseQueryExtensions.CreateDatabaseQuery(databaseReference, query);
            var childAddedRef = databaseQuery.ObserveEvent(DataEventType.ChildAdded, (snapshot, previousChildName) =>
            {
                if (snapshot?.Exists == true)
                {
                    try
                    {
                        var item = snapshot.AsObject<T>();
                        listener.InvokeEvent(FirebaseChildEvents.Added, item, previousChildName);
                    }
                    catch (Exception ex)
                    {
                        listener.InvokeError(ex);
                    }
                }
            }, error => { listener.InvokeError(error.ToException()); });
            var childChangedRef = databaseQuery.ObserveEvent(DataEventType.ChildChanged, (snapshot, previousChildName) =>
            {
                if (snapshot?.Exists == true)
                {
                    try
                    {
                        var item = snapshot.AsObject<T>();
                        listener.InvokeEvent(FirebaseChildEvents.Changed, item, previousChildName);
                    }
                    catch (Exception ex)
                    {
                        listener.InvokeError(ex);
                    }
                }
            }, error => { listener.InvokeError(error.ToException()); });
            var childMovedRef = databaseQuery.ObserveEvent(DataEventType.ChildMoved, (snapshot, previousChildName) =>
            {
                if (snapshot?.Exists == true)
                {
                    try
                    {
                        var item = snapshot.AsObject<T>();
                        listener.InvokeEvent(FirebaseChildEvents.Moved, item, previousChildName);
                    }
                    catch (Exception ex)
                    {
                        listener.InvokeError(ex);
                    }
                }
            }, error => { listener.InvokeError(error.ToException()); });
            var childRemovedRef = databaseQuery.ObserveEvent(DataEventType.ChildRemoved, (snapshot, previousChildName) =>
            {
                if (snapshot?.Exists == true)
                {
                    try
                    {
                        var item = snapshot.AsObject<T>();
                        listener.InvokeEvent(FirebaseChildEvents.Removed, item, previousChildName);
                    }
                    catch (Exception ex)
                    {
                        listener.InvokeError(ex);
                    }
                }
            }, error => { listener.InvokeError(error.ToException()); });
            // These handles belong to databaseQuery, so they are removed from it.
            listener.PlatformDispose = () =>
            {
                databaseQuery?.RemoveObserver(childAddedRef);
                databaseQuery?.RemoveObserver(childChangedRef);
                databaseQuery?.RemoveObserver(childMovedRef);
                databaseQuery?.RemoveObserver(childRemovedRef);
            };
            return listener;
        }
    }
    static class FirebaseQueryExtensions
    {
        /// <summary>
        /// Builds the native query in a fixed order: the optional child path, then the limit, then
        /// the ordering, then the start and end bounds.
        /// </summary>
        public static DatabaseQuery CreateDatabaseQuery(DatabaseReference databaseRef, FirebaseQuery query)
        {
            if (!string.IsNullOrEmpty(query.Path))
            {
                databaseRef = databaseRef.GetChild(query.Path);
            }
            // A limit is always applied. FirstOrLast true keeps the first Limit children and false
            // keeps the last ones. For example, Limit 20 with FirstOrLast false keeps the 20 last
            // children in the chosen order.
            var limit = (uint?)query.Limit;
            var databaseQuery = query.FirstOrLast ? databaseRef.GetQueryLimitedToFirst(limit.Value)
                : databaseRef.GetQueryLimitedToLast(limit.Value);
            if (!string.IsNullOrEmpty(query.OrderKey))
            {
                // The exact text OrderByKey selects key ordering. Any other non-empty OrderKey is
                // taken as the name of a child field to order by.
                if (string.Equals(query.OrderKey, "OrderByKey"))
                {
                    databaseQuery = databaseQuery.GetQueryOrderedByKey();
                }
                else
                {
                    databaseQuery = databaseQuery.GetQueryOrderedByChild(query.OrderKey);
                }
            }
            if (!string.IsNullOrEmpty(query.StartAt))
            {
                // Start and end bounds are always sent as native strings, whatever type the
                // ordered field has.
                databaseQuery = databaseQuery.GetQueryStartingAtValue(new NSString(query.StartAt));
            }
            if (!string.IsNullOrEmpty(query.EndAt))
            {
                databaseQuery = databaseQuery.GetQueryEndingAtValue(new NSString(query.EndAt));
            }
            return databaseQuery;
        }
    }
    static class DataSnapshotExtensions
    {
        /// <summary>
        /// Converts the snapshot's native value to .NET objects, maps it to T with the AsObject
        /// extension on that value, and then stores the snapshot key in T's DataSnapshotID property
        /// if T has one.
        /// </summary>
        public static T AsObject<T>(this DataSnapshot dataSnapshot) where T : class
        {
            var firebaseValue = dataSnapshot.GetValue()!.FromNative();
            var obj = firebaseValue!.AsObject<T>();
            obj?.TrySetDataSnapshotID(dataSnapshot.Key);
            return obj;
        }
        /// <summary>
        /// Returns null rather than an empty list when the snapshot has no children. A child that
        /// fails to map is reported as non-fatal and skipped, so one bad record does not fail the
        /// list.
        /// </summary>
        public static List<T>? AsList<T>(this DataSnapshot dataSnapshot) where T : class
        {
            if (!dataSnapshot.HasChildren)
            {
                return null;
            }
            var result = new List<T>();
            NSObject? child;
            var childEnum = dataSnapshot.Children;
            // NextObject returns null once the children are used up, which ends the loop.
            while ((child = childEnum.NextObject()) != null)
            {
                try
                {
                    var item = (child as DataSnapshot)?.AsObject<T>();
                    if (item != null)
                    {
                        result.Add(item);
                    }
                }
                catch (Exception ex)
                {
                    ex.ReportNonFatalException();
                }
            }
            return result;
        }
    }
    static class NSErrorExtensions
    {
        /// <summary>
        /// Keeps only the error code and localized description in the message; the NSError itself
        /// is not attached.
        /// </summary>
        public static Exception ToException(this NSError error)
        {
            return new Exception($"Error code: {error.Code}, description: {error.LocalizedDescription}");
        }
    }
}
