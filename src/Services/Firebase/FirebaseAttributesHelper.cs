/*
 * Marks one string property of a class as the place to hold a database key, and writes a key into
 * it by reflection.
 */
using System;
using System.Linq;
using System.Reflection;
namespace LanvaNix.Services.Firebase
{
    /// <summary>
    /// Specifies the data snapshot identifier property of a class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    sealed class DataSnapshotIDAttribute : Attribute
    {
        public DataSnapshotIDAttribute()
        {
        }
    }
    public static class FirebaseAttributesHelper
    {
        /// <summary>
        /// Takes the first public property of the runtime type that is string-typed and carries
        /// DataSnapshotIDAttribute, sets it to id and returns true. When no property matches it
        /// returns false and obj is left unchanged.
        /// </summary>
        public static bool TrySetDataSnapshotID<T>(this T obj, string id) where T : class
        {
            var properties = obj.GetType().GetProperties();
            var dataSnapshotIDProp = properties.FirstOrDefault(IsDataSnapshotProperty);
            if (dataSnapshotIDProp != null)
            {
                dataSnapshotIDProp.SetValue(obj, id);
                return true;
            }
            return false;
            bool IsDataSnapshotProperty(PropertyInfo propertyInfo)
            {
                var isString = propertyInfo.PropertyType == typeof(string);
                var isDefined = Attribute.IsDefined(propertyInfo, typeof(DataSnapshotIDAttribute));
                // Both tests are needed. A marked property of another type is skipped, so SetValue
                // never gets a string for a non-string property.
                return isDefined && isString;
            }
        }
    }
}
