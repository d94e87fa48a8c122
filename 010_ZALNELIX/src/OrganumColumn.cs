/*
 * A single bar showing an OrganValue against a shared maximum, with the change from Previous drawn
 * separately. Its visuals are built lazily by Create, on Init when active or on the first
 * SetActive(true); SetMaxValue rescales, and UpdateValues writes fill fractions into the column
 * material and, for a drop, sizes a glass piece above the fill.
 */
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;

public class OrganumColumn: MonoBehaviour
{
	public GameObject ColumnPrefab;
	public GameObject ColumnGlassPrefab;
	public float ColumnSize;
	public Material BlobshadowMaterial;

	OrganValue mData;
	string mKey;
	float mMaxValue;
	Color mColor;
	float mSize;
	GameObject mRoot;

	public float Value
	{
		get { return mData == null ? 0.0f : mData.Current; }
	}

	public string Key
	{
		get { return mKey; }
	}

	public void SetActive(bool active)
	{
		// Before creation, SetActive(false) does nothing and SetActive(true) builds instead of
		// toggling.
		if (mIsCreated)
		{
			gameObject.SetActive(active);
		}
		if (active && !mIsCreated)
		{
			Create();
		}
	}

	public void Init(OrganValue data, string key, float maxValue, float size, bool active, Color color)
	{
		mData = data;
		mKey = key;
		mSize = size;
		mColor = color;
		mMaxValue = maxValue;
		if (active)
		{
			Create();
		}
	}

	public void SetMaxValue(float maxValue)
	{
		mMaxValue = maxValue;
		UpdateValues();
	}

	void UpdateValues()
	{
		if (!mIsCreated || mData == null)
		{
			return;
		}
		var diff = mData.Current - mData.Previous;
		// A drop: the fill stands at Current and the glass shows the lost part, capped to the room
		// left; max 100, Previous 80, Current 50 give fill 0.5 and glass at 0.5 with height 0.3.
		if (diff < 0.0f)
		{
			var val = Mathf.Min(mData.Current / mMaxValue, 1.0f);
			var rend = mColumn.GetComponent<Renderer>();
			rend.material.SetFloat("_Value0", val);
			rend.material.SetFloat("_Value1", -0.0001f);

			var trans = mColumnGlass.transform;
			trans.localPosition = new Vector3(0.0f, val, 0.0f);
			trans.localScale = new Vector3(1.0f, Mathf.Min(-diff / mMaxValue, 1.0f - val), 1.0f);
		}
		else
		{
			// Growth or no change: Current - diff equals Previous, so max 100, Previous 50,
			// Current 80 send 0.5 and 0.3 to the shader.
			var val = (mData.Current - diff) / mMaxValue;
			var rend = mColumn.GetComponent<Renderer>();
			rend.material.SetFloat("_Value0", val);
			rend.material.SetFloat("_Value1", Mathf.Min(diff / mMaxValue, 1.0f - val));
		}
	}

	bool mIsCreated;
	GameObject mColumn;
	GameObject mColumnGlass;

	void Create()
	{
		if (mData == null)
		{
			// With no data nothing is built, yet the bar counts as created, so SetActive
			// afterwards only toggles the object.
			mIsCreated = true;
			return;
		}
		mRoot = new GameObject("root");
		mRoot.SetParent(gameObject, true);
		mRoot.transform.localScale = new Vector3(mSize * ColumnSize, 1.0f, mSize * ColumnSize);
		mRoot.transform.localPosition = new Vector3(0.0f, 0.005f, 0.0f);

		var diff = mData.Current - mData.Previous;

		if (diff < 0.0f)
		{
			mColumn = (GameObject)Instantiate(ColumnPrefab);
			mColumn.SetParent(mRoot, true);
			var rend = mColumn.GetComponent<Renderer>();
			rend.material.color = mColor;

			mColumnGlass = (GameObject)Instantiate(ColumnGlassPrefab);
			mColumnGlass.SetParent(mRoot, true);
			rend = mColumnGlass.GetComponent<Renderer>();
			var c = mColor;
			// The glass keeps its prefab's alpha and takes only the colour channels from mColor.
			c.a = rend.material.color.a;
			rend.material.color = c;
		}
		else
		{
			mColumn = (GameObject)Instantiate(ColumnPrefab);
			mColumn.SetParent(mRoot, true);
			var rend = mColumn.GetComponent<Renderer>();
			rend.material.color = mColor;
		}

		// The shadow quad loses its collider, is turned -90 degrees around x to lie flat and
		// lifted 0.001, below the column root at 0.005.
		var shadow = GameObject.CreatePrimitive(PrimitiveType.Quad);
		Destroy(shadow.GetComponent<Collider>());
		shadow.SetParent(gameObject, true);
		shadow.GetComponent<Renderer>().sharedMaterial = BlobshadowMaterial;
		shadow.transform.localPosition = new Vector3(0.0f, 0.001f, 0.0f);
		shadow.transform.localRotation = Quaternion.AngleAxis(-90.0f, Vector3.right);
		shadow.transform.localScale = new Vector3(2.0f * mSize, mSize, 1.0f);

		// mIsCreated must be set before UpdateValues, which returns early otherwise.
		mIsCreated = true;
		UpdateValues();
	}

}
