/*
 * Typed, serializable list of ImportColumnData entries with lookups by each entry's Ordinal and a
 * copy that holds each entry's own Copy result.
 */
using System;
using System.Collections;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	[Serializable]		// シリアル化を可能にする
	public class ImportColumnDataCollection : System.Collections.CollectionBase
	{
		public ImportColumnData this[int index]
		{
			get { return  (ImportColumnData)List[index]; }
			set { List[index] = value; }
		}

		public void Add(ImportColumnData value)
		{
			List.Add(value);
		}

		public void Insert(int index, ImportColumnData value)
		{
			List.Insert(index, value);
		}

		public void Remove(ImportColumnData value)
		{
			List.Remove(value);
		}

		public bool Contains(ImportColumnData value)
		{
			return List.Contains(value);
		}

		/// <summary>
		/// Linear scan; true as soon as any entry has this ordinal.
		/// </summary>
		public bool Contains(int ordinal)
		{
			foreach(ImportColumnData importColumnData in List)
			{
				if(importColumnData.Ordinal == ordinal) return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the first entry whose Ordinal matches, or null when none does, so callers must
		/// check for null.
		/// </summary>
		public ImportColumnData GetValue(int ordinal)
		{
			for(int i=0; i<List.Count; i++)
			{
				if(((ImportColumnData)List[i]).Ordinal == ordinal) return (ImportColumnData)List[i];
			}
			return null;
		}

		/// <summary>
		/// The new collection holds the Copy() results, not the original entries.
		/// </summary>
		public ImportColumnDataCollection Copy()
		{
			ImportColumnDataCollection importColumnDataCollection = new ImportColumnDataCollection();
			foreach(ImportColumnData importColumnData in List)
			{
				importColumnDataCollection.List.Add(importColumnData.Copy());
			}
			return importColumnDataCollection;
		}
	}
}
