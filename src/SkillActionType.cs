/*
 * Skill actions, covering fireball and hit variants and a war cry.
 */
using UnityEngine;

public enum SkillActionType
{
    MultipleFireBalls,
    FireBall,
    WarCry,
    Hit,
    MultipleHits
}
