/*
 * Keeps an in-memory, per-key store that is filled on demand by a subclass loader and emptied by
 * update notifications. Get answers from the dictionary or calls the overridable getItem and
 * stores the result. Subclass constructors call subscribeToUpdate so that onExpiration runs when
 * matching changes are announced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Caching;
using System.Web.Caching;
using TWS_Database;
using TWS_Constants;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;

namespace SelleNia
{
    public abstract class CCacheBase<T> where T : class
    {
        protected Dictionary<string, T> _items;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void subscribeToUpdate(params EUpdateWhat[] whats)
        {
            foreach (EUpdateWhat what in whats)
            {
                CContext.Controllers.Update.Subscribe(what, onExpiration);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T Get(string key)
        {
            // The lock stays held while getItem runs, so concurrent requests for one missing key
            // load it once; a null key makes ContainsKey throw.
            lock (_items)
            {
                if (_items.ContainsKey(key)) return _items[key];
                T item = getItem(key);
                // Null results are not stored, so an unknown key is looked up again on every call.
                if (item != null) _items.Add(key, item);
                return item;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T[] Get(string[] keys)
        {
            List<T> items = new List<T>();
            foreach(var key in keys)
            {
                items.Add(Get(key));
            }
            return items.ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual T getItem(string key)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void onExpiration(string key)
        {
            lock (_items)
            {
                // A null or empty key clears every entry; any other key removes only that entry,
                // and an absent key is ignored.
                if (string.IsNullOrEmpty(key)) _items.Clear();
                else _items.Remove(key);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected CCacheBase()
        {
            _items = new Dictionary<string,T>();
        }
    }
}
