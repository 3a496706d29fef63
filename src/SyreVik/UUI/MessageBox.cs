/*
 * One reusable dialog prefab serves three modes: a plain message with an OK button, a yes/no
 * confirmation, and a text prompt. Each static Show method fetches the shared instance through
 * CanvasControl and clears it with Reset. It then fills in the texts and enables only its own
 * buttons and callback. OnConfirm and OnCancel hide the dialog and report the result to the one
 * callback left set.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace SyreVik.UUI
{
    public class MessageBox : MonoBehaviour
    {
        public Text Title;
        public Text Message;
        public InputField Input;

        /// <summary>
        /// At most one of these three is non-null at a time, because every Show method calls Reset
        /// before assigning its own.
        /// </summary>
        Action _messageCallback;
        Action<bool> _confirmCallback;
        Action<string> _inputCallback;

        public GameObject MessageOKButton;
        public GameObject ConfirmButton;
        public GameObject CancelButton;

        public static string Name = "UIPrefabs/MessageBox";

        public static void ShowMessage(string inTitle, string inMessage, Action inCallback )
        {
            // Showing while a dialog is already open reuses the same instance, so Reset discards
            // the earlier callback unanswered.
            MessageBox msgBox = CanvasControl.Instance.ShowPanel<MessageBox>(Name);
            if(msgBox == null)
                return;

            msgBox.Reset();
            msgBox.Title.text = inTitle;
            msgBox.Message.text = inMessage;            
            msgBox._messageCallback = inCallback;
            msgBox.MessageOKButton.SetActive(true);
        }
        
        public static void ShowConfirmMessage(string inTitle, string inMessage, Action<bool> inCallback)
        {
            MessageBox msgBox = CanvasControl.Instance.ShowPanel<MessageBox>(Name);
            if (msgBox == null)
                return;

            msgBox.Reset();

            msgBox.Title.text = inTitle;
            msgBox.Message.text = inMessage;
            msgBox._confirmCallback = inCallback;                                 
            msgBox.ConfirmButton.SetActive(true);            
            msgBox.CancelButton.SetActive(true);            
        }

        public static void ShowInputMessage(string inTitle, string inMessage, Action<string> inCallback)
        {
            MessageBox msgBox = CanvasControl.Instance.ShowPanel<MessageBox>(Name);
            if (msgBox == null)
                return;

            msgBox.Reset();
            msgBox.Title.text = inTitle;
            msgBox.Message.text = inMessage;
            msgBox._inputCallback = inCallback;
            msgBox.Input.gameObject.SetActive(true);
            msgBox.ConfirmButton.SetActive(true);
            msgBox.CancelButton.SetActive(true);            
            
        }

        void Start ()
        {
	    
        }

        /// <summary>
        /// The name matches Unity's editor Reset message, so the editor also calls this when the
        /// component is added or reset in the inspector.
        /// </summary>
        void Reset()
        {
            _messageCallback = null;
            _confirmCallback = null;
            _inputCallback = null;
            ConfirmButton.SetActive(false);
            MessageOKButton.SetActive(false);
            CancelButton.SetActive(false);
            // Cleared so that the text of an earlier prompt is not returned by the next input
            // dialog.
            Input.text = string.Empty;
            Input.gameObject.SetActive(false);
        }

        public void OnConfirm()
        {
            // Closed first and one callback only, so a dialog that the callback opens stays shown.
            gameObject.SetActive(false);

            if (_messageCallback != null)
                _messageCallback();
            else if (_confirmCallback != null)
                _confirmCallback(true);
            else if (_inputCallback != null)
                _inputCallback(Input.text);
        }

        public void OnCancel()
        {
            gameObject.SetActive(false);

            // Cancel on a plain message runs the same callback as OK, while an input dialog
            // reports cancel as null, distinct from an empty string confirmed with OK.
            if (_messageCallback != null)
                _messageCallback();
            else if (_confirmCallback != null)
                _confirmCallback(false);
            else if (_inputCallback != null)
                _inputCallback(null);
        }
    }
}
