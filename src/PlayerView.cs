/*
 * Animates and positions the player character and fires its projectiles. Triggers go to one
 * Animator by name, with sounds and effects added for some actions. Skin changes rebuild the Spine
 * skeleton so the new skin takes effect. Two coroutines use easing helpers: one slides the player
 * to the model's standard position and notifies the app when done; the other launches a projectile
 * after one turn and flies it to a target.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;
using Spine;

public class PlayerView : MVCElement {
    public Animator playerAnimator;
    public ParticleSystem weaponFX;
    public Transform playerTransform;
    public FXManager playerFX;
    public Skin[] skins;
    public SkeletonAnimator playerSkeleton;

    private Vector3 playerShootPosition;

    void Awake() {
        // Caches every skin defined in the skeleton's data.
        skins = playerSkeleton.Skeleton.Data.Skins.Items;
    }

    public void SetSkin(string skinName) {
        // initialSkinName is set first because ResetSkin reinitializes the skeleton, which starts
        // from that name.
        playerSkeleton.initialSkinName = skinName;
        playerSkeleton.skeleton.SetSkin(skinName);
        ResetSkin(playerSkeleton);
    }

    /// <summary>
    /// Clears the atlas assets and skeleton data, then forces a full reinitialize so the skeleton
    /// is rebuilt from cleared data.
    /// </summary>
    void ResetSkin(SkeletonAnimator component) {
        if (component.skeletonDataAsset != null) {
            foreach (AtlasAsset atlasAsset in component.skeletonDataAsset.atlasAssets) {
                if (atlasAsset != null)
                    atlasAsset.Clear();
            }
            component.skeletonDataAsset.Clear();
        }
        component.Initialize(true);
    }

    public void SetAnimationByName(string animationTrigger) {
        playerAnimator.SetTrigger(animationTrigger);
    }

    public void Shoot() {
        SetAnimationByName("Shoot");
        SoundManagerModel.instance.PlaySoundEffect("PlayerAttack");
    }

    public void Run() {
        SetAnimationByName("Run");
        playerFX.PlayFX("run");
    }

    public void Enchant() {
        SetAnimationByName("Enchant");
    }

    public void Arrive() {
        SetAnimationByName("Arrive");
        SoundManagerModel.instance.PlaySoundEffect("PlayerArrive");
    }

    public void Leave() {
        SetAnimationByName("Leave");
    }

    public void Lose() {
        SetAnimationByName("Lose");
    }

    public void Idle() {
        SetAnimationByName("Idle");
    }

    public void FlipPlayer() {
        // Mirrors the player horizontally by negating x scale; calling it twice restores the
        // original facing.
        playerTransform.localScale = new Vector3(-playerTransform.localScale.x, playerTransform.localScale.y, playerTransform.localScale.z);
    }

    public void Win() {
        SetAnimationByName("Win");
    }

    public IEnumerator MovePlayerToStandardPosition() {
        float _time = 0f;
        Vector2 _initialPosition = transform.position;

        Vector2 end = app.model.PlayerModel.PlayerStandardPosition;

        // Runs about one second; the position is set before time advances, so the first frame is
        // the starting point, and the loop ends once time passes 1.
        while (_time <= 1f) {
            
            float _xPos = ExpoOut(_time, _initialPosition.x, end.x - _initialPosition.x, 1);
            float _yPos = ExpoOut(_time, _initialPosition.y, end.y - _initialPosition.y, 1);

            // Assigning a Vector2 sets z to 0.
            this.transform.position = new Vector2(_xPos, _yPos);

            _time += Time.deltaTime;
            yield return null;
        }

        // Tells the app the move has finished, after the last frame.
        app.InGamePlayNotify("playerBackToStandardPosition");
    }

    void PlayAllParticles(ParticleSystem particleSystem) {
        int childrenCount = 0;
        ParticleSystem[] particleChildrens = particleSystem.GetComponentsInChildren<ParticleSystem>();
        childrenCount = particleChildrens.Length;

        particleSystem.Play();
        if (childrenCount > 0) {
            for (int i = 0; i < childrenCount; i++) {
                particleChildrens[i].Play();
            }
        }
    }

    public void ShootTree() {
        // Aims the projectile at the world view's tree statue instead of the enemy.
        StartCoroutine(ShootProjectile(app.view.worldView.treeStatueTransform));
    }

    public void SetLuckyAnimationAfterRescue() {
        SetAnimationByName("Rescue");
    }

    public IEnumerator ShootProjectile(Transform destination = null) {
        yield return new WaitForSeconds(app.model.BattleModel.TurnDuration);

        // Spawns at the previously stored hand position; the stored value is refreshed right
        // after.
        GameObject _projectile = Instantiate(app.inGameObjectReferences.projectile, playerShootPosition, Quaternion.identity);

        float _oneSecondTimer = 0f;

        GetPlayerShootPosition();

        Vector3 _startPosition = playerShootPosition;
        Vector3 _endPosition;

        if (destination != null) {
            _endPosition = destination.position;
        }
        else {
            // With no destination the projectile flies to the enemy's launch-time position.
            _endPosition = app.view.enemyView.enemySpine.transform.position;
        }

        while (_oneSecondTimer < app.model.BattleModel.TurnDuration) {
            _oneSecondTimer += Time.deltaTime;
            if (_oneSecondTimer > app.model.BattleModel.TurnDuration) {
                _oneSecondTimer = app.model.BattleModel.TurnDuration;
            }

            // With d fixed at 1, progress is elapsed seconds squared, e.g. 0.5 s covers a quarter
            // of the path.
            float _xPos = InQuadratic(_oneSecondTimer, _startPosition.x, _endPosition.x - _startPosition.x, 1.0f);
            float _yPos = InQuadratic(_oneSecondTimer, _startPosition.y, _endPosition.y - _startPosition.y, 1.0f);
            _projectile.transform.position = new Vector3(_xPos, _yPos, 0);
           
            yield return null;
        }

        SoundManagerModel.instance.PlaySoundEffect("PlayerAttackHit");

        // Hit particles always appear at the enemy, whatever the destination was.
        GameObject _projectileParticle = Instantiate(app.inGameObjectReferences.projectileBlowParticles, app.view.enemyView.enemySpine.transform.position, Quaternion.identity);

        Destroy(_projectileParticle, 2f);
        Destroy(_projectile);

    }

    float ExpoOut(float t, float b, float c, float d) {
        return (t == d) ? b + c : c * (-Mathf.Pow(2, -10 * t / d) + 1) + b;
    }

    /// <summary>
    /// Back-style ease: the curve passes 1 and returns; at t/d = 0.5 it gives 1.375, and at t = d
    /// it gives exactly 1.
    /// </summary>
    float OutBackQuartic(float t, float b, float c, float d) {
        float ts = (t /= d) * t;
        float tc = ts * t;
        return b + c * (-2 * ts * ts + 10 * tc + -15 * ts + 8 * t);
    }

    float OutQuintic(float t, float b, float c, float d) {
        float ts = (t /= d) * t;
        float tc = ts * t;
        // Quintic ease-out, equal to 1 − (1 − t/d)^5 scaled by c.
        return b + c * (tc * ts + -5 * ts * ts + 10 * tc + -10 * ts + 5 * t);
    }

    float InQuartic(float t, float b, float c, float d) {
        float ts = (t /= d) * t;
        // Quartic ease-in: (t/d)^4, e.g. half time covers one sixteenth.
        return b + c * (ts * ts);
    }

    float InQuadratic(float t, float b, float c, float d) {
        float ts = (t /= d) * t;
        return b + c * (ts);
    }

    public void GetPlayerShootPosition() {
        // World position of the bone behind the "s_hand_right" slot, relative to the animator's
        // transform.
        playerShootPosition = playerAnimator.GetComponent<SkeletonAnimator>().skeleton.FindSlot("s_hand_right").Bone.GetWorldPosition(playerAnimator.transform);
    }
}
