/*
 * Turns dish graph data into a textured quad. GraphImage hands its DishGraph to the SimpleGrid on
 * SimpleGridGO. That grid renders its own child camera into a temporary render texture and copies
 * the pixels into a new Texture2D. GraphImage puts that texture on its own material copy and,
 * every LateUpdate, sends the shader a clip rectangle worked out from Borders and its own
 * transform. CreateGraphImageObject builds the quad and sets SimpleGridGO before ColumnsData,
 * because the ColumnsData setter renders at once and needs the grid. SimpleGrid adapts BoxGrid
 * into a small chart with no animation and with labels only at the ends of each axis.
 */
using UnityEngine;
using evvoLin.Platform.Entity;
using System.Linq;
using Assets.Platform.Scripts.Core;
using System.Collections.Generic;

/// <summary>
/// Скрипт, отвечающий за создание меша для мини-графиков
/// </summary>
public class GraphImage : MonoBehaviour
{
    /// <summary>
    /// Данные о графике
    /// </summary>
    private DishGraph mColumnsData;

    /// <summary>
    /// Соотношениее сторон для графика, используемое для расчета размера элемента, на котором уже будет нарисован график
    /// </summary>
    public static float DefaultAspect = 2f;

    private Texture2D mTempTexture;

    /// <summary>
    /// Fractions of the quad's width and height at which Borders cut it, recomputed in LateUpdate;
    /// 0 is the quad's low edge and 1 its high edge.
    /// </summary>
    private float mLeftClamp;
    private float mRightClamp;
    private float mTopClamp;
    private float mBottomClamp;

    private Material mWorkingMaterial;

    /// <summary>
    /// Clip limits in the parent's local space: x and z are compared with the quad's horizontal
    /// edges, y and w with its vertical edges.
    /// </summary>
    public Vector4 Borders { get; set; }

    /// <summary>
    /// Оболочка для более удобного обращения к мини-графику
    /// </summary>
    private SimpleGrid _simpleGrid { get { return SimpleGridGO.GetComponent<SimpleGrid>(); } }

	public GameObject SimpleGridGO;

    /// <summary>
    /// Данные о графике
    /// </summary>
    public DishGraph ColumnsData
    {
        get { return mColumnsData; }
        set
        {
            // Assigning re-renders the texture at once, so SimpleGridGO must already be set.
            mColumnsData = value;
            renderImage();
        }
    }

    /// <summary>
    /// True only when the last LateUpdate found every clamp within 0.01 of its edge of the quad, so
    /// that no side is cut by Borders.
    /// </summary>
    public bool FullVisible { get { return mLeftClamp < 0.01f && mRightClamp > 0.99f && mBottomClamp < 0.01f && mTopClamp > 0.99f; } }

    private void renderImage()
    {
        // The grid takes the data first, then renders it to a new texture that replaces the one
        // shown on this quad.
        _simpleGrid.ColumnsData = mColumnsData;

        Texture tex = _simpleGrid.RenderGridCamera();
        if (tex)
        {
            // The old texture is read before the swap and destroyed after it, so each render frees
            // the texture from the previous one; editing sharedMaterial touches only this object
            // because Awake replaced it with a copy.
            Texture prevTexture = GetComponent<Renderer>().sharedMaterial.mainTexture;
            GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", tex);
            Destroy(prevTexture);
        }
        else
        {
            // With no child camera on the grid, no texture is produced and the quad is hidden
            // instead.
            GetComponent<Renderer>().enabled = false;
        }
    }

    void Awake()
    {
        // Instantiate copies the material, so texture changes in renderImage do not reach other
        // renderers that use the original.
        GetComponent<Renderer>().sharedMaterial = (Material)Instantiate(GetComponent<Renderer>().sharedMaterial);
    }

    void LateUpdate()
    {
        float width = gameObject.transform.localScale.x;
        float height = gameObject.transform.localScale.y;

        // Edges of the quad in parent space: the Quad primitive is one unit square and centred on
        // its pivot, so its scale is its size.
        float xData0 = gameObject.transform.localPosition.x - width / 2;
        float xData1 = gameObject.transform.localPosition.x + width / 2;

        float yData0 = gameObject.transform.localPosition.y - height / 2;
        float yData1 = gameObject.transform.localPosition.y + height / 2;

        // Example: position x 2 and width 4 give edges 0 and 4; Borders.x 1 and Borders.z 3 give a
        // left clamp of (1-0)/4 = 0.25 and a right clamp of 1-(4-3)/4 = 0.75.
        mLeftClamp = (Borders.x - xData0) / width;
        mRightClamp = 1 - (xData1 - Borders.z) / width;

        mTopClamp = (Borders.y - yData0) / height;
        mBottomClamp = 1 - (yData1 - Borders.w) / height;

        // Sent as (left, bottom, right, top) in the shader's "_Rect" vector.
        gameObject.GetComponent<Renderer>().material.SetVector("_Rect", new Vector4(mLeftClamp, mBottomClamp, mRightClamp, mTopClamp));
    }

