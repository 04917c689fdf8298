/*
 * Moves this object's transform along a list of nodes, either by each node's time or at a speed,
 * along straight segments or a Hermite curve, and can rotate it with squad. Callers must call
 * Reset, then AddPoint for each node, optionally SetAutoCloseMode, and then StartInterpolation;
 * adding points or changing mode after the start throws. At start, SetInput pads the list so every
 * segment has a node before and after it. Update then moves through the segments, and
 * CheckCurrentEnd applies each node's PathPointItem, loops or stops, and fires the end callback.
 * GetSpeed gates all movement through stop timers, animation waits, a manual stop and
 * acceleration.
 */
using System;
using System.Collections.Generic;
using KV;
using UnityEngine;
using LitJson;

public class PathInterpolator:MonoBehaviour
{
	/// <summary>
	/// After SetInput, index 0 and the last index hold padding nodes, so the real segments start at
	/// indices 1 through Count-3, and segment i runs from node i to node i+1.
	/// </summary>
	private List<SplineNode> mNodes = new List<SplineNode>(); 
	/// <summary>
	/// Reset sets this to AUTO. SetAutoCloseMode changes it to AUTOCLOSED, which makes SetInput
	/// skip its padding because the close mode has already added its own.
	/// </summary>
	private eEndPointsMode mEndPointsMode;
	/// <summary>
	/// Holds one path sample: a position, a rotation, the time in seconds at which timed mode
	/// reaches it, and the ease-in/out pair that MathUtils.Ease applies to the segment starting
	/// here.
	/// </summary>
	internal class SplineNode
	{
		internal Vector3 Point;
		internal Quaternion Rot;
		internal float Time;
		internal Vector2 EaseIO;
		internal PathPointItem pointItem;
		
		internal SplineNode(Vector3 p, Quaternion q, float t, Vector2 io)
		{
			Point = p;
			Rot = q;
			Time = t;
			EaseIO = io;
		}
		
		/// <summary>
		/// Copies every field, including the shared pointItem reference. SetAutoCloseMode uses it
		/// to clone the first node.
		/// </summary>
		internal SplineNode(SplineNode o)
		{
			Point = o.Point;
			Rot = o.Rot;
			Time = o.Time;
			EaseIO = o.EaseIO;
			pointItem = o.pointItem;
		}
		
		internal SplineNode(Vector3 p, Quaternion q, float t, Vector2 io, PathPointItem pI)
		{
			Point = p;
			Rot = q;
			Time = t;
			EaseIO = io;
			pointItem = pI;
		}
	}
	
	private PathEnum pathEnum;
	private Biont parentBiont;
	private float Speed;
	/// <summary>
	/// Requires ST_Reset and at least two added points, or it throws. mRotations is set before
	/// SetInput because SetInput reads it. ASpeedTime and StopTime are cleared so that acceleration
	/// or a pause from an earlier run does not carry over.
	/// </summary>
	public void StartInterpolation(OnEndCallback endCallback, bool bRotations, eWrapMode mode,bool bMoveTime,float bSpeed,Transform parentTF)
	{
		if (curPathState != PathState.ST_Reset)
		{
			throw new System.Exception("First reset, add points and then call here");
		}

		// LOOP maps to ST_Loop, and every other wrap mode runs the path once.
		curPathState = mode == eWrapMode.LOOP ? PathState.ST_Loop : PathState.ST_Once;
		mRotations = bRotations;
		mOnEndCallback = endCallback;
		mMoveTime = bMoveTime;
		Speed = bSpeed;

		ASpeedTime = 0f;
		// With a null transform, the parentBiont from an earlier call stays in place.
		if(parentTF)
		{
			parentBiont = parentTF.GetComponent<Biont>();
		}
		SetInput();
		BeSetStop = false;
		StopTime = 0f;
	}

