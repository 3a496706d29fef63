/*
 * Loads a text table, either from a Resources asset named by DataFileName or from a stream, has
 * DataTable turn its rows into objects of T, and stores them in a dictionary keyed by what
 * DataKeyCallback returns for each object. The file-name constructor loads at once. DataMaps loads
 * again lazily while the map is still null, and Datas builds its list from the map on first read.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System;

namespace SyreVik.Util
{
	public class DataTableSource<T> where T :new()
	{
		public string DataFileName { get; private set; }
		public Func<T, string> DataKeyCallback;
		Dictionary<string, T> _dataMaps;
		List<T> _datas;

		public DataTableSource (string inDataFileName, Func<T, string> inDataKeyCallback)
		{
			DataFileName = inDataFileName;
			DataKeyCallback = inDataKeyCallback;
			Initial ();

			if (DataKeyCallback == null) {
				Debug.LogError ("DataKeyCallback of DataTableSource [" + DataFileName + "] can not be null!");
			}
		}

		public DataTableSource (StreamReader inDataStream, Func<T, string> inDataKeyCallback)
		{
			DataKeyCallback = inDataKeyCallback;
			Initial (inDataStream.ReadToEnd ());
		}

		public Dictionary<string, T> DataMaps {
			get {
				if (_dataMaps != null) {
					return _dataMaps;
				}
				Initial ();
				return _dataMaps;
			}
		}

		public void Initial (string inDataAsset)
		{ 
			// The earlier map is replaced before parsing, so a table whose row creation returns
			// null leaves an empty map, not the old one.
			_dataMaps = new Dictionary<string, T> ();
			DataTable table = new DataTable (inDataAsset);
			T[] rtnDatas = table.CreateDataObjectByTable<T> ();
			if (rtnDatas == null) {
				return;
			}

			foreach (T data in rtnDatas) {
				var key = DataKeyCallback (data);
				// Dictionary.Add throws when a key is already present or is null, so two rows
				// giving the same key stop the load partway through.
				_dataMaps.Add (key, data);
			}
		}

		public void Initial ()
		{
			TextAsset textAsset = Resources.Load (DataFileName) as TextAsset;
			// A missing asset leaves _dataMaps as it was, which is null on a first load, so
			// DataMaps tries loading again on every read.
			if (!textAsset) {
				Debug.LogError (DataFileName + " is not fund.");
				return;
			}

			Initial (textAsset.text);


		}

		public List<T> Datas {
			get {
				if (_datas != null) {
					return _datas;
				}
				// Built once from the map's values; later map changes are not reflected here. A
				// missing table gives an empty list that is not kept, so a later read retries.
				var m = DataMaps;
				if (m == null) {
					return new List<T> ();
				}
				_datas = new List<T> ();
				foreach (T data in m.Values) {
					_datas.Add (data);
				}

				return _datas;

			}

		}
   
		
	}

}
