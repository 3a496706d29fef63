// The start: plays the host's part for the two scenes on the stand-in engine and reads typed commands.
using System;
using System.Globalization;
using System.Text;
using Assets.Scripts.Scene;
using SyreVik.Framework;
using SyreVik.Network;
using SyreVik.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static class Program
	{
		const string USAGE = "usage: Example title | game <stage ID>  [--server <url>]";

		public static int Main(string[] args)
		{
			string theServer = "http://127.0.0.1:8888";
			// --server may appear anywhere, and its value is the next argument; a trailing
			// --server with nothing after it leaves the default.
			int theServerArg = Array.IndexOf(args, "--server");
			if (theServerArg >= 0 && theServerArg + 1 < args.Length)
				theServer = args[theServerArg + 1];
			// Exit code 2 for no arguments, an unknown first word, or game without a stage ID;
			// title ignores any further words.
			if (args.Length == 0 || (args[0] == "game" && args.Length < 2) || (args[0] != "title" && args[0] != "game"))
			{
				Console.Error.WriteLine(USAGE);
				return 2;
			}

			EngineHost.EchoLog = true;
			// Setup runs before any scene loads, because it registers the scenes and sets the
			// server.
			Setup(theServer);
			if (args[0] == "title")
				Application.LoadLevel(GameScenes.TITLE);
			else if (!GameScenes.PlayStage(args[1]))
			{
				Console.Error.WriteLine("no stage " + args[1]);
				return 2;
			}
			EngineHost.Frame();
			Console.WriteLine(Commands.Show());

			string theLine;
			// The loop ends on a quit request from the host, at end of input, or on a line reading
			// quit.
			while (!EngineHost.QuitRequested && (theLine = Console.ReadLine()) != null)
			{
				if (theLine.Trim() == "quit")
					break;
				Console.Write(Commands.Execute(theLine));
			}
			return 0;
		}

		/// <summary>Points the game at the server (never the address in the code) and registers the scenes.</summary>
		public static void Setup(string inServerURL)
		{
			Uri theServer = new Uri(inServerURL);
			// The scheme and host go to SERVER_IP and the port goes separately; a URL without a
			// port gets the scheme's default from Uri, 80 for http.
			NetworkProxy.SERVER_IP = theServer.Scheme + "://" + theServer.Host;
			NetworkProxy.SERVER_PORT = theServer.Port;
			GameScenes.Register();
		}
	}

	public static class Commands
	{
		public const string HELP = "commands: wait <s> | press <x> <y> | move <x> <y> | release | key escape | click <object> <method> | type <text> | pause | resume | panel <path> | next <scene> | show | quit\n";

		static float Number(string inText)
		{
			return float.Parse(inText, CultureInfo.InvariantCulture);
		}

		/// <summary>Runs one command line; answers what it prints.</summary>
		public static string Execute(string inLine)
		{
			// Runs of spaces count as one separator; a blank line does nothing and runs no frame.
			string[] theWords = inLine.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (theWords.Length == 0)
				return string.Empty;
			try
			{
				switch (theWords[0])
				{
				// wait returns at once, skipping the single Frame that the other commands end
				// with.
				case "wait": EngineHost.Run(Number(theWords[1])); return string.Empty;
				case "press": EngineHost.MouseDown(Number(theWords[1]), Number(theWords[2])); break;
				case "move": EngineHost.MouseMove(Number(theWords[1]), Number(theWords[2])); break;
				case "release": EngineHost.MouseUp(); break;
				case "key":
					if (theWords[1] != "escape")
						return "only: key escape\n";
					EngineHost.PressEscape();
					break;
				case "click":
					// GameObject.Find sees only active objects; the (Clone) retry catches copies
					// that Instantiate named after their prefab.
					GameObject theTarget = GameObject.Find(theWords[1]) ?? GameObject.Find(theWords[1] + "(Clone)");
					if (theTarget == null)
						return "no shown object " + theWords[1] + "\n";
					theTarget.SendMessage(theWords[2]);
					break;
				case "type":
					InputField theInput = UnityEngine.Object.FindObjectOfType<InputField>();
					if (theInput == null)
						return "no input box shown\n";
					// The text is everything after the word type, trimmed, so inner spaces
					// survive: "type  my name" gives "my name".
					theInput.text = inLine.Trim().Substring(4).Trim();
					break;
				case "pause": EngineHost.SendApplicationPause(true); break;
				case "resume": EngineHost.SendApplicationPause(false); break;
				case "panel": GameManager.GetFramework<UIManager>().ShowPanel(theWords[1], "AnchorCenter"); break;
				// next goes through the current entry point, which loads the named scene once any
				// transition its subclass runs has ended.
				case "next": EntryPointHelper.SendEvent(EntryEvent.UI_GO_NEXT_SCENE, theWords[1]); break;
				case "show": return Show();
				default: return HELP;
				}
			}
			catch (IndexOutOfRangeException)
			{
				// A missing argument and a word that is no number both answer with the command
				// list.
				return HELP;
			}
			catch (FormatException)
			{
				return HELP;
			}
			EngineHost.Frame();
			return string.Empty;
		}

		/// <summary>What the screen shows: texts, sprites, shown panels and the books left to right.</summary>
		public static string Show()
		{
			StringBuilder theText = new StringBuilder();
			theText.AppendLine("scene: " + Application.loadedLevelName + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
			theText.Append("panels:");
			// FindObjectsOfType finds only active objects, so hidden panels are not listed.
			foreach (UIBasePanel thePanel in UnityEngine.Object.FindObjectsOfType<UIBasePanel>())
				theText.Append(" " + thePanel.name);
			theText.AppendLine();
			// Text meshes inside a book are its number labels, which are shown in the books list
			// below instead.
			foreach (tk2dTextMesh theMesh in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>())
				if (UICommon.GetParentComponent<BookControl>(theMesh.transform) == null)
					theText.AppendLine("text " + theMesh.name + ": " + theMesh.text);
			foreach (Dynamic3DText theLabel in UnityEngine.Object.FindObjectsOfType<Dynamic3DText>())
				theText.AppendLine("text " + theLabel.name + ": " + theLabel.Text);
			foreach (Text theLabel in UnityEngine.Object.FindObjectsOfType<Text>())
				theText.AppendLine("text " + theLabel.name + ": " + theLabel.text);
			foreach (InputField theInput in UnityEngine.Object.FindObjectsOfType<InputField>())
				theText.AppendLine("input " + theInput.name + ": " + theInput.text);
			// A sprite is listed only if it has a name set, an alpha above 0 and no MeshCollider;
			// this leaves out the transparent fade cover and the collection pictures.
			foreach (tk2dBaseSprite theSprite in UnityEngine.Object.FindObjectsOfType<tk2dBaseSprite>())
				if (theSprite.CurrentSpriteName.Length > 0 && theSprite.color.a > 0 && theSprite.GetComponent<MeshCollider>() == null)
					theText.AppendLine("sprite " + theSprite.name + ": " + theSprite.CurrentSpriteName);

			BookcaseControl theBookcase = UnityEngine.Object.FindObjectOfType<BookcaseControl>();
			if (theBookcase != null && Camera.main != null)
			{
				theText.AppendLine("books, left to right (type number [flipped] screen x):");
				foreach (BookSet theSet in theBookcase.BookSetList)
				{
					theText.Append(theSet == theBookcase.m_SelectBook ? "  held set:" : "  set:");
					foreach (BookControl theBook in theSet.BookList)
					{
						float theX = Camera.main.WorldToScreenPoint(theBook.transform.position).x;
						// Each book prints its Type up to and including the first underscore, its
						// number, "flipped" when IsReverse, and its screen x rounded to a whole
						// number: Type x_y, number 3, flipped, at 412.6 gives [x_ 3 flipped
						// x=413].
						theText.Append(string.Format(CultureInfo.InvariantCulture, " [{0} {1}{2} x={3:0}]",
							theBook.Type.Split('_')[0] + "_", theBook.GetBookNumber(), theBook.IsReverse ? " flipped" : string.Empty, theX));
					}
					theText.AppendLine();
				}
			}
			return theText.ToString();
		}
	}
}
