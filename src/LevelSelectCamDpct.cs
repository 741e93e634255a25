/*
 * Pans and zooms the level-select map camera. The object has a Rigidbody and a ConfigurableJoint:
 * drags push it with clamped forces, and high drag while pressed but low drag after release lets
 * it glide briefly. Unless a HorizSpin or popup is showing, each frame handles dragging,
 * scroll-wheel zoom, pinch zoom and an eased move toward a target from SetTargetPos.
 * ManageOuterMap runs every frame regardless and pulls the view back inside the map's x range.
 * Every zoom step recomputes the joint's linear limit from the new view width.
 */
using UnityEngine;

public class LevelSelectCamDpct : MonoBehaviour
{
    #region VARIABLES

    /// <summary>
    /// Per-axis cap on the drag force, applied before the ×20 multiplier in ManageDragging.
    /// </summary>
    private const float maxForceDragging = 10;
    private const float	mapWidthSize = 7.5f;
    private const int mapNbSquareHeight =  9;

    private Vector3 previousFingerPos;
    private Vector3	previousCamPos;
    private Vector3	currentCamPos;
    private Vector3 initialPosTarget;

    private float camDragWhenMoving = 10;
    private float camDragWhenReleased = 1;

    private SoftJointLimit jointLimit;

    private float orthographicSizeMax;
    private float orthoToScaleRatio;
    private Vector2 prevDist = new Vector2(0,0);
	private Vector2 curDist = new Vector2(0,0);
	private bool inZoom;
	private float touchDelta;

    private bool bFirstInit = true;
    private bool boolTargetPos;
    private Vector3 vecTargetPos;
    private Vector3 velTargetPos = Vector3.zero;
    #endregion

    #region PUBLIC_FUNCTIONS
    public void StopMoving ()
	{
		rigidbody.velocity = Vector3.zero;
	}

    public void InitialPosTarget(Vector3 pos)
    {
        initialPosTarget = pos;
    }
    #endregion

    #region PRIVATE_FUNCTIONS

    void UpdatePinch()
    {
        //if 2 fingers
		if (Input.touchCount == 2)
		{
            prevDist = curDist;
            // The first two-finger frame only records a distance, because prevDist is stale and
            // inZoom is still false. Spreading the fingers gives a positive delta, which lowers
            // the orthographic size and zooms in, clamped between 3 and 98% of the starting size.
            curDist = Input.GetTouch(0).position - Input.GetTouch(1).position;
            
            touchDelta = (curDist.magnitude - prevDist.magnitude);

            if (inZoom)
            {
                Camera.main.orthographicSize = Mathf.Clamp(Camera.main.orthographicSize - touchDelta * Time.deltaTime, 3, orthographicSizeMax*0.98f);
                UpdateJoint();
            }

            inZoom = true;
		}
        else
            inZoom = false;
    }

    void Start()
    {
        // The size at startup is the furthest the view may zoom out.
        orthographicSizeMax = Camera.main.orthographicSize;
        jointLimit = GetComponent<ConfigurableJoint>().linearLimit;
        Camera.main.transparencySortMode = TransparencySortMode.Orthographic;
    }

    /// <summary>
    /// Fixed world-x bounds of the map, used by the overflow checks and GetVisibleX.
    /// </summary>
    float GetMinXVisible ()
    {
        return -7.5f;
    }

    float GetMaxXVisible ()
    {
        return 127.5f;
    }

    private float GetLeftOverflow ()
    {
        return GetMinXVisible() - CamUtils.GetLeftViewPos();
    }

    private float GetRightOverflow ()
    {
        return CamUtils.GetRightViewPos() - GetMaxXVisible();
    }

    void ManageOuterMap()
    {
        // Past an edge, motion stops and the camera is moved back by 30% of the overflow each
        // frame, so it eases in rather than snapping; an overflow of 1 becomes 0.7, then 0.49, and
        // so on.
        if (GetLeftOverflow() > 0)
        {
            rigidbody.velocity = Vector3.zero;
            Camera.main.transform.Translate(new Vector3(GetLeftOverflow() * 0.3f, 0,0));
        }
        else if (GetRightOverflow() > 0)
        {
            rigidbody.velocity = Vector3.zero;
            Camera.main.transform.Translate(new Vector3(-GetRightOverflow() * 0.3f, 0, 0));
        }
    }

    private float GetVisibleX(float x)
    {
        // If the view's left edge would fall below the minimum, x becomes half the view width
        // minus mapWidthSize. If x plus mapWidthSize passes the maximum plus half the width, x is
        // set so the right edge sits on the maximum.
        if (x - CamUtils.GetWidth()/2 < GetMinXVisible())
            x = (CamUtils.GetWidth() / 2) - mapWidthSize;
        else if (x + mapWidthSize > GetMaxXVisible() + CamUtils.GetWidth() / 2)
            x = GetMaxXVisible() - CamUtils.GetWidth() / 2;

        return x;
    }

