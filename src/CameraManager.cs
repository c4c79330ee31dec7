/*
 * Tweens the camera rig with coroutines: each routine captures the starting zoom and the position
 * of this object's transform, then lerps toward a target on a frame-driven timer. Index-based
 * routines read their target from the parallel zoom and x, y, z lists at currentCameraIndex, then
 * step the index down, stopping at 0. Two other routines read fixed gameplay or checkpoint targets
 * from the game data and snap to them at the end. Most routines first fill the lists from the game
 * data when zoomsList is null. canContinue is shared: each routine that checks it sets it true on
 * entry, and clearing it ends the running loop on its next frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraManager : MVCElement
{
    /// <summary>
    /// Shared cursor into the four parallel lists. Index routines read it, then decrement it with a
    /// floor of 0, so starting from 2, three calls use entries 2, 1 and 0, and later calls keep
    /// reusing 0.
    /// </summary>
    public int currentCameraIndex;
    [SerializeField]
    public List<float> zoomsList;
    [SerializeField]
    public List<float> xPositionList;
    [SerializeField]
    public List<float> yPositionList;
    [SerializeField]
    public List<float> zPositionList;
    [SerializeField]
    public List<float> whenToUpdateList;
    public int lastIndexUsed;
    public CM_Job currentCameraCoroutine;

    /// <summary>
    /// Clearing this from outside stops whichever loop is running on its next frame and leaves the
    /// camera part-way; the code after the loop still runs, so the index still steps down and
    /// UpdateCameraStart still sends its notification.
    /// </summary>
    public bool canContinue;
    public Camera hudCamera;

    public Vector3 checkpointCameraParameters;
    public Vector3 leaveCameraParameters;

    /// <summary>
    /// Upper bound for UpdateCameraStart's timer, which advances at 4 units per second. With 1, the
    /// tween and the loop both end after about 0.25 s; with 2, the tween still ends at 0.25 s and
    /// the loop idles until 0.5 s.
    /// </summary>
    public int secondsToUpdateCamera=1;

    
  
    public void StartUpdateCameraToStandardPosition()
    {
        StartCoroutine(UpdateCameraToStandardPosition());
    }
    public void StartUpdateCameraStart()
    {
        StartCoroutine(UpdateCameraStart());
    }

    /// <summary>
    /// The timer advances 4x real time up to secondsToUpdateCamera; the tween itself ends when the
    /// timer reaches 1, and the loop exits at secondsToUpdateCamera or when canContinue is false.
    /// </summary>
    public IEnumerator UpdateCameraStart()
    {
        // Fills the lists from the game data before the first indexed read; currentCameraIndex
        // must then be in range for all four lists, or the indexer throws.
        if (zoomsList == null)
        {
            PopulateCamera();
        }
        canContinue = true;
        float _initialFieldOfView = Camera.main.fieldOfView;
        Debug.Log("zoom index: " + currentCameraIndex);
        float _distanceToZoom = zoomsList[currentCameraIndex];

        float _xDistanceToMove = xPositionList[currentCameraIndex];
        float _yDistanceToMove = yPositionList[currentCameraIndex];
        float _zDistanceToMove = zPositionList[currentCameraIndex];

        Vector3 _positionToMove = new Vector3(_xDistanceToMove, _yDistanceToMove, _zDistanceToMove);
        Vector3 _initialCameraPosition = transform.position;

        float _oneSecondTimer = 0;
        while (_oneSecondTimer < secondsToUpdateCamera && canContinue)
        {
            // At 60 frames per second each frame adds about 0.067, so the timer reaches 1 in about
            // 15 frames.
            _oneSecondTimer += Time.deltaTime*4f;
            if (_oneSecondTimer > secondsToUpdateCamera)
            {
                _oneSecondTimer = secondsToUpdateCamera;
            }
            Camera.main.fieldOfView = Mathf.Lerp(_initialFieldOfView, _distanceToZoom, _oneSecondTimer);
            transform.position = Vector3.Lerp(_initialCameraPosition, _positionToMove, _oneSecondTimer);
            yield return null;
        }
        // Sent after the loop, whether it finished or was cut short by canContinue.
        app.InGamePlayNotify("startBattleAnimation", null);
        currentCameraIndex--;
        if (currentCameraIndex < 0)
        {
            currentCameraIndex = 0;
        }
    }

    /// <summary>
    /// Same tween over one second using fieldOfView, but with no null check, so the lists must
    /// already be populated before this runs.
    /// </summary>
    public IEnumerator UpdateCamera()
    {
        canContinue = true;
        float _fieldOfView = Camera.main.fieldOfView;
        float _distanceToZoom = zoomsList[currentCameraIndex];

        float _xDistanceToMove = xPositionList[currentCameraIndex];
        float _yDistanceToMove = yPositionList[currentCameraIndex];
        float _zDistanceToMove = zPositionList[currentCameraIndex];

        Vector3 _positionToMove = new Vector3(_xDistanceToMove,_yDistanceToMove,_zDistanceToMove);
        Vector3 _initialCameraPosition = transform.position;

        float _oneSecondTimer = 0;
        while (_oneSecondTimer < 1f && canContinue)
        {
            _oneSecondTimer += Time.deltaTime ;
            if (_oneSecondTimer > 1)
            {
                _oneSecondTimer = 1;
            }
            Camera.main.fieldOfView = Mathf.Lerp(_fieldOfView, _distanceToZoom,_oneSecondTimer);
            transform.position = Vector3.Lerp(_initialCameraPosition, _positionToMove, _oneSecondTimer);
            yield return null;
        }
        currentCameraIndex--;
        if(currentCameraIndex < 0)
        {
            currentCameraIndex = 0;
        }
    }

    /// <summary>
    /// Zooms through orthographicSize instead of fieldOfView, at twice the speed, so the move lasts
    /// half a second.
    /// </summary>
    public IEnumerator UpdateCameraRelease()
    {
        if (zoomsList == null)
        {
            PopulateCamera();
        }
        canContinue = true;
        float _initialOrthographicSize = Camera.main.orthographicSize;
        float _distanceToZoom = zoomsList[currentCameraIndex];

        float _xDistanceToMove = xPositionList[currentCameraIndex];
        float _yDistanceToMove = yPositionList[currentCameraIndex];
        float _zDistanceToMove = zPositionList[currentCameraIndex];

        Vector3 _positionToMove = new Vector3(_xDistanceToMove, _yDistanceToMove, _zDistanceToMove);
        Vector3 _initialCameraPosition = transform.position;

        float _oneSecondTimer = 0;
        while (_oneSecondTimer < 1f && canContinue)
        {
            _oneSecondTimer += Time.deltaTime*2f;
            if (_oneSecondTimer > 1)
            {
                _oneSecondTimer = 1;
            }
            Camera.main.orthographicSize = Mathf.Lerp(_initialOrthographicSize, _distanceToZoom, _oneSecondTimer);
            transform.position = Vector3.Lerp(_initialCameraPosition, _positionToMove, _oneSecondTimer);
            yield return null;
        }
        currentCameraIndex--;
        if (currentCameraIndex < 0)
        {
            currentCameraIndex = 0;
        }
    }

    /// <summary>
    /// Changes only orthographicSize, over one second; the transform stays where it is, though the
    /// index still steps down.
    /// </summary>
    public IEnumerator UpdateCameraZoom()
    {
        if (zoomsList == null)
        {
            PopulateCamera();
        }
        canContinue = true;
        float _initialOrthographicSize = Camera.main.orthographicSize;
        float _distanceToZoom = zoomsList[currentCameraIndex];

        float _oneSecondTimer = 0;
        while (_oneSecondTimer < 1f && canContinue)
        {
            _oneSecondTimer += Time.deltaTime;
            if (_oneSecondTimer > 1)
            {
                _oneSecondTimer = 1;
            }
            Camera.main.orthographicSize = Mathf.Lerp(_initialOrthographicSize, _distanceToZoom, _oneSecondTimer);
            yield return null;
        }
        currentCameraIndex--;
        if (currentCameraIndex < 0)
        {
            currentCameraIndex = 0;
        }
    }

    /// <summary>
    /// Targets the gameplay zoom and position from the game data instead of the lists, leaves
    /// currentCameraIndex untouched, and runs for one second.
    /// </summary>
    public IEnumerator UpdateCameraToStandardPosition()
    {
        canContinue = true;
        float _fieldOfView = Camera.main.fieldOfView;
        if (zoomsList == null)
        {
            PopulateCamera();
        }
        float _distanceToZoom = app.model.InGameplayModel.jsonData.gameData.gameplayCameraZoom;

        float _xDistanceToMove = app.model.InGameplayModel.jsonData.gameData.gameplayCameraXPosition;
        float _yDistanceToMove = app.model.InGameplayModel.jsonData.gameData.gameplayCameraYPosition;
        float _zDistanceToMove = app.model.InGameplayModel.jsonData.gameData.gameplayCameraZPosition;

        Vector3 _positionToMove = new Vector3(_xDistanceToMove, _yDistanceToMove, _zDistanceToMove);
        Vector3 _initialCameraPosition = transform.position;

        float _oneSecondTimer=0;
        while(_oneSecondTimer < 1f&&canContinue)
        {
            _oneSecondTimer += Time.deltaTime;
            if(_oneSecondTimer> 1)
            {
                _oneSecondTimer = 1;
            }
            Camera.main.fieldOfView = Mathf.Lerp(_fieldOfView, _distanceToZoom, _oneSecondTimer);
            transform.position = Vector3.Lerp(_initialCameraPosition, _positionToMove, _oneSecondTimer);
            yield return null;
        }
        // Snaps to the exact target after the loop, so the position lands on the target even when
        // canContinue ends the loop early; fieldOfView stays wherever the tween left it.
        transform.position = _positionToMove;
    }

    public void SendCameraUp()
    {
        StartCoroutine(CameraUPCoroutine());
    }
    /// <summary>
    /// Same pattern as UpdateCameraToStandardPosition, using the checkpoint zoom and position from
    /// the game data.
    /// </summary>
    IEnumerator CameraUPCoroutine()
    {
        canContinue = true;
        float _fieldOfView = Camera.main.fieldOfView;
        if (zoomsList == null)
        {
            PopulateCamera();
        }
        float _distanceToZoom = app.model.InGameplayModel.jsonData.gameData.checkpointCameraZoom;

        float _xDistanceToMove = app.model.InGameplayModel.jsonData.gameData.checkpointCameraXPosition;
        float _yDistanceToMove = app.model.InGameplayModel.jsonData.gameData.checkpointCameraYPosition;
        float _zDistanceToMove = app.model.InGameplayModel.jsonData.gameData.checkpointCameraZPosition;

        Vector3 _positionToMove = new Vector3(_xDistanceToMove, _yDistanceToMove, _zDistanceToMove);
        Vector3 _initialCameraPosition = transform.position;

        float _oneSecondTimer = 0;
        while (_oneSecondTimer < 1f && canContinue)
        {
            _oneSecondTimer += Time.deltaTime;
            if (_oneSecondTimer > 1)
            {
                _oneSecondTimer = 1;
            }
            Camera.main.fieldOfView = Mathf.Lerp(_fieldOfView, _distanceToZoom, _oneSecondTimer);
            transform.position = Vector3.Lerp(_initialCameraPosition, _positionToMove, _oneSecondTimer);
            yield return null;
        }
        transform.position = _positionToMove;
    }

    public void AdjustCameraToCheckpointMoment()
    {
        StartCoroutine(CheckpointCameraAdjustRoutine());
    }
    /// <summary>
    /// Moves Camera.main's transform, not this object's, and ignores canContinue. Because the start
    /// point is re-read every frame, each step closes a growing fraction of the remaining gap, so
    /// the motion starts slowly. Unity compares Vector3 values approximately, so the loop ends once
    /// the position is within that tolerance, no later than when _time reaches 1, which takes about
    /// two seconds at 0.5 per second.
    /// </summary>
    IEnumerator CheckpointCameraAdjustRoutine()
    {
        Vector3 _cameraValues = Camera.main.transform.position;
        Vector3 _updatedValue = checkpointCameraParameters;
        float _time = 0;
        while (_cameraValues != _updatedValue)
        {
            Camera.main.transform.position = Vector3.Lerp(_cameraValues, _updatedValue, _time);
            _cameraValues = Camera.main.transform.position;
            _time += Time.deltaTime * 0.5f;
            yield return null;
        }
    }

    /// <summary>
    /// Reaches the game data through the WorldModel's app reference and asks it to populate the
    /// camera data.
    /// </summary>
    private void PopulateCamera()
    {
        app.model.WorldModel.app.model.InGameplayModel.jsonData.PopulateCamera();
    }
}
