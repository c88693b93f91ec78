/*
 * Generic base repository for one Cloud Firestore collection. Subclasses name the collection
 * through CollectionPath, and it is looked up again on each call. Writes send the entity's JSON
 * dictionary. Reads map document data back to T and put the document id into its DataSnapshotID
 * property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Firebase.CloudFirestore;
using LanvaNix.ExtensionMethods;
using CloudFirestore = Firebase.CloudFirestore.Firestore;
namespace LanvaNix.Services.Firebase
{
    public abstract class FirestoreRepository<T> : IFirestoreRepository<T> where T : class
    {
        protected abstract string CollectionPath { get; }
        protected virtual CollectionReference GetCollection()
        {
            return CloudFirestore.SharedInstance.GetCollection(this.CollectionPath);
        }
        public virtual async Task<string> CreateAsync(T entity)
        {
            // CreateDocument picks a new auto id without writing anything. The merge write then
            // creates the document, and its id is returned.
            var docRef = this.GetCollection().CreateDocument();
            await docRef.SetDataAsync(entity.ToJsonDictionary(), merge: true);
            return docRef.Id;
        }
        public virtual async Task<IList<T>?> GetAllAsync()
        {
            var snapshot = await this.GetCollection().GetDocumentsAsync();
            // Mapping here has no try/catch, so one document that fails to map faults the whole
            // task.
            return snapshot.Documents.Select(snapshot => snapshot.AsObject<T>()).ToList();
        }
        /// <summary>
        /// Returns null when the document is missing or when mapping throws. A mapping failure is
        /// reported as non-fatal instead of being rethrown.
        /// </summary>
        public virtual async Task<T?> GetAsync(string id)
        {
            var docRef = this.GetCollection().GetDocument(id);
            var docSnapshot = await docRef.GetDocumentAsync();
            if (docSnapshot != null && docSnapshot.Exists)
            {
                try
                {
                    return docSnapshot.AsObject<T>();

                }
                catch (Exception ex)
                {
                    ex.ReportNonFatalException();
                }
            }
            return default;
        }
        /// <summary>
        /// With merge true, fields that the entity's dictionary leaves out are kept, and a document
        /// that does not exist yet is created.
        /// </summary>
        public virtual async Task UpdateAsync(string id, T entity)
        {
            var docRef = this.GetCollection().GetDocument(id);
            await docRef.SetDataAsync(entity.ToJsonDictionary(), merge: true);
        }
        public virtual async Task DeleteAsync(string id)
        {
            var docRef = this.GetCollection().GetDocument(id);
            await docRef.DeleteDocumentAsync();
        }
    }
    static class DocumentSnapshotExtensions
    {
        /// <summary>
        /// Works like the Realtime Database AsObject, but writes the document id, not a snapshot
        /// key, into DataSnapshotID.
        /// </summary>
        public static T? AsObject<T>(this DocumentSnapshot documentSnapshot) where T : class
        {
            var firebaseValue = documentSnapshot.Data.FromNative();
            var obj = firebaseValue.AsObject<T>();
            obj?.TrySetDataSnapshotID(documentSnapshot.Id);
            return obj;
        }
    }
}
