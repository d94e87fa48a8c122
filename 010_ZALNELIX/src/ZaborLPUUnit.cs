/*
 * Shows one unit: a name label, a sprite and an optional count badge, chosen by
 * LpuData.VisualType. Init shows only the name and the type-0 sprite with the badge hidden.
 * SetData picks the sprite as spriteMaterials[VisualType] and decides the badge; a VisualType
 * other than 0, 1 or 2 leaves the display as it was.
 */
using UnityEngine;

public class ZaborLPUUnit : MonoBehaviour {
    [SerializeField]
    public MeshRenderer sprite;
    [SerializeField]
    public MeshRenderer labelLoadedBack;
    [SerializeField]
    public TextMesh nameLabel;
    [SerializeField]
    public TextMesh loadedLabel;
    [SerializeField]
    public Material[] spriteMaterials;
    [SerializeField]
    public Material[] backMaterials;

    [SerializeField]
    public Vector3 LineDummy;

    public void Init(string name) {
        nameLabel.text = name;
        loadedLabel.gameObject.SetActive(false);
        labelLoadedBack.gameObject.SetActive(false);
        sprite.material = new Material(spriteMaterials[0]);
    }

    public void SetData(LpuData data)
    {
        switch (data.VisualType)
        {
            //Виджет возможности записи карантинен
            case (0):
                {
                    loadedLabel.gameObject.SetActive(false);
                    labelLoadedBack.gameObject.SetActive(false);
                    sprite.material = new Material(spriteMaterials[0]);
                    break;
                }
            //Виджет количества ждущих на карте
            case (1):
                {
                    loadedLabel.gameObject.SetActive(true);
                    // Type 1 always shows the badge and uses ColourIndex directly as an index into
                    // backMaterials, so it must be a valid index here.
                    loadedLabel.text = data.Figure.ToString();
                    labelLoadedBack.gameObject.SetActive(true);
                    labelLoadedBack.material = new Material(backMaterials[data.ColourIndex]);
                    sprite.material = new Material(spriteMaterials[1]);
                    break;
                }
            //Виджет комбинированного вывода по доступности записи
            case (2):
                {
                    // Type 2 hides the badge when ColourIndex is -1 and otherwise shows it as type
                    // 1 does.
                    if (data.ColourIndex != -1)
                    {
                        loadedLabel.gameObject.SetActive(true);
                        loadedLabel.text = data.Figure.ToString();
                        labelLoadedBack.gameObject.SetActive(true);
                        labelLoadedBack.material = new Material(backMaterials[data.ColourIndex]);
                    }
                    else
                    {
                        loadedLabel.gameObject.SetActive(false);
                        labelLoadedBack.gameObject.SetActive(false);
                    }
                    sprite.material = new Material(spriteMaterials[2]);
                    break;
                }
        }

    }
}
