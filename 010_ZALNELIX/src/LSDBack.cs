/*
 * Draws a titled backing panel whose Root child is scaled to span a run of slots, fades its title
 * and detail elements, and moves to a new row or column slot. Init must run first: it creates Root
 * and the clickable title, and it stores the height and padding that SwitchPosition and ForceMove
 * use later. SwitchPosition only records a target pose and starts the switch timer. Update fades
 * the title by that timer, and when the timer reaches Duration it snaps to the stored pose and
 * applies the deferred details flag. A second timer, driven by ShowDetails, fades the text meshes
 * and lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;
using Event = evvoLin.Platform.Entity.Event;
using Transform = UnityEngine.Transform;
using Color = UnityEngine.Color;
using TextAlignment = UnityEngine.TextAlignment;
using TextAnchor = UnityEngine.TextAnchor;

public class LSDBack : MonoBehaviour
{
    #region Поля

    public Material GlassMaterial;
    public Material LineMaterial;
    public float LineWidth;
    public float GlassDepth;
    public float Duration;
    public AnimationCurve Curve;
    public bool ShowDetails;

    /// <summary>
    /// Number of slots the panel spans, used by ForceMove as the upper bound of the visible x
    /// range.
    /// </summary>
    private int mVisibleCount;
    private float mHeight;
    private float mElapsedTime;
    private float mElapsedSwitchTime;
    private Transform mGlass;
    private Transform mRoot;
    private List<Renderer> mLines;
    private List<TextMesh> mTextMeshes;
    private TextMesh mTitleText;
    /// <summary>
    /// Gap between neighbouring slots, as a fraction of one slot width.
    /// </summary>
    private float mPadding;

    /// <summary>
    /// Set by SwitchPosition and cleared in Update once the switch timer reaches Duration.
    /// </summary>
    private bool mSwitching;
    private Vector3 mSwitchPosition;
    private Quaternion mSwitchRotation;
    private Vector3 mSwitchScale;
    /// <summary>
    /// Details flag held back until the switch ends, then copied into ShowDetails.
    /// </summary>
    private bool mShowDetails;

    #endregion Поля

    #region Методы

    public void SwitchPosition(int index, int count, bool isRow, bool showDetails = true)
    {
        Vector3 endPosition = new Vector3(-0.5f, 0, 0.5f);
        Quaternion endRotation = Quaternion.identity;

        if (isRow)
        {
            // Each slot plus its gap moves the row back along z; for example, index 2 with padding
            // 0.1 gives z = 0.5 - 2.2 = -1.7.
            endPosition.z -= index + index * mPadding;
        }
        else
        {
            // Columns step along x instead, offset by one more slot, and are turned 90 degrees
            // about Y so the panel faces the other axis.
            endPosition.x += index + index * mPadding + 1;
            endRotation = Quaternion.AngleAxis(90, Vector3.up);
        }

        mSwitchPosition = endPosition;
        mSwitchRotation = endRotation;
        // Width covers count slots and the gaps between them; for example, count 3 with padding
        // 0.1 gives 3.2.
        mSwitchScale = new Vector3(count + (count - 1) * mPadding, mHeight, 1);

        mSwitching = true;
        mShowDetails = showDetails;

        // This can only switch details off right away; switching them on waits until Update
        // applies mShowDetails at the end of the switch.
        if (ShowDetails)
        {
            ShowDetails = showDetails;
        }

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

    public void ForceMove(int count)
    {
        Vector3 position = transform.localPosition;
        // Shifts left by count slots including gaps; for example, count 2 with padding 0.1 moves x
        // by 2.2.
        position.x -= count + count * mPadding;

        transform.localPosition = position;

        // Hides the panel once it leaves the range from 0 to mVisibleCount.
        if (position.x < 0 || position.x > mVisibleCount)
            gameObject.SetActive(false);
        else
            gameObject.SetActive(true);

    }

    public void Init(string firstTitle, string secondTitle, List<string> values, float height, float padding, int count, Event clickEvent, Action<Event> raiser)
    {
        transform.localPosition = new Vector3(-0.5f, 0, 0.5f);

        var rootObject = new GameObject("Root");
        rootObject.SetParent(gameObject);

        mRoot = rootObject.transform;
        // The same width formula as SwitchPosition, so both keep Root sized alike.
        mRoot.localScale = new Vector3(count + (count - 1) * padding, height, 1);

        mTextMeshes = new List<TextMesh>();
        mLines = new List<Renderer>();

        mVisibleCount = count;

        var options = new TextOptions2D
        {
            Alignment = TextAlignment.Right,
            Anchor = TextAnchor.MiddleRight,
            Color = Color.white,
            LineSpacing = 0.67f,
            Size = LSDControl.SharedFontSize
        };
        // Overrides the right alignment set just above, so the title is centred and anchored at
        // its bottom edge.
        options.Alignment = TextAlignment.Center;
        options.Anchor = TextAnchor.LowerCenter;
        var title = TextFactory.GetText(firstTitle + "    " + Environment.NewLine + "<color=grey>    " + secondTitle + "</color>", Vector3.zero, Quaternion.identity, options);
        // Lifts the title above the panel by half of one value step; for example, height 4 with 5
        // values gives 4 + 0.5 = 4.5, and with one value or none it sits at exactly height.
        title.transform.localPosition = new Vector3(0, height + (values.Count > 1 ? 1f / (values.Count - 1) * height * 0.5f : 0), 0);
        title.SetParent(gameObject);

        // Clicking the title raises the event passed to Init through the supplied raiser.
        InputMaster.Instance.AddPointClickEventHandler(title.AddComponent<BoxCollider>(), (col, args) => raiser(clickEvent));
        mTitleText = title.GetComponent<TextMesh>();

        mHeight = height;
        mPadding = padding;

        // When details start enabled, the timer is set to full so they appear without fading in.
        if (ShowDetails)
        {
            mElapsedTime = Duration;
        }
    }

    void Update()
    {
        bool shouldUpdate = false;

        // The details timer counts up to Duration while ShowDetails is on and down to 0 while it
        // is off.
        if (ShowDetails && mElapsedTime != Duration)
        {
            mElapsedTime += Time.deltaTime;
            mElapsedTime = Mathf.Min(mElapsedTime, Duration);
            shouldUpdate = true;
        }
        else if (!ShowDetails && mElapsedTime != 0)
        {
            mElapsedTime -= Time.deltaTime;
            mElapsedTime = Mathf.Max(mElapsedTime, 0);
            shouldUpdate = true;
        }

        bool switchingMove = false;
        // While a switch runs, its timer counts up to Duration; in every other case it counts back
        // toward 0.
        if (mSwitching && mElapsedSwitchTime != Duration)
        {
            mElapsedSwitchTime += Time.deltaTime;
            mElapsedSwitchTime = Mathf.Min(mElapsedSwitchTime, Duration);
            switchingMove = true;
        }
        else if (!mSwitching || mElapsedSwitchTime != 0)
        {
            mElapsedSwitchTime -= Time.deltaTime;
            mElapsedSwitchTime = Mathf.Max(mElapsedSwitchTime, 0);
            switchingMove = true;
        }

        if (switchingMove)
        {
            // Reversed progress, so the title alpha follows the curve from its end back to its
            // start as the switch advances.
            float currentTime = 1 - mElapsedSwitchTime / Duration;

            float titleAlpha = Curve.Evaluate(currentTime);

            var color = mTitleText.color;
            color.a = titleAlpha;
            mTitleText.color = color;

            if (color.a == 0 && mTitleText.gameObject.activeSelf)
            {
                mTitleText.gameObject.SetActive(false);
            }
            else if (color.a != 0 && !mTitleText.gameObject.activeSelf)
            {
                mTitleText.gameObject.SetActive(true);
            }

            // The pose is applied only when the timer is full, which is the moment the title has
            // gone through the whole curve.
            if (mElapsedSwitchTime == Duration)
            {
                mSwitching = false;
                transform.localPosition = mSwitchPosition;
                transform.localRotation = mSwitchRotation;
                mRoot.localScale = mSwitchScale;

                ShowDetails = mShowDetails;
            }
        }

        if (!shouldUpdate)
        {
            return;
        }

        float value = Curve.Evaluate(mElapsedTime / Duration);
        int index = 0;

        foreach (var textMesh in mTextMeshes)
        {
            var color = textMesh.color;
            // Alpha is raised to the power index + 1, so later items trail behind; with value 0.5
            // the items get 0.5, 0.25 and 0.125.
            color.a = Mathf.Pow(value, index + 1);
            textMesh.color = color;

            // A renderer at zero alpha is disabled and turned back on as soon as its alpha becomes
            // nonzero.
            if (color.a == 0 && textMesh.GetComponent<Renderer>().enabled)
            {
                textMesh.GetComponent<Renderer>().enabled = false;
            }
            else if (color.a != 0 && !textMesh.GetComponent<Renderer>().enabled)
            {
                textMesh.GetComponent<Renderer>().enabled = true;
            }

            index++;
        }

        index = 0;
        foreach (var line in mLines)
        {
            float alpha = Mathf.Pow(value, index + 1);
            // Lines take their fade through the "_Alpha" float of their material, using the same
            // power falloff as the text.
            line.material.SetFloat("_Alpha", alpha);

            if (alpha == 0 && line.enabled)
            {
                line.enabled = false;
            }
            else if (alpha != 0 && !line.enabled)
            {
                line.enabled = true;
            }

            index++;
        }
    }
    #endregion Методы
}
