/*
 * Drives the battle HUD: a countdown text, a pointer gauge angled from the enemy's HP, and the
 * panel sliding in and out. StartHUDTimer runs a per-frame coroutine for as long as the battle
 * model reports a battle. SetBattleHUDValue eases both pointers from the last settled angle to the
 * new one. Panel moves go through MoveHUDS, which sets the animator's type and direction before
 * starting it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;

[ExecuteInEditMode]
public class BattleHUDManager : MVCElement
{
    public Text timmerHUDText;
    public RectTransform pointerRect;
    public RectTransform pointerShadowRect;
    /// <summary>
    /// minRotation is the angle for 0 HP and maxRotation the angle for 100 HP.
    /// </summary>
    float maxRotation = -55, minRotation = 55;
    /// <summary>
    /// Angle where the last finished transition ended; each new transition starts from it.
    /// </summary>
    float lastPointerRotation;
    public UIMovementAnimator battleHUDUIAnimator;
    public AnimationCurve battleHUDEasing;
    public Button shootButton;

    public void StartHUDTimer()
    {
        StartCoroutine(SetTimeUntilEndBattle());
    }

    IEnumerator SetTimeUntilEndBattle()
    {
        while (app.model.BattleModel.IsOnBattle)
        {
            // Counts down from 30 and clamps at 0, e.g. 12 seconds in gives 18, shown as "18".
            int timerToText = 30 - app.model.BattleModel.SecondsInBattle;
            if (timerToText < 0)
            {
                timerToText = 0;
            }

            TimeSpan timeSpan = TimeSpan.FromSeconds(timerToText);

            //use this for seconds only
            string timeText = string.Format("{0:D2}", timeSpan.Seconds);
            UpdateTimerHUDText(timeText);
            yield return null;
        }
    }

    public void UpdateTimerHUDText(string text)
    {
        timmerHUDText.text = text;
    }

    public void SetBattleHUDValue()
    {
        StartCoroutine(HUDSmoothTransition());
    }

    IEnumerator HUDSmoothTransition()
    {
        // HP is read on a 0 to 100 scale; LerpAngle clamps t, so HP 50 gives 0 degrees, HP 100
        // gives -55, and anything above 100 also gives -55.
        float _percentage = app.model.enemyModel.HP * 0.01f;
        float _convertedFinalValue = Mathf.LerpAngle(minRotation, maxRotation, _percentage);
        float _timer = 0;
        float _duration = 1f;
        float acceleration = battleHUDEasing.Evaluate(_timer / _duration);

        while (_timer <= _duration)
        {
            // Time runs 1.2 times faster than real time, so the sweep lasts about 0.83 seconds.
            _timer += Time.deltaTime * 1.2f;
            acceleration = battleHUDEasing.Evaluate(_timer / _duration);

            float newZ = Mathf.Lerp(lastPointerRotation, _convertedFinalValue, acceleration);
            pointerRect.transform.rotation = Quaternion.Euler(0, 0, newZ);
            pointerShadowRect.transform.rotation = Quaternion.Euler(0, 0, newZ);
            yield return null;
        }
        lastPointerRotation = _convertedFinalValue;
        // Snaps to the exact target, because the eased value on the last frame comes from the
        // curve slightly past its end.
        pointerRect.transform.rotation = Quaternion.Euler(0, 0, _convertedFinalValue);
    }

    public void MoveBattleHUDIn()
    {
        shootButton.gameObject.Deactivate();
        MoveHUDS(battleHUDUIAnimator, UIAnimationType.EnterScreen, Direction.Down);
        // The button is switched off and back on within this call, so it ends active.
        shootButton.gameObject.Activate();
    }

    public void MoveBattleHUDOut()
    {
        MoveHUDS(battleHUDUIAnimator, UIAnimationType.ExitScreen, Direction.Down);
    }

    private void MoveHUDS(UIMovementAnimator uiMovement, UIAnimationType animationType, Direction direction)
    {
        uiMovement.animationType = animationType;
        uiMovement.direction = direction;
        uiMovement.StartUIMovement();
    }
}
