/*
 * Groups a run of BookControls as one unit. AddBook reparents each book under this object and
 * stretches the first book's range sprite across the run. AddBookSetToBack merges another set when
 * the types match and the numbers continue, destroys that set's object, and replays the edge-light
 * flash with a particle sweep along the books. Update eases the position toward m_SmoothPosition
 * at BookcaseControl.BookShiftSpeed, so BookcaseControl must be assigned before the first frame.
 * SetHandVisible shows the pick-up hands and spawns gas effects.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Game;

public class BookSet : MonoBehaviour
{
    [HideInInspector]
    public List<BookControl>  BookList = new List<BookControl>();
    [HideInInspector]
    public BookcaseControl BookcaseControl;
    private Vector2 RangeDimension;
    private Vector2 LightDimension;

    public Vector3 m_SmoothPosition;


    public string GetBookType()
    {
        // The first book decides the set's type; an empty list throws.
        return BookList[0].Type;
    }

    public void AddBook(BookControl inBook)
     {
        BookList.Add(inBook);
        inBook.transform.parent = this.transform;        
        inBook.ClearBookLight();

        // The first book's sizes are stored as a one-book unit, because later additions stretch
        // that same range sprite and it can no longer be read back as one book's width.
        if (BookList.Count == 1)
        {
            RangeDimension = BookList[0].RangeSprite.dimensions;
            LightDimension = BookList[0].TopSideLight.dimensions;
        }

        if (BookList.Count >= 2)
        {
            foreach(BookControl theControl in BookList)
            {
                theControl.RangeSprite.gameObject.SetActive(false);
            }

            BookList[0].RangeSprite.gameObject.SetActive(true);
            Vector2 theVec2 = RangeDimension;
            // Example: three books with a unit width of 40 give a range sprite 120 wide, shown
            // only on the first book.
            theVec2.x *= BookList.Count;
            BookList[0].RangeSprite.dimensions = theVec2;    
            BookList[0].RangeSprite.color = StageSetting.GetBookColor(GetBookType());      
        }
     }

    public void ClearAllLight()
    {
        // Both coroutines are started by name, so they can be stopped by name here.
        StopCoroutine("ProcessLight");
        StopCoroutine("ProcessBookParticle");
        foreach (BookControl theControl in BookList)
        {
            theControl.ClearBookLight();
            theControl.BookParticle.Stop();
        }
    }

	public bool AddBookSetToBack( BookSet inBookSet)
	{
        BookControl theLastBook = BookList[BookList.Count-1];
        BookControl theFirstBook = inBookSet.BookList[0];
        // Example: the last book of type "1" numbered 4 joins a set starting with "1" numbered 5;
        // a reversed "1_r4" never matches.
        if (theLastBook.Type != theFirstBook.Type || theLastBook.GetBookNumber() + 1 != theFirstBook.GetBookNumber())
		{
			return false;
		}
        foreach(BookControl theControl in inBookSet.BookList)
        {
            AddBook(theControl);
        }
        // Safe to destroy only because AddBook has already reparented every book under this set.
        GameObject.Destroy(inBookSet.gameObject);

        if(BookList.Count > 1)
        {
            foreach(BookControl theControl in BookList)
            {
                theControl.ClearBookLight();
            }

            // Stopping first restarts the flash from full alpha when merges happen in quick
            // succession.
            StopCoroutine("ProcessLight");
            StartCoroutine("ProcessLight");            
        }

        return true;
	}

    private IEnumerator ProcessLight()
    {
        Animator theAnimation = BookList[0].LeftSideLight.GetComponent<Animator>();

        // The flash runs only if the first book's left light carries an Animator.
        if (theAnimation != null)
        {
            foreach (BookControl theBook in BookList)
            {
                theBook.SetLightAlpha(1);
                theBook.TopSideLight.gameObject.SetActive(true);
                theBook.BottomSideLight.gameObject.SetActive(true);
            }


            // Top and bottom edges are lit on every book, but only the outer left and right edges,
            // so the whole run is outlined as one block.
            BookList[0].LeftSideLight.gameObject.SetActive(true);
            BookList[BookList.Count-1].RighSideLight.gameObject.SetActive(true);
            StartCoroutine("ProcessBookParticle");
            float theAlpha = 1f;
            while (theAlpha > 0.1)
            {                                
                // Alpha loses about 2% per frame at 60 fps, taking roughly 1.75 seconds to drop
                // below 0.1.
                theAlpha = Mathf.Lerp(theAlpha, 0, Time.deltaTime * 1.3f);
                foreach (BookControl theBook in BookList)
                {                    
                    theBook.SetLightAlpha(theAlpha);
                }

                yield return new WaitForEndOfFrame();
            }
            foreach (BookControl theBook in BookList)
            {
                theBook.ClearBookLight();
            }
            
        }      
    }

    private IEnumerator ProcessBookParticle()
    {
        // Plays each book's particles for 0.08 s in turn, so five books take 0.4 s.
        for (int i = 0; i < BookList.Count; ++i )
        {
            BookControl theBook = BookList[i];
            theBook.BookParticle.Play();
            yield return new WaitForSeconds(0.08f);
            theBook.BookParticle.Stop();
        }

    }

    Bounds CalculateBounds()
    {
        Bounds theBounds = BookList[0].GetBookBounds();
           
        // Union of the books' cached bounds, starting from the first book.
        for (int i = 1; i < BookList.Count; ++i)
        {
            Bounds theSpriteBounds = BookList[i].GetBookBounds();               
            theBounds.Encapsulate(theSpriteBounds);
        }

        return theBounds;
    }

    public Bounds GetAllBounds()
    {
        return CalculateBounds();
    }


    public void AddPosition(Vector3 inDiff)
    {
        transform.position += inDiff;
        // Moves instantly and moves the target too, so Update does not ease back.
        m_SmoothPosition = transform.position;
    }

    public void AddSmoothPosition(Vector3 inDiff)
    {
        // Relative to the current position, not the old target, so two calls before settling do
        // not add up.
        m_SmoothPosition = transform.position + inDiff;
    }

    public void SetPositionToSmoothMove()
    {
        transform.position = m_SmoothPosition;
    }

    public void ClearSmoothMove()
    {
        m_SmoothPosition = transform.position;
    }

    void Update()
    {
        transform.position = Vector3.Lerp(transform.position,
                                            m_SmoothPosition,
                                            Time.deltaTime * BookcaseControl.BookShiftSpeed);
    }

    public bool IsSmoothMoveStop()
    {
        // A squared threshold of 0.1 means a distance under about 0.32.
        return (transform.position - m_SmoothPosition).sqrMagnitude < 0.1;
    }

    public void SetHandVisible(bool isVisible)
    {
        if (isVisible)
        {
            BookControl theControl = BookList[0];
            // Right gas spawns from the first book and left gas from the last, each as an active
            // copy at its prefab's world pose.
            Animator theGasAnimator = Instantiate(theControl.RightGetBookGasAnimator, theControl.RightGetBookGasAnimator.transform.position,theControl.RightGetBookGasAnimator.transform.rotation);
            theGasAnimator.gameObject.SetActive(true);
            theControl = BookList[BookList.Count -1];
            theGasAnimator = Instantiate(theControl.LeftGetBookGasAnimator, theControl.LeftGetBookGasAnimator.transform.position, theControl.LeftGetBookGasAnimator.transform.rotation);
            theGasAnimator.gameObject.SetActive(true);
        }
        BookList[0].HandSprite.gameObject.SetActive(isVisible);


        if (!isVisible)
        {

            // Hiding clears both end hands; showing sets the last hand only for runs of five or
            // more.
            BookList[BookList.Count - 1].HandSprite.gameObject.SetActive(isVisible);
        }
        else
        {
            // A single book gets "hand1", and if reversed it turns back face up; two to four books
            // show "hand2" to "hand4" on the first book.
            if(BookList.Count == 1)
            {
                BookList[0].HandSprite.SetSprite("hand1");
                if (BookList[0].IsReverse)
                {
                    BookList[0].Reverse();
                }
            }
            else if(BookList.Count <= 4)
            {
                BookList[0].HandSprite.SetSprite("hand" + BookList.Count);
            }
            else
            {
                // Five or more books use one hand at each end: mirrored sprites, with the last
                // hand's x position mirrored too.
                BookList[0].HandSprite.SetSprite("hand");
                BookList[0].HandSprite.FlipX = true;

                BookList[BookList.Count - 1].HandSprite.SetSprite("hand");
                BookList[BookList.Count - 1].HandSprite.FlipX = false;
                BookList[BookList.Count - 1].HandSprite.gameObject.SetActive(true);

                Vector3 theVec3 = BookList[0].HandSprite.transform.localPosition;
                theVec3.x = -theVec3.x;
                BookList[BookList.Count - 1].HandSprite.transform.localPosition = theVec3;
            }
        }
    }
}
