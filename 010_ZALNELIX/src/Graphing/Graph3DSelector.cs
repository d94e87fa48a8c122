/*
 * Places one selector marker on a 3D graph and lets the user drag it along x. The marker sits at x
 * = index/(count-1)*scale + move, y = value/maxValue and z = Depth. It has an exposed and a
 * collapsed look, which cross-fade through mExposeAlpha, and both fade out through mHideAlpha when
 * Hide is set or the marker leaves the 0..1 x range. SetControl and Init must run before SetValue
 * or any drag, because both paths use mControl and the mark defaults that Init records. Drags are
 * reported to the Graph3DComposite as they happen, and the release asks it to select by x
 * position.
 */
using System.Linq;
using UnityEngine;

namespace Graphing
{
    public class Graph3DSelector : MonoBehaviour
    {
        public Transform ExposedRoot, CollapsedRoot;
        public Transform ExposedColumn;
        public Transform ExposedDot;
        public TextMesh ExposedText;
        public Transform ExposedMark;
        public Transform CollapsedColumn;
        public Transform CollapsedDot;
        public TextMesh CollapsedText;
        public Transform CollapsedMark;

        /// <summary>
        /// Multiplies the value given to Size. The product mSize is the marker's world size.
        /// </summary>
        public float CorrectionSize;
        public MeshRenderer[] ColorizedRenderers;

        public bool Hide;
        public float HideSpeed;
        /// <summary>
        /// Set by Update when local x falls outside roughly 0..1. It fades the marker like Hide
        /// does.
        /// </summary>
        private bool mOutOfRangeHide;
        public bool Expose;
        public float ExposeSpeed;
        public float DotDepth;

        private float mExposeAlpha;
        private float mHideAlpha;
        private float mElapsedExposeTime;
        private float mElapsedHideTime;
        private float mSize;
        private float mMove;
        private int mCount;
        /// <summary>
        /// -1 until SetValue supplies a real index.
        /// </summary>
        private int mIndex = -1;
        private float mValue;
        private float mMaxValue;
        private float mScale = 1;

        private MeshRenderer[] mExposedRenderers;
        private MeshRenderer mExposedColumnRenderer;
        private MeshRenderer[] mCollapsedRenderers;

        private Vector3 mMarkDefaultPosition;
        private Vector3 mMarkDefaultScale;

        private Graph3DComposite mControl;

        public float Depth = 1f;
        public float OverscaleY = 1f;

        /// <summary>
        /// The collapsed column and dot are a third as deep as the exposed ones.
        /// </summary>
        private float CollapsedDepth
        {
            get { return Depth / 3f; }
        }

        private float CollapsedDotDepth
        {
            get { return DotDepth / 3f; }
        }

        public float CurrentValue
        {
            get { return mValue; }
        }

        public void DisableColumn()
        {
            ExposedColumn.gameObject.SetActive(false);
        }

        public Color Color
        {
            set
            {
                foreach (var rend in ColorizedRenderers)
                {
                    rend.material.color = value;
                }
            }
        }

        public float Size
        {
            set
            {
                mSize = CorrectionSize * value;
            }
        }

        public float Move
        {
            set
            {
                mMove = value;
                Vector3 pos = transform.localPosition;
                // Same x formula as in SetValue. Example: index 2 of 5 with scale 1 and move 0
                // gives 2/4 = 0.5.
                pos.x = mIndex / (mCount - 1f) * mScale + mMove;
                transform.localPosition = pos;
                // mSize divided by the parent's x scale is the marker's local width, so this is
                // how far x plus six of those widths passes 1. Example: x 0.9 and width 0.05 give
                // 0.2. When that is positive, the mark is shifted left by it in parent-scaled
                // units.
                float graphStart = pos.x - 1 + mSize / transform.parent.lossyScale.x * 6;
                graphStart = Mathf.Max(0, graphStart);
                Vector3 markPos = ExposedMark.transform.localPosition;
                markPos.x = -graphStart * transform.parent.lossyScale.x;
                ExposedMark.transform.localPosition = markPos;
            }
        }

        public float Scale
        {
            set
            {
                mScale = value;
                Vector3 pos = transform.localPosition;
                pos.x = mIndex / (mCount - 1f) * mScale + mMove;
                transform.localPosition = pos;
                float graphStart = pos.x - 1 + mSize / transform.parent.lossyScale.x * 6;
                graphStart = Mathf.Max(0, graphStart);
                Vector3 markPos = ExposedMark.transform.localPosition;
                markPos.x = -graphStart * transform.parent.lossyScale.x;
                ExposedMark.transform.localPosition = markPos;
            }
        }

