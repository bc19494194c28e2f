/*
 * A string-keyed event bus. Listeners register under an event name, and the key also carries the
 * delegate's type name, so one name used with different argument lists keeps separate chains. All
 * Messenger classes share MessengerInternal.eventTable. AddListener combines a handler into the
 * key's multicast delegate, and RemoveListener takes one out and drops the key when the chain is
 * empty. Broadcast looks up the chain for its own Callback type and invokes it.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Common.Messengers
{
    /// <summary>
    /// The listener table shared by the messengers: one delegate per event name and signature.
    /// A broadcast with no listener does nothing unless the mode asks for one.
    /// </summary>
    internal static class MessengerInternal
    {
        /// <summary>
        /// One entry per key, holding a multicast delegate with every listener added under it.
        /// Every Messenger class below reads and writes this one table.
        /// </summary>
        public static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
        /// <summary>
        /// With this default, a broadcast that finds no listener returns quietly.
        /// </summary>
        public static readonly MessengerMode DEFAULT_MODE = MessengerMode.DONT_REQUIRE_LISTENER;

        private static string Key(string eventType, Type callbackType)
        {
            // FullName includes generic arguments, so "Ev" with a Callback<int> and "Ev" with a
            // Callback<string> get separate keys.
            return eventType + "|" + callbackType.FullName;
        }

        public static void AddListener(string eventType, Delegate callback)
        {
            // Keys on the handler's runtime type, which for the typed wrappers below is the type
            // their Broadcast looks up. A null handler throws on GetType.
            string key = Key(eventType, callback.GetType());
            Delegate d;
            eventTable.TryGetValue(key, out d);
            // For a new key d is null and Combine returns the handler alone. Adding the same
            // handler twice makes it run twice per broadcast.
            eventTable[key] = Delegate.Combine(d, callback);
        }

        public static void RemoveListener(string eventType, Delegate callback)
        {
            string key = Key(eventType, callback.GetType());
            Delegate d;
            if (eventTable.TryGetValue(key, out d))
            {
                // Remove takes out the last occurrence of the handler; a handler never added
                // leaves d unchanged.
                d = Delegate.Remove(d, callback);
                if (d == null)
                {
                    // Drops the key once its last listener is gone, so GetListener returns null
                    // and REQUIRE_LISTENER mode throws.
                    eventTable.Remove(key);
                }
                else
                {
                    eventTable[key] = d;
                }
            }
        }

        public static Delegate GetListener(string eventType, Type callbackType, MessengerMode mode)
        {
            Delegate d;
            eventTable.TryGetValue(Key(eventType, callbackType), out d);
            // Only REQUIRE_LISTENER turns a missing listener into an exception; other modes return
            // null.
            if (d == null && mode == MessengerMode.REQUIRE_LISTENER)
            {
                throw new InvalidOperationException("Broadcasting message " + eventType + " but no listener found.");
            }
            return d;
        }
    }

    public static class Messenger
    {
        public static void AddListener(string eventType, Callback handler)
        {
            MessengerInternal.AddListener(eventType, handler);
        }

        public static void RemoveListener(string eventType, Callback handler)
        {
            MessengerInternal.RemoveListener(eventType, handler);
        }

        public static void Broadcast(string eventType)
        {
            Broadcast(eventType, MessengerInternal.DEFAULT_MODE);
        }

        public static void Broadcast(string eventType, MessengerMode mode)
        {
            // The stored delegate has exactly this type because the key includes it, so the cast
            // yields either the chain or null.
            Callback callback = MessengerInternal.GetListener(eventType, typeof(Callback), mode) as Callback;
            if (callback != null)
            {
                // Runs the listeners in the order they were added. The chain is fetched before the
                // call, so a listener that adds or removes handlers affects only later broadcasts.
                // An exception stops the remaining listeners and reaches the caller.
                callback();
            }
        }
    }

    /// <summary>
    /// Same pattern for one argument, keyed on Callback&lt;T&gt;. A listener added through
    /// Messenger&lt;int&gt; is not reached by Messenger&lt;long&gt;.Broadcast with the same name.
    /// </summary>
    public static class Messenger<T>
    {
        public static void AddListener(string eventType, Callback<T> handler)
        {
            MessengerInternal.AddListener(eventType, handler);
        }

        public static void RemoveListener(string eventType, Callback<T> handler)
        {
            MessengerInternal.RemoveListener(eventType, handler);
        }

        public static void Broadcast(string eventType, T arg1)
        {
            Broadcast(eventType, arg1, MessengerInternal.DEFAULT_MODE);
        }

        public static void Broadcast(string eventType, T arg1, MessengerMode mode)
        {
            Callback<T> callback = MessengerInternal.GetListener(eventType, typeof(Callback<T>), mode) as Callback<T>;
            if (callback != null)
            {
                callback(arg1);
            }
        }
    }

    /// <summary>
    /// Two-argument variant. Its key uses Callback&lt;T, U&gt;, so the order of the type arguments
    /// must match between adding and broadcasting.
    /// </summary>
    public static class Messenger<T, U>
    {
        public static void AddListener(string eventType, Callback<T, U> handler)
        {
            MessengerInternal.AddListener(eventType, handler);
        }

        public static void RemoveListener(string eventType, Callback<T, U> handler)
        {
            MessengerInternal.RemoveListener(eventType, handler);
        }

        public static void Broadcast(string eventType, T arg1, U arg2)
        {
            Broadcast(eventType, arg1, arg2, MessengerInternal.DEFAULT_MODE);
        }

        public static void Broadcast(string eventType, T arg1, U arg2, MessengerMode mode)
        {
            Callback<T, U> callback = MessengerInternal.GetListener(eventType, typeof(Callback<T, U>), mode) as Callback<T, U>;
            if (callback != null)
            {
                callback(arg1, arg2);
            }
        }
    }

    /// <summary>
    /// Three-argument variant, keyed on Callback&lt;T, U, V&gt;.
    /// </summary>
    public static class Messenger<T, U, V>
    {
        public static void AddListener(string eventType, Callback<T, U, V> handler)
        {
            MessengerInternal.AddListener(eventType, handler);
        }

        public static void RemoveListener(string eventType, Callback<T, U, V> handler)
        {
            MessengerInternal.RemoveListener(eventType, handler);
        }

        public static void Broadcast(string eventType, T arg1, U arg2, V arg3)
        {
            Broadcast(eventType, arg1, arg2, arg3, MessengerInternal.DEFAULT_MODE);
        }

        public static void Broadcast(string eventType, T arg1, U arg2, V arg3, MessengerMode mode)
        {
            Callback<T, U, V> callback = MessengerInternal.GetListener(eventType, typeof(Callback<T, U, V>), mode) as Callback<T, U, V>;
            if (callback != null)
            {
                callback(arg1, arg2, arg3);
            }
        }
    }

    /// <summary>
    /// Four-argument variant, keyed on Callback&lt;T, U, V, X&gt;.
    /// </summary>
    public static class Messenger<T, U, V, X>
    {
        public static void AddListener(string eventType, Callback<T, U, V, X> handler)
        {
            MessengerInternal.AddListener(eventType, handler);
        }

        public static void RemoveListener(string eventType, Callback<T, U, V, X> handler)
        {
            MessengerInternal.RemoveListener(eventType, handler);
        }

        public static void Broadcast(string eventType, T arg1, U arg2, V arg3, X arg4)
        {
            Broadcast(eventType, arg1, arg2, arg3, arg4, MessengerInternal.DEFAULT_MODE);
        }

        public static void Broadcast(string eventType, T arg1, U arg2, V arg3, X arg4, MessengerMode mode)
        {
            Callback<T, U, V, X> callback = MessengerInternal.GetListener(eventType, typeof(Callback<T, U, V, X>), mode) as Callback<T, U, V, X>;
            if (callback != null)
            {
                callback(arg1, arg2, arg3, arg4);
            }
        }
    }

    /// <summary>
    /// Five-argument variant, keyed on Callback&lt;T, U, V, X, Y&gt;.
    /// </summary>
    public static class Messenger<T, U, V, X, Y>
    {
        public static void AddListener(string eventType, Callback<T, U, V, X, Y> handler)
        {
            MessengerInternal.AddListener(eventType, handler);
        }

        public static void RemoveListener(string eventType, Callback<T, U, V, X, Y> handler)
        {
            MessengerInternal.RemoveListener(eventType, handler);
        }

        public static void Broadcast(string eventType, T arg1, U arg2, V arg3, X arg4, Y arg5)
        {
            Broadcast(eventType, arg1, arg2, arg3, arg4, arg5, MessengerInternal.DEFAULT_MODE);
        }

        public static void Broadcast(string eventType, T arg1, U arg2, V arg3, X arg4, Y arg5, MessengerMode mode)
        {
            Callback<T, U, V, X, Y> callback = MessengerInternal.GetListener(eventType, typeof(Callback<T, U, V, X, Y>), mode) as Callback<T, U, V, X, Y>;
            if (callback != null)
            {
                callback(arg1, arg2, arg3, arg4, arg5);
            }
        }
    }

    /// <summary>
    /// Six arguments is the largest arity here; each variant repeats the same lookup, cast and
    /// invoke.
    /// </summary>
    public static class Messenger<T, U, V, X, Y, Z>
    {
        public static void AddListener(string eventType, Callback<T, U, V, X, Y, Z> handler)
        {
            MessengerInternal.AddListener(eventType, handler);
        }

        public static void RemoveListener(string eventType, Callback<T, U, V, X, Y, Z> handler)
        {
            MessengerInternal.RemoveListener(eventType, handler);
        }

        public static void Broadcast(string eventType, T arg1, U arg2, V arg3, X arg4, Y arg5, Z arg6)
        {
            Broadcast(eventType, arg1, arg2, arg3, arg4, arg5, arg6, MessengerInternal.DEFAULT_MODE);
        }

        public static void Broadcast(string eventType, T arg1, U arg2, V arg3, X arg4, Y arg5, Z arg6, MessengerMode mode)
        {
            Callback<T, U, V, X, Y, Z> callback = MessengerInternal.GetListener(eventType, typeof(Callback<T, U, V, X, Y, Z>), mode) as Callback<T, U, V, X, Y, Z>;
            if (callback != null)
            {
                // As in the other variants, a null result from the cast means no listener, and the
                // broadcast ends without effect.
                callback(arg1, arg2, arg3, arg4, arg5, arg6);
            }
        }
    }
}
