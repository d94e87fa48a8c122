/*
 * Builds a vertical legend of colour swatches with a label beside each and a value caption centred
 * on each swatch, then keeps it updated. SetValues must run first: it rebuilds every per-key
 * dictionary, and SetColors, SetText, SetColorTexts and Toggle find their rows through the
 * colorKeys passed there. Each row has one box collider. A click on it is mapped back to the row's
 * key and handed to the raiser callback. Toggle dims or restores a row by retargeting two colour
 * animations, which Update advances every frame.
 */
using System;
using System.Collections.Generic;
using Assets.Platform.Scripts.Animation;
using UnityEngine;

public class GraphPointLegend : MonoBehaviour
{
    /// <summary>
    /// Placeholder shown in a value caption when SetColorTexts is told that row's value is empty.
    /// </summary>
    private const string mIsEmptyValueText = "н/д";

    /// <summary>
    /// Multiplied by 10 to give the text size of every label and caption.
    /// </summary>
    public float CharacterSize = 1;
    /// <summary>
    /// Divided by transform.lossyScale.x to convert it to local units. It shifts labels right and
    /// narrows swatches by the same amount.
    /// </summary>
    public float CharacterOffset;
    public TextAnchor TextAnchor;

    private GameObject mTextPrefab;

    private Dictionary<string, TextMesh> mColorTexts;
    private Dictionary<string, TextMesh> mTexts;
    private Dictionary<string, Renderer> mQuads;
    /// <summary>
    /// Full-opacity base colour per key. Toggle derives both its bright and its dimmed targets from
    /// it.
    /// </summary>
    private Dictionary<string, Color> mColors;
    private Dictionary<String, bool> mEnableStates;
    /// <summary>
    /// Reverse lookup from a row's collider to its key, used by OnMouseClickEvent.
    /// </summary>
    private Dictionary<Collider, string> mColliderKeys;
    private Action<string> mRaiser;

    /// <summary>
    /// Per-key animators for swatch and label colours, each eased over 0.2 s toward the TargetValue
    /// that Toggle sets.
    /// </summary>
    Dictionary<string, AnimatedColor> mQuadAnimColors;
    Dictionary<string, AnimatedColor> mTextAnimColors;

    /// <summary>
    /// Every key in values must be a legend row, or the indexer throws. When emptyValues is given,
    /// it must also contain every key.
    /// </summary>
    public void SetColorTexts(Dictionary<string, string> values, Dictionary<string, bool> emptyValues = null)
    {
        foreach (var value in values)
        {
            mColorTexts[value.Key].text = emptyValues != null && emptyValues[value.Key] ? mIsEmptyValueText : value.Value;
        }
    }

    /// <summary>
    /// Unknown keys are ignored. The label takes quadColor while the caption takes textColor.
    /// mColors also takes quadColor, so a later Toggle brightens or dims from this new colour.
    /// </summary>
    public void SetColors(string key, Color textColor, Color quadColor)
    {
        if (mQuads.ContainsKey(key))
        {
            mColors[key] = quadColor;
            mColorTexts[key].color = textColor;
            mQuads[key].material.color = quadColor;
            mTexts[key].color = quadColor;
        }
    }

    public void SetText(string key, string text)
    {
        if (mTexts.ContainsKey(key))
        {
            mTexts[key].text = text;
        }
    }

