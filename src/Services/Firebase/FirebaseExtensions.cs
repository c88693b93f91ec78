/*
 * Converts values between .NET objects and Foundation objects for the native Firebase APIs,
 * recursing through dictionaries and arrays. ToNative handles string, bool, the listed numeric
 * types, Dictionary<object, object> and List<object>; anything else becomes null. FromNative goes
 * the other way and picks the .NET numeric type from the NSNumber's Objective-C type code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using LanvaNix.ExtensionMethods;
namespace LanvaNix.Services.Firebase
{
    public static class FirebaseExtensions
    {
        /// <summary>
        /// Types not matched here fall to default and become null. That includes decimal, uint, and
        /// typed collections such as List&lt;string&gt; or Dictionary&lt;string, object&gt;.
        /// </summary>
        public static NSObject? ToNative(this object obj)
        {
            if (obj == null)
            {
                return null;
            }
            switch (obj)
            {
                case string s:
                    return new NSString(s);
                case bool b:
                    return new NSNumber(b);
                case byte bs:
                    return new NSNumber(bs);
                case int i:
                    return new NSNumber(i);
                case long l:
                    return new NSNumber(l);
                case short s:
                    return new NSNumber(s);
                case float f:
                    return new NSNumber(f);
                case double d:
                    return new NSNumber(d);
                case Dictionary<object, object> dictionary:
                    // Values and Keys enumerate in matching order, so the two arrays pair up. Keys
                    // are turned into strings with ToString, so an int key 5 becomes "5".
                    return NSDictionary.FromObjectsAndKeys(dictionary.Values.Select(item => item.ToNative()).ToArray(), dictionary.Keys.Select(k => new NSString(k.ToString())).ToArray());
                case List<object> list:
                    return NSArray.FromNSObjects(list.Select(item => item.ToNative()).ToArray());
                default:
                    return null;
            }
        }
        /// <summary>
        /// Returns null for null, for NSNull and for any Foundation type not listed below.
        /// </summary>
        public static object? FromNative(this NSObject nsObject)
        {
            if (nsObject == null || nsObject is NSNull)
            {
                return null;
            }
            switch (nsObject)
            {
                case NSString nsString:
                    return nsString.ToString();
                case NSNumber nsNumber:
                    {
                        // The first character of ObjCType is the Objective-C type encoding. 'c'
                        // (char) and 'B' map to bool, 's' to short, 'i' to int, 'l' and 'q' to
                        // long, 'f' to float and 'd' to double. Any other code, such as an
                        // unsigned type, throws ArgumentException.
                        switch (nsNumber.ObjCType[0])
                        {
                            case 'c':
                                return nsNumber.BoolValue;
                            case 'B':
                                return nsNumber.BoolValue;
                            case 's':
                                return nsNumber.Int16Value;
                            case 'i':
                                return nsNumber.Int32Value;
                            case 'l':
                            case 'q':
                                return nsNumber.Int64Value;
                            case 'f':
                                return nsNumber.FloatValue;
                            case 'd':
                                return nsNumber.DoubleValue;
                            default:
                                throw new ArgumentException("Unsupported NSNumber type: " + nsNumber.ObjCType);
                        }
                    }
                case NSDictionary nsDictionary:
                    {
                        var dictionary = new Dictionary<object, object>();
                        foreach (var item in nsDictionary)
                        {
                            var k = item.Key.FromNative();
                            var v = item.Value.FromNative();
                            // Entries whose key or value converts to null are dropped, so NSNull
                            // and unsupported values disappear instead of being stored as null.
                            if (k != null && v != null)
                            {
                                dictionary.Add(k, v);
                            }
                        }
                        return dictionary;
                    }
                case NSArray nsArray:
                    {
                        var list = new List<object>();
                        foreach (var item in nsArray)
                        {
                            var obj = item.FromNative();
                            // Null elements are dropped, so the list can be shorter than the array
                            // and the items after a dropped one shift to lower indexes.
                            if (obj != null)
                            {
                                list.Add(obj);
                            }
                        }
                        return list;
                    }
                default:
                    return null;
            }
        }
    }
}
