/*
 * Pairs an error ID with a message; ToString joins them, e.g. "E0001_timeout".
 */
using UnityEngine;

public class WWWError
{
	public static string WWW_ERROR="E0001";
    
	public string ID;

	public string Message;

    public WWWError(string inID, string inMessage)
    {
        ID = inID;
        Message = inMessage;
    }

    public override string ToString()
    {
        return ID+"_"+Message;
    }
}
