using System;
using System.Collections.Generic;

/// <summary> Wrapper for a dictionary with change events </summary>
/// <typeparam name="TKey"> The type of the key. </typeparam>
/// <typeparam name="TValue"> The type of the value. </typeparam>
public class ObservableSortedList<TKey, TValue>
{
	/// <summary> An event queue for all listeners interested in CollectionChanged events. </summary>
	public event Action CollectionChanged;

	/// <summary>
	/// Holds the caller's dictionary itself; edits made to it directly raise no event, and key
	/// order comes from that dictionary.
	/// </summary>
	private readonly IDictionary<TKey, TValue> _collection;

	/// <summary> Gets the number of elements contained in the <see cref="T:System.Collections.Generic.IDictionary`2" />. </summary>
	/// <returns> The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1" />. </returns>
	public int Count => ( (ICollection<KeyValuePair<TKey, TValue>>) _collection ).Count;

	/// <summary> Initializes a new instance of the <see cref="ObservableSortedList{TKey, TValue}" /> class. </summary>
	/// <param name="collection"> The collection. </param>
	/// <exception cref="ArgumentNullException"> Thrown when one or more required arguments are null. </exception>
	public ObservableSortedList( IDictionary<TKey, TValue> collection )
	{
		if( collection == null ) throw new ArgumentNullException( "collection" );
		this._collection = collection;
	}

	/// <summary> Raises the collection changed event. </summary>
	protected virtual void OnCollectionChanged()
	{
		// With no subscribers there is nothing to call.
		if( CollectionChanged == null ) return;
		CollectionChanged();
	}

	/// <summary> Adds or ignores. </summary>
	/// <param name="key"> The key. </param>
	/// <param name="value"> The value. </param>
	public void AddOrIgnore( TKey key, TValue value = default( TValue ) )
	{
		// An existing key keeps its old value and raises no event.
		if( _collection.ContainsKey( key ) ) return;
		_collection.Add( key, value );
		OnCollectionChanged();
	}

	/// <summary> Removes the given key. </summary>
	/// <param name="key"> The key to remove. </param>
	public void Remove( TKey key )
	{
		// Remove the object and fire the event
		if( _collection.Remove( key ) )
			OnCollectionChanged();
	}

	/// <summary> Clears this object to its blank/initial state. </summary>
	public void Clear()
	{
		_collection.Clear();
		// Raised even when the dictionary was already empty.
		OnCollectionChanged();
	}

	/// <summary>   Returns a string that represents the current object. </summary>
	/// <returns>   A string that represents the current object. </returns>
	public override string ToString () { return string.Join( " ", _collection.Keys ); }
}
