/*
 * Empty component with no members.
 */
using UnityEngine;

public class A_WaveManager : MonoBehaviour 
{
}
