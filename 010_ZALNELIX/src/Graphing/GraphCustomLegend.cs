/*
 * Builds a vertical legend of rows, each with a coloured Graph3DChecker, a text label and an
 * optional text drawn over the checker. SetValues creates a hidden text template and copies it for
 * each row, and it adds the new rows to the existing lists. Update fades every row except the one
 * at MainElemenetIndex by toggling Hide. The main row stays visible and slides between its normal
 * place and a checker position, and its label switches to CollapsedTitle while hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Graphing
{
    public class GraphCustomLegend : MonoBehaviour
    {
        public float ObjectSize = 1;
        public float CharacterSize = 1;
        private GameObject mTextPrefab;
        public TextAnchor TextAnchor;

        public bool Hide;
        public float HideSpeed;
        private float mAlpha;
        private float mElapsedTime;

        public bool ColorizeText;

        private List<MeshRenderer[]> mElementRenderers;
        private List<TextMesh> mLegendTextMeshes;
        private Dictionary<string, TextMesh> mColorTextMeshes;

        public string MainGraphColorKey;

        /// <summary>
        /// Row whose checker stays visible while the legend is hidden.
        /// </summary>
        public int MainElemenetIndex;

        public Graph3DChecker CheckerPrefab;
        public float CheckerDepth;
        /// <summary>
        /// Vertical place of the main checker while hidden. It is clamped to
        /// ObjectSize..1-ObjectSize.
        /// </summary>
        public float CheckerPosition;
        public string CollapsedTitle;
        public List<Graph3DChecker> Checkers;
        private string mMainLegendText;

        private Vector3 mDefaultLocalPosition;
        private Vector3 mCheckerLocalPosition;

        public float Offset;

        /// <summary>
        /// Updates texts registered under colorKeys by SetValues. A key that was not registered
        /// throws, as with any Dictionary indexer.
        /// </summary>
        public void SetColorTexts(Dictionary<string, string> values)
        {
            foreach (var pair in values)
            {
                mColorTextMeshes[pair.Key].text = pair.Value;
            }
        }

        public void SetValues(List<string> values, List<Color> colors, List<string> colorKeys)
        {
            // Passes no color texts, so no checker gets an overlay label.
            SetValues(values, null, colors, colorKeys);
            Update();
        }

        public void SetValues(List<string> values, List<string> colorTextValues, List<Color> colors, List<string> colorKeys)
        {
            if (mElementRenderers == null)
            {
                mElementRenderers = new List<MeshRenderer[]>();
            }
            if (Checkers == null)
            {
                Checkers = new List<Graph3DChecker>();
            }
            if (mLegendTextMeshes == null)
            {
                mLegendTextMeshes = new List<TextMesh>();
            }
            if (mColorTextMeshes == null)
            {
                mColorTextMeshes = new Dictionary<string, TextMesh>();
            }
            // The text template is rebuilt on each call, so CharacterSize and TextAnchor changes
            // take effect.
            if (mTextPrefab != null)
            {
                Destroy(mTextPrefab);
            }

            var opt = new TextOptions2D();
            opt.Alignment = TextAlignment.Left;
            opt.Anchor = TextAnchor;
            opt.Color = Color.white;
            opt.Size = CharacterSize;
            opt.Font = "PFDinDisplayPro-Bold";
            opt.LineSpacing = 0.75f;
            mTextPrefab = TextFactory.GetText(string.Empty, Vector3.zero, Quaternion.identity, opt, false);
            mTextPrefab.transform.parent = transform;
            mTextPrefab.MoveToLayer(transform);
            mTextPrefab.transform.localScale = Vector3.one;
            mTextPrefab.transform.localRotation = Quaternion.identity;
            // The template stays inactive. Only the copies made below are shown.
            mTextPrefab.SetActive(false);

            // Height of one row in the legend's local units.
            float objectScale = ObjectSize + Offset;
            for (var i = 0; i < values.Count; i++)
            {
                var elementRoot = new GameObject("Element_" + i);
                elementRoot.transform.parent = transform;
                elementRoot.MoveToLayer(transform);
                // Rows stack downward so that the last one ends at y = -1. Example: 3 rows with
                // ObjectSize 0.2 and Offset 0.05 give a row height of 0.25 and rows at -0.25, -0.5
                // and -0.75.
                elementRoot.transform.localPosition = new Vector3(0, -i * objectScale - (1f - values.Count * objectScale), 0);
                elementRoot.transform.localRotation = Quaternion.identity;
                elementRoot.transform.localScale = Vector3.one * objectScale;
                if (i == MainElemenetIndex)
                {
                    mDefaultLocalPosition = new Vector3(0, -i * objectScale - (1f - values.Count * objectScale), 0);
                    // The z offset moves the collapsed checker forward by CheckerDepth.
                    mCheckerLocalPosition = new Vector3(0, -Mathf.Clamp(CheckerPosition, ObjectSize, 1 - ObjectSize), -CheckerDepth);

                    mMainLegendText = values[i];
                }

                var checkerGo = (Graph3DChecker)Instantiate(CheckerPrefab);
                checkerGo.SwitchMode(true);
                checkerGo.GetComponent<Collider>().enabled = true;
                var checkerObj = checkerGo.gameObject;
                Checkers.Add(checkerGo);
                var size = checkerObj.GetMeshBounds().size;
                foreach (var rend in checkerObj.GetComponentsInChildren<MeshRenderer>())
                {
                    rend.material.color = colors[i];
                }

                checkerObj.transform.parent = elementRoot.transform;
                checkerObj.MoveToLayer(elementRoot);
                // The checker sits a padding gap from the left and is centred vertically on its
                // row. Offset is divided by objectScale because the row root is scaled by it.
                checkerObj.transform.localPosition = new Vector3(Offset / objectScale * 2 + size.x * 0.5f, -size.y * 0.5f, 0);
                checkerObj.transform.localScale = Vector3.one;

                var label = (GameObject)Instantiate(mTextPrefab);
                label.SetActive(true);
                // A literal backslash-n in the data becomes a real line break.
                label.GetComponent<TextMesh>().text = values[i].Replace("\\n", "\n");
                label.GetComponent<TextMesh>().color = ColorizeText ? colors[i] : Color.white;
                label.transform.parent = elementRoot.transform;
                label.MoveToLayer(elementRoot);
                label.transform.localPosition = new Vector3(size.x + 3 * Offset / objectScale, -size.y * 0.5f, 0);
                label.transform.localRotation = Quaternion.identity;
                label.transform.localScale = Vector3.one;
                mLegendTextMeshes.Add(label.GetComponent<TextMesh>());

                // An overlay is made only for rows whose color text is not empty. It is centred on
                // the checker and drawn slightly in front of it.
                if (colorTextValues != null && colorTextValues.Count > 0 && colorTextValues[i].Length > 0)
                {
                    var propText = (GameObject)Instantiate(mTextPrefab);
                    propText.SetActive(false);
                    propText.GetComponent<TextMesh>().text = colorTextValues[i].Replace("\\n", "\n");
                    propText.GetComponent<TextMesh>().color = Color.black;
                    propText.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
                    propText.transform.parent = elementRoot.transform;
                    propText.MoveToLayer(elementRoot);
                    propText.transform.localPosition = new Vector3(Offset / objectScale + size.x * 0.5f, -size.y * 0.5f, -0.1f);
                    propText.transform.localRotation = Quaternion.identity;
                    propText.transform.localScale = Vector3.one;

                    // Dictionary.Add throws if two rows share a colour key.
                    mColorTextMeshes.Add(colorKeys[i], propText.GetComponent<TextMesh>());

                    checkerGo.Label = propText;
                }

                var rends = elementRoot.GetComponentsInChildren<MeshRenderer>();

                mElementRenderers.Add(rends);
            }

            // New rows start fully transparent and fade in through Update.
            mAlpha = 0;
            Update();
        }

        private void UpdateRenderers()
        {
            if (mElementRenderers == null)
                return;

            for (int i = 0; i < mElementRenderers.Count; i++)
            {
                // The main row is skipped, so its renderers keep their alpha whether the legend is
                // hidden or shown.
                if (i == MainElemenetIndex)
                    continue;
                var rends = mElementRenderers[i];
                foreach (var rend in rends)
                {
                    var color = rend.material.color;
                    color.a = mAlpha;
                    rend.material.color = color;

                    if (mAlpha == 0 && rend.enabled)
                    {
                        rend.enabled = false;
                    }
                    else if (mAlpha > 0 && !rend.enabled)
                    {
                        rend.enabled = true;
                    }
                }
            }
        }

        public void Update()
        {
            if (Hide)
            {
                // Alpha moves by HideSpeed per second toward 0 when hidden and toward 1 otherwise.
                mAlpha -= Time.deltaTime * HideSpeed;
                mAlpha = Mathf.Max(0, mAlpha);
            }
            else if (!Hide)
            {
                mAlpha += Time.deltaTime * HideSpeed;
                mAlpha = Mathf.Min(1, mAlpha);
            }
            UpdateRenderers();

            // Only the main row needs work here, so the loop stops once it reaches it.
            for (int i = 0; i < Checkers.Count; i++)
            {
                if (i == MainElemenetIndex)
                {
                    mLegendTextMeshes[i].text = Hide ? CollapsedTitle : mMainLegendText;
                    Checkers[i].SwitchMode(true);
                    Checkers[i].SwitchExposeMode(!Hide);
                    Checkers[i].GetComponent<Collider>().enabled = true;
                    // Alpha 0 puts the main row's root at the checker position and alpha 1 at its
                    // normal row place. It slides between the two as the fade runs.
                    Checkers[i].transform.parent.localPosition = Vector3.Lerp(mCheckerLocalPosition, mDefaultLocalPosition, mAlpha);
                    break;
                }
            }
        }
    }
}
