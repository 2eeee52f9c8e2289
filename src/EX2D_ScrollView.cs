/*
 * Scrolls a cloned content holder inside a fixed view area, either freely within the content
 * bounds or snapping to whole pages. Items are parented to the holder through Add. OnScroll moves
 * the holder directly from drag deltas and records scaled samples. Each frame, LateUpdate reads
 * touch or mouse state, averages the recent samples into an inertial step, and eases the holder
 * toward a page target or back inside the bounds. The component enables itself when movement
 * starts and disables itself once per-frame motion falls below the sleep threshold, and page
 * changes are reported through CallBackPageScrolled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EX2D_ScrollView : MonoBehaviour
{
	/// <summary>
	/// Used twice: it multiplies each recorded drag sample, and it sets the per-frame Lerp fraction
	/// (Time.deltaTime * BounceSpeed). At 60 fps and 5, each frame closes about 8% of the remaining
	/// gap.
	/// </summary>
	public float BounceSpeed = 5f;
	/// <summary>
	/// A frame step shorter than Vector3.one.magnitude times this value counts as settled; at 0.01
	/// that is about 0.0173 units.
	/// </summary>
	public float SleepMagnitude = 0.01f;
	/// <summary>
	/// Size of the rolling window of delta samples; both OnScroll and LateUpdate drop the oldest
	/// entry once the count exceeds this.
	/// </summary>
	public int SamplingCount = 30; 
	/// <summary>
	/// Minimum drag delta length that OnScroll accepts; shorter deltas are dropped before any
	/// scaling.
	/// </summary>
	public float TorqueMagnitude = 2f;

	public EX2D_ScrollView_Direction direction = EX2D_ScrollView_Direction.Horizontal;
	public EX2D_ScrollView_ScrollType ScrollType = EX2D_ScrollView_ScrollType.Paging;
	public int CurrentPage = 0;
	public int MaxPage = 1;
	public Vector2 ScrollViewSize = Vector2.zero;
	public Vector2 ScrollContentSize = Vector2.zero;
	public Vector3 InitOffset = Vector3.zero;
	/// <summary>
	/// -1 means no page target. In paging mode, LateUpdate eases toward a page only while this is
	/// not -1; otherwise it drifts by the averaged samples.
	/// </summary>
	public int mTargetPage = -1;
	public EX2D_ScrollView_PageScrolled CallBackPageScrolled = null;

	private GameObject mEmptyGameObject = null;
	/// <summary>
	/// Clone of this transform, made a child of it; content items are parented here, and this is
	/// the object that actually moves.
	/// </summary>
	private Transform mLocatorTransform = null;

	public Vector3 mTouchStartPosition = Vector3.zero;
	/// <summary>
	/// Created in Start, so OnScroll and LateUpdate depend on Start having run first.
	/// </summary>
	private List<Vector3> mDeltaPositionList = null;
	/// <summary>
	/// Set by MoveToPage. While true, LateUpdate keeps easing even without touch movement and skips
	/// the snap to the nearest page on release.
	/// </summary>
	public bool mIsMovePage = false;
	
	public void OnDrawGizmos()
	{
		//draw scroll view area
		Gizmos.color = Color.red;
		Gizmos.DrawWireCube(transform.position, ScrollViewSize);
	}

	public void Start()
	{
		mDeltaPositionList = new List<Vector3>(SamplingCount);
        AddLocatorTransform();
    }

   public void ResetScrollPos()
    {
        // Clearing the samples keeps leftover inertia from moving the content again after the
        // reset.
        if (mLocatorTransform != null)
        {
            mLocatorTransform.transform.localPosition = Vector3.zero;
            if (mDeltaPositionList != null && mDeltaPositionList.Count > 0)
            {
                mDeltaPositionList.Clear();
            }
        }
    }
	
	/// <summary>
	/// Creates the content holder lazily and only once, so Add works even before Start; later calls
	/// do nothing.
	/// </summary>
	private void AddLocatorTransform()
	{
		if(mLocatorTransform == null)
		{
			// Instantiate copies this object together with its components and children. The
			// MonoBehaviours found on the copy, including its cloned EX2D_ScrollView, are then
			// destroyed so only the transform hierarchy remains.
			mLocatorTransform = UnityEngine.Object.Instantiate(transform, transform.position, transform.rotation) as Transform;
			(new List<MonoBehaviour>(mLocatorTransform.GetComponentsInChildren<MonoBehaviour>())).ForEach (delegate(MonoBehaviour aMonoBehaviour) {
				Destroy(aMonoBehaviour);
			});
            mLocatorTransform.name = "ScrollViewContent";
			// Parenting the holder and then zeroing its localPosition puts it exactly on the view
			// origin; all page and bounds math is measured from here.
			mLocatorTransform.transform.parent = transform;
			mLocatorTransform.transform.localPosition = Vector3.zero;
		}
	}
	
	public void Add(GameObject aGO)
	{
		AddLocatorTransform();
        aGO.transform.parent = mLocatorTransform;
	}

	public void SetScrollOffset(Vector2 aScrollOffset)
	{
	}

	/// <summary>
	/// Vertical offset as a fraction of content height; for example, y 150 with a height of 600
	/// gives 0.25. A zero ScrollContentSize.y yields a non-finite value.
	/// </summary>
	public float GetScrollPosition()
	{
		return mLocatorTransform.transform.localPosition.y / ScrollContentSize.y;
	}

	/// <summary>
	/// Jumps at once, without easing. Horizontal pages sit at negative x (page 2 with width 480
	/// gives x = -960) and vertical pages sit at positive y.
	/// </summary>
	public void SetPageIndex(int iPageIndex)
	{
		Vector3 lLocalPosition = mLocatorTransform.transform.localPosition;
		Vector3 lTargetPosition = lLocalPosition;

		if(direction == EX2D_ScrollView_Direction.Horizontal)
		{
			lTargetPosition.x = iPageIndex * ScrollViewSize.x * -1f;
		}
		else
		{
			lTargetPosition.y = iPageIndex * ScrollViewSize.y;
		}
		mTargetPage = iPageIndex;
		mLocatorTransform.transform.localPosition = lTargetPosition;
		CurrentPage = iPageIndex;
		
		if(CallBackPageScrolled != null)
		{
			CallBackPageScrolled(this, CurrentPage);
		}
	}

	/// <summary>
	/// Only records the target and wakes the component; LateUpdate performs the animated move and
	/// sets CurrentPage when it settles. The callback fires immediately with the requested index,
	/// before the move ends, and the index is not clamped here.
	/// </summary>
	public void MoveToPage(int iPageIndex)
	{
		mTargetPage = iPageIndex;
		enabled = true;
		mIsMovePage = true;
		if(CallBackPageScrolled != null)
		{
			CallBackPageScrolled(this, iPageIndex);
		}
	}

	public void NextPage()
	{
		// While a move is in flight, the step starts from its target so repeated presses keep
		// advancing. For example, heading to page 2 with MaxPage 3 gives 3, which is clamped to 2.
		int lIndex = Mathf.Clamp((mIsMovePage ? mTargetPage : CurrentPage) + 1, 0, MaxPage - 1);
		MoveToPage(lIndex);
	}

	public void PrevPage()
	{
		int lIndex = Mathf.Clamp((mIsMovePage ? mTargetPage : CurrentPage) - 1, 0, MaxPage - 1);
		MoveToPage(lIndex);
	}

	public void OnScroll(Vector3 aDeltaPosition)
	{
		//ignore movements too small to count as a drag
		if(aDeltaPosition.magnitude < TorqueMagnitude)
		{
			return;
		}
		if(!enabled)
		{
			mTouchStartPosition = Input.mousePosition;
		}
		if(mTouchStartPosition != Vector3.zero)
		{
			mTouchStartPosition = Vector3.zero;
		}
        // Scales the delta by screen width over 400; a 1200-pixel-wide screen gives a factor of 3.
        float mRatioHeight = Screen.width * 1.0f / 400;
        aDeltaPosition.x *= mRatioHeight;
        aDeltaPosition.y *= mRatioHeight;

        // Re-enabling resumes LateUpdate, which a settled view had switched off.
        enabled = true;
		// The stored sample keeps both axes and the BounceSpeed factor; the axis lock below
		// applies only to the immediate move.
		mDeltaPositionList.Add(aDeltaPosition * BounceSpeed);

		if(mDeltaPositionList.Count > SamplingCount)
		{
			mDeltaPositionList.RemoveAt(0);
		}
		if(direction == EX2D_ScrollView_Direction.Horizontal)
		{
			aDeltaPosition.y = 0;
		}
		else
		{
			aDeltaPosition.x = 0;
		}
		mLocatorTransform.transform.Translate(aDeltaPosition);
	}

	protected virtual void Open(Int32 aPageNumber)
	{
	}

	public void LateUpdate()
	{
		// Moved is the default, so on frames with no touch and no mouse activity the inertia and
		// easing branch still runs.
		TouchPhase initTouchPhase = TouchPhase.Moved;

		if(Input.touchCount > 0)
		{
			// Only the first touch counts; while any touch is present, mouse state is ignored.
			initTouchPhase = Input.GetTouch(0).phase;
		}
		else if(Input.GetMouseButtonDown(0))
		{
			initTouchPhase = TouchPhase.Began;
		}
		else if(Input.GetMouseButtonUp(0))
		{
			initTouchPhase = TouchPhase.Ended;
		}
		else if(Input.GetMouseButton(0))
		{
			initTouchPhase = TouchPhase.Stationary;
		}
		//default delta is zero
		mDeltaPositionList.Add(Vector3.zero);
		if(mDeltaPositionList.Count > SamplingCount)
		{
			mDeltaPositionList.RemoveAt(0);
		}

		// On release in paging mode, the view picks the page nearest to the current position; this
		// is skipped while a MoveToPage animation is running.
		if(initTouchPhase == TouchPhase.Ended && (!mIsMovePage) && ( ScrollType == EX2D_ScrollView_ScrollType.Paging))
		{
			Vector3 lCurrentPostion = mLocatorTransform.transform.localPosition;

			int lTargetPageIndex = 0;
			
			if(direction == EX2D_ScrollView_Direction.Horizontal)
			{
			    // For example, x -700 with width 480 gives -1.46, which rounds to -1 and becomes
			    // page 1 after the sign flip.
			    lTargetPageIndex = Mathf.RoundToInt(lCurrentPostion.x / ScrollViewSize.x);
				mTargetPage = lTargetPageIndex * -1;
			}
			else
			{
			    lTargetPageIndex = Mathf.RoundToInt(lCurrentPostion.y / ScrollViewSize.y);
				mTargetPage = lTargetPageIndex;
			}
			mTargetPage = Mathf.Clamp(mTargetPage, 0, MaxPage - 1);
			CurrentPage = mTargetPage;
			
			if(CallBackPageScrolled != null)
			{
				CallBackPageScrolled(this, CurrentPage);
			}
		}

		// Runs on frames whose phase is Moved, which includes idle frames, or while a page move is
		// active.
		if(initTouchPhase == TouchPhase.Moved || mIsMovePage)
		{
			Vector3 lTempDelta = Vector3.zero;
			foreach(Vector3 lDeltaPosition in this.mDeltaPositionList)
			{
				lTempDelta += lDeltaPosition;
			}
			// The count is at least one because a zero was added above.
			lTempDelta /= mDeltaPositionList.Count;

			if(direction == EX2D_ScrollView_Direction.Horizontal)
			{
				lTempDelta.y = 0;
			}
			else
			{
				lTempDelta.x = 0;
			}

			if(ScrollType == EX2D_ScrollView_ScrollType.Paging)
			{
				// After a release or MoveToPage there is a target, so the holder eases toward it
				// and the averaged inertia is not applied.
				if(mTargetPage != -1)
				{
					Vector3 lCurrentPostion = mLocatorTransform.transform.localPosition;
					Vector3 lTargetPosition = lCurrentPostion;
					
					if(direction == EX2D_ScrollView_Direction.Horizontal)
					{
						lTargetPosition.x = mTargetPage * ScrollViewSize.x * -1f;
					}
					else
					{
						lTargetPosition.y = mTargetPage * ScrollViewSize.y;
					}

					// Lerp clamps its fraction to 1, so a long frame or a large BounceSpeed lands
					// on the target directly.
					Vector3 lNextPosition = Vector3.Lerp(lCurrentPostion, lTargetPosition, Time.deltaTime * BounceSpeed);
					mLocatorTransform.transform.localPosition = lNextPosition;

					// When the step falls under the threshold, CurrentPage is committed and the
					// component disables itself, which stops further LateUpdate calls.
					if((lNextPosition - lCurrentPostion).magnitude < UnityEngine.Vector3.one.magnitude * SleepMagnitude)
					{
						CurrentPage = mTargetPage;
						mTargetPage = -1;
						mIsMovePage = false;
						enabled = false;
					}
				}
				else
				{
					// With no target, as during a drag, the holder keeps moving by the averaged
					// sample.
					mLocatorTransform.Translate(lTempDelta);
				}
			}
			else if(ScrollType == EX2D_ScrollView_ScrollType.Normal)
			{
				Vector3 lOldPosition = mLocatorTransform.transform.localPosition;
				Vector3 lCompare = lOldPosition;
				
				if(direction == EX2D_ScrollView_Direction.Horizontal)
				{
					// The allowed x range runs from -(content - view) to 0; for example, content
					// 1000 and view 400 allow -600 to 0. Outside that range the target becomes the
					// nearest edge, so Lerp pulls the holder back; inside it, the averaged delta
					// is added.
					if(mLocatorTransform.transform.localPosition.x < (ScrollContentSize.x - ScrollViewSize.x) * -1f)
					{
						lCompare.x = (ScrollContentSize.x - ScrollViewSize.x) * -1f;
					}
					else if(mLocatorTransform.transform.localPosition.x > 0)
					{
						lCompare.x = 0;
					}
					else
					{
						lCompare += lTempDelta;
					}
				}
				else
				{
					// Vertically, the allowed range runs from 0 to the full content height.
					if(mLocatorTransform.transform.localPosition.y > ScrollContentSize.y)
					{
						lCompare.y = ScrollContentSize.y;
					}
					else if(mLocatorTransform.transform.localPosition.y < 0)
					{
						lCompare.y = 0;
					}
					else
					{
						lCompare += lTempDelta;
					}
				}
				Vector3 lNewPosition = Vector3.Lerp(lOldPosition, lCompare, Time.deltaTime * BounceSpeed);
				// The sleep test uses the step about to be applied; the new position is still
				// written this frame.
				if((lNewPosition - lOldPosition).magnitude < UnityEngine.Vector3.one.magnitude * SleepMagnitude)
				{
					enabled = false;
					mIsMovePage = false;
				}
				mLocatorTransform.transform.localPosition = lNewPosition;
			}
		}

		// A new press clears the samples so the previous fling does not carry into the next drag.
		if(initTouchPhase == TouchPhase.Began) 
		{
			mDeltaPositionList.Clear();
		}
	}
}
