/*
 * Drives one grid cell's visuals. SetData switches the cell among four content modes: empty, a day
 * count, and two alternative models. The day count is drawn as a spawned 3D number mesh with a
 * Russian "day" suffix in the text. SetSelected toggles a highlight, AdjustScale stretches the
 * collider and highlight to the cell size, and SetGray swaps materials on the base model. The cell
 * raises Click with its grid coordinates when clicked. The spawned number mesh is the only object
 * it creates, and the previous one is destroyed before another is made or when the count mode is
 * left.
 */
using UnityEngine;

public class BoxUnit : MonoBehaviour {

    public ScalableBox model;

    public Texture normalTexture;

    public GameObject contentRoot;
    public GameObject userSelectedHighlight;
    public GameObject firstModel;
    public GameObject secondModel;

    public TextMesh text;
    public TextMesh figure3D;
    GameObject flying_Text3D;
    /// <summary>
    /// Holds the clone made by showFigure3D; it is replaced on each count update and destroyed in
    /// every other mode.
    /// </summary>
    GameObject figure3DMesh;

    //координаты
    public Vector2 id;

    //материал
    public Material materialGray;
    public Material materialBlack;

    /// <summary>
    /// Handlers receive the cell's id truncated to ints, x first.
    /// </summary>
    public delegate void BoxClick(int x, int y);

    public event BoxClick Click;

    /// <summary>
    /// Only state 2 shows the highlight; 0 and any other value hide it.
    /// </summary>
    public void SetSelected(int state)
    {
        switch(state)
        {
            case 0: userSelectedHighlight.SetActive(false); break;
            case 2: userSelectedHighlight.SetActive(true); break;
            default: userSelectedHighlight.SetActive(false); break;
        }
    }

    /// <summary>
    /// Shorthand with figure 0 and colour index 0; for type 1 this shows the 0 mesh with the "
    /// дней" suffix in green through the default colour branch.
    /// </summary>
    public void SetData(int type)
    {
        SetData(type, 0, 0);
    }

    public void SetData(int type, int figure, int colorindex)
    {
        // Types 0, 2 and 3 hide both text meshes and destroy any spawned number mesh, differing
        // only in which model is shown; an unknown type logs a warning and leaves the cell
        // unchanged.
        switch (type)
        {
            //нет прикрепления
            case 0:
                firstModel.SetActive(false);
                secondModel.SetActive(false);
               text.gameObject.SetActive(false);
                figure3D.gameObject.SetActive(false);
                deleteFigure3D();
                break;
            case 1:
                firstModel.SetActive(false);
                secondModel.SetActive(false);
                text.gameObject.SetActive(true);
                // The text is cleared so it carries only the suffix, while the number itself is
                // the mesh created next.
                text.text = string.Empty;

             // Must run before the colour switch below, which writes to figure3DMesh's material
             // and needs the fresh clone.
             showFigure3D(Color.black, figure);

                // Picks the Russian form of "day" that agrees with the number, checked only from 0
                // to 31: 23 falls in 22–24 and gets " дня", 21 gets " день", 12 gets " дней"; a
                // negative value or one above 31 gets the combined " день/дней".
                if(figure==0)
                    text.text += " дней";
                else if(figure==1)
                    text.text += " день";
                else if(figure>1&&figure<5)
                    text.text += " дня";
                else if (figure >= 5 && figure < 21)
                    text.text += " дней";
                else if (figure == 21)
                    text.text += " день";
                else if (figure > 21 && figure < 25)
                    text.text += " дня";
                else if (figure >= 25 && figure < 31)
                     text.text += " дней";
                else if (figure == 31)
                    text.text += " день";
                else
                    text.text += " день/дней";


                // Index 1 is red, 2 yellow, and 3 or any other value green. Renderer.material
                // returns a per-renderer instance, so tinting the mesh leaves the prefab and other
                // cells untouched.
                switch (colorindex)
                {
                    case 1:
                        text.color = Color.red;
                        figure3DMesh.GetComponent<Renderer>().material.color = Color.red;
                        break;
                    case 2:
                        text.color = Color.yellow;
                        figure3DMesh.GetComponent<Renderer>().material.color = Color.yellow;
                        break;
                    case 3:
                        text.color = Color.green;
                        figure3DMesh.GetComponent<Renderer>().material.color = Color.green;
                        break;
                    default:
                        text.color = Color.green;
                        figure3DMesh.GetComponent<Renderer>().material.color = Color.green;
                        break;
                }
                break;
            //реальное время
            case 2:
                firstModel.SetActive(true);
                secondModel.SetActive(false);
                text.gameObject.SetActive(false);
                figure3D.gameObject.SetActive(false);
                deleteFigure3D();
                break;
            //буфор доз
            case 3:
                firstModel.SetActive(false);
                secondModel.SetActive(true);
                text.gameObject.SetActive(false);
                figure3D.gameObject.SetActive(false);
                deleteFigure3D();
                break;

            default:
                Debug.LogWarning
                (
                    this.GetType () + 
                    ": set undefined type with key: " + 
                    type
                );
                break;
        }
    }

