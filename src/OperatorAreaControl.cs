/*
 * Turns mouse input over a bookcase into hand movement and horizontal camera panning. Update
 * reacts to presses. The book area moves the hand to the pointer and starts it operating, while
 * the edge areas and the scroll area each disable the other kind's colliders until release, when
 * they are restored and the hand stops. LateUpdate sets m_CameraSmoothTarget from a selected book
 * leaving the screen, a held edge area or a drag, then eases the camera toward it and clamps it to
 * the bookcase's side objects. Input is ignored while CanOperator is false, but easing and
 * clamping still run.
 */
using UnityEngine;

public class OperatorAreaControl : MonoBehaviour
{
    public Camera TargetCamera;

    public Camera UICamera;

    public HandControl HandControl;

    //move right and left
    public Collider2D m_MoveRightCollider2D;
    public Collider2D m_MoveLeftCollider2D;
    public Collider2D m_ScrollCollider2D;
    public Collider2D m_BookControlCollider2D;

    private bool m_CanOperator;

    public bool CanOperator
    {
        get { return m_CanOperator; }
        // Setting it widens the scroll and book colliders to twice the bookcase's bottom span,
        // only ever growing them: start x -3 and end x 7 need 20, so a 12-wide box grows by 8.
        set
        {
            m_CanOperator = value;

            if (HandControl.BookcaseControl == null)
                return;
            //check collider
            float needWidth = HandControl.BookcaseControl.m_EndBottomPosition.x -
                              HandControl.BookcaseControl.m_StartBottomPosition.x;
            needWidth *= 2;
            BoxCollider2D box = m_ScrollCollider2D as BoxCollider2D;

            if (box.size.x < needWidth)
            {
                box.size += new Vector2(needWidth - box.size.x, 0);
            }

            box = m_BookControlCollider2D as BoxCollider2D;
            if (box.size.x < needWidth)
            {
                box.size += new Vector2(needWidth - box.size.x, 0);
            }
        }
    }

    private Vector3 m_LastScrollMousePosition;

    public Vector3 m_CameraSmoothTarget;
    public float CameraSpeed = 5;

    void Start()
    {
        if (TargetCamera == null)
            TargetCamera = Camera.main;

        if (m_BookControlCollider2D == null)
        {
            m_BookControlCollider2D = GetComponent<Collider2D>();
        }

        HandControl.gameObject.SetActive(false);

        // Starting the target at the camera's position keeps the first lerp from moving it.
        m_CameraSmoothTarget = TargetCamera.transform.position;
    }

    void Update()
    {
        if (!CanOperator)
        {
            return;
        }

        // On the press frame only this branch runs, because the held and released checks sit in
        // else branches.
        if (Input.GetMouseButtonDown(0))
        {
            // A 3D physics hit under the pointer, seen through UICamera, ends handling of this
            // press.
            if (CheckIsUIHitCollider())
            {
                return;
            }

            if (IsHitCollider(m_BookControlCollider2D))
            {
                SetPositionByInput();
                HandControl.Operator(true);
            }
            else if (IsUIHitCollider(m_MoveLeftCollider2D) || IsUIHitCollider(m_MoveRightCollider2D))
            {
                // Turning off the scroll collider keeps a press on an edge area from also dragging
                // the view.
                m_ScrollCollider2D.enabled = false;
            }
            else if (IsHitCollider(m_ScrollCollider2D))
            {
                m_MoveLeftCollider2D.enabled = false;
                m_MoveRightCollider2D.enabled = false;

                // Resetting the target drops any pending easing before the drag, and the stored
                // pointer position is the baseline for ProcessScroll.
                m_CameraSmoothTarget = TargetCamera.transform.position;

                m_LastScrollMousePosition = Input.mousePosition;
            }
        }
        else if (Input.GetMouseButton(0))
        {
            // While held, the hand follows the pointer every frame, whichever area was pressed.
            SetPositionByInput();
        }
        else if (Input.GetMouseButtonUp(0))
        {
            m_MoveLeftCollider2D.enabled = true;
            m_MoveRightCollider2D.enabled = true;

            m_ScrollCollider2D.enabled = true;

            // Freezing the target at the current position stops any remaining easing at release.
            m_CameraSmoothTarget = TargetCamera.transform.position;

            HandControl.Operator(false);
        }
    }

    bool CheckIsUIHitCollider()
    {
        Vector2 pos = new Vector2(Input.mousePosition.x,
                            Input.mousePosition.y);
        Vector3 uiWorldPosition = UICamera.ScreenToWorldPoint(pos);

        // Casts along +z from the pointer's point in UI space and reports whether any 3D collider
        // lies ahead.
        if (Physics.Raycast(uiWorldPosition, new Vector3(0, 0, 1)))
        {
            return true;
        }

        return false;
    }

    void ProcessScroll()
    {
        Vector3 lastPosition = TargetCamera.ScreenToWorldPoint(m_LastScrollMousePosition);
        Vector3 currentPosition = TargetCamera.ScreenToWorldPoint(Input.mousePosition);

        // Last minus current moves the view against the drag; scaled by 50, a 0.1-unit drag to the
        // right sets the target 5 units left of the camera.
        Vector3 delta = lastPosition - currentPosition;
        delta.y = 0;
        delta.z = 0;

        m_CameraSmoothTarget = TargetCamera.transform.position + delta * 50;

        // Storing the position makes each frame's delta relative to the previous frame.
        m_LastScrollMousePosition = Input.mousePosition;
    }

