/*
 * Keeps HotKey objects in an exact-size array and raises DataAdded or DataRemoved with the
 * affected index. Every Add and Remove builds a new array and replaces the old one. HotKeys
 * returns that internal array itself, so a reference kept across an Add or Remove goes stale. The
 * indexer setter writes in place and raises no event.
 */
using System;
using System.Collections.Generic;

namespace Hotkeys
{
    public class ListHotKeys
    {
        /// <summary>
        /// Starts empty rather than null, so Count is 0 and IndexOf returns -1 before any Add.
        /// </summary>
        HotKey[] array = new HotKey[0];

        public HotKey[] HotKeys { 
            get { 
                return array;
            }
        }
        public int Count {
            get
            {
                return array.Length;
            }
        }
        public HotKey this[int idx]
       {
            get
            {
                return array[idx];
            }

            set
            {
                array[idx] = value;
            }
        }
        /// <summary>
        /// Duplicates are allowed. For example, with 2 items the new array has length 3, the hotkey
        /// goes to index 2, and DataAdded gets index 2.
        /// </summary>
        public void Add(HotKey hotKey)
        {
            HotKey[] nArray = new HotKey[array.Length + 1];

            array.CopyTo(nArray, 0);
            nArray[array.Length] = hotKey;

            array = nArray;
            OnDataAdded(hotKey,array.Length - 1);
        }
        /// <summary>
        /// Removes only the first match. If [a,b,c] loses b, idx is 1: a is copied, then one item,
        /// c, moves from index 2 to index 1, giving [a,c] and DataRemoved(b, 1). A missing item
        /// changes nothing and raises no event.
        /// </summary>
        public void Remove(HotKey hotKey)
        {
            int idx = IndexOf(hotKey);
            if (idx >= 0)
            {
                HotKey[] nArray = new HotKey[array.Length - 1];
                Array.Copy(array, 0, nArray, 0, idx);
                Array.Copy(array, idx + 1, nArray, idx, array.Length - idx - 1);
                array = nArray;
                OnDataRemoved(hotKey, idx);
            }
        }
        public int IndexOf(HotKey hotKey)
        {
            for (int i = 0; i < array.Length; i++)
            {
                // Compares with hotKey.Equals, so a null argument throws once the list has any
                // item.
                if (hotKey.Equals(array[i]))
                    return i;
            }
            return -1;
        }
        public event DataAddedEvent DataAdded;
        public event DataRemovedEvent DataRemoved;

        private void OnDataAdded(HotKey hotKeyAdded, int idx)
        {
            if (DataAdded != null)
            {
                DataAdded(hotKeyAdded, idx);
            }
        }
        private void OnDataRemoved(HotKey hotKeyRemoved, int idx)
        {
            if (DataRemoved != null)
            {
                DataRemoved(hotKeyRemoved, idx);
            }
        }
    }
}
