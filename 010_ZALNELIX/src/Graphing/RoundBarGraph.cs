/*
 * Builds a row of column objects from the Column prefab, one per value, as children of this
 * object. Each column's height is its value divided by a shared maximum, and its base sits at its
 * from-value divided by the same maximum. SetValues destroys the old columns, creates new ones and
 * keeps copies of its inputs; ResetScale reuses those copies to lay out the existing columns
 * again. All columns share one material instance, so the Color setter recolours the whole graph
 * with one call.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Graphing {
	public class RoundBarGraph : MonoBehaviour {

        /// <summary>
        /// The prefab of each column paritcle in the graph.
        /// </summary>
        public GameObject Column;

        // Store a reference to the shared material
        private Material mMaterial;

        /// <summary>
        /// Copies of the lists last accepted by SetValues, kept so ResetScale can repeat the layout
        /// without new input.
        /// </summary>
        private List<float> mFromValues;
        private List<float> mValues;
        private float mMaxValue;
        private List<GameObject> mColumns;
        private Color mColor;
        
	    /// <summary>
	    /// Write-only. It stores the colour and, once the shared material exists, pushes the colour
	    /// to it; every column uses that material, so all of them change at once.
	    /// </summary>
	    public Color Color {
	        set {
	            mColor = value;
                if (mMaterial != null) {
                    mMaterial.SetColor("_Color", mColor);
                }
	        }
	    }

	    /// <summary>
	    /// Needs an earlier SetValues call with at least one value, since it indexes the stored
	    /// lists and mColumns. It repeats the SetValues layout, for example after the parent's x
	    /// scale changes, but does not switch any column on or off.
	    /// </summary>
	    public void ResetScale() {
            for (int i = 0; i < mValues.Count; i++) {
                float start = mMaxValue == 0 ? 0f : mFromValues[i] / mMaxValue;
                float scale = mMaxValue == 0 ? 0f : mValues[i] / mMaxValue;

                // With 4 values, column 1 is centred at x = 1.5/4 = 0.375 with width 0.125. The z
                // offset is minus half the depth, so the column is centred on the front plane.
                Vector3 offset = new Vector3((i + 0.5f) / mValues.Count, start, -0.5f / mValues.Count * transform.parent.localScale.x * 0.5f);
                Vector3 newScale = new Vector3(0.5f / mValues.Count, scale, 0.5f / mValues.Count * transform.parent.localScale.x);

                mColumns[i].transform.localPosition = offset;
                mColumns[i].transform.localScale = newScale;
            }
        }

		public void SetValues(List<float> fromValues, List<float> values, float maxValue) {
            // If the values are the same, don't update
            if (values == mValues && maxValue == mMaxValue && fromValues == mFromValues) {
                return;
            }

            // An empty list changes nothing: the old columns and the stored values stay as they
            // were.
            if (values.Count > 0) {
                if (mColumns == null) {
                    mColumns = new List<GameObject>();
                }

                // Delete the existing columns
                while (mColumns.Count > 0) {
                    // Destroy takes effect at the end of the frame, but the list entry is removed
                    // at once so the loop can finish.
                    Destroy(mColumns[0]);
                    mColumns.RemoveAt(0);
                }

                // Create a column for each value
                for (int i = 0; i < values.Count; i++) {
                    // With a maximum of 10, a from-value of 2 and a value of 5 give start 0.2 and
                    // height 0.5. A maximum of 0 gives every column height 0, so all of them are
                    // switched off below.
                    float start = maxValue == 0 ? 0f : fromValues[i] / maxValue;
                    float scale = maxValue == 0 ? 0f : values[i] / maxValue;

                    Vector3 offset = new Vector3((i + 0.5f) / values.Count, start, -0.5f / values.Count * transform.parent.localScale.x * 0.5f);
                    Vector3 newScale = new Vector3(0.5f / values.Count, scale, 0.5f / values.Count * transform.parent.localScale.x);
                    GameObject column = ((GameObject)Instantiate(Column));

                    // Get a reference to the material from the first value
                    if (mMaterial == null) {
                        // Renderer.material gives this renderer its own material instance. That
                        // instance is then shared by every later column, including the columns of
                        // later rebuilds.
                        mMaterial = column.GetComponentInChildren<Renderer>().material;
                        mMaterial.SetColor("_Color", mColor);
                    }
                    else {
                        column.GetComponentInChildren<Renderer>().sharedMaterial = mMaterial;
                    }

                    Transform t = column.transform;
                    t.parent = transform;
                    t.MoveToLayer(transform);
                    t.localPosition = offset;
                    t.localRotation = Quaternion.identity;
                    t.localScale = newScale;

                    if (newScale.y > 0f) {
                        column.SetActive(true);
                    }
                    else {
                        column.SetActive(false);
                    }

                    mColumns.Add(column);
                }

                // The lists are copied, so later changes to the caller's lists do not affect
                // ResetScale.
                mFromValues = new List<float>(fromValues);
                mValues = new List<float>(values);
                mMaxValue = maxValue;
            }
        }

        private void GetMaterial() {
            if (mMaterial == null) {
                mMaterial = Column.GetComponentInChildren<Renderer>().material;
            }
        }
    }
}
