/*
 * Drives a stretchable plate with four corner bones and four copies of one label, and fades it in
 * and out. SetSize moves the bones to plus or minus half the length and to the given height, and
 * SetText fills the labels, switches their shader and stores the base text color. Update moves
 * mElapsedTime toward Duration while Hide is set and back toward zero otherwise. Curve maps that
 * fraction to an alpha, which is written to the materials and to the text color. SetText should
 * run before any fade, because the fade scales the color it stores.
 */
using System;
using System.Linq;
using UnityEngine;

public class RastabladePlatform : MonoBehaviour 
{
	public Transform LBBone;
	public Transform RBBone;
	public Transform LTBone;
	public Transform RTBone;
    public TextMesh LeftText;
    public TextMesh RightText;
    public TextMesh LeftTextIn;
    public TextMesh RightTextIn;
	public Renderer[] Renderers; 
	public float Duration;
    public AnimationCurve Curve;
    public bool Hide = false;
    float mElapsedTime;
    Color mTextColor;

    public void SetSize(float length, float height) 
	{
		LBBone.localPosition = new Vector3(length * 0.5f, 0f, 0f);
		RBBone.localPosition = new Vector3(-length * 0.5f, 0f, 0f);
		LTBone.localPosition = new Vector3(length * 0.5f, 0f, height);
		RTBone.localPosition = new Vector3(-length * 0.5f, 0f, height);
        // Labels sit halfway up the height at each side.
        Vector3 localpos = new Vector3(length * 0.5f, height * 0.5f, 0f);
        LeftTextIn.transform.localPosition = localpos;
        LeftText.transform.localPosition = localpos;
        localpos = new Vector3(-length * 0.5f, height * 0.5f, 0f);
        RightTextIn.transform.localPosition = localpos;
        RightText.transform.localPosition = localpos;
	}

	public void SetText(string text)
	{
		// Turns the two-character sequence backslash-n into a real line break.
		text = text.Replace("\\n", Environment.NewLine);
		LeftText.text = text;
		RightText.text = text;
        LeftTextIn.text = text;
        RightTextIn.text = text;
		RightText.GetComponent<Renderer>().material.shader = Shader.Find("GUI/Text Shader (ZTest LEqual, Cull Back)");
		LeftText.GetComponent<Renderer>().material.shader = Shader.Find("GUI/Text Shader (ZTest LEqual, Cull Back)");
		LeftTextIn.GetComponent<Renderer>().material.shader = Shader.Find("GUI/Text Shader (ZTest LEqual, Cull Back)");
		RightTextIn.GetComponent<Renderer>().material.shader = Shader.Find("GUI/Text Shader (ZTest LEqual, Cull Back)");
		// Each label material moves one render queue slot later.
		LeftText.GetComponent<Renderer>().material.renderQueue++;
        RightText.GetComponent<Renderer>().material.renderQueue++;
        LeftTextIn.GetComponent<Renderer>().material.renderQueue++;
        RightTextIn.GetComponent<Renderer>().material.renderQueue++;
        // Stored as the full-opacity base for the fade in Update.
        mTextColor = LeftText.color;
	}

    void Update()
    {
        bool update = false;
        if (Hide && mElapsedTime != Duration)
        {
            mElapsedTime += Time.deltaTime;
            // Clamping to Duration lets the exact comparison above stop the fade.
            mElapsedTime = Mathf.Min(mElapsedTime, Duration);
            update = true;
        }
        else if (!Hide && mElapsedTime != 0f)
        {
            mElapsedTime -= Time.deltaTime;
            mElapsedTime = Mathf.Max(mElapsedTime, 0f);
            update = true;
        }
        // Skips the material writes while the fade is idle.
        if (!update)
        {
            return;
        }
        // For example, Duration 0.5 and elapsed 0.25 evaluate Curve at 0.5.
        float alpha = Curve.Evaluate(mElapsedTime / Duration);
        Renderers.ForEach(r => r.materials.ForEach(m => m.SetFloat("_Alpha", alpha)));
        Color textColor = mTextColor;
        // Scales the stored alpha, so the text fades relative to its original opacity.
        textColor.a *= alpha;
        LeftText.color = textColor;
        LeftTextIn.color = textColor;
        RightText.color = textColor;
        RightTextIn.color = textColor;
    }
}
