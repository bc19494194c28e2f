using System;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Base of the loaders that fill a static table manager from a buffer (a data file or a
    /// server message). Succeeded tells whether the last load read the whole table.
    /// </summary>
    public class StaticDataLoader
    {
        private Func<XQFileStream, bool> m_Load = null;

        public bool Succeeded { get; protected set; }

        public StaticDataLoader()
        {
        }

        /// <summary>
        /// A loader for one table: load is the manager's Load method.
        /// </summary>
        public StaticDataLoader(Func<XQFileStream, bool> load)
        {
            m_Load = load;
        }

        public virtual void LoadDataFromBuffer(byte[] bytes)
        {
            LoadWith(bytes, m_Load);
        }

        /// <summary>
        /// Opens bytes and runs load; a short or missing buffer logs an error and fails.
        /// </summary>
        protected bool LoadWith(byte[] bytes, Func<XQFileStream, bool> load)
        {
            Succeeded = false;
            if (bytes == null || load == null)
            {
                Debug.LogError(GetType().Name + " has no data to load");
                return false;
            }
            XQFileStream stream = new XQFileStream();
            stream.Open(bytes);
            bool ret = load(stream);
            Succeeded = ret && !stream.IsFailed;
            if (!Succeeded)
            {
                Debug.LogError(GetType().Name + " load data failed!");
            }
            return Succeeded;
        }
    }
}
