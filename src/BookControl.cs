/*
 * Represents one book: its type string, its number, its texture, four edge light sprites, a
 * particle system and a hand sprite. Update eases the mesh's local rotation toward
 * m_SmoothRotation every frame. SetReverse therefore flips the book instantly, because it sets the
 * rotation and the target together. Reverse only turns the target and lets Update animate the half
 * turn back, while ProcessRevert swaps the hand sprite as the angle closes. While reversed, Type
 * carries a "_r" plus number suffix, so a reversed book's Type no longer matches its unreversed
 * neighbours.
 */
using UnityEngine;
using System.Collections;

public class BookControl : MonoBehaviour
{
    public ParticleSystem BookParticle;
    public tk2dSlicedSprite LeftSideLight;
    public tk2dSlicedSprite RighSideLight;
    public tk2dSlicedSprite TopSideLight;
    public tk2dSlicedSprite BottomSideLight;
    public Animator PushBookGasAnimator;
    public Animator RightGetBookGasAnimator;
    public Animator LeftGetBookGasAnimator;
    public MeshRenderer MeshRenderer;
    public tk2dSlicedSprite RangeSprite;

    public tk2dSprite HandSprite;
    public Transform ReverHandPosition;

    [HideInInspector]
    private Vector3 m_OriginalLocalPosition;

    public float ReverseSpeed = 5f;
    [HideInInspector]
    public bool IsReverse = false;
    [HideInInspector]
    public int m_Number;

    [HideInInspector]
    public string Type = "0";
    [HideInInspector]
    private Quaternion m_SmoothRotation;
    [HideInInspector]
    public Vector3 m_Size;

    /// <summary>
    /// Centred on the transform, but the size is the cached m_Size, so the cache must be refreshed
    /// (see SetScale) after anything changes the mesh's world bounds.
    /// </summary>
    public Bounds GetBookBounds()
    {
        return new Bounds(this.transform.position, m_Size);
    }

    public void SetScale(Vector3 theScale)
    {
        // The renderer's world bounds depend on scale, so m_Size is re-read right after the scale
        // is applied.
        this.transform.localScale = theScale;
        m_Size = MeshRenderer.bounds.size;
    }

    public void SetReverse()
    {
        // Guard so a second call neither flips the mesh back nor appends a second suffix.
        if(IsReverse)
        {
            return;
        }

        // Rotation and target are set to the same value, so Update has nothing to ease and the
        // flip is immediate.
        MeshRenderer.transform.localRotation = MeshRenderer.transform.localRotation * Quaternion.Euler(180, 0, 0);
        m_SmoothRotation = MeshRenderer.transform.localRotation;
        // Example: Type "2" and number 5 become "2_r5".
        Type += "_r" + GetBookNumber();
        IsReverse = true;
    }

    void Awake()
    {
        // The starting rotation becomes the target so Update holds the book still, and the hand's
        // local position is saved for ProcessRevert to restore.
        m_SmoothRotation = MeshRenderer.transform.localRotation;
        m_OriginalLocalPosition = HandSprite.transform.localPosition;
        m_Size = MeshRenderer.bounds.size;
    }

    void Start()
    {
        ClearBookLight();

    }

    public void ClearBookLight()
    {
        LeftSideLight.gameObject.SetActive(false);
        RighSideLight.gameObject.SetActive(false);
        TopSideLight.gameObject.SetActive(false);
        BottomSideLight.gameObject.SetActive(false);
    }

    public float GetLightAlpha()
    {
        // Only the left light is read; SetLightAlpha keeps all four edges at the same alpha.
        return LeftSideLight.color.a;
    }

    public void SetLightAlpha(float inAlpha)
    {
        Color theColor = LeftSideLight.color;
        theColor.a = inAlpha;
        LeftSideLight.color = theColor;
        theColor = RighSideLight.color;
        theColor.a = inAlpha;
        RighSideLight.color = theColor;
        theColor = TopSideLight.color;
        theColor.a = inAlpha;
        TopSideLight.color = theColor;
        theColor = BottomSideLight.color;
        theColor.a = inAlpha;
        BottomSideLight.color = theColor;
    }

    public void ClearRevers()
    {
        // Snaps to the target, ending any rotation still being eased.
        MeshRenderer.transform.localRotation = m_SmoothRotation;
    }

    public void Reverse()
    {
        IsReverse = false;
        // Removes the suffix SetReverse added, using the current number, so "2_r5" returns to "2".
        Type = Type.Replace("_r" + GetBookNumber(), string.Empty);
        // Only the target moves, 180 degrees from the current rotation; Update performs the turn
        // and ProcessRevert follows it.
        m_SmoothRotation = MeshRenderer.transform.localRotation * Quaternion.Euler(180, 0, 0);
        StartCoroutine(ProcessRevert());
    }

    private IEnumerator ProcessRevert()
    {
        HandSprite.SetSprite("hand_1");

        HandSprite.transform.localPosition = ReverHandPosition.localPosition;

        // Each loop waits one frame while Update's easing closes the gap: first past 90 degrees,
        // then past 20.
        while (Quaternion.Angle(MeshRenderer.transform.localRotation, m_SmoothRotation) > 90f)
        {
            yield return new WaitForEndOfFrame();
        }

        HandSprite.SetSprite("hand_2");

        while (Quaternion.Angle(MeshRenderer.transform.localRotation, m_SmoothRotation) > 20f)
        {
            yield return new WaitForEndOfFrame();
        }

        HandSprite.transform.localPosition = m_OriginalLocalPosition;

        HandSprite.SetSprite("hand1");

    }

    void Update()
    {
        // Exponential easing: at 60 fps with ReverseSpeed 5, each frame covers about 8% of the
        // remaining angle.
        MeshRenderer.transform.localRotation = Quaternion.Lerp(MeshRenderer.transform.localRotation,
                                                            m_SmoothRotation,
                                                            Time.deltaTime * ReverseSpeed);
    }

    public void SetBookTypeNumber(string inType, int inNumber)
    {            
        Type = inType;
        tk2dTextMesh txt = GetComponentInChildren<tk2dTextMesh>();
        if (txt != null)
        {            
            txt.text = inNumber.ToString();
        }
        m_Number = inNumber;
             
        // Resource path is "texture/" + Type + number, so Type "2" and number 5 load "texture/25";
        // if nothing loads, the material keeps its texture.
        Texture2D noteTexture = Resources.Load("texture/" + Type + inNumber) as Texture2D;
           
        if (noteTexture != null)
        {
            Material newMaterial = MeshRenderer.materials[0];
            newMaterial.mainTexture = noteTexture;
            MeshRenderer.materials[0] = newMaterial;
        }      
    }

    public int GetBookNumber()
    {
        return m_Number;
    }
}
