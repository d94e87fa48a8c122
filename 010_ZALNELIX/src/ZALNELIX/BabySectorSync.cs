/*
 * Each frame copies rotation and time from source to dest and matches the two open widths. Both
 * cell sizes are reset, then the sector with the smaller OpenAngle gets a cell size that spreads
 * its cells, at least three, over the other's open arc length.
 */
using UnityEngine;

namespace ZALNELIX
{
	public class BabySectorSync : MonoBehaviour 
	{
		public BabyDishSector source;
		public BabyDishSector dest;
		public float sourceCellSize = 0.1f;
		public float destCellSize = 0.07f;
		
		void Update () 
		{
			if(dest == null || source == null) {return;}
			dest.transform.localRotation = source.transform.localRotation;
			dest.time = source.time;
			dest.cellOpenSize = destCellSize;
			source.cellOpenSize = sourceCellSize;
			
			if(dest.OpenAngle > source.OpenAngle)
			{
				var angleSize = ArcAngleToLength(dest.OpenAngle, dest.radius);
				var sourceSize = angleSize / Mathf.Max(3f, (float)source.cellCount);
				source.cellOpenSize = sourceSize;
			}
			else
			{
				var angleSize = ArcAngleToLength(source.OpenAngle, source.radius);
				var destSize = angleSize / Mathf.Max(3f, (float)dest.cellCount);
				dest.cellOpenSize = destSize;
			}
		}
		
		/// <summary>
		/// Degrees to arc length: 60 degrees at radius 0.5 is about 0.524.
		/// </summary>
		private float ArcAngleToLength(float angle, float radius)
		{
			var length = angle * Mathf.Deg2Rad * radius;
			return length;
		}
	}
}
