/*
 * These tests cover sprite collections loaded by name, CSV-style data tables mapped onto typed
 * rows, a cache that recycles objects, and gizmo shapes. Assets are registered with EngineHost or
 * built in memory, then the code under test reads them back. Results are checked through returned
 * objects, parent links, active flags and EngineHost's log and gizmo records. The Row fixture and
 * the FromText and Draw helpers hold the shared setup for the table and gizmo tests.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Game;
using SyreVik.Framework;
using SyreVik.UI;
using SyreVik.Util;
using SyreVik.UUI;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PartsTests : TestHost
	{
		/// <summary>
		/// Row's defaults ("-" for B, "d" for D) show which fields a table leaves untouched.
		/// FromText uses B as the row key.
		/// </summary>
		public class Row { public int A; public string B = "-"; public float C; public string D = "d"; }

		static SpriteCollectionManager Sprites { get { return GameManager.GetFramework<SpriteCollectionManager>(); } }

		[Fact]
		public void SpriteCollectionLoadsByNameOnce()
		{
			Sprite theBook = new Sprite { name = "book" };
			// The collection is built only when first requested under "SpriteCollections/Icons".
			// The loaded copy is renamed "Icons" and parented to the manager, and a second lookup
			// adds no second entry.
			EngineHost.RegisterAsset("SpriteCollections/Icons", EngineHost.BuildAsset(() =>
			{
				SpriteCollection c = new GameObject("IconsPrefab").AddComponent<SpriteCollection>();
				c.Sprites = new List<Sprite> { new Sprite { name = "pen" }, theBook };
				return c.gameObject;
			}));
			Assert.Same(theBook, Sprites.GetSprite("Icons", "book"));
			SpriteCollection theLoaded = Sprites.GetCollection("Icons");
			Assert.Equal("Icons", theLoaded.name);
			Assert.Same(Sprites.transform, theLoaded.transform.parent);
			Assert.Single(Sprites.Collections);
			// A sprite name that is not in the collection gives null.
			Assert.Null(theLoaded.GetSprite("cup"));
		}

		[Fact]
		public void SpriteCollectionsInSceneRegisterOnceByName()
		{
			// Collections already in the scene register under their GameObject name. The second
			// one with the same name is neither registered nor reparented.
			SpriteCollection theFirst = new GameObject("Scene").AddComponent<SpriteCollection>();
			SpriteCollection theSecond = new GameObject("Scene").AddComponent<SpriteCollection>();
			Assert.Same(theFirst, Sprites.GetCollection("Scene"));
			Assert.Single(Sprites.Collections);
			Assert.Null(theSecond.transform.parent);
			Assert.Null(Sprites.GetCollection("None"));
			Assert.Null(Sprites.GetSprite("None", "x"));
			// A missing collection returns null and logs the resource path it tried.
			Assert.Contains(EngineHost.Logs, x => x.Contains("SpriteCollections/None"));
		}

		[Fact]
		public void DataTableSourceKeysTheTableRows()
		{
			// Rows are keyed by their ID column. FileReader reads the same table as raw string
			// rows of seven cells each.
			DataTableSource<StageSetting> theStages = new DataTableSource<StageSetting>("Tables/StageSetting", x => x.ID);
			Assert.Equal(120, theStages.DataMaps["7"].Time);
			Assert.Equal(0.3f, theStages.DataMaps["4"].ReverseRate);
			Assert.Equal(7, theStages.Datas.Count);
			List<List<string>> theRows = FileReader.GetDataFromFile("StageSetting");
			Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7" }, theRows.Select(x => x[0]));
			Assert.Equal(7, theRows[0].Count);
		}

		static DataTableSource<Row> FromText(string inText)
		{
			// Wraps an in-memory UTF-8 string as a StreamReader, so tables can be tested without
			// asset files.
			return new DataTableSource<Row>(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(inText))), x => x.B);
		}

		[Fact]
		public void DataTableSourceErrors()
		{
			// The first line is the header. Row "2,y" maps key "y" to A = 2.
			Assert.Equal(2, FromText("A,B\n1,x\n2,y\n").DataMaps["y"].A);
			// A repeated key throws ArgumentException instead of overwriting.
			Assert.Throws<System.ArgumentException>(() => FromText("A,B\n1,x\n2,x\n"));
			DataTableSource<Row> theMissing = new DataTableSource<Row>("Tables/None", x => x.B);
			// A missing resource leaves DataMaps null and writes a log message.
			Assert.Null(theMissing.DataMaps);
			Assert.Contains(EngineHost.Logs, x => x.Contains("Tables/None is not fund"));
		}

		[Fact]
		public void DataTableReadsHeaderCellsAndFields()
		{
			// The leading blank line and whitespace-only lines are skipped, and header cells are
			// trimmed to A, B, C. The short row " 1 ,x" gives "" for C, the unknown column D gives
			// "", and GetIntData on "y" gives 0. The extra fourth cell is ignored.
			DataTable theTable = new DataTable("\r\n A , B ,C\r\n\r\n 1 ,x\r\n2,y,2.5,extra\n \n");
			Assert.Equal(2, theTable.RecordCount);
			Assert.Equal("x", theTable.GetData(0, "B"));
			Assert.Equal("", theTable.GetData(0, "C"));
			Assert.Equal("", theTable.GetData(1, "D"));
			Assert.Equal(1, theTable.GetIntData(0, "A"));
			Assert.Equal(0, theTable.GetIntData(1, "B"));
			// Only fields with a matching column are filled. D keeps "d", and an empty C becomes
			// 0.
			Row[] theRows = theTable.CreateDataObjectByTable<Row>();
			Assert.Equal((1, "x", 0f, "d"), (theRows[0].A, theRows[0].B, theRows[0].C, theRows[0].D));
			Assert.Equal((2, "y", 2.5f), (theRows[1].A, theRows[1].B, theRows[1].C));
		}

		[Fact]
		public void RecycleableCacheReusesParkedObjects()
		{
			GameObject thePrefab = EngineHost.BuildAsset(() => new GameObject("Ball").AddComponent<UIBasePanel>().gameObject);
			RecycleableCache<UIBasePanel> theCache = new RecycleableCache<UIBasePanel>(thePrefab);
			// With nothing parked, Generator makes a new copy from the prefab.
			UIBasePanel theA = theCache.Generator(), theB = theCache.Generator();
			Assert.NotSame(theA, theB);
			theA.transform.position = new Vector3(3, 4, 0);
			// Recycle hides the object, parents it under CacheRoot and zeroes its local position.
			theCache.Recycle(theA);
			theCache.Recycle(theB);
			Assert.False(theA.gameObject.activeSelf);
			Assert.Same(theCache.CacheRoot.transform, theA.transform.parent);
			Assert.Equal(Vector3.zero, theA.transform.localPosition);
			// A was parked first and B second, yet A comes back first, active again and
			// unparented.
			Assert.Same(theA, theCache.Generator());
			Assert.True(theA.gameObject.activeSelf);
			Assert.Null(theA.transform.parent);
			// Destroying CacheRoot destroys the parked B, but Generator still returns a live,
			// active object.
			Object.Destroy(theCache.CacheRoot);
			EngineHost.Frame();
			Assert.True(theB == null);
			theA = theCache.Generator();
			Assert.True(theA != null && theA.gameObject.activeSelf);
			theCache.Recycle(theA);
			// Recycling after the root is gone gives the object a parent again.
			Assert.True(theA.transform.parent != null);
			// Destroy clears Caches and destroys parked objects. Generator keeps working
			// afterwards.
			theCache.Destroy();
			EngineHost.Frame();
			Assert.Empty(theCache.Caches);
			Assert.True(theA == null);
			Assert.NotNull(theCache.Generator());
		}

		[Fact]
		public void RecycleableCacheFromCallbackAndRefusals()
		{
			RecycleableCache<List<int>> theCache = new RecycleableCache<List<int>>(() => new List<int>());
			List<int> theList = theCache.Generator();
			theCache.Recycle(theList);
			// A cache built from a callback hands a recycled list back once, then creates a new
			// one.
			Assert.Same(theList, theCache.Generator());
			Assert.NotSame(theList, theCache.Generator());
			// A prefab cache for a type that is not a MonoBehaviour gets no CreateCallback,
			// returns null from Generator and logs the refusal.
			RecycleableCache<List<int>> theRefused = new RecycleableCache<List<int>>(EngineHost.BuildAsset(() => new GameObject("P")));
			Assert.Null(theRefused.CreateCallback);
			Assert.Null(theRefused.Generator());
			Assert.Contains(EngineHost.Logs, x => x.Contains("Only typeof MonoBehavior"));
		}

		static List<GizmoRecord> Draw(GizmosAid.EDrawType inType, System.Action<GizmosAid> inSet = null)
		{
			// Resets the engine, places an aid at (1,2,3) with radius 2 facing along z, applies
			// any extra setup and draws. It then checks that every recorded gizmo is red.
			EngineHost.Reset();
			GizmosAid theAid = new GameObject("Aid").AddComponent<GizmosAid>();
			theAid.transform.position = new Vector3(1, 2, 3);
			theAid.Type = inType;
			theAid.Color = Color.red;
			theAid.Radius = 2;
			theAid.FaceVector = new Vector3(0, 0, 5);
			inSet?.Invoke(theAid);
			EngineHost.DrawGizmos();
			Assert.All(EngineHost.Gizmos, x => Assert.Equal(Color.red, x.Color));
			return EngineHost.Gizmos.ToList();
		}

		[Fact]
		public void GizmosAidDrawsCircle()
		{
			Vector3 theCentre = new Vector3(1, 2, 3);
			List<GizmoRecord> theLines = Draw(GizmosAid.EDrawType.Circle);
			// The circle is drawn as 32 segments, each starting 2 from the centre in the z = 3
			// plane. The last segment ends where the first begins, closing the loop.
			Assert.Equal(32, theLines.Count);
			Assert.All(theLines, x => Assert.Equal(2f, (x.From - theCentre).magnitude, 3));
			Assert.All(theLines, x => Assert.Equal(3f, x.To.z, 3));
			Assert.True((theLines[0].From - theLines[31].To).magnitude < 1e-4);
		}

		[Fact]
		public void GizmosAidShapes()
		{
			// A sphere gives one record carrying its radius and centre.
			GizmoRecord theSphere = Draw(GizmosAid.EDrawType.Sphere).Single();
			Assert.Equal(("Sphere", 2f, new Vector3(1, 2, 3)), (theSphere.Kind, theSphere.Radius, theSphere.From));
			// A 4 by 2 grid on a 4 by 2 plane draws 8 lines. With HeightGrid 0 only 4 remain.
			Assert.Equal(8, Draw(GizmosAid.EDrawType.Plane, x => { x.Size = new Vector2(4, 2); x.WidthGrid = 4; x.HeightGrid = 2; }).Count);
			Assert.Equal(4, Draw(GizmosAid.EDrawType.Plane, x => x.HeightGrid = 0).Count);
			List<GizmoRecord> theCross = Draw(GizmosAid.EDrawType.Cross);
			Assert.Equal(2, theCross.Count);
			// The cross has two lines of length 4, twice the radius, both lying in the z = 3
			// plane.
			Assert.All(theCross, x => Assert.Equal((4f, 3f, 3f), ((x.From - x.To).magnitude, x.From.z, x.To.z)));
		}
	}
}
