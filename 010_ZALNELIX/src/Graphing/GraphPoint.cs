/*
 * A labelled graph marker: Init builds a background quad and a text child under this transform,
 * and Title sizes the background around the text. Every frame, Update fades text and background
 * alpha together: out when Hide is set or the marker's local x leaves 0..1, and back in otherwise.
 * Fading out is faster than fading in and speeds up the further the marker is past the range.
 * Title, Color, TextColor, YPosition, ResetScale and Update use fields set by Init, so Init must
 * run first, and the marker needs a parent because its scale is read.
 */
using UnityEngine;

namespace Graphing
{
    public class GraphPoint : MonoBehaviour
    {
        /// <summary>
        /// Forces a fade-out wherever the marker is.
        /// </summary>
        public bool Hide;
        /// <summary>
        /// When true, Update stops recomputing the out-of-area flag, so the flag keeps its last
        /// value.
        /// </summary>
        public bool DisableOutOfRange;
        /// <summary>
        /// Read only in Init, where the font size is CharacterSize × 10, so it must be set before
        /// Init.
        /// </summary>
        public float CharacterSize;
		public string GraphKey; //idividual key for each graph object. useful when we have many graphs and points but we need to get only one specific
        
        /// <summary>
        /// Alpha change per second: a full fade-out takes about 1/6 s and a fade-in about 1/3 s at
        /// speed factor 1.
        /// </summary>
        float mHideSpeed = 6f;
        float mUnhideSpeed = 3f;

        Transform mTransform;
        GameObject mBackground;
        Material mMaterial;
        TextMesh mText;
        Vector3 mInitialPosition;
        bool mOutOfAreaHide;

        /// <summary>
        /// Background width is at least the text height, padded by 0.3 × height, and its height is
        /// 1.3 × the text height, e.g. text bounds 2×1 give scale (2.3, 1.3). The background is
        /// then moved to the text centre and pushed back in z while the text sits in front.
        /// </summary>
        public string Title
        {
            set
            {
                mText.text = value;
                var bounds = mText.GetComponent<Renderer>().bounds.size;
                bounds.x = Mathf.Max(bounds.y, bounds.x);
                mBackground.transform.localScale = new Vector3(bounds.x + bounds.y * 0.3f, bounds.y * 1.3f, 1);
                mBackground.transform.position = mText.GetComponent<Renderer>().bounds.center;
                mBackground.transform.localPosition += new Vector3(0, 0, 0.02f * mTransform.parent.lossyScale.y);

                mText.transform.localPosition = new Vector3(0, 0, -0.1f * mTransform.parent.lossyScale.y);
            }
        }

        /// <summary>
        /// The background takes 80% of the colour but keeps the text's current alpha, so a fade in
        /// progress is not undone, e.g. white with text alpha 0.5 gives (0.8, 0.8, 0.8, 0.5).
        /// </summary>
        public Color Color
        {
            set
            {
                var color = value;
                color *= 0.8f;
                color.a = mText.color.a;
                mMaterial.color = color;
            }
        }

        public Color TextColor
        {
            set { mText.color = value; }
        }

        public bool IsOutOfArea
        {
            get { return mOutOfAreaHide; }
        }

        /// <summary>
        /// Changes only local y and keeps x and z.
        /// </summary>
        public float YPosition
        {
            set
            {
                var bounds = mText.GetComponent<Renderer>().bounds.size;
                var position = mTransform.localPosition;
                position.y = value - (bounds.y / mTransform.parent.lossyScale.y * 0);
                mTransform.localPosition = position;
            }
        }

        public float XPosition
        {
            set
            {
                var position = mTransform.localPosition;
                position.x = value;
                mTransform.localPosition = position;
            }
        }

        /// <summary>
        /// Cancels the parent's lossyScale so the marker keeps a unit world size, e.g. parent scale
        /// (2, 4, 1) gives local scale (0.5, 0.25, 1).
        /// </summary>
        public void ResetScale()
        {
            mTransform.localScale = new Vector3(1 / mTransform.parent.lossyScale.x, 1 / mTransform.parent.lossyScale.y, 1 / mTransform.parent.lossyScale.z);
        }

