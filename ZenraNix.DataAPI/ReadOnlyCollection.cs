/*
 * Wraps an array as a fixed, read-only list that can be used through IList<T>, IList and
 * ICollection. Every read is passed on to the array, and every method that would change the list
 * throws NotSupportedException. The array is the only data member, so serialization stores and
 * restores just the items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	/// <summary>
	/// Provides base class for a generic collection that enables
	/// binary serialization.
	/// </summary>
	/// <typeparam name="TItem">
	/// The type from which this collection will contain.
	/// </typeparam>
	[DataContract]
	public class ReadOnlyCollection<TItem> : IList<TItem>, IList, ICollection
	{
        /// <summary>
        /// DataContractSerializer creates objects without running field initializers, so this field
        /// is null after deserialization. The SyncRoot getter recreates it in that case.
        /// </summary>
        private object _syncRoot = new Object();

		[DataMember]
		private TItem[] ItemArray { get; set; }

		/// <summary>
		/// Stores the caller's array reference without copying it, so later changes to that array
		/// show through this collection. A null array is accepted here, and later reads such as
		/// Count or the indexer then throw.
		/// </summary>
		public ReadOnlyCollection(TItem[] itemArray)
		{
            ItemArray = itemArray;
		}

        public int IndexOf(TItem item)
        {
            // Uses the default equality of TItem and returns -1 when the item is not found.
            return Array.IndexOf(ItemArray, item);
        }

        public void Insert(int index, TItem item)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        public TItem this[int index]
        {
            // An index outside 0..Count-1 raises the array's IndexOutOfRangeException.
            get { return ItemArray[index]; }
            set { throw new NotSupportedException(); }
        }

        public void Add(TItem item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public bool Contains(TItem item)
        {
            return ItemArray.Contains(item);
        }

        public void CopyTo(TItem[] array, int arrayIndex)
        {
            // Throws if the destination array is too small to hold Count items starting at
            // arrayIndex.
            ItemArray.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return ItemArray.Length; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Remove(TItem item)
        {
            throw new NotSupportedException();
        }

        IEnumerator<TItem> IEnumerable<TItem>.GetEnumerator()
        {
            // A foreach over a variable of this class type binds to the public non-generic
            // GetEnumerator, so items come back as object and are cast to the loop variable. Code
            // that holds the collection as IEnumerable<TItem> gets this typed enumerator instead.
            return ((IEnumerable<TItem>) ItemArray).GetEnumerator();
        }

        public IEnumerator GetEnumerator()
        {
            return ItemArray.GetEnumerator();
        }

        int IList.Add(object value)
        {
            throw new NotSupportedException();
        }

        void IList.Clear()
        {
            throw new NotSupportedException();
        }

        bool IList.Contains(object value)
        {
            // The cast throws InvalidCastException when value is not a TItem, unlike
            // IList.IndexOf, which simply returns -1 for such a value.
            return Contains((TItem)value);
        }

        int IList.IndexOf(object value)
        {
            return Array.IndexOf(ItemArray, value);
        }

        void IList.Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        bool IList.IsFixedSize
        {
            get { return true; }
        }

        bool IList.IsReadOnly
        {
            get { return true; }
        }

        void IList.Remove(object value)
        {
            throw new NotSupportedException();
        }

        void IList.RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        object IList.this[int index]
        {
            get { return ItemArray[index]; }
            set { throw new NotSupportedException(); }
        }

        void ICollection.CopyTo(Array array, int index)
        {
            ItemArray.CopyTo(array, index);
        }

        int ICollection.Count
        {
            get { return ItemArray.Length; }
        }

        bool ICollection.IsSynchronized
        {
            // Returns false, so callers that need thread safety must lock on SyncRoot.
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            // A non-null field is returned directly. Otherwise CompareExchange stores a new object
            // only if the field is still null, and it returns the previous value: null if this
            // call stored the object, in which case the final ?? reads the stored object back.
            // This way, concurrent callers all receive the same lock object.
            get { return _syncRoot ?? System.Threading.Interlocked.CompareExchange(ref _syncRoot, new Object(), null) ?? _syncRoot; }
        }
	}
}
