/*
 * Turns one entity spline into a closed ring curve on the XZ plane together with one PatrickColumn
 * per value. Each value becomes a radius at evenly spaced angles (value times UnitsScale plus
 * ZeroOffset), and cubic Bézier segments between neighbouring values are sampled and extruded into
 * a visible mesh plus a wider collider mesh. The constructor must build the geometry before
 * colouring and registering colliders, since both read components from the root object it creates.
 * The collider is hooked to InputMaster clicks, which raise ClickEvent through the owner, and to
 * the owner's rotation handling; Suicide undoes that registration and destroys the root and every
 * column.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using System.Linq;

public class PatrickSpline
{   
    /// <summary>
    /// Target angular width of one mesh segment; the actual width is derived in CreateGeometry.
    /// </summary>
    private float mSegmentTargetAngleSize = 3; //Degree

    private bool mCollapsed;
    private bool mIsVisible;
    private float mRelativeAngle;
    
    //refs
    private PatrickControlScript mOwner;
    private GameObject mParent;
    
    //stored to be quick
    private GameObject mRoot;
    private List<PatrickColumn> mCylinders; 
    
    /// <summary>
    /// Scale and offset are copied from the owner once, so later changes on the owner do not reach
    /// an existing spline.
    /// </summary>
    private float mUnitsScale;
    private float mZeroOffset;
    
    private bool mIsPrimary;
    
    public PatrickSpline(PatrickControlScript owner, evvoLin.Platform.Entity.PatrickSpline data, bool isPrimary = false)
    {
        mOwner = owner;
        DataRef = data;
        
        Key = data.Key;
        ClickEvent = data.Event;                   
        mIsPrimary = isPrimary;
        
        mParent = mOwner.SplinesContainer;
        
        mUnitsScale = owner.UnitsScale;
        mZeroOffset = owner.ZeroOffset;
      
        mCylinders = new List<PatrickColumn>();
        
        // CreateGeometry pads the list it receives, so a fresh list is passed here and the
        // entity's values are left as they are.
        CreateGeometry(data.PatrickValue.Select(pv => pv.Value).ToList(), mUnitsScale);
        
        Colorize(data.ColorARGB);
        
        // The same main part and inner-part list instances are shared by every column of this
        // spline.
        var mainPart = new PatrickColumn.ColumnData.PartData()
        {
            mWeight = data.Weight,
            mColour = data.ColorARGB.ToColor()
        };
        
        var innerParts = data.PatrickSpline1.Select(pl => new PatrickColumn.ColumnData.PartData()
        {
            mWeight = pl.Weight,
            mColour = pl.ColorARGB.ToColor()
        }).ToList();
        
        var valsData = data.PatrickValue.Select(v => new PatrickColumn.ColumnData()
        {
            mValue = v.Value,
            mCaption = v.Title,
            mMainPart = mainPart,
            mInnerParts = innerParts
        }).ToList();
        
        CreateCylinders(valsData);
        
        RegisterColliders();
    }
    
    #region Props
    public float RelativeAngle
    {
        get { return mRelativeAngle; }
        set 
        {
            mRelativeAngle = value;
            ApplyAngle(mRelativeAngle); 
        }
    }
    
    public string Key { get; private set; }
    
    public evvoLin.Platform.Entity.Event ClickEvent { get; private set; }
    
    public UnityEngine.Color Colour { get; private set; }
    
    /// <summary>
    /// Returns the internal list itself, which PatrickLineMaster indexes across splines.
    /// </summary>
    public List <PatrickColumn> Cylinders
    {
        get { return mCylinders; }
    }
    
    public bool Collapsed
    {
        get { return mCollapsed; }
        set
        {
            mCollapsed = value;
            foreach (var col in mCylinders)
            {
                col.GetComponent<PatrickColumn>().Colapsed = mCollapsed;
            }
        }
    }
    
    public bool IsVisible
    {
        get { return mIsVisible; }
        set
        {
            mIsVisible = value;
            // Hides or shows the curve mesh and every column together.
            mRoot.SetActive(mIsVisible);
            foreach (var col in mCylinders)
            {
                col.SetActive(mIsVisible);
            }
        }
    }
    
    public evvoLin.Platform.Entity.PatrickSpline DataRef { get; private set; }
    #endregion
    
    public void Suicide()
    {
        // Unregistration runs before destruction because it looks the collider up on mRoot.
        UnregisterColliders();
        MonoBehaviour.Destroy(mRoot);
        foreach (var cyl in mCylinders)
        {
            cyl.Suicide();
        }
    }
    
    private void Colorize(ColorARGB color)
    {
        Colour = color.ToColor();
        // Renderer.material gives this renderer its own material instance, so the colour change
        // does not spread to other splines.
        mRoot.GetComponent<Renderer>().material.color = Colour;
    }
    
    private void CreateCylinders(List<PatrickColumn.ColumnData> values)
    {
        // По переданным значениям создаем цилиндры-точки
        for (int i = 0; i < values.Count; i++)
        {
            // Создаем цилиндр и вешаем на него скрипт
            GameObject cyl = UnityEngine.Object.Instantiate(mOwner.CylinderSample) as GameObject;
            cyl.SetActive(true);
            // Each clone goes under the same parent as the sample object.
            cyl.SetParent(mOwner.CylinderSample.transform.parent.gameObject);
            
            PatrickColumn pc = cyl.GetComponent<PatrickColumn>();
            pc.Owner = mOwner;
            pc.ClickEvent = ClickEvent;
            // Uses the same value-to-radius mapping as the curve, so columns sit on it; value 10,
            // scale 0.01 and offset 0.2 give radius 0.3.
            pc.Radius = values[i].mValue * mUnitsScale + mZeroOffset;
            // Columns are spread evenly over the circle; 4 values give 0, 90, 180 and 270 degrees.
            pc.Angle = 360.0f / values.Count * i;
            
            pc.AngleOffset = 0;
            
            pc.SetData(values[i]);
            
            // Columns of primary splines start collapsed, those of secondary splines expanded.
            pc.Colapsed = mIsPrimary;
            
            mCylinders.Add(pc);
        }
    }
    
    private void CreateGeometry(List<float> points, float unitsScale) 
    {
        mRoot = new GameObject("Spline");
        mRoot.SetParent(mParent);
        
        int cylCount = points.Count;
        
        // The integer division runs first: 12 points give 360 / 12 = 30, then 30 / 3 = 10
        // subdivisions; with more than 120 points the result is 0.
        int cSubdiv = (int)(360 / cylCount / mSegmentTargetAngleSize);
        
        // Angle between neighbouring mesh samples; 12 points with 10 subdivisions give 3 degrees.
        float da = 360.0f / cylCount / cSubdiv;
        
        // Pads the list to last, p0 to pn-1, p0, p1, so every segment can read one neighbour
        // before and after with wrap-around.
        points.Insert(0, points[points.Count - 1]);
        points.Add(points[1]);
        points.Add(points[2]);
        
        int valCount = cSubdiv * cylCount;
        var controlsList = new Vector3[valCount];
        for (int i = 0; i < cylCount; i++)
        {
            // Segment i runs from value i (left) to value i+1 (right), with preleft and postright
            // shaping its tangents.
            var preleft = points[i];
            var left = points[i + 1];
            var right = points[i + 2];
            var postright = points[i + 3];
            
            for (int j = 0; j < cSubdiv; j++)
            {
                int k = (i) * cSubdiv + j;                
                float v = GetInterpolateValue(preleft, left, right, postright, (float)j / cSubdiv );
                // Negative interpolated values are clamped, so the curve never dips inside the
                // zero-offset radius.
                if (v < 0)
                {
                    v = 0;
                }
                controlsList[k] = ToDecart(k * da, v * mUnitsScale + mZeroOffset);
            }
        }
        
        // One matrix more than samples; the last repeats the first so the extrusion closes the
        // ring.
        Matrix4x4[] mtxList = new Matrix4x4[valCount + 1];
        
        // Each orientation faces along the central difference of its neighbours, wrapping at both
        // ends so the ring has no kink at the seam.
        mtxList[0] = Matrix4x4.TRS(controlsList[0], Quaternion.LookRotation(controlsList[1] - controlsList[valCount - 1], Vector3.up), Vector3.one);
        for (int i = 1; i < valCount - 1; i++)
        {
            mtxList[i] = Matrix4x4.TRS(controlsList[i], Quaternion.LookRotation(controlsList[i + 1] - controlsList[i - 1], Vector3.up), Vector3.one);
        }
        mtxList[valCount - 1] = Matrix4x4.TRS(controlsList[valCount - 1], Quaternion.LookRotation(controlsList[0] - controlsList[valCount - 2], Vector3.up), Vector3.one);
        mtxList[valCount] = mtxList[0];

        var mesh = new Mesh();
        
        // Cross-section for the visible tube; the collider below uses a wider 0.01 section so the
        // thin curve is easier to hit.
        var triSize = new Vector2(0.003f, 0.002f);
        
        Assets.Controls.SankeyArrowControl.Scripts.SankeyMeshGenerator.GenerateMesh(mesh, triSize);
        MeshExtrusion.ExtrudeMesh(mesh, mesh, mtxList, false, false);
        
        mRoot.AddComponent<MeshFilter>().mesh = mesh;
        
        // Loads the material from the Resources folder at this path.
        mRoot.AddComponent<MeshRenderer>().material = Resources.Load("Materials/PatrickSplineMaterial") as Material;
        
        var colliderMesh = new Mesh();
        Assets.Controls.SankeyArrowControl.Scripts.SankeyMeshGenerator.GenerateMesh(colliderMesh, new Vector2(0.01f, 0.002f));
        MeshExtrusion.ExtrudeMesh(colliderMesh, colliderMesh, mtxList, false, false);
        
        mRoot.AddComponent<MeshCollider>().sharedMesh = colliderMesh;
    }
    
    /// <summary>
    /// Finds by halving steps the t at which the Bézier with x controls 0, 0.3, 0.7, 1 reaches
    /// position, then evaluates the value curve at that t. For position 0.5: t goes 0 to 1, then
    /// 0.5, where x is exactly 0.5, so the loop stops. Position 0 stops at once, returning left.
    /// </summary>
    private float GetInterpolateValue(float preleft, float left, float right, float postright, float position)
    {
        float t = 0;
        float cur = 0;
        for (int i = 0; i < 30; i++)
        {
            cur = GetValueViaT(0,  .3f, .7f, 1, t);
            if (cur < position - .0001f)
            {
                t += 1.0f / (1 << i);
            }
            else if (cur > position + .0001f)
            {
                t -= 1.0f / (1 << i);
            }
            else
            {
                break;
            }
        }
        // The inner control values follow the slope from the previous to the next neighbour scaled
        // by 0.15, so adjacent segments meet smoothly.
        var d1 = left + (right - preleft) * .15f;
        var d2 = right + (left - postright) * .15f;
        return GetValueViaT(left, d1, d2, right, t);
    }
    
    /// <summary>
    /// Cubic Bézier in Bernstein form; t = 0 gives p0 and t = 1 gives p3.
    /// </summary>
    private float GetValueViaT(float p0, float p1, float p2, float p3, float t)
    {
        return (1 - t) * (1 - t) * (1 - t) * p0 + 
                3 * (1 - t) * (1 - t) * t * p1 + 
                3 * (1 - t) * t * t * p2 + 
                t * t * t * p3;
    }
    
    /// <summary>
    /// Angle 0 points along +Z and 90 along +X; a = 90, r = 2 gives (2, 0, 0).
    /// </summary>
    private Vector3 ToDecart(float a, float r)
    {
        return new Vector3(Mathf.Sin(a * Mathf.Deg2Rad) * r, 0, Mathf.Cos(a * Mathf.Deg2Rad) * r);
    }

    private void OnClick(Collider col, InputMaster.PointerClickArgs args)
    {
        mOwner.Raise(ClickEvent);
    }
    
    private void RegisterColliders()
    {               
        // The same mesh collider serves both click handling and the owner's rotation.
        InputMaster.Instance.AddPointClickEventHandler(mRoot.GetComponent<MeshCollider>(), OnClick);
        mOwner.RegisterColliderForRotation(mRoot.GetComponent<MeshCollider>());
    }
    
    private void UnregisterColliders()
    {
        InputMaster.Instance.RemovePointClickHandler(mRoot.GetComponent<MeshCollider>());
        mOwner.UnregisterColliderForRotation(mRoot.GetComponent<MeshCollider>());
    }
    
    private void ApplyAngle(float angle)
    {
        // Only the columns receive the angle; the curve mesh is not rotated here.
        foreach (var cyl in Cylinders)
        {
            cyl.RelativeAngle = angle;
        }
    }
}
