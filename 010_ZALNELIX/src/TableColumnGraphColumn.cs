/*
 * Drives one 3D column of a stacked column graph: its height, a separately sized cap on top, a
 * flip about the Y axis between two faces, and a fading selection highlight. Each of these is
 * wrapped in an animated property whose setter writes to transforms or material properties. Awake
 * builds the animators and must run before UpdateData or SetSelected, and Update advances all six
 * every frame. UpdateData turns a graph point's values into heights against the y axis, and into
 * up to seven per-slot colors and amounts on the front and back materials. When rotating, the
 * hidden face is repainted first, the column turns 180 degrees, and the other face is repainted
 * once the turn ends.
 */
using Assets.Platform.Scripts;
using evvoLin.Platform.Entity;
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Platform.Scripts.Animation;
using Color = UnityEngine.Color;

class TableColumnGraphColumn : MonoBehaviour
{
    [SerializeField]
    private GameObject mColumn;

    [SerializeField]
    private GameObject mColumnFront;

    [SerializeField]
    private GameObject mColumnBack;

    [SerializeField]
    private GameObject mCap;

    [SerializeField]
    private GameObject mRoot;

    [SerializeField]
    private GameObject mSelection;

    AnimatedFloat mAnimatedColumnSize;
    AnimatedFloat mAnimatedCapSize;
    AnimatedVector3 mAnimatedColumnRotation;
    AnimatedPropertyManual<IEnumerable<float>> mAnimatedFrontAmounts;
    AnimatedPropertyManual<IEnumerable<float>> mAnimatedBackAmounts;
    AnimatedFloat mAnimatedSelectionAlpha;

    /// <summary>
    /// Which face currently points at the viewer; it is toggled on each rotating UpdateData and
    /// picks which material is repainted before and after the turn.
    /// </summary>
    private bool mFrontVisible = true;
    private EasingType mEasingType = EasingType.SinOut;

    /// <summary>
    /// Pairs a graph value with the legend it was joined to, so the color and amount of a slot come
    /// from the same entry.
    /// </summary>
    class ValueLegend
    {
        public Value Value
        {
            get;
            set;
        }

        public TableColumnLegend Legend
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Renderer.material returns the renderer's own material instance, so property changes affect
    /// only this column.
    /// </summary>
    private Material FrontMaterial
    {
        get
        {
            return mColumnFront.GetComponent<Renderer>().material;
        }
    }

    private Material BackMaterial
    {
        get
        {
            return mColumnBack.GetComponent<Renderer>().material;
        }
    }

    public string Tag
    {
        get;
        set;
    }

    public float Value
    {
        get;
        set;
    }

    /// <summary>
    /// Column and cap start at zero height and inactive; the animator setters reactivate them as
    /// soon as a nonzero size is set.
    /// </summary>
    void Awake()
    {
        mColumn.transform.localScale = new Vector3(1f, 0, 1f);
        mColumn.transform.localPosition = new Vector3(0, 0, 0);
        mColumn.gameObject.SetActive(false);

        mCap.transform.localScale = new Vector3(1f, 0, 1f);
        mCap.transform.localPosition = new Vector3(0, 0, 0);
        mCap.gameObject.SetActive(false);

        mAnimatedColumnSize = new AnimatedFloat(() => mColumn.transform.localScale.y,
                                                (f) =>
        {
            mColumn.gameObject.SetActive(f != 0);
            mColumn.transform.localScale = new Vector3(1f, f, 1f);
            // The column scales from its pivot while the cap is moved to its top, so the cap rides
            // on the column as it grows.
            mCap.transform.localPosition = new Vector3(0f, f, 0f);
            // Vertical texture tiling is ceil(15 * height), e.g. height 2 gives 30 repeats and 0.1
            // gives 2, so the stripe count follows the column height.
            var columnLinesAmount = Mathf.Ceil(15 * f);
            FrontMaterial.SetTextureScale("_MainTex", new Vector2(1, columnLinesAmount));
            BackMaterial.SetTextureScale("_MainTex", new Vector2(1, columnLinesAmount));
        });

        mAnimatedCapSize = new AnimatedFloat(() => mCap.transform.localScale.y,
                                                (f) =>
        {
            mCap.gameObject.SetActive(f != 0);
            mCap.transform.localScale = new Vector3(1f, f, 1f);
        });

        mAnimatedColumnRotation = new AnimatedVector3(() => mRoot.transform.localRotation.eulerAngles,
                                                      (v) =>
        {
            mRoot.transform.localRotation = Quaternion.Euler(v.x, v.y, v.z);
        });

        mAnimatedSelectionAlpha = new AnimatedFloat(() => mSelection.GetComponent<Renderer>().material.GetFloat("_Alpha"),
                                                    (f) =>
        {
            mSelection.GetComponent<Renderer>().material.SetFloat("_Alpha", f);
        });

        mAnimatedFrontAmounts = CreateMaterialAnimator(FrontMaterial);
        mAnimatedBackAmounts = CreateMaterialAnimator(BackMaterial);

        // Only the size and amount animators get SinOut; rotation and selection alpha keep the
        // animator's own easing.
        mAnimatedColumnSize.EasingType = mEasingType;
        mAnimatedCapSize.EasingType = mEasingType;
        mAnimatedFrontAmounts.EasingType = mEasingType;
        mAnimatedBackAmounts.EasingType = mEasingType;
    }

