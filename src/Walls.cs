/*
 * Builds four walls around the main camera's view when Start runs: visible top and right bars
 * using the wall materials, and invisible bottom and left bars. Each wall is a cube primitive
 * whose 3D collider is replaced by a BoxCollider2D. Each wall is sized from the camera extents
 * first, because the positions are then computed from those scales. Subclasses reach the walls
 * through the protected fields once base Start has run.
 */
using System;
using UnityEngine;

public class Walls : MonoBehaviour
{
	/// <summary>
	/// The playfield's left edge sits this fraction of orthographicSize right of the view's left
	/// edge. The top wall starts there and the left wall is centred near it.
	/// </summary>
	private const float LeftPosRatio = 0.7944f;

	private const float RightPosRatio = 2f;

	/// <summary>
	/// This fraction of the view height is the top wall's thickness and is also cut from the right
	/// wall's height.
	/// </summary>
	private const float overscanHeight = 0.043f;

	public const float overscanWidth = 0.0486f;

	protected GameObject mTopLimit;

	protected GameObject mBottomLimit;

	protected GameObject mLeftLimit;

	protected GameObject mRightLimit;

	public PhysicsMaterial2D physicMatWall;

	public Material visualMatWallTop;

	public Material visualMatWallRight;

	protected virtual void Start()
	{
		InitPhysicLimit();
	}

	private void InitPhysicLimit()
	{
		float orthographicSize = Camera.main.orthographicSize;
		float wallThickness = 1f;
		mTopLimit = GameObject.CreatePrimitive(PrimitiveType.Cube);
		// The 3D collider is removed immediately so the BoxCollider2D can be added in the same
		// call; Unity rejects 2D and 3D colliders on one object.
		DestroyImmediate(mTopLimit.collider);
		mTopLimit.AddComponent<BoxCollider2D>();
		// The width spans from the shifted left edge to the view's right edge.
		mTopLimit.transform.localScale = new Vector3(CamUtils.GetWidth() - Camera.main.orthographicSize * LeftPosRatio, CamUtils.GetHeight() * overscanHeight, 1f);
		mTopLimit.renderer.material = visualMatWallTop;
		mTopLimit.collider2D.sharedMaterial = physicMatWall;
		mBottomLimit = GameObject.CreatePrimitive(PrimitiveType.Cube);
		DestroyImmediate(mBottomLimit.collider);
		mBottomLimit.AddComponent<BoxCollider2D>();
		// The bottom wall is one thickness wider on each side and gets no physics material.
		mBottomLimit.transform.localScale = new Vector3(CamUtils.GetWidth() + 2f * wallThickness, wallThickness, 1f);
		mBottomLimit.renderer.enabled = false;
		mLeftLimit = GameObject.CreatePrimitive(PrimitiveType.Cube);
		DestroyImmediate(mLeftLimit.collider);
		mLeftLimit.AddComponent<BoxCollider2D>();
		mLeftLimit.transform.localScale = new Vector3(wallThickness, orthographicSize * 2f + 2f * wallThickness, 1f);
		mLeftLimit.renderer.enabled = false;
		mLeftLimit.collider2D.sharedMaterial = physicMatWall;
		mRightLimit = GameObject.CreatePrimitive(PrimitiveType.Cube);
		DestroyImmediate(mRightLimit.collider);
		mRightLimit.AddComponent<BoxCollider2D>();
		// The right wall's width is derived from the view height, and its height leaves room for
		// the top bar.
		mRightLimit.transform.localScale = new Vector3(CamUtils.GetHeight() * overscanWidth, CamUtils.GetHeight() - CamUtils.GetHeight() * overscanHeight, 1f);
		mRightLimit.renderer.material = visualMatWallRight;
		mRightLimit.collider2D.sharedMaterial = physicMatWall;
		// The top wall's thickness equals overscanHeight times the view height, so its top edge
		// lands exactly on the view's top edge and it lies inside the view.
		mTopLimit.transform.position = new Vector3(CamUtils.GetLeftViewPos() + Camera.main.orthographicSize * LeftPosRatio + mTopLimit.transform.localScale.x / 2f, Camera.main.transform.position.y + Camera.main.orthographicSize + mTopLimit.transform.localScale.y / 2f - overscanHeight * CamUtils.GetHeight(), transform.position.z);
		// The bottom wall is placed below the view bottom by half the top wall's thickness, not
		// its own.
		mBottomLimit.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y - Camera.main.orthographicSize - mTopLimit.transform.localScale.y / 2f, transform.position.z);
		mLeftLimit.transform.position = new Vector3(CamUtils.GetLeftViewPos() + Camera.main.orthographicSize * LeftPosRatio - mTopLimit.transform.localScale.y / 2f, Camera.main.transform.position.y, transform.position.z);
		// The right wall sits flush with the view's right and bottom edges.
		mRightLimit.transform.position = new Vector3(CamUtils.GetRightViewPos() - mRightLimit.transform.localScale.x / 2f, CamUtils.GetBottomViewPos() + mRightLimit.transform.localScale.y / 2f, transform.position.z);
	}

	private void Update()
	{
	}
}
