/*
 * Serializable wave description. A colossus or a nemesis is present only when its difficulty is
 * above zero.
 */
using UnityEngine;
using System;

[System.Serializable]
public class A_Wave
{
    public int iMinionAmount;
    public int iMinionDifficulty;
    public int iNemesisDifficulty;
    public int iColossusDifficulty;

    public bool DoesColossusExists()
    {
        return iColossusDifficulty > 0;
    }
    public bool DoesNemesisExists()
    {
        return iNemesisDifficulty > 0;
    }
}
