// Stand-in for the Java bindings of Xamarin.Android (Java.Lang, Java.IO, Java.Util, Java.Net, Java.Sql,
// Java.Security) and Android.Runtime's JavaDictionary: values that wrap .NET ones, maps, real files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Java.Lang
{
    /// <summary>Base of the Java-side types; also wraps a string or number (ToString gives it back).</summary>
    public class Object : IDisposable
    {
        static readonly Dictionary<IntPtr, Object> handles = new Dictionary<IntPtr, Object>();
        static long lastHandle;
        IntPtr handle;
        internal readonly object Value;

        public Object() { }
        internal Object(object value) { Value = value; }

        internal static Object Wrap(object value) => value == null ? null : value as Object ?? new Object(value);

        public static implicit operator Object(string value) => value == null ? null : new Object(value);
        public static implicit operator Object(int value) => new Object(value);

        /// <summary>A handle that finds this object again (JavaDictionary over the same map).</summary>
        public IntPtr Handle
        {
            get
            {
                lock (handles)
                {
                    if (handle == IntPtr.Zero) { handle = new IntPtr(++lastHandle); handles[handle] = this; }
                    return handle;
                }
            }
        }

        internal static Object FromHandle(IntPtr h)
        {
            lock (handles) return handles.TryGetValue(h, out var o) ? o : null;
        }

        public override string ToString() =>
            Value != null ? Convert.ToString(Value, CultureInfo.InvariantCulture) : base.ToString();

        public override bool Equals(object obj) =>
            Value != null && obj is Object other && other.Value != null ? Value.Equals(other.Value) : ReferenceEquals(this, obj);

        public override int GetHashCode() => Value?.GetHashCode() ?? RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// Dispose does nothing in this stub and the handle stays registered, unlike
        /// Xamarin.Android, where disposing releases the Java peer and Handle becomes IntPtr.Zero.
        /// </summary>
        public void Dispose() { }
    }

    public interface ICharSequence { }

    /// <summary>Text handed to text watchers and menu titles.</summary>
    internal sealed class CharSequence : Object, ICharSequence, Android.Text.IEditable
    {
        readonly string text;
        public CharSequence(string text) { this.text = text ?? ""; }
        public override string ToString() => text;
    }

    public class Throwable : Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public void PrintStackTrace() => Console.Error.WriteLine(ToString());
    }

    public class IllegalStateException : Throwable
    {
        public IllegalStateException(string message) : base(message) { }
    }

    public class IllegalArgumentException : Throwable
    {
        public IllegalArgumentException(string message) : base(message) { }
    }
}

namespace Java.IO
{
    public interface ISerializable { }

    public class IOException : Java.Lang.Throwable
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException() { }
        public FileNotFoundException(string message) : base(message) { }
    }

    /// <summary>A path on the real file system.</summary>
    public class File : Java.Lang.Object
    {
        public static readonly string Separator = "/";
        public File(string path) { Path = path.Length > 1 ? path.TrimEnd('/') : path; }   // as Java, without a trailing separator
        public string Path { get; }
        public bool Exists() => System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);
        public bool Mkdir()
        {
            if (Exists()) return false;
            string parent = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path));
            if (!System.IO.Directory.Exists(parent)) return false;
            System.IO.Directory.CreateDirectory(Path);
            return true;
        }
        public bool Delete()
        {
            if (System.IO.File.Exists(Path)) { System.IO.File.Delete(Path); return true; }
            if (System.IO.Directory.Exists(Path) && !System.IO.Directory.EnumerateFileSystemEntries(Path).Any()) { System.IO.Directory.Delete(Path); return true; }
            return false;
        }
        public override string ToString() => Path;
    }

    public abstract class OutputStream : Java.Lang.Object
    {
        public abstract void Write(byte[] buffer, int offset, int count);
        public virtual void Close() { }
    }

    /// <summary>Writes a real file; each Write appends and flushes (the app never closes it).</summary>
    public class FileOutputStream : OutputStream
    {
        readonly string path;
        public FileOutputStream(string path)
        {
            this.path = path;
            try { System.IO.File.WriteAllBytes(path, Array.Empty<byte>()); }
            catch (Exception e) when (e is System.IO.IOException || e is UnauthorizedAccessException)
            { throw new FileNotFoundException(path + ": " + e.Message); }
        }
        public override void Write(byte[] buffer, int offset, int count)
        {
            using var s = new System.IO.FileStream(path, System.IO.FileMode.Append);
            s.Write(buffer, offset, count);
        }
    }
}

