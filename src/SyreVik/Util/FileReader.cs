/*
 * Reads text assets from the Resources Tables path. One helper hands the text to DataTable to
 * build an array of T. The other splits the text into lines, then splits each line after the first
 * on commas into a list of strings.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SyreVik.Util
{
	public class FileReader
	{
		public FileReader ()
		{
		}



		public static T[] CreateDataObjectByTable<T> (string fileName)
		{

			TextAsset textAsset = Resources.Load ("Tables/" + fileName) as TextAsset;
			DataTable table = new DataTable (textAsset.text);
			return table.CreateDataObjectByTable<T> ();  
		}

		public static List<List<string>> GetDataFromFile (string fileName)
		{
			TextAsset textAsset = Resources.Load ("Tables/" + fileName) as TextAsset;
			var stringReader = new StringReader (textAsset.text);
			var linesList = new List<string> ();
			while (true) {
				string line = stringReader.ReadLine ();
				if (line == null) {
					break;
				}
				linesList.Add (line);
			}


			var row = new List<List<string>> ();
			// Skips the first line (the header), so a file with fewer than two lines yields
			// an empty list.
			for (int i = 1; i < linesList.Count; ++i) {
				var lineStr = linesList [i];
				// Split keeps empty fields, so the line a,,b gives three items with an empty
				// middle one.
				var items = lineStr.Split (',');
				var rowItem = new List<string> ();
				for (int j = 0; j < items.Length; ++j) {
					rowItem.Add (items [j]);
				}

				row.Add (rowItem);
			}
			return row;
		}
		 
		 
	}
}
