/*
 * Creates one house per name through CloneHelper and forwards rotation and highlight colour to all
 * of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class PatrickHouses
{
	#region Fields

	private CloneHelper mHouseFactory;
	private readonly List<PatrickHouse> mHouses;
	private float mRelativeAngle;

	#endregion

	#region Constructors

	public PatrickHouses(GameObject parent , GameObject houseSample)
	{
		mHouseFactory = new CloneHelper(houseSample);

		mHouses = new List<PatrickHouse>();
	}
	#endregion

	#region Properties
	
	public float RelativeAngle
	{
		get { return mRelativeAngle; }
		set
		{
			mRelativeAngle = value;
			ApplyAngle(mRelativeAngle);
		}
	}

	#endregion

	#region Methods

	public void Shutdown()
	{

	}

	public void SetLpus(List<string> lpuNames)
	{
	    mHouses.Clear();
        mHouseFactory.Begin();

        for (var i = 0; i < lpuNames.Count; i++)
	    {
            var house = mHouseFactory.GetNext().GetComponent<PatrickHouse>();
		    // Houses sit on sector boundaries at i * 360 / n, while background figures use the
		    // sector centres (i + 0.5) * 360 / n. With 4 names the houses are at 0, 90, 180 and
		    // 270.
		    house.OriginAngle = i * 360f / lpuNames.Count;
		    house.Caption = lpuNames[i].ReplaceNToNewLine();
		    mHouses.Add(house);
	    }

        // End destroys clones left over from a longer previous list, and an empty list removes
        // them all.
        mHouseFactory.End();

		ApplyAngle(mRelativeAngle);
	}

	public void SetColour(Color? colour)
	{
		foreach(var house in mHouses)
		{
			house.HighlightColor = colour;
		}
	}

	#endregion

	#region Internal

	private void ApplyAngle(float angle)
	{
		foreach(var house in mHouses)
		{
			house.RelativeAngle = angle;
		}
	}

	#endregion
}