        public void SetControl(Graph3DComposite control)
        {
            mControl = control;
        }

        public void SetColor(Color color)
        {
            // Tints every material of the first mesh renderer under each mark. Unlike the Color
            // setter, it leaves ColorizedRenderers alone.
            CollapsedMark.GetComponentInChildren<MeshRenderer>().materials.ForEach(arg => arg.color = color);
            ExposedMark.GetComponentInChildren<MeshRenderer>().materials.ForEach(arg => arg.color = color);
        }

        public void SetValue(int index, int count, float value, float maxValue, string title)
        {
            // A value update does not unhide the marker while a drag of it is in progress.
            if (!mControl.GraphSync.ArghDragState)
                Hide = false;

            mIndex = index;
            mCount = count;
            mValue = value;
            mMaxValue = maxValue;

            // maxValue 0 is treated as 1, so y is the raw value instead of a division by zero.
            transform.localPosition = new Vector3(index / (count - 1f) * mScale + mMove, value / (maxValue == 0 ? 1 : maxValue), Depth);
            // Dividing by the parent's world scale keeps the marker's world size at mSize,
            // whatever the graph is scaled to.
            transform.localScale = new Vector3(this.mSize / transform.parent.lossyScale.x, this.mSize / transform.parent.lossyScale.y, this.mSize / transform.parent.lossyScale.z);

            var localScale = CollapsedColumn.localScale;
            localScale.z = CollapsedDepth;
            // Converts the normalized height back into the marker's own local units, so the
            // collapsed column reaches the graph height the value maps to.
            localScale.y = (value / (maxValue == 0 ? 1 : maxValue)) * transform.parent.lossyScale.y / mSize;
            CollapsedColumn.localScale = localScale;

            Vector3 dotLocalScale = CollapsedDot.localScale;
            dotLocalScale.z = CollapsedDotDepth * transform.parent.lossyScale.z / mSize;
            CollapsedDot.localScale = dotLocalScale;

            dotLocalScale = ExposedDot.localScale;
            dotLocalScale.z = DotDepth * transform.parent.lossyScale.z / mSize;
            ExposedDot.localScale = dotLocalScale;

            localScale = ExposedColumn.localScale;
            localScale.y = transform.parent.lossyScale.y / mSize * OverscaleY;
            ExposedColumn.localScale = localScale;
            // The exposed column is pushed up by the unfilled part of the graph, 1 -
            // value/maxValue.
            ExposedColumn.localPosition = new Vector3(0, (1 - value / (maxValue == 0 ? 1 : maxValue)) * transform.parent.lossyScale.y / this.mSize, 0);

            // Mark position and scale are reset to the defaults from Init before this call adjusts
            // them again, so repeated calls do not add up.
            ExposedMark.localPosition = mMarkDefaultPosition;
            ExposedMark.localScale = mMarkDefaultScale;
            var textScale = ExposedText.transform.localScale;
            // Makes the text x scale equal its y scale before measuring, so the measured width
            // does not depend on the previous title.
            textScale.x = textScale.y;
            ExposedText.transform.localScale = textScale;

            // Negative when the mark at its default offset would end up below the graph bottom.
            // Example: normalized value 0.1 at 5 local units per graph height gives 0.5; with a
            // default mark y of -1, hide is -0.5 and the next lines move the mark from -1 to 0.
            float hide = Mathf.Min(0, mValue / (mMaxValue == 0 ? 1 : mMaxValue) * transform.parent.lossyScale.y / mSize + mMarkDefaultPosition.y);

            var mpos = ExposedMark.localPosition;
            mpos.y += -2 * hide;
            ExposedMark.localPosition = mpos;

            ExposedText.text = title;
            CollapsedText.text = title;

            // Measures the title's width in ExposedRoot units and adds 15% margin, but never goes
            // below the default mark width. The text x scale is then multiplied by default/xscale,
            // the inverse of that widening.
            float xscale = ExposedText.GetComponent<Renderer>().bounds.size.x / ExposedRoot.lossyScale.x;
            xscale *= 1.15f;
            xscale = Mathf.Max(mMarkDefaultScale.x, xscale);
            localScale = ExposedMark.localScale;
            localScale.x = xscale;
            ExposedMark.localScale = localScale;
            textScale = ExposedText.transform.localScale;
            textScale.x = (textScale.y) * (mMarkDefaultScale.x / xscale);
            ExposedText.transform.localScale = textScale;

            // The collapsed title is sized the same way, measured against CollapsedRoot.
            xscale = CollapsedText.GetComponent<Renderer>().bounds.size.x / CollapsedRoot.lossyScale.x;
            xscale *= 1.15f;
            xscale = Mathf.Max(mMarkDefaultScale.x, xscale);
            localScale = CollapsedMark.localScale;
            localScale.x = xscale;
            CollapsedMark.localScale = localScale;
            textScale = CollapsedText.transform.localScale;
            textScale.x = (textScale.y) * (mMarkDefaultScale.x / xscale);
            CollapsedText.transform.localScale = textScale;
            // Applies the fades at once instead of waiting for the next frame.
            Update();
        }

