/*
 * Controls a stripe overlay shown after battles, and the tutorial banner. On a win it shows the
 * stripe object and plays a Spine animation; on a loss it slides the stripe in and out from the
 * right through the shared HUD mover. A tutorial picks a sprite from currentTutorial and shows the
 * image's parent. LoadTutorialImages fills the sprite array from Resources when none are assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using SmartLocalization;

public class ImageStripeManager : MVCElement
{
    public RectTransform imageRect;
    public UIMovementAnimator uiMovement;
    public Image tutorialImage;
    [SerializeField]
    Sprite[] tutorialSprites;
    public Tutorial currentTutorial;

    public void MoveStripeInOnWin()
    {
        uiMovement.gameObject.SetActive(true);
        // Plays "battle" once, without looping, on track 0 of the first SkeletonGraphic under this
        // object.
        GetComponentInChildren<SkeletonGraphic>().AnimationState.SetAnimation(0, "battle", false);
    }

    public void MoveStripeInOnLose()
    {
        uiMovement.gameObject.SetActive(true);
        MoveStripeIn(Direction.Right);
    }

    public void MoveStripeOutWin()
    {
        gameObject.SetActive(false);
    }

    public void MoveStripeOutLose()
    {
        MoveStripeOut(Direction.Right);
    }

    void MoveStripeIn(Direction direction)
    {
        app.hudObjectReferences.MoveHUDS(uiMovement, UIAnimationType.EnterScreen, direction);
    }

    void MoveStripeOut(Direction direction)
    {
        app.hudObjectReferences.MoveHUDS(uiMovement, UIAnimationType.ExitScreen, direction);
    }

    public void ShowTutorial()
    {
        // Sprites are indexed in this case order, so the array needs at least six entries sorted
        // to match. Any other value keeps the current sprite.
        switch (currentTutorial)
        {
            case Tutorial.EnterGame:
                {
                    tutorialImage.sprite = tutorialSprites[0];
                    break;
                }
            case Tutorial.AfterFirstSpin:
                {
                    tutorialImage.sprite = tutorialSprites[1];
                    break;
                }
            case Tutorial.Battle:
                {
                    tutorialImage.sprite = tutorialSprites[2];
                    break;
                }
            case Tutorial.AfterBattle:
                {
                    tutorialImage.sprite = tutorialSprites[3];
                    break;
                }
            case Tutorial.FifthSpin:
                {
                    tutorialImage.sprite = tutorialSprites[4];
                    break;
                }
            case Tutorial.Room:
                {
                    tutorialImage.sprite = tutorialSprites[5];
                    break;
                }
        }
        // Shows the image's parent, which CloseTutorial hides again.
        tutorialImage.transform.parent.gameObject.SetActive(true);
        SoundManagerModel.instance.PlaySoundEffect("TutorialBanner");
    }

    public void CloseTutorial()
    {
        if (tutorialImage != null && tutorialImage.transform != null)
        {
            tutorialImage.transform.parent.gameObject.SetActive(false);
        }
    }

    public void LoadTutorialImages()
    {
        string _currentLanguage = LanguageManager.Instance.CurrentlyLoadedCulture.languageCode;
        // Loads only when the array is empty, so sprites assigned in the Inspector are kept. The
        // folder is chosen by the loaded language code.
        if (tutorialSprites.Length < 1)
        {
            tutorialSprites = Resources.LoadAll<Sprite>("Tutorial/" + _currentLanguage + "/");
        }
    }

    void Update()
    {
        // Escape or the A key closes the banner.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.A))
        {
            CloseTutorial();
            Debug.Log("entered escape button sam");
        }
        Debug.Log("outside escape button if sam");
    }

    void Start()
    {
    }
}
