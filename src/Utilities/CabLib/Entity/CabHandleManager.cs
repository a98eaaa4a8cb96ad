using System;
using System.Collections.Generic;
using System.Linq;

namespace Torritix.DordeTor.Client.Utilities.CabLib.Entity
{
    /// <summary>
    /// A generic manager for the cab file handle
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal sealed class CabHandleManager<T> where T : class
    {
        /// <summary>
        /// List of handles
        /// </summary>
        private readonly List<T> handleList;

        /// <summary>
        /// Constructor for CabHandleManager
        /// </summary>
        public CabHandleManager()
        {
            handleList = new List<T>();
        }

        /// <summary>
        /// Property handles indexer
        /// </summary>
        /// <param name="handleData">Index in the list</param>
        /// <returns></returns>
        public T this[int handleData]
        {
            get
            {
                // Handles are 1-based, so 0, negative values and values past the end return null
                // instead of throwing.
                if (handleData > 0 && handleData <= handleList.Count)
                {
                    return handleList[handleData - 1];
                }
                return null;
            }
        }

        /// <summary>
        /// Method to Reallocate the handle
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int ReAllocHandle(T obj)
        {
            // Slots are never reused, because each call appends a new one. Two calls in a row
            // return 1 and 2.
            handleList.Add(obj);
            return handleList.Count;
        }

        /// <summary>
        /// Method to deAllocate the handle
        /// </summary>
        /// <param name="handleData"></param>
        public void DeAllocateHandle(int handleData)
        {
            if (handleData > 0 && handleData <= handleList.Count)
            {
                // The slot is cleared rather than removed, so later handles keep their positions.
                // After freeing 1, this[1] is null and this[2] is unchanged.
                handleList[handleData - 1] = null;
            }
        }
    }
}
