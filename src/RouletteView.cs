/*
 * Connects the roulette's static stop and deceleration events to the app's notification system,
 * and provides the roulette's visual effects. Each spin disables the spin button. On stop the
 * button comes back only when at least two units of distance remain to the next checkpoint, and
 * the landed slice flashes. A model flag makes the deceleration notice fire once per spin, and it
 * is cleared on stop. Other methods animate an upgraded slice, grey out the roulette, and pick the
 * moon animation from the wish count.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using Spine.Unity;

public class RouletteView : MVCElement {
    public RouletteModel rouletteModel;
    public AnimationCurve sliceChangeEasing;
    public Material grayscaleMaterial;
    public FXManager rouletteFX;
    public SkeletonGraphic moonSpineAnimation;

    private void OnEnable() {
        // Subscribed while enabled and removed in OnDisable, so a disabled view receives no
        // roulette events.
        Roulette.OnRouletteStop += RouletteHasStopped;
        Roulette.OnRouletteStartDeceleration += RouletteIsDecelerating;
    }

    private void OnDisable() {
        Roulette.OnRouletteStop -= RouletteHasStopped;
        Roulette.OnRouletteStartDeceleration -= RouletteIsDecelerating;
    }

    void RouletteHasStopped() {
        app.InGamePlayNotify("roulette.Stopped", rouletteModel.rouletteReference.currentSliceComponent);

        // With less than 2 left the button stays disabled after this spin.
        if (app.model.WorldModel.distanceUntilNextCheckpoint >= 2) {
            app.InGamePlayNotify("roulette.Enable.Button", this);
        }

        rouletteModel.rouletteReference.currentSliceComponent.GetComponent<Animator>().SetTrigger("flash");
        // Clearing the flag lets the next spin's deceleration be reported again.
        rouletteModel.isRouletteAcelerating = false;
    }

    public void SpinRoulette() {
        app.InGamePlayNotify("roulette.Disable.Button", this);
        app.InGamePlayNotify("roulette.spin", this);
        SoundManagerModel.instance.PlaySoundEffect("RouletteSpinRelease");
    }

    public void RouletteIsDecelerating() {
        // The flag marks that deceleration was already reported for this spin, so repeated events
        // notify only once.
        if (!rouletteModel.isRouletteAcelerating) {
            app.InGamePlayNotify("roulette.Decelerating", rouletteModel.rouletteReference.currentSliceComponent);
            rouletteModel.isRouletteAcelerating = true;
        }
    }

    public void GoToSlice(SliceComponent sliceToUpgrade, System.Action onReached) {
        rouletteModel.rouletteReference.GoToSlice(sliceToUpgrade, onReached);
    }

    public void RouletteUpgradeAnimation(GameObject sliceToUpgrade) {
        StartCoroutine(UpgradeVisualEffects(sliceToUpgrade));
    }

    IEnumerator UpgradeVisualEffects(GameObject sliceToUpgrade) {
        RectTransform objRect = sliceToUpgrade.GetComponent<RectTransform>();

        Vector3 _initialPosition = app.hudObjectReferences.middleOfRouletteRect.position;
        // Motion starts from the slice's x with the rect height as y, and is lerped toward the
        // middle of the roulette.
        Vector3 _positionGoal = new Vector3(objRect.position.x, objRect.rect.height);

        float _timer = 0;
        float _duration = 0.75f;
        float acceleration = sliceChangeEasing.Evaluate(_timer / _duration);

        yield return new WaitForSeconds(0.2f);
        objRect.position = app.hudObjectReferences.outOfScreenRect.position;

        while (_timer <= _duration) {
            _timer += Time.deltaTime;
            acceleration = sliceChangeEasing.Evaluate(_timer / _duration);
            // The easing curve maps elapsed time over 0.75 s to the blend between start and
            // middle.
            objRect.position = Vector2.Lerp(_positionGoal, _initialPosition, acceleration);
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        // After a half-second pause the app is told to move on to the checkpoint.
        app.InGamePlayNotify("go.CheckPoint");
    }

    public void RouletteDisabler(bool isDisabled) {
        Image[] rouletteImages = rouletteModel.rouletteReference.GetComponentsInChildren<Image>();
        for (int i = 0, count = rouletteImages.Length; i < count; i++) {
            if (isDisabled) {
                rouletteImages[i].material = grayscaleMaterial;
            }
            else {
                // A null material returns the Image to the default UI material.
                rouletteImages[i].material = null;
            }
        }
    }

    public void ChangeMoonAnimation() {
        string animationToPlay;
        int currentWhishesCount = app.model.rouletteModel.currentWhishes;
        if (currentWhishesCount > 0) {
            // Names the transition from the previous count to the current one, e.g. 3 wishes gives
            // "moon_2-3"; zero or fewer gives "none".
            animationToPlay = "moon_" + (currentWhishesCount - 1).ToString() + "-" + currentWhishesCount.ToString();
        }
        else {
            animationToPlay = "none";
        }
        // Plays on track 0 once, without looping.
        moonSpineAnimation.AnimationState.SetAnimation(0, animationToPlay, false);
    }
}
