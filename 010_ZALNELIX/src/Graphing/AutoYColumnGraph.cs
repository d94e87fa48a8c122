/*
 * Draws a bar chart as Unity child objects: SetValues divides each entry of Values by maxValue,
 * creates one NineUI image per nonzero result under a generated "root" child, and gives every bar
 * the one material taken from this object's Renderer. That material carries the colour, gradient
 * keyword, aspect ratio and a clip rectangle built from the parent's world position and lossy
 * scale, which Update refreshes each frame. RepaintValues moves and resizes the existing bars, and
 * falls back to a full SetValues rebuild when there are none or a nonzero entry has no bar. Values
 * must be assigned before SetValues, and Scale, Move and Update need the root it creates.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace Graphing
{
    public class AutoYColumnGraph : MonoBehaviour
    {
        /// <summary>
        /// Multiplies both the horizontal scale and the x offset of every bar, so values below 1
        /// leave gaps between neighbouring slots.
        /// </summary>
        public float WidthScale = 1f;
        /// <summary>
        /// Size handed to NineUI.CreateImage for each bar; the bar's final proportions then come
        /// from its localScale.
        /// </summary>
        private const int columnSizeX = 100;
        private const int columnRealSizeY = 400;
        private const float shrinkCoef = 0.0000031f;

        /// <summary>
        /// Holds the last value built by the Rect getter, which rebuilds it on every read.
        /// </summary>
        private Vector4 rect = Vector4.zero;
        private Material mMaterial;
        /// <summary>
        /// Bars keyed by their index in Values; zero entries get no bar, so the keys can have gaps.
        /// </summary>
        private Dictionary<int, GameObject> mColumns;
        private List<float> mValues;
        private List<string> mTitles;
        private List<bool> mEmptyValues;
        private Vector2 mSize;
        private string mKey;
        private Transform mRoot;
        private GraphType type;

        /// <summary>
        /// World-space lower-left corner of the root's parent, refreshed by SetValues,
        /// UpdateAspectRatio and Update.
        /// </summary>
        private Vector3 minPos;

        /// <summary>
        /// Upper-right corner: the parent's position plus its lossy scale.
        /// </summary>
        private Vector3 maxPos;

        /// <summary>
        /// Horizontal slot size as a fraction of the root, set by SetValues and reused unchanged by
        /// RepaintValues.
        /// </summary>
        private float width;

        public string Skin { get; set; }

        public List<float> Values
        {
            get { return mValues; }
            set { mValues = value; }
        }

        public List<bool> EmptyValues
        {
            get { return mEmptyValues; }
            set { mEmptyValues = value; }
        }

        public List<string> Titles
        {
            get { return mTitles; }
            set { mTitles = value; }
        }

        /// <summary>
        /// Stretches only the root's x axis and needs SetValues to have created mRoot.
        /// </summary>
        public float Scale
        {
            set
            {

                var newScale = mRoot.localScale;
                newScale.x = value;

                mRoot.localScale = newScale;
            }
        }

        /// <summary>
        /// Shifts only the root's local x and needs SetValues to have created mRoot.
        /// </summary>
        public float Move
        {
            set
            {

                var newPos = mRoot.localPosition;
                newPos.x = value;

                mRoot.localPosition = newPos;
            }
        }

        /// <summary>
        /// Replaces every shader keyword on the shared material with this one, so one gradient mode
        /// is active at a time.
        /// </summary>
        public string GradientMode
        {
            set
            {
                GetMaterial();
                mMaterial.shaderKeywords = new[] { value };
            }
        }

        /// <summary>
        /// Clamps the index into range and reports negative entries as 0. Example: with Values {3,
        /// -2}, index 7 clamps to 1 and the -2 is returned as 0.
        /// </summary>
        public float GetValue(int index)
        {
            if (mValues != null)
            {
                var validIndex = Mathf.Clamp(index, 0, mValues.Count - 1);
                return Mathf.Max(0, mValues[validIndex]);
            }

            return 0;
        }

        /// <summary>
        /// With no EmptyValues list, every index counts as empty.
        /// </summary>
        public bool GetIsEmptyValue(int index)
        {
            if (mEmptyValues != null)
            {
                var validIndex = Mathf.Clamp(index, 0, mTitles.Count - 1);
                return mEmptyValues[validIndex];
            }

            return true;
        }

        /// <summary>
        /// Same clamping as GetValue, but the signed entry is returned unchanged.
        /// </summary>
        public float GetSummatedValue(int index)
        {
            if (mValues != null)
            {
                var validIndex = Mathf.Clamp(index, 0, mValues.Count - 1);
                return mValues[validIndex];
            }

            return 0;
        }

        /// <summary>
        /// Both indices are inclusive, so from 1 to 3 takes three entries; LINQ Max throws when the
        /// range holds none.
        /// </summary>
        public float GetMaxAbsValue(int fromIndex, int toIndex)
        {
            return mValues.Skip(fromIndex).Take(toIndex - fromIndex + 1).Max(v => Mathf.Abs(v));
        }
        /// <summary>
        /// Out-of-range indices clamp to the first or last title; "NULL" comes back when no list is
        /// set.
        /// </summary>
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
        /// Does not fetch the material itself, so SetValues, GradientMode or UpdateAspectRatio must
        /// have run first.
        /// </summary>
        public Color MainColor
        {
            get { return mMaterial.GetColor("_Color"); }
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

        /// <summary>
        /// Sends width over height of the lossy scale, e.g. scale (4, 2) gives 2; it is skipped
        /// when the height is 0 or before the root exists.
        /// </summary>
        public void UpdateAspectRatio()
        {
            if (transform.lossyScale.y != 0 && mRoot != null)
            {
                GetMaterial();
                mMaterial.SetFloat("_AspectRatio", transform.lossyScale.x / transform.lossyScale.y);

                // обновляем координаты левого нижнего и правого верхнего углов
                this.minPos = mRoot.parent.position;
                this.maxPos = mRoot.parent.position + mRoot.parent.lossyScale;

                // задаем прямоугольник в шейдере
                mMaterial.SetVector("_Rect", Rect);
            }
        }

        /// <summary>
        /// Runs every frame so the clip rectangle follows the panel when it moves or scales; it
        /// waits for SetValues to build the root.
        /// </summary>
        void Update()
        {
            if (mRoot == null) return;
            // обновляем координаты левого нижнего и правого верхнего углов
            this.minPos = mRoot.parent.position;
            this.maxPos = mRoot.parent.position + mRoot.parent.lossyScale;

            // задаем прямоугольник в шейдере
            mMaterial.SetVector("_Rect", Rect);
        }

        /// <summary>
        /// Stores the key later returned by Key and takes the shared bar colour from topColor.
        /// </summary>
        public void SetColors(Color topColor, Color downColor, Color lineColor, string colorKey)
        {
            mKey = colorKey;
            mMaterial.SetColor("_Color", topColor);
        }

        /// <summary>
        /// Holds the x range plus two negated y bounds split at the panel's vertical midpoint. With
        /// minPos.y 0 and maxPos.y 2 the midpoint is 1: a positive graph gives y -2 and w -1, a
        /// negative one gives y -1 and w 0.
        /// </summary>
        public Vector4 Rect
        {
            get
            {
                if (type == GraphType.Positive)
                {
                    rect = new Vector4
                    {
                        x = minPos.x,
                        y = -maxPos.y,
                        z = maxPos.x,
                        w = -((maxPos.y - minPos.y) / 2 + minPos.y)
                    };
                }
                else
                {
                    rect = new Vector4
                    {
                        x = minPos.x,
                        y = -((maxPos.y - minPos.y) / 2 + minPos.y),
                        z = maxPos.x,
                        w = -minPos.y
                    };
                }
                return rect;
            }
        }

        private enum GraphType
        {
            Positive,
            Negative
        }

        /// <summary>
        /// A maxValue of 0 returns before any bar is touched, leaving earlier bars in place. The
        /// graph counts as Positive when any entry exceeds 0.
        /// </summary>
        public void SetValues(float minValue, float maxValue)
        {
            GetMaterial();
            if (maxValue == 0)
            {
                return;
            }

            type = mValues.Max() > 0 ? GraphType.Positive : GraphType.Negative;

            // чистим столбцы
            if (mColumns == null)
            {
                // The first call creates the root child and the dictionary; later calls reuse
                // both.
                mColumns = new Dictionary<int, GameObject>();
                var rootObject = new GameObject("root");
                rootObject.SetParent(gameObject, true);
                mRoot = rootObject.transform;
            }
            else
            {
                // Old bars are destroyed and the dictionary is emptied so the Add below meets no
                // existing keys.
                mColumns.Values.ForEach(x => { Destroy(x); });
                mColumns.Clear();
            }

            // The corners are recomputed here so the Rect sent below matches the current layout
            // before Update runs.
            minPos = mRoot.parent.position;
            maxPos = mRoot.parent.position + mRoot.parent.lossyScale;

            try
            {
                // Float division, so with 5 values the width is 0.25 and bar centres sit at 0.125,
                // 0.375 and so on; the control scales the root by (n-1)/n to fit them. A single
                // value takes the whole width.
                width = 1f / Mathf.Max(1, mValues.Count - 1);
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("Количество пришедших значений не может равняться 1: " + e);
            }

            // задаем прямоугольник в шейдере
            mMaterial.SetVector("_Rect", Rect);

            for (var i = 0; i < mValues.Count; i++)
            {
                // Example: maxValue 10 and an entry of 5 give 0.5; exact zeros get no bar.
                var value = mValues[i] / maxValue;
                if (value == 0)
                {
                    continue;
                }
                var posX = width * (i + 0.5f);

                // Создаем столбец
                var root = mRoot.gameObject;

                var size = new IntSize(columnSizeX, columnRealSizeY);
                var column = NineUI.CreateImage(size, Skin, Vector3.zero, false, root);
                // The height scale stays at 0.00124 for any |value| up to 1 and grows only beyond
                // it, so in range the value shows through position rather than height.
                column.transform.localScale = new Vector3(width * WidthScale * 0.01f, 0.00124f * (
                                                                                             (Mathf.Abs(value) > 1) ? Mathf.Abs(value) : 1));
                if (value < 0)
                {
                    // Both branches set y to 0.5 + value/2, so 0.5 gives 0.75 and -0.5 gives 0.25.
                    // The sign flips the x offset: with width 0.25 at index 1, a positive bar sits
                    // at 0.25, while a negative one sits at 0.5 and is turned 180 degrees.
                    column.transform.localPosition = new Vector2(posX - width * WidthScale * 0.5f * Mathf.Sign(value), 0.5f + value * 0.5f);
                    column.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                }
                else
                {
                    column.transform.localPosition = new Vector2(posX - width * WidthScale * 0.5f * Mathf.Sign(value), 0.5f + value * 0.5f);
                }
                // The first bar's texture is copied into the shared material once, and every bar
                // then gets that material so the clip rectangle and colour apply to all of them.
                if (mMaterial.GetTexture("_MainTex") == null)
                {
                    mMaterial.SetTexture("_MainTex", column.GetComponent<Renderer>().sharedMaterial.GetTexture("_MainTex"));
                }
                column.GetComponent<Renderer>().sharedMaterial = mMaterial;
                Destroy(column.GetComponent<Collider>());

                mColumns.Add(i, column.gameObject);
            }
        }

        /// <summary>
        /// Reuses width and graph type from the last SetValues and updates only the bars for
        /// nonzero entries.
        /// </summary>
        public void RepaintValues(float minValue, float maxValue)
        {
            if (mColumns == null || mColumns.Count == 0)
            {
                SetValues(minValue, maxValue);
            }
            else
            {
                for (var i = 0; i < mValues.Count; i++)
                {
                    var value = mValues[i] / maxValue;
                    if (value == 0)
                    {
                        continue;
                    }
                    // A nonzero entry without a bar (it was zero at the last build) forces a full
                    // rebuild.
                    if (!mColumns.ContainsKey(i))
                    {
                        SetValues(minValue, maxValue);
                        return;
                    }
                    var posX = width * (i + 0.5f);

                    mColumns[i].transform.localScale = new Vector3(width * WidthScale * 0.01f, 0.00124f * (
                                                                                        (Mathf.Abs(value) > 1) ? Mathf.Abs(value) : 1));
                    if (value < 0)
                    {
                        mColumns[i].transform.localPosition = new Vector2(posX - width * WidthScale * 0.5f * Mathf.Sign(value), 0.5f + value * 0.5f);
                        mColumns[i].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                    }
                    else
                    {
                        mColumns[i].transform.localPosition = new Vector2(posX - width * WidthScale * 0.5f * Mathf.Sign(value), 0.5f + value * 0.5f);
                        // Resets the rotation so a bar that was negative before stands upright
                        // again.
                        mColumns[i].transform.localRotation = Quaternion.identity;
                    }
                }
            }

        }

        /// <summary>
        /// Renderer.material hands back a per-renderer instance; caching it keeps all bars on that
        /// single instance.
        /// </summary>
        private void GetMaterial()
        {
            if (mMaterial == null)
            {
                mMaterial = this.GetComponent<Renderer>().material;
            }
        }
    }
}
