/*
 * Holds a weapon name and an amount, 20 by default, for pickups.
 */
using UnityEngine;

[System.Serializable]
public class Powerup : MonoBehaviour
{
  public string weapon;
  public int amount = 20;
}
