using System;
using System.Collections;
using System.Collections.Generic;

namespace IXLAVO.Util
{
	/// <summary>
	/// This class stores collection of objects of given type
	/// and allows the identification of outstanding objects.
	/// Items are first added to the internal list of outstanding objects
	/// and removed as they are accounted for.
	/// </summary>
	public class TrackedCollection<T>: IEnumerable<T>
	{
		public TrackedCollection()
		{
			mlock = new object();
			outstanding= new List<T>();
		}
		public int	OutstandingCount{	get{	lock(mlock){ return outstanding.Count;}}}
		public void TrackElement( T item)
		{
			lock( mlock) {
				outstanding.Add( item);		//Add to the item list.
			}
		}
		//An item is no longer outstanding or we don't care.
		//The item must be kept intact.
		public void	Clear()
		{
			lock( mlock) {
				outstanding.Clear();
			}
		}
		public bool IsOutstanding( T item)
		{
			lock( mlock) {
				return outstanding.Contains( item);
			}
		}
		public bool AccountedFor( T item)
		{
			lock( mlock) {
				// Removes only the first equal item, so an item tracked twice stays outstanding
				// after one call.
				return outstanding.Remove( item);
			}
		}
		public void AccountedFor( List<T> items)
		{
			// Items that are not outstanding are skipped silently. The whole list is handled under
			// one lock.
			lock( mlock)
				foreach( T itm in items)
					outstanding.Remove( itm);
		}
		public bool AllAccountedFor
		{
			// Reads the count under the lock, but the result may be out of date as soon as it
			// returns.
			get{ return OutstandingCount==0;}
		}
		IEnumerator<T> IEnumerable<T>.GetEnumerator()
		{
			// Enumeration happens outside the lock, so adding or removing items while a caller
			// iterates can make the enumerator throw.
			return outstanding.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return outstanding.GetEnumerator();
		}
		public T FindOutstanding(System.Predicate<T> match)
		{
			if (match == null)
			{
				throw new System.ArgumentNullException();
			}
			lock (mlock)
			{
				// Returns default(T) when nothing matches, which for value types cannot be told
				// apart from a match.
				return outstanding.Find(match);
			}
		}

		public List<T> FindAllOutstanding(System.Predicate<T> match)
		{
			if (match == null)
			{
				throw new System.ArgumentNullException();
			}
			lock (mlock)
			{
				return outstanding.FindAll(match);
			}
		}

		public string	getDiagnosticDescription()
		{
			lock( mlock){
				if( outstanding.Count==0)
					return string.Format( "There are no outstanding {0}.", typeof(T).Name);
				string	r= "";
				foreach( T itm in outstanding)
					r+= string.Format( "There is an outstanding {0}: \"{1}\"\r\n", typeof(T).Name, itm.ToString());
				return r;
			}
		}
		List<T>	outstanding;
		object	mlock;
	}
}