	public void SetTargetParent(Transform parentTF)
	{
		parentBiont = parentTF.GetComponent<Biont>();
	}
	/// <summary>
	/// Returns to ST_Reset so points can be added again, and clears the manual stop. mCurrentIdx
	/// goes back to 1 because index 0 will be padding.
	/// </summary>
	public void Reset()
	{
		mNodes.Clear();
		curPathState = PathState.ST_Reset;
		mCurrentIdx = 1;
		mCurrentTime = 0f;
		mRotations = false;
		mEndPointsMode = eEndPointsMode.AUTO;
		
		curPathState = PathState.ST_Reset;
		moveRat = 0f;
		SetStop(false);
	}
	
	//  Add a point to the path list
	public void AddPoint(Vector3 pos, Quaternion quat, float timeInSeconds, Vector2 easeInOut,PathPointItem pointItem)
	{
		if (curPathState != PathState.ST_Reset)
		{
			throw new System.Exception("Cannot add points after start");
		}

		// Nodes keep their call order, and timed mode compares elapsed time against each node's
		// Time, so times should increase.
		mNodes.Add(new SplineNode(pos, quat, timeInSeconds, easeInOut, pointItem));

	}

	//  Make sure there's enough points added
	// and adjust them if necessary
	private void SetInput()
	{
		//  There has to be some points
		if (mNodes.Count < 2)
		{
			throw new System.Exception("Invalid number of points");
		}
		// Need squad condition
		if (mRotations)
		{

			// q and -q are the same rotation. Each node is flipped when its dot product with the
			// node before it (already adjusted) is negative, so that squad takes the short arc.
			for (int t = 1; t < mNodes.Count; ++t)
			{
				SplineNode i = mNodes[t];
				SplineNode i2 = mNodes[t-1];

					if(  Quaternion.Dot(i.Rot,i2.Rot)<0 )
					{
						i.Rot.x=-i.Rot.x;
						i.Rot.y=-i.Rot.y;
						i.Rot.z=-i.Rot.z;
						i.Rot.w=-i.Rot.w;
					}
			}
		}
		//  Check insert double points as needed
		if (mEndPointsMode == eEndPointsMode.AUTO)
		{
			// Inserts the same node objects again rather than copies. For example, points A and B
			// become A,A,B,B, which gives the four nodes Update needs and one real segment at
			// index 1.
			mNodes.Insert(0, mNodes[0]);
			mNodes.Add(mNodes[mNodes.Count-1]);
		}
		else if (mEndPointsMode == eEndPointsMode.EXPLICIT)
		{
			// In EXPLICIT mode the caller supplies the outer control points. AUTOCLOSED matches
			// neither branch and is left unchanged.
			if (mNodes.Count < 4)
			{
				throw new System.Exception("Invalid number of points");
			}
		}
	
	}
	
	/// <summary>
	/// Must be called after at least two points are added, since it reads mNodes[1], and before
	/// StartInterpolation. It appends a clone of the first node, timed at joiningPointTime, so the
	/// path closes back on its start.
	/// </summary>
	public void SetAutoCloseMode(float joiningPointTime)
	{
		if (curPathState != PathState.ST_Reset)
		{
			throw new System.Exception("Cannot change mode after start");
		}
		
		mEndPointsMode = eEndPointsMode.AUTOCLOSED;
		
		//  Add end point as a new node (clone of beginning)
		mNodes.Add(new SplineNode(mNodes[0]));
		mNodes[mNodes.Count - 1].Time = joiningPointTime;
		
		//  Get the tangent of first and last point
		Vector3 d0 = mNodes[1].Point - mNodes[0].Point;
		Vector3 de = mNodes[mNodes.Count - 2].Point - mNodes[mNodes.Count - 1].Point;
		Vector3 t0 = d0.normalized;
		Vector3 te = de.normalized;
		
		//  Get the length of the bounding chords
		float chord0 = (mNodes[1].Point - mNodes[0].Point).magnitude;
		float chordE = (mNodes[mNodes.Count - 2].Point - mNodes[mNodes.Count - 1].Point).magnitude;
		
		//  Insert a double point at start and end
		//  aligned with the tangent and proportional
		//  to bounding chord.
		SplineNode first = new SplineNode(mNodes[0]);
		// The phantom node before the start lies toward the last real point, at the length of the
		// first chord, so the curve leaves the seam in the direction it arrives.
		first.Point = mNodes[0].Point + te * chord0;
		SplineNode last = new SplineNode(mNodes[mNodes.Count-1]);
		// The phantom node after the end lies toward node 1, at the length of the last chord.
		last.Point = mNodes[0].Point + t0 * chordE;
		
		//  Add missing nodes
		mNodes.Insert(0, first);
		mNodes.Add(last);
	}
	
