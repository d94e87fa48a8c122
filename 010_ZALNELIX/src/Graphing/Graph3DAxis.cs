/*
 * Lays out text labels along one axis of a 3D graph and, each frame, fades, thins and hides them
 * so they stay inside the visible window and do not overlap. One of the two SetValues overloads
 * builds the labels, either placed by value with the last one used as a title, or evenly spaced
 * with optional notches. Each TextMesh is wrapped in a Point that owns its fade, notch line and
 * selection frame. The Move and Scale setters shift and stretch every label along the axis, and
 * Update reuses mMove and mScale to work out which labels fall inside [0, 1]. Update then hides
 * labels in passes whose count grows with mStep, and on category axes the overlap checks raise or
 * lower mStep for the next frame, forming a feedback loop.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#endregion

namespace Graphing
{
    public class Graph3DAxis : MonoBehaviour
    {
        /// <summary>
        /// Per-label state: a TextMesh whose alpha fades between 0 and its starting alpha, plus an
        /// optional notch whose child line grows while Expose is set, and an optional frame
        /// renderer that follows the notch's visibility. Hide, HideNotch, Expose and ForcedShow are
        /// written by the owning axis and only take effect on the next Update.
        /// </summary>
        [Serializable]
        public class Point
        {
            public TextMesh Text;
            public bool Hide;
            public bool HideNotch;
            public bool Expose;
            public bool ForcedShow;

            /// <summary>
            /// Found by the constructor under the label's first child; null when the label has no
            /// children, which turns off all notch and frame handling in Update.
            /// </summary>
            public MeshRenderer mNotch;
            /// <summary>
            /// First child of the notch; Update stretches it to draw the line.
            /// </summary>
            public Transform mLine;
            public SkinnedMeshRenderer mFrame;

            /// <summary>
            /// Axis direction as a 3D vector with z = 0; Move and Scale use it to split a position
            /// into its along-axis part, which is stretched, and the rest, which is kept.
            /// </summary>
            private Vector3 mDirection;
            private float mCharacterOffset;

            private bool mOutOfAreaHide;
            /// <summary>
            /// Alpha the text had when wrapped; fading in stops at this value rather than at 1.
            /// </summary>
            private float mAlpha;
            private Transform mTransform;
            /// <summary>
            /// Unscaled, unmoved base position; Move and Scale always rebuild the live position
            /// from it, so repeated calls do not accumulate.
            /// </summary>
            private Vector3 mLocalPosition;

            private float mMove;

            private float mLineSpeed = 0.8f;
            /// <summary>
            /// Progress of the notch line from 0 (collapsed) to 1 (full mLineLength); rises at
            /// mLineSpeed per second while exposed and falls at mHideSpeed otherwise.
            /// </summary>
            private float mElapsedLineTime;
            private float mLineLength;

            private float mHideSpeed = 6f;
            private float mUnhideSpeed = 3f;

            private float mScale = 1f;

            /// <summary>
            /// Alpha is read before being forced to 0, so the label starts invisible and fades back
            /// in to its original alpha; the closing Update call applies the first fade step and
            /// notch state at once.
            /// </summary>
            public Point(TextMesh text, Vector2 direction, float offset, float lineLength)
            {
                Text = text;
                if (text.transform.childCount > 0)
                {
                    mNotch = text.transform.GetChild(0).GetComponentInChildren<MeshRenderer>();
                    mLine = mNotch.transform.GetChild(0);
                }

                mLineLength = lineLength;

                mAlpha = text.color.a;

                mTransform = text.transform;
                mLocalPosition = mTransform.localPosition;

                mDirection = new Vector3(direction.x, direction.y, 0f);
                mCharacterOffset = offset;
                Color tempColor = Text.color;
                tempColor.a = 0f;
                Text.color = tempColor;

                Update();
            }

            public float Move
            {
                get { return mMove; }
                set
                {
                    mMove = value;
                    // Components off the axis are kept, components along it are multiplied by
                    // mScale, then mMove shifts x, whatever the direction. Example: base (0.5,
                    // -0.02, 0), direction (1, 0), scale 2 and move -0.3 give (0.7, -0.02, 0). The
                    // label is flagged out of area when x leaves [-0.001, mScale + 0.001].
                    Vector3 position = Vector3.Scale(mLocalPosition, Vector3.one - mDirection) +
                                     Vector3.Scale(mLocalPosition,
                                         mDirection*mScale);
                    position.x += mMove;
                    mTransform.localPosition = position;

                    if (position.x < -0.001f || position.x > mScale + 0.001f)
                    {
                        mOutOfAreaHide = true;
                    }
                    else
                    {
                        mOutOfAreaHide = false;
                    }
                }
            }

            public float Scale
            {
                set
                {
                    mScale = value;
                    Vector3 position = Vector3.Scale(mLocalPosition, Vector3.one - mDirection) +
                                     Vector3.Scale(mLocalPosition,
                                         mDirection*mScale);
                    position.x += mMove;
                    mTransform.localPosition = position;

                    // Same rebuild as Move, but here the accepted x range is fixed at [-0.001,
                    // 1.001] instead of depending on mScale.
                    if (position.x < -0.001f || position.x > 1.001f)
                    {
                        mOutOfAreaHide = true;
                    }
                    else
                    {
                        mOutOfAreaHide = false;
                    }
                }
            }

            /// <summary>
            /// Fits the shared frame around this label: the label's renderer bounds are brought
            /// into local space, the frame is parented to the label, and its two bones are placed
            /// at the text's left and right edges so the skinned mesh stretches to the text width.
            /// Text with zero width gets a zero scale, and the height scale grows with the number
            /// of lines. The frame's renderer is kept so Update can switch it with the notch.
            /// </summary>
            public void Select(GameObject frame)
            {
                Vector3 min = mTransform.InverseTransformPoint(Text.GetComponent<Renderer>().bounds.min);
                Vector3 max = mTransform.InverseTransformPoint(Text.GetComponent<Renderer>().bounds.max);
                Vector3 delta = (max - min);
                Vector3 scale = delta.x == 0 ? Vector3.zero : Vector3.one;
                scale.y *= Text.text.Split('\n').Length;
                frame.transform.parent = mTransform;
                frame.MoveToLayer(mTransform);
                frame.transform.localPosition = new Vector3(0f, max.y + min.y*0.5f, -0.5f);
                frame.transform.localScale = scale;
                frame.transform.FindChild("left_bone").localPosition = Vector3.right*min.x;
                frame.transform.FindChild("right_bone").localPosition = Vector3.right*max.x;

                mFrame = frame.transform.FindChild("Object").GetComponentInChildren<SkinnedMeshRenderer>();
            }

            /// <summary>
            /// Only drops the reference; the frame object stays where Select parented it until
            /// another label selects it.
            /// </summary>
            public void Unselect()
            {
                mFrame = null;
            }

            /// <summary>
            /// Fades the label out while it is hidden or out of area and in otherwise. ForcedShow
            /// skips the fade-out entirely and makes the fade-in run even while hidden.
            /// </summary>
            public void Update()
            {
                if (mOutOfAreaHide || Hide)
                {
                    if (!ForcedShow && Text.color.a != 0f)
                    {
                        Color color = Text.color;
                        if (Hide)
                        {
                            color.a = Mathf.Max(0f, color.a - Time.deltaTime*mHideSpeed);
                        }
                        // Both hiding causes can subtract in the same frame. The out-of-area rate
                        // grows with the distance past the [0, 1] edge: at x = -0.01 the
                        // multiplier is 1 + 0.01 * 200 = 3, so the label fades three times as fast
                        // as when merely hidden.
                        if (mOutOfAreaHide)
                        {
                            float fadeMultiplier = 1f;
                            if (mTransform.localPosition.x < 0f)
                            {
                                fadeMultiplier -= mTransform.localPosition.x*200f;
                            }
                            else if (mTransform.localPosition.x > 1f)
                            {
                                fadeMultiplier += (mTransform.localPosition.x - 1f)*200f;
                            }

                            color.a = Mathf.Max(0f, color.a - Time.deltaTime*mHideSpeed*fadeMultiplier);
                        }
                        Text.color = color;
                        // The renderer is switched off only once the alpha has fully reached 0.
                        if (color.a == 0f)
                        {
                            Text.GetComponent<Renderer>().enabled = false;
                        }
                    }
                }
                if ((!mOutOfAreaHide && !Hide) || ForcedShow)
                {
                    if (Text.color.a != 1f)
                    {
                        Color color = Text.color;
                        // Each frame adds at most 0.23 alpha, capped at the alpha captured by the
                        // constructor; the renderer comes back only after alpha passes 0.5, so a
                        // label whose original alpha is 0.5 or less is not re-enabled here.
                        color.a = Mathf.Min(mAlpha, color.a + Mathf.Min(0.23f, Time.deltaTime*mUnhideSpeed));
                        Text.color = color;
                        if (!Text.GetComponent<Renderer>().enabled && color.a > 0.5f)
                        {
                            Text.GetComponent<Renderer>().enabled = true;
                        }
                    }
                }

                // update mNotch
                if (mNotch)
                {
                    // Leaving the visible area hides the notch at once, without a fade.
                    if (HideNotch || mOutOfAreaHide)
                    {
                        mNotch.gameObject.SetActive(false);
                    }
                    else
                    {
                        mNotch.gameObject.SetActive(true);
                        if (Expose)
                        {
                            mElapsedLineTime += Time.deltaTime*mLineSpeed;
                            mElapsedLineTime = Mathf.Min(1f, mElapsedLineTime);
                        }
                        else
                        {
                            mElapsedLineTime -= Time.deltaTime*mHideSpeed;
                            mElapsedLineTime = Mathf.Max(0f, mElapsedLineTime);
                        }

                        Vector3 position = mLine.localPosition;
                        Vector3 scale = mLine.localScale;
                        // The z position is always half the scaled length, so one end stays at the
                        // notch while the line grows: with mLineLength 39 and progress 0.5 the
                        // scale y is 19.5 and the z position 9.75.
                        position.z = 0.5f*mLineLength*mElapsedLineTime;
                        scale.y = mLineLength*mElapsedLineTime;
                        mLine.localPosition = position;
                        mLine.localScale = scale;
                    }

                    // The selection frame is shown only while the notch is active, and only labels
                    // with a notch reach this toggle.
                    if (mFrame)
                    {
                        mFrame.enabled = mNotch.gameObject.activeSelf;
                    }
                }
            }

            /// <summary>
            /// Cancels the parent's world scale so the label keeps unit world size, and rebuilds
            /// the base position from its along-axis part minus a perpendicular shift of
            /// mCharacterOffset divided by the parent's scale, without the 0.005 factor SetValues
            /// applies. The live position is reset to that base, dropping any Move or Scale offset
            /// until one of them is set again.
            /// </summary>
            public void ResetScale()
            {
                mTransform.localScale =
                    new Vector3(1f/mTransform.parent.lossyScale.x, 1f/mTransform.parent.lossyScale.y,
                        1f/mTransform.parent.lossyScale.z);
                mLocalPosition = Vector3.Scale(mLocalPosition, mDirection) -
                                 new Vector3(mDirection.y/mTransform.parent.lossyScale.x,
                                     mDirection.x/mTransform.parent.lossyScale.y, 0f)*
                                 mCharacterOffset;
                mTransform.localPosition = mLocalPosition;

                if (mNotch)
                {
                    // Setting the parent keeps the notch's world position, so zeroing y and z in
                    // the axis's space pins the notch onto the axis line while keeping its x; it
                    // is then put back under the label.
                    mNotch.transform.parent = mTransform.parent;
                    mNotch.transform.localPosition = new Vector3(mNotch.transform.localPosition.x, 0f, 0f);
                    mNotch.transform.parent = mTransform;
                    mNotch.transform.MoveToLayer(mTransform);
                }
            }
        }

        /// <summary>
        /// Hidden template text that each SetValues destroys, rebuilds with the current
        /// CharacterSize and textAnchor, and clones for every label.
        /// </summary>
        private GameObject mTextPrefab;
        /// <summary>
        /// Single selection frame shared by all labels, created from FramePrefab on first use by
        /// FrameCollider or SelectPoint.
        /// </summary>
        private GameObject mFrame;

        public GameObject NotchPrefab;
        public GameObject FramePrefab;
        public bool Expose;
        public bool useNotch;
        public bool Hide;
        /// <summary>
        /// -1 means nothing is selected; Update keeps the selected label visible and the overlap
        /// checks skip it.
        /// </summary>
        public int SelectedIndex = -1;
        public float CharacterSize = 1f;
        /// <summary>
        /// Perpendicular distance of the labels from the axis; SetValues scales it by 0.005.
        /// </summary>
        public float CharacterOffset;
        public Vector2 Direction = Vector2.right;
        public TextAnchor textAnchor;

        public Collider FrameCollider
        {
            get
            {
                if (!mFrame)
                {
                    mFrame = (GameObject) Instantiate(FramePrefab);
                    mFrame.SetParent(transform);
                }
                return mFrame.GetComponentInChildren<Collider>();
            }
        }

        /// <summary>
        /// Thinning level: Update runs 2^(mStep - 1) hiding passes, so 0 means none, 1 one, 2 two,
        /// 3 four. CheckIntersects raises it by one each frame the first two free labels overlap
        /// and otherwise lowers it, never below 0.
        /// </summary>
        private int mStep = 0;

        private Transform mTransform;
        private List<Point> mPoints;
        private string mTitle;
        private int mValuesCount;

        /// <summary>
        /// Indices of the first and last labels inside the visible window, recomputed by Update
        /// each frame and exempt from hiding and from the overlap tests.
        /// </summary>
        private int mFirstIndex;
        private int mLastIndex;

        public int ValuesCount
        {
            get { return mValuesCount; }
        }

        public bool isYAxis = false;

        /// <summary>
        /// Writes into the last label, which the value-based SetValues treats as the axis title;
        /// mPoints is created by SetValues, so this needs a prior SetValues call. The value is also
        /// stored and reapplied at the end of that SetValues.
        /// </summary>
        public string Title
        {
            set
            {
                if (mPoints.Count != 0)
                {
                    int index = mPoints.Count - 1;
                    mPoints[index].Text.text = value;
                }
                mTitle = value;
            }
        }

        /// <summary>
        /// Kept for Update's window computation; the setter also forwards it to every label.
        /// </summary>
        private float mMove;

        public float Move
        {
            set
            {
                mMove = value;
                foreach (Point point in mPoints)
                {
                    point.Move = value;
                }
            }
        }

        /// <summary>
        /// Update divides by this; it stays 0 until Scale is first assigned.
        /// </summary>
        private float mScale;

        public float Scale
        {
            set
            {
                mScale = value;
                foreach (Point point in mPoints)
                {
                    point.Scale = value;
                }
            }
        }

        /// <summary>
        /// Unselects the previous label only if its index is still in range, clamps the new index
        /// (12 with 10 labels becomes 9), and moves the shared frame onto that label.
        /// </summary>
        public void SelectPoint(int index)
        {
            if (SelectedIndex >= 0 && SelectedIndex < mPoints.Count)
            {
                mPoints[SelectedIndex].Unselect();
            }

            SelectedIndex = Mathf.Clamp(index, 0, mPoints.Count - 1);

            if (!mFrame)
            {
                mFrame = (GameObject) Instantiate(FramePrefab);
                mFrame.SetParent(transform);
            }

            mPoints[SelectedIndex].Select(mFrame);
        }

        /// <summary>
        /// Builds labels placed by value: each sits at Direction times values[index] / toValue, so
        /// 50 with toValue 200 lands a quarter of the way along the axis, and toValue 0 puts every
        /// label at the origin. values is indexed by title position, so it needs at least as many
        /// entries as titles.
        /// </summary>
        public void SetValues(List<float> values, List<string> titles, float fromValue, float toValue)
        {
            if (mTransform == null)
            {
                mTransform = transform;
            }
            if (mPoints == null)
            {
                mPoints = new List<Point>();
            }

            // The old template is replaced so the new one picks up the current CharacterSize and
            // textAnchor.
            if (mTextPrefab != null)
            {
                Destroy(mTextPrefab);
            }
            TextOptions2D textOptions = new TextOptions2D();
            textOptions.Alignment = TextAlignment.Center;
            textOptions.Anchor = textAnchor;
            textOptions.Color = Color.white;
            textOptions.Size = CharacterSize;
            textOptions.Font = "PFDinDisplayPro-Bold";
            textOptions.LineSpacing = 0.67f;
            mTextPrefab = TextFactory.GetText("", Vector3.zero, Quaternion.identity, textOptions);
            mTextPrefab.transform.parent = mTransform;
            mTextPrefab.MoveToLayer(mTransform);
            mTextPrefab.transform.localScale = Vector3.one;
            mTextPrefab.transform.localRotation = Quaternion.identity;
            mTextPrefab.SetActive(false);

            // Existing labels are destroyed before new ones are added, so the list is rebuilt from
            // scratch.
            while (mPoints.Count != 0)
            {
                Destroy(mPoints[0].Text.gameObject);
                mPoints.RemoveAt(0);
            }

            int index = 0;
            foreach (string title in titles)
            {
                float multiply = toValue == 0 ? 0 : values[index]/toValue;
                Vector2 point = multiply == 0 ? Vector2.zero : Direction*multiply;
                GameObject go = (GameObject) Instantiate(mTextPrefab);
                go.SetActive(true);
                go.transform.parent = mTransform;
                go.MoveToLayer(mTransform);
                // The perpendicular shift swaps the direction's components and divides by the
                // axis's world scale: for Direction (1, 0), CharacterOffset 10 and world scale y
                // 2, the label moves down by 10 * 0.005 / 2 = 0.025 in local units.
                go.transform.localPosition = new Vector3(point.x, point.y, 0) -
                                             new Vector3(Direction.y/mTransform.lossyScale.x,
                                                 Direction.x/mTransform.lossyScale.y, 0f)*
                                             CharacterOffset*
                                             0.005f;
                go.transform.localRotation = Quaternion.identity;
                // A literal backslash-n in a title becomes a real line break, which Select later
                // counts to size the frame.
                go.GetComponent<TextMesh>().text = title.Replace("\\n", Environment.NewLine);
                go.GetComponent<TextMesh>().anchor = textAnchor;
                go.GetComponent<TextMesh>().alignment = TextAlignment.Center;
                mPoints.Add(new Point(go.GetComponent<TextMesh>(), Direction, CharacterOffset, 39));
                index++;
            }

            // The last label is shrunk to 75%, anchored at its lower centre and lifted to y = 1,
            // so it serves as the title above the axis.
            if (mPoints.Count > 0)
            {
                mPoints[mPoints.Count - 1].Text.characterSize = mPoints[mPoints.Count - 1].Text.characterSize*0.75f;
                mPoints[mPoints.Count - 1].Text.anchor = TextAnchor.LowerCenter;

                Vector3 pos = mPoints[mPoints.Count - 1].Text.transform.localPosition;
                pos.y = 1f;
                mPoints[mPoints.Count - 1].Text.transform.localPosition = pos;
            }

            mStep = 0;
            mValuesCount = values.Count;

            // Reapplies the stored title to the freshly created last label.
            Title = mTitle;

            // Marks this as a value axis, which turns off the overlap checks in Update.
            isYAxis = true;
        }

        /// <summary>
        /// Builds category labels spaced evenly from 0 to Direction: with 5 titles, index 2 sits at
        /// half of Direction.
        /// </summary>
        public void SetValues(List<string> titles)
        {
            if (mTransform == null)
            {
                mTransform = transform;
            }
            if (mPoints == null)
            {
                mPoints = new List<Point>();
            }

            if (mTextPrefab != null)
            {
                Destroy(mTextPrefab);
            }
            TextOptions2D textOptions = new TextOptions2D();
            textOptions.Alignment = TextAlignment.Center;
            textOptions.Anchor = textAnchor;
            textOptions.Color = Color.white;
            textOptions.Size = CharacterSize;
            textOptions.Font = "PFDinDisplayPro-Bold";
            textOptions.LineSpacing = 0.75f;
            mTextPrefab = TextFactory.GetText("", Vector3.zero, Quaternion.identity, textOptions);
            mTextPrefab.transform.parent = mTransform;
            mTextPrefab.MoveToLayer(mTransform);
            mTextPrefab.transform.localScale = Vector3.one;
            mTextPrefab.transform.localRotation = Quaternion.identity;
            mTextPrefab.SetActive(false);

            while (mPoints.Count != 0)
            {
                Destroy(mPoints[0].Text.gameObject);
                mPoints.RemoveAt(0);
            }

            int index = 0;
            foreach (string title in titles)
            {
                Vector2 point = Direction/(titles.Count - 1)*index;
                GameObject go = (GameObject) Instantiate(mTextPrefab);
                go.SetActive(true);
                go.transform.parent = mTransform;
                go.MoveToLayer(mTransform);
                go.transform.localPosition = new Vector3(point.x, point.y, 0) -
                                             new Vector3(Direction.y/mTransform.lossyScale.x,
                                                 Direction.x/mTransform.lossyScale.y, 0f)*
                                             CharacterOffset*
                                             0.005f;
                go.transform.localRotation = Quaternion.identity;
                var textMesh = go.GetComponent<TextMesh>();
                textMesh.text = title.Replace("\\n", Environment.NewLine);
                textMesh.anchor = textAnchor;
                textMesh.offsetZ = -0.5f;
                textMesh.alignment = TextAlignment.Center;
                // The notch must be attached before the Point is built, since the constructor
                // finds it as the label's first child.
                if (useNotch)
                {
                    GameObject notch = (GameObject) Instantiate(NotchPrefab);
                    notch.transform.parent = go.transform;
                    notch.MoveToLayer(go);
                    notch.transform.localPosition = Vector3.zero;
                    notch.transform.localScale = Vector3.one*CharacterSize*0.3f;
                    notch.transform.localRotation = Quaternion.identity;
                }
                mPoints.Add(new Point(textMesh, Direction, CharacterOffset, 39f));
                index++;
            }

            mStep = 0;

            // Category axes run the overlap checks in Update.
            isYAxis = false;
        }

        public void ResetScale()
        {
            foreach (Point point in mPoints)
            {
                point.ResetScale();
            }
        }

        /// <summary>
        /// Looks at the first two visible labels in list order, skipping the selected,
        /// first-in-window and last-in-window ones and never reaching the last label. The second
        /// one's bounds are grown before the test; Bounds.Expand adds 1.05 to the size on each axis
        /// rather than scaling by it. Fewer than two candidates counts as no overlap, so mStep
        /// falls.
        /// </summary>
        private void CheckIntersects()
        {
            Point p1 = null, p2 = null;

            for (int i = 0; i < mPoints.Count - 1; i++)
            {
                if (i == SelectedIndex || i == mFirstIndex || i == mLastIndex) continue;

                if (mPoints[i].Hide == false && p1 == null)
                {
                    p1 = mPoints[i];
                }
                else if (mPoints[i].Hide == false && p2 == null)
                {
                    p2 = mPoints[i];
                    break;
                }
            }
            Bounds b = new Bounds();
            if (p2 != null)
            {
                b = p2.Text.GetComponent<Renderer>().bounds;
                b.Expand(1.05f);
            }
            if (p1 != null && p2 != null && p1.Text.GetComponent<Renderer>().bounds.Intersects(b))
            {
                mStep++;
            }
            else
            {
                mStep--;
                mStep = Mathf.Max(0, mStep);
            }
        }

        /// <summary>
        /// Hides, and updates at once so the fade starts this frame, every other visible label
        /// whose bounds touch those of the first or last label in the window. Value axes and empty
        /// lists are left alone.
        /// </summary>
        private void CheckIntersectsFirstLast()
        {
            if (mPoints.Count == 0 || isYAxis)
            {
                return;
            }

            Point p1 = mPoints[mFirstIndex];
            Point p2 = mPoints[mLastIndex];

            for (int i = 0; i < mPoints.Count; i++)
            {
                if (i == SelectedIndex || i == mFirstIndex || i == mLastIndex) continue;

                if (!mPoints[i].Hide)
                {
                    // Skips the label only if it overlaps neither end label.
                    if (!mPoints[i].Text.GetComponent<Renderer>().bounds.Intersects(p1.Text.GetComponent<Renderer>().bounds))
                        if (!mPoints[i].Text.GetComponent<Renderer>().bounds.Intersects(p2.Text.GetComponent<Renderer>().bounds))
                            continue;

                    mPoints[i].Hide = true;
                    mPoints[i].Update();
                }
            }
        }

        /// <summary>
        /// Hides every visible label that overlaps the selected label's bounds, enlarged by 1.05 in
        /// size, so the selection stays readable.
        /// </summary>
        private void CheckIntersectsWithSelected()
        {
            if (SelectedIndex < 0 || SelectedIndex > mPoints.Count - 1)
            {
                return;
            }

            Bounds b = mPoints[SelectedIndex].Text.GetComponent<Renderer>().bounds;
            b.Expand(1.05f);

            for (int i = 0; i < mPoints.Count; i++)
            {
                if (i == SelectedIndex) continue;

                if (!mPoints[i].Hide)
                {
                    if (mPoints[i].Text.GetComponent<Renderer>().bounds.Intersects(b))
                    {
                        mPoints[i].Hide = true;
                        mPoints[i].Update();
                    }
                }
            }
        }

        /// <summary>
        /// Finds the labels inside the visible window from mMove and mScale. Label i sits at i /
        /// (count - 1) * mScale + mMove, so with 11 labels, mScale 2 and mMove -0.5 the first index
        /// is ceil(2.5 - 0.001) = 3 and the last floor(7.5 + 0.001) = 7; the 0.001 lets a label
        /// exactly on an edge count as inside.
        /// </summary>
        public void Update()
        {
            int firstIndex = Mathf.CeilToInt(-mMove*(mPoints.Count - 1)/mScale - 0.001f);
            int lastIndex = Mathf.FloorToInt(-(mMove - 1f)*(mPoints.Count - 1)/mScale + 0.001f);

            mFirstIndex = firstIndex;
            mLastIndex = lastIndex;

            // Every label's Hide is reset from the axis each frame, so hides from earlier frames
            // do not persist; the loops below then reapply them.
            foreach (Point point in mPoints)
            {
                point.Expose = Expose;
                point.Hide = Hide;
                point.HideNotch = Hide;
            }

            // Pass q hides labels counting down from the end in steps of 2(q + 1), with indices
            // below 0 clamped to 0. With 11 labels and mStep 1 the single pass hides 9, 7, 5, 3, 1
            // and then 0. The selected, first and last in-window labels are shown instead, unless
            // the whole axis is hidden.
            for (int q = 0; q < (int) Mathf.Pow(2, mStep - 1); q++)
            {
                int n = q + 1;
                for (int i = mPoints.Count - 1; i >= 0; i -= n)
                {
                    i -= n;
                    i = Mathf.Max(0, i);

                    if (i == SelectedIndex || i == mFirstIndex || i == mLastIndex)
                    {
                        if (!Hide)
                        {
                            mPoints[i].Hide = false;
                            continue;
                        }
                    }
                    mPoints[i].Hide = true;
                }
            }

            int index = 0;
            foreach (Point point in mPoints)
            {
                point.Update();
                index++;
            }

            // The overlap checks run after the fades; CheckIntersects only changes mStep, which
            // takes effect next frame, while the other two hide labels at once.
            if (!isYAxis && !Hide)
            {
                CheckIntersects();
                CheckIntersectsFirstLast();
                CheckIntersectsWithSelected();
            }
        }
    }
}