    void Initialize()
    {
        // Runs on the first Update rather than in Start, so a target set through InitialPosTarget
        // after Start still takes effect.
        bFirstInit = false;
        float x = GetVisibleX(initialPosTarget.x);
        Camera.main.transform.position = new Vector3(x, 0, Camera.main.transform.position.z);
    }

    public void SetTargetPos(Vector3 pos)
    {
        boolTargetPos = true;
        // Only x is targeted; y and z keep their current values.
        vecTargetPos = new Vector3(GetVisibleX(pos.x), transform.position.y, transform.position.z);
    }

    void ManageTargetPos()
    {
        if (!boolTargetPos)
            return;

        // SmoothDamp has a 2.5 s smooth time, and the move ends once the camera is within 0.1
        // units (squared distance under 0.01). A new press cancels it.
        transform.position = Vector3.SmoothDamp(transform.position, vecTargetPos, ref velTargetPos, 2.5f);

        if ((vecTargetPos-transform.position).sqrMagnitude < 0.01f)
            boolTargetPos = false;
    }

    void  Update ()
	{
        if (bFirstInit)
            Initialize();

        if (HorizSpin.IsShowing() == false && PopUpBase.GetCurrent() == null)
        {
            ManageDragging();
            ManageZoom();
            UpdatePinch();
            ManageTargetPos();
        }
               

        ManageOuterMap();
    }

    void UpdateJoint ()
	{
		// The limit shrinks as the visible width (orthographic size times aspect) grows; for
		// example size 3 at 4:3 gives 7.125 - 4 = 3.125.
		jointLimit.limit = 7.125f - Camera.main.orthographicSize * Screen.width / Screen.height;

		GetComponent<ConfigurableJoint>().linearLimit = jointLimit;
	}

    void ManageZoom()
    {
        // Each wheel tick changes the size by 0.3, and only while it stays between 6.33 and the
        // maximum minus 0.33.
        if (Input.GetAxis("Mouse ScrollWheel") > 0 && Camera.main.orthographicSize > 6.33f) // forward
        {
            Camera.main.orthographicSize -= 0.3f;
            UpdateJoint();
        }

        if (Input.GetAxis("Mouse ScrollWheel") < 0 && Camera.main.orthographicSize < orthographicSizeMax - 0.33f)// back
        {
            Camera.main.orthographicSize += 0.3f;
            UpdateJoint();
        }
    }

    public bool isDragging ()
    {
        // A speed of 1 unit/s or more counts as dragging, so ManageClickOnLevel ignores releases
        // while the map is still gliding.
        if (rigidbody.velocity.magnitude < 1f)
            return false;
    
        return true;
    }
    
    void ManageDragging ()
	{
        // Panning is disabled while a start-level menu is open.
        if (LevelSelectManager.GetInstance().GetSpinStartLevel() != null)
            return;

		if (Input.GetMouseButtonDown(0))
		{
            boolTargetPos = false;
            // Setting z to the camera's distance makes ScreenToWorldPoint land on the z = 0 plane.
            Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z);
            previousFingerPos = Camera.main.ScreenToWorldPoint(pos);
            Debug.Log("PreviousFinger"+previousFingerPos);
            previousCamPos = Camera.main.transform.position;
            Camera.main.rigidbody.drag = camDragWhenMoving;
		}
        else if (Input.GetMouseButton(0))
        {
            Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z);
            currentCamPos = Camera.main.transform.position;
            // The camera is briefly moved back to where the press began, so the finger's world
            // point is measured in that frame and the camera's own motion does not feed back into
            // the offset.
            Camera.main.transform.position = previousCamPos;

            pos = Camera.main.ScreenToWorldPoint(pos);

            Camera.main.transform.position = currentCamPos;

            Vector3 nextPos = (previousFingerPos-pos);

            // The force is proportional to the gap between where the camera should be (its start
            // position plus finger travel) and where it is. It is scaled by deltaTime × 100, then
            // clamped per axis with z set to zero.
            Vector3 dispForce = (((previousCamPos + nextPos) - transform.position) * Time.deltaTime * 100);
            
			dispForce = new Vector3(Mathf.Clamp(dispForce.x,-maxForceDragging,maxForceDragging), Mathf.Clamp(dispForce.y, -maxForceDragging, maxForceDragging), 0);
            Debug.Log(dispForce);
            // Once past a map edge, force pushing further outward is dropped.
            if ( (GetLeftOverflow() > 0 && dispForce.x < 0) ||
                 (GetRightOverflow() > 0 && dispForce.x > 0))
                 return;

			Camera.main.rigidbody.AddForce(dispForce * 20);

        }
        else if (Input.GetMouseButtonUp(0))
        {
            Camera.main.rigidbody.drag = camDragWhenReleased;
        }
        
	}

    #endregion
}
