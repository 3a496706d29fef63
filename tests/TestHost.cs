using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// A fresh engine for each test: empty scene, fresh PlayerPrefs file, seeded Random, the example's
	/// assets and scenes registered, and the game's session statics cleared.
	/// </summary>
	public abstract class TestHost : IDisposable
	{
		protected GameServer.Server Server;

		protected TestHost(int inSeed = 1)
		{
			EngineHost.Reset();
			EngineHost.PlayerPrefsFile = Path.Combine(Path.GetTempPath(), "bookcase-tests-" + Guid.NewGuid().ToString("N") + ".txt");
			UnityEngine.Random.InitState(inSeed);
			SetStatic(typeof(ResultPanel), "sGameCount", 0);
			SetStatic(typeof(SyreVik.Localization.WelviraLocalization), "sInstance", null);
			SetStatic(typeof(SyreVik.CrossPromotion.WelviraCrossPromotion), "sIsAdListGet", false);
			SetStatic(typeof(SyreVik.CrossPromotion.WelviraCrossPromotion), "OnAdListReceived", null);
			Program.Setup("http://127.0.0.1:9");
		}

		public virtual void Dispose()
		{
			if (Server != null)
				Server.Stop();
			File.Delete(EngineHost.PlayerPrefsFile);
		}

		protected static void SetStatic(Type inType, string inField, object inValue)
		{
			inType.GetField(inField, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, inValue);
		}

		/// <summary>Starts the stand-in server on a free loopback port and points the game at it.</summary>
		protected void StartServer()
		{
			TcpListener theProbe = new TcpListener(IPAddress.Loopback, 0);
			theProbe.Start();
			int thePort = ((IPEndPoint)theProbe.LocalEndpoint).Port;
			theProbe.Stop();
			Server = new GameServer.Server(thePort);
			Server.Start();
			Program.Setup("http://127.0.0.1:" + thePort);
		}

		/// <summary>Runs frames until the condition holds, failing after the given seconds.</summary>
		protected static void RunUntil(Func<bool> inCondition, float inSeconds = 10)
		{
			for (float t = 0; !inCondition(); t += 1f / 60)
			{
				Assert.True(t < inSeconds, "timed out");
				EngineHost.Frame();
			}
		}

		protected static string Do(params string[] inCommands)
		{
			return string.Concat(inCommands.Select(Commands.Execute));
		}

		protected static T Find<T>() where T : UnityEngine.Object
		{
			return UnityEngine.Object.FindObjectOfType<T>();
		}

		/// <summary>Loads the Title scene through the example and runs its first frame.</summary>
		protected static void Title()
		{
			Application.LoadLevel(GameScenes.TITLE);
			EngineHost.Frame();
		}

		/// <summary>Starts a stage with the tutorial already seen, and runs the countdown.</summary>
		protected static BookcaseControl StartStage(string inStageID)
		{
			PlayerPrefs.SetInt("IsSeeTutorial", 1);
			Assert.True(GameScenes.PlayStage(inStageID));
			EngineHost.Run(4);
			return Find<BookcaseControl>();
		}

		/// <summary>Screen x of the first book of a set.</summary>
		protected static float ScreenX(BookSet inSet)
		{
			return Camera.main.WorldToScreenPoint(inSet.BookList[0].transform.position).x;
		}

		/// <summary>Drags a set with the hand to the screen x, as a finger would, and lets it settle.</summary>
		protected static void Drag(BookSet inSet, float inToX)
		{
			float theX = ScreenX(inSet);
			Do("press " + theX + " 200");
			for (float x = theX; Math.Abs(x - inToX) > 1; x += Math.Sign(inToX - x) * Math.Min(60, Math.Abs(inToX - x)))
				Do("move " + x + " 200");
			Do("move " + inToX + " 200", "wait 1", "release", "wait 1.5");
		}

		/// <summary>
		/// Sorts every type by dragging runs to the far left: for each type, the run holding its last
		/// book first, then the run that ends just before the leftmost one.
		/// </summary>
		protected static void Solve(BookcaseControl inBookcase)
		{
			for (int theMoves = 0; theMoves < 60 && inBookcase.BookSetList.Count > 0; theMoves++)
			{
				List<BookSet> theSets = inBookcase.BookSetList;
				IGrouping<string, BookSet> theType = theSets.GroupBy(x => x.GetBookType().Split('_')[0]).FirstOrDefault(g => g.Count() > 1);
				if (theType == null)
					return;
				int theLast = theType.Max(s => s.BookList.Max(b => b.GetBookNumber()));
				BookSet theLeft = theType.First();
				int theWanted = theLeft.BookList.Last().GetBookNumber() != theLast ? theLast : theLeft.BookList[0].GetBookNumber() - 1;
				Drag(theType.First(s => s.BookList.Last().GetBookNumber() == theWanted), 30);
			}
		}
	}
}
