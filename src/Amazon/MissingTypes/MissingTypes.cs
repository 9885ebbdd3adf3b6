/*
 * Declares a cloning interface and an ordered-dictionary interface whose entries can also be read,
 * written, inserted and removed by position.
 */
using System.Collections;

namespace Amazon.MissingTypes
{
	public interface ICloneable
	{
		object Clone();
	}

	public interface IOrderedDictionary : IEnumerable, ICollection, IDictionary
	{
		object this[int index] { get; set; }

		new IDictionaryEnumerator GetEnumerator();

		void Insert(int index, object key, object value);

		void RemoveAt(int index);
	}
}
