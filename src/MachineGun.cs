using UnityEngine;

/// <summary>
/// The drone's machine gun. The HUD shows the bullets it has left.
/// </summary>
public class MachineGun : MonoBehaviour
{
	public int bulletsLeft;
	
	public int GetBulletsLeft()
	{
		return bulletsLeft;
	}
}
