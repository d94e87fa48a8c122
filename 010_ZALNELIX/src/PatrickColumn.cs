/*
 * Draws one column of a circular chart. The main cylinder is scaled by its weight and can be split
 * into stacked inner cylinders, one per part, with heights proportional to each part's share of
 * the total weight. SetData removes the previous clones and input registrations, builds new ones
 * from MainCylinder, and registers every cylinder for clicks and for the owner's drag rotation.
 * CheckState picks which pieces show, collapsed or expanded, and lifts the caption just above the
 * visible top. The column is placed on a circle from Angle, AngleOffset and Radius, and turned
 * about Y by RelativeAngle.
 */
using UnityEngine;
using evvoLin.Platform.Entity;
using System.Collections.Generic;
using System.Linq;
using Color = UnityEngine.Color;

public class PatrickColumn : MonoBehaviour
{
	private bool mColapsed;
	private ColumnData mData;
	/// <summary>
	/// Height of the main cylinder at full scale, read from its renderer bounds in Awake and used
	/// as the full column height.
	/// </summary>
	private float mColumnSize;
	private float mRelativeAngle;
	private float mAngleOffset;
	/// <summary>
	/// Clones made for the inner parts, in stacking order from the base upward.
	/// </summary>
	private List<GameObject> mSummedCylinders;
	private GameObject mColapsedCylinder;

	/// <summary>
	/// Надпись
	/// </summary>
	public GameObject Text;
	public GameObject MainCylinder;
	public GameObject Ring;

    public struct ColumnData
    {
        public PartData mMainPart;
        public List<PartData> mInnerParts;
        public string mCaption;
        public float mValue;

        public struct PartData
        {
            public float mWeight;
            public Color mColour;
        }
    }

	/// <summary>
	/// Setting this before the first SetData reaches CheckState while the collapsed clone does not
	/// exist yet.
	/// </summary>
	public bool Colapsed
	{
        get { return mColapsed; }
        set 
        { 
            mColapsed = value;
            CheckState();
        }
	}

	/// <summary>
	/// Radius and Angle only store values; the column moves when AngleOffset is assigned, so set
	/// those two first.
	/// </summary>
	public float Radius { get; set; }

	public float Angle { get; set; }
	
	public float AngleOffset
	{
		get { return mAngleOffset; }
		set 
		{ 
			mAngleOffset = value;
			Move();
			Rotate();
		}
	}

	public Vector3 RealPosition
	{
		get { return gameObject.transform.localPosition; }
	}

	public float PointDiameter { get; private set; }

    public float RelativeAngle
	{
        get { return mRelativeAngle; }
		set
		{
			mRelativeAngle = value;
			Rotate();
		}
	}

	public PatrickControlScript Owner { get; set; }
	public evvoLin.Platform.Entity.Event ClickEvent { get; set; }
	
	private void Awake()
	{
	    mSummedCylinders = new List<GameObject>();
	    // Both sizes are taken once in Awake, before SetData changes the main cylinder's scale.
	    mColumnSize = MainCylinder.GetComponent<Renderer>().bounds.size.y;
	    PointDiameter = MainCylinder.GetComponent<Renderer>().bounds.size.x;
	}
	
	public void SetData(ColumnData data)
    {
        // Handlers are removed while the old clones still exist, because the removal reads their
        // colliders.
        UnregisterColliders();
        if (mColapsedCylinder != null)
        {
            Destroy(mColapsedCylinder);
        }
        foreach (var innerPart in mSummedCylinders)
        {
            Destroy(innerPart);
        }
        mSummedCylinders.Clear();
	    mData = data;
	    Text.SetActive(!string.IsNullOrEmpty(mData.mCaption));
	    Text.GetComponent<TextMesh>().text = mData.mCaption;
	    // Weights below 0.07 are raised to 0.07, so 0.02 still gives a visible stub of 7 percent
	    // height.
	    MainCylinder.transform.localScale = new Vector3(1f, 1f, mData.mMainPart.mWeight < .07f ? .07f : mData.mMainPart.mWeight);
	    MainCylinder.GetComponent<Renderer>().material.color = mData.mMainPart.mColour;
		// The main cylinder is disabled before cloning, so every clone starts inactive and
		// CheckState decides what shows.
		MainCylinder.SetActive(false);
		
		mColapsedCylinder = (GameObject)Instantiate(MainCylinder);
        mColapsedCylinder.SetParent(MainCylinder.transform.parent.gameObject, true);
        mColapsedCylinder.transform.localScale = new Vector3(1f, 1f, 0.03f);
		Color colapsedColor = mData.mMainPart.mColour;
		// The collapsed disc keeps the column colour at 70 percent opacity and is a flat 0.03 of
		// full height.
		colapsedColor.a = 0.7f;
		mColapsedCylinder.GetComponent<Renderer>().material.color = colapsedColor;

        if (data.mInnerParts != null)
        {
            float curPosition = 0;
            // Each part's share is its weight divided by this sum, so the inner parts together
            // fill the full column height.
            float summedWeight = data.mInnerParts.Select(ip => ip.mWeight).Sum();
			
            foreach (var item in data.mInnerParts)
            {
                var innerPart = (GameObject)Instantiate(MainCylinder);
				innerPart.SetParent(MainCylinder.transform.parent.gameObject, true);
                innerPart.transform.localPosition = new Vector3(0f, curPosition, 0f);
                // Parts stack by running sum: with weights 1 and 3 and a column size of 2, the
                // first sits at y 0 with scale 0.25, and the second sits at y 0.5 with scale 0.75.
                curPosition += mColumnSize * item.mWeight / summedWeight;
                innerPart.GetComponent<Renderer>().material.color = item.mColour;
				innerPart.transform.localScale = new Vector3(1f, 1f, item.mWeight / summedWeight);
				mSummedCylinders.Add(innerPart);
            }
        }

		// Registration comes after all clones exist, so each clone's collider gets both click and
		// rotation handlers.
		RegisterColliders();
		CheckState();
	}
	
