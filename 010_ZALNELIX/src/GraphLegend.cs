/*
 * Builds a clickable graph legend of one row per key, each with a caption, a coloured swatch (a
 * plain quad or a skinned image), a value label on the swatch and a box collider. SetValues must
 * run first: it creates all per-key dictionaries that SetColorTexts, SetColors, SetText and Toggle
 * index into. A click on a row's collider is mapped back to its key and passed to the raiser
 * callback. Toggle flips a key's enabled state and sets colour targets, and Update moves the
 * animated colours toward them every frame.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Assets.Platform.Scripts.Animation;

public class GraphLegend : MonoBehaviour
{
	const string mIsEmptyValueText = "н/д";
	
	public float CharacterSize = 1;
	/// <summary>
	/// World-space gap at the left of each row, divided by lossyScale.x wherever it is used so it
	/// becomes a local offset.
	/// </summary>
	public float CharacterOffset;

	public TextAnchor TextAnchor;

    GameObject mTextPrefab;
	Dictionary<string, TextMesh> mColorTexts;
	Dictionary<string, TextMesh> mTexts;
	Dictionary<string, Renderer> mQuads;
	Dictionary<string, AreaGraphControlScript.ColorSet> mColors;
	Dictionary<string, bool> mEnableStates;
	Dictionary<Collider, string>  mColliderKeys;
	/// <summary>
	/// Callback given the clicked row's key; when null, clicks are ignored.
	/// </summary>
	Action<string> mRaiser;

	Dictionary<string, AnimatedColor> mQuadAnimColors;
	Dictionary<string, AnimatedColor> mTextAnimColors;

	public void SetColorTexts(Dictionary<string, string> values, Dictionary<string, bool> emptyValues = null)
	{
		foreach (var pair in values)
		{
            // Every key in values must exist in mColorTexts, and in emptyValues when that is
            // given, or the dictionary indexer throws.
            mColorTexts[pair.Key].text = emptyValues != null && emptyValues[pair.Key] 
				? mIsEmptyValueText
                : pair.Value;
		}
	}

    public void SetColors(string key, Color textColor, Color quadColor)
    {
        if (mQuads.ContainsKey(key))
        {
            mColors[key].LegendRectEnabledColor = quadColor;
            // Dimmed colour for the disabled state, with alpha reset so it stays opaque: (1, 0.5,
            // 0, 1) * 0.4 gives (0.4, 0.2, 0, 0.4), then alpha becomes 1. The caption takes
            // quadColor here, but Toggle later animates it back to the stored caption colours.
            mColors[key].LegendRectDisabledColor = quadColor * 0.4f;
            mColors[key].LegendRectDisabledColor.a = 1;
            mColorTexts[key].color = textColor;
            mQuads[key].material.color = mColors[key].LegendRectEnabledColor;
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
	/// The lists are read in parallel by index, so colors, colorKeys, colorTextvalues and a
	/// non-null skins need at least values.Count entries; a duplicate key throws on Add. Each call
	/// replaces every dictionary.
	/// </summary>
	public void SetValues(List<string> values, List<string> colorTextvalues, List<AreaGraphControlScript.ColorSet> colors, List<string> colorKeys, Action<string> raiser = null, List<string> skins = null)
	{
		mRaiser = raiser;
		mColorTexts = new Dictionary<string, TextMesh>();
		mQuads = new Dictionary<string, Renderer>();
		mTexts = new Dictionary<string, TextMesh>();
		mColors = new Dictionary<string, AreaGraphControlScript.ColorSet>();
		mEnableStates = new Dictionary<string, bool>();
		mColliderKeys = new Dictionary<Collider, string>();
		mQuadAnimColors = new Dictionary<string, AnimatedColor>();
		mTextAnimColors = new Dictionary<string, AnimatedColor>();
		// The hidden template from an earlier call is destroyed before a new one is made from the
		// current CharacterSize and TextAnchor.
		if(mTextPrefab != null)
		{
			Destroy(mTextPrefab);
		}

        // Создаем дефолтный текст
        var textOpts = new TextOptions2D();
        textOpts.Alignment = TextAlignment.Left; //выравнивание
        textOpts.Anchor = TextAnchor;
        textOpts.Color = Color.white; //цвет текста
        textOpts.Size = CharacterSize * 10f; //размер шрифта
        textOpts.Font = "PFDinDisplayPro-Regular"; //имя шрифта
        textOpts.LineSpacing = 0.75f; //межстрочный интервал
        mTextPrefab = TextFactory.GetText(string.Empty, Vector3.zero, Quaternion.identity, textOpts);
		mTextPrefab.transform.parent = transform;
		mTextPrefab.MoveToLayer(transform);
        mTextPrefab.transform.localScale = Vector3.one;
        mTextPrefab.transform.localRotation = Quaternion.identity;
        mTextPrefab.SetActive(false);

		// Rows share a height of 1 in local units: with 4 values partSize is 0.25, row centres sit
		// at y = -0.125, -0.375 and so on, and swatches are 0.225 high, leaving a gap. With no
		// values the loop does not run.
		var partSize =  (1f) / values.Count;
		var lineSize = (1f) / values.Count * 0.9f;
		for(var i = 0; i < values.Count; ++i)
		{
			// clone prefab
			var text = (GameObject)Instantiate(mTextPrefab);
			text.SetActive(true);
			// assign text and color
			text.GetComponent<TextMesh>().text = (values[i]).Replace("\\n", "\n");
            Color color = colors[i].LegendCaptionEnabledColor;
			text.GetComponent<TextMesh>().color = color * 0.9f;
			text.transform.parent = transform;
			text.MoveToLayer(transform);
			// place to good position
			text.transform.localPosition = new Vector3(1 + CharacterOffset/ transform.lossyScale.x, -partSize * (i + 0.5f), 0);
			text.transform.localRotation = Quaternion.identity;

            //создание квада
		    GameObject plane = null;
            if (skins == null || string.IsNullOrEmpty(skins[i]))
            {

                plane = GameObject.CreatePrimitive(PrimitiveType.Quad);
                plane.GetComponent<Renderer>().material.shader = Shader.Find("Simple/Unlit");
                plane.GetComponent<Renderer>().material.color = colors[i].LegendRectEnabledColor;
                plane.transform.parent = transform;
                plane.MoveToLayer(transform);
                // Centre 0.5 + 0.5o and width 1 - o put the swatch's left edge at o and its right
                // edge at 1, so the caption at x = 1 + o starts just after it.
                plane.transform.localPosition = new Vector3(0.5f + 0.5f * CharacterOffset / transform.lossyScale.x, -partSize * (i + 0.5f), 0);
                plane.transform.localScale = new Vector3(1 - CharacterOffset / transform.lossyScale.x, lineSize, 1);
                plane.transform.localRotation = Quaternion.identity;
                // The quad primitive's own collider is removed; the BoxCollider added below
                // replaces it.
                Destroy(plane.GetComponent<Collider>());
            }
            else
            {
                var size = new IntSize(100, 100);
                var rect = NineUI.CreateImage(size, skins[i], Vector3.zero, false, gameObject);
                rect.Colour = colors[i].LegendRectEnabledColor;
                plane = rect.gameObject;
                // The image is 100 by 100 units scaled by 0.01, giving the same one-unit size as
                // the quad, and it is placed from the row's top (-partSize * i) rather than its
                // centre.
                plane.transform.localPosition = new Vector3(0f + 0.5f * CharacterOffset / transform.lossyScale.x, -partSize * i, 0);
                plane.transform.localScale = new Vector3(1 - CharacterOffset / transform.lossyScale.x, lineSize, 1) * 0.01f;
                plane.transform.localRotation = Quaternion.identity;
                Destroy(plane.GetComponent<Collider>());
                
            }
		    // The collider spans both caption and swatch, so a click on either selects the row;
		    // world bounds are turned into the swatch's local space by dividing by its lossyScale.
		    var bounds = text.GetComponent<Renderer>().bounds;
            bounds.Encapsulate(plane.GetComponent<Renderer>().bounds);

            var boxCollider = plane.AddComponent<BoxCollider>();
		    boxCollider.center = plane.transform.InverseTransformPoint(bounds.center);
		    boxCollider.size = new Vector3(bounds.size.x / plane.transform.lossyScale.x,
		        bounds.size.y / plane.transform.lossyScale.y, bounds.size.z/plane.transform.lossyScale.z);

            //создание значений цветов в квадах
		    var colorText = (GameObject)Instantiate(mTextPrefab);
		    colorText.SetActive(true);
		    colorText.GetComponent<TextMesh>().text = colorTextvalues[i];
		    colorText.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
		    colorText.GetComponent<TextMesh>().color = colors[i].LegendValueColor;
		    colorText.transform.parent = plane.transform;
		    colorText.MoveToLayer(plane);
		    // On a skinned image the label is moved by half of its 100 by 100 size, and it is
		    // nudged slightly toward the camera on -z in both cases.
		    colorText.transform.localPosition = skins == null || string.IsNullOrEmpty(skins[i])
                ? new Vector3(0, 0, -0.01f)
                : new Vector3(50f, -50f, -0.01f);
            colorText.transform.localRotation = Quaternion.identity;

            mColorTexts.Add(colorKeys[i], colorText.GetComponent<TextMesh>());
		    mQuads.Add(colorKeys[i], plane.GetComponent<Renderer>());
			mTexts.Add(colorKeys[i], text.GetComponent<TextMesh>());
			mColors.Add(colorKeys[i], colors[i]);
            mEnableStates.Add(colorKeys[i], true);
			mColliderKeys.Add(boxCollider, colorKeys[i]);
			// The lambdas capture this iteration's plane and text, so each key animates its own
			// objects.
			mQuadAnimColors.Add(colorKeys[i], new AnimatedColor(
				() => plane.GetComponent<Renderer>().material.color,
				c => { 
					plane.GetComponent<Renderer>().material.color = c; 
				})
				{
					TargetAnimationTime = 0.2f
				}
			);

			mTextAnimColors.Add(colorKeys[i], new AnimatedColor(
				() => text.GetComponent<TextMesh>().color,
				c => { 
					text.GetComponent<TextMesh>().color = c; 
				})
				{
					TargetAnimationTime = 0.2f
				}
			);
			
			InputMaster.Instance.AddPointClickEventHandler(boxCollider, OnMouseClickEvent);
		}
	}

	public void Toggle(string key)
	{
		// Unknown keys, or calls before SetValues has added the key, are ignored.
		if(!mEnableStates.ContainsKey(key))
		{
			return;
		}

		mEnableStates[key] = !mEnableStates[key];

		if(mEnableStates[key])
		{

            mQuadAnimColors[key].TargetValue = mColors[key].LegendRectEnabledColor;
			mTextAnimColors[key].TargetValue = mColors[key].LegendCaptionEnabledColor;
            // The value label is shown or hidden at once, while the colours fade to their targets
            // during later Update calls.
            mColorTexts[key].GetComponent<Renderer>().enabled = true;
		}
		else
		{
            mQuadAnimColors[key].TargetValue = mColors[key].LegendRectDisabledColor;
            mTextAnimColors[key].TargetValue = mColors[key].LegendCaptionDisabledColor;
            mColorTexts[key].GetComponent<Renderer>().enabled = false;
		}
	}

	void Update()
	{
		// Each animated colour is advanced every frame so the targets set by Toggle take effect.
		mQuadAnimColors.ForEach(arg => arg.Value.Update());
		mTextAnimColors.ForEach(arg => arg.Value.Update());
	}

	void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
	{
		if (mRaiser == null)
			return;

		string key;
		// Colliders registered by an earlier SetValues call are no longer in the map and are
		// ignored.
		if (!mColliderKeys.TryGetValue(col, out key))
			return;
		// Only the key is reported; the row is not toggled here unless the raiser calls Toggle.
		mRaiser(key);
	}
}
