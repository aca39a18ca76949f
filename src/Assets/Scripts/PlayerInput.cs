/*
 * Routes LeanTouch finger, drag and pinch events to one active input mode at a time: shooting,
 * dragging, gesture casting or button casting. Idle touches pick a mode: drag on a draggable hit,
 * shoot after a one-finger drag, gesture with two fingers. EnableState switches modeCurrent and
 * turns the previous mode off, and later events are forwarded to modeCurrent. Update drops the
 * active mode when fingers lift, dragging stops or is forbidden, a cast slot is unusable, or input
 * is blocked outside the tutorial.
 */
using Lean;
using System;
using UnityEngine;

public class PlayerInput : GlobalBehaviour<PlayerInput>, IGlobal
{
	// MEMBERS:
	public enum EMode
	{
		None,
		Shoot,
		Drag,
		CastGesture,
		CastButton,
	}

	[SerializeField]
	FingerTrails TrailRef;

	[SerializeField]
	Camera camInput;
	[SerializeField]
	InputModeShoot modeShootNormal;
	[SerializeField]
	InputModeShootPointer modeShootPointer;
	[SerializeField]
    InputModeDrag modeDrag;
    [SerializeField]
    InputModeCastGesture modeCastGesture;
    [SerializeField]
    InputModeCastButton modeCastButton;

	/// <summary>
	/// Selects which shoot mode modeShoot returns; when true, a single finger pressed away from
	/// drag targets also starts shooting.
	/// </summary>
	bool ShootToPointer = false;

	/// <summary>
	/// Only finger indices 0 and 1 are handled.
	/// </summary>
	public static readonly int FingersMax = 2;

	IInputMode m_modeCurrent;
	IInputMode modeCurrent
	{
		get
		{
			return m_modeCurrent;
		}
		set
		{
			m_modeCurrent = value;
		}
	}
	IInputMode modeShoot
	{
		get
		{	
			if(ShootToPointer) return modeShootPointer;
			return modeShootNormal;
		}
	}

	// Context:
	bool IsShooting { get { return modeShoot.On; } }
	bool IsCastingSpellGesture { get { return modeCastGesture.enabled; } }
	bool IsCastingSpellButton { get { return modeCastButton.enabled; } }
	bool IsDragging { get { return modeDrag.enabled; } }

	bool AnyState { get { return IsShooting || IsDragging || IsCastingSpellGesture || IsCastingSpellButton; } }

	bool InputAllowed(int fingerId)
    {
		// While the tutorial screen is on top, the player-state block is ignored and only the
		// finger limit applies.
		if (GlobalBehaviour<ScreenMgrGame>.Instance.IsOnTop(GlobalBehaviour<ScreenMgrGame>.Instance.ScrTutorial))
			return (fingerId < FingersMax);
		else
			return GlobalBehaviour<PlayerState>.Instance.InputAllowed && fingerId < FingersMax;
    }

	// CODE:
	int gestureId = Int32.MinValue;
	/// <summary>
	/// Starts at Int32.MinValue and changes only through NextGesture; ExecuteSwipe tags each swipe
	/// with it.
	/// </summary>
	public int GestureId { get { return gestureId; } }

	IInputMode GetMode(EMode modeId)
	{
		switch(modeId)
		{
		case EMode.None:
			return null;
		case EMode.CastButton:
			return modeCastButton;
		case EMode.CastGesture:
			return modeCastGesture;
		case EMode.Drag:
			return modeDrag;
		case EMode.Shoot:
			return modeShoot;
		}
		Debug.LogErrorFormat("Emode Not implemented: {0}", modeId);
		return null;
	}
	public void EnableState(EMode modeId, LeanFinger finger)
	{
		var m = GetMode(modeId);
		// Switching modes turns the old one off first. Choosing the same mode again leaves it on,
		// and EMode.None just clears modeCurrent.
		if(modeCurrent != null && modeCurrent != m)
		modeCurrent.On = false;
		modeCurrent = m;
		if(m != null)
		{
			m.On = true;
			// A finger passed in is replayed as a finger-down, so the new mode starts with the
			// finger that triggered it.
			if(finger != null)
				modeCurrent.OnFingerDown(finger);
		}
	}

    void Awake()
    {
		InitInstance();
    }

	void Start()
    {
        // Unsubscribes first so the four handlers are not added twice to the static LeanTouch
        // events.
        OnDestroy();
	    
        LeanTouch.OnPinch += OnPinch;
	    LeanTouch.OnFingerDrag += OnFingerDragged;
	    LeanTouch.OnFingerUp += OnFingerUp;
        LeanTouch.OnFingerDown += OnFingerDown;

	    modeDrag.Init(this, camInput);
        modeCastGesture.Init(this, camInput);
        modeShoot.Init(this, camInput);
	}

    private void OnDestroy()
    {
        LeanTouch.OnPinch -= OnPinch;
        LeanTouch.OnFingerDrag -= OnFingerDragged;
        LeanTouch.OnFingerUp -= OnFingerUp;
        LeanTouch.OnFingerDown -= OnFingerDown;
    }

