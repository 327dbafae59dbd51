/*
 * Typed list of LabelData over CollectionBase: items live in the base List, and the indexer casts
 * them back on read.
 */
using System;
using System.Collections;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	[Serializable()]
	public class LabelDataCollection : System.Collections.CollectionBase
	{
		public LabelData this[int index]
		{
			get { return (LabelData)List[index]; }
			set { List[index] = value; }
		}

		public void Add(LabelData value)
		{
			List.Add(value);
		}
		public void Insert(int index, LabelData value)
		{
			List.Insert(index, value);
		}
		public void Remove(LabelData value)
		{
			List.Remove(value);
		}
	}
}
