using UnityEngine;

/// <summary>
/// Bomb pickup: the player gets a bombard effect and 50 points, and the nemesis gets the other
/// side's bombard.
/// </summary>
public class A_PowerupBomb : A_Powerup
{
    int score = 50;
    public override void ShowEffectOnPlayer()
    {
        manager.gm.BombardEnemies(true);
        manager.gm.IncreaseScore(score);
    }
    public override void ShowEffectOnNemesis()
    {
        manager.gm.BombardEnemies(false);
    }
}