	void OnFingerDown(LeanFinger finger)
	{
		// check that it's my finger
		if(!InputAllowed(finger.Index)) return;

		if(!AnyState)
		{
			Vector2 fingerPosition = finger.GetWorldPosition(0f, camInput);
			// Each check repeats !AnyState because the drag branch may already have chosen a mode.
			if (!AnyState
                && InputAllowed(finger.Index)
                && GlobalBehaviour<PlayerState>.Instance.DraggingAllowed
				&& modeDrag.CheckHit(fingerPosition))
				EnableState(EMode.Drag, null);
            if (!AnyState && ShootToPointer && !modeDrag.CheckHit(fingerPosition) && LeanTouch.Fingers.Count == 1) 
				EnableState(EMode.Shoot, null);
		}
     
        if(modeCurrent != null)
			modeCurrent.OnFingerDown(finger);
	}

	void OnPinch(float pinchRelative) 
	{
		if(!InputAllowed(0)) 
			return;

        if (modeCurrent != null)
            modeCurrent.OnPinch(pinchRelative);
	}

	void OnFingerUp(LeanFinger finger)
	{
        // check that it's my finger
		if(!InputAllowed(finger.Index)) return;

		TrailRef.Disable(finger.Index);
        // The drag mode receives every finger-up, even when another mode is current.
        modeDrag.OnFingerUp(finger);

		if(modeCurrent != null)
        	modeCurrent.OnFingerUp(finger);
	}

	void OnFingerDragged(LeanFinger finger)
	{
        // check that it's my finger
		if(!InputAllowed(finger.Index)) return;

		if(!TrailRef.IsEnabled(finger.Index))
		TrailRef.Enable(finger.Index);
		
		if(!AnyState)
		{
			if(LeanTouch.Fingers.Count == 1)
			{
				// A lone finger must travel at least 3 scaled units to start shooting; a 2-unit
				// wobble leaves the player idle.
				if (finger.ScaledTotalDeltaMagnitude >= 3f)
				{
					EnableState(EMode.Shoot, finger);
				}
			}
			else
			if(LeanTouch.Fingers.Count == 2)
			{ 
				// A second finger switches an idle player to gesture casting.
				EnableState(EMode.CastGesture, finger);
			}
		}
				
		Vector2 wPos0 = finger.GetWorldPosition(0f, camInput);
		TrailRef.OnDragged(finger.Index, wPos0);
        if (modeCurrent != null)
		    modeCurrent.OnFingerDragged(finger);
	}

	void DisableStates()
	{
		if(AnyState)
		{
			modeCastGesture.On = false;
            modeCastButton.On = false;
            modeShoot.On = false;
			modeDrag.On = false;
			modeCurrent = null;
		}		
	}
	
	void Update()
	{
		// A spell cast from a button puts the player in CastButton unless a gesture cast is
		// already running; a disabled or locked cursor slot cancels all modes.
		if(GlobalBehaviour<PlayerSpells>.Instance.IsCasting)
		{
            if (!IsCastingSpellGesture)
                EnableState(EMode.CastButton, null);

            int id = GlobalBehaviour<PlayerSpells>.Instance.CursorSpellId;
            if (id != -1)
            {
    			if (GlobalBehaviour<PlayerSpells>.Instance.IsDisabledSlot(id) || GlobalBehaviour<PlayerSpells>.Instance.IsLockedSlot(id))
    				DisableStates();
            }
		}

		if (AnyState)
		{
			var fingersCount = LeanTouch.Fingers.Count;

            // No fingers left means the touch ended, so the mode is dropped.
            if (fingersCount == 0)
                DisableStates();
            
            if (IsDragging)
            {
			    if (!GlobalBehaviour<PlayerState>.Instance.DraggingAllowed
                    || !modeDrag.IsDragging) 
				    DisableStates();
            }

            // Gesture casting needs two fingers, so losing one ends it.
            if (IsCastingSpellGesture && LeanTouch.Fingers.Count <= 1)
                DisableStates();
		}

        // Blocked input outside the tutorial clears all modes and every finger trail.
        if (!GlobalBehaviour<PlayerState>.Instance.InputAllowed 
            && !GlobalBehaviour<ScreenMgrGame>.Instance.IsOnTop(GlobalBehaviour<ScreenMgrGame>.Instance.ScrTutorial))
        {
            DisableStates();
            for (int i = 0; i < FingerTrails.MaxFingers; ++i)
                if (TrailRef.IsEnabled(i)) TrailRef.Disable(i);
        }
	}

	public void NextGesture()
	{
		++gestureId;
	}

	public void ExecuteSwipe(GameObject gobHit)
	{
        ISwipable swipable = gobHit.GetComponent<ISwipable>();
        // Objects without ISwipable are reported and skipped.
        if (swipable == null)
        {
            Debug.LogWarningFormat(gobHit.gameObject, "{1} ISwipable component not found in: {0}", gobHit.gameObject.name, string.Empty);
            return;
        }
        swipable.TouchSwipe(gestureId);
	}

	public bool Inited
	{
		get;
		set;
	}
}
