/*
 * Holds string keys for effects, grouped in nested structs for player actions and the roulette,
 * with hit, death and wave-clear keys at the top level. The structs carry only constants, so they
 * act as namespaces, and code reaches a key through a path such as FXName.Player.run or
 * FXName.waveClear.
 */
using UnityEngine;

public struct FXName
{
    public struct Player
    {
        public const string handGunFire = "handgunFire";
        public const string shotGunFire = "shotgunFire";
        /// <summary>
        /// The field name and the string differ in spelling, and only the string value is compiled
        /// into callers.
        /// </summary>
        public const string macineGunFire = "machinegunFire";
        public const string miniGunFire = "minigunFire";

        public const string takeDamage = "takeDamage";

        public const string run = "run";

        public const string die = "die";
    }
     /// <summary>
     /// These values drop the zombie prefix that the field names carry.
     /// </summary>
     public const string zombieHandGunHit = "handgunHit";
    public const string zombieShotGunHit = "shotgunHit";
    public const string zombieMachineGunHit = "machinegunHit";
    public const string zombieMiniGunHit = "minigunHit";


    public const string dieHandgun = "dieHandgun";
    public const string dieShotgun = "dieShotgun";
    public const string dieMachinegun = "dieMachinegun";
    public const string dieMinigun = "dieMinigun";


    public struct Roulette
    {
		public const string gold1 = "gold1";
		public const string gold2 = "gold2";
		public const string gold3 = "gold3";
		public const string gold4 = "gold4";
		public const string gold5 = "gold5";
		public const string spin = "spin";
		public const string upgrade = "upgrade";
		public const string wish = "wish";
		public const string guardian = "guardian";

		public const string jackpotIncrease = "jackpotValueIncrease";
		public const string jackpotWin = "jackpotWin";

		public const string moreSpins = "moreSpins";
		
    }
	
	public const string waveClear = "waveClear";
}
