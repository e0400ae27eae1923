using UnityEngine;

/// <summary>
/// Bonus weight pickup: ties a bonus weight for 10 seconds, for the player with 50 points or for
/// the nemesis.
/// </summary>
public class A_PowerupBonusWeight : A_Powerup
{
    int score = 50;
    const float fActiveTime = 10;
    public override void ShowEffectOnPlayer()
    {
        manager.gm.TieBonusWeight(true, fActiveTime);
        manager.gm.IncreaseScore(score);
    }
    public override void ShowEffectOnNemesis()
    {
        manager.gm.TieBonusWeight(false, fActiveTime);
    }
}
