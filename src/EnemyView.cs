/*
 * Moves and animates the enemy wave object. Its coroutines move the transform in several ways:
 * holding it in place, pushing it back to a fixed x, nudging it left while the player moves,
 * returning it to a stored position, or easing it vertically as HP changes. The player-move and
 * return routines share currentEnemyModel.PositionWhenPaused, and some routines report completion
 * through app.InGamePlayNotify. The remaining methods fire Animator triggers and FX, and enabling
 * the enemy reattaches two FX to its skeleton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class EnemyView : MVCElement
{
    public particlekiller[] killZombies;
    public Animator enemySpine;
    public GameObject enemyPop;
    public FXManager enemyFXManager;

    public SkeletonRenderer enemyRenderer;
    public ParticleSystem shootParticle;

    /// <summary>
    /// With the offset at 0 the target equals the start, so the wave holds its position; the loop
    /// has no exit and runs until the coroutine is stopped or the object is deactivated.
    /// </summary>
    public IEnumerator MoveZombieWave()
    {
        float _xPositionToMove = 0;

        Vector3 _positionToMove = new Vector3(transform.position.x + _xPositionToMove, transform.position.y, transform.position.z);
        Vector3 _currentZombiesWavePosition = transform.position;
        float _oneSecondTimer = 0;
        while (true)
        {
            _oneSecondTimer += Time.deltaTime;
            if (_oneSecondTimer > 1)
            {
                _oneSecondTimer = 1;
            }
            transform.position = Vector3.Lerp(_currentZombiesWavePosition, _positionToMove, _oneSecondTimer);
            yield return null;
        }
    }

    public IEnumerator MoveZombieWaveBack()
    {
        // Absolute target x taken from the enemy's reach time: a StandardTimeToReachPlayer of 10
        // gives x = -5, with y and z kept.
        Vector3 _positionToMove = new Vector3(-app.model.WorldModel.currentEnemyModel.StandardTimeToReachPlayer/2, transform.position.y, transform.position.z);
        Vector3 _currentZombiesWavePosition = transform.position;
        float _oneSecondTimer = 0;
        // Waits one second, tweens for half a second, then sends damagePlayerSystem, about 1.5 s
        // in all.
        yield return new WaitForSeconds(1);
        while (_oneSecondTimer < 1)
        {
            _oneSecondTimer += Time.deltaTime*2;
            if (_oneSecondTimer > 1)
            {
                _oneSecondTimer = 1;
            }
            transform.position = Vector3.Lerp(_currentZombiesWavePosition, _positionToMove, _oneSecondTimer);
            yield return null;
        }
        app.InGamePlayNotify("damagePlayerSystem", null);
    }

    public IEnumerator MoveZombieWaveBackOnPlayerMove()
    {
       Vector3 _positionToMove = new Vector3(transform.position.x-4, transform.position.y, transform.position.z);
        // Saves the position before moving so MoveZombieWaveToPositionBeforePaused can return to
        // it.
        app.model.WorldModel.currentEnemyModel.PositionWhenPaused = transform.position;
        Vector3 _currentZombiesWavePosition = transform.position;
        float _oneSecondTimer = 0;
        while (_oneSecondTimer<1)
        {
            _oneSecondTimer += Time.deltaTime*2;
            if (_oneSecondTimer > 1)
            {
                _oneSecondTimer = 1;
            }
           // Speed comes from playerSpeed, not from the timer; the timer only caps the loop at
           // about half a second. The wave therefore travels about playerSpeed × 0.5 units, up to
           // the 4-unit target: a playerSpeed of 6 gives about 3 units.
           transform.position=Vector3.MoveTowards(transform.position, _positionToMove,app.model.PlayerModel.playerSpeed*Time.deltaTime);
            yield return null;
        }
    }

    public IEnumerator MoveZombieWaveToPositionBeforePaused()
    {
        Vector3 _positionToMove = app.model.WorldModel.currentEnemyModel.PositionWhenPaused;
        // Swaps positions: the stored one becomes the target, and the current one is stored in its
        // place.
        app.model.WorldModel.currentEnemyModel.PositionWhenPaused = transform.position;

        Vector3 _currentZombiesWavePosition = transform.position;
        float _oneSecondTimer = 0;
        while (_oneSecondTimer < 1)
        {
            // At 30 per second the return takes about 1/30 s, a frame or two, before updateCamera
            // is sent.
            _oneSecondTimer += Time.deltaTime*30;
            if (_oneSecondTimer > 1)
            {
                _oneSecondTimer = 1;
            }
            transform.position = Vector3.Lerp(_currentZombiesWavePosition, _positionToMove, _oneSecondTimer);
            yield return null;
        }
        app.InGamePlayNotify("updateCamera", null);
    }

    public void KillAllZombiesParticles()
    {
        for (int i = 0; i < killZombies.Length; i++)
        {
            killZombies[i].KillAll();
        }
    }

    public void Lose()
    {
        PlayAnimationByName("Lose");
        enemyFXManager.PlayFX("enemyPop");
        
    }
    public void LoseTimeOut()
    {
        PlayAnimationByName("LoseTimeOut");
        enemyFXManager.PlayFX("enemyPop");
    }
    public void Win()
    {
        PlayAnimationByName("Win");
        SoundManagerModel.instance.PlaySoundEffect("EnemyEscape");
        this.ExecuteDelayed(DisableEnemy,1);
    }
    public void TakeHit()
    {
        PlayAnimationByName("TakeHit");
    }
    public void PlayAnimationByName(string animationName)
    {
        enemySpine.SetTrigger(animationName);
    }

    /// <summary>
    /// Deactivates this object and the Animator's object together; EnableEnemy reactivates both.
    /// </summary>
    public void DisableEnemy()
    {
        this.gameObject.SetActive(false);
        enemySpine.gameObject.SetActive(false);
    }
    public void EnableEnemy()
    {
        this.gameObject.SetActive(true);
        enemySpine.gameObject.SetActive(true);
        // Points each FX's BoneFollower at this enemy's skeleton so the particles track it;
        // GetComponent returns null when an FX has no BoneFollower, and the assignment would then
        // throw.
        enemyFXManager.GetFXByName("enemyPop").particleReference.GetComponent<BoneFollower>().skeletonRenderer = enemyRenderer;
        enemyFXManager.GetFXByName("enemyIdle").particleReference.GetComponent<BoneFollower>().skeletonRenderer = enemyRenderer;
    }
    /// <summary>
    /// Only y changes: it eases from the current y toward the current y plus hpDelta times
    /// enemyPositionPerHP, while x is kept and z is forced to 0.
    /// </summary>
    public IEnumerator UpdateEnemyPosition(float initialHP,float hpDelta)
    {
        float _oneSecondTimer = 0;
        Vector3 _currentEnemyPosition = new Vector3(transform.position.x, transform.position.y, 0);
        Vector3 _newEnemyPosition = new Vector3(transform.position.x + (this.app.model.enemyModel.InitialHp * 0.1f),
            transform.position.y + (hpDelta * app.model.InGameplayModel.jsonData.gameData.enemyPositionPerHP), 0);
        float _xPos = transform.position.x + (this.app.model.enemyModel.InitialHp * 0.1f);

        // The eased y is clamped to the range 3 to 10. d is TurnDuration, so the curve reaches
        // the target when the turn ends.
        while (_oneSecondTimer < app.model.BattleModel.TurnDuration)
        {

            _oneSecondTimer += Time.deltaTime;
            if (_oneSecondTimer > app.model.BattleModel.TurnDuration)
            {
                _oneSecondTimer = app.model.BattleModel.TurnDuration;
            }
            
            float _yPos = Mathf.Clamp(ExpoOut(_oneSecondTimer,
                _currentEnemyPosition.y, _newEnemyPosition.y - _currentEnemyPosition.y, app.model.BattleModel.TurnDuration), 3, 10);

            transform.position = new Vector3(
                transform.position.x,
                _yPos,
                0
                );
            yield return null;
        }
        // Clears the model's handle once the move completes.
        app.model.enemyModel.moveCoroutine = null;
        yield return null;
    }

    /// <summary>
    /// Exponential ease-out from b by c over d; at t = d it returns exactly b + c. With b = 5, c =
    /// 2 and d = 1, t = 0.1 gives 2 × 0.5 + 5 = 6, and t = 0.5 gives about 6.94.
    /// </summary>
    private float ExpoOut(float t, float b, float c, float d)
    {
        return t == d ? b + c : c * (-Mathf.Pow(2, -10 * t / d) + 1) + b;
    }

    private void PlayAllParticles(GameObject particleSystem)
    {
        int arrayLenght = 0;
        // GetComponentsInChildren includes the object itself and, by default, only active
        // children.
        ParticleSystem[] particlesArray = particleSystem.GetComponentsInChildren<ParticleSystem>();
        if (particlesArray == null)
            return;
        arrayLenght = particlesArray.Length;
        if (arrayLenght > 0)
        {
            for (int i = 0; i < arrayLenght; i++)
            {
                particlesArray[i].Play();
            }
        }
    }
}
