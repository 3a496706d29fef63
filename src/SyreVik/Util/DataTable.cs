using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace SyreVik.Util
{
	/// <summary>
	/// A CSV table: the first non-empty line names the columns and every further non-empty line
	/// is a record. Cells are split on commas and trimmed.
	/// </summary>
	public class DataTable
	{
		private List<string> mColumns = new List<string>();
		private List<string[]> mRecords = new List<string[]>();

		public DataTable(string inText)
		{
			bool isHeader = true;
			foreach (string theLine in inText.Split('\n'))
			{
				if (theLine.Trim().Length == 0)
				{
					continue;
				}
				string[] theCells = Array.ConvertAll(theLine.Split(','), x => x.Trim());
				if (isHeader)
				{
					mColumns.AddRange(theCells);
					isHeader = false;
				}
				else
				{
					mRecords.Add(theCells);
				}
			}
		}

		public int RecordCount
		{
			get { return mRecords.Count; }
		}

		/// <summary>
		/// An unknown column or a missing cell gives an empty string.
		/// </summary>
		public string GetData(int inRow, string inColumn)
		{
			int theIndex = mColumns.IndexOf(inColumn);
			string[] theCells = mRecords[inRow];
			return (theIndex < 0 || theIndex >= theCells.Length) ? string.Empty : theCells[theIndex];
		}

		/// <summary>
		/// Zero when the cell is empty or not a whole number.
		/// </summary>
		public int GetIntData(int inRow, string inColumn)
		{
			int theValue;
			int.TryParse(GetData(inRow, inColumn), NumberStyles.Integer, CultureInfo.InvariantCulture, out theValue);
			return theValue;
		}

		/// <summary>
		/// One T per record, each public field of a plain type filled from the column of its name.
		/// Fields without a column or with an empty cell keep their defaults.
		/// </summary>
		public T[] CreateDataObjectByTable<T>()
		{
			T[] theResult = new T[RecordCount];
			FieldInfo[] theFields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance);
			for (int i = 0; i < RecordCount; ++i)
			{
				object theObject = Activator.CreateInstance<T>();
				foreach (FieldInfo theField in theFields)
				{
					string theCell = GetData(i, theField.Name);
					if (theCell.Length == 0 || !typeof(IConvertible).IsAssignableFrom(theField.FieldType))
					{
						continue;
					}
					theField.SetValue(theObject, Convert.ChangeType(theCell, theField.FieldType, CultureInfo.InvariantCulture));
				}
				theResult[i] = (T)theObject;
			}
			return theResult;
		}
	}
}