	//  Set path mode
	public void SetPathEnum	(PathEnum path)
	{
		// In timed mode and GetHermiteAtTime, only Path_Curve uses the curve and other values move
		// in straight lines. In speed mode, only Path_Line moves straight and other values follow
		// the curve.
		pathEnum = path;
	}
	
	//  Set the callback function
	public void SetOnEndCallback(OnEndCallback endback)
	{
		//  assign the delegate
		mOnEndCallback = endback;
	}
	
	public void SetOnPointCallBack(OnPointCallback pointback)
	{
		onPointCallBack = pointback;
	}
	
	//  Update the interpolation
	public void Update()
	{
		// Does nothing before the start, after a stop, or while fewer than four nodes exist.
		// mMoveTime picks timed or speed movement.
		if (mNodes.Count < 4 || curPathState == PathState.ST_Reset || PathState.ST_Stop == curPathState)
		{
			return;
		}
		if (mMoveTime)
		{
			UpdateMoveTime();
		}
		else
		{
			UpdateMoveSpeed();
		}
	}

	PathState curPathState;
	
	/// <summary>
	/// The distance for this frame is speed times Tool.deltaTime. slap adds up the distance already
	/// covered this frame, and the loop crosses as many segments as that distance needs.
	/// </summary>
	private void UpdateMoveSpeed()
	{
		float moveDis = GetSpeed() * Tool.deltaTime;//基于当前发生器系数
		if(moveDis == 0)
		{
			return;
		}
		float slap = 0f;
		
		//  Find the position for current time
		while (true)
		{
			Vector3 pre,next;
			Vector3 targetPos;
			if (pathEnum == PathEnum.Path_Line)
			{
				pre = mNodes[mCurrentIdx].Point;
				next = mNodes[mCurrentIdx + 1].Point;
				// Steps from the current position along the segment direction, and measures
				// moveRat from the segment start. Example: pre at x=0, next at x=10, position at
				// x=8 and 5 remaining give x=13 and moveRat 1.3. The object snaps to next, slap
				// becomes 2, and 3 is left for the next segment.
				targetPos = transform.position + (next - pre).normalized * (moveDis - slap);
				moveRat = Mathf.Abs((targetPos - pre).magnitude / (next - pre).magnitude);
				if( moveRat >=1 )
				{ 
					slap+=(next-transform.position).magnitude;

					transform.position = next;
					
					//  Move to next index
					moveRat = 0;

					//  Switch to last point?
					if (CheckCurrentEnd())
					{
						return;
					}
					// CheckCurrentEnd has just applied the new node's item, so an indefinite stop
					// or animation wait it sets ends the frame there.
					if(slap >= moveDis || StopTime == -1 || BeStopOnAniTime)
					{
						UpdateRotation(moveRat);
						return;  //  Done right here
					}
				}
				else 
				{
					transform.position = targetPos;
					UpdateRotation(moveRat);
					return;  //  Done right here
				}
			}
			else
			{
				// The curve is walked in fixed steps of 0.001 in the parameter, adding chord
				// lengths until the frame's distance is used up. Per-frame work therefore grows
				// with speed, and a frame can overshoot by up to one step. Position uses the raw
				// parameter, while rotation uses the eased one.
				if (moveRat >= 1)
				{
					//  Move to next index
					moveRat = 0;
					//  Switch to last point?
					if (CheckCurrentEnd())
					{
						return;
					}
				}
				moveRat += 0.001f;
				float easeParam = MathUtils.Ease(moveRat, mNodes[mCurrentIdx].EaseIO.x, mNodes[mCurrentIdx].EaseIO.y);
				Vector3 position = GetHermiteInternal(mCurrentIdx, moveRat);
				slap += (position - transform.position).magnitude;
				transform.position = position;
				
				if (slap >= moveDis || StopTime == -1 || BeStopOnAniTime)
				{
					UpdateRotation(easeParam);
					return;  //  Done right here
				}
			}
		} 
	}
	
