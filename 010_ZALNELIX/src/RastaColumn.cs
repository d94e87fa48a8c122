/*
 * Drives one column of stacked colour cells drawn by a single material, plus an optional mesh on
 * top and a shadow. SetData builds the cells and the model and must run before Update, which uses
 * the material, cells and shadow scale it sets. Each frame the column's horizontal position
 * decides whether it fades in or out. The column alpha feeds the material, the shadow width and
 * the model, while each cell eases its own alpha slot in the material.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class RastaColumn : MonoBehaviour
{
	/// <summary>
	/// One colour slot of the column's material, whose alpha eases between 0 and its target value.
	/// </summary>
	[System.Serializable]
	public class Cell
	{
		public string ColorKey;
		public bool Enabled;

		private float mSpeed = 0.33f;
		private float mCurrentValue;
		private float mValue;
		private int mIndex;
		private float mAlpha;
		private AnimationCurve mCurve;
		private Material mMaterial;

		public Cell(Material material, Color color, string colorKey, float value, int index, bool enabled, AnimationCurve curve)
		{
			mMaterial = material;
			mAlpha = (enabled ? 1f : 0f);
			mCurrentValue = enabled ? value : 0;
			mValue = value;
			mIndex = index;
			mCurve = curve;
			Enabled = enabled;
			ColorKey = colorKey;

			var comp = color;
			// Starts the slot at its full value when enabled, or at 0 when not.
			comp.a = value * mAlpha;
			mMaterial.SetColor("_Color" + FastIntToString(index), comp);
		}

		public float GetCurrentValue { get { return mCurrentValue; } }

		public void Update ()
		{
			bool changed = false;
			bool rev = false;
			if (Enabled && mAlpha != 1)
			{
				// The step is divided by mValue, so a full fade lasts mValue / 0.33 seconds: a
				// value of 0.66 takes 2 s.
				mAlpha += Time.deltaTime * mSpeed / mValue;
				mAlpha = Mathf.Min(1, mAlpha);
				changed = true;
				rev = true;
			}
			else if (!Enabled && mAlpha != 0)
			{
				mAlpha -= Time.deltaTime * mSpeed / mValue;
				mAlpha = Mathf.Max(0, mAlpha);
				changed = true;
			}

			if (changed)
			{
				// Fading in reads the curve mirrored, 1 - curve(1 - alpha), so the in and out
				// motions are symmetrical.
				mCurrentValue = mValue * (rev ? 1f - mCurve.Evaluate(1f - mAlpha) : mCurve.Evaluate(mAlpha));

				var col = mMaterial.GetColor("_Color" + mIndex);
				col.a = mCurrentValue;
				mMaterial.SetColor("_Color" + FastIntToString(mIndex), col);
			}
		}

		private string FastIntToString(int i)
		{
			switch (i)
			{
				case 0: return "0";
				case 1: return "1";
				case 2: return "2";
				case 3: return "3";
				case 4: return "4";
				case 5: return "5";
				case 6: return "6";
				case 7: return "7";
				case 8: return "8";
				case 9: return "9";
				default: return  "0";
			}
		}
	}

	[System.Serializable]
	public class ColorSet
	{
		public string Name;
		public Color Color;
	}

	[System.Serializable]
	public class MeshSet
	{
		public string Name;
		public GameObject Object;
	}

	/// <summary>
	/// Static, so every column shares the tables built by whichever instance first calls SetData.
	/// </summary>
	private static Dictionary<string, Color> mColorSets;
	private static Dictionary<string, GameObject> mMeshSets;

	private Material mMaterial;
	private float mAlpha;
	private Transform mModel;
	private Vector3 mShadowScale, mModelScale;



	public float RangeToFade;
	public bool Enabled;
	public float SpeedEnabled;
	public float SpeedDisabled;
	public AnimationCurve AnimCurve;

	public Renderer Renderer;
	public Renderer Shadow;
	public List<Cell> Cells;
	public List<ColorSet> ColorSets;
	public List<MeshSet> MeshSets;

	/// <summary>
	/// Changes only the first cell whose key matches.
	/// </summary>
	public void SetColorEnabled(string colorKey, bool enabled)
	{
		foreach (var cell in Cells)
			if (cell.ColorKey == colorKey)
			{
				cell.Enabled = enabled;
				break;
			}
	}

	public void SetData(List<string> keys, List<float> values, string meshKey, bool enabled)
	{
		SetData(keys, values, meshKey, enabled, 0);
	}

	public void SetData(List<string> keys, List<float> values, string meshKey, bool enabled, int queue)
	{



		if (mColorSets == null)
		{
			mColorSets = new Dictionary<string, Color>();
			// Dictionary.Add throws if two sets share a name.
			ColorSets.ForEach(set => mColorSets.Add(set.Name, set.Color));
		}
		if (mMeshSets == null)
		{
			mMeshSets = new Dictionary<string, GameObject>();
			MeshSets.ForEach(set => mMeshSets.Add(set.Name, set.Object));
		}
		if (mMaterial == null)
		{
			// Renderer.material gives this renderer its own material copy, and the queue offset is
			// added only on the first call.
			mMaterial = Renderer.material;
			mMaterial.renderQueue += queue;
		}




		// Rebuilding the cells reuses the same material slots, indexed by position in keys; values
		// must be at least as long as keys.
		if (Cells == null)
			Cells = new List<Cell>();
		else
			Cells.Clear();
		int i = 0;
		foreach (var key in keys)
		{
			var cell = new Cell(mMaterial, mColorSets[key], key, values[i], i, true, AnimCurve);
			Cells.Add(cell);
			i++;
		}



		if (meshKey != null && meshKey != string.Empty && mMeshSets.ContainsKey(meshKey))
		{
			GameObject g = (GameObject)Instantiate(mMeshSets[meshKey]);
			mModel = g.transform;
			g.SetParent(transform.gameObject, true);
			mModel.localPosition = Vector3.zero;
			// Dividing by the ratio of lossy scales makes the model's world height match its
			// width, both 1.5 times the column's world width.
			mModel.localScale = new Vector3(1f, transform.lossyScale.x / transform.lossyScale.y, 1f) * 1.5f;
			mModel.localRotation = Quaternion.identity;
			mModelScale = mModel.localScale;
		}
		mShadowScale = Shadow.transform.localScale;
		Enabled = enabled;
		mAlpha = (enabled ? 1f : 0f);
		mMaterial.SetFloat("_Alpha", mAlpha);
		UpdateModelPosition();
		var scale = mShadowScale;
		// The shadow reaches full width at alpha 1/3; at alpha 0.2 it is 0.6 of its width.
		scale.x = scale.x * Mathf.Min(1f, mAlpha * 3f);
		Shadow.transform.localScale = scale;
	}

	private void UpdateModelPosition()
	{
		if (mModel == null)
			return;

		if (mAlpha == 0 && mModel.gameObject.activeSelf)
		{
			mModel.gameObject.SetActive(false);
			return;
		}
		else if (mAlpha != 0 && !mModel.gameObject.activeSelf)
			mModel.gameObject.SetActive(true);

		float y = 0;
		Cells.ForEach(c => y += c.GetCurrentValue);
		var pos = mModel.localPosition;
		// The model sits on top of the summed cell values, lowered while fading: at alpha 0.125 it
		// is at half that height.
		pos.y = y * Mathf.Sqrt(Mathf.Min(1f, mAlpha * 2f));
		mModel.localPosition = pos;
		mModel.localScale = mModelScale * Mathf.Min(1f, mAlpha * 3f);
	}

	private void Update ()
	{
		// The position is summed over three levels of the hierarchy, so the column needs a parent
		// and a grandparent.
		var posX = transform.localPosition.x + transform.parent.localPosition.x + transform.parent.parent.localPosition.x;

		// Enabled only while the whole width lies within 0..1: at x 0.95 with width 0.2 the right
		// edge is 1.05, so it fades out.
		Enabled = !(posX - transform.localScale.x / 2 < 0 || posX + transform.localScale.x / 2 > 1);

		var drawUpdates = false;

		if (Enabled && mAlpha != 1f)
		{
			mAlpha += Time.deltaTime * SpeedEnabled;
			mAlpha = Mathf.Min(1, mAlpha);
			if (!Renderer.enabled)
				Renderer.enabled = true;
			drawUpdates = true;
		}
		else if (!Enabled && mAlpha != 0f)
		{
			mAlpha -= Time.deltaTime * SpeedDisabled;
			mAlpha = Mathf.Max(0, mAlpha);
			// Once the column is more than its width outside the range, the fade is skipped and it
			// vanishes at once.
			if (posX < -transform.localScale.x || posX > 1 + transform.localScale.x)
				mAlpha = 0;
			if (mAlpha == 0)
				Renderer.enabled = false;
			drawUpdates = true;
		}

		if (drawUpdates)
		{
			mMaterial.SetFloat("_Alpha", mAlpha);
			UpdateModelPosition();
			var scale = mShadowScale;
			scale.x = scale.x * Mathf.Min(1f, mAlpha * 3f);
			Shadow.transform.localScale = scale;
		}

		if (Enabled && mAlpha != 0)
		{
			// Cells animate only while the column is enabled and visible.
			Cells.ForEach(c => c.Update());
			UpdateModelPosition();
		}

		if (Shadow.enabled && mAlpha == 0)
			Shadow.enabled = false;
		else if (!Shadow.enabled && mAlpha != 0)
			Shadow.enabled = true;
	}
}
