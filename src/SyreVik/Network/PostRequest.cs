/*
 * Builds the POST form: key, command and guid first, then each data entry as a text field via
 * ToString. Constructing the WWW starts the request to the given URL.
 */
using UnityEngine;
using System.Collections;
using SimpleJson;

namespace SyreVik.Network
{
    public class PostRequest
    {
        public static WWW CreateWWW(string key, string command, string guid, string url, System.Collections.IDictionary data)
        {
			
			WWWForm form = new WWWForm();
			form.AddField("key", key);
			form.AddField("command", command);
			form.AddField("guid", guid);
			if (data != null) {
				foreach (string paramKey in data.Keys) {
					Debug.Log("Add Param:"+paramKey+"= "+data[paramKey]);
					form.AddField(paramKey, data[paramKey].ToString());
				}
			}
            return new WWW(url, form);
        }
    }
}