        private void UpdateRenderers()
        {
            // Runs only while the cache is empty, so each material's renderQueue is raised by 200
            // once.
            if (mExposedRenderers == null || mExposedRenderers.Length == 0)
            {
                mExposedRenderers = ExposedRoot.GetComponentsInChildren<MeshRenderer>();
                foreach (var rend in mExposedRenderers)
                {
                    foreach (var mat in rend.materials)
                    {
                        mat.renderQueue += 200;
                    }
                }

                foreach (var rend in ExposedMark.GetComponentsInChildren<MeshRenderer>())
                {
                    foreach (var mat in rend.materials)
                    {
                        mat.renderQueue += 200;
                    }
                }
            }

            if (mCollapsedRenderers == null || mCollapsedRenderers.Length == 0)
            {
                mCollapsedRenderers = CollapsedRoot.GetComponentsInChildren<MeshRenderer>();
                foreach (var rend in mCollapsedRenderers)
                {
                    foreach (var mat in rend.materials)
                    {
                        mat.renderQueue += 200;
                    }
                }

                foreach (var rend in CollapsedMark.GetComponentsInChildren<MeshRenderer>())
                {
                    foreach (var mat in rend.materials)
                    {
                        mat.renderQueue += 200;
                    }
                }
            }

            if (mExposedColumnRenderer == null)
            {
                // This column renderer is exempt from the shared exposed alpha below.
                mExposedColumnRenderer = ExposedColumn.GetComponentInChildren<MeshRenderer>();
            }

            foreach (var rend in mExposedRenderers)
            {
                // The exposed parts fade by both hide and expose. The column stays opaque while
                // exposed and in range, even during the expose fade.
                var alpha = mHideAlpha * mExposeAlpha;
                if (rend == mExposedColumnRenderer)
                {
                    if (Expose && !mOutOfRangeHide)
                        alpha = 1;
                }
                foreach (var mat in rend.materials)
                {
                    var col = mat.color;
                    col.a = alpha;
                    mat.color = col;
                }
                // Renderers are switched off only at exactly zero alpha and back on as soon as it
                // rises.
                if (alpha == 0 && rend.enabled)
                {
                    rend.enabled = false;
                }
                else if (alpha > 0 && !rend.enabled)
                {
                    rend.enabled = true;
                }
            }

            foreach (var rend in mCollapsedRenderers)
            {
                foreach (var mat in rend.materials)
                {
                    var col = mat.color;
                    // The collapsed parts use 1 - mExposeAlpha, so they cross-fade against the
                    // exposed look. Both still fade out with mHideAlpha.
                    col.a = mHideAlpha * (1 - mExposeAlpha);
                    mat.color = col;
                }
                if (mHideAlpha * (1 - mExposeAlpha) == 0 && rend.enabled)
                {
                    rend.enabled = false;
                }
                else if (mHideAlpha * (1 - mExposeAlpha) > 0 && !rend.enabled)
                {
                    rend.enabled = true;
                }
            }
        }

