using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System;

namespace SyreVik.Util
{
	/// <summary>
	/// Rows are cached by the string key DataKeyCallback returns; two rows with the same key make
	/// loading throw.
	/// </summary>
	public class DataTableSource<T> where T :new()
	{
		public string DataFileName { get; private set; }
		public Func<T, string> DataKeyCallback;
		Dictionary<string, T> _stDataMaps;
		List<T> _stDatas;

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
				if (_stDataMaps != null) {
					return _stDataMaps;
				}
				// If the resource is missing, the map stays null, so this getter returns null and
				// retries loading on the next access.
				Initial ();
				return _stDataMaps;
			}
		}

		public void Initial (string inDataAsset)
		{ 
			_stDataMaps = new Dictionary<string, T> ();
			DataTable table = new DataTable (inDataAsset);
			T[] rtnDatas = table.CreateDataObjectByTable<T> ();
			// A null result leaves the map empty rather than null.
			if (rtnDatas == null) {
				return;
			}

			foreach (T data in rtnDatas) {
				var key = DataKeyCallback (data);
				_stDataMaps.Add (key, data);
			}
		}

		public void Initial ()
		{
			TextAsset textAsset = Resources.Load (DataFileName) as TextAsset;
			if (!textAsset) {
				Debug.LogError (DataFileName + " is not fund.");
				return;
			}

			Initial (textAsset.text);


		}

		public List<T> Datas {
			get {
				if (_stDatas != null) {
					return _stDatas;
				}
				// Built once from the map's values; later map changes are not reflected here. A
				// missing table gives an empty list that is not kept, so a later read retries.
				var m = DataMaps;
				if (m == null) {
					return new List<T> ();
				}
				_stDatas = new List<T> ();
				foreach (T data in m.Values) {
					_stDatas.Add (data);
				}

				return _stDatas;

			}

		}
   
		
	}

}
