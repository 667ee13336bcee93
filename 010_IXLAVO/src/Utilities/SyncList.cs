/*
 * Wraps a List so that each member works on it under one private lock, which makes every single
 * call atomic; a sequence of calls such as Contains then Add is not atomic as a whole.
 */
using System;
using System.Collections;
using System.Collections.Generic;


namespace Utilities
{
    public class SyncList<SettingValue> : IEnumerable<SettingValue>
	{
		private List<SettingValue> items;


		private object syncRoot;


		public SyncList()
		{
			syncRoot = new object();
			items = new List<SettingValue>();
		}


		public int Count
		{
			get
			{
				lock (syncRoot)
				{
					return items.Count;
				}
			}
		}


		// Methods to manipulate the list in one locked operation
		public void Add(SettingValue item)
		{
			lock (syncRoot)
			{
				items.Add(item);
			}
		}


		public void Clear()
		{
			lock (syncRoot)
			{
				items.Clear();
			}
		}


		public bool Contains(SettingValue item)
		{
			lock (syncRoot)
			{
				return items.Contains(item);
			}
		}


		public bool Remove(SettingValue item)
		{
			lock (syncRoot)
			{
				return items.Remove(item);
			}
		}


		/// <summary>
		/// All removals happen under one hold of the lock, so no other thread sees a partial
		/// removal; each entry removes only its first equal item, and absent items are ignored.
		/// </summary>
		public void Remove(List<SettingValue> itemsToRemove)
		{
			lock (syncRoot)
			{
				foreach (SettingValue item in itemsToRemove)
					items.Remove(item);
			}
		}


		/// <summary>
		/// Reads Count under its own lock, so the answer can already be out of date when the caller
		/// uses it.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return Count == 0;
			}
		}


		#region IEnumerable<SettingValue> Members


		IEnumerator<SettingValue> IEnumerable<SettingValue>.GetEnumerator()
		{
			lock (syncRoot)
			{
				// Returns an enumerator over a copy made under the lock, so callers can iterate
				// while other threads change the list, without seeing those changes.
				return new List<SettingValue>(items).GetEnumerator();
			}
		}
		#endregion


		#region IEnumerable Members


		IEnumerator IEnumerable.GetEnumerator()
		{
			lock (syncRoot)
			{
				return new List<SettingValue>(items).GetEnumerator();
			}
		}
		#endregion


		public SettingValue Find(Predicate<SettingValue> match)
		{
			// A null predicate throws before the lock is taken.
			if (match == null)
				throw new ArgumentNullException();


			lock (syncRoot)
			{
				return items.Find(match);
			}
		}


		public List<SettingValue> FindAll(Predicate<SettingValue> match)
		{
			if (match == null)
				throw new ArgumentNullException();


			lock (syncRoot)
			{
				return items.FindAll(match);
			}
		}


		/// <summary>
		/// Lists one line per item, such as "Int32 = 5" followed by a newline for
		/// SyncList&lt;int&gt;; an empty list gives "Int32 Count = 0" with no newline.
		/// </summary>
		public string Describe()
		{
			lock (syncRoot)
			{
				if (items.Count == 0)
					return string.Format("{0} Count = 0", typeof(SettingValue).Name);


				string result = "";
				foreach (SettingValue item in items)
					result += string.Format("{0} = {1}", typeof(SettingValue).Name, item) + "\n";


				return result;
			}
		}
	}
}
