/*
 * Controls a grid shader through the material instance of this object's Renderer. Every member
 * calls GetMaterial first, which fetches the material lazily, then writes shader properties such
 * as the line and fill colours, the empty-values texture, scale, move, counts and Y offset, or
 * replaces the keyword list. XLines and YLines are stored so that UpdateKeywords can resend both
 * line keywords together. GridMode and UpdateKeywords both overwrite shaderKeywords completely, so
 * whichever runs last decides the active keywords.
 */
using UnityEngine;

namespace Graphing
{
    public class GraphGrid : MonoBehaviour
    {
        private Material mMaterial;
        private bool mXLines;
        private bool mYLines;

        public void SetEmptyValuesTexture(Texture2D texture)
        {
            GetMaterial();
            this.mMaterial.SetTexture("_EmptyValuesTex", texture);
        }

        public void SetColors(Color firstLineColor, Color secondLineColor, Color firstFillColor, Color secondFillColor)
        {
            GetMaterial();
            mMaterial.SetColor("_FirstLineColor", firstLineColor);
            mMaterial.SetColor("_SecondLineColor", secondLineColor);
            mMaterial.SetColor("_FirstFillColor", firstFillColor);
            mMaterial.SetColor("_SecondFillColor", secondFillColor);
        }

        public Color GetColor(string colorName)
        {
            GetMaterial();
            return mMaterial.GetColor(colorName);
        }

        /// <summary>
        /// Write-only; setting either flag resends both line keywords.
        /// </summary>
        public bool XLines
        {
            set { mXLines = value; UpdateKeywords(); }
        }

        public bool YLines
        {
            set { mYLines = value; UpdateKeywords(); }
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

        public float YOffset
        {
            get
            {
                GetMaterial();
                return mMaterial.GetFloat("_YOffset");
            }
            set
            {
                GetMaterial();
                mMaterial.SetFloat("_YOffset", value);
            }
        }

        /// <summary>
        /// Replaces the whole keyword list with this single keyword, dropping any LINES_* keywords
        /// set through XLines or YLines.
        /// </summary>
        public string GridMode
        {
            set
            {
                GetMaterial();
                mMaterial.shaderKeywords = new[] { value };
            }
        }

        /// <summary>
        /// Renderer.material gives a per-renderer material instance; caching it lets every later
        /// property call reach the same instance. A Renderer must be on this GameObject.
        /// </summary>
        private void GetMaterial()
        {
            if (mMaterial == null)
            {
                mMaterial = GetComponent<Renderer>().material;
            }
        }

        private void UpdateKeywords()
        {
            GetMaterial();
            // With XLines true and YLines false this sends {"LINES_X", "LINES_OFF"}; with both
            // false, LINES_OFF appears twice.
            mMaterial.shaderKeywords = new[] { mXLines ? "LINES_X" : "LINES_OFF", mYLines ? "LINES_Y" : "LINES_OFF"};
        }
    }
}
