/*
 * Draws one side button of the launchpad grid: a title text, a coloured button body, and a mesh
 * loaded from Resources by name. Clicking it raises the side's event through the callback given to
 * Init. LaunchpadController drives the public IsSelected and IsHighlighted flags. Every frame,
 * Update eases two timers toward Duration or back to 0 and maps them through Curve. One timer sets
 * the selection overlay's alpha, and the other blends the text colour toward HightlightFontColor.
 * MeshRotateAngle must be set before Init, and Init must run before the first Update, because
 * Update uses the text mesh that Init creates.
 */
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Transform = UnityEngine.Transform;
using Color = UnityEngine.Color;
using TextAlignment = UnityEngine.TextAlignment;
using TextAnchor = UnityEngine.TextAnchor;

public class LaunchpadButton : MonoBehaviour
{
    [Serializable]
    public class NamedMesh
    {
        public string Name;
        public GameObject Obj;
    }

    public List<NamedMesh> Meshes;
    public List<Material> Materials;
    public string Font;
    public float FontSize;
    public Color FontColor;
    public Color HightlightFontColor;
    public Transform TextRoot;
    public Transform MeshRoot;
    public Renderer SelectRenderer;
    public Renderer ButtonRenderer;

    public float Duration;
    public AnimationCurve Curve;

    public bool IsSelected;
    public bool IsHighlighted;

    private LaunchpadSide mData;
    private Action<evvoLin.Platform.Entity.Event> mRaiser;

    private float mElapsedTime;
    private float mHiglightElapsedTime;

    private TextMesh mTextMesh;

    public string Id { get { return mData.ID; } }

    /// <summary>
    /// Read only in Init to turn MeshRoot, so a value set after Init has no effect;
    /// LaunchpadController gives row buttons 45 and -45.
    /// </summary>
    public float MeshRotateAngle;

    public void Init(LaunchpadSide data, LSDCell.CellColor color, Action<evvoLin.Platform.Entity.Event> raiser)
    {
        mData = data;
        mRaiser = raiser;

        TextOptions2D options = new TextOptions2D();
        options.Font = Font;
        options.Alignment = TextAlignment.Center;
        options.Anchor = TextAnchor.MiddleCenter;
        options.Color = FontColor;
        options.Size = FontSize;
        options.FontPixelSize = 48;
        options.LineSpacing = 0.67f;
        GameObject text = TextFactory.GetText(data.Title,Vector3.zero, Quaternion.identity, options);
        text.SetParent(TextRoot, true);

        mTextMesh = text.GetComponent<TextMesh>();

        // The overlay starts transparent and disabled, so an unselected button shows no overlay
        // until Update fades it in.
        SelectRenderer.material.SetFloat("_Alpha", 0);
        SelectRenderer.enabled = false;

        // The CellColor value is cast to int and used as an index into Materials, so the list
        // needs an entry at each index that is passed in.
        ButtonRenderer.sharedMaterial = Materials[(int)color];
      
        MeshRoot.localRotation = Quaternion.AngleAxis(MeshRotateAngle, Vector3.up);;
        GameObject go = Resources.Load<GameObject>(data.MeshName);
        if(go != null)
        {
            GameObject mesh = (GameObject)Instantiate(go);
            mesh.SetParent(MeshRoot, true);

            mesh.transform.localPosition = new Vector3(0, 0, 0);
        }
        else
        {
            Debug.LogError(data.MeshName + ": Couldn't find this mesh in Resources");
        }

        // The handler is keyed by the first child collider, and OnDestroy removes it with the same
        // lookup.
        InputMaster.Instance.AddPointClickEventHandler(GetComponentInChildren<Collider>(), OnMouseClickEvent);
    }

    private void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
    {
        mRaiser(mData.Event);
    }

    void OnDestroy()
    {
        InputMaster.Instance.RemovePointClickHandler(GetComponentInChildren<Collider>());
    }

    void Update ()
    {
        bool needUp = false;
		
        // Each timer moves by deltaTime toward Duration while its flag is on and back toward 0
        // while it is off, clamped at both ends. For example, with Duration 0.3 at 60 fps, a
        // selection fades in over about 18 frames. needUp stays false once both timers are at
        // rest, so idle buttons skip the material writes.
        if (IsSelected && mElapsedTime != Duration)
        {
            mElapsedTime += Time.deltaTime;
            mElapsedTime = Mathf.Min(mElapsedTime, Duration);
            needUp = true;
        }
        else if (!IsSelected && mElapsedTime != 0)
        {
            mElapsedTime -= Time.deltaTime;
            mElapsedTime = Mathf.Max(mElapsedTime, 0);
            needUp = true;
        }

        if (IsHighlighted && mHiglightElapsedTime != Duration)
        {
            mHiglightElapsedTime += Time.deltaTime;
            mHiglightElapsedTime = Mathf.Min(mHiglightElapsedTime, Duration);
            needUp = true;
        }
        else if (!IsHighlighted && mHiglightElapsedTime != 0)
        {
            mHiglightElapsedTime -= Time.deltaTime;
            mHiglightElapsedTime = Mathf.Max(mHiglightElapsedTime, 0);
            needUp = true;
        }

        if (!needUp) return;

        // The elapsed fraction from 0 to 1 goes through Curve to give the overlay alpha. The
        // renderer is switched off only when that value is exactly 0, and switched back on as soon
        // as it is not.
        float t = Curve.Evaluate(mElapsedTime/Duration);
        SelectRenderer.material.SetFloat("_Alpha", t);
        if (SelectRenderer.enabled && t == 0)
        {
            SelectRenderer.enabled = false;
        }
        else if (!SelectRenderer.enabled && t != 0)
        {
            SelectRenderer.enabled = true;
        }

        // The highlight uses the same Curve and Duration but its own timer, so highlight and
        // selection animate independently.
        float t2 = Curve.Evaluate(mHiglightElapsedTime / Duration);
        mTextMesh.color = Color.Lerp(FontColor, HightlightFontColor, t2);
    }
}
