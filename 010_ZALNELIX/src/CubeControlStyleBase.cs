/*
 * Feeds a cube control element into the ICubeModule component beside it: OnSetupView parses the
 * element's rates and coloured parts into numbers, pushes them into the module, then Init
 * reapplies the shown or hidden state. That state is a static flag set by Animate, so all
 * instances share the last one chosen. Start registers the camera with InputMaster and OnDestroy
 * removes it.
 */
using evvoLin.Platform.Entity;
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class CubeControlStyleBase : MonoBehaviour, IControlScriptStyle
{
    public Camera Camera;

    [NonSerialized]
    public ICubeModule Cube;

    /// <summary>
    /// Shared by all instances; true until an Animate call hides the cube.
    /// </summary>
    private static bool isVisible = true;

    void Awake()
    {
        // First throws when no component on this GameObject implements ICubeModule.
        Cube = (ICubeModule)GetComponents<MonoBehaviour>().First(c => c is ICubeModule);
    }

    void Start()
    {
        InputMaster.Instance.AddCamera(Camera);

        this.gameObject.MoveToLayer("Cube");
    }

    void OnDestroy()
    {
        InputMaster.Instance.RemoveCamera(Camera);
    }

    private void Init()
    {
        if (isVisible)
        {
            Cube.Show();
        }
        else
        {
            Cube.Hide();
        }
    }

    public void Animate(Animate animate)
    {
        // Other names leave the cube and the shared flag unchanged.
        switch (animate.Name)
        {
            case "ScaleIn":
            case "SlideRight":
                Cube.Hide();
                CubeControlStyleBase.isVisible = false;
                break;

            case "ScaleOut":
            case "SlideLeft":
                Cube.Show();
                CubeControlStyleBase.isVisible = true;
                break;
        }
    }

    private int GetValue(CubeRate rate)
    {
        if (rate == null)
        {
            return 0;
        }
        return GetValue(rate.Value); 
    }

    int GetValue(string v)
    {
        var val = 0;
        // A failed parse leaves 0, so "1.5" gives 0 under Integer style.
        Int32.TryParse(v,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture,
            out val);
        return val;
    }

    double GetPercent(CubeRate rate)
    {
        var percent = 0d;
        if (rate == null)
        {
            return percent;
        }
        // Invariant Float style reads "12.5" as 12.5, while "12,5" fails and gives 0.
        Double.TryParse(rate.Percent,
            NumberStyles.Float,
            CultureInfo.InvariantCulture,
            out percent);
        return percent;
    }

    public virtual void OnSetupView(CubeControl element)
    {
        transform.localPosition = new Vector3(0, -3000, 0);

        // A colour missing from the first two rates or the first four parts ends up as 0.
        var rates = element.CubeRates.Take(2).ToArray();
        var parts = element.CubeParts.Take(4).ToArray();

        var greenPart = parts.FirstOrDefault(x => x.Color == "Green") ?? new CubePart { Value = "0" };
        var bluePart = parts.FirstOrDefault(x => x.Color == "Blue") ?? new CubePart { Value = "0" };
        var orangePart = parts.FirstOrDefault(x => x.Color == "Orange") ?? new CubePart { Value = "0" };
        var brownPart = parts.FirstOrDefault(x => x.Color == "Brown") ?? new CubePart { Value = "0" };

        var blueRate = rates.FirstOrDefault(x => x.Color == "Blue");
        var redRate = rates.FirstOrDefault(x => x.Color == "Red");
        Cube.SetWorkingTime(GetValue(blueRate), GetValue(redRate), GetPercent(blueRate), GetPercent(redRate));
        Cube.SetCubeData(GetValue(greenPart.Value), GetValue(orangePart.Value), GetValue(bluePart.Value), GetValue(brownPart.Value));
        Init();
    }
}
