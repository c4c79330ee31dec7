/*
 * Drives the three colored guardian characters on screen, each through its own Animator, and the
 * projectiles they fire at the enemy. Most public methods map a GuardiansColors value to the
 * matching Animator and fire a named trigger, often with a sound effect. Activation sets the Spine
 * skin before showing the object. Deactivation plays a disappear trigger and hides the object a
 * second later. ShootProjectile reads the three cached shoot positions, so
 * GetGuardiansShootPosition must run first for projectiles to start at the guardians. Fired
 * projectiles and their hit particles are recorded in the shared GuardiansModel.Projectiles list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;

public class GuardiansView : MVCElement {
    public Animator blueGuardianAnimator;
    public Animator yellowGuardianAnimator;
    public Animator greenGuardianAnimator;
    /// <summary>
    /// Spawn points read by ShootProjectile; they hold whatever GetGuardiansShootPosition last
    /// copied from the animator transforms.
    /// </summary>
    public Vector3 blueGuardianShootTransform;
    public Vector3 yellowGuardianShootTransform;
    public Vector3 greenGuardianShootTransform;

    public void GuardianShoot(Guardian guardian) {
        // The none color has no animator (GetGuardianAnimator returns null for it), so it is
        // filtered out before a trigger is set.
        if (guardian.guardianColor != GuardiansColors.none) {
            PlayAnimationByName(guardian.guardianColor, "Shoot");
            SoundManagerModel.instance.PlaySoundEffect("GuardianAttack");
        }
    }

    public void GuardianLevelUp(Guardian guardian) {
        PlayAnimationByName(guardian.guardianColor, "LevelUp");
    }

    public void ActivateGuardian(GuardiansColors guardianColor, int guardianNumber) {
        // The skin is applied before the object is activated, so the guardian first appears with
        // the right skin.
        SetGuardianSkin(guardianColor, guardianNumber);

        if (guardianColor == GuardiansColors.blue) {
            blueGuardianAnimator.gameObject.SetActive(true);
            SoundManagerModel.instance.PlaySoundEffect("Guardian2Appear");
        }
        else if (guardianColor == GuardiansColors.yellow) {
            yellowGuardianAnimator.gameObject.SetActive(true);
            SoundManagerModel.instance.PlaySoundEffect("Guardian1Appear");
        }
        else if (guardianColor == GuardiansColors.green) {
            greenGuardianAnimator.gameObject.SetActive(true);
            SoundManagerModel.instance.PlaySoundEffect("Guardian3Appear");
        }
    }

    void SetGuardianSkin(GuardiansColors guardianColor, int guardianNumber) {
        Animator guardianAnimator = GetGuardianAnimator(guardianColor);

        // The skin name is the model's base name for the color with the number appended, e.g. base
        // "x" and number 2 give "x2".
        string guardianSkin = app.model.GuardiansModel.GetGuardianSkinName(guardianColor);
        guardianSkin = guardianSkin + guardianNumber.ToString();

        guardianAnimator.GetComponent<Spine.Unity.SkeletonAnimator>().Skeleton.SetSkin(guardianSkin);
        // Storing it as initialSkinName too keeps the skin if the SkeletonAnimator is initialized
        // again.
        guardianAnimator.GetComponent<Spine.Unity.SkeletonAnimator>().initialSkinName = guardianSkin;
    }

    public void DeactivateAllGuardians() {
        DeactivateGuardian(app.model.GuardiansModel.blueGuardian);
        DeactivateGuardian(app.model.GuardiansModel.yellowGuardian);
        DeactivateGuardian(app.model.GuardiansModel.greenGuardian);
    }

    public void DeactivateGuardian(Guardian guardian) {
        if (guardian.guardianColor == GuardiansColors.blue) {
            PlayAnimationByName(guardian.guardianColor, "Disappear");
            // The one-second wait leaves time for the Disappear animation before the object is
            // hidden; the coroutine runs on this view, so it stops if this view's GameObject is
            // deactivated first.
            StartCoroutine(DeactivateGuardianObject(blueGuardianAnimator, 1f));
        }
        else if (guardian.guardianColor == GuardiansColors.yellow) {
            PlayAnimationByName(guardian.guardianColor, "Disappear");
            StartCoroutine(DeactivateGuardianObject(yellowGuardianAnimator, 1f));
        }
        else if (guardian.guardianColor == GuardiansColors.green) {
            PlayAnimationByName(guardian.guardianColor, "Disappear");
            StartCoroutine(DeactivateGuardianObject(greenGuardianAnimator, 1f));
        }
    }

    /// <summary>
    /// Hides the guardian and plays the disable sound after delay seconds.
    /// </summary>
    IEnumerator DeactivateGuardianObject(Animator guardianAnimator, float delay) {
        yield return new WaitForSeconds(delay);
        guardianAnimator.gameObject.SetActive(false);
        SoundManagerModel.instance.PlaySoundEffect("GuardianDisable");
    }

    public void GuardiansLeave() {
        // Triggers Leave on all three animators whether or not each guardian is active.
        PlayAnimationByName(GuardiansColors.blue, "Leave");
        PlayAnimationByName(GuardiansColors.yellow, "Leave");
        PlayAnimationByName(GuardiansColors.green, "Leave");
    }

    public void PlayAnimationByName(GuardiansColors guardianColor, string animationName) {
        Animator guardianAnimator = GetGuardianAnimator(guardianColor);
        guardianAnimator.SetTrigger(animationName);
    }

    Animator GetGuardianAnimator(GuardiansColors guardianColor) {
        if (guardianColor == GuardiansColors.blue) {
            return blueGuardianAnimator;
        }
        else if (guardianColor == GuardiansColors.yellow) {
            return yellowGuardianAnimator;
        }
        else if (guardianColor == GuardiansColors.green) {
            return greenGuardianAnimator;
        }
        // Returned for none or any other value, so callers that set triggers on the result need a
        // real color.
        return null;
    }

    public IEnumerator ShootProjectile(GuardiansColors guardianColor) {
        // Waits one turn before firing, then skips everything if the battle has ended meanwhile.
        yield return new WaitForSeconds(app.model.BattleModel.TurnDuration);
        if (app.model.BattleModel.IsOnBattle) {
            // The shared list is created lazily on the first shot.
            if (app.model.GuardiansModel.Projectiles == null) {
                app.model.GuardiansModel.Projectiles = new List<GameObject>();
            }

            GameObject _projectile = null;
            Vector3 _startPosition = Vector3.zero;

            if (guardianColor == GuardiansColors.blue) {
                _projectile = Instantiate(app.inGameObjectReferences.blueProjectile, blueGuardianShootTransform, Quaternion.identity);
                _startPosition = blueGuardianShootTransform;
            }
            else if (guardianColor == GuardiansColors.yellow) {
                _projectile = Instantiate(app.inGameObjectReferences.yellowProjectile, yellowGuardianShootTransform, Quaternion.identity);
                _startPosition = yellowGuardianShootTransform;
            }
            else if (guardianColor == GuardiansColors.green) {
                _projectile = Instantiate(app.inGameObjectReferences.greenProjectile, greenGuardianShootTransform, Quaternion.identity);
                _startPosition = greenGuardianShootTransform;
            }
            
            // The target is sampled once at launch, so the projectile flies to where the enemy
            // stood then.
            Vector3 _endPosition = app.view.enemyView.enemySpine.transform.position;
            float _oneSecondTimer = 0f;

            app.model.GuardiansModel.Projectiles.Add(_projectile);

            // Stops early if the projectile is destroyed elsewhere, since Unity compares destroyed
            // objects equal to null.
            while (_oneSecondTimer < app.model.BattleModel.TurnDuration && _projectile != null) {
                _oneSecondTimer += Time.deltaTime;
                // Clamping makes the last frame land exactly on the end position and then ends the
                // loop.
                if (_oneSecondTimer > app.model.BattleModel.TurnDuration) {
                    _oneSecondTimer = app.model.BattleModel.TurnDuration;
                }

                // The path takes TurnDuration, so it reaches the target when the turn ends.
                float _xPos = InQuadratic(_oneSecondTimer, _startPosition.x, _endPosition.x - _startPosition.x, app.model.BattleModel.TurnDuration);
                float _yPos = InQuadratic(_oneSecondTimer, _startPosition.y, _endPosition.y - _startPosition.y, app.model.BattleModel.TurnDuration);
                
                _projectile.transform.position = new Vector3(_xPos, _yPos, 0);
                yield return null;
            }

            GameObject _projectileParticle = null;

            if (guardianColor == GuardiansColors.blue) {
                // The hit particles spawn at the enemy's current position, not at the launch-time
                // target.
                _projectileParticle = Instantiate(app.inGameObjectReferences.blueProjectileBlowParticles, app.view.enemyView.enemySpine.transform.position, Quaternion.identity);
            }
            else if (guardianColor == GuardiansColors.yellow) {
                _projectileParticle = Instantiate(app.inGameObjectReferences.yellowProjectileBlowParticles, app.view.enemyView.enemySpine.transform.position, Quaternion.identity);
            }
            else if (guardianColor == GuardiansColors.green) {
                _projectileParticle = Instantiate(app.inGameObjectReferences.greenProjectileBlowParticles, app.view.enemyView.enemySpine.transform.position, Quaternion.identity);
            }

            app.model.GuardiansModel.Projectiles.Add(_projectileParticle);

            SoundManagerModel.instance.PlaySoundEffect("GuardianAttackHit");

            // Particles live two seconds to finish playing; the projectile itself is removed at
            // once.
            Destroy(_projectileParticle, 2f);
            Destroy(_projectile);
        }
    }

    Vector3 GetGuardianShootPosition(GuardiansColors guardianColor) {

        Animator guardianAnimator = GetGuardianAnimator(guardianColor);
        // World position of the bone behind the "s_body" slot, relative to the guardian's animator
        // transform.
        return guardianAnimator.GetComponent<Spine.Unity.SkeletonAnimator>().skeleton.FindSlot("s_body").Bone.GetWorldPosition(guardianAnimator.transform);
    }

    /// <summary>
    /// Copies each animator's current world position into its shoot field; positions are not
    /// tracked after this call.
    /// </summary>
    public void GetGuardiansShootPosition() {
        GetBlueShootPosition();
        GetYellowShootPosition();
        GetGreenShootPosition();
    }

    void GetBlueShootPosition() {
        blueGuardianShootTransform = blueGuardianAnimator.transform.position;
    }

    void GetYellowShootPosition() {
        yellowGuardianShootTransform = yellowGuardianAnimator.transform.position;
    }

    void GetGreenShootPosition() {
        greenGuardianShootTransform = greenGuardianAnimator.transform.position;
    }

    float ExpoOut(float t, float b, float c, float d) {
        // Exponential ease-out with start b, change c, duration d; at t = d/2 it gives b + c·(1 −
        // 2^−5) = b + 0.96875c, and t == d is special-cased to return exactly b + c.
        return (t == d) ? b + c : c * (-Mathf.Pow(2, -10 * t / d) + 1) + b;
    }

    float OutQuintic(float t, float b, float c, float d) {
        // Quintic ease-out, equal to b + c·(1 − (1 − t/d)^5); the polynomial sums to 1 at t = d.
        float ts = (t /= d) * t;
        float tc = ts * t;
        return b + c * (tc * ts + -5 * ts * ts + 10 * tc + -10 * ts + 5 * t);
    }

    float InQuadratic(float t, float b, float c, float d) {
        // Quadratic ease-in: progress is (t/d)², so halfway through time covers a quarter of the
        // distance, e.g. b = 0, c = 8, t/d = 0.5 gives 2.
        float ts = (t /= d) * t;
        return b + c * (ts);
    }

    private void Update() {
        // Pressing T deactivates all three guardians.
        if (Input.GetKeyDown(KeyCode.T)) {
            DeactivateAllGuardians();
        }
    }
}
