/*
 * A Unity component that draws a scrollable column graph with a value axis, and turns pointer
 * drags and clicks into scroll offsets and raised events. Init must run first: it creates the
 * graph_root child, its box collider and the input subscriptions that Size, SetYAxis and
 * SetGraphPoints rely on. SetGraphPoints replaces the graph instance and records the point count
 * and tags; SetYAxis rebuilds labels and gridlines from the current size. Drags shift mTargetMove,
 * pointer-up snaps it to a whole column, and Update eases mCurrentMove toward it and passes it to
 * the graph.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = evvoLin.Platform.Entity.Color;
using Event = evvoLin.Platform.Entity.Event;
using GraphPoint = RastaGraph.GraphPoint;
using Transform = UnityEngine.Transform;
using TextAnchor = UnityEngine.TextAnchor;
using TextAlignment = UnityEngine.TextAlignment;

#endregion

public class RastaGraphControl : MonoBehaviour
{
    private Transform mGraphRoot;
    private Transform mYAxis;
    private global::RastaGraph mGraph;

    /// <summary>
    /// Index of the currently selected column; -1 means none is selected yet.
    /// </summary>
    private int mPrevIndex = -1;
    private Vector2 mSize;
    /// <summary>
    /// Scroll offsets in graph_root local x, where one column is 1/Count wide; zero shows the first
    /// column and more negative values show later ones.
    /// </summary>
    private float mTargetMove;
    private float mCurrentMove;
    /// <summary>
    /// Drag baseline in root-local x; zero means no drag is in progress, which OnMouseUpEvent
    /// restores.
    /// </summary>
    private float mPrevX;
    private int mPointCount;
    private List<string> mTags;
    private Dictionary<string, bool> mColorStates;

    public Vector4 Margins;
    public float Smoothing;
    public int Count;
    public float TextSize;
    public float LineWidth;
    public float LineTail;
    public Material LineMaterial;
    public global::RastaGraph GraphPrefab;
    public RastaColumnControlScript Control;

    public Vector2 Size
    {
        get { return mSize; }
        set
        {
            mSize = value;
            // Margins are fractions of the height (x left, y top, z right, w bottom), and the root
            // sits at the top-left corner. Example: Size (10,4) and all margins 0.1 give position
            // (0.4, 3.6) and scale (9.2, 3.2, 9.2).
            mGraphRoot.localPosition = new Vector3(Margins.x * mSize.y, mSize.y - Margins.y * mSize.y, 0);
            mGraphRoot.localScale = new Vector3(mSize.x - (Margins.x + Margins.z) * mSize.y,
                mSize.y - (Margins.y + Margins.w) * mSize.y, mSize.x - (Margins.x + Margins.z) * mSize.y);
        }
    }

    public void MoveToElement(int index, bool animated)
    {
        // Scrolls so that index becomes the last visible column. Example: Count 5, 20 points,
        // index 12 gives Clamp(8, 0, 15)/5 = 1.6, so the target is -1.6; indices below Count give
        // 0.
        var r = Mathf.Clamp(index - Count + 1, 0, mPointCount - Count) / (float) Count;
        mTargetMove = -r;
        // Without animation both offsets jump to the target, and Update is called at once so the
        // graph shows it in this frame.
        if (!animated)
        {
            mCurrentMove = -r;
            Update();
        }
    }

    public void SwitchColorEnabled(string colorKey)
    {
        // Keys not passed to the last SetGraphPoints are ignored.
        if (mColorStates.ContainsKey(colorKey))
        {
            mColorStates[colorKey] = !mColorStates[colorKey];
            mGraph.SetColorEnabled(colorKey, mColorStates[colorKey]);
        }
    }

    public void SetYAxis(List<float> values, List<string> titles, float from, float to, string title)
    {
        if (mYAxis != null)
        {
            Destroy(mYAxis.gameObject);
        }
        //create root
        var go = new GameObject("y_axis");
        go.SetParent(gameObject);
        // The z offset of one column width matches the depth that SetGraphPoints gives graph_root.
        go.transform.localPosition = new Vector3(Margins.x * mSize.y, Margins.w * mSize.y, 1.0f / Count * mSize.x);
        go.transform.localScale = Vector3.one;
        go.transform.localRotation = Quaternion.identity;
        mYAxis = go.transform;

        //create text
        var options = new TextOptions2D();
        options.LineSpacing = 0.67f;
        options.Alignment = TextAlignment.Right;
        options.Anchor = TextAnchor.MiddleRight;
        options.Size = TextSize * mGraphRoot.lossyScale.y;
        options.Color = UnityEngine.Color.white;
        var textTemplate = TextFactory.GetText(string.Empty, Vector3.zero, Quaternion.identity, options, false);

        //create texts with lines
        var i = 0;
        float valueScele = 0;
        // Values are normalised by the larger magnitude of from and to. Example: from -50, to 100
        // puts value 50 at 0.5 of the root height. If both are zero, every label sits at y 0.
        float scale = Mathf.Max(Mathf.Abs(to), Mathf.Abs(from));
        if (scale != 0)
        {
            valueScele = 1f / scale;
        }

        foreach (var value in values)
        {
            //create
            var copy = (GameObject) Instantiate(textTemplate);
            // titles is read in step with values, so it needs at least as many entries.
            copy.GetComponent<TextMesh>().text = titles[i];

            //setup
            var copyTransform = copy.transform;
            copyTransform.gameObject.SetParent(mYAxis.gameObject);
            copyTransform.localPosition = new Vector3(-Margins.x * mSize.y * 0.1f, valueScele * value * mGraphRoot.localScale.y, 0);

            //line
            if (value != to)
            {
                var line = GameObject.CreatePrimitive(PrimitiveType.Quad);
                Destroy(line.GetComponent<Collider>());
                line.SetParent(mYAxis.gameObject);
                line.transform.localPosition = new Vector3(mGraphRoot.localScale.x * 0.5f,
                    valueScele * value * mGraphRoot.localScale.y, 0);
                line.transform.localScale = new Vector3(mGraphRoot.localScale.x, LineWidth * mSize.y * 0.5f, 1f);
                line.transform.localRotation = Quaternion.AngleAxis(0, Vector3.right);
                line.GetComponent<Renderer>().sharedMaterial = LineMaterial;
                // Reading material gives this renderer its own material copy; lowering its queue
                // by 3 draws the lines earlier than objects in the material's original queue.
                line.GetComponent<Renderer>().material.renderQueue -= 3;
            }
            else
            {
                copy.GetComponent<TextMesh>().text = title;
            }

            i++;
        }
        //destroy template
        Destroy(textTemplate);

        //create y line
        var axisLine = GameObject.CreatePrimitive(PrimitiveType.Quad);
        Destroy(axisLine.GetComponent<Collider>());
        axisLine.SetParent(mYAxis.gameObject);
        


        // The line spans from (from/scale - LineTail) to to/scale of the height. Example: from 0,
        // to 100, LineTail 0.1 gives length 1.1 and centre 0.45, so it runs from -0.1 to 1.0.
        axisLine.transform.localPosition = new Vector3(0, scale != 0 ? 0.5f*((from + to)/scale - LineTail)*mGraphRoot.localScale.y : 0, 0);
        axisLine.transform.localScale = new Vector3(LineWidth * mGraphRoot.localScale.y * 0.5f, scale != 0 ? ((to - from) / scale + LineTail) * mGraphRoot.localScale.y : 0, 1f);
        axisLine.transform.localRotation = Quaternion.AngleAxis(0, Vector3.right);
        axisLine.GetComponent<Renderer>().sharedMaterial = LineMaterial;
        axisLine.GetComponent<Renderer>().material.renderQueue -= 3;
    }

    public void SetGraphPoints(List<GraphPoint> data, List<string> colorKeys, float minValue, float maxValue)
    {
        // Each call destroys the previous graph and instantiates a new one.
        if (mGraph != null)
        {
            Destroy(mGraph.gameObject);
        }
        mGraph = (global::RastaGraph) Instantiate(GraphPrefab);
        var graphTransform = mGraph.transform;
        graphTransform.gameObject.SetParent(mGraphRoot.gameObject);
        // The root sits at the top edge, so the graph is placed one unit below it.
        graphTransform.localPosition = new Vector3(0, -1, 0);
        graphTransform.localScale = UnityEngine.Vector3.one;
        mGraph.name = "Graph";
        mGraph.ColumnCount = Count;
        mGraph.Move = mCurrentMove;
        mGraph.SetValues(data, minValue, maxValue);
        mPointCount = data.Count; // запомнить количество точек
        // Tags are kept so that a clicked column index can be mapped back to its point.
        mTags = data.Select(p => p.Tag).ToList();
        var pos = mGraphRoot.localPosition;
        // Puts graph_root one column width forward, the same depth SetYAxis uses for the axis.
        pos.z = 1.0f / Count * mSize.x;
        mGraphRoot.localPosition = pos;
        var bc = mGraphRoot.GetComponent<BoxCollider>();
        bc.size = new Vector3(bc.size.x, bc.size.y, 0);
        // The collider is flattened to zero depth and re-centred on the graph area.
        bc.center = new Vector3(0.5f, -1.0f, -0.5f / Count);

        if (mColorStates == null)
        {
            mColorStates = new Dictionary<string, bool>();
        }
        else
        {
            mColorStates.Clear();
        }

        // Every key starts enabled; a key listed twice makes Dictionary.Add throw.
        colorKeys.ForEach(k => mColorStates.Add(k, true));
    }

    public void Init()
    {
        var go = new GameObject("graph_root");
        go.SetParent(gameObject);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localRotation = Quaternion.identity;

        mGraphRoot = go.transform;
        var c = go.AddComponent<BoxCollider>();
        // With the default unit size, the collider is one unit wide and two high, one column deep,
        // and centred at y -1, so it spans root-local y from 0 down to -2.
        c.size = new Vector3(c.size.x, 2 * c.size.y, 1.0f / Count);
        c.center = new Vector3(0.5f, -1.0f, -0.5f / Count);

        //input subscription
        InputMaster.Instance.AddPointDragEventHandler(mGraphRoot.GetComponent<Collider>(), OnMouseDragEvent);
        InputMaster.Instance.AddPointUpEventHandler(mGraphRoot.GetComponent<Collider>(), OnMouseUpEvent);
        InputMaster.Instance.AddPointClickEventHandler(mGraphRoot.GetComponent<Collider>(), OnMouseClickEvent);
    }

    public void Select(int i)
    {
        // The previous column is deselected only when the selection actually changes.
        if (mPrevIndex != i)
        {
            if (mPrevIndex != -1)
            {
                mGraph.Deselect(mPrevIndex);
            }
            mGraph.Select(i);
            mPrevIndex = i;
        }

        //Скроллим до тех пор, пока элемент не станет в фокус
        if (i < -mCurrentMove*Count || i > (-mCurrentMove + 1.0f)*Count)
        {
            MoveToElement(i, true);
        }
    }

    private void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
    {
        var hitpoint = args.HitPoint;
        hitpoint = mGraphRoot.InverseTransformPoint(hitpoint);
        var hit = hitpoint.x;
        hit = hit - mCurrentMove;

        // Removing the scroll offset gives an unscrolled x, and rounding x*Count - 0.5 picks the
        // column. Example: Count 5, move -1.6, local x 0.35 gives hit 1.95, then 9.25, so column
        // 9.
        int itemIndex = Mathf.RoundToInt((hit - 0.5f/Count)*Count);
        if (mTags == null || itemIndex < 0 || itemIndex >= mTags.Count)
        {
            return;
        }

        var ev = Control.Element.Event;
        // Any earlier params on the shared event are replaced by one param carrying the clicked
        // column's tag.
        ev.Params = new List<Param>();
        ev.Params.Add(new Param()
        {
            Key = Control.Element.ParamKey,
            Value = mTags[itemIndex]
        });

        Control.Raise(ev);
    }

    private void OnMouseDragEvent(Collider col, InputMaster.PointerDragArgs args)
    {
        Vector3 pos = Vector3.zero;
        // A hit with no delta is replaced by projecting the pointer onto a plane through the root
        // tilted 45 degrees; if that ray misses, pos stays zero.
        if (args.HitPoint != Vector3.zero && args.HitPointDelta == Vector3.zero)
        {
            var p = new Plane(mGraphRoot.TransformDirection(new Vector3(0, 1, -1).normalized), mGraphRoot.position);
            var r = InputMaster.Instance.CurrentCamera.ScreenPointToRay(args.ScreenPosition);
            float e = 0;
            if (p.Raycast(r, out e))
            {
                pos = r.GetPoint(e);
            }
        }
        else
        {
            pos = args.HitPoint;
        }

        var point = mGraphRoot.InverseTransformPoint(pos);
        // The first sample of a drag only sets the baseline, so its delta is zero.
        if (mPrevX == 0f)
        {
            mPrevX = point.x;
        }

        float delta = 0f;
        delta = point.x - mPrevX;
        mTargetMove += delta;
        // Allows 0.133 of a column of overscroll at each end. Example: Count 5 and 20 points clamp
        // to between -3.0266 and 0.0266.
        mTargetMove = Mathf.Clamp(mTargetMove, -(1.0f / Count) * (mPointCount - (Count - 0.133f)), 0.133f / Count);
        mPrevX = point.x;
    }

    private void OnMouseUpEvent(Collider col, InputMaster.PointerUpArgs args)
    {
        mPrevX = 0;
        // Snaps to the nearest whole column. Example: Count 5 and target -1.63 give -8.15, rounded
        // to -8, so -1.6.
        mTargetMove = Mathf.RoundToInt(mTargetMove/(1.0f/Count));
        mTargetMove = mTargetMove*(1.0f/Count);
    }

    private void Update()
    {
        // Each frame closes a deltaTime/Smoothing share of the gap; once that share reaches 1, it
        // jumps straight to the target.
        mCurrentMove = Mathf.Lerp(mCurrentMove, mTargetMove, Time.deltaTime/Smoothing);
        // Unity treats a missing or destroyed graph as false, so scrolling before SetGraphPoints
        // only updates the offsets.
        if (mGraph)
        {
            mGraph.Move = mCurrentMove;
        }
    }
}
