/*
 * Builds a 3D line chart for one data series in a Unity scene and fades its parts in and out.
 * SetValues turns the values into three child meshes. One is a thin ribbon that follows the
 * values. One is a translucent band between each value and its previous value. For non-slave
 * graphs the third is an opaque copy of that band, plus two plane end caps. The visibility
 * properties only record a target and read the current shader alpha; Update then fades each part
 * toward shown or hidden and switches its renderer on or off. Scale and Move push shader
 * parameters to every material and reposition the end caps, while a lazily created selector shows
 * a chosen point.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace Graphing
{
	public class Graph3D : MonoBehaviour
	{
		/// <summary>
		/// Target visibility flags; Update moves the matching alpha field toward 1 while a flag is
		/// true and toward 0 while it is false.
		/// </summary>
		private bool mCapVisible;
		private bool mSolidCapVisible;
		private bool mGraphVisible;


		/// <summary>
		/// Current fade levels from 0 to 1, seeded from each material's _Alpha when a flag is set
		/// and clamped to exactly 0 or 1 so Update stops once a fade ends.
		/// </summary>
		private float mCapAlpha;
		private float mSolidCapAlpha;
		private float mGraphAlpha;

		private Vector3 mGraphSolidCapPosition;

        private Transform mGraphTransform;
		private Transform mGraphSolidCap;
		private Transform mGraphTransparentCap;

		private MeshFilter mGraphMeshFilter;
		private MeshFilter mGraphMeshFilterCap;
		private MeshFilter mGraphMeshFilterSolidCap;

		private MeshRenderer mGraphRenderer;
		private MeshRenderer mGraphRendererCap;
		private MeshRenderer mGraphRendererSolidCap;

		/// <summary>
		/// Copies of the data from the last SetValues call; GetValue, SelectPoint and UpdateCaps
		/// read them, so they stay null until SetValues runs.
		/// </summary>
		private List<float> mValues;
		private List<float> mPrevValues;
		private List<string> mTitles;

		/// <summary>
		/// Value that maps to height 1; every height is a value divided by it, and a zero max gives
		/// height 0 instead of dividing.
		/// </summary>
		private float mMaxValue;

		private Graph3DSelector mSelector;

		/// <summary>
		/// Plane end caps at x 0 and x 1, created by CreateMeshes only for non-slave graphs and
		/// placed and sized by UpdateCaps.
		/// </summary>
		private Transform mLeftCap;
		private Transform mRightCap;

		/// <summary>
		/// Last values given to Move and Scale; UpdateCaps reads both and does nothing while the
		/// scale is zero.
		/// </summary>
		private float mMove;
		private float mScale;

		private string mKey;

		private Color mSelectorColor;

		/// <summary>
		/// Depth is the z extent of the ribbon, CapDepth the z of the band's ribbon-side edge, and
		/// Width both the ribbon thickness and the minimum plotted height.
		/// </summary>
		public float Depth = 1f;
		public float CapDepth = 0.5f;
		public float Width = 0.01f;

		public float VisibleSpeed = 1f;

		public Graph3DSelector SelectorPrefab;

		/// <summary>
		/// A slave graph gets no solid cap or end caps, ignores SolidCapVisible, and pulls its
		/// band's previous-value edge in to 0.6 of CapDepth.
		/// </summary>
		public bool IsSlave;

		public Material GraphMaterial;
		public Material CapMaterial;

		public Graph3DComposite ParentComposite { get; set; }
		public Graph3DChecker Checker { get; set; }

		/// <summary>
		/// Lowers the ribbon's render queue by value and each cap's by 100 minus the last digit of
		/// value, so lower-queued parts draw earlier; for value 23 the ribbon drops 23 and the caps
		/// drop 97.
		/// </summary>
		public void IncreaseQueue(int value)
		{
			mGraphTransform.GetComponent<Renderer>().material.renderQueue -= value;
			if (mGraphSolidCap)
			{
				mGraphSolidCap.GetComponent<MeshRenderer>().material.renderQueue -= 100 - (value%10);
			}
			mGraphTransparentCap.GetComponent<MeshRenderer>().material.renderQueue -= 100 - (value%10);
		}

		/// <summary>
		/// In summation mode, returns how far a point rose over its previous value, never below
		/// zero: 7 over a previous 5 gives 2, and 4 over 5 gives 0. Otherwise it returns the stored
		/// value. The index is clamped into the stored list, and ParentComposite must be set once
		/// values exist.
		/// </summary>
		public float GetValue(int index)
		{
			if (mValues != null)
			{
				var validIndex = Mathf.Clamp(index, 0, mValues.Count - 1);
				if (!ParentComposite.SummationMode)
				{
					return mValues[validIndex];
				}
				else
				{
					return Mathf.Max(0, mValues[validIndex] - mPrevValues[validIndex]);
				}
			}
			return 0;
		}

		public string GetTitle(int index)
		{
			if (mTitles != null)
			{
				var validIndex = Mathf.Clamp(index, 0, mTitles.Count - 1);
				return mTitles[validIndex];
			}
			return "NULL";
		}

		/// <summary>
		/// Returns the stored value whatever the summation mode, with the same clamping as
		/// GetValue, or 0 before SetValues.
		/// </summary>
		public float GetAbsoluteValue(int index)
		{
			if (mValues != null)
			{
				var validIndex = Mathf.Clamp(index, 0, mValues.Count - 1);
				return mValues[validIndex];
			}
			return 0;
		}

		public string Key { get { return mKey; } }

		/// <summary>
		/// Instantiates SelectorPrefab on first access, parents it to this graph and runs
		/// MoveToLayer with this transform; the selector methods below repeat the same lazy
		/// creation.
		/// </summary>
		public Graph3DSelector Selector
		{
			get
			{
				if (mSelector == null)
				{
					mSelector = (Graph3DSelector)Instantiate(SelectorPrefab);
					mSelector.transform.parent = transform;
					mSelector.transform.MoveToLayer(transform);
				}
				return mSelector;
			}
		}

		public bool CapVisible
		{
			get { return mCapVisible; }
			set
			{
				
				mCapVisible = value;
				// Reading the material's current _Alpha lets the fade in Update continue from the
				// level the shader shows now instead of jumping.
				mCapAlpha = mGraphRendererCap.material.GetFloat("_Alpha");
			}
		}
		public bool SolidCapVisible
		{
			get { return mSolidCapVisible; }
			set
			{
				// Slaves have no solid cap renderer, so keeping the flag false stops Update from
				// touching it.
				if (IsSlave)
				{
					return;
				}
				mSolidCapVisible = value;
				mSolidCapAlpha = mGraphRendererSolidCap.material.GetFloat("_Alpha");
			}
		}
		public bool GraphVisible
		{
			get { return mGraphVisible; }
			// Also hides or shows an existing selector at once, without any fade.
			set
			{
				mGraphVisible = value;
				mGraphAlpha = mGraphRenderer.material.GetFloat("_Alpha");
				if (mSelector)
				{
					mSelector.Hide = !mGraphVisible;
				}
			}
		}

		public float Scale
		{
			// Sends the value as _Scale to every part's material and to the selector. It does not
			// call UpdateCaps, so the end caps follow a scale change only on the next Move.
			set
			{
				if (mGraphRenderer)
				{
					mGraphRenderer.material.SetFloat("_Scale", value);
				}
				if (mGraphRendererCap)
				{
					mGraphRendererCap.material.SetFloat("_Scale", value);
				}
				if (mGraphRendererSolidCap)
				{
					mGraphRendererSolidCap.material.SetFloat("_Scale", value);
				}
				if (mSelector)
				{
					mSelector.Scale = value;
				}
				mScale = value;
			}
		}
		public float Move
		{
			// Besides _Move, each child's world x scale goes to its material as _ObjectScale, so
			// the shader gets the lossy scale that holds when Move is set.
			set
			{
				if (mGraphRenderer)
				{
					mGraphRenderer.material.SetFloat("_Move", value);
					mGraphRenderer.material.SetFloat("_ObjectScale", mGraphTransform.lossyScale.x);
				}
				if (mGraphRendererCap)
				{
					mGraphRendererCap.material.SetFloat("_Move", value);
					mGraphRendererCap.material.SetFloat("_ObjectScale", mGraphTransparentCap.lossyScale.x);
				}
				if (mGraphRendererSolidCap)
				{
					mGraphRendererSolidCap.material.SetFloat("_Move", value);
					mGraphRendererSolidCap.material.SetFloat("_ObjectScale", mGraphSolidCap.lossyScale.x);

				}
				if (mSelector)
				{
					mSelector.Move = value;
				}
				// UpdateCaps reads mMove, so it is assigned before this call and the end caps
				// use the new move value.
				mMove = value;
				UpdateCaps();
			}
		}

		/// <summary>
		/// These three forward to ParentComposite, which must be assigned before any of them is
		/// called.
		/// </summary>
		public bool CheckAbleToHide()
		{
			return ParentComposite.CheckAbleToHide();
		}

		public void Showed()
		{
			ParentComposite.GraphShowed();
		}

		public void Hided()
		{
			ParentComposite.GraphHided();
		}

		/// <summary>
		/// Rebuilds the meshes from the caller's lists first, then stores copies so later edits by
		/// the caller don't change GetValue or the selector. values, prevValues, titles and
		/// emptyValues are indexed together.
		/// </summary>
		public void SetValues(List<float> values, List<float> prevValues, List<string> titles, float maxValue, List<bool> emptyValues, bool ignorePrevValues)
		{
			CreateMeshes(values, prevValues, maxValue, emptyValues, ignorePrevValues);
			mValues = new List<float>(values);
			mPrevValues = new List<float>(prevValues);
			mTitles = new List<string>(titles);
			mMaxValue = maxValue;

			// Calling Update here runs one fade step at once, on top of the frame's own Update.
			Update();
		}

		public bool SelectorExpose
		{
			get { return mSelector.Expose; }
			set
			{
				if (mSelector == null)
				{
					mSelector = (Graph3DSelector) Instantiate(SelectorPrefab);
					mSelector.transform.parent = transform;
					mSelector.transform.MoveToLayer(transform);
				}
				mSelector.Expose = value;
			}
		}

		public void SetSelectorSize(float size)
		{
			if (mSelector == null)
			{
				mSelector = (Graph3DSelector) Instantiate(SelectorPrefab);
				mSelector.transform.parent = transform;
				mSelector.transform.MoveToLayer(transform);
			}
			mSelector.Size = size;
		}
		

		/// <summary>
		/// Splits Depth between the selector column and its dot: with Depth 1 and depth 0.3, the
		/// column gets 0.7 and the dot 0.3.
		/// </summary>
		public void SetSelectorDepth(float depth)
		{
			if (mSelector == null)
			{
				mSelector = (Graph3DSelector)Instantiate(SelectorPrefab);
				mSelector.transform.parent = transform;
				mSelector.transform.MoveToLayer(transform);
			}
			mSelector.Depth = Depth - depth;
			mSelector.DotDepth = depth;
		}

		public void DisableSelectorColumn()
		{
			if (mSelector == null)
			{
				mSelector = (Graph3DSelector)Instantiate(SelectorPrefab);
				mSelector.transform.parent = transform;
				mSelector.transform.MoveToLayer(transform);
			}
			mSelector.DisableColumn();
		}

		/// <summary>
		/// Re-applies the stored main color on each call, then passes the raw value, the count, the
		/// max and the title. The index is not clamped here, so it must lie inside the values from
		/// SetValues.
		/// </summary>
		public void SelectPoint(int index)
		{
			if (mSelector == null)
			{
				mSelector = (Graph3DSelector)Instantiate(SelectorPrefab);
				mSelector.transform.parent = transform;
				mSelector.transform.MoveToLayer(transform);
			}
			mSelector.SetColor(mSelectorColor);
			mSelector.SetValue(index, mValues.Count, mValues[index], mMaxValue, mTitles[index]);
			mSelector.Hide = !mGraphVisible;
		}

		public void SetSelectorOverscale(float scale)
		{
			if (mSelector == null)
			{
				mSelector = (Graph3DSelector)Instantiate(SelectorPrefab);
				mSelector.transform.parent = transform;
				mSelector.transform.MoveToLayer(transform);
			}

			mSelector.OverscaleY = scale;
		}

		/// <summary>
		/// Calling Awake directly makes sure the child renderers exist, and its null checks make a
		/// repeat call do nothing. For a non-slave graph the end caps are colored too; they exist
		/// only after CreateMeshes, so SetValues has to come first.
		/// </summary>
		public void SetColors(Color mainColor, Color illumColor, Color capColor, string colorKey)
		{
			Awake();
			mKey = colorKey;

            mSelectorColor = mainColor;
            mGraphRenderer.material.SetColor("_Color", mainColor);
			mGraphRendererCap.material.SetColor("_Color", capColor);
			if (!IsSlave)
			{
				mGraphRendererSolidCap.material.SetColor("_Color", capColor);
				mLeftCap.GetComponent<Renderer>().material.SetColor("_Color", capColor);
				mRightCap.GetComponent<Renderer>().material.SetColor("_Color", capColor);
			}
			
			// A selector created here gets the main color right away; an existing one keeps its
			// color until SelectPoint sets it again.
			if (mSelector == null)
			{
				mSelector = (Graph3DSelector)Instantiate(SelectorPrefab);
				mSelector.transform.parent = transform;
				mSelector.transform.MoveToLayer(transform);
			    mSelector.SetColor(mSelectorColor);
            }
		}

		/// <summary>
		/// Places and sizes the end caps from the interpolated value at two fractional sample
		/// positions derived from mMove and mScale, using the data stored by SetValues.
		/// </summary>
		private void UpdateCaps()
		{
			if (IsSlave || mScale == 0)
			{
				return;
			}

			Vector3 leftPosition = new Vector3(0.0f, 0.0f, Depth * 0.5f);
			Vector3 rightPosition = new Vector3(1.0f, 0.0f, Depth * 0.5f);
			Vector3 leftScale = new Vector3(Depth, 0.0f, 1.0f);
			Vector3 rightScale = new Vector3(Depth, 0.0f, 1.0f);

			// With n values, aboveSide is (1 - mMove) / mScale * (n - 1) and belowSide is -mMove /
			// mScale * (n - 1). For n = 11, scale 2 and move -0.5, aboveSide is 7.5 and belowSide
			// is 2.5.
			float aboveSide = ((1.0f/mScale)-(mMove/mScale))*(mValues.Count-1);
			float belowSide = aboveSide - (1.0f/mScale)*(mValues.Count - 1);

			// The floor and ceiling, clamped to valid indices, bracket each position; beyond
			// either end of the data both clamp to the same end sample.
			int iBelowSide = Mathf.Clamp(Mathf.FloorToInt(belowSide), 0, mValues.Count - 1);
			int iBelowSide2 = Mathf.Clamp(Mathf.CeilToInt(belowSide), 0, mValues.Count - 1);

			int iAboveSide = Mathf.Clamp(Mathf.FloorToInt(aboveSide), 0, mValues.Count - 1);
			int iAboveSide2 = Mathf.Clamp(Mathf.CeilToInt(aboveSide), 0, mValues.Count - 1);


			// The Lerp weight is ceiling minus position, so at 2.5 the value is halfway between
			// samples 2 and 3, and an integer position gives that sample exactly.
			float belowSideValue =
				Mathf.Lerp(mValues[iBelowSide2], mValues[iBelowSide], iBelowSide2 - (belowSide));
			float aboveSideValue = Mathf.Lerp(mValues[iAboveSide2], mValues[iAboveSide], iAboveSide2 - (aboveSide));

			
			float belowSideValueNorm = mMaxValue == 0 ? 0 : belowSideValue/mMaxValue;
			float aboveSideValueNorm = mMaxValue == 0 ? 0 : aboveSideValue/mMaxValue;

			// Heights are normalized to 0 to 1, and each cap is centred at half its height,
			// spanning Depth in z at x 0 and x 1.
			leftPosition.y = belowSideValueNorm * 0.5f;
			rightPosition.y = aboveSideValueNorm * 0.5f;

			leftScale.y = belowSideValueNorm;
			rightScale.y = aboveSideValueNorm;

			mLeftCap.localPosition = leftPosition;
			mRightCap.localPosition = rightPosition;

			mLeftCap.localScale = leftScale;
			mRightCap.localScale = rightScale;
		}

		/// <summary>
		/// Creates each of the three child objects, with a renderer and a filter, only where it is
		/// missing, so SetColors can call it again. The ribbon uses GraphMaterial and both caps use
		/// CapMaterial; slaves skip the solid cap.
		/// </summary>
		private void Awake()
		{
			if (mGraphTransform == null)
			{
				GameObject newGameObject = new GameObject("MainGraph");
				mGraphRenderer = newGameObject.AddComponent<MeshRenderer>();
				mGraphRenderer.material = GraphMaterial;
				mGraphMeshFilter = (MeshFilter) newGameObject.AddComponent(typeof (MeshFilter));
				mGraphTransform = newGameObject.transform;
				mGraphTransform.parent = transform;
				mGraphTransform.MoveToLayer(transform);
			}


			if (mGraphTransparentCap == null)
			{
				GameObject newGameObject = new GameObject("TransparentCap");
				mGraphRendererCap = newGameObject.AddComponent<MeshRenderer>();
				mGraphRendererCap.material = CapMaterial;
				mGraphMeshFilterCap = (MeshFilter) newGameObject.AddComponent(typeof (MeshFilter));
				mGraphTransparentCap = newGameObject.transform;
				mGraphTransparentCap.parent = transform;
				mGraphTransparentCap.MoveToLayer(transform);
			}

			if (mGraphSolidCap == null && !IsSlave)
			{
				GameObject newGameObject = new GameObject("SolidCap");
				mGraphRendererSolidCap = newGameObject.AddComponent<MeshRenderer>();
				mGraphRendererSolidCap.material = CapMaterial;
				mGraphMeshFilterSolidCap = (MeshFilter) newGameObject.AddComponent(typeof (MeshFilter));
				mGraphSolidCap = newGameObject.transform;
				mGraphSolidCap.parent = transform;
				mGraphSolidCap.MoveToLayer(transform);
			}
		}

		/// <summary>
		/// Moves each alpha toward its target by VisibleSpeed per second, so a speed of 2 fades
		/// fully in about half a second. Each alpha is clamped to exactly 0 or 1 so its branch
		/// stops once done. A renderer is switched on when a fade-in runs and off when its alpha
		/// reaches 0.
		/// </summary>
		private void Update()
		{
			if (mSolidCapVisible && mSolidCapAlpha != 1.0f)
			{
				mSolidCapAlpha = mSolidCapAlpha + Time.deltaTime*VisibleSpeed;
				mSolidCapAlpha = Mathf.Min(1.0f, mSolidCapAlpha);
				mGraphRendererSolidCap.material.SetFloat("_Alpha", mSolidCapAlpha);

				// The end caps are faded by writing the solid cap's material color with its alpha
				// multiplied by the fade level; they must already exist from CreateMeshes.
				Color color = mGraphRendererSolidCap.material.color;
				color.a *= mSolidCapAlpha;
				mLeftCap.GetComponent<Renderer>().material.SetColor("_Color", color);
				mRightCap.GetComponent<Renderer>().material.SetColor("_Color", color);

				if (!mGraphRendererSolidCap.enabled)
				{
					mGraphRendererSolidCap.enabled = true;
					mLeftCap.GetComponent<Renderer>().enabled = true;
					mRightCap.GetComponent<Renderer>().enabled = true;
				}
			}
			else if (!mSolidCapVisible && mSolidCapAlpha != 0.0f)
			{
				mSolidCapAlpha = mSolidCapAlpha - Time.deltaTime*VisibleSpeed;
				mSolidCapAlpha = Mathf.Max(0.0f, mSolidCapAlpha);
				mGraphRendererSolidCap.material.SetFloat("_Alpha", mSolidCapAlpha);

				Color color = mGraphRendererSolidCap.material.color;
				color.a *= mSolidCapAlpha;
				mLeftCap.GetComponent<Renderer>().material.SetColor("_Color", color);
				mRightCap.GetComponent<Renderer>().material.SetColor("_Color", color);

				if (mSolidCapAlpha == 0.0f)
				{
					mGraphRendererSolidCap.enabled = false;
					mLeftCap.GetComponent<Renderer>().enabled = false;
					mRightCap.GetComponent<Renderer>().enabled = false;
				}
			}


			if (mCapVisible && mCapAlpha != 1.0f)
			{
				mCapAlpha = mCapAlpha + Time.deltaTime*VisibleSpeed;
				mCapAlpha = Mathf.Min(1.0f, mCapAlpha);
				mGraphRendererCap.material.SetFloat("_Alpha", mCapAlpha);
				if (!mGraphRendererCap.enabled)
				{
					mGraphRendererCap.enabled = true;
				}
			}
			else if (!mCapVisible && mCapAlpha != 0.0f)
			{
				mCapAlpha = mCapAlpha - Time.deltaTime*VisibleSpeed;
				mCapAlpha = Mathf.Max(0.0f, mCapAlpha);
				mGraphRendererCap.material.SetFloat("_Alpha", mCapAlpha);
				if (mCapAlpha == 0.0f)
				{
					mGraphRendererCap.enabled = false;
				}
			}

			if (mGraphVisible && mGraphAlpha != 1.0f)
			{
				mGraphAlpha = mGraphAlpha + Time.deltaTime*VisibleSpeed;
				mGraphAlpha = Mathf.Min(1.0f, mGraphAlpha);
				mGraphRenderer.material.SetFloat("_Alpha", mGraphAlpha);
				if (!mGraphRenderer.enabled)
				{
					mGraphRenderer.enabled = true;
				}
			}
			else if (!mGraphVisible && mGraphAlpha != 0.0f)
			{
                mGraphAlpha = mGraphAlpha - Time.deltaTime*VisibleSpeed;
                mGraphAlpha = Mathf.Max(0.0f, mGraphAlpha);
                mGraphRenderer.material.SetFloat("_Alpha", mGraphAlpha);
                if (mGraphAlpha == 0.0f)
                {
                    mGraphRenderer.enabled = false;
                }
            }
		}

		/// <summary>
		/// Builds three meshes from scratch, with x = index / (n - 1) across 0 to 1 and y = value /
		/// maxValue. Each adjacent pair of values adds a 12-vertex ribbon segment (20 for the last,
		/// which also closes both ends) and a four-vertex band on the transparent cap. For
		/// non-slaves it also adds a four-vertex band on the solid cap.
		/// </summary>
		private void CreateMeshes(List<float> values, List<float> prevValues, float maxValue, List<bool> emptyValues, bool ignorePrevValues)
		{
			// Destroying the previous meshes before assigning new ones keeps repeated SetValues
			// calls from leaving old Mesh objects behind.
			if (!IsSlave && mGraphMeshFilterSolidCap.mesh != null)
			{
				Destroy(mGraphMeshFilterSolidCap.mesh);
			}
			if (mGraphMeshFilterCap.mesh != null)
			{
				Destroy(mGraphMeshFilterCap.mesh);
			}
			if (mGraphMeshFilter.mesh != null)
			{
				Destroy(mGraphMeshFilter.mesh);
			}

			Mesh newMesh = new Mesh();
			Mesh newMeshCap = new Mesh();
			Mesh newMeshSolidCap = new Mesh();

			List<Vector3> vertices = new List<Vector3>();
			List<Vector3> verticesCap = new List<Vector3>();
			List<Vector3> verticesSolidCap = new List<Vector3>();

			List<int> triangles = new List<int>();
			List<int> trianglesCap = new List<int>();
			List<int> trianglesSolidCap = new List<int>();

			for (int i = 0; i < values.Count - 1; i++)
			{
				// A zero maxValue gives zero heights, as in UpdateCaps. At least two values are
				// needed for any quad, and emptyValues must be as
				// long as values.
				float y1 = maxValue == 0 ? 0 : values[i]/maxValue;
				float y2 = maxValue == 0 ? 0 : values[i + 1]/maxValue;

				float yOld1 = ignorePrevValues || maxValue == 0 ? 0.0f : prevValues[i]/maxValue;
				float yOld2 = ignorePrevValues || maxValue == 0 ? 0.0f : prevValues[i + 1]/maxValue;


                // With five values, segment 2 runs from x 0.5 to 0.75.
                float x1 = (float) i/((float) values.Count - 1);
				float x2 = (float) (i + 1)/((float) values.Count - 1);

				// An empty sample pulls its end of the segment to 1% of the way from the other end
				// and drops it to zero height, so 0.25 to 0.5 becomes 0.25 to 0.2525. The right
				// end is handled first, so when both ends are empty the left end moves toward the
				// already shrunk right end.
				if (emptyValues[i + 1])
				{
					x2 = Mathf.Lerp(x1, x2, 0.01f);
					y2 = 0.0f;
					yOld2 = 0.0f;
				}

				if (emptyValues[i])
				{
					x1 = Mathf.Lerp(x2, x1, 0.01f);
					y1 = 0.0f;
					yOld1 = 0.0f;
				}

				// A floor of Width keeps the ribbon's lower edge, y - Width, at or above zero, and
				// values above maxValue are cut to height 1; the previous-value heights are not
				// clamped.
				y1 = Mathf.Clamp(y1, Width, 1.0f);
				y2 = Mathf.Clamp(y2, Width, 1.0f);

				var currentGraphTriangles = new List<Vector3>();
				var currentGraphIndices = new List<int>();

				// Adding i back gives the index of the first vertex this segment adds: at i = 1
				// with 12 vertices present, the offset is 11 and the first index is 12. Each face
				// then advances the offset by 4.
				int indexOffset = Mathf.Max(0, vertices.Count - i);
				//Графическая часть
				//Top
				currentGraphTriangles.Add(new Vector3(x1, y1, Depth));
				currentGraphTriangles.Add(new Vector3(x1, y1, 0.0f));
				currentGraphTriangles.Add(new Vector3(x2, y2, 0.0f));
				currentGraphTriangles.Add(new Vector3(x2, y2, Depth));

				// Index order sets which way each quad faces; the top face and the right end face
				// list their corners in the reverse order of the other faces.
				currentGraphIndices.AddRange(new List<int>
				{
					i + indexOffset, i + 3 + indexOffset, i + 2 + indexOffset, i + 2 + indexOffset, i + 1 + indexOffset, i + indexOffset
				});

				indexOffset += 4;

				//Top-right
				currentGraphTriangles.Add(new Vector3(x1, y1 - Width, 0.0f));
				currentGraphTriangles.Add(new Vector3(x1, y1, 0.0f));
				currentGraphTriangles.Add(new Vector3(x2, y2, 0.0f));
				currentGraphTriangles.Add(new Vector3(x2, y2 - Width, 0.0f));
				currentGraphIndices.AddRange(new List<int>
				{
					i + indexOffset, i + 1 + indexOffset, i + 2 + indexOffset, i + 2 + indexOffset, i + 3 + indexOffset, i + indexOffset
				});
				indexOffset += 4;

				//Bot-right
				currentGraphTriangles.Add(new Vector3(x1, y1 - Width, Depth));
				currentGraphTriangles.Add(new Vector3(x1, y1 - Width, 0.0f));
				currentGraphTriangles.Add(new Vector3(x2, y2 - Width, 0.0f));
				currentGraphTriangles.Add(new Vector3(x2, y2 - Width, Depth));
				currentGraphIndices.AddRange(new List<int>
				{
					i + indexOffset, i + 1 + indexOffset, i + 2 + indexOffset, i + 2 + indexOffset, i + 3 + indexOffset, i + indexOffset
				});

				// The last segment also closes the ribbon at x 0 at the first value's height and
				// at its right end at the last value's height.
				if (i == values.Count - 2)
				{
					float y11 = maxValue == 0 ? 0 : values[0] / maxValue;
					float y22 = maxValue == 0 ? 0 : values[i + 1] / maxValue;

					y11 = Mathf.Clamp(y11, Width, 1.0f);
					y22 = Mathf.Clamp(y22, Width, 1.0f);

                    indexOffset += 4;

					//Левая грань
					currentGraphTriangles.Add(new Vector3(0.0f, y11, Depth));
					currentGraphTriangles.Add(new Vector3(0.0f, y11, 0.0f));
					currentGraphTriangles.Add(new Vector3(0.0f, y11 - Width, 0.0f));
					currentGraphTriangles.Add(new Vector3(0.0f, y11 - Width, Depth));
					currentGraphIndices.AddRange(new List<int>
					{
						i + indexOffset, i + 1 + indexOffset, i + 2 + indexOffset, i + 2 + indexOffset, i + 3 + indexOffset, i + indexOffset
					});

					indexOffset += 4;

					//Правая грань
					currentGraphTriangles.Add(new Vector3(x2, y22, Depth));
					currentGraphTriangles.Add(new Vector3(x2, y22, 0.0f));
					currentGraphTriangles.Add(new Vector3(x2, y22 - Width, 0.0f));
					currentGraphTriangles.Add(new Vector3(x2, y22 - Width, Depth));
					currentGraphIndices.AddRange(new List<int>
					{
						i + indexOffset, i + 3 + indexOffset, i + 2 + indexOffset, i + 2 + indexOffset, i + 1 + indexOffset, i + indexOffset
					});
				}

				vertices.AddRange(currentGraphTriangles);
				triangles.AddRange(currentGraphIndices);
				//Графическая часть конец

				//Тень
				var currentShadowTriangles = new List<Vector3>();
				var currentShadowIndices = new List<int>();

				// Same offset scheme with four vertices per segment, so segment i starts at index
				// 4i.
				int indexOffsetShadow = Mathf.Max(0, verticesCap.Count - i);

				//Бока края тени. Левый
				currentShadowTriangles.Add(new Vector3(x1, y1 - Width, CapDepth));
				currentShadowTriangles.Add(new Vector3(x1, yOld1, CapDepth * (IsSlave ? 0.6f : 1.0f)));
				currentShadowTriangles.Add(new Vector3(x2, yOld2, CapDepth * (IsSlave ? 0.6f : 1.0f)));
				currentShadowTriangles.Add(new Vector3(x2, y2 - Width, CapDepth));

				currentShadowIndices.AddRange(new List<int>
				{
					i + indexOffsetShadow, i + 3 + indexOffsetShadow, i + 2 + indexOffsetShadow, i + 2 + indexOffsetShadow, i + 1 + indexOffsetShadow, i + indexOffsetShadow
				});

				verticesCap.AddRange(currentShadowTriangles);
				trianglesCap.AddRange(currentShadowIndices);

				if (!IsSlave)
				{
					var currentSolidShadowTriangles = new List<Vector3>();
					var currentSolidShadowIndices = new List<int>();

					int indexOffsetSolidShadow = Mathf.Max(0, verticesSolidCap.Count - i);

					//Бока края тени. Левый
					currentSolidShadowTriangles.Add(new Vector3(x1, y1 - Width, 0.0f));
					currentSolidShadowTriangles.Add(new Vector3(x1, yOld1, 0.0f));
					currentSolidShadowTriangles.Add(new Vector3(x2, yOld2, 0.0f));
					currentSolidShadowTriangles.Add(new Vector3(x2, y2 - Width, 0.0f));

					currentSolidShadowIndices.AddRange(new List<int>
					{
						i + indexOffsetSolidShadow, i + 3 + indexOffsetSolidShadow, i + 2 + indexOffsetSolidShadow, i + 2 + indexOffsetSolidShadow, i + 1 + indexOffsetSolidShadow, i + indexOffsetSolidShadow
					});

					verticesSolidCap.AddRange(currentSolidShadowTriangles);
					trianglesSolidCap.AddRange(currentSolidShadowIndices);
				}
			}

            newMesh.vertices = vertices.ToArray();
			newMesh.triangles = triangles.ToArray();

			newMesh.RecalculateNormals();
			newMesh.RecalculateBounds();

			mGraphMeshFilter.mesh = newMesh;

			newMeshCap.vertices = verticesCap.ToArray();
			newMeshCap.triangles = trianglesCap.ToArray();

			newMeshCap.RecalculateNormals();
			newMeshCap.RecalculateBounds();

			mGraphMeshFilterCap.mesh = newMeshCap;

			if (!IsSlave)
			{
				newMeshSolidCap.vertices = verticesSolidCap.ToArray();
				newMeshSolidCap.triangles = trianglesSolidCap.ToArray();

				newMeshSolidCap.RecalculateNormals();
				newMeshSolidCap.RecalculateBounds();

				mGraphMeshFilterSolidCap.mesh = newMeshSolidCap;

				if (mLeftCap == null)
				{
					// Each end cap is a plane primitive whose render queue is raised by 200 so it
					// draws later. Zero scale keeps it invisible until UpdateCaps sizes it.
					GameObject leftCap = GameObject.CreatePrimitive(PrimitiveType.Plane);
					leftCap.SetParent(transform, true);
					leftCap.name = "left_cap";
					leftCap.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/Transparent Colored Texture");
					leftCap.GetComponent<Renderer>().material.renderQueue += 200;
					mLeftCap = leftCap.transform;
					mLeftCap.localRotation = Quaternion.AngleAxis(90, Vector3.up);
					mLeftCap.localScale = Vector3.zero;
				}

				if (mRightCap == null)
				{
					GameObject rightCap = GameObject.CreatePrimitive(PrimitiveType.Plane);
					rightCap.SetParent(transform, true);
					rightCap.name = "right_cap";
					rightCap.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/Transparent Colored Texture");
					rightCap.GetComponent<Renderer>().material.renderQueue += 200;
					mRightCap = rightCap.transform;
					mRightCap.localRotation = Quaternion.AngleAxis(-90, Vector3.up);
					mRightCap.localScale = Vector3.zero;
				}
			}
		}
	}
}
