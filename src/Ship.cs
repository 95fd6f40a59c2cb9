using UnityEngine;

/// <summary>
/// The player's ship. The landing pad's thrusters spare it.
/// </summary>
public class Ship : MonoBehaviour
{
    private void Awake()
    {
        GameManager.Ship = this;
    }
}
