/*
 * Routes the first screen touch to callbacks registered for screen rectangles. Init sizes parallel
 * region arrays by regionsExpected, and RegisterRegion fills them in order and returns the slot
 * index. The owner calls FrameUpdate once per frame: it checks active regions by ascending index,
 * runs the first callback whose accepted phase matches, and sets touchesClaimed. On OSX platforms,
 * with no touch present, the left mouse button is handled the same way. PushActiveRegions and
 * PopActiveRegions save and restore which regions are active, using a stack.
 */
using UnityEngine;
using System.Collections;

public class TouchManager : MonoBehaviour 
{
	/// <summary>
	/// FrameUpdate fills only index 0; the whole array is cleared in frames with no touch.
	/// </summary>
	public Touch[] touches;
	public TouchType[] touchTypes;
	
	public int touchesToGet = 2;
	public bool drawGizmos = true;

	/// <summary>
	/// Reset to false at the start of each FrameUpdate; true once a region callback has run or
	/// ClaimTouches was called that frame.
	/// </summary>
	public bool touchesClaimed;
	public int touchCount;
	
	public bool[] touchRegionActiveFlags;
	public Rect[] touchRegions;
	/// <summary>
	/// Fixes the length of every region array when Init runs, so it must be set before Awake.
	/// </summary>
	public int regionsExpected = 2;

	int _touchRegionOrigin;
	/// <summary>
	/// Index of the active region in which the current touch or press began, or -1 if it began
	/// outside all of them; kept until the next press begins.
	/// </summary>
	public int touchRegionOrigin {
		get { return _touchRegionOrigin; }
	}

	public TouchPhasesAccepted[] touchRegionPhases;
	Callback[] touchRegionCallbacks;
	
	int regions;
	/// <summary>
	/// Init runs from both Awake and RegisterRegion, so regions can be registered before Awake;
	/// later calls keep the existing arrays.
	/// </summary>
	bool inited = false;
	
	public int stackSize = 5;
	/// <summary>
	/// Holds int arrays of active region indices; stackSize is only its starting capacity.
	/// </summary>
	System.Collections.Stack setStack;

	public bool showInactiveGizmos;
	
	void Awake()
	{
		Init();
	}
	
	public void Init()
	{
		if(!inited)
		{
			touches = new Touch[touchesToGet];
			touchTypes = new TouchType[touchesToGet];
			
			touchRegionActiveFlags = new bool[regionsExpected];
			touchRegions = new Rect[regionsExpected];
			touchRegionCallbacks = new Callback[regionsExpected];
			touchRegionPhases = new TouchPhasesAccepted[regionsExpected];
			
			setStack = new System.Collections.Stack(stackSize);

			inited = true;
		}
	}
	
	public int RegisterRegion(Rect rect, Callback callback, bool active)
	{
		// EndedOnly fires the callback on the frame the touch is lifted inside the region.
		return RegisterRegion(rect, callback, active, TouchPhasesAccepted.EndedOnly);
	}
	
	public int RegisterRegion(Rect rect, Callback callback, bool active, TouchPhasesAccepted tpa)
	{
		Init();
		if(regions >= regionsExpected) Debug.LogError("TouchManage regions > regionsExpected");
		
		touchRegionActiveFlags[regions] = active;
		touchRegions[regions] = rect;
		touchRegionCallbacks[regions] = callback;
		touchRegionPhases[regions] = tpa;
		regions++;
		
		// Returns the slot used, e.g. 0 for the first registration and 1 for the second; pass it
		// to ActivateRegion or DeactivateRegion.
		return regions - 1;
	}
	
	public int[] GetActiveTouchRegions()
	{
		System.Collections.ArrayList tempActive = new System.Collections.ArrayList();
		
		// Slots never registered keep a false flag and are never listed.
		for(int i = 0; i < touchRegions.Length; i++)
		{
			if(touchRegionActiveFlags[i])
				tempActive.Add(i);
		}
		
		return (int[])tempActive.ToArray(typeof(int));
	}
	
	public bool PushActiveRegions()
	{
		Debug.Log("Pushing active touch regions "+touchRegionActiveFlags);
		// Saves the active set, then turns every region off; a region activated after the push
		// stays active after the matching pop.
		setStack.Push(GetActiveTouchRegions());
		
		for(int i = 0; i < touchRegions.Length; i++)
		{
			DeactivateRegion(i);
		}
		
		return true;
	}
	
	public bool PopActiveRegions()
	{
		// Stack.Pop throws InvalidOperationException on an empty stack, so each pop needs an
		// earlier push.
		int[] setArray = (int[])setStack.Pop();

		for(int i = 0; i < setArray.Length; i++)
		{
			ActivateRegion(setArray[i]);
		}
		
		return true;
	}
	
	public void ActivateRegion(int index)
	{
		touchRegionActiveFlags[index] = true;
	}
	
