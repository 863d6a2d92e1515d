// Stand-in for the UnityScript runtime (UnityScript.Lang): the dynamic Array and the enumeration helpers
// that converted `for (x in list)` loops call.
using System.Collections;

namespace UnityScript.Lang
{
	// A list of objects; setting an index past the end grows it, filling with null.
	public class Array : CollectionBase
	{
		public Array() { }

		// Nulls are allowed, as in UnityScript.
		protected override void OnValidate(object value) { }

		public object this[int index]
		{
			get { return InnerList[index]; }
			set
			{
				while (InnerList.Count <= index) InnerList.Add(null);
				InnerList[index] = value;
			}
		}

		public int length
		{
			get { return InnerList.Count; }
			set
			{
				while (InnerList.Count < value) InnerList.Add(null);
				if (InnerList.Count > value) InnerList.RemoveRange(value, InnerList.Count - value);
			}
		}

		public int Push(object value) { InnerList.Add(value); return InnerList.Count; }

		public void Add(object value) { InnerList.Add(value); }

		public void clear() { InnerList.Clear(); }

		// A copy of a built-in array's elements.
		public static implicit operator Array(System.Array a)
		{
			Array r = new Array();
			if (a != null) foreach (object o in a) r.InnerList.Add(o);
			return r;
		}
	}

	public static class UnityRuntimeServices
	{
		// An enumerator over a list can write the loop variable back to the list (see Update).
		class ListEnumerator : IEnumerator
		{
			internal readonly IList list;
			internal int index = -1;
			internal ListEnumerator(IList list) { this.list = list; }
			public object Current { get { return list[index]; } }
			public bool MoveNext() { return ++index < list.Count; }
			public void Reset() { index = -1; }
		}

		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null) return new object[0].GetEnumerator();
			IList list = obj as IList;
			if (list != null) return new ListEnumerator(list);
			IEnumerator e = obj as IEnumerator;
			if (e != null) return e;
			return ((IEnumerable)obj).GetEnumerator();
		}

		// Stores a changed loop variable back into the list being enumerated.
		public static void Update(IEnumerator e, object newValue)
		{
			ListEnumerator le = e as ListEnumerator;
			if (le != null && !le.list.IsReadOnly && !ReferenceEquals(le.list[le.index], newValue)) le.list[le.index] = newValue;
		}
	}
}
