using UnityEngine;

/// <summary>
/// A sentry gun among the drone's weapons. FPSPlayerDrone only looks it up by type.
/// </summary>
public class SentryGun : MonoBehaviour
{
}