	//  Perform interpolation
	private void UpdateMoveTime()
	{
		// Only the zero check on GetSpeed matters here, as a pause gate. It must still run once a
		// frame, because it counts down the timers.
		if(GetSpeed()==0)
		{
			return;
		}
		//  Increment time
		mCurrentTime += Time.deltaTime;
		
		//  Going out of range data goes from node 2 to size - 3
		if (mCurrentTime >= mNodes[mCurrentIdx + 1].Time)
		{
			//  Switch to new points
			CheckCurrentEnd();
			if(StopTime == -1 || BeStopOnAniTime)
			{
				return;
			}
		}
		// Checked again because CheckCurrentEnd may have just stopped the path.
		if (PathState.ST_Stop != curPathState)
		{
			//  Param for ease INTERPOLATION
			float easeParam = (mCurrentTime - mNodes[mCurrentIdx].Time) / (mNodes[mCurrentIdx + 1].Time - mNodes[mCurrentIdx].Time);
			easeParam = MathUtils.Ease(easeParam, mNodes[mCurrentIdx].EaseIO.x, mNodes[mCurrentIdx].EaseIO.y);
			
			//  Interpolate position
			transform.position = GetInternalPos(mCurrentIdx, easeParam);

			UpdateRotation(easeParam);

		}


	}
	
	
	
	/// <summary>
	/// Squad blends the rotations of the four nodes around mCurrentIdx, and only when rotations are
	/// enabled.
	/// </summary>
	void UpdateRotation(float param)
	{
		if (mRotations)
		{
			Quaternion posOri = GetSquad(mCurrentIdx, param);
			if (posOri == posOri)
			{

				transform.rotation = posOri;
				
			}
		}
	} 

	//  Check if current node is the last one
	private bool CheckCurrentEnd()
	{
		
		//  Is there still more to go?
		if (mCurrentIdx < mNodes.Count - 3)
		{
			//  Increment index to next point
			mCurrentIdx++;

			// The settings of the node just reached are applied here. Node 1 is never reached this
			// way, either at the start or after a loop, so its item is not applied.
			CheckPointItem(mCurrentIdx);
			
		}
		else
		{   
			//  See if loop mode is on
			if( curPathState == PathState.ST_Loop )
			{
				// Loop mode restarts at the first real segment and resets the clock, without
				// moving the object.
				mCurrentIdx = 1;
				mCurrentTime = 0f;
			}
			else
			{
				// The last real node is at Count-2, because Count-1 is padding. The object snaps
				// there and the end callback fires once.
				curPathState =PathState.ST_Stop;
				transform.position =  mNodes[mNodes.Count-2].Point;
				if (mRotations)
				{
					transform.rotation = mNodes[mNodes.Count-2].Rot;

				}
				
				if (mOnEndCallback != null)
				{
					mOnEndCallback();
				}
				// true tells speed mode to stop using up distance. Timed mode ignores the result.
				return true;
			}
		}

		return false;
	}
	

	//  Returns the interpolation of current segment at parameter
	private Vector3 GetInternalPos(int index, float param)
	{
		return pathEnum == PathEnum.Path_Curve? GetHermiteInternal(index, param):GetHermiteLine(index, param);
	}

