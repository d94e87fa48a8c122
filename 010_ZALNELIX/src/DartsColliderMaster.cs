/*
 * Registers the center collider and twelve sector colliders through the given callback, cloning
 * the one sector template eleven times and rotating each copy into place.
 */
using System;

using UnityEngine;

public class DartsColliderMaster : MonoBehaviour
{
	private Action<Collider, DartsValuesContainer.ClockSector> mRegisterCollider;

	public GameObject Center;
	public GameObject Sector;
	
	public void Initialize(Action<Collider, DartsValuesContainer.ClockSector> registerCollider)
	{
		mRegisterCollider = registerCollider;


		ProceedCollider(Center, DartsValuesContainer.ClockSector.Sector_8_20);
		ProceedCollider(Sector, DartsValuesContainer.ClockSector.Sector_8_9);

		// Clones take ClockSector values 2 to 12, cast from int. Each is turned by (value-1)*30
		// degrees about z, so 2 turns 30 degrees and 12 turns 330.
		for (int sector = 2; sector < 13; sector++)
		{
			GameObject newCollider = (GameObject)Instantiate(Sector);
			newCollider.transform.parent = Sector.transform.parent;
			newCollider.MoveToLayer(Sector);
			newCollider.transform.localPosition = Sector.transform.localPosition;
			ProceedCollider(newCollider, (DartsValuesContainer.ClockSector)sector);
		}
	}

	public void ProceedCollider(GameObject colliderGO, DartsValuesContainer.ClockSector sector)
	{
		mRegisterCollider(colliderGO.GetComponent<Collider>(), sector);
		// The center is registered but never rotated.
		if (sector != DartsValuesContainer.ClockSector.Sector_8_20)
			colliderGO.transform.Rotate(new Vector3(0, 0, ((int)sector - 1) * 30));
	}
}
