/// <summary>
/// InGamePlayController's checkpoint half: the arrival at a checkpoint and the exit to the
/// CheckPoint scene.
/// </summary>
public partial class InGamePlayController
{
    /// <summary>
    /// The roulette button and every shop are disabled first, so nothing can be spun or bought
    /// while the rescue plays. The steps run in queue order, and the queued numbers add up to 5.
    /// </summary>
    private void EnterCheckpointSequence()
    {
        MethodSequencer enterCheckpoint = new MethodSequencer();
        enterCheckpoint.AddNotificationToQueue("roulette.Disable.Button", 0f);
        enterCheckpoint.AddToQueue(app.hudObjectReferences.shopsHUDManager.DisableAllShops, 0f);
        enterCheckpoint.AddToQueue(app.view.playerView.ShootTree, 0.5f);
        enterCheckpoint.AddToQueue(PlayShootCheckpointSFX, 0f);
        enterCheckpoint.AddToQueue(app.view.worldView.SetGuardianToBeRescued, 2f);
        enterCheckpoint.AddToQueue(app.view.worldView.FreeGuardian, 0.5f);
        enterCheckpoint.AddToQueue(PlayGuardianReleaseSFX, 0f);
        enterCheckpoint.AddToQueue(app.view.worldView.ActivateGuardianName, 1f);
        enterCheckpoint.AddToQueue(app.hudObjectReferences.ActivateTapToContinueButton, 1f);
        enterCheckpoint.StartSequence(this);
    }

    public void ContinueToCheckpoint()
    {
        MethodSequencer continueToCheckpoint = new MethodSequencer();
        continueToCheckpoint.AddToQueue(PlayExitToCheckpointSFX, 0f);
        continueToCheckpoint.AddNotificationToQueue("player.leave", 0f);
        // The player.leave notification is queued before player.Entered.Checkpoint, which carries
        // the sequence's only nonzero number, 1.
        continueToCheckpoint.AddNotificationToQueue("player.Entered.Checkpoint", 1f);
        continueToCheckpoint.StartSequence(this);
    }
}