	//  Get rotation interpolating with squad
	private Quaternion GetSquad(int idxFirstPoint, float t)
	{
		// Reads nodes idx-1 to idx+2, which the padding guarantees for every idx from 1 to
		// Count-3.
		Quaternion q0 = mNodes[idxFirstPoint - 1].Rot;
		Quaternion q1 = mNodes[idxFirstPoint].Rot;
		Quaternion q2 = mNodes[idxFirstPoint + 1].Rot;
		Quaternion q3 = mNodes[idxFirstPoint + 2].Rot;
		Quaternion a = MathUtils.GetSquadIntermediate(q0, q1, q2);
		Quaternion b = MathUtils.GetSquadIntermediate(q1, q2, q3);
		return MathUtils.GetQuatSquad(t, q1, q2, a, b);
	}
	
	//  Interpolate using Hermite
	public Vector3 GetHermiteInternal(int idxFirstPoint, float t)
	{
		float t2 = t * t;
		float t3 = t2 * t;
		
		//  Read points
		Vector3 p0 = mNodes[idxFirstPoint - 1].Point;
		Vector3 p1 = mNodes[idxFirstPoint].Point;
		Vector3 p2 = mNodes[idxFirstPoint + 1].Point;
		Vector3 p3 = mNodes[idxFirstPoint + 2].Point;
		
		//  Tangents
		float tension = 0.5f;
		// Catmull-Rom tangents, each half the difference between the neighbouring points.
		Vector3 m1 = tension * (p2 - p0);
		Vector3 m2 = tension * (p3 - p1);
		
		//  Formula
		float a1 = 2.0f * t3 - 3.0f * t2 + 1.0f;
		float a2 = -2.0f * t3 + 3.0f * t2;
		float a3 = t3 - 2.0f * t2 + t;
		float a4 = t3 - t2;
		// At t=0 the weights are 1,0,0,0 and give p1. At t=1 they are 0,1,0,0 and give p2.
		return a1 * p1 + a2 * p2 + a3 * m1 + a4 * m2;
	}

	public Vector3 GetHermiteLine(int idxFirstPoint, float t)
	{
		Vector3 p0 = mNodes[idxFirstPoint].Point;
		Vector3 p1 = mNodes[idxFirstPoint+1].Point;
		// Linear interpolation from node idx to node idx+1.
		return (p0+(p1-p0)*t );
	}
	//  Get a point at the specified time
	public Vector3 GetHermiteAtTime(float timeParam)
	{
		// Times at or past the last real node return that node.
		if (timeParam >= mNodes[mNodes.Count - 2].Time)
		{
			return mNodes[mNodes.Count - 2].Point;
		}
		
		//  Find the correct interval
		int idx = 1;
		for (; idx < mNodes.Count - 2; ++idx)
		{
			// Example: padded times 0,0,2,5,5 and timeParam 3 stop at idx 3, which gives prev 2
			// and a raw parameter of (3-2)/(5-2), about 0.33.
			if (mNodes[idx].Time > timeParam)
			{
				break;  //  found
			}
		}
		int prev = idx - 1;
		
		//  Param for ease INTERPOLATION
		float easeParam = (timeParam - mNodes[prev].Time) / (mNodes[prev + 1].Time - mNodes[prev].Time);
		easeParam = MathUtils.Ease(easeParam, mNodes[prev].EaseIO.x, mNodes[prev].EaseIO.y);
		
		if (pathEnum == PathEnum.Path_Curve)
		{
			return GetHermiteInternal(prev, easeParam);
		}
		else
		{
			return GetHermiteLine(prev, easeParam);
		}
	}

