/*
 * Draws one column image per value under a child "root" transform, and every column uses this
 * object's renderer material. SetValues must run first: it gets the material, creates the root,
 * rebuilds the columns and stores copies of the input lists. The getters and SetMinMaxValues read
 * those stored lists. Once the root exists, Update pushes the aspect ratio and clip rectangle to
 * the material every frame. Scale and Move change only the root's x scale and x position.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Graphing
{
	public class ColumnGraph : MonoBehaviour
	{
		public float WidthScale = 1.0f;
		public float Scale
		{
			set
			{
				var s = mRoot.localScale;
				s.x = value;
				mRoot.localScale = s;
			}
		}

		public float Move
		{
			set
			{
				var s = mRoot.localPosition;
				s.x = value;
				mRoot.localPosition = s;
			}
		}

		public string GradientMode 
		{
			set
			{
				GetMaterial();
				mMaterial.shaderKeywords = new string[] { value };
			}
		}

		/// <summary>
		/// The index is clamped into range, and the result is the value minus its start, floored at
		/// 0; it returns 0 before any values are set.
		/// </summary>
		public float GetValue(int index)
		{
			if (mValues != null)
			{
				var i = Mathf.Clamp(index, 0, mValues.Count - 1); 
				return Mathf.Max(0, mValues[i] - mFromValues[i]);
			}
			return 0.0f;
		}

		/// <summary>
		/// Clamps against the title count rather than the value count, and reports empty when no
		/// data has been set.
		/// </summary>
		public bool GetIsEmptyValue(int index)
		{
			if (mEmptyValues != null)
			{
				var i = Mathf.Clamp(index, 0, mTitles.Count - 1); 
				return mEmptyValues[i];
			}
			return true;
		}

		public float GetSummatedValue(int index)
		{
			if (mValues != null)
			{
				var i = Mathf.Clamp(index, 0, mValues.Count - 1);
				return mValues[i];
			}
			return 0.0f;
		}

		/// <summary>
		/// The range is inclusive at both ends and reads mValues directly, so SetValues must have
		/// run.
		/// </summary>
		public float GetMaxAbsValue(int fromIndex, int toIndex)
		{
			return mValues.Skip(fromIndex).Take(toIndex - fromIndex + 1).Max(v => Mathf.Abs(v));
		}

		public string GetTitle(int index)
		{
			if (mTitles != null)
				{
					var i = Mathf.Clamp(index, 0, mTitles.Count - 1);
					return mTitles[i];
				}
				return "NULL";
			}

		public Color MainColor
		{
			get
			{
				// Uses mMaterial without fetching it, so one of the members that call GetMaterial
				// must run first.
				return mMaterial.GetColor("_Color");
			}

			set
			{
				mMaterial.SetColor("_Color", value);
			}
		}

		public string Key
		{
			get
			{
				return mKey;
			}
		}

		public void UpdateAspectRatio()
		{
			GetMaterial();
			// The clip rectangle runs from the parent's world position to that position plus its
			// lossy scale, with y negated.
			mMaterial.SetFloat ("_AspectRatio", transform.lossyScale.x / transform.lossyScale.y);	
			var p0 = mRoot.parent.position;
			var p1 = mRoot.parent.position + mRoot.parent.lossyScale;
			Vector4 v;
			v = new Vector4();
			v.x = p0.x;
			v.y = -p1.y;
			v.z = p1.x;
			v.w = -p0.y;
			mMaterial.SetVector ("_Rect", v);	
		}

		public void SetColors(Color topColor, Color downColor, Color lineColor, string colorKey)
		{
			// Only topColor and the key are applied.
			mKey = colorKey;
			mMaterial.SetColor("_Color", topColor);
		}

		public void SetMinMaxValues(float minValue, float maxValue)
		{
			// Relays the existing columns with the same geometry as SetValues; with 5 columns w is
			// 0.25, and the centres fall at 0.125, 0.375 and so on.
			float w = 1.0f / (mColumns.Count - 1);

			// A maximum of 0 resets the range to 0..1, which avoids a zero divisor when min is
			// also 0.
			if (maxValue == 0.0f) { maxValue = 1.0f; minValue = 0.0f; }

			for (int i = 0; i < mColumns.Count; ++i)
			{
				float v0 = (mFromValues[i] - minValue) / (maxValue - minValue);
				float v1 = (mValues[i] - minValue) / (maxValue - minValue) - v0;

				float x0 = w * (i + 0.5f);
				float ny0 = v0;

				NineRect r = mColumns [i];

				// From 0 to 50 in a 0..100 range gives v0 = 0 and v1 = 0.5, so the size is (100,
				// 200), the y position is 0.5 and the y scale is 0.25 * 20 / 20 * 0.01 = 0.0025.
				IntSize size = new IntSize(Mathf.RoundToInt(100), Mathf.Max(20, Mathf.RoundToInt(400 * Mathf.Abs(v1))));
				r.Size = size;

				r.transform.localPosition = new Vector2(x0 - w * WidthScale * 0.5f * Mathf.Sign(v1), ny0 + v1);
				// A negative v1 flips both scale axes through Sign, so the column is drawn
				// downward from its top edge.
				r.transform.localScale = new Vector3(w * WidthScale * Mathf.Sign(v1), 0.25f * Mathf.Min(20, 400 * Mathf.Abs(v1)) / 20.0f * Mathf.Sign(v1)) * 0.01f;
			}
		}

		public void SetValues(List<float> fromValues, List<float> values, List<string> titles, List<bool> emptyValues, float minValue, float maxValue, string skin)
		{
			GetMaterial();
			// The first call creates the root; later calls destroy the old columns first.
			if (mColumns == null)
			{
				mColumns = new List<NineRect>();

				GameObject go = new GameObject("root");
				go.SetParent(this.gameObject);
				mRoot = go.transform;
			}
			else
			{
				while (mColumns.Count > 0)
				{
					Destroy(mColumns[0].gameObject);
					mColumns.RemoveAt(0);
				}
			}

			// This will stop column graph clipping outside it's parent bounds

			var p0 = mRoot.parent.position;
			// Here the y range is ±1000, so only horizontal clipping applies until Update
			// overwrites _Rect.
			var p1 = mRoot.parent.position + mRoot.parent.lossyScale;
			Vector4 v;
			v = new Vector4();
			v.x = p0.x;
			v.y = - 1000.0f;
			v.z = p1.x;
			v.w = 1000.0f;
			mMaterial.SetVector ("_Rect", v);	

			// Two or more values are needed for a finite column spacing.
			float w = 1.0f / (values.Count - 1);

			if (maxValue == 0.0f) { maxValue = 1.0f; minValue = 0.0f; }

			for (int i = 0; i < values.Count; ++i)
			{
				float v0 = (fromValues[i] - minValue) / (maxValue - minValue);
				float v1 = (values[i] - minValue) / (maxValue - minValue) - v0;

				float x0 = w * (i + 0.5f);
				float ny0 = v0;

				var target = mRoot.gameObject;
				IntSize size = new IntSize(Mathf.RoundToInt(100), Mathf.Max(20, Mathf.RoundToInt(400 * Mathf.Abs(v1))));
				var rect = NineUI.CreateImage(size, skin, Vector3.zero, false, target);
				rect.transform.localPosition = new Vector2(x0 - w * WidthScale * 0.5f * Mathf.Sign(v1), ny0 + v1);
				rect.transform.localScale = new Vector3(w * WidthScale * Mathf.Sign(v1), 0.25f * Mathf.Min(20, 400 * Mathf.Abs(v1)) / 20.0f * Mathf.Sign(v1)) * 0.01f;

				// steal texture and replace material, needed because material is shared among instances
				mMaterial.SetTexture("_MainTex", rect.GetComponent<Renderer>().sharedMaterial.GetTexture("_MainTex"));
				rect.GetComponent<Renderer>().sharedMaterial = mMaterial;
				rect.GetComponent<Collider>().enabled = false; // we don't want to receive clicks

				mColumns.Add(rect);
			}

			// The lists are copied, so later changes by the caller do not affect the stored data.
			mFromValues = new List<float>(fromValues);
			mValues = new List<float>(values);
			mTitles = new List<string>(titles);
			mEmptyValues = new List<bool>(emptyValues);
		}

		private void GetMaterial()
		{
			if (mMaterial == null)
			{
				// Renderer.material gives this renderer its own material instance, and every
				// column shares it.
				mMaterial = GetComponent<Renderer>().material;
			}
		}

		private void Update()
		{
			if (mRoot != null)
				UpdateAspectRatio();
		}

		Material mMaterial;
		List<NineRect> mColumns;
		List<float> mFromValues;
		List<float> mValues;
		List<string> mTitles;
		List<bool> mEmptyValues;
		Vector2 mSize;
		string mKey;
		Transform mRoot;
	}
}
