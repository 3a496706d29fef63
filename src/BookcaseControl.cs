/*
 * Runs a shelf-sorting puzzle. It spawns one single-book set per book the current stage asks for,
 * shuffles them, packs them edge to edge from a fixed bottom-left point, and fits the side panels
 * and background to the row. The hand calls OnGetBook to pick up the set under its x position.
 * Update then drags that set with the hand and moves it through the list so the gap follows it,
 * and OnPushBook slides it into the gap. When the push finishes, the row is re-packed,
 * neighbouring sets that accept each other are merged, and the HUD is told once every set holds
 * its type's full count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SyreVik.Framework;
using Game;
using SyreVik.UI;

public class BookcaseControl : MonoBehaviour {

	public float BookShiftSpeed = 10f;
	public float MoveLength = 1f;
	public List<ParticleSystem> OpenBookcaseParticles = new List<ParticleSystem>();
	public float MoveCameraRate = 0.15f;

	public BookControl BookPrefab;
	public OperatorAreaControl OperatorAreaControl;
	public Animator SecretObject;
	public MeshRenderer m_RightSideObject;
	public MeshRenderer m_LeftSideObject;
	public MeshRenderer m_LeftBackgroundObject;
	public MeshRenderer m_RightBackgroundObject;

	public GameObject m_ResultGameObject;
	public tk2dSprite m_ResultSprite;
	public tk2dSprite m_PixlateResultSprite;
	public MeshRenderer m_ResultBackgroundSprite;


	private GameHUD GameHUD;

	public List<BookSet> BookSetList = new List<BookSet>();
	[HideInInspector]
	public BookSet m_SelectBook = null;
	/// <summary>
	/// List index of the slot the held set will drop into; -1 after Init until a set is picked up.
	/// </summary>
	private int m_EmptyIndex = 0;
	[HideInInspector]
	public Vector3 m_StartBottomPosition;
	[HideInInspector]
	public Vector3 m_EndBottomPosition;
	[HideInInspector]
	public Vector3 m_LeftSideObjectPosition;

	/// <summary>
	/// True while a pushed set is gliding into place; blocks dragging in Update and any further
	/// push.
	/// </summary>
	public bool IsLock;
	/// <summary>
	/// How close, in world x, a dragged set's edge must come to a neighbouring slot's far edge
	/// before the gap jumps there; Start recomputes it from the prefab width.
	/// </summary>
	private float NeedMoveLength = 0.1f;
	/// <summary>
	/// Book column under the hand at the moment the current set was picked up.
	/// </summary>
	private int m_LastGrid = 0;

	/// <summary>
	/// Measures the prefab before Init clones it, then hides the prefab so only clones show, and
	/// hands this control to the hand so its grab and push reach OnGetBook and OnPushBook.
	/// </summary>
	private void Start() {
		this.GameHUD = FindObjectOfType<GameHUD>();

		var thePrefabBound = BookPrefab.MeshRenderer.bounds;
		// Half the squared prefab width: a width of 0.4 gives 0.4 * 0.4 * .5 = 0.08.
		NeedMoveLength = thePrefabBound.size.x * thePrefabBound.size.x * .5f;
		m_StartBottomPosition = thePrefabBound.min;
		m_LeftSideObjectPosition = m_LeftSideObject.transform.position;

		Init();

		BookPrefab.gameObject.SetActive(false);
		OperatorAreaControl.HandControl.BookcaseControl = this;
	}

	/// <summary>
	/// Rebuilds the puzzle from the current stage setting and can be called again to restart: it
	/// stops coroutines, clears the selection and lock, and destroys every existing book and set
	/// before spawning new ones.
	/// </summary>
	public void Init() {
		this.GameHUD.Restart();
		IsLock = false;
		m_SelectBook = null;
		m_EmptyIndex = -1;
		StopAllCoroutines();
		m_LeftSideObject.transform.position = m_LeftSideObjectPosition;
		foreach (BookSet theBook in BookSetList) {
			foreach (BookControl theControl in theBook.BookList) {
				Destroy(theControl.gameObject);
			}
			Destroy(theBook.gameObject);
		}
		BookSetList.Clear();

        Game.StageSetting theStageSetting = GameManager.GetFramework<GameSceneManager>().NowStageSetting;
		// Each of the four book types gets its stage count of books, numbered from 1; type 2 books
		// are drawn 1.2 times taller.
		for (int i = 0; i < theStageSetting.Book1Count; i++) {
            BookControl theBookControl = CreateBook();
            theBookControl.SetBookTypeNumber(theStageSetting.Book1Name, i + 1);
		}
        for (int i = 0; i < theStageSetting.Book2Count; i++) {
            BookControl theBookControl = CreateBook();
            theBookControl.SetBookTypeNumber(theStageSetting.Book2Name, i + 1);
            theBookControl.SetScale(new Vector3(theBookControl.transform.localScale.x, theBookControl.transform.localScale.y * 1.2f, theBookControl.transform.localScale.z));
        }
        for (int i = 0; i < theStageSetting.Book3Count; i++) {
            BookControl theBookControl = CreateBook();
            theBookControl.SetBookTypeNumber(theStageSetting.Book3Name, i + 1);
        }
        for (int i = 0; i < theStageSetting.Book4Count; i++) {
            BookControl theBookControl = CreateBook();
            theBookControl.SetBookTypeNumber(theStageSetting.Book4Name, i + 1);
        }
        // Walks the list once, pulling the set at i out and putting it back at a random slot from
        // 0 to 9, or at the end if that slot is past the list; a set moved to a later slot may be
        // visited again.
        for (int i = 0; i < BookSetList.Count; i++) {
            int theShift = Random.Range(0, 10);
            var theMoveBook = BookSetList[i];
            BookSetList.RemoveAt(i);
            if (theShift < BookSetList.Count) {
                BookSetList.Insert(theShift, theMoveBook);
            } else {
                BookSetList.Add(theMoveBook);
            }
            // Flips the front book of the moved set with probability ReverseRate.
            if (Random.Range(0f, 1f) <= theStageSetting.ReverseRate) {
                theMoveBook.BookList[0].SetReverse();
            }
        }
        // Read before merging, while each set still holds one book, so this is the number of
        // books.
        GameHUD.m_BookCountLabel.Text = BookSetList.Count + SyreVik.Localization.WelviraLocalization.instance.Get("BOOK_COUNT_LABEL");
		// Packs every set from the start point; isInit true then merges neighbours that already
		// match without playing a sound, and still checks for a finished stage.
		ReorderBookPosition(null);
		BookSetGroupBy(true);
        foreach (BookSet theBook in BookSetList)
        {
            theBook.ClearAllLight();
        }
		m_EndBottomPosition = m_StartBottomPosition;
		Bounds theBound = GetBaseBoundsByIndex(BookSetList.Count - 1);
		m_EndBottomPosition.x = theBound.max.x;
        
		SetBackground();
	}

	/// <summary>
	/// Clones the prefab at its own pose, wraps it in a new empty object holding a BookSet parented
	/// under this control, and appends that set to the list; the caller gets the book back to set
	/// its type and number.
	/// </summary>
	private BookControl CreateBook(){
		var theBook = Instantiate(BookPrefab, BookPrefab.transform.position, BookPrefab.transform.rotation);
		theBook.gameObject.SetActive(true);
		GameObject theNewGameObject = new GameObject();
		theNewGameObject.transform.position = BookPrefab.transform.position;
		theNewGameObject.transform.parent = transform;
		BookSet theBookSet = theNewGameObject.AddComponent<BookSet>();
		theBookSet.BookcaseControl = this;
		theBookSet.AddBook(theBook);
		BookSetList.Add(theBookSet);
		return theBook;
	}

	/// <summary>
	/// Fits the scenery to the current row. The right panel is moved so its gap to the last set
	/// mirrors the left panel's gap to the first set. Both background pieces are reset to x scale 1
	/// to measure their native width, then each is scaled to .51 of the space between the panels so
	/// they overlap at the middle: a gap of 10 and native width 2 give scale 2.55, width 5.1 each.
	/// Each piece is pinned to one panel's inner edge, and the result object is centred between the
	/// panels.
	/// </summary>
	private void SetBackground() {
		Bounds theLeftBounds = m_LeftSideObject.bounds;
		Bounds theFirstBound = BookSetList[0].GetAllBounds();

		Vector3 theContrastVector = theLeftBounds.min - theFirstBound.min;

		Vector3 theRightPos = m_RightSideObject.transform.position;
		Bounds theRightBounds = m_RightSideObject.bounds;
		Bounds theLastBounds = BookSetList[BookSetList.Count - 1].GetAllBounds();
		// If the left panel's min x is 0.5 left of the first set's, theContrastVector.x is -0.5
		// and the right panel's max ends 0.5 right of the last set's max.
		theRightPos.x += theLastBounds.max.x - theRightBounds.max.x - theContrastVector.x;
		m_RightSideObject.transform.position = theRightPos;

		Vector3 theLocalScale = m_LeftBackgroundObject.transform.localScale;
		theLocalScale.x = 1;
		m_LeftBackgroundObject.transform.localScale = theLocalScale;
		m_RightBackgroundObject.transform.localScale = theLocalScale;

		var theLeftBackgroundBound = m_LeftBackgroundObject.bounds;
		theRightBounds = m_RightSideObject.bounds;
		var theOffsetX = (theRightBounds.min.x - theLeftBounds.max.x);

		var theScaleX = theOffsetX / theLeftBackgroundBound.size.x;
		theLocalScale.x = theScaleX * .51f;
		m_LeftBackgroundObject.transform.localScale = theLocalScale;
		m_RightBackgroundObject.transform.localScale = theLocalScale;

		var theNewLeftBackgroundBound = m_LeftBackgroundObject.bounds;
		Vector3 thePosition = m_LeftBackgroundObject.transform.position;
		thePosition.x += theLeftBounds.max.x - theNewLeftBackgroundBound.min.x;
		m_LeftBackgroundObject.transform.position = thePosition;

		var theRightBackgroundBound = m_RightBackgroundObject.bounds;
		Vector3 thePosition2 = m_RightBackgroundObject.transform.position;
		thePosition2.x += theRightBounds.min.x - theRightBackgroundBound.max.x;
		m_RightBackgroundObject.transform.position = thePosition2;

		Vector3 theResultPosition = m_ResultGameObject.transform.position;
		theResultPosition.x = theLeftBounds.max.x + (theRightBounds.min.x - theLeftBounds.max.x) * .5f;
		m_ResultGameObject.transform.position = theResultPosition;
	}

	/// <summary>
	/// Packs sets left to right from the start x with no gaps, dropping each to the start y;
	/// AddPosition gets the offset from a set's current bounds to its slot. The set passed in is
	/// not moved, but its width still advances the cursor, so its slot stays reserved. Widths 1, 2
	/// and 1 from x 0 put the sets' min x at 0, 1 and 3.
	/// </summary>
	private void ReorderBookPosition(BookSet inIgnoreBookSet){
		float theStartX = m_StartBottomPosition.x;
		for (int i = 0; i < BookSetList.Count; i++) {
			Bounds theBounds = BookSetList[i].GetAllBounds();
			if (!BookSetList[i].Equals(inIgnoreBookSet)) {
				BookSetList[i].AddPosition(new Vector3(theStartX - theBounds.min.x, 
				                                       m_StartBottomPosition.y - theBounds.min.y,
				                                       0));
			}
			theStartX += theBounds.size.x;
		}
	}

	/// <summary>
	/// Same packing through AddSmoothPosition, so sets glide instead of jumping; the dragged set is
	/// passed in so it stays under the hand.
	/// </summary>
	private void SmoothReorderBookPosition(BookSet inIgnoreBookSet){
		float theStartX = m_StartBottomPosition.x;
		for (int i = 0; i < BookSetList.Count; i++) {
			Bounds theBounds = BookSetList[i].GetAllBounds();
			if (!BookSetList[i].Equals(inIgnoreBookSet)) {
				BookSetList[i].AddSmoothPosition(new Vector3(theStartX - theBounds.min.x, 
				                                             m_StartBottomPosition.y - theBounds.min.y,
				                                             0));
			}
			theStartX += theBounds.size.x;
		}
	}

	/// <summary>
	/// Each set tries to absorb the next one. On success the absorbed set is removed and the same
	/// index is tried again, so a run of matching sets collapses into one; i advances only after a
	/// refused merge. A merge that reaches the stage count for its type marks completion, and
	/// outside Init the completion sound is played instead of the group sound.
	/// </summary>
	private void BookSetGroupBy(bool isInit){
        GameSceneManager theGame = GameManager.GetFramework<Game.GameSceneManager>();
		bool theMergeFlag = false;
		bool theCompleteFlag = false;
		for (int i = 0; i < BookSetList.Count - 1;) {
			if (BookSetList[i].AddBookSetToBack(BookSetList[i + 1])) {
				theMergeFlag = true;
				BookSetList.RemoveAt(i+1);
                if (BookSetList[i].BookList.Count >= theGame.NowStageSetting.GetBookCount(BookSetList[i].GetBookType())) 
				{
					theCompleteFlag = true;
				}
			}else{
				i++;
			}
		}

		if (!isInit && theMergeFlag) {
			if (theCompleteFlag) {
				GameManager.GetFramework<AudioPlayer>().PlayAudio(GameDefine.SOUND_BOOKSET_DONE);
			}else{
				GameManager.GetFramework<AudioPlayer>().PlayAudio(GameDefine.SOUND_BOOK_GROUPSET);
			}
		}

		// Also checked during Init, so a stage that starts sorted finishes at once.
		if (CheckFinish()) {
			GameHUD.Finish();
		}
	}

	/// <summary>
	/// True only when every set holds at least its type's stage count; an empty list also returns
	/// true.
	/// </summary>
	private bool CheckFinish(){
        GameSceneManager theGame = GameManager.GetFramework<Game.GameSceneManager>();
        foreach (BookSet theBookSet in BookSetList) {
			if (theBookSet.BookList.Count < theGame.NowStageSetting.GetBookCount(theBookSet.GetBookType()))
            {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Does nothing while the hand object is inactive, which HandControl sets after each push.
	/// </summary>
	private void Update() {
		if(!OperatorAreaControl.HandControl.gameObject.activeInHierarchy){
			return;
		}

		// A pushed set glides into its slot; the hand no longer drags it.
		if(m_SelectBook != null && !IsLock){
			ProcessBookMoveAway();
		}
	}

	/// <summary>
	/// Picks the slot the held set should take. It scans right of the gap from the far end for a
	/// slot whose right edge the set's right edge has come within NeedMoveLength of. Failing that,
	/// it scans left of the gap from index 0 for a slot whose left edge the set's left edge is
	/// within NeedMoveLength of. If neither matches, the gap stays. Slot bounds come from the
	/// packed layout, not from where sets are drawn mid-glide.
	/// </summary>
	private int GetBookIndexBySelectBook(){
		if (m_SelectBook == null) {
			return -1;
		}
		Bounds theSelectedBounds = m_SelectBook.GetAllBounds();
		for (int i = BookSetList.Count - 1; i > m_EmptyIndex; i--) {
			Bounds theBounds = GetBaseBoundsByIndex(i);
			if (theSelectedBounds.max.x >= theBounds.max.x - NeedMoveLength) {
				return i;
			}
		}
		for (int i = 0; i < m_EmptyIndex; i++) {
			Bounds theBounds = GetBaseBoundsByIndex(i);
			if (theSelectedBounds.min.x <= theBounds.min.x + NeedMoveLength) {
				return i;
			}
		}
		return m_EmptyIndex;
	}

	/// <summary>
	/// Bounds a set would have if packed into slot inIndex: its own size, with its bottom-left at
	/// that slot's bottom position.
	/// </summary>
	private Bounds GetBaseBoundsByIndex(int inIndex){
		Bounds theBounds = BookSetList[inIndex].GetAllBounds();
		Vector3 theBottomPosition = GetBottomPositionByIndex(inIndex);
		return new Bounds(new Vector3(theBottomPosition.x + theBounds.size.x / 2, 
		                              theBottomPosition.y + theBounds.size.y / 2,
		                              theBottomPosition.z),
		                  theBounds.size);
	}

	private Bounds CreateBaseBounds(Bounds inBound){
		return new Bounds(new Vector3(inBound.center.x,
		                              m_StartBottomPosition.y + inBound.size.y / 2,
		                              inBound.center.z),
		                  inBound.size);
	}

	/// <summary>
	/// First set whose drawn bounds strictly contain the hand's x, or -1 when the hand is off the
	/// row or exactly on a seam.
	/// </summary>
	private int GetBookIndexByHand(){
		Vector3 theFingerPosition = OperatorAreaControl.HandControl.transform.position;
		for (int i = 0; i < BookSetList.Count; i++) {
			Bounds theBounds = BookSetList[i].GetAllBounds();
			if (theFingerPosition.x < theBounds.max.x) {
				if (theFingerPosition.x > theBounds.min.x) {
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Ignored while a set is held. Otherwise the set under the hand becomes the held one and its
	/// slot becomes the gap, and its smooth target z is moved off the row's z by the set's own
	/// depth toward negative z.
	/// </summary>
	public void OnGetBook(){
		if (m_SelectBook != null) {
			return;
		}
		int theIndex = GetBookIndexByHand();
		if (theIndex < 0) {
			return;
		}
		m_SelectBook = BookSetList[theIndex];
		m_EmptyIndex = theIndex;
        Bounds theSelectBookBounds = m_SelectBook.GetAllBounds();
        m_SelectBook.m_SmoothPosition.z = m_StartBottomPosition.z - theSelectBookBounds.size.z;
        m_LastGrid = GetNowGrid();
		m_SelectBook.SetHandVisible(true);
		GameManager.GetFramework<AudioPlayer>().PlayAudio(GameDefine.SOUND_BOOK_GET);
	}

	/// <summary>
	/// Ignored while locked or with nothing held. Clears the front book's reversal, aims the held
	/// set at the gap's bottom position, including the row's z, so it slides back in, adds one hand
	/// move on the HUD, and starts the coroutine that finishes the drop.
	/// </summary>
	public void OnPushBook(){
		if (IsLock) {
			return;
		}
		if(m_SelectBook == null){
			return;
		}
		m_SelectBook.BookList[0].ClearRevers();
		Bounds theBounds = m_SelectBook.GetAllBounds();
		Vector3 theBasePostion = GetBottomPositionByIndex(m_EmptyIndex);
		m_SelectBook.AddSmoothPosition(new Vector3(theBasePostion.x - theBounds.min.x,
		                                           m_StartBottomPosition.y - theBounds.min.y,
		                                           m_StartBottomPosition.z - theBounds.min.z));
		GameHUD.HandCount++;
		StartCoroutine(ProcessPushBook());
		GameManager.GetFramework<AudioPlayer>().PlayAudio(GameDefine.SOUND_BOOK_PUSH);
	}

	/// <summary>
	/// Locks input and waits frame by frame for the set's smooth motion to stop. It then snaps the
	/// set to its target, hides the hand, and replays the push puff at the set's centre x. Finally
	/// it releases the selection, re-packs the row, merges neighbours and unlocks.
	/// </summary>
	private IEnumerator ProcessPushBook(){
		IsLock = true;
		while(m_SelectBook != null && !m_SelectBook.IsSmoothMoveStop()){
			yield return new WaitForEndOfFrame();
		}
		if (m_SelectBook != null) {
			m_SelectBook.SetPositionToSmoothMove();
			m_SelectBook.SetHandVisible(false);

            var theSelectBounds = m_SelectBook.GetAllBounds();
			var thePoint = m_SelectBook.BookList[0].PushBookGasAnimator.transform.position;
			thePoint.x = theSelectBounds.center.x;
			m_SelectBook.BookList[0].PushBookGasAnimator.transform.position = thePoint;
			// Turning the object off and on restarts the effect even if it was still active.
			m_SelectBook.BookList[0].PushBookGasAnimator.gameObject.SetActive(false);
			m_SelectBook.BookList[0].PushBookGasAnimator.gameObject.SetActive(true);
			m_SelectBook = null;
			ReorderBookPosition(null);
			BookSetGroupBy(false);
			IsLock = false;
		}
	}

	/// <summary>
	/// Adds the widths of the sets before inIndex to the start x; widths 1 and 2 give start x + 3
	/// for index 2. An index past the end gives the row's right end, and a negative index gives the
	/// origin.
	/// </summary>
	private Vector3 GetBottomPositionByIndex(int inIndex){
		if (inIndex < 0) {
			return Vector3.zero;
		}
		float theX = m_StartBottomPosition.x;
		for (int i = 0; i < inIndex && i < BookSetList.Count; i++) {
			Bounds theBounds = BookSetList[i].GetAllBounds();
			theX += theBounds.size.x;
		}
		return new Vector3(theX, m_StartBottomPosition.y, m_StartBottomPosition.z);
	}

	/// <summary>
	/// Divides slot 0's width by its book count to get one book's width, then counts whole book
	/// widths from the row start to the hand: a 1.2-wide set of 3 books and the hand 1.0 in give
	/// 1.0 / 0.4, truncated to 2.
	/// </summary>
	private int GetNowGrid(){
		Bounds theBounds = GetBaseBoundsByIndex(0);
		float theBookSetBookSize = theBounds.size.x / BookSetList[0].BookList.Count;
		float theOffset = OperatorAreaControl.HandControl.transform.position.x - theBounds.min.x;
		return (int)(theOffset / theBookSetBookSize);
	}

	/// <summary>
	/// Maps a book column to the set holding it by a running total of book counts: counts 2 and 3
	/// put columns 0-1 in set 0 and 2-4 in set 1, and anything beyond in the last set.
	/// </summary>
	private int GetIndexByGrid(int inGrid){
		int index = 0;
		for (int i = 0; i < BookSetList.Count; i++) {
			index += BookSetList[i].BookList.Count;
			if (index > inGrid) {
				return i;
			}
		}
		return BookSetList.Count - 1;
	}

	/// <summary>
	/// Each frame the held set's smooth target follows the hand, offset so the hand sits at the
	/// set's bottom centre rather than at its transform origin. When the chosen slot differs from
	/// the gap, the set is walked to that slot, the gap is re-read from the list, and the other
	/// sets glide to their new packed slots.
	/// </summary>
	private void ProcessBookMoveAway(){
		Bounds theSelecteObjectBounds = m_SelectBook.GetAllBounds();
		Vector3 theCenterContrastVector = new Vector3(m_SelectBook.transform.position.x - theSelecteObjectBounds.center.x,
		                                              m_SelectBook.transform.position.y - theSelecteObjectBounds.center.y , 0) +
								new Vector3(0, theSelecteObjectBounds.size.y / 2, 0);

		m_SelectBook.m_SmoothPosition.x = OperatorAreaControl.HandControl.transform.position.x + theCenterContrastVector.x;
		m_SelectBook.m_SmoothPosition.y = OperatorAreaControl.HandControl.transform.position.y + theCenterContrastVector.y;

		int theIndex = GetBookIndexBySelectBook();
		if (m_EmptyIndex == theIndex) {
			return;
		}
		if (theIndex < BookSetList.Count) {
			SwitchBookToTarget(m_EmptyIndex, theIndex);
		}else{
			BookSetList.Remove(m_SelectBook);
			BookSetList.Add(m_SelectBook);
		}
		m_EmptyIndex = BookSetList.IndexOf(m_SelectBook);
		SmoothReorderBookPosition(m_SelectBook);
	}

	/// <summary>
	/// Bubbles the set at inSource to inTarget by swapping neighbours one step at a time, so the
	/// sets between shift one slot toward the source: moving 1 to 3 in A B C D gives A C D B.
	/// </summary>
	private void SwitchBookToTarget(int inSource, int inTarget){
		var theSource = inSource;
		while (theSource != inTarget) {
			var theSourec = theSource;
			if (inTarget > inSource) {
				theSource += 1;
			}
			else {
				theSource -= 1;
			}
			var theTarget = BookSetList[theSourec];
			BookSetList[theSourec] = BookSetList[theSource];
			BookSetList[theSource] = theTarget;
		}
	}
}
