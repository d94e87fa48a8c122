/*
 * Shows one clickable contingent row: a name label, a small chart, a five-part colour bar and a
 * selected or normal look. Init stores the row index and fits the collider to the background's
 * scale, and a mouse click reports that index to ModuleZabor.instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZaborContingentItem : MonoBehaviour {
    [SerializeField]
    public MeshRenderer background;
    [SerializeField]
    public ChartGraphManager diagaramm;
    [SerializeField]
    public MeshRenderer contingentIcon;
    [SerializeField]
    public TextMesh labelName;
    [SerializeField]
    public BoxCollider colider;
    [SerializeField]
    public ColorBar colorbar;

    [SerializeField]
    public Material SelectedBackMaterial;
    [SerializeField]
    public Material nornalBackMaterial;
    [SerializeField]
    public Material SelectedContMaterial;
    [SerializeField]
    public Material nornalContMaterial;

    [SerializeField]
    public Material[] colobarMaterials;

    private int m_index;

    [SerializeField]
    public Vector3 normalScale;
    [SerializeField]
    public Vector3 selectedScale;

    [SerializeField]
    public Vector3 LineDummy;

    public void Init(string name, int index) {
        m_index = index;
        labelName.text = name;
        colider.size = background.transform.localScale;
    }
	
	void Start () {
        // The chart starts hidden.
        diagaramm.ShowModule(false);
	}

    void OnDestroy()
    {

    }

    public void SetDiagrammValues(ColumnsData data)
    {
        diagaramm.SetData(data);
    }

    public void SetColorBar(PlankData data)
    {
        // The bar gets five entries keyed 0 to 4 in the order green, yellow, red, crimson, gray,
        // each paired with the material at the same index, so colobarMaterials needs at least five
        // items.
        ColorBarData colorBarData = new ColorBarData();
        // The bar size is read from the bar's current scale each time.
        colorBarData.barSize = new Vector2(colorbar.bar.transform.localScale.x, colorbar.bar.transform.localScale.y);
        colorBarData.colorValues = new Dictionary<int,float>();
        colorBarData.colorMaterials = new Dictionary<int, Material>();
        colorBarData.colorValues.Add(0, (float)data.green);
        colorBarData.colorMaterials.Add(0, colobarMaterials[0]);
        colorBarData.colorValues.Add(1, (float)data.yellow);
        colorBarData.colorMaterials.Add(1, colobarMaterials[1]);
        colorBarData.colorValues.Add(2, (float)data.red);
        colorBarData.colorMaterials.Add(2, colobarMaterials[2]);
        colorBarData.colorValues.Add(3, (float)data.crimson);
        colorBarData.colorMaterials.Add(3, colobarMaterials[3]);
        colorBarData.colorValues.Add(4, (float)data.gray);
        colorBarData.colorMaterials.Add(4, colobarMaterials[4]);
        colorbar.SetData(colorBarData);
    }

    public void SetSelected(bool isSelected) {
        if (isSelected) {
            transform.localScale = selectedScale;
            // New material copies are made on every call, so the shared assets are never changed.
            background.material = new Material(SelectedBackMaterial);
            contingentIcon.material = new Material(SelectedContMaterial);
            // Selected rows move 0.1 towards -z and deselected rows 0.1 towards +z, so a select
            // followed by a deselect cancels; two calls in the same state add up.
            transform.localPosition += (0.1f*Vector3.back);
        } else {
            transform.localScale = normalScale;
            background.material = new Material(nornalBackMaterial);
            contingentIcon.material = new Material(nornalContMaterial);
            transform.localPosition += (0.1f*Vector3.forward);
        }

    }

    void OnMouseDown()
    {
        ModuleZabor.instance.ContingetSelected(m_index);
    }
}