        /// <summary>
        /// mPrevX == 0 stands for "no drag in progress". OnMouseUpEvent sets it back to 0.
        /// </summary>
        private float mPrevX;
        private float mPosX;
        private void OnMouseDragEvent(Collider col, InputMaster.PointerDragArgs args)
        {
            Vector3 hit = Vector3.zero;
            // A hit point with no delta is replaced by the spot where the screen ray crosses a
            // plane through the marker that faces its local -z.
            if (args.HitPoint != Vector3.zero && args.HitPointDelta == Vector3.zero)
            {
                Vector3 v3Normal = transform.TransformDirection(new Vector3(0, 0, -1).normalized);
                Plane plane = new Plane(v3Normal, transform.position);
                Ray ray = InputMaster.Instance.CurrentCamera.ScreenPointToRay(args.ScreenPosition);

                float rayDistance;
                if (plane.Raycast(ray, out rayDistance))
                {
                    hit = ray.GetPoint(rayDistance);
                }
            }
            else
            {
                hit = args.HitPoint;
            }

            if (!mControl.GraphSync.ArghDragState)
            {
                mControl.GraphSync.ArghDragState = true;
            }

            if (mPrevX == 0)
            {
                mPrevX = hit.x;
                mPosX = transform.localPosition.x;
            }
            float delta = hit.x - mPrevX;
            // Dividing by the graph root's x scale turns the world-space movement into graph-local
            // x.
            mPosX += delta / mControl.GraphRoot.localScale.x;
            // Keeps the dragged marker between 0.005 and 0.995, inside the range Update treats as
            // visible.
            mPosX = Mathf.Clamp(mPosX, 1f / 200, 199f / 200);

            Vector3 localPos = transform.localPosition;
            localPos.x = mPosX;

            transform.localPosition = localPos;
            // Reports the new x on every drag step. Selection only happens on release.
            mControl.SetArghPositionX(localPos.x);
            mPrevX = hit.x;
        }

        private void OnMouseUpEvent(Collider col, InputMaster.PointerUpArgs args)
        {
            if (mControl.GraphSync.ArghDragState)
            {
                // Ends the drag and clears the start sentinel, so the next drag starts from the
                // marker's current position.
                mPrevX = 0;
                mControl.GraphSync.ArghDragState = false;

                mControl.RaiseSelectedViaPositionX(transform.localPosition.x);
            }

        }

        /// <summary>
        /// Should be called ONLY once
        /// </summary>
        public void Init(Collider col)
        {
            // Starts at zero scale, so the marker stays invisible until SetValue sizes it.
            transform.localScale = Vector3.zero;

            // These defaults are what SetValue resets the exposed mark to each time.
            this.mMarkDefaultPosition = ExposedMark.localPosition;
            this.mMarkDefaultScale = ExposedMark.localScale;

            // Drag and release are handled on the marker's own collider and, if one is given, on
            // an extra collider too.
            InputMaster.Instance.AddPointDragEventHandler(GetComponentInChildren<Collider>(), OnMouseDragEvent);
            InputMaster.Instance.AddPointUpEventHandler(GetComponentInChildren<Collider>(), OnMouseUpEvent);

            if (col != null)
            {
                InputMaster.Instance.AddPointDragEventHandler(col, OnMouseDragEvent);
                InputMaster.Instance.AddPointUpEventHandler(col, OnMouseUpEvent);
            }
        }

        void Update()
        {
            // The bounds are slightly wider than 0..1, so markers sitting exactly on the ends
            // count as in range.
            if (transform.localPosition.x > -0.001f & transform.localPosition.x < 1.001f)
            {
                mOutOfRangeHide = false;
            }
            else
            {
                mOutOfRangeHide = true;
            }

            if (mOutOfRangeHide || Hide)
            {
                // Both fades move at their speed per second and are clamped to 0..1. They are
                // applied to materials in UpdateRenderers.
                mHideAlpha -= Time.deltaTime * HideSpeed;
                mHideAlpha = Mathf.Max(0, mHideAlpha);
            }
            else if (!Hide && !mOutOfRangeHide)
            {
                mHideAlpha += Time.deltaTime * HideSpeed;
                mHideAlpha = Mathf.Min(1, mHideAlpha);
            }

            if (!Expose)
            {
                mExposeAlpha -= Time.deltaTime * ExposeSpeed;
                mExposeAlpha = Mathf.Max(0, mExposeAlpha);
            }
            else if (Expose)
            {
                mExposeAlpha += Time.deltaTime * ExposeSpeed;
                mExposeAlpha = Mathf.Min(1, mExposeAlpha);
            }

            UpdateRenderers();
        }
    }
}