        public void Init(bool whiteTextColor = false)
        {
            mTransform = transform;
            var bg = GameObject.CreatePrimitive(PrimitiveType.Quad);
            // The background's collider is disabled so the marker takes no clicks.
            bg.GetComponent<Collider>().enabled = false;
            bg.transform.parent = mTransform;
            bg.MoveToLayer(mTransform);
            bg.transform.localPosition = new Vector3(0, 0, 0);
            bg.transform.localRotation = Quaternion.identity;
            bg.transform.localScale = Vector3.one;
            mBackground = bg;

            mMaterial = bg.GetComponent<Renderer>().material;
            mMaterial.shader = Shader.Find("Custom/Unlit Color");

            var textOpts = new TextOptions2D();
            textOpts.Alignment = TextAlignment.Right; //выравнивание
            textOpts.Anchor = TextAnchor.MiddleCenter;
            // Text is black unless whiteTextColor is set.
            textOpts.Color = whiteTextColor ? Color.white : Color.black; //цвет текста
            textOpts.Size = CharacterSize * 10f; //размер шрифта
            textOpts.Font = "PFDinDisplayPro-Regular"; //имя шрифта
            textOpts.LineSpacing = 0.75f; //межстрочный интервал

            var text = TextFactory.GetText(string.Empty, Vector3.zero, Quaternion.identity, textOpts);
            text.transform.localScale = Vector3.one;
            text.transform.parent = mTransform;
            text.MoveToLayer(mTransform);
            text.transform.localPosition = new Vector3(0, 0, -0.1f * mTransform.parent.lossyScale.y);
            text.transform.localRotation = Quaternion.identity;
            mText = text.GetComponent<TextMesh>();
        }

        void Update()
        {
            if (!DisableOutOfRange)
            {
                // Out of area means local x outside [0, 1] in the parent's space.
                if (mTransform.localPosition.x < 0 || mTransform.localPosition.x > 1)
                {
                    mOutOfAreaHide = true;
                }
                else
                {
                    mOutOfAreaHide = false;
                }
            }

            if (mOutOfAreaHide || Hide)
            {
                if (mText.color.a != 0)
                {
                    var textColor = mText.color;
                    var color = mMaterial.color;

                    if (mOutOfAreaHide || Hide)
                    {
                        // The factor grows by 200 per unit past the range, e.g. x = -0.01 gives 3,
                        // for a fade of 18 alpha per second.
                        var speedCoef = 1.0f;
                        if (mTransform.localPosition.x < 0)
                        {
                            speedCoef -= mTransform.localPosition.x * 200;
                        }
                        else if (mTransform.localPosition.x > 1)
                        {
                            speedCoef += (mTransform.localPosition.x - 1) * 200;
                        }

                        // Alpha is clamped at 0, and the background alpha follows the text.
                        textColor.a = Mathf.Max(0, textColor.a - Time.deltaTime * mHideSpeed * speedCoef);
                        color.a = textColor.a;
                    }
            
                    mText.color = textColor;
                    mMaterial.color = color;
                    // At full transparency both renderers are turned off.
                    if (textColor.a == 0)
                    {
                        mBackground.GetComponent<Renderer>().enabled = false;
                        mText.GetComponent<Renderer>().enabled = false;
                    }
                }
            }
            else
            {
                if (!mOutOfAreaHide && !Hide)
                {
                    if (mText.color.a != 1)
                    {
                        var textColor = mText.color;
                        var color = mMaterial.color;

                        textColor.a = Mathf.Min(1.0f, textColor.a + Time.deltaTime * mUnhideSpeed);
                        color.a = textColor.a;
                
                        mText.color = textColor;
                        mMaterial.color = color;
                
                        // Renderers come back on only once alpha passes 0.25, so the start of a
                        // fade-in is not drawn.
                        if (!mText.GetComponent<Renderer>().enabled && textColor.a > 0.25f)
                        {
                            mBackground.GetComponent<Renderer>().enabled = true;
                            mText.GetComponent<Renderer>().enabled = true;
                        }
                    }
                }
            }
        }
    }
}
