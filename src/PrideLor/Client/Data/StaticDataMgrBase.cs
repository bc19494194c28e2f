/*
 * Reads count-prefixed record tables from an XQFileStream into a Dictionary, an XQHashtable or a
 * List. Each overload clears its target, reads a ushort count, then for each record constructs a
 * new T, lets it Load itself from the stream, passes it with its index to the optional callback,
 * and stores it. Records whose ID is 0 are dropped (IsDataValid decides this for the generic-key
 * form), and a repeated key is logged while the first record stays. Every record advances the
 * stream, so several tables in one stream must be loaded in file order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data
{
    public class StaticDataMgrBase
    {
        /// <summary>
        /// The callback runs before the ID and duplicate checks, so it also sees records that are
        /// not stored. For IDs 5, 0, 5, the first 5 is stored, 0 is skipped silently, and the
        /// second 5 is logged.
        /// </summary>
        protected void _Load<T>(XQFileStream file, Dictionary<uint, T> dic, Action<T, ushort> action)
            where T : IStaticDataBase, new()
        {
            // Clearing first makes a reload replace the table rather than merge into it.
            dic.Clear();

            ushort Num = 0;
            file.ReadUShort(ref Num);
            for(ushort index = 0; index < Num; ++index)
            {
                T data = new T();
                data.Load(file);

                if(null != action)
                {
                    action(data, index);
                }

                if (!dic.ContainsKey(data.ID))
                {
                    if (data.ID != 0)
                    {
                        dic.Add(data.ID, data);
                    }
                }
                else
                {
                    Debug.LogError(data.GetType() + " Has SameKey : " + data.ID);
                }
            }                        
        }

        protected void _Load<T>(XQFileStream file, Dictionary<uint, T> dic)
            where T : IStaticDataBase, new()
        {
            _Load<T>(file, dic, null);
        }

        /// <summary>
        /// Same sequence as the Dictionary form, but the target is an XQHashtable keyed by the
        /// record ID.
        /// </summary>
        protected void _Load<T>(XQFileStream file, XQHashtable hash, Action<T, ushort> action)
            where T : IStaticDataBase, new()
        {
            hash.Clear();

            ushort Num = 0;
            file.ReadUShort(ref Num);
            for (ushort index = 0; index < Num; ++index)
            {
                T data = new T();
                data.Load(file);

                if (null != action)
                {
                    action(data, index);
                }

                if (!hash.ContainsKey(data.ID))
                {
                    if (data.ID != 0)
                    {
                        hash.Add(data.ID, data);
                    }
                }
                else
                {
                    Debug.LogError(data.GetType() + " Has SameKey : " + data.ID);
                }
            }
        }

        protected void _Load<T>(XQFileStream file, XQHashtable hash)
            where T : IStaticDataBase, new()
        {
            _Load<T>(file, hash, null);
        }

        /// <summary>
        /// This form has no duplicate check. Two records with ID 7 are both kept, in file order;
        /// only ID 0 is dropped.
        /// </summary>
        protected void _Load<T>(XQFileStream file, List<T> list, Action<T, ushort> action)
            where T : IStaticDataBase, new()
        {
            list.Clear();

            ushort Num = 0;
            file.ReadUShort(ref Num);
            for(ushort index = 0; index < Num; ++index)
            {
                T data = new T();
                data.Load(file);

                if (null != action)
                {
                    action(data, index);
                }

                if(data.ID != 0)
                {
                    list.Add(data);
                }
            }
        }

        protected void _Load<T>(XQFileStream file, List<T> list)
            where T : IStaticDataBase, new()
        {
            _Load<T>(file, list, null);
        }

        protected void _Load<TKey, TValue>(XQFileStream file, ref Dictionary<TKey, TValue> dic)
            where TValue : IStaticDataBase<TKey>, new()
        {
            _Load<TKey, TValue>(file, ref dic, null);
        }

        /// <summary>
        /// The ref parameter lets a null dictionary be created here, so callers need not allocate
        /// it. Validity comes from IsDataValid rather than from a zero ID.
        /// </summary>
        protected void _Load<TKey, TValue>(XQFileStream file, ref Dictionary<TKey, TValue> dic, Action<TValue, ushort> action) 
            where TValue : IStaticDataBase<TKey>, new()
        {
            if (null == dic)
            {
                dic = new Dictionary<TKey, TValue>();
            }
            else
            {
                dic.Clear();
            }

            // Uses the value-returning ReadUShort form, but still reads the same ushort count
            // before the records.
            ushort num = file.ReadUShort();
            for (ushort index = 0; index < num; ++index)
            {
                TValue value = new TValue();
                value.Load(file);

                if (null != action)
                {
                    action(value, index);
                }

                if (!dic.ContainsKey(value.Key))
                {
                    if (value.IsDataValid)
                    {
                        dic.Add(value.Key, value);
                    }
                }
                else
                {
                    Debug.LogError(value.GetType() + " Has SameKey : " + value.Key);
                }
            }
        }
    }
}
