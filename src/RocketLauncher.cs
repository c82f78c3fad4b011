using UnityEngine;

/// <summary>
/// The drone's rocket launcher. The HUD shows its ammoCount.
/// </summary>
public class RocketLauncher : MonoBehaviour
{
	public int ammoCount;
}
