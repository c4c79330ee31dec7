/*
 * Declares notification and reset contracts for in-game controllers, plus HUD notification name
 * constants.
 */
using UnityEngine;

public interface InGamePlayNotifiable
{
    void MVCStart();
	/// <summary>
	/// Extra payload arrives through params, so callers may pass any number of values.
	/// </summary>
	void OnInGamePlayNotification (string action, Object target, params object[] data );
}
public struct HUDNotifications
{
    public const string playerDamage = "player.damage";
    public const string playerHeal = "player.heal";
    public const string enemyDamage = "enemy.damage";
    public const string enemyHeal = "enemy.heal";
}
public interface ResetableModel
{
    void ResetModel();
}