    /// <summary>
    /// Replaces any earlier figure. figure's decimal text must be a key in Figures_3D, or the
    /// lookup throws.
    /// </summary>
    private void showFigure3D(Color numColor, int figure)
    {
        if (figure3DMesh)
            Destroy(figure3DMesh);

        // Figures_3D.Insance is assigned in that component's Awake, so one must exist in the scene
        // and have awoken before the first count is shown.
        var figureNumber = Figures_3D.Insance.getFigure(figure.ToString());

        figure3DMesh = Instantiate(figureNumber.gameObject) as GameObject;
        // Parenting to the text's parent puts the mesh in the same local space as the suffix text.
        figure3DMesh.transform.parent = text.gameObject.transform.parent;
        figure3DMesh.MoveToLayer(text.gameObject.transform.parent);

        // Numbers below 10 sit at x 8 and wider ones at x 19, e.g. 7 goes to (8, 60, 0) and 15 to
        // (19, 60, 0).
        if (figure < 10)
            figure3DMesh.transform.localPosition = new Vector3(8f, 60, 0);
        else
            figure3DMesh.transform.localPosition = new Vector3(19f, 60, 0);

        figure3DMesh.transform.localScale = new Vector3(20, 30, 20);
        figure3DMesh.transform.rotation = new Quaternion(0, 180, 0, 0);
    }

    private void deleteFigure3D()
    {
        if (figure3DMesh)
            Destroy(figure3DMesh);
    }

    public void SetContentVisible(bool visible)
    {
        contentRoot.gameObject.SetActive(visible);
    }

    public void AdjustScale(float scale)
    {
        model.AdjustScale(scale);
        // Only the footprint scales and the height stays, e.g. a 1×1×1 collider with scale 25
        // becomes 25×1×25.
        GetComponent<BoxCollider>().size = new Vector3(
            GetComponent<BoxCollider>().size.x * scale, 
            GetComponent<BoxCollider>().size.y, 
            GetComponent<BoxCollider>().size.z * scale);           
        // Multiplies the current scale, so repeated calls compound.
        userSelectedHighlight.transform.localScale *= scale;
    }

    /// <summary>
    /// Unity calls this when the mouse is released over the same collider it was pressed on, so the
    /// box needs a collider.
    /// </summary>
    private void OnMouseUpAsButton()
    {
        if (Click != null)
        {
            Click((int)id.x, (int)id.y);
        }
    }

    /// <summary>
    /// Every MeshRenderer under the model, nested ones included, gets materialGray when isGray is
    /// true and materialBlack otherwise.
    /// </summary>
    public void SetGray(bool isGray)
    {
        var renders = model.gameObject.GetComponentsInChildren<MeshRenderer>();
        foreach (var rend in renders)
        {
            if (isGray)
                rend.material = materialGray;
            else
                rend.material = materialBlack;
        }
    }

}