	private void CheckPointItem(int index)
	{
		if(mNodes[index].pointItem == null)
		{
			return;
		}
		PathPointItem pointItem = mNodes[index].pointItem;
		// The point callback fires only for animation, tracker or dialog nodes. The speed settings
		// below apply either way.
		if(pointItem.BeChangeAni || pointItem.BeTracker || pointItem.BeSpecialDialogAni )
		{
			if(onPointCallBack!=null)
			{
				onPointCallBack(pointItem);
			}
		}

		if(pointItem.BeChangeSpeed)
		{
			Speed = pointItem.Speed;
		}
		if( pointItem.BeASpeed )
		{
			ASpeed = pointItem.ASpeed;
			ASpeedTime = pointItem.ASpeedTime;
		}
		// Stop_Time sets a pause in seconds, or -1 to hold indefinitely. Stop_AniTime records the
		// parent's current state and waits until it changes, and it is ignored when there is no
		// parent.
		if(pointItem.stopTimeT == StopTimeType.Stop_Time)
		{
			StopTime = pointItem.StopTime;
		}
		else if(pointItem.stopTimeT == StopTimeType.Stop_AniTime)
		{
			if(parentBiont)
			{
				BeStopOnAniTime = true;
				if(parentBiont)
				{
					StopOnAniIndex = parentBiont.GetCurStateType();
				}
			}
		}
	}


	#region private value

	private bool mRotations = false;
	private bool mMoveTime = false;//t 时间　,s 速度

	private float ASpeed;
	/// <summary>
	/// While ASpeedTime is positive or -1, ASpeed is added to Speed every second. -1 means no time
	/// limit.
	/// </summary>
	private float ASpeedTime;

	private bool BeSetStop = false;
	/// <summary>
	/// A positive value is the pause still to run in seconds, -1 holds the object indefinitely, and
	/// 0 means no pause.
	/// </summary>
	private float StopTime;
	
	private bool BeStopOnAniTime;
	/// <summary>
	/// The parent state captured when the animation wait began.
	/// </summary>
	private int StopOnAniIndex;

	private bool BeSetRotate;

	private int mCurrentIdx = 1;
	
	//  Current interpolation time in seconds
	private float mCurrentTime;

	/// <summary>
	/// The fraction of the current segment covered in speed mode.
	/// </summary>
	private float moveRat;
	
	//  Callback function
	private OnEndCallback mOnEndCallback = null;
	
	//  Point Callback function
	private OnPointCallback onPointCallBack = null;



	/// <summary>
	/// Checks run in order: manual or indefinite stop, animation wait, timed pause, then
	/// acceleration. Example: with StopTime 0.5 and a delta of 0.2, the first two frames return 0,
	/// and the third clamps to 0 and moves.
	/// </summary>
	private float GetSpeed()
	{
		if(StopTime == -1 ||  BeSetStop)
		{
			return 0;
		}

		if(BeStopOnAniTime)
		{
			if(StopOnAniIndex.Equals(parentBiont.GetCurStateType()))
			{
				return 0;
			}
			else
			{
				// Once the parent's state differs, the wait ends and movement resumes in the same
				// frame.
				BeStopOnAniTime = false;
			}
		}
		else if(StopTime >0)
		{
			StopTime -= Tool.deltaTime;
			
			if(StopTime <= 0)
			{
				StopTime = 0;
			}
			else
			{
				return 0;
			}
			
		}

		if(ASpeedTime >0 || ASpeedTime == -1)
		{
			
			if(ASpeedTime >0)
			{
				ASpeedTime -= Tool.deltaTime;
				if(ASpeedTime <= 0)
				{
					ASpeedTime = 0;
				}
			}
			
			// Speed itself is changed, so the gain stays after the acceleration time runs out.
			// Example: ASpeed 2 at a delta of 0.1 adds 0.2 per frame.
			Speed  += ASpeed*Tool.deltaTime;
		}

		return Speed;
	}

	/// <summary>
	/// A manual pause, separate from node stops. Reset clears it.
	/// </summary>
	public void SetStop(bool stop)
	{
		BeSetStop = stop;
	}

	#endregion
}
