// Stands in for Foundation's value objects: NSString, NSNumber, NSNull, NSDate, NSUrl, NSData, NSError, NSAttributedString.
using System.Globalization;
using System.Text;

namespace Foundation
{
	public class NSString : NSObject, IComparable<NSString>
	{
		readonly string value;

		public NSString(string str)
		{
			value = str ?? throw new ArgumentNullException(nameof(str));
		}

		public static readonly NSString Empty = new NSString(string.Empty);

		public nint Length => value.Length;

		public override string ToString() => value;

		public int CompareTo(NSString other) => string.CompareOrdinal(value, other?.value);

		public override bool Equals(object obj) => obj is NSString other && other.value == value;

		public override int GetHashCode() => value.GetHashCode();

		public static bool operator ==(NSString a, NSString b) => a is null ? b is null : a.Equals(b);

		public static bool operator !=(NSString a, NSString b) => !(a == b);

		public static implicit operator string(NSString str) => str?.value;

		public static explicit operator NSString(string str) => str == null ? null : new NSString(str);
	}

	public class NSNumber : NSObject, IComparable<NSNumber>
	{
		// The number as given (a boxed bool, integer or floating-point value) and its Objective-C type code.
		readonly object value;
		readonly string objCType;

		NSNumber(object value, string objCType)
		{
			this.value = value;
			this.objCType = objCType;
		}

		public NSNumber(bool value) : this(value, "c") { }
		public NSNumber(sbyte value) : this(value, "c") { }
		public NSNumber(byte value) : this(value, "C") { }
		public NSNumber(short value) : this(value, "s") { }
		public NSNumber(ushort value) : this(value, "S") { }
		public NSNumber(int value) : this(value, "i") { }
		public NSNumber(uint value) : this(value, "I") { }
		public NSNumber(long value) : this(value, "q") { }
		public NSNumber(ulong value) : this(value, "Q") { }
		public NSNumber(float value) : this(value, "f") { }
		public NSNumber(double value) : this(value, "d") { }
		public NSNumber(nint value) : this((long)value, "q") { }
		public NSNumber(nfloat value) : this((double)value, "d") { }

		public static NSNumber FromBoolean(bool value) => new NSNumber(value);
		public static NSNumber FromByte(byte value) => new NSNumber(value);
		public static NSNumber FromInt16(short value) => new NSNumber(value);
		public static NSNumber FromInt32(int value) => new NSNumber(value);
		public static NSNumber FromInt64(long value) => new NSNumber(value);
		public static NSNumber FromUInt32(uint value) => new NSNumber(value);
		public static NSNumber FromUInt64(ulong value) => new NSNumber(value);
		public static NSNumber FromFloat(float value) => new NSNumber(value);
		public static NSNumber FromDouble(double value) => new NSNumber(value);

		public string ObjCType => objCType;

		bool IsFloating => value is float || value is double;

		long AsInt64 => value switch
		{
			bool b => b ? 1 : 0,
			float f => (long)f,
			double d => (long)d,
			ulong u => unchecked((long)u),
			_ => Convert.ToInt64(value, CultureInfo.InvariantCulture),
		};

		double AsDouble => value switch
		{
			bool b => b ? 1 : 0,
			_ => Convert.ToDouble(value, CultureInfo.InvariantCulture),
		};

		public bool BoolValue => IsFloating ? AsDouble != 0 : AsInt64 != 0;
		public sbyte SByteValue => unchecked((sbyte)AsInt64);
		public byte ByteValue => unchecked((byte)AsInt64);
		public short Int16Value => unchecked((short)AsInt64);
		public ushort UInt16Value => unchecked((ushort)AsInt64);
		public int Int32Value => unchecked((int)AsInt64);
		public uint UInt32Value => unchecked((uint)AsInt64);
		public long Int64Value => AsInt64;
		public ulong UInt64Value => value is ulong u ? u : unchecked((ulong)AsInt64);
		public nint NIntValue => (nint)AsInt64;
		public float FloatValue => (float)AsDouble;
		public double DoubleValue => AsDouble;
		public nfloat NFloatValue => (nfloat)AsDouble;

		public string StringValue => value switch
		{
			bool b => b ? "1" : "0",
			float f => f.ToString("R", CultureInfo.InvariantCulture),
			double d => d.ToString("R", CultureInfo.InvariantCulture),
			_ => Format(value),
		};

		public override string ToString() => StringValue;

		public nint Compare(NSNumber other) => CompareTo(other);

