/*
 * Splits a unit height into insideCount cells plus 1.5 spare cells and halves the leftover as the
 * shift.
 */
using UnityEngine;

namespace ScrollTable
{
	public struct CellLocals
	{
		public float cellLocalHeight;
		public float cellsShift;
		
		public CellLocals(int insideCount)
		{
			this.cellLocalHeight = 1.0f / ((float)insideCount + 1.5f);
			this.cellsShift = Mathf.Abs(1.0f - this.cellLocalHeight * (float)insideCount) * 0.5f;
		}
	}
}
