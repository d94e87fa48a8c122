/*
 * Shows one captioned, selectable button whose highlight fades in and out. Init must run before
 * use: it tints the colorized parts, fits the Select highlight around the text and sets the
 * starting state without animation. It also registers a click handler that forwards the stored
 * events through the raiser, and OnDestroy removes that handler. Clicked is set from outside, and
 * Update eases an elapsed time toward Duration or zero to drive the highlight alpha and text
 * color.
 */
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using UnityEngine;
using Event = evvoLin.Platform.Entity.Event;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;

public class RastagunButton : MonoBehaviour
{
    public Color NormalColor;
    public Color SelectColor;

    public float Duration;

    public Transform Obj;
    public GameObject Base;
    public GameObject Select;
    public GameObject Dot;
    public GameObject Colorized;
    public TextMesh Text;

    public AnimationCurve Curve;

    public bool Clicked;
    private float mElapsedTime;

    private MeshRenderer[] mSelectRenderers;

    private List<Event> mClickEvent;
    private System.Action<Event> mRaiser;
    private int mPosition;
    private string mKey;

    public string Key
    {
        get { return mKey; }
    }

    public int Position
    {
        get { return mPosition; }
        set { mPosition = value; }
    }

    public void Init(string name, Color color, List<Event> clickEvent, System.Action<Event> raiser, bool clicked,
        string key = "")
    {
        mClickEvent = clickEvent;
        mRaiser = raiser;
        mKey = key;

        if (Colorized)
        {
            Colorized.GetComponentsInChildren<Renderer>().ForEach(v =>
            {
                var c = v.material.color;
                c *= color;
                v.material.color = c;
            });
        }

        // A literal backslash-n in the caption becomes a real line break.
        Text.text = name.Replace("\\n", System.Environment.NewLine);
        Text.GetComponent<Renderer>().material.shader = Shader.Find("GUI/Text Shader (ZTest LEqual)");

        // The text bounds are taken in Base's local space, so the highlight sits centered on the
        // text, 15% taller than it and slightly in front.
        var minv = Base.transform.InverseTransformPoint(Text.GetComponent<Renderer>().bounds.min);
        var maxv = Base.transform.InverseTransformPoint(Text.GetComponent<Renderer>().bounds.max);

        Select.transform.localPosition = Vector3.Lerp(maxv, minv, 0.5f) + new Vector3(0, 0, -0.1f);
        Select.transform.localScale = new Vector3(0.95f, (maxv - minv).y * 1.15f, 1f);

        mSelectRenderers = Select.GetComponentsInChildren<MeshRenderer>();
        // Raising the render queue by one makes the highlight draw after materials on the default
        // queue.
        mSelectRenderers.ForEach(arg => arg.material.renderQueue++);

        Select.SetActive(clicked);
        Dot.SetActive(clicked);

        Text.color = clicked ? SelectColor : NormalColor;

        // Starting at the end state means a preselected button appears highlighted at once instead
        // of fading in.
        mElapsedTime = clicked ? Duration : 0f;
        Clicked = clicked;

        InputMaster.Instance.AddPointClickEventHandler(GetComponentInChildren<Collider>(), OnMouseClickEvent);
    }

    private void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
    {
        mClickEvent.ForEach(ev => mRaiser.Invoke(ev));
    }

    private void OnDestroy()
    {
        InputMaster.Instance.RemovePointClickHandler(GetComponentInChildren<Collider>());
    }

    private void Update()
    {
        var anim = false;
        // The elapsed time moves toward Duration while selected and toward 0 otherwise, clamped so
        // it stops exactly at the end. Once it is there, Update returns early and leaves the
        // materials alone.
        if (Clicked && mElapsedTime != Duration)
        {
            mElapsedTime += Time.deltaTime;
            mElapsedTime = Mathf.Min(mElapsedTime, Duration);
            anim = true;
        }
        else if (!Clicked && mElapsedTime != 0f)
        {
            mElapsedTime -= Time.deltaTime;
            mElapsedTime = Mathf.Max(mElapsedTime, 0f);
            anim = true;
        }

        if (!anim)
        {
            return;
        }

        // The curve is sampled at the normalized time from 0 to 1, and the same alpha fades the
        // highlight and blends the text color.
        var alpha = Curve.Evaluate(mElapsedTime / Duration);
        foreach (var mr in mSelectRenderers)
        {
            mr.material.SetFloat("_Alpha", alpha);
        }

        Text.color = Color.Lerp(NormalColor, SelectColor, alpha);
        // Select and Dot are hidden only when fully faded out and shown as soon as a fade-in
        // starts.
        if (mElapsedTime == 0f && Select.activeSelf)
        {
            Select.SetActive(false);
            Dot.SetActive(false);
        }
        else if (mElapsedTime != 0f && !Select.activeSelf)
        {
            Select.SetActive(true);
            Dot.SetActive(true);
        }
    }
}