    /// <summary>
    /// Создает меш для мини-графика
    /// </summary>
    /// <param name="simpleGridGO">Объект с мини-графиком</param>
    /// <param name="parentGameObject">Родительский меш</param>
    /// <param name="position">Позиция</param>
    /// <param name="size">Размер меша</param>
    /// <param name="columns">Данные о графике</param>
    /// <param name="shader">Шейдер</param>
    /// <returns>Созданный меш</returns>
    public static GameObject CreateGraphImageObject
        (GameObject simpleGridGO, GameObject parentGameObject, Vector3 position, Vector3 size, DishGraph columns, Shader shader)
    {
        // Builds the quad, gives it a fresh material from the given shader, and puts it on the
        // DishGraph layer before moving it to the parent's layer.
        var graphImage = GameObject.CreatePrimitive(PrimitiveType.Quad);
        graphImage.GetComponent<Renderer>().material = new Material(shader);
        graphImage.layer = LayerMask.NameToLayer("DishGraph");

        graphImage.transform.parent = parentGameObject.transform;
        graphImage.MoveToLayer(parentGameObject);

        // position is taken as the top-left corner: the centre moves half the size right and down,
        // e.g. size (2,1) at (0,0) gives centre (1,-0.5).
        graphImage.transform.localPosition = position +  new Vector3(size.x / 2, -size.y / 2, 0);
        graphImage.transform.localRotation = Quaternion.identity;
        graphImage.transform.localScale = size;

        // AddComponent on this active object runs Awake at once, copying the material before
        // ColumnsData starts the first render.
        var image = graphImage.AddComponent<GraphImage>();
		image.SimpleGridGO = simpleGridGO;
        image.ColumnsData = columns;

        return graphImage;
    }
}

/// <summary>
/// Класс для создания мини-графика
/// </summary>
public class SimpleGrid : BoxGrid
{
    /// <summary>
    /// Высота
    /// </summary>
    private int height = 256;

    /// <summary>
    /// Размер графика
    /// </summary>
    protected override float BaseScale { get { return 0.9f; } }

    /// <summary>
    /// Используется ли анимация
    /// </summary>
    protected override bool UseAnimation { get { return false; } }

    /// <summary>
    /// Метки по горизонтали
    /// </summary>
    protected override List<string> DateLabels
    {
        get
        {
            var arr = new List<string>();

            // Fourteen horizontal slots, all empty apart from the first and last, which get the
            // dates of the first and last Type 1 values; with no such values all of them stay
            // empty.
            for (int i = 0; i < 14; i++)
            {
                arr.Add(string.Empty);
            }

            if (CurrentData.Count > 0)
            {
                arr[0] = CurrentData[0].Date.ToString();
                arr[13] = CurrentData[CurrentData.Count - 1].Date.ToString();
            }

            return arr;
        }
    }

    /// <summary>
    /// Метки по вертикали
    /// </summary>
    protected override List<string> HourLabels
    {
        get
        {
            var arr = new List<string>( );
            // One vertical label per Y-axis interval with only the ends filled: the first is
            // always "0" and the last is the value of the final interval; no intervals gives an
            // empty list.
            var hours = this.ColumnsData.GetAxisYIntervals( );
            for ( int i = 0; i < hours.Count; i++ )
            {
                arr.Add( string.Empty );
            }

            if ( hours.Count > 0 )
            {
                arr[ 0 ] = "0";
                arr[ hours.Count - 1 ] = hours[ hours.Count - 1 ].ToString( );
            }

            return arr;
        }
    }

    /// <summary>
    /// Указанные данные графика
    /// </summary>
    protected override List<DishGraphValue> CurrentData
    {
        get
        {
            // Only values with Type 1 are plotted; the list is filtered again on every read.
            return this.ColumnsData.DishGraphValue.Where(c => c.Type == 1).ToList();
        }
    }

    /// <summary>
    /// Создает текстуру для заголовка
    /// </summary>
    protected override void createHeaderText()
    {
        // Expects a child named HeaderText that carries a TextMesh, whose text becomes the graph's
        // short title.
        var headerText = transform.FindChild("HeaderText").gameObject;
        var textMesh = headerText.GetComponent<TextMesh>();
        textMesh.text = this.ColumnsData.SmallTitle;
    }

    /// <summary>
    /// Освежающий график
    /// </summary>
    public void Refresh()
    {
        // Delegates to the base grid's box collection.
        mBoxCollection.Refresh();
    }

    public Texture RenderGridCamera()
    {
        // The texture's aspect comes from the child mesh Rectangle192, its X extent over its Z
        // extent; bounds of 4 by 2 give aspect 2 and a 512×256 texture at height 256.
        var grid = transform.FindChild("Rectangle192").gameObject;
        MeshFilter mf = grid.GetComponent<MeshFilter>();

        float aspect = mf.mesh.bounds.size.x / mf.mesh.bounds.size.z;
        int width = (int)(height * aspect);

        var cam = gameObject.GetComponentInChildren<Camera>();
        var tempRenderTexture = new RenderTexture(width, height, 24, RenderTextureFormat.ARGB32);

        if (cam)
        {
            // The camera is switched on only for this one manual Render and off again straight
            // after, so it does not keep drawing every frame.
            cam.rect = new Rect(0, 0, 1, 1);
        	cam.enabled = true;
            cam.aspect = aspect;
            cam.targetTexture = tempRenderTexture;
            cam.Render();
            cam.enabled = false;
            // ReadPixels copies from the active render texture, so that texture is made active
            // first and reset to null afterwards.
            RenderTexture.active = tempRenderTexture;
            var texToRet = new Texture2D(width, height, TextureFormat.ARGB32, false);
            texToRet.filterMode = FilterMode.Trilinear;
            texToRet.anisoLevel = 9;
            texToRet.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            texToRet.Apply();
            RenderTexture.active = null;
            // The render texture is destroyed once copied; the caller owns the returned Texture2D,
            // and GraphImage destroys it on its next render.
            Destroy(tempRenderTexture);
            return texToRet;
        }	
		// Returned when the grid has no child camera; GraphImage then hides its quad.
		return null;
    }
}
