/*
 * Shows progress toward the next checkpoint on a slider, with a player marker and one marker for
 * each battle position placed along the slider's width. InitializeCheckPointProgressSlider must
 * run first, because it sets the slider maximum that every position calculation divides by, and it
 * places the markers. GO waits 2.5 seconds, sends a notice if the next step is a battle spot, and
 * then animates one step. Afterwards it syncs again with the world model and destroys the marker
 * at the position reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CheckpointSlider : MVCElement
{
    #region variables
    float currentMaxValue;
    float currentSliderValue;
    public Text sliderText;
    public Image icon;
    public Slider sliderComponent;
    public RectTransform sliderRect;
    public Sprite[] treesSprites;
    public Image fillImage;
    public RectTransform playerMarkerRect;
    public Text currentCheckpointText;
    public GameObject hudMarker;
    public Transform markerBaseTransform;
    public List<int> markersPosition;

    List<Marker> markers = new List<Marker>();
    #endregion

    private void Start()
    {
    }

    public void SetDistanceTextValue()
    {
        sliderText.text = app.model.WorldModel.GetConvertedTotalTravelled().ToString();
        SetSliderValue();
    }

    void SetCurrentCheckpointText()
    {
        currentCheckpointText.text = app.model.WorldModel.currentCheckPoint.ToString();
    }

    public void SetSliderValue()
    {
        // Read straight from the world model, so any animated value is replaced.
        currentSliderValue = app.model.WorldModel.playerDistanceTravelledInCheckpoint;
        sliderComponent.value = currentSliderValue;
        SetPlayerMarkerPosition();
    }

    void SetPlayerMarkerPosition()
    {
        float _markerPosition = CalculateMarkerPosition(currentSliderValue);
        playerMarkerRect.transform.localPosition = new Vector2(_markerPosition, playerMarkerRect.transform.localPosition.y);
    }

    public void InitializeCheckPointProgressSlider()
    {
        currentMaxValue = app.model.WorldModel.GetCurrentCheckpointDistance();
        sliderComponent.maxValue = currentMaxValue;
        SetSliderValue();
        SetCurrentCheckpointText();
        SetHudMarkers();
    }

    void SetHudMarkers()
    {
        markersPosition = app.model.WorldModel.checkPointBattlePositions;
        // One marker is created for each battle position the world model holds.
        int _count = markersPosition.Count;

        for (int i = 0; i < _count; i++)
        {
            GameObject go = Instantiate(hudMarker);
            // SetParent keeps world placement by default, so scale and local position are reset
            // before the marker is placed.
            go.transform.SetParent(markerBaseTransform);
            ResetRect(go.GetComponent<RectTransform>());
            float pos = CalculateMarkerPosition(markersPosition[i]);
            go.transform.localPosition = new Vector2(pos, go.transform.localPosition.y);

            Marker marker;
            marker.markerObject = go;
            marker.markerPosition = markersPosition[i];
            markers.Add(marker);
        }
    }

    /// <summary>
    /// Maps a distance to a local x, e.g. a 600-wide slider with max 10 puts distance 4 at x 240.
    /// </summary>
    float CalculateMarkerPosition(float markerPos)
    {
        float _widthPerUnit = GetWidthPerUnit();
        return _widthPerUnit * markerPos;
    }

    float GetWidthPerUnit()
    {
        // Needs maxValue set first; a max of 0 makes the division non-finite.
        return sliderRect.rect.width / sliderComponent.maxValue;
    }

    void ResetRect(RectTransform rect)
    {
        rect.localScale = Vector3.one;
        rect.localPosition = Vector3.zero;
    }

    void CheckForBattleMark()
    {
        int _count = markers.Count;
        for (int i = 0; i < _count; i++)
        {
            // An int position is compared with the rounded float value, so only exact whole steps
            // match.
            if (markers[i].markerPosition == currentSliderValue)
            {
                Destroy(markers[i].markerObject);
            }
        }
    }

    public void GO()
    {
        StartCoroutine(SmoothTransition());
    }

    IEnumerator SmoothTransition()
    {
        // Advances exactly one unit, e.g. from 3 to 4 at 0.75 units per second, which takes about
        // 1.33 seconds.
        float targetSliderValue = currentSliderValue + 1f;
        float _currentSliderValue = currentSliderValue;
        yield return new WaitForSeconds(2.5f);
        if (app.model.WorldModel.IsBattleSpot((int)targetSliderValue))
        {
            app.InGamePlayNotify("battleApproaching");
        }



        while (_currentSliderValue < targetSliderValue)
        {
            _currentSliderValue += Time.deltaTime * 0.75f;
            currentSliderValue = _currentSliderValue;
            sliderComponent.value = _currentSliderValue;
            SetPlayerMarkerPosition();
            yield return null;
        }
        // Rounding removes the last frame's overshoot, e.g. 4.01 becomes 4, so the equality check
        // in CheckForBattleMark can match.
        currentSliderValue = Mathf.Round(currentSliderValue);
        yield return new WaitForSeconds(1f);
        // Replaces the animated value with the world model's value before markers are checked.
        SetSliderValue();
        CheckForBattleMark();
    }

    protected struct Marker
    {
        public int markerPosition;
        public GameObject markerObject;
    }
}