	public void DeactivateRegion(int index)
	{
		touchRegionActiveFlags[index] = false;
	}
	
	public void FrameUpdate()
	{
		touchCount = Input.touchCount;
		
		touchesClaimed = false;

		if(touchCount >= 1)
		{
			touches[0] = Input.GetTouch(0);
			if(touches[0].phase == TouchPhase.Began)
				_touchRegionOrigin = -1;
			for(int i = 0; i < regionsExpected; i++)
			{
				if(!touchRegionActiveFlags[i])
					continue;
				
				if(touchRegions[i].Contains(touches[0].position))
				{
					if(touches[0].phase == TouchPhase.Began)
						_touchRegionOrigin = i;
						
					// All fires every frame the touch is inside; EndedOnly fires on lift and
					// BeganOnly on touch down, so a moving or stationary touch over those regions
					// fires nothing.
					if(touchRegionPhases[i] != TouchPhasesAccepted.All)
					{
						if( 
							(touchRegionPhases[i] == TouchPhasesAccepted.EndedOnly && touches[0].phase == TouchPhase.Ended) ||
							(touchRegionPhases[i] == TouchPhasesAccepted.BeganOnly && touches[0].phase == TouchPhase.Began)
						)
						{
							Callback tempCallback = touchRegionCallbacks[i];	
							tempCallback.Invoke();
							touchesClaimed = true;
							// Stopping here gives the touch to the lowest-indexed matching region,
							// so overlapping regions are resolved by registration order.
							break;
						}
					}
					else
					{
						Callback tempCallback = touchRegionCallbacks[i];	
						tempCallback.Invoke();
						touchesClaimed = true;
						break;
					}
				}
			}
		}
		else
		{
			// Cleared so GetTouch returns a default Touch while nothing is touching.
			System.Array.Clear(touches, 0, touches.Length);
			if(
				Application.platform == RuntimePlatform.OSXEditor || 
				Application.platform == RuntimePlatform.OSXPlayer || 
				Application.platform == RuntimePlatform.OSXWebPlayer)
				
			{
				int button = 0;
				// True while the button is held and on its release frame; only EndedOnly and All
				// regions can fire from the mouse.
				if(Input.GetMouseButton(button) || Input.GetMouseButtonUp(button))
				{
					if(Input.GetMouseButtonDown(button))
						_touchRegionOrigin = -1;
					for(int i = 0; i < regionsExpected; i++)
					{
						if(!touchRegionActiveFlags[i])
							continue;
						
						// Input.mousePosition and touch positions are both screen pixels from the
						// bottom-left corner.
						if(touchRegions[i].Contains(Input.mousePosition))
						{
							if(Input.GetMouseButtonDown(button))
								_touchRegionOrigin = i;

							if(touchRegionPhases[i] != TouchPhasesAccepted.All)
							{
								if( 
									(touchRegionPhases[i] == TouchPhasesAccepted.EndedOnly && Input.GetMouseButtonUp(button))
								)
								{
									Callback tempCallback = touchRegionCallbacks[i];	
									tempCallback.Invoke();
									touchesClaimed = true;
									break;
								}
							}
							else
							{
								Callback tempCallback = touchRegionCallbacks[i];	
								tempCallback.Invoke();
								touchesClaimed = true;
								break;
							}
						}
					}
				}
			}
		}
	}
	
	//gets the touch at the corresponding index number; zero should be the first touch
	public Touch GetTouch(int index)
	{
		// An index at or above touchesToGet throws IndexOutOfRangeException.
		return touches[index];
	}

	//call this to invalid touch areas below, in the normalled updating structure.
	public void ClaimTouches()
	{
		touchesClaimed = true;
	}

	public void OnDrawGizmos()
	{
		if(drawGizmos && touchRegions != null)
		{
			Gizmos.color = Color.yellow;

			for(int i = 0; i < touchRegions.Length; i++)
			{
				Rect temp = touchRegions[i];
				
				if(touchRegionActiveFlags[i])
				{
					Gizmos.color = Color.yellow;
					// Draws the screen rectangle as a box at z 10, centred at x plus half the
					// width and y plus half the height.
					Gizmos.DrawWireCube(new Vector3(temp.x + temp.width * .5f, temp.y + temp.height*.5f, 10), new Vector3(temp.width, temp.height, 1));
				}
				else if(showInactiveGizmos)
				{
					Gizmos.color = new Color(0.5f, 0.5f, 0.5f, .5f);
					Gizmos.DrawWireCube(new Vector3(temp.x + temp.width * .5f, temp.y + temp.height*.5f, 10), new Vector3(temp.width, temp.height, 1));
				}
			}

			if(touchCount > 0)
			{
				Gizmos.color = Color.blue;
				// Marks the first touch with a sphere of radius 10.
				Gizmos.DrawWireSphere(new Vector3(touches[0].position.x, touches[0].position.y, 0), 10);
			}
		}
	}
}
