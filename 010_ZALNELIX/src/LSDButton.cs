/*
 * Drives a pressable button. It turns Obj between FromAngle and ToAngle and fades its selection
 * overlays while Clicked is set. When the button is clicked, it fills in the event parameters and
 * raises the event. Init must run before any click, because it stores the event, the raiser and
 * the values, sets the base material, caches the overlay renderers and registers the click
 * handler. OnDestroy unregisters that handler. Update moves a timer toward Duration or toward 0,
 * and both the rotation and the overlay alpha follow that timer through Curve.
 */
using System;
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;
using Event = evvoLin.Platform.Entity.Event;
using Transform = UnityEngine.Transform;
using Color = UnityEngine.Color;

public class LSDButton : MonoBehaviour
{
    public delegate void ControlEventHandler(int index);

    #region Поля

    /// <summary>
    /// Матерелы кнопки
    /// </summary>
    public Material[] Materials;

    /// <summary>
    /// Стартовый угол
    /// </summary>
    public float FromAngle;

    /// <summary>
    /// Конечный угол
    /// </summary>
    public float ToAngle;

    /// <summary>
    /// Скорость анимации
    /// </summary>
    public float Duration;

    /// <summary>
    /// Ось поворота
    /// </summary>
    public Vector3 Axis;

    public Transform Obj;
    public GameObject Base;
    public GameObject Select;
    public GameObject RowSelect;
    public TextMesh Text;
    public AnimationCurve Curve;

    /// <summary>
    /// Another button linked to this one.
    /// </summary>
    public LSDButton ConnectedButton;

    /// <summary>
    /// Drives the animation in Update: true moves toward ToAngle and shows the overlays, false
    /// moves back.
    /// </summary>
    public bool Clicked;

    float mElapsedTime;
    MeshRenderer[] mSelectRenderers;
    MeshRenderer[] mRowSelectRenderers;
    Event mClickEvent;
    Action<Event> mRaiser;
    string mRaiseValue;
    string mRaiseSecondValue;
    string mRaiseSecondValueName;

    #endregion Поля

    #region Методы

    public void Init(string name, LSDCell.CellColor color, Event clickEvent, Action<Event> raiser, string raiseValue = "", string raiseSecondValueName = "", string raiseSecondValue = "")
    {
        mClickEvent = clickEvent;
        mRaiser = raiser;

        mRaiseValue = raiseValue;
        mRaiseSecondValueName = raiseSecondValueName;
        mRaiseSecondValue = raiseSecondValue;

        if (Text != null)
        {
            // Turns literal "\n" sequences in the caption into real line breaks.
            Text.text = name.Replace("\\n", Environment.NewLine);
            Text.GetComponent<Renderer>().material.shader = Shader.Find("GUI/Text Shader (ZTest LEqual)");
        }

        var quaternion = Quaternion.AngleAxis(FromAngle, Axis);
        Obj.localRotation = quaternion;

        // The color enum value indexes Materials, so the array needs an entry at each color used;
        // for example, Blue selects index 2.
        Base.GetComponent<Renderer>().sharedMaterial = Materials[(int)color];
        
        mSelectRenderers = Select.GetComponentsInChildren<MeshRenderer>();
        mRowSelectRenderers = RowSelect.GetComponentsInChildren<MeshRenderer>();

        // Overlays start hidden, and Update shows them once the timer leaves 0.
        RowSelect.SetActive(false);
        Select.SetActive(false);

        InputMaster.Instance.AddPointClickEventHandler(GetComponentInChildren<Collider>(), OnMouseClickEvent);
    }

    public void SetButtonColor(Color color)
    {
        // A fully transparent color is ignored and the current material color is kept.
        if (color.a != 0)
            Base.GetComponent<Renderer>().material.color = color;
    }

    void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
    {
        if (mClickEvent == null)
            return;

        // An empty raise value leaves the first parameter as it is; any other value needs Params
        // to have at least one entry.
        if (mRaiseValue != string.Empty)
        {
            mClickEvent.Params[0].Value = mRaiseValue;
        }

        var param = mClickEvent.Params.FirstOrDefault(x => x.Key == "IsActive");

        if (param != null)
        {
            // Reports whether the selection overlay is shown at the moment of the click, as "true"
            // or "false".
            param.Value = Select.activeSelf.ToString().ToLower();
        }

        param = mClickEvent.Params.FirstOrDefault(x => x.Key == mRaiseSecondValueName);

        // The second value is written only when a parameter name was given and a parameter with
        // that key exists.
        if (param != null && !String.IsNullOrEmpty(mRaiseSecondValueName))
        {
            param.Value = mRaiseSecondValue;
        }

        mRaiser(mClickEvent);
    }

    void OnDestroy()
    {
        InputMaster.Instance.RemovePointClickHandler(GetComponentInChildren<Collider>());
    }

    void Update()
    {
        bool shouldUpdate = false;

        if (Clicked && mElapsedTime != Duration)
        {
            mElapsedTime += Time.deltaTime;
            mElapsedTime = Mathf.Min(mElapsedTime, Duration);
            shouldUpdate = true;
        }
        else if (!Clicked && mElapsedTime != 0)
        {
            mElapsedTime -= Time.deltaTime;
            mElapsedTime = Mathf.Max(mElapsedTime, 0);
            shouldUpdate = true;
        }

        if (!shouldUpdate)
        {
            return;
        }

        // Progress from 0 to 1 that runs backward when Clicked is cleared, so the press animation
        // reverses smoothly.
        var currentTime = mElapsedTime / Duration;
        float percent = Curve.Evaluate(currentTime);

        float angle = Mathf.Lerp(FromAngle, ToAngle, percent);

        var quaternion = Quaternion.AngleAxis(angle, Axis);
        Obj.localRotation = quaternion;

        foreach (var selectRenderer in mSelectRenderers)
        {
            selectRenderer.material.SetFloat("_Alpha", percent);
        }

        foreach (var rowSelectRenderer in mRowSelectRenderers)
        {
            rowSelectRenderer.material.SetFloat("_Alpha", percent);
        }

        // The overlays are deactivated only when the timer is fully back at 0 and are reactivated
        // at the first nonzero step.
        if (mElapsedTime == 0 && Select.activeSelf)
        {
            Select.SetActive(false);
            RowSelect.SetActive(false);
        }
        else if (mElapsedTime != 0 && !Select.activeSelf)
        {
            Select.SetActive(true);
            RowSelect.SetActive(true);
        }
    }
    #endregion Методы
}