	public void SetActive(bool value)
	{
		gameObject.SetActive(value);
	}
	
    public void Suicide()
	{
        // Handlers are dropped before the object is destroyed, while the colliders can still be
        // read.
        UnregisterColliders();
        Destroy(gameObject);
	}
	
	private void CheckState()
	{
		if (Colapsed)
		{
			mColapsedCylinder.SetActive(true);
			Ring.SetActive(true);
			
			var textPosition = Text.transform.localPosition;
			// The caption goes just above the disc, e.g. (0.03 + 0.01) times the column size.
			textPosition.y = mColumnSize * (mColapsedCylinder.transform.localScale.z + 0.01f);
			Text.transform.localPosition = textPosition;
			
			// With inner parts, the main cylinder is already inactive from SetData, so only the
			// parts need hiding.
			if (mSummedCylinders.Count > 0)
			{
			    foreach (var innerPart in mSummedCylinders)
			    {
			        innerPart.SetActive(false);
			    }
			}
			else
			{
			    MainCylinder.SetActive(false);
			}
		}
		else
		{
            mColapsedCylinder.SetActive(false);
            Ring.SetActive(false);
		    
			if (mSummedCylinders.Count > 0)
			{
			    foreach (var innerPart in mSummedCylinders)
			    {
				    innerPart.SetActive(true);
			    }
				
				var textPosition = Text.transform.localPosition;
                // The stacked parts fill the whole column, so the caption goes at 1.01 of the
                // column height.
                textPosition.y = mColumnSize * 1.01f;
				Text.transform.localPosition = textPosition;
			}
			else
			{
			    MainCylinder.SetActive(true);
				
				var textPosition = Text.transform.localPosition;
                // Without parts, the caption follows the main cylinder's clamped scale, e.g. 0.5
                // gives 0.51 of the column size.
                textPosition.y = mColumnSize * (MainCylinder.transform.localScale.z + 0.01f);
				Text.transform.localPosition = textPosition;
			}
		}
	}

	private void OnClick(Collider col, InputMaster.PointerClickArgs args)
	{
        // A click on any piece of the column raises the event assigned to ClickEvent through the
        // owner.
        Owner.Raise(ClickEvent);
	}
	
	private void RegisterColliders()
	{
	    InputMaster.Instance.AddPointClickEventHandler(mColapsedCylinder.GetComponent<BoxCollider>(), OnClick);
	    InputMaster.Instance.AddPointClickEventHandler(MainCylinder.GetComponent<BoxCollider>(), OnClick);
		foreach(var innerPart in mSummedCylinders)
		{
            InputMaster.Instance.AddPointClickEventHandler(innerPart.GetComponent<BoxCollider>(), OnClick);
		}
		
		// Dragging on any cylinder turns the whole chart through the owner's pointer handlers.
		Owner.RegisterColliderForRotation(mColapsedCylinder.GetComponent<BoxCollider>());
		Owner.RegisterColliderForRotation(MainCylinder.GetComponent<BoxCollider>());
		foreach(var innerPart in mSummedCylinders)
        {
			Owner.RegisterColliderForRotation(innerPart.GetComponent<BoxCollider>());
        }
	}
	
	private void UnregisterColliders()
	{
	    // On the first SetData no collapsed clone exists yet, so its handlers are skipped.
	    if (mColapsedCylinder != null)
	    {
		    InputMaster.Instance.RemovePointClickHandler(mColapsedCylinder.GetComponent<BoxCollider>());
	    }
	    InputMaster.Instance.RemovePointClickHandler(MainCylinder.GetComponent<BoxCollider>());
		foreach(var innerPart in mSummedCylinders)
		{
            InputMaster.Instance.RemovePointClickHandler(innerPart.GetComponent<BoxCollider>());
		}
		
	    if (mColapsedCylinder != null)
	    {
		    Owner.UnregisterColliderForRotation(mColapsedCylinder.GetComponent<BoxCollider>());
	    }
		Owner.UnregisterColliderForRotation(MainCylinder.GetComponent<BoxCollider>());
		foreach(var innerPart in mSummedCylinders)
		{
			Owner.UnregisterColliderForRotation(innerPart.GetComponent<BoxCollider>());
		}
	}
	
	private void Move()
    {
        gameObject.transform.localPosition = ToDecart(Angle + AngleOffset, Radius);
    }
	
	private void Rotate()
	{
		gameObject.transform.localEulerAngles = new Vector3(0, -mRelativeAngle, 0);
	}
    
    /// <summary>
    /// Sine goes to x and cosine to z, so 0 degrees points along +z and 90 degrees with r = 2 gives
    /// (2, 0, 0).
    /// </summary>
    private Vector3 ToDecart(float a, float r)
    {
        return new Vector3(
			Mathf.Sin(Mathf.Deg2Rad * a) * r,
			0f,
			Mathf.Cos(Mathf.Deg2Rad * a) * r);
    }
}
