/*
 * Drives the scrolling world behind the player for one area. SetBackGroundVisual loads the area's
 * background and tree prefabs and collects the background's tagged pieces; OrderBackGround then
 * lays five of them side by side, each carrying trees. MoveBackGround slides the pieces left at
 * the player's speed over a fixed distance, recycling the leftmost piece to the right end and
 * sending block and stop keys, while MoveCheckPoint moves the checkpoint the same distance. The
 * remaining methods play the guardian-rescue animations and start or stop the battle fog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class WorldView : MVCElement
{
    public WorldModel worldModel;

    public GameObject player;
    public GameObject checkpoint;
    public GameObject checkpointDoor;
    public GameObject treesPrefab;

    public List<SpriteRenderer> bgBuildingScenePieces;
    public Transform bgHolder;
    /// <summary>
    /// Area number used in place of the model's current area when isDebug is true.
    /// </summary>
    public int CurrentArea = 1;

    public Animator treeAnimator;

    public Transform treeStatueTransform;

    public SkeletonAnimation rescuedGuardianAnimation;
    public List<GameObject> battleFog;

    public GameObject areaBackground;
    public GameObject currentAreaReference;

    public bool isDebug;

    #region StartFightRegion
    public IEnumerator MoveBackGround()
    {
        float spriteOverlapBuffer = worldModel.bgSpritesOverlapAmount;
        float vertExtent = app.inGameObjectReferences.cameraManager.hudCamera.orthographicSize;
        float spriteSize = bgBuildingScenePieces[2].bounds.size.x;
        // Left camera edge plus half a piece. With orthographic size 5 on a 1920×1080 screen and
        // 20-unit pieces: -5 × 1.78 + 10 ≈ 1.11, so after the extra -3 margin a recycle happens
        // once the middle piece reaches x ≈ -1.89.
        float cameraLeftBorder = ((-vertExtent * Screen.width / Screen.height) + (spriteSize / 2));
        float distanceCovered = 0f;
        float blocks = 0;
        float lastBlock = 0;
        float playerSpeed = app.model.PlayerModel.playerSpeed;
        float amountToWalk = app.model.PlayerModel.walkDistancePerSpin;

        // Walk length in world units: 20-unit pieces and walkDistancePerSpin 3 give 60 units. The
        // loop ends once distanceCovered plus the frame's deltaTime would pass this length.
        float blocksToPixels = spriteSize * amountToWalk;

        while (distanceCovered + Time.deltaTime <= blocksToPixels)
        {
            for (int c = 0; c < bgBuildingScenePieces.Count; c++)
            {
                bgBuildingScenePieces[c].transform.Translate(Vector2.left * playerSpeed * Time.deltaTime);
                // Sorting order follows list position (0, -1, -2 …) and is reassigned every frame,
                // because recycling changes each piece's place in the list.
                bgBuildingScenePieces[c].sortingOrder = -c;
            }
            // Index 2 is the middle piece; once it has passed the left border by 3 units, index 0
            // is far enough off screen to be moved.
            if (bgBuildingScenePieces[2].transform.position.x <= cameraLeftBorder - 3f)
            {
                #region GameObject At Left CheckPoint Goes To Last Position

                spriteSize = bgBuildingScenePieces[2].bounds.size.x;
                float buffer = spriteSize - spriteOverlapBuffer;

                // Index 4 is still the rightmost piece at this point, so piece 0 lands one width
                // minus the overlap to its right. This matches the spacing OrderBackGround used.
                Vector3 backGroundPositionRight = Vector2.right * (bgBuildingScenePieces[4].transform.position.x + buffer);


                bgBuildingScenePieces[0].transform.localPosition = backGroundPositionRight;

                SpriteRenderer movedPiece = bgBuildingScenePieces[0];
                // The moved piece stays hidden for one second, then ShowAfterDelay shows it again.
                movedPiece.gameObject.SetActive(false);
                StartCoroutine(ShowAfterDelay(movedPiece.gameObject, 1f));
                // Moving the piece to the end keeps the list in left-to-right order, which the
                // index checks above rely on.
                bgBuildingScenePieces.RemoveAt(0);
                bgBuildingScenePieces.Add(movedPiece);
                #endregion
            }

            distanceCovered += playerSpeed * Time.deltaTime;
            lastBlock += playerSpeed * Time.deltaTime;
            worldModel.playerCurrentPosition = (int)distanceCovered;
            // A block counts once lastBlock comes within 0.1 of one width minus the overlap, and
            // resetting lastBlock to 0 drops the leftover distance. With width 20 and overlap 1, a
            // notification goes out about every 18.9 units.
            if (lastBlock + 0.1f > (spriteSize - spriteOverlapBuffer))
            {

                blocks++;
                lastBlock = 0;

                app.InGamePlayNotify(MVCNotifications.Player.playerWalkedABlock);
            }
            yield return null;
        }
        // Sent once, after the full walk; if the coroutine is stopped early, it is skipped.
        app.InGamePlayNotify(MVCNotifications.Player.playerStopped);
    }

    IEnumerator ShowAfterDelay(GameObject go, float delay)
    {
        yield return new WaitForSeconds(delay);
        go.SetActive(true);
    }


    public void SetBackGroundVisual()
    {
        string area;
        if (!isDebug)
        {
            area = worldModel.GetCurrentGameArea();
        }
        else
        {
            area = CurrentArea.ToString();
        }
        // Both paths are built from the area string; for example, area 2 loads
        // Background/Background_area2 and Background/Forest/Forest_Area_2.
        areaBackground = Resources.Load<GameObject>("Background/Background_area" + area);
        treesPrefab = Resources.Load<GameObject>("Background/Forest/Forest_Area_" + area);

        // The old instance is deactivated as well as destroyed, because Destroy only takes effect
        // at the end of the frame. Deactivating it also keeps its fog out of the tag search in
        // GetBackgroundReferences.
        if(currentAreaReference != null)
        {
            currentAreaReference.SetActive(false);
            Destroy(currentAreaReference);
        }

        GameObject backgroundClone = Instantiate(areaBackground);
        currentAreaReference = backgroundClone;

        SpriteRenderer[] backgroundPieces = backgroundClone.GetComponentsInChildren<SpriteRenderer>();

        // Only sprites tagged BGPosition become scroll pieces, in the order
        // GetComponentsInChildren returns them. OrderBackGround and MoveBackGround index up to 4,
        // so the prefab needs at least five such pieces.
        bgBuildingScenePieces.Clear();

        for(int c =0; c< backgroundPieces.Length; c++)
        {
            if(backgroundPieces[c].tag == "BGPosition")
            {
                bgBuildingScenePieces.Add(backgroundPieces[c]);
            }
        }
        GetBackgroundReferences(backgroundClone);
    }

    private void GetBackgroundReferences(GameObject _areaGameObject)
    {
        // Takes the first SkeletonAnimation and the first Animator in the area. The checkpoint is
        // the Animator's parent, so the tree animator must sit directly under the checkpoint
        // object.
        rescuedGuardianAnimation = _areaGameObject.GetComponentInChildren<SkeletonAnimation>();
        rescuedGuardianAnimation.gameObject.SetActive(false);
        treeAnimator = _areaGameObject.GetComponentInChildren<Animator>();
        checkpoint = treeAnimator.transform.parent.gameObject;

        battleFog.Clear();
        // Searches the whole scene for active objects tagged Fog, not only this area.
        GameObject[] battleFogGameObjects = GameObject.FindGameObjectsWithTag("Fog");
        for(int c =0;c< battleFogGameObjects.Length; c++)
        {
            battleFog.Add(battleFogGameObjects[c]);
        }
        _areaGameObject.transform.SetParent(this.transform);

    }

    public void SetGuardianToBeRescued()
    {
        Guardian guardianToRescue = app.model.GuardiansModel.GetGuardianToRescueOnCheckPoint();
        // The skin name is the color's skin prefix followed by the guardian number; for example,
        // prefix P and number 3 give P3.
        string skinForGuardianToBeRescued = app.model.GuardiansModel.GetGuardianSkinName(guardianToRescue.guardianColor) + guardianToRescue.guardianNumber;
        string guardianToRescueName = app.model.GuardiansModel.GetGuardianName(guardianToRescue.guardianColor, guardianToRescue.guardianNumber);

        rescuedGuardianAnimation.initialSkinName = skinForGuardianToBeRescued;
        rescuedGuardianAnimation.Skeleton.SetSkin(skinForGuardianToBeRescued);
        // Stored on the model so that ActivateGuardianName can display it later.
        app.model.GuardiansModel.guardianToRescueName = guardianToRescueName;
        SetTreeAnimation("Break");
    }

    public void ActivateGuardianName()
    {
        app.hudObjectReferences.DisplayGuardianName(app.model.GuardiansModel.guardianToRescueName);
    }

    public void FreeGuardian()
    {
        rescuedGuardianAnimation.gameObject.SetActive(true);
        // breakFree plays once on track 0, and unlocked_loop is queued after it to loop.
        rescuedGuardianAnimation.AnimationState.SetAnimation(0, "breakFree", false);
        rescuedGuardianAnimation.AnimationState.AddAnimation(0, "unlocked_loop", true, 0f);
    }


    /// <summary>
    /// Places the five pieces around the centre. With width 20 and overlap 1 the offset is 19,
    /// giving x = -38, -19, 0, 19, 38 for indices 0 to 4 when the parent is at the origin; each
    /// piece gets its own tree instance.
    /// </summary>
    public void OrderBackGround()     // Método que configura las posiciones de los sprites para el inicio del nivel
    {
        float width_of_sprite = bgBuildingScenePieces[0].bounds.size.x;
        float spriteOverlapBuffer = worldModel.bgSpritesOverlapAmount;
        float offset = width_of_sprite - spriteOverlapBuffer;

        bgBuildingScenePieces[2].transform.localPosition = Vector3.zero;

        GameObject middleTrees = Instantiate(treesPrefab);
        middleTrees.transform.SetParent(bgBuildingScenePieces[2].transform);
        // The prefab's own position serves as the trees' local offset inside each piece.
        middleTrees.transform.localPosition = treesPrefab.transform.position;

        Vector3 backGroundPositionRight = Vector3.right * (bgBuildingScenePieces[2].transform.position.x + offset);
        Vector3 backGroundPosition2 = Vector3.right * (backGroundPositionRight.x + offset);

        bgBuildingScenePieces[1].transform.localPosition = backGroundPositionRight * -1;
        bgBuildingScenePieces[3].transform.localPosition = backGroundPositionRight;

        GameObject innerLeftTrees = Instantiate<GameObject>(treesPrefab);
        innerLeftTrees.transform.SetParent(bgBuildingScenePieces[1].transform);


        GameObject innerRightTrees = Instantiate<GameObject>(treesPrefab);
        innerRightTrees.transform.SetParent(bgBuildingScenePieces[3].transform);

        innerLeftTrees.transform.localPosition = treesPrefab.transform.position;
        innerRightTrees.transform.localPosition = treesPrefab.transform.position;

        bgBuildingScenePieces[0].transform.localPosition = backGroundPosition2 * -1;
        bgBuildingScenePieces[4].transform.localPosition = backGroundPosition2;

        GameObject outerLeftTrees = Instantiate<GameObject>(treesPrefab);
        outerLeftTrees.transform.SetParent(bgBuildingScenePieces[0].transform);

        GameObject outerRightTrees = Instantiate<GameObject>(treesPrefab);
        outerRightTrees.transform.SetParent(bgBuildingScenePieces[4].transform);

        outerLeftTrees.transform.localPosition = treesPrefab.transform.position;
        outerRightTrees.transform.localPosition = treesPrefab.transform.position;


    }

    public IEnumerator MoveCheckPoint()
    {
        float spriteOverlapBuffer = worldModel.bgSpritesOverlapAmount;

        float spriteSize = bgBuildingScenePieces[2].bounds.size.x;
        float distanceCovered = 0f;

        float playerSpeed = app.model.PlayerModel.playerSpeed;

        // Uses the same distance formula as MoveBackGround, so the checkpoint keeps pace with the
        // background.
        float blocksToPixels = spriteSize * app.model.PlayerModel.walkDistancePerSpin;

        while (distanceCovered + Time.deltaTime < blocksToPixels)
        {
            checkpoint.transform.Translate(Vector3.left * playerSpeed * Time.deltaTime);
            distanceCovered += Time.deltaTime * playerSpeed;
            yield return null;
        }
    }

    public void SetTreeAnimation(string animationName)
    {
        treeAnimator.SetTrigger(animationName);
    }

    public void SetRescuedGuardianLeave()
    {
        rescuedGuardianAnimation.AnimationState.SetAnimation(0, "unlocked_leave", false);
    }

    public void SetBattleFogPlaying(bool state)
    {
        // Gathers every ParticleSystem under each fog object, nested ones included, and then plays
        // or stops them all.
        List<ParticleSystem> fogParticles = new List<ParticleSystem>();
        for(int c =0;c < battleFog.Count;c++)
        {
            ParticleSystem[] tempParticles = battleFog[c].GetComponentsInChildren<ParticleSystem>();
            for(int d =0; d < tempParticles.Length; d++)
            {
                fogParticles.Add(tempParticles[d]);
            }
        }

        for (int c = 0; c < fogParticles.Count; c++)
        {
            if (state)
            {
                fogParticles[c].Play();
            }
            else
            {
                fogParticles[c].Stop();
            }
        }
    }

    #endregion
}