    void Update()
    {
        mAnimatedColumnSize.Update();
        mAnimatedCapSize.Update();
        mAnimatedColumnRotation.Update();
        mAnimatedSelectionAlpha.Update();
        mAnimatedFrontAmounts.Update();
        mAnimatedBackAmounts.Update();
    }

    /// <summary>
    /// Builds an animator over the seven _Amount0 to _Amount6 floats of one material. The getter
    /// snapshots them into a list, the setter writes all seven slots and zero-fills missing
    /// entries, and interpolation lerps pairwise, where Zip stops at the shorter of the start and
    /// end sequences.
    /// </summary>
    private AnimatedPropertyManual<IEnumerable<float>> CreateMaterialAnimator(Material mat)
    {
        Func<IEnumerable<float>> createAccessor = () => Enumerable.Range(0, 7).Select(i => mat.GetFloat("_Amount" + i)).ToList();
        Action<IEnumerable<float>> setter = (f) => Enumerable.Range(0, 7).ForEach((i) => mat.SetFloat("_Amount" + i, f.ElementAtOrDefault(i)));
        Func<IEnumerable<float>, IEnumerable<float>, float, IEnumerable<float>> valueCalculator = (starts, ends, time) =>
            starts.Zip(ends, (start, end) => Mathf.Lerp(start, end, time));
        return new AnimatedPropertyManual<IEnumerable<float>>(
            createAccessor,
            setter,
            valueCalculator);
    }

