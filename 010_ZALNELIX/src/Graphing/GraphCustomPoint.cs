/*
 * Places a labelled marker in its parent's local space and shows or hides it using a value that
 * ramps between 0 and 1 each frame. Init must run before the position setters, ResetScale or
 * Update, because it caches the transform and child renderers they use. Update counts a local x
 * outside 0 to 1 as out of area. While hidden or out of area the value falls and the renderers are
 * disabled at zero; otherwise it rises and they are re-enabled once it passes 0.25.
 */
using System.Linq;
using UnityEngine;

namespace Graphing
{
    public class GraphCustomPoint : MonoBehaviour
    {
        private Transform mTransform;
        private Vector3 mInitialPosition;
        private bool mOutOfAreaHide;
        /// <summary>
        /// Ramp value kept within 0 to 1; here it only decides when the renderers switch off or
        /// back on.
        /// </summary>
        private float mAlpha;
        private Renderer[] mRenderers;
        private float mHideSpeed = 6f;
        private float mUnhideSpeed = 3f;

        public TextMesh Text;
        public TextMesh SubText;

        public string Title { set { Text.text = value; } }
        public string Subtitle { set { SubText.text = value; } }

        public float Size;

        public bool Hide;

        public bool IsOutOfArea { get { return mOutOfAreaHide; } }

        public float YPosition
        {
            set
            {
                var textSize = Text.GetComponent<Renderer>().bounds.size;
                var localPosition = mTransform.localPosition;
                localPosition.y = value - textSize.y / mTransform.parent.lossyScale.y * 0f;
                mTransform.localPosition = localPosition;
            }
        }

        public float XPosition
        {
            set
            {
                var localPosition = mTransform.localPosition;
                localPosition.x = value;
                mTransform.localPosition = localPosition;
            }
        }

        public void ResetScale()
        {
            // Dividing by the parent's lossy scale keeps the marker's world size at Size; for
            // example, Size 2 under a parent scaled 4 gives a local scale of 0.5.
            mTransform.localScale = new Vector3(Size / mTransform.parent.lossyScale.x, Size / mTransform.parent.lossyScale.y, Size / mTransform.parent.lossyScale.z);
        }

        public void Init()
        {
            mTransform = transform;
            mRenderers = GetComponentsInChildren<Renderer>();
            // Raising each render queue by one draws these renderers after others that share the
            // original queue value.
            mRenderers.ForEach(r => { r.material.renderQueue++; });

            Text.GetComponent<Renderer>().material.shader = Shader.Find("GUI/Text Shader (ZTest LEqual)");
            SubText.GetComponent<Renderer>().material.shader = Shader.Find("GUI/Text Shader (ZTest LEqual)");
        }

        private void Update()
        {
            if (mTransform.localPosition.x < 0f || mTransform.localPosition.x > 1f)
            {
                mOutOfAreaHide = true;
            }
            else
            {
                mOutOfAreaHide = false;
            }

            if (mOutOfAreaHide || Hide)
            {
                if (mAlpha != 0f || mRenderers.Any(r => r.enabled))
                {

                    if (mOutOfAreaHide || Hide)
                    {
                        float acceleration = 1f;

                        if (mTransform.localPosition.x < 0f)
                        {
                            // The farther past an edge, the faster the fade: x of -0.01 gives
                            // acceleration 1 + 2 = 3.
                            acceleration -= mTransform.localPosition.x * 200f;
                        }
                        else if (mTransform.localPosition.x > 1f)
                        {
                            acceleration += (mTransform.localPosition.x - 1f) * 200f;
                        }

                        // At speed 6 and acceleration 1, a value of 1 reaches zero in about a
                        // sixth of a second.
                        mAlpha = Mathf.Max(0f, mAlpha - Time.deltaTime * mHideSpeed * acceleration);
                    }

                    if (mAlpha == 0f)
                    {
                        mRenderers.ForEach(r => { r.enabled = false; });
                    }
                }
            }
            else if (!mOutOfAreaHide && !Hide && mAlpha != 1f)
            {
                mAlpha = Mathf.Min(1, mAlpha + Time.deltaTime * mUnhideSpeed);

                // The Text renderer's state stands for all of them, since they are enabled and
                // disabled together.
                if (!Text.GetComponent<Renderer>().enabled && mAlpha > 0.25f)
                {
                    mRenderers.ForEach(r => { r.enabled = true; });
                }
            }
        }
    }
}
