/*
 * Defines the string keys passed to app.InGamePlayNotify to announce gameplay events. Camera,
 * checkpoint and quest keys sit directly on the class, while the other groups live in nested
 * structs that hold only constants, read as MVCNotifications.Battle.start and the like. The string
 * value, not the field name, is what a receiver can switch on, as the string switch in
 * NotifyHUDChange does. Renaming a field is therefore harmless, but editing a value cuts off every
 * receiver still matching the old text.
 */
using UnityEngine;

[System.Serializable]
public class MVCNotifications
{
    // STRUCTS
    #region HUD STRUCT
    public const string moveCameraStartFight = "move.camera.to.fight.position";
    public const string moveCameraToGameplay = "move.camera.to.gameplay.position";
    public const string battleHUDsSetup = "battlehud.setup";
    public const string battleHUDsHideGameOver = "battlehudshidegameover";
    #endregion

    #region Battle Struct
    /// <summary>
    /// Battle-flow keys. Several values differ from their field names, for example damageEnemy
    /// carries "damageZombiesWave", so code should reference the fields rather than retype the
    /// text. start and start2 are separate keys.
    /// </summary>
    public struct Battle
    {
        public const string battleApproaching = "battleApproaching";
        public const string playerLoseAnimation = "enemyWinsAnimation";
        public const string end = "endBattle";
        public const string endTurn = "endTurn";
        public const string endSecond = "endSecond";
        public const string damagePlayer = "damagePlayer";
        public const string damagePlayerSystem = "damagePlayerSystem";
        public const string damageEnemy = "damageZombiesWave";
        public const string damageEnemyWithPlayer = "damageZombiesWaveWithPlayer";
        public const string damageZombiesWaveWithPowerUp = "damageZombiesWaveWithPowerUp";
        public const string guardiansAttack = "guardiansAttack";
        public const string killZombieWave = "killZombieWave";
        public const string playerRelease = "playerRelease";
        public const string playerBackToStandardPosition = "playerBackToStandardPosition";
        public const string nextTurn = "nextTurn";
        public const string startFightChunk = "startFightChunk";
        public const string updateCamera = "updateCamera";
        public const string start = "startBattle";
        public const string start2 = "startBattle2";
        public const string getReady = "getReady";
        public const string startBattleAnimation = "startBattleAnimation";
        public const string updateCameraRelease = "updateCameraRelease";
        public const string playerLose = "playerLose";
        public const string playerWin = "playerWin";
        public const string playerWin2 = "player.Win2";
        public const string timeOut = "timeOut";
        public const string playerShoot = "player.shoot";
    }
    #endregion


    #region Checkpoint Struct
    /// <summary>
    /// Checkpoint, pause, audio-mute and reset keys, read without a struct prefix, as in
    /// MVCNotifications.gameOver.
    /// </summary>
    public const string generateCheckpoint = "generate.CheckPoint";
    public const string goToCheckpoint = "go.CheckPoint";
    public const string resetValues = "reset.Values";
    public const string gameOver = "game.Over";
    public const string continueGame = "continue.Game";
    public const string unpauseGame = "unpause.Game";
    public const string pauseGame = "pause.Game";
    public const string callExitCheckpoint = "exit.checkpoint";
    public const string muteMusic = "mute.music";
    public const string unmuteMusic = "unmute.music";
    public const string muteSfx = "mute.sfx";
    public const string unmuteSfx = "unmute.sfx";
    public const string callDeathScreen = "call.death.screen";
    public const string resetGame = "reset.game";
    public const string checkForBattleOnStartGame = "check.for.battle.on.start.game";
    #endregion

    #region GuardianStruct
    /// <summary>
    /// Guardian keys come in one variant per color for activation, change, ammo fill and level-up,
    /// plus keys for initiating guardians and marking one as unlocked.
    /// </summary>
    public struct Guardians
    {
        public const string activateYellow = "activate.yellow";
        public const string activateBlue = "activate.blue";
        public const string activateGreen = "activate.green";
        public const string changeYellow = "change.yellow";
        public const string changeBlue = "change.blue";
        public const string changeGreen = "change.green";
        public const string fillAmmoYellow = "ammo.yellow";
        public const string fillAmmoBlue = "ammo.blue";
        public const string fillAmmoGreen = "ammo.green";
        public const string levelUpBlue = "level.up.blue";
        public const string levelUpYellow = "level.up.green";
        public const string levelUpGreen = "level.up.yellow";
        public const string initiateGuardians = "initiate.guardians";
        public const string setUnlockedGuardian = "set.unlocked.guardian";
    }
    #endregion