		public int CompareTo(NSNumber other)
		{
			if (other is null)
			{
				return 1;
			}
			return IsFloating || other.IsFloating ? AsDouble.CompareTo(other.AsDouble) : AsInt64.CompareTo(other.AsInt64);
		}

		public bool IsEqualToNumber(NSNumber other) => CompareTo(other) == 0;

		public override bool Equals(object obj) => obj is NSNumber other && CompareTo(other) == 0;

		public override int GetHashCode() => AsDouble.GetHashCode();

		public static implicit operator NSNumber(bool value) => new NSNumber(value);
		public static implicit operator NSNumber(int value) => new NSNumber(value);
		public static implicit operator NSNumber(long value) => new NSNumber(value);
		public static implicit operator NSNumber(float value) => new NSNumber(value);
		public static implicit operator NSNumber(double value) => new NSNumber(value);
		public static explicit operator bool(NSNumber number) => number.BoolValue;
		public static explicit operator int(NSNumber number) => number.Int32Value;
		public static explicit operator long(NSNumber number) => number.Int64Value;
		public static explicit operator float(NSNumber number) => number.FloatValue;
		public static explicit operator double(NSNumber number) => number.DoubleValue;
	}

	public sealed class NSNull : NSObject
	{
		NSNull()
		{
		}

		public static NSNull Null { get; } = new NSNull();

		public override string ToString() => "<null>";
	}

	public class NSDate : NSObject, IComparable<NSDate>
	{
		static readonly DateTime ReferenceDate = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public NSDate() : this((DateTime.UtcNow - ReferenceDate).TotalSeconds)
		{
		}

		NSDate(double secondsSinceReferenceDate)
		{
			SecondsSinceReferenceDate = secondsSinceReferenceDate;
		}

		public double SecondsSinceReferenceDate { get; }

		public double SecondsSince1970 => SecondsSinceReferenceDate + (ReferenceDate - DateTime.UnixEpoch).TotalSeconds;

		public static NSDate Now => new NSDate();

		public static NSDate FromTimeIntervalSinceReferenceDate(double seconds) => new NSDate(seconds);

		public static NSDate FromTimeIntervalSince1970(double seconds) => new NSDate(seconds - (ReferenceDate - DateTime.UnixEpoch).TotalSeconds);

		public NSDate AddSeconds(double seconds) => new NSDate(SecondsSinceReferenceDate + seconds);

		public static explicit operator DateTime(NSDate date) => ReferenceDate.AddSeconds(date.SecondsSinceReferenceDate);

		public static explicit operator NSDate(DateTime dateTime)
		{
			if (dateTime.Kind == DateTimeKind.Unspecified)
			{
				throw new ArgumentException("DateTime.Kind must be Utc or Local", nameof(dateTime));
			}
			return new NSDate((dateTime.ToUniversalTime() - ReferenceDate).TotalSeconds);
		}

		public int CompareTo(NSDate other) => SecondsSinceReferenceDate.CompareTo(other.SecondsSinceReferenceDate);

		public override bool Equals(object obj) => obj is NSDate other && other.SecondsSinceReferenceDate == SecondsSinceReferenceDate;

		public override int GetHashCode() => SecondsSinceReferenceDate.GetHashCode();

		public override string ToString() => ((DateTime)this).ToString("yyyy-MM-dd HH:mm:ss +0000", CultureInfo.InvariantCulture);
	}

	public class NSUrl : NSObject
	{
		readonly Uri uri;

		public NSUrl(string urlString)
		{
			AbsoluteString = urlString ?? throw new ArgumentNullException(nameof(urlString));
			Uri.TryCreate(urlString, UriKind.Absolute, out uri);
		}

		public static NSUrl FromString(string urlString)
		{
			if (urlString == null || !Uri.TryCreate(urlString, UriKind.RelativeOrAbsolute, out _))
			{
				return null;
			}
			return new NSUrl(urlString);
		}

		public static NSUrl CreateFileUrl(string path) => new NSUrl(new Uri(System.IO.Path.GetFullPath(path)).AbsoluteUri);

		public string AbsoluteString { get; }
		public NSUrl AbsoluteUrl => this;
		public string Scheme => uri?.Scheme;
		public string Host => uri?.Host;
		public string Path => uri != null ? Uri.UnescapeDataString(uri.AbsolutePath) : AbsoluteString;
		public string Query => uri != null && uri.Query.Length > 0 ? uri.Query.Substring(1) : null;
		public string Fragment => uri != null && uri.Fragment.Length > 0 ? uri.Fragment.Substring(1) : null;
		public bool IsFileUrl => uri?.IsFile ?? false;

