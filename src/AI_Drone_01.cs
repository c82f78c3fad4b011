/*
 * Moves a rigidbody drone toward the object tagged Anim_Cube each physics step, lifting it when
 * something lies close ahead along world forward.
 */
using UnityEngine;

public class AI_Drone_01 : MonoBehaviour
{
	public Transform target;
	public float smooth = 5.0f;
	public Vector3 eulerAngleVelocity = new Vector3(1,1,1);
	private float pdistance;
	private float pAutoDistance;
	private int pStep;
	private Vector3 pPosDelta;
	
	
	public virtual void Start ()
	{
		target = GameObject.FindWithTag("Anim_Cube").transform;	
	}
	
	public virtual void FixedUpdate ()
	{
		RaycastHit hit = new RaycastHit();
		Ray ray = new Ray(transform.position, Vector3.forward);
		
		// Ray points along world Z rather than the drone's facing; a hit under 5 units pushes up.
		if (Physics.Raycast(ray, out hit) && hit.distance < 5.0f) 
		{
			rigidbody.AddForce(Vector3.up * 10);
		}

		if (target) 
		{
			pdistance = Vector3.Distance(rigidbody.position, target.position);		
			// Following stops inside 3 units and beyond 100 units.
			if (pdistance > 3 && pdistance < 100) {
				rigidbody.position = Vector3.Lerp(rigidbody.position, target.position , Time.deltaTime * smooth);
			}

			Quaternion deltaRotation = Quaternion.Euler(eulerAngleVelocity * Time.deltaTime);
			// Rotation is reset from the target each step, so the offset does not accumulate.
			rigidbody.MoveRotation(target.rotation * deltaRotation);					
		}
	}
}
