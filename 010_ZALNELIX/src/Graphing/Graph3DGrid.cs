/*
 * Fades a grid mesh in and out and passes grid layout values to its material's shader properties.
 * Every accessor first calls GetMaterial, which caches the Renderer and its material on first use,
 * so the setters work before Update has run. Visible only records the target state. Update then
 * moves mAlpha toward 1 or 0 each frame and switches the renderer on or off at the ends of the
 * fade.
 */
using System.Linq;
using UnityEngine;

namespace Graphing
{
    public class Graph3DGrid : MonoBehaviour
    {
        private Material mMaterial;
        private Renderer mRenderer;
        private bool mVisible;
        private float mAlpha;
        /// <summary>
        /// Alpha change per second. For example, 2 gives a full fade in half a second.
        /// </summary>
        public float VisibleSpeed;

        public bool Visible
        {
            get { return mVisible; }
            set
            {
                GetMaterial();
                mVisible = value;
                // This pushes the current alpha, not the target. If the grid is fully transparent
                // the renderer is switched off here, and Update switches it back on once alpha
                // starts rising.
                mRenderer.material.SetFloat("_Alpha", mAlpha);
                if (mAlpha == 0)
                {
                    mRenderer.enabled = false;
                }
            }
        }

        public float Scale
        {
            set
            {
                GetMaterial();
                mMaterial.SetFloat("_Scale", value);
            }
        }

        public float Move
        {
            set
            {
                GetMaterial();
                mMaterial.SetFloat("_Move", value);
                var obScale = transform.lossyScale;
                // Also gives the shader the object's current world scale along with the offset.
                mMaterial.SetVector("_ObjectScale", obScale);
            }
        }

        public float XCount
        {
            get
            {
                GetMaterial();
                return mMaterial.GetFloat("_XCount");
            }
            set
            {
                GetMaterial();
                mMaterial.SetFloat("_XCount", value);
            }
        }

        public float YCount
        {
            get
            {
                GetMaterial();
                return mMaterial.GetFloat("_YCount");
            }
            set
            {
                GetMaterial();
                mMaterial.SetFloat("_YCount", value);
            }
        }

        private void GetMaterial()
        {
            if (mMaterial == null)
            {
                mMaterial = GetComponent<Renderer>().material;
            }
            if (mRenderer == null)
            {
                mRenderer = GetComponent<Renderer>();
            }

        }

        void Update()
        {
            GetMaterial();

            if (Visible && mAlpha != 1)
            {
                // Example: VisibleSpeed 2 at 0.1 s per frame adds 0.2, so alpha reaches 1 after
                // five frames. The clamp stops overshoot, which lets the != 1 test end the fade.
                mAlpha += Time.deltaTime * VisibleSpeed;
                mAlpha = Mathf.Min(1, mAlpha);
                mMaterial.SetFloat("_Alpha", mAlpha);
                if (!mRenderer.enabled)
                {
                    mRenderer.enabled = true;
                }
            }
            else if (!Visible && mAlpha != 0)
            {
                mAlpha -= Time.deltaTime * VisibleSpeed;
                mAlpha = Mathf.Max(0, mAlpha);
                mRenderer.material.SetFloat("_Alpha", mAlpha);
                if (mAlpha == 0)
                {
                    mRenderer.enabled = false;
                }
            }
        }

    }
}