namespace Java.Util
{
    using JObject = Java.Lang.Object;

    internal interface IJavaMap
    {
        IEnumerable<KeyValuePair<JObject, JObject>> Entries { get; }
    }

    public interface IEnumeration
    {
        bool HasMoreElements { get; }
        JObject NextElement();
    }

    sealed class Enumeration : JObject, IEnumeration
    {
        readonly IEnumerator<JObject> items;
        bool has;
        public Enumeration(IEnumerable<JObject> items) { this.items = items.ToList().GetEnumerator(); has = this.items.MoveNext(); }
        public bool HasMoreElements => has;
        public JObject NextElement()
        {
            // Throws InvalidOperationException in this stub, unlike Java, whose enumerations throw
            // NoSuchElementException.
            if (!has) throw new InvalidOperationException("NoSuchElementException");
            var e = items.Current;
            has = items.MoveNext();
            return e;
        }
    }

    /// <summary>What Hashtable and TreeMap share: a map of Java objects over a .NET dictionary.</summary>
    public abstract class JavaMap : JObject, Java.IO.ISerializable, IJavaMap
    {
        readonly IDictionary<JObject, JObject> map;
        protected JavaMap(IDictionary<JObject, JObject> map) { this.map = map; }
        public JObject Put(JObject key, JObject value)
        {
            map.TryGetValue(key, out var old);
            map[key] = value;
            return old;
        }
        public JObject Get(JObject key) => key != null && map.TryGetValue(key, out var v) ? v : null;
        public bool ContainsKey(JObject key) => key != null && map.ContainsKey(key);
        public IEnumeration Keys() => new Enumeration(map.Keys);
        IEnumerable<KeyValuePair<JObject, JObject>> IJavaMap.Entries => map;
    }

    /// <summary>Keys in the order they were first put.</summary>
    public class Hashtable : JavaMap
    {
        /// <summary>
        /// Null values are stored, and Get or ContainsKey with a null key gives null or false.
        /// Java's Hashtable throws NullPointerException for a null key or a null value.
        /// </summary>
        public Hashtable() : base(new Dictionary<JObject, JObject>()) { }
    }

    /// <summary>Sorted by key (strings as Java compares them).</summary>
    public class TreeMap : JavaMap
    {
        public TreeMap() : base(new SortedDictionary<JObject, JObject>(new KeyOrder())) { }

        sealed class KeyOrder : IComparer<JObject>
        {
            public int Compare(JObject a, JObject b)
            {
                // Keys of different types are compared by their text in this stub, unlike Java's
                // TreeMap with natural ordering, which throws ClassCastException.
                if (a?.Value is IComparable x && b?.Value != null && x.GetType() == b.Value.GetType()) return x.CompareTo(b.Value);
                return string.CompareOrdinal(a?.ToString(), b?.ToString());
            }
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2, DoNotRegister = 16 }

    /// <summary>A live view of the Java map whose Handle it is given.</summary>
    public class JavaDictionary<K, V> : IEnumerable<KeyValuePair<K, V>>
    {
        readonly Java.Util.IJavaMap map;
        /// <summary>
        /// The ownership argument is ignored, and only Count and enumeration are offered, unlike
        /// Xamarin.Android's JavaDictionary, which implements the full IDictionary.
        /// </summary>
        public JavaDictionary(IntPtr handle, JniHandleOwnership transfer)
        {
            map = Java.Lang.Object.FromHandle(handle) as Java.Util.IJavaMap
                ?? throw new ArgumentException("the handle is not a Java map", nameof(handle));
        }
        public int Count => map.Entries.Count();
        public IEnumerator<KeyValuePair<K, V>> GetEnumerator() =>
            map.Entries.Select(e => new KeyValuePair<K, V>(To<K>(e.Key), To<V>(e.Value))).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        static T To<T>(Java.Lang.Object o)
        {
            if (o == null) return default;
            if (typeof(T) == typeof(string)) return (T)(object)o.ToString();
            if (o.Value is T t) return t;
            if (o is T same) return same;
            return (T)Convert.ChangeType(o.ToString(), typeof(T), CultureInfo.InvariantCulture);
        }
    }
}

// Imported by the app, nothing used from them.
namespace Java.Net { public sealed class URLEncoder { } }
namespace Java.Sql { public sealed class Timestamp { } }
namespace Java.Security { public sealed class KeyStore { } }