    #region Player struct
    /// <summary>
    /// Player keys. WorldView.MoveBackGround sends playerWalkedABlock for each background block
    /// passed and playerStopped once the walk ends.
    /// </summary>
    public struct Player
    {
        public const string playerMove = "player.Move";
        public const string playerStopped = "player.Stopped";
        public const string playerReachedCheckPoint = "player.Reached.Checkpoint";
        public const string playerEnteredCheckPoint = "player.Entered.Checkpoint";
        public const string playerWalkedABlock = "player.Walked.Block";
        public const string playerDied = "player.Died";
        /// <summary>
        /// Its value "player.Shoot" differs only in letter case from Battle.playerShoot
        /// ("player.shoot"). String comparison is case-sensitive, so the two are separate events.
        /// </summary>
        public const string playerShoot = "player.Shoot";
        public const string flipPlayer = "player.Flip";
        public const string playerPowerUpOver = "player.power.over";
        public const string activatePlayerVisual = "activate.visual";
        public const string leave = "player.leave";
    }
    #endregion


    #region ZombieClusterStruct
    /// <summary>
    /// One hit key per weapon: handgun, machine gun, shotgun and minigun.
    /// </summary>
    public struct ZombieCluster
    {
        public const string handgunHit = "handgun.hit";
        public const string machinegunHit = "machine.hit";
        public const string shotgunHit = "shotgun.hit";
        public const string minigunHit = "minigun.hit";
    }
    #endregion

    #region Quest Struct
    /// <summary>
    /// Quest, wave and enemy-spawn keys, also placed directly on the class.
    /// </summary>
    public const string changeRoom = "change.room";
    public const string changeWave = "change.wave";
    public const string questOver = "quest.over";
    public const string enemyDie = "enemy.die";
    public const string checkSpawnEnemy = "check.spawn.enemy";
    public const string spawnWave = "spawn.wave";
    public const string bringNextEnemy = "bring.next.enemy";
    public const string moveEnemyBack = "move.enemy.back";
    public const string leaveCheckpoint = "leave.checkpoint";
    #endregion

    #region Roulette Struct
    /// <summary>
    /// Roulette keys for spin state, five gold-tier results, wish, extra-spin and guardian results,
    /// spin supply and HUD movement. HUDManager sends DisableRoulette then MoveRouletteHUDOut on
    /// entering battle, and MoveRouletteHUDIn then EnableRoulette on returning.
    /// </summary>
    public struct Roulette
    {
        public const string Spin = "roulette.spin";
        public const string RouletteStopped = "roulette.Stopped";
        public const string RouletteDecelerating = "roulette.Decelerating";
        public const string EnableRouletteButton = "roulette.Enable.Button";
        public const string DisableRouletteButton = "roulette.Disable.Button";
        public const string DisableRoulette = "roulette.Disable";
        public const string EnableRoulette = "roulette.Enable";
        public const string GoldTier1Result = "Gold1.Result";
        public const string GoldTier2Result = "Gold2.Result";
        public const string GoldTier3Result = "Gold3.Result";
        public const string GoldTier4Result = "Gold4.Result";
        public const string GoldTier5Result = "Gold5.Result";
        public const string WishResult = "Wish.Result";
        public const string WishMoonUpdate = "Wish.Moon.Update";
        public const string MoreSpinsResult = "MoreSpins.Result";
        public const string GuardiansResult = "Guardians.Result";
        public const string SpinsFill = "Spins.Fill";
        public const string OutOfSpins = "Out.Spins";
        public const string MoveRouletteHUDOut = "move.roulette.out";
        public const string MoveRouletteHUDIn = "move.roulette.in";
        public const string wishesAreFull = "whishes.full";
    }
    #endregion
    #region Save Struct
    /// <summary>
    /// HUDManager.ValueIncreaser sends savePlayerStopped and then saveToDisk when the jackpot count
    /// finishes.
    /// </summary>
    public struct Save
    {
        public const string savePlayerStopped = "save.player.stopped";
        public const string saveEndBattle = "save.end.battle";
        public const string saveToDisk = "save.to.disk";
    }
    #endregion

    #region Store
    /// <summary>
    /// Store keys for ads, the four dlCash entries, ammo, heart, power-up and spin purchases, and
    /// expertise upgrades.
    /// </summary>
    public struct Store
    {
        public const string callAd = "call.ad";
        public const string dlCash1 = "dlCash1";    
        public const string dlCash2 = "dlCash2";    
        public const string dlCash3 = "dlCash3";    
        public const string dlCash4 = "dlCash4";
        public const string buyAmmo = "buy.ammo";
        public const string buyHeart = "buy.heart";
        public const string callStore = "call.store";
        public const string buyPowerUp = "buy.power.up";
        public const string buyFiftySpins = "buy.fifty.spins ";
        public const string buyPistolExpertise = "buy.pistol.expertise";
        public const string buySurvivalExpertise = "buy.survival.expertise";
        public const string buyPowerUpsExpertise = "buy.powerUps.expertise";
    }
    #endregion
}