    /// <summary>
    /// The lists are read in parallel by index, and values.Count decides the number of rows, so the
    /// other lists must be at least that long. colorKeys must be distinct, because each Add below
    /// throws on a duplicate.
    /// </summary>
    public void SetValues(List<string> values, List<string> colorTextvalues, List<Color> colors,
        List<string> colorKeys, Action<string> raiser = null, List<string> skins = null)
    {
        mRaiser = raiser;
        mColorTexts = new Dictionary<string, TextMesh>();
        mQuads = new Dictionary<string, Renderer>();
        mTexts = new Dictionary<string, TextMesh>();
        mColors = new Dictionary<string, Color>();
        mEnableStates = new Dictionary<string, bool>();
        mColliderKeys = new Dictionary<Collider, string>();
        mQuadAnimColors = new Dictionary<string, AnimatedColor>();
        mTextAnimColors = new Dictionary<string, AnimatedColor>();

        // The hidden template from a previous call is destroyed before a new one is built. The
        // clones below are independent copies of it.
        if (mTextPrefab != null)
            Destroy(mTextPrefab);
        var options = new TextOptions2D();
        options.Alignment = TextAlignment.Left;
        options.Anchor = TextAnchor;
        options.Color = Color.white;
        options.Size = CharacterSize * 10;
        options.Font = "PFDinDisplayPro-Regular";
        options.LineSpacing = 0.75f;
        mTextPrefab = TextFactory.GetText(string.Empty, Vector3.zero, Quaternion.identity, options, false);
        mTextPrefab.transform.parent = transform;
        mTextPrefab.transform.MoveToLayer(transform);
        mTextPrefab.transform.localScale = Vector3.one;
        mTextPrefab.transform.localRotation = Quaternion.identity;
        // The template stays inactive, so only the activated clones are visible.
        mTextPrefab.SetActive(false);
        // Rows split the unit height evenly and each swatch fills 90% of its slot. With 4 values,
        // yStep is 0.25 and ySize is 0.225, and row centres fall at -0.125, -0.375, -0.625 and
        // -0.875.
        var yStep = 1f/values.Count;
        var ySize = 1f/values.Count*0.9f;
        for (int i = 0; i < values.Count; i++)
        {
            var text = (GameObject) Instantiate(mTextPrefab);
            text.SetActive(true);
            // Turns literal backslash-n sequences in the incoming text into real line breaks.
            text.GetComponent<TextMesh>().text = values[i].Replace("\\n", "\n");
            var color = colors[i];
            // Alpha is forced to 1. The label uses 0.9 of this colour and the swatch 0.8, which
            // are the same factors Toggle restores.
            color.a = 1f;
            text.GetComponent<TextMesh>().color = color*0.9f;
            text.transform.parent = transform;
            text.transform.MoveToLayer(transform);
            text.transform.localPosition = new Vector3(1.25f + CharacterOffset/transform.lossyScale.x, -yStep*(i + 0.5f), 0);
            text.transform.localRotation = Quaternion.identity;
            GameObject plane = null;
            // A quad is used when there are no skins or this row's skin is empty. Otherwise a
            // skinned image is created.
            if (skins == null || string.IsNullOrEmpty(skins[i]))
            {
                plane = GameObject.CreatePrimitive(PrimitiveType.Quad);
                plane.GetComponent<Renderer>().material.shader = Shader.Find("Simple/Unlit");
                plane.GetComponent<Renderer>().material.color = colors[i]*0.8f;
                plane.transform.parent = transform;
                plane.transform.MoveToLayer(transform);
                // With offset o, the centre is 0.625 + 0.5o and the width is 1.25 - o, so the
                // swatch spans from x = o to x = 1.25, just left of the label at 1.25 + o.
                plane.transform.localPosition = new Vector3(0.625f + 0.5f*CharacterOffset/transform.lossyScale.x, -yStep*(i + 0.5f), 0);
                plane.transform.localScale = new Vector3(1.25f - CharacterOffset/transform.lossyScale.x, ySize, 1);
                plane.transform.localRotation = Quaternion.identity;
                // The primitive's own collider is removed. It is replaced below by a box that also
                // covers the label.
                Destroy(plane.GetComponent<Collider>());
            }
            else
            {
                // The image is built at 100x100 and later scaled by 0.01, so it gets the same
                // local size as a quad. It is placed at -yStep*i rather than at the row centre.
                var size = new IntSize(100, 100);
                var rect = NineUI.CreateImage(size, skins[i], Vector3.zero, false, transform.gameObject);
                rect.Colour = colors[i]*0.8f;
                rect.Start();
                plane = rect.gameObject;
                plane.transform.localPosition = new Vector3(0.125f + 0.5f * CharacterOffset / transform.lossyScale.x, -yStep * i, 0);
                plane.transform.localScale = new Vector3(1.25f - CharacterOffset / transform.lossyScale.x, ySize, 1)*0.01f;
                plane.transform.localRotation = Quaternion.identity;
                Destroy(plane.GetComponent<Collider>());
            }

            // The world bounds of label and swatch are merged, then converted into the swatch's
            // local space. This makes a click on either part hit the row.
            var bounds = text.GetComponent<Renderer>().bounds;
            bounds.Encapsulate(plane.GetComponent<Renderer>().bounds);
            var col = plane.AddComponent<BoxCollider>();
            col.center = plane.transform.InverseTransformPoint(bounds.center);
            col.size = new Vector3(bounds.size.x/plane.transform.lossyScale.x, bounds.size.y/plane.transform.lossyScale.y, bounds.size.z/plane.transform.lossyScale.z);

            // The caption is parented to the swatch and placed at z -0.01, so it moves with the
            // swatch and sits just in front of it.
            var curValueText = (GameObject) Instantiate(mTextPrefab);
            curValueText.SetActive(true);
            curValueText.GetComponent<TextMesh>().text = colorTextvalues[i];
            curValueText.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
            curValueText.GetComponent<TextMesh>().color = Color.black;
            curValueText.transform.parent = plane.transform;
            curValueText.MoveToLayer(plane);
            curValueText.transform.localPosition = skins == null || string.IsNullOrEmpty(skins[i])
                ? new Vector3(0, 0, -0.01f)
                : new Vector3(50f, -50f, -0.01f);
            curValueText.transform.localRotation = Quaternion.identity;

            mColorTexts.Add(colorKeys[i], curValueText.GetComponent<TextMesh>());
            mQuads.Add(colorKeys[i], plane.GetComponent<Renderer>());
            mTexts.Add(colorKeys[i], text.GetComponent<TextMesh>());
            mColors.Add(colorKeys[i], color);
            mEnableStates.Add(colorKeys[i], true);
            mColliderKeys.Add(col, colorKeys[i]);
            // plane and text are declared inside the loop, so each closure drives only its own
            // row's renderer.
            mQuadAnimColors.Add(colorKeys[i], new AnimatedColor(() => plane.GetComponent<Renderer>().material.color, c => plane.GetComponent<Renderer>().material.color = c) { TargetAnimationTime = 0.2f});
            mTextAnimColors.Add(colorKeys[i], new AnimatedColor(() => text.GetComponent<TextMesh>().color, c => text.GetComponent<TextMesh>().color = c) { TargetAnimationTime = 0.2f });
            // The click handler is registered per row collider. OnMouseClickEvent then resolves
            // which key was hit.
            InputMaster.Instance.AddPointClickEventHandler(col, OnMouseClickEvent);
        }
    }