		public override string ToString() => AbsoluteString;

		public override bool Equals(object obj) => obj is NSUrl other && other.AbsoluteString == AbsoluteString;

		public override int GetHashCode() => AbsoluteString.GetHashCode();

		public static implicit operator Uri(NSUrl url) => url == null ? null : new Uri(url.AbsoluteString, UriKind.RelativeOrAbsolute);

		public static implicit operator NSUrl(Uri uri) => uri == null ? null : new NSUrl(uri.OriginalString);
	}

	public class NSData : NSObject, IEnumerable<byte>
	{
		readonly byte[] bytes;

		public NSData() : this(Array.Empty<byte>())
		{
		}

		NSData(byte[] bytes)
		{
			this.bytes = bytes;
		}

		public static NSData FromArray(byte[] buffer) => new NSData((byte[])buffer.Clone());

		public static NSData FromString(string s) => new NSData(Encoding.UTF8.GetBytes(s));

		public static NSData FromStream(Stream stream)
		{
			using var copy = new MemoryStream();
			stream.CopyTo(copy);
			return new NSData(copy.ToArray());
		}

		public static NSData FromFile(string path) => File.Exists(path) ? new NSData(File.ReadAllBytes(path)) : null;

		public nuint Length => (nuint)bytes.Length;

		public byte this[nint index] => bytes[index];

		public byte[] ToArray() => (byte[])bytes.Clone();

		public Stream AsStream() => new MemoryStream(bytes, false);

		/// <summary>
		/// Foundation's Save returns false when the write fails, and with auxiliaryFile true it
		/// writes to a temporary file first and then moves it into place; this stub ignores
		/// auxiliaryFile, writes straight to the file, returns true on success, and lets any I/O
		/// exception propagate instead of returning false.
		/// </summary>
		public bool Save(string file, bool auxiliaryFile)
		{
			File.WriteAllBytes(file, bytes);
			return true;
		}

		public IEnumerator<byte> GetEnumerator() => ((IEnumerable<byte>)bytes).GetEnumerator();

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

		public override string ToString() => $"{{length = {bytes.Length}, bytes = 0x{Convert.ToHexString(bytes).ToLowerInvariant()}}}";
	}

	public class NSError : NSObject
	{
		public static readonly NSString LocalizedDescriptionKey = new NSString("NSLocalizedDescription");
		public static readonly NSString LocalizedFailureReasonErrorKey = new NSString("NSLocalizedFailureReason");

		public NSError() : this(new NSString("NSCocoaErrorDomain"), 0, null)
		{
		}

		public NSError(NSString domain, nint code, NSDictionary userInfo = null)
		{
			Domain = domain;
			Code = code;
			UserInfo = userInfo ?? new NSDictionary();
		}

		public static NSError FromDomain(NSString domain, nint code, NSDictionary userInfo = null) => new NSError(domain, code, userInfo);

		public string Domain { get; }
		public nint Code { get; }
		public NSDictionary UserInfo { get; }

		public string LocalizedDescription =>
			UserInfo[(NSObject)LocalizedDescriptionKey]?.ToString() ?? $"The operation couldn't be completed. ({Domain} error {Code}.)";

		public string LocalizedFailureReason => UserInfo[(NSObject)LocalizedFailureReasonErrorKey]?.ToString();

		public override string ToString() => LocalizedDescription;
	}

	/// <summary>
	/// Only the plain text is kept here, unlike Foundation's NSAttributedString, which also carries
	/// attributes (fonts, colours and the like) over ranges of the text; this stub has no
	/// constructor, property or method for attributes.
	/// </summary>
	public class NSAttributedString : NSObject
	{
		public NSAttributedString(string str)
		{
			Value = str ?? throw new ArgumentNullException(nameof(str));
		}

		public string Value { get; }

		public nint Length => Value.Length;

		public override string ToString() => Value;
	}

	/// <summary>
	/// Foundation's NSMutableAttributedString can be changed after it is made (appending, replacing
	/// text, setting attributes), but this stub adds nothing to its base, so its text stays as
	/// given to the constructor.
	/// </summary>
	public class NSMutableAttributedString : NSAttributedString
	{
		public NSMutableAttributedString(string str) : base(str)
		{
		}
	}
}
