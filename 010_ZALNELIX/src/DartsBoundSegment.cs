/*
 * Draws an arc by extruding a profile mesh along rotations about z, in degrees. Show grows the arc
 * from its start angle, and Hide shrinks it towards its far end. Initialize must run first, since
 * it sets the segment count and adds the MeshFilter that ResetMesh reads.
 */
using evvoLin.Platform.Entity;
using UnityEngine;

public class DartsBoundSegment : DartsAnimatedShowHideAvailable
{
	[SerializeField]
	private Mesh mProfile;

	private float mOriginlOffset;
	private float mOriginlLength;
	private int mSegmentCount;

	public void Initialize(float offset, float angle, float segmentPrefferedAngle = 3f)
	{
		mOriginlOffset = offset;
		mOriginlLength = angle;
		// Example: a 30° arc with 3° preferred steps gives 10 segments, so ResetMesh builds 11
		// rotation matrices.
		mSegmentCount = Mathf.CeilToInt(angle / segmentPrefferedAngle);
		gameObject.AddComponent<MeshFilter>();
	}
	
	protected override void OnShowProceedOverride(float progress)
	{
		ResetMesh(mOriginlOffset, mOriginlLength * progress);
	}

	protected override void OnHideProceedOverride(float progress)
	{
		// The start moves forward by length times progress while the length shrinks by the same
		// amount, so the far end stays fixed.
		ResetMesh(mOriginlOffset + mOriginlLength * progress, mOriginlLength * (1f - progress));
	}

	private void ResetMesh(float offset, float length)
	{
		Matrix4x4[] matrixes = new Matrix4x4[mSegmentCount + 1];
		float deltaa = length / mSegmentCount;
		
		for (int i = 0; i < mSegmentCount + 1; i++)
			matrixes[i] = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0f, 0f, offset + i * deltaa), Vector3.one);

		if (gameObject.GetComponent<MeshFilter>().mesh == null)
			gameObject.GetComponent<MeshFilter>().mesh = new Mesh();

		MeshExtrusion.ExtrudeMesh(mProfile, gameObject.GetComponent<MeshFilter>().mesh, matrixes, true);
	}	
}