    /// <summary>
    /// Unknown keys are ignored. Enabling restores the 0.8 swatch and 0.9 label factors. Disabling
    /// targets 0.4 brightness and grey. The caption renderer is shown or hidden at once, while the
    /// colours animate.
    /// </summary>
    public void Toggle(string key)
    {
        if (!mEnableStates.ContainsKey(key))
            return;
        mEnableStates[key] = !mEnableStates[key];
        if (mEnableStates[key])
        {
            mQuadAnimColors[key].TargetValue = mColors[key] * 0.8f;
            mTextAnimColors[key].TargetValue = mColors[key] * 0.9f;
            mColorTexts[key].GetComponent<Renderer>().enabled = true;
        }
        else
        {
            mQuadAnimColors[key].TargetValue = mColors[key] * 0.4f;
            mTextAnimColors[key].TargetValue = Color.grey;
            mColorTexts[key].GetComponent<Renderer>().enabled = false;
        }
    }

    /// <summary>
    /// Advances every row's colour animations once per frame toward their current targets.
    /// </summary>
    void Update()
    {
        mQuadAnimColors.ForEach(arg => arg.Value.Update());
        mTextAnimColors.ForEach(arg => arg.Value.Update());
    }

    /// <summary>
    /// Does nothing when no raiser was passed to SetValues or the collider is not a legend row.
    /// </summary>
    private void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
    {
        if(mRaiser == null)
            return;
        string key;
        if (!mColliderKeys.TryGetValue(col, out key))
            return;
        mRaiser(key);
    }
}
