/*
 * Turns raw touch input into gesture callbacks on IDragObserverClient objects, using a state
 * machine driven by Update. Each frame Update dispatches on CurrentState to a handler that scans
 * Input.touches. A handler may switch state and pass the index of the next unscanned touch to the
 * new state's handler in the same frame. A touch-down is hit-tested against registered clients,
 * which are sorted by depth and filtered by LayerMask. The client that is hit becomes CurrentTouch
 * and then receives focus, click, double-click, long-click, move or zoom callbacks as the gesture
 * resolves. FingerId tracks the primary finger and SecondId the second finger of a zoom.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("Animation2D/DragObserver")]
public class DragObserver : MonoBehaviour, IDragObserverHitTest
{
    #region Public Members

    /// <summary>
    /// CurrentTouch is the client hit at touch-down, and every gesture callback goes to it.
    /// ReleaseClick receives the delayed single Click once no second tap arrives in time.
    /// </summary>
    public IDragObserverClient CurrentTouch;
    public IDragObserverClient CurrentFocus;
    public IDragObserverClient ReleaseClick;
    public IDragObserverClient CurrentWaitForClick;

    public DragObserverState CurrentState;

    //Important! Touch locations will only be detected on gameobjects in this layer.
    public LayerMask LayerMask;

    //This camera will get the screenspace touch locations to make ray casts in the world space.
    public Camera Cam;

    //If true, mouse presses will be emulated as touch presses. Meant for fast prototyping in the editor.
    public bool EmulateMouse = false;

    //Touches within this time will make an click event occur.
    public float DoubleClickDuration;

    //Touches longer than this period with no drag will result in an long click event.
    public float LongClickDuration;

    //If a touch has been dragged this long, the gameobject behind the touch will be notified that a drag is about to start
    public float MinimumDistanceToMove;

    /// <summary>
    /// Awake points this at the observer itself, which routes to DefaultHitTest. Assigning another
    /// IDragObserverHitTest replaces how touches are matched to clients.
    /// </summary>
    public IDragObserverHitTest HitTestDelegate;

    public int FingerId;
    public int SecondId;

    #endregion

    #region Private Members

    /// <summary>
    /// draggableObjects is filled only through AddObject. Hit testing searches observerClients.
    /// </summary>
    private ArrayList draggableObjects;
    private ArrayList observerClients;

    private DragObserverClientComparer comparer;

    private Vector3 lastTouchPos;
    private Vector3 secondTouchPos;
    private Vector3 startTouchPos;

    /// <summary>
    /// timeStarted is Time.time at touch-down. timeDoubleClickRelease is the time the delayed click
    /// is measured from. oneZoom is the finger distance when a zoom begins, and currentZoom is the
    /// present distance divided by it.
    /// </summary>
    private float timeStarted;
    private float timeDoubleClickRelease;
    private float currentZoom;
    private float oneZoom;

    /// <summary>
    /// mayDoubleClick stays true from touch-down until DoubleClickDuration passes.
    /// ignoreNextDoubleClick is set when a delayed click fires, so the next tap with a tapCount
    /// above 1 is discarded.
    /// </summary>
    private bool mayDoubleClick = false;
    private bool ignoreNextDoubleClick = false;

    #endregion

    #region Methods

    IDragObserverClient IDragObserverHitTest.HitTest(Vector3 position)
    {
        return DefaultHitTest(position);
    }

    private static DragObserver instance = null;

    /// <summary>
    /// The first successful find is cached. When no DragObserver exists, an error is logged and
    /// null is returned.
    /// </summary>
    public static DragObserver Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(DragObserver)) as DragObserver;
                if (instance == null)
                {
                    Debug.LogError("[DragObserver] Could not locate an DragObserver object. You have to have exactly one DragObserver in the scene.");
                    return null;
                }
            }

            return instance;
        }
    }

    public ArrayList DraggableObjects { get { return draggableObjects; } }
    public ArrayList ObserverClients { get { return observerClients; } }
    public Vector3 LastTouchPos { get { return lastTouchPos; } }
    public Vector3 SecondTouchPos { get { return secondTouchPos; } }
    public Vector3 StartTouchPos { get { return startTouchPos; } }
    public float CurrentZoom { get { return currentZoom; } }

    /// <summary>
    /// The client lists are created here, so AddClient and AddObject can only be used after Awake
    /// has run.
    /// </summary>
    void Awake()
    {
        CurrentState = DragObserverState.Idle;

        draggableObjects = new ArrayList();
        observerClients = new ArrayList();
        comparer = new DragObserverClientComparer();

        ignoreNextDoubleClick = false;

        // Set default
        HitTestDelegate = this;

    }

    void Start()
    {

    }

    /// <summary>
    /// CancelAction runs first so an active gesture gets its end callbacks. Turning off enabled
    /// then stops Update from running.
    /// </summary>
    public void DisableObserver()
    {
        CancelAction();                
        CurrentState = DragObserverState.Disabled;
        enabled = false;
    }

    public void EnableObserver()
    {
        CurrentState = DragObserverState.Idle;
        enabled = true;
    }

    public IDragObserverClient AddObject(GameObject obj)
    {
        return AddObject(obj.GetComponent(typeof(IDragObserverClient)) as IDragObserverClient);
    }

    public IDragObserverClient AddObject(IDragObserverClient obj)
    {
        if (obj.IsDraggableObject())
        {
            if (!draggableObjects.Contains(obj))
            {
                draggableObjects.Add(obj);
            }

            return obj;
        }

        return null;
    }

    public void AddClient(IDragObserverClient client)
    {
        if (!observerClients.Contains(client))
        {
            observerClients.Add(client);
        }
    }

    public void RemoveClient(IDragObserverClient client)
    {
        observerClients.Remove(client);
    }

    /// <summary>
    /// Clients are sorted ascending by GetDepth, which reorders observerClients in place on every
    /// call, so the lowest depth is tested first. The layer test needs the client's bit in the
    /// mask: layer 8 needs bit 1&lt;&lt;8 = 256 set.
    /// </summary>
    public IDragObserverClient DefaultHitTest(Vector3 pos)
    {
        int mask = LayerMask.value;

        observerClients.Sort(comparer);

        for (int i = 0; i < observerClients.Count; i++)
        {
            IDragObserverClient client = observerClients[i] as IDragObserverClient;

            if ((mask & (1 << client.GetGameObject().layer)) != 0 && client.HitTest(pos))
            {
                return client;
            }
        }

        return null;
    }

    /// <summary>
    /// Scans from startIndex for the touch whose fingerId equals FingerId, returns its index and
    /// moves startIndex past it. When none is found, startIndex becomes touchCount and int.MinValue
    /// is returned, which ends the callers' while loops.
    /// </summary>
    private int FindFinger(int fingerid, ref int startIndex)
    {
        for (int t = startIndex; t < Input.touchCount; t++)
        {
            if (Input.touches[t].fingerId == FingerId)
            {
                startIndex = t + 1;
                return t;
            }
        }

        startIndex = Input.touchCount;
        return int.MinValue;
    }

    private IDragObserverClient OnTouchDown(Vector3 pos)
    {
        CurrentTouch = HitTestDelegate.HitTest(pos);

        if (CurrentTouch != null)
        {
            CurrentTouch.TouchDown();
        }

        return CurrentTouch;
    }

    private void OnTouchUp()
    {
        CurrentTouch.TouchUp();
    }

    private void OnFocusOn()
    {
        CurrentFocus = CurrentTouch;
        CurrentFocus.FocusOn();
    }

    private void OnFocusOff()
    {
        if (CurrentFocus != null)
        {
            CurrentFocus.FocusOff();
        }

        CurrentFocus = null;
    }

    private void OnDoubleClick(int tapCount)
    {
        CurrentTouch.DoubleClick(tapCount);
    }

    private void OnLongClick()
    {
        CurrentTouch.LongClick();
    }

    private void OnClick()
    {
        CurrentTouch.Click();
    }

    private void OnReleaseClick()
    {
        ReleaseClick.Click();
    }

    private void OnBeginMove()
    {        
        CurrentTouch.BeginMove();
    }

    /// <summary>
    /// Screen-space deltas are scaled down tenfold, e.g. deltaPosition (20, -10) reaches the client
    /// as (2, -1).
    /// </summary>
    private void OnMoving(Vector3 delta)
    {
        CurrentTouch.Moving(delta * 0.1f);
    }

    private void OnEndMove()
    {        
        CurrentTouch.EndMove();
    }

    private void OnEndDrag()
    {
        // Not needed anymore
    }

    private void OnBeginZoom()
    {        
        CurrentTouch.BeginZoom();
    }

    private void OnZooming()
    {        
        CurrentTouch.Zooming();
    }

    private void OnEndZoom()
    {        
        CurrentTouch.EndZoom();        
    }
    
    /// <summary>
    /// In WaitForClickRelease, once more than DoubleClickDuration has passed the pending single
    /// Click goes to ReleaseClick and the observer returns to Idle. Then the first touch at or
    /// after start with phase Began is taken as the new primary finger.
    /// </summary>
    private void UpdateIdle(int start)
    {
        if (CurrentState == DragObserverState.WaitForClickRelease)
        {
            if (Time.time - timeDoubleClickRelease > DoubleClickDuration)
            {
                OnReleaseClick();
                CurrentState = DragObserverState.Idle;
                ignoreNextDoubleClick = true;
            }
        }

        int touchIndex = int.MinValue;
        for (int t = start; t < Input.touchCount; t++)
        {
            if (Input.touches[t].phase == TouchPhase.Began)
            {
                touchIndex = t;
                break;
            }
        }

        if (touchIndex == int.MinValue)
            return;

        FingerId = Input.touches[touchIndex].fingerId;
        startTouchPos = Cam.ScreenToWorldPoint(Input.touches[touchIndex].position);
        lastTouchPos = startTouchPos;
        timeStarted = Time.time;

        mayDoubleClick = true;        

        if (OnTouchDown(lastTouchPos) != null)
        {
            // A multi-tap that follows a just-fired delayed click gets TouchDown and an immediate
            // TouchUp, and the state stays Idle, so it produces no double click.
            if (ignoreNextDoubleClick && Input.touches[touchIndex].tapCount > 1)
            {
                ignoreNextDoubleClick = false;
                OnTouchUp();
                return;
            }

            ignoreNextDoubleClick = false;
            CurrentState = DragObserverState.FingerUnknown;
            // Touches after this one are handed on in the same frame so that a second finger
            // starting at once is seen.
            UpdateFingerUnknown(touchIndex + 1);
        }
        else
        {
            return;
        }
    }
    
    private void UpdateFingerUnknown(int start)
    {
        int index = start;
        int fingerIndex = 0;
        
        // Focus is granted once the finger has stayed down for DoubleClickDuration without leaving
        // this state. mayDoubleClick then turns false, so a later quick release sends Click at
        // once instead of waiting.
        if (mayDoubleClick && Time.time - timeStarted >= DoubleClickDuration)
        {
            mayDoubleClick = false;
            OnFocusOn();
        }

        for (int t = start; t < Input.touchCount; t++)
        {
            // A different finger beginning starts a zoom. The current distance becomes the
            // baseline oneZoom, so currentZoom starts at 1.
            if (Input.touches[t].phase == TouchPhase.Began
                && Input.touches[t].fingerId != FingerId)
            {
                secondTouchPos = Cam.ScreenToWorldPoint(Input.touches[t].position);
                SecondId = Input.touches[t].fingerId;
                oneZoom = Vector3.Distance(lastTouchPos, secondTouchPos);
                currentZoom = 1;                
                OnFocusOff();                
                OnBeginZoom();
                CurrentState = DragObserverState.FingerZoom;
                UpdateFingerZoom(t+1);
                return;
            }
        }

        while ((fingerIndex = FindFinger(FingerId, ref index)) != int.MinValue)
        {
            switch (Input.touches[fingerIndex].phase)
            {
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    lastTouchPos = Cam.ScreenToWorldPoint(Input.touches[fingerIndex].position);
                    OnFocusOff();
                    // The checks run in order: a tapCount of 2 or more gives DoubleClick;
                    // otherwise a hold of at least LongClickDuration gives LongClick; otherwise
                    // the click is either delayed or sent at once.
                    if (Input.touches[fingerIndex].tapCount >= 2)
                    {
                        OnDoubleClick(Input.touches[fingerIndex].tapCount);
                    }
                    else if (Time.time - timeStarted >= LongClickDuration)
                    {
                        OnLongClick();                        
                    }
                    else
                    {
                        if (mayDoubleClick)
                        {
                            CurrentWaitForClick = CurrentTouch;
                            // The wait is measured from the touch-down, not the release. For
                            // example, with a down at 10.0, a release at 10.1 and a
                            // DoubleClickDuration of 0.3, UpdateIdle sends the click on the first
                            // frame after 10.3.
                            timeDoubleClickRelease = timeStarted;
                            CurrentState = DragObserverState.WaitForClickRelease;
                            ReleaseClick = CurrentTouch;
                            OnTouchUp();
                            // This leaves the switch early, skipping the Idle assignment and the
                            // second TouchUp below, so the state stays WaitForClickRelease.
                            break;
                        }
                        else
                        {
                            OnClick();
                        }
                    }

                    CurrentState = DragObserverState.Idle;
                    OnTouchUp();
                    break;

                case TouchPhase.Moved:
                    lastTouchPos = Cam.ScreenToWorldPoint(Input.touches[fingerIndex].position);

                    // Distance is measured in world units from the touch-down point, so
                    // MinimumDistanceToMove depends on the camera's scale.
                    if (Vector3.Distance(lastTouchPos, startTouchPos) > MinimumDistanceToMove)
                    {
                        OnFocusOff();
                        CurrentState = DragObserverState.FingerMove;
                        OnBeginMove();
                        UpdateFingerMove(fingerIndex+1);                        
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// Moved touches forward their screen-space deltaPosition, not world positions. When the finger
    /// ends, the move is closed, the state returns to Idle, and the later touches of this frame are
    /// scanned for a new touch-down.
    /// </summary>
    private void UpdateFingerMove(int start)
    {
        int index = start;
        int fingerIndex = 0;

        while ((fingerIndex = FindFinger(FingerId, ref index)) != int.MinValue)
        {
            switch (Input.touches[fingerIndex].phase)
            {
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    lastTouchPos = Cam.ScreenToWorldPoint(Input.touches[fingerIndex].position);                    
                    OnEndMove();
                    OnTouchUp();                    
                    CurrentState = DragObserverState.Idle;
                    UpdateIdle(fingerIndex+1);
                    break;
                case TouchPhase.Moved:
                    lastTouchPos = Cam.ScreenToWorldPoint(Input.touches[fingerIndex].position);
                    OnMoving(Input.touches[fingerIndex].deltaPosition);                                        
                    break;
            }
        }
    }

    /// <summary>
    /// The ratio is relative to the zoom's start: fingers 2 units apart at the start and 3 now give
    /// a currentZoom of 1.5. When either finger ends, the final ratio is computed, EndZoom and
    /// TouchUp are sent, and the state returns to Idle.
    /// </summary>
    private void UpdateFingerZoom(int start)
    {
        for (int t = start; t < Input.touchCount; t++)
        {
            bool isFinger = Input.touches[t].fingerId == FingerId;
            bool isSecond = Input.touches[t].fingerId == SecondId;

            if (!isFinger && !isSecond)
                continue;

            switch (Input.touches[t].phase)
            {
                case TouchPhase.Canceled:
                case TouchPhase.Ended:
                    if (isFinger)
                    {
                        lastTouchPos = Cam.ScreenToWorldPoint(Input.touches[t].position);
                    }
                    if (isSecond)
                    {
                        secondTouchPos = Cam.ScreenToWorldPoint(Input.touches[t].position);
                    }
                    float curDistance = Vector3.Distance(lastTouchPos, secondTouchPos);
                    currentZoom = curDistance / oneZoom;                    
                    OnEndZoom();                    
                    OnTouchUp();                    
                    CurrentState = DragObserverState.Idle;
                    UpdateIdle(t + 1);                    
                    break;

                case TouchPhase.Moved:
                    if (isFinger)
                    {
                        lastTouchPos = Cam.ScreenToWorldPoint(Input.touches[t].position);
                    }
                    if (isSecond)
                    {
                        secondTouchPos = Cam.ScreenToWorldPoint(Input.touches[t].position);
                    }
                    float curMoveDistance = Vector3.Distance(lastTouchPos, secondTouchPos);
                    currentZoom = curMoveDistance / oneZoom;
                    OnZooming();
                    break;
            }
        }
    }

    /// <summary>
    /// Disabled and FingerDrag have no case here, so Update does nothing in those states.
    /// </summary>
    void Update()
    {
        switch (CurrentState)
        {
            case DragObserverState.Idle:
            case DragObserverState.WaitForClickRelease:
                UpdateIdle(0);
                break;
            case DragObserverState.FingerUnknown:
                UpdateFingerUnknown(0);
                break;
            case DragObserverState.FingerMove:
                UpdateFingerMove(0);
                break;
            case DragObserverState.FingerZoom:
                UpdateFingerZoom(0);
                break;
        }
    }

    /// <summary>
    /// The active gesture gets its matching end callbacks before the reset to Idle. In
    /// WaitForClickRelease nothing is sent, and the reset means the pending delayed click never
    /// fires.
    /// </summary>
    public void CancelAction()
    {
        switch (CurrentState)
        {
            case DragObserverState.FingerUnknown:                
                OnFocusOff();                
                OnTouchUp();
                break;
            case DragObserverState.FingerMove:                
                OnEndMove();
                OnTouchUp();
                break;
            case DragObserverState.FingerDrag:                
                OnEndDrag();
                OnTouchUp();
                break;
            case DragObserverState.FingerZoom:
                OnEndZoom();
                OnTouchUp();
                break;
        }

        CurrentState = DragObserverState.Idle;
    }

    /// <summary>
    /// Returns to Idle without sending any callback, so CurrentTouch gets no TouchUp or end event.
    /// </summary>
    public void AbortAction()
    {
        CurrentState = DragObserverState.Idle;
    }
    #endregion

    #region Nested Types

    [Serializable]
    public enum DragObserverState
    {
        /// <summary>
        /// Disabled is -1, which leaves Idle at 0 as the default value.
        /// </summary>
        Disabled = -1,
        Idle,
        FingerUnknown,
        WaitForClickRelease,
        FingerMove,
        FingerDrag,
        FingerZoom
    }

    /// <summary>
    /// Orders clients by ascending GetDepth. Any item that is not an IDragObserverClient throws, so
    /// observerClients must hold only clients.
    /// </summary>
    public class DragObserverClientComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            IDragObserverClient c = x as IDragObserverClient;
            IDragObserverClient d = y as IDragObserverClient;

            if (c != null && d != null)
            {
                return c.GetDepth().CompareTo(d.GetDepth());
            }

            throw new Exception("Cannot compare this type of object.");
        }
    }

    #endregion
}