    public void UpdateData(GraphPoint graphPoint, Axis yAxis, List<TableColumnLegend> legends, float graphHeight, bool rotate, bool animate)
    {
        // Heights map linearly from FromValue..ToValue onto 0..graphHeight; a zero range yields
        // height 0 instead of dividing by zero.
        var axisRange = yAxis.ToValue - yAxis.FromValue;

        // The first stripped legend, if any, defines the cap; its value is measured from the axis
        // start rather than stacked on the column total.
        var capLegend = legends.FirstOrDefault(l => l.Stripped);
        float capHeight = 0;
        if (capLegend != null)
        {
            var value = graphPoint.Value.FirstOrDefault(v => v.Key == capLegend.Key);
            if (value != null)
            {
                capHeight = axisRange == 0 ? 0 : (value.Value1 - yAxis.FromValue) / axisRange * graphHeight;
            }
        }

        // Join keeps the order of graphPoint.Value, drops values without a matching non-stripped
        // legend, and repeats a value for each legend that shares its key.
        var actualLegends = legends.Where(l => !l.Stripped).ToList();
        var columnValues =
            graphPoint.Value.Join(actualLegends, (v => v.Key), l => l.Key, (v, l) => new ValueLegend() { Value = v, Legend = l }).ToList();

        float total = 0;
        foreach (var columnValue in columnValues)
        {
            total += columnValue.Value.Value1;
        }

        // Example: axis 0 to 100, values 30 and 10, graphHeight 5 give total 40 and height 40 /
        // 100 * 5 = 2.
        var height = axisRange == 0 ? 0 : (total - yAxis.FromValue) / axisRange * graphHeight;

        // With animate the animators receive a new target; otherwise the current value is assigned
        // directly.
        if (animate)
        {
            mAnimatedColumnSize.TargetValue = height;
            mAnimatedCapSize.TargetValue = capHeight;
        }
        else
        {
            mAnimatedColumnSize.CurrentValue = height;
            mAnimatedCapSize.CurrentValue = capHeight;
        }

        // Repaints the face that is hidden now, turns the root 0 to 180 or 180 to 360 degrees, and
        // after the turn repaints the face that has just left view, so both faces end up with the
        // new data.
        if (rotate)
        {
            Material matToUpdate = mFrontVisible ? BackMaterial : FrontMaterial;
            var backMat = mFrontVisible ? FrontMaterial : BackMaterial;
            UpdateMaterial(columnValues, matToUpdate);

            Vector3 start = new Vector3(0, mFrontVisible ? 0 : 180, 0);
            Vector3 end = new Vector3(0, mFrontVisible ? 180 : 360, 0);

            mAnimatedColumnRotation.StartFromToAnimation(start, end);
            // OnFinish clears itself so the repaint runs once; a later rotating call replaces it,
            // so only the latest data is applied.
            mAnimatedColumnRotation.OnFinish = () =>
            {
                UpdateMaterial(columnValues, backMat);
                mAnimatedColumnRotation.OnFinish = null;
            };

            mFrontVisible = !mFrontVisible;
        }
        else
        {
            // Without rotation both faces get the same colors at once, while amounts go through
            // the animators so slot heights can tween.
            columnValues.ForEach ((v, i) =>
            {
                var color = v.Legend.ColorARGB.First().ToColor();
                color.a = v.Legend.Stripped ? .5f : 0f;
                FrontMaterial.SetColor("_Color" + i, color);
                BackMaterial.SetColor("_Color" + i, color);
            });

            // Always seven amounts: slots past the joined values get 0 and values beyond the
            // seventh are dropped.
            var amounts = Enumerable.Range(0, 7).Select(i => 
            {
                var c = columnValues.ElementAtOrDefault(i);
                return c == null ? 0 : c.Value.Value1;
            }).ToList();

            if (animate)
            {
                mAnimatedFrontAmounts.TargetValue = amounts;
                mAnimatedBackAmounts.TargetValue = amounts;
            }
            else
            {
                mAnimatedFrontAmounts.CurrentValue = amounts;
                mAnimatedBackAmounts.CurrentValue = amounts;
            }
        }
    }

    /// <summary>
    /// Selecting shows the highlight and clears any pending hide from an earlier deselect before
    /// fading in; deselecting fades to 0 and deactivates the object when that fade finishes.
    /// </summary>
    public void SetSelected(bool selected)
    {
        if (selected)
        {
            mSelection.SetActive(true);
            mAnimatedSelectionAlpha.OnFinish = null;
            mAnimatedSelectionAlpha.TargetValue = 1f;
        }
        else
        {
            mAnimatedSelectionAlpha.OnFinish = () => mSelection.SetActive(false);
            mAnimatedSelectionAlpha.TargetValue = 0f;
        }
    }

    /// <summary>
    /// Writes colors and amounts for the seven slots immediately, bypassing the amount animators;
    /// empty slots get amount 0 but keep their previous color.
    /// </summary>
    private void UpdateMaterial(IEnumerable<ValueLegend> columnValues, Material mat)
    {
        Enumerable.Range(0, 7).ForEach((i) =>
        {
            var columnValue = columnValues.ElementAtOrDefault(i);
            if (columnValue != null)
            {
                var color = columnValue.Legend.ColorARGB.First().ToColor();
                color.a = columnValue.Legend.Stripped ? .5f : 0f;
                mat.SetColor("_Color" + i, color);
                mat.SetFloat("_Amount" + i, columnValue.Value.Value1);
            }
            else
            {
                mat.SetFloat("_Amount" + i, 0);
            }            
        });
    }

    /// <summary>
    /// Removes the reflection cubemap and sets the reflection color to black on both faces.
    /// </summary>
    public void DisableCubemap()
    {
        BackMaterial.SetTexture("_Cube", null);
        BackMaterial.SetColor("_ReflColor", Color.black);
        FrontMaterial.SetTexture("_Cube", null);
        FrontMaterial.SetColor("_ReflColor", Color.black);
    }
}