    void LateUpdate()
    {
        if (CanOperator)
        {
            // A selected book takes priority: if its bounds cross either side of the screen the
            // camera pans that way, otherwise the target is frozen.
            if (HandControl.BookcaseControl.m_SelectBook != null)
            {
                Bounds selectBookBounds = HandControl.BookcaseControl.m_SelectBook.GetAllBounds();

                var min = TargetCamera.WorldToScreenPoint(selectBookBounds.min);
                var max = TargetCamera.WorldToScreenPoint(selectBookBounds.max);
                if (min.x < 0)
                {
                    // A min x below 0 means the book crosses the left edge, and MoveCamera(true)
                    // aims at the left screen edge.
                    MoveCamera(true);
                }
                else if (max.x > Screen.width)
                {
                    MoveCamera(false);
                }
                else
                {
                    m_CameraSmoothTarget = TargetCamera.transform.position;
                }
            }
            else if (IsUIHitCollider(m_MoveRightCollider2D) && Input.GetMouseButton(0))
            {
                MoveCamera(false);
            }
            else if (IsUIHitCollider(m_MoveLeftCollider2D) && Input.GetMouseButton(0))
            {
                MoveCamera(true);
            }
            else if (IsHitCollider(m_ScrollCollider2D) && Input.GetMouseButton(0))
            {
                ProcessScroll();
            }
        }

        // Eases by a fraction deltaTime * CameraSpeed of the remaining distance each frame, about
        // 0.083 at 60 fps with speed 5.
        TargetCamera.transform.position = Vector3.Lerp(TargetCamera.transform.position, m_CameraSmoothTarget,
                                              Time.deltaTime * CameraSpeed);

        // Clamping after the lerp keeps the shown position inside the bookcase.
        CorrectCamera();
    }

    void CorrectCamera()
    {
        Vector3 cameraPosition = TargetCamera.transform.position;

        //get camera left  and right
        Vector3 cameraLeft = TargetCamera.ScreenToWorldPoint(new Vector2(0, 0));
        Vector3 objectLeft = HandControl.BookcaseControl.m_LeftSideObject.bounds.min;

        //get camera right and right
        Vector3 cameraRight = TargetCamera.ScreenToWorldPoint(new Vector2(Screen.width, 0));
        Vector3 objectRight = HandControl.BookcaseControl.m_RightSideObject.bounds.max;

        // When the bookcase is narrower than the view, the edge areas are hidden and the camera is
        // centred on it. Otherwise the camera shifts just enough to bring a side back inside: view
        // left -12 and bookcase left -10 shift it by +2.
        if (objectRight.x - objectLeft.x < cameraRight.x - cameraLeft.x)
        {
            m_MoveLeftCollider2D.gameObject.SetActive(false);
            m_MoveRightCollider2D.gameObject.SetActive(false);
            cameraPosition.x = objectLeft.x + (objectRight.x - objectLeft.x) * 0.5f;
            // Moving the target's x as well stops the next lerp from pulling the camera back out
            // of bounds.
            m_CameraSmoothTarget.x = cameraPosition.x;
        }
        else if (cameraLeft.x < objectLeft.x)
        {
            cameraPosition.x += (objectLeft.x - cameraLeft.x);
            m_CameraSmoothTarget.x = cameraPosition.x;
        }
        else if (cameraRight.x > objectRight.x)
        {
            cameraPosition.x += (objectRight.x - cameraRight.x);
            m_CameraSmoothTarget.x = cameraPosition.x;
        }

        TargetCamera.transform.position = cameraPosition;
    }

    /// <summary>
    /// True aims the target at the world x of the screen's left edge and false at its right edge;
    /// the target's y and z stay unchanged.
    /// </summary>
    void MoveCamera(bool inIsRight)
    {
        if (!inIsRight)
        {
            Vector3 worldBoundry = TargetCamera.ScreenToWorldPoint(new Vector2(Screen.width, 0));
            m_CameraSmoothTarget.x = worldBoundry.x;
        }
        else
        {
            Vector3 worldBoundry = TargetCamera.ScreenToWorldPoint(new Vector2(0, 0));
            m_CameraSmoothTarget.x = worldBoundry.x;
        }
    }

    bool IsUIHitCollider(Collider2D inCollider2D)
    {
        Vector2 pos = new Vector2(Input.mousePosition.x,
                                  Input.mousePosition.y);
        Vector3 uiWorldPosition = UICamera.ScreenToWorldPoint(pos);

        // A zero direction makes this a point test, and only the single collider returned is
        // compared, so the result is false if another collider at that point is returned instead.
        RaycastHit2D hit2D = Physics2D.Raycast(uiWorldPosition, Vector2.zero);

        return hit2D.collider == inCollider2D;
    }

    bool IsHitCollider(Collider2D inCollider2D)
    {
        Vector2 pos = new Vector2(Input.mousePosition.x,
                                  Input.mousePosition.y);
        // Same point test as IsUIHitCollider but through TargetCamera, for colliders in the scene
        // rather than the UI.
        Vector3 mouseWorldPosition = TargetCamera.ScreenToWorldPoint(pos);

        RaycastHit2D hit2D = Physics2D.Raycast(mouseWorldPosition, Vector2.zero);

        return hit2D.collider == inCollider2D;
    }

    void SetPositionByInput()
    {
        Vector2 pos = new Vector2(Input.mousePosition.x,
                            Input.mousePosition.y);
        // The hand never goes above 60% of screen height, which is 648 pixels on a 1080-pixel
        // screen.
        if (pos.y > Screen.height * 0.6f)
        {
            pos.y = Screen.height * 0.6f;
        }


        Vector3 mouseWorldPosition = TargetCamera.ScreenToWorldPoint(pos);
        // Only x and y are copied, so the hand keeps its depth.
        Vector3 handPosition = HandControl.transform.position;
        handPosition.x = mouseWorldPosition.x;
        handPosition.y = mouseWorldPosition.y;

        HandControl.transform.position = handPosition;
    }
}
