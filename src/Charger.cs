using UnityEngine;

/// <summary>
/// Charging zombie; it behaves as a plain Enemy.
/// </summary>
public class Charger : Enemy
{
}
