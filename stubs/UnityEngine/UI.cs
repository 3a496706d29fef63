// Part of the plain stand-in of the Unity engine for running the scripts without Unity: the UnityEngine.UI Text and InputField (plain holders of their text).
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		[SerializeField] protected string m_Text = string.Empty;
		public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
	}

	public class InputField : MonoBehaviour
	{
		[SerializeField] protected string m_Text = string.Empty;
		public string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
	}
}
