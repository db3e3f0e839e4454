/*
 * A dictionary of named lists keyed by each list's own name, so Add takes the key from Name. The
 * string indexer scans the values by name and returns null when none match.
 */
namespace Rennetix.Base.Generic
{
	public class NamedListCollection<T> : SerializableDictionary<string, NamedList<T>>
	{
		public NamedListCollection()
			: base()
		{
		}

		public void Add(NamedList<T> _NamedList)
		{
			Add(_NamedList.Name, _NamedList);
		}

		public override string ToString()
		{
			string _s = "";

			foreach (NamedList<T> l in this.Values)
			{
				_s += "-----------------------------------------------------------------\n";
				_s += l.ToString();
			}

			return _s;
		}

		public NamedList<T> this[string name]
		{
			get
			{
				foreach (NamedList<T> l in this.Values)
				{
					if (l.Name == name)
						return l;
				}

				// Didn't find it
				return null;
			}
		}
	}
}
