/*
 * A Unity component that shows a box mesh whose size, highlight state and offset feed a
 * stroked-cube material, and reports clicks on its collider by passing Name to the Click callback.
 * Awake finds or adds the mesh filter, collider and renderer, builds the mesh, registers with
 * InputMaster, then hides the object. Setting Size only marks the mesh dirty, and setting Enabled
 * to true rebuilds it. Highlited and Offset update the material at once.
 */
using UnityEngine;
using System;

class CubeWithStroke : MonoBehaviour 
{
    /// <summary>
    /// Set when Size changes or when Recreate runs while the object is inactive.
    /// </summary>
    bool mIsDurty;
    bool mHighlited;
    MeshFilter mMeshFilter;
    BoxCollider mCollider;
    Material mMaterial;
    Vector3 mSize;
    float mOffset;

    public Action<string> Click { get; set; }

    public string Name { get; set; }

    public float Offset 
    {
        get { return mOffset; }
        set
        {
            mOffset = value;
            Colorize();
        }
    }

    public Vector3 Size
    {
        get { return mSize; }
        set
        {
            mSize = value;
            mIsDurty = true;
        }
    }

    public bool Highlited 
    { 
        get { return mHighlited; } 
        set 
        { 
            mHighlited = value;
            Colorize();
        }  
    }

    public bool Enabled 
    { 
        get { return gameObject.activeSelf; } 
        set 
        { 
            gameObject.SetActive( value );
            if ( value && mIsDurty )
                Recreate();
        } 
    }

    void Awake()
    {
        if ( gameObject.GetComponent<MeshFilter>() != null )
            mMeshFilter = gameObject.GetComponent<MeshFilter>();
        else
            mMeshFilter = gameObject.AddComponent<MeshFilter>();

        if ( gameObject.GetComponent<BoxCollider>() != null )
            mCollider = gameObject.GetComponent<BoxCollider>();
        else
            mCollider = gameObject.AddComponent<BoxCollider>();

        if ( gameObject.GetComponent<MeshRenderer>() == null )
        {
            var meshRenderer = gameObject.AddComponent<MeshRenderer>();
            mMaterial = new Material( Shader.Find( "Custom/StrokedCube" ));
            meshRenderer.material = mMaterial;
        }
        else
        {
            mMaterial = gameObject.GetComponent<MeshRenderer>().material;
        }

        // Moves the material one step later in the render queue.
        mMaterial.renderQueue++;
        Recreate();
        Colorize();

        InputMaster.Instance.AddPointClickEventHandler( mCollider, OnClick );

        // Hides the cube after setup, so later Recreate calls defer until Enabled is set to true.
        Enabled = false;
    }

    void OnDestroy()
    {
        Destroy();
    }

    void Destroy()
    {
        if ( InputMaster.Instance != null )
            InputMaster.Instance.RemovePointClickHandler( mCollider );
    }

    public void Recreate()
    {
        // While inactive, Recreate only flags the rebuild, and the Enabled setter performs it
        // later.
        if ( ! Enabled )
        {
            mIsDurty = true;
            return;
        }

        // Detaches and destroys the previous mesh so repeated rebuilds don't pile up meshes.
        if ( mMeshFilter.sharedMesh != null )
        {
            var mesh = mMeshFilter.sharedMesh;
            mMeshFilter.sharedMesh = null;
            DestroyImmediate( mesh );
        }

        // Takes the mesh of a temporary primitive cube, then destroys that object. The unit cube
        // is sized through localScale, so a Size of (2,1,1) gives a 2x1x1 box.
        var tempObj = GameObject.CreatePrimitive(PrimitiveType.Cube);
        mMeshFilter.sharedMesh = tempObj.GetComponent<MeshFilter>().mesh;
        DestroyImmediate(tempObj);

        transform.localScale = Size;
        mIsDurty = false;
    }

    private void OnClick( Collider col, InputMaster.PointerClickArgs args )
    {
        // With no handler set, a click does nothing.
        if ( Click != null )
            Click( Name );
    }

    private void Colorize()
    {
        // Both states use the same fill alpha, and the stroke is opaque in both.
        if ( Highlited )
        {
            mMaterial.SetColor( "_ColorFill", new Color( 0.0f, 1.0f, 0.89411765f, 0.40392157f ));
            mMaterial.SetColor( "_ColorStroke", new Color( 0.0f, 1.0f, 0.89411765f, 1.0f ));
        }
        else
        {
            mMaterial.SetColor( "_ColorFill", new Color( 0.1764706f, 0.6039216f, 0.7137255f, 0.40392157f ));
            mMaterial.SetColor( "_ColorStroke", new Color( 0.3137255f, 0.93333334f, 1.0f, 1.0f ));
        }

        // Offset is rewritten whenever the colors are refreshed.
        mMaterial.SetFloat( "_Offset", Offset );
    }
}
