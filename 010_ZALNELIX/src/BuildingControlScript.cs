/*
 * Shows a building model with a name plate on a colour bar control. The model is either a large or
 * a small house, and the plate is chosen by whether the title has a line break. Selection and
 * highlight swap the house textures and tint the house and the text.
 */
using Assets.Platform.Scripts.Core;

using evvoLin.Platform.Entity;

using UnityEngine;
using TextAnchor = UnityEngine.TextAnchor;
using Color = UnityEngine.Color;

public class BuildingControlScript : BaseColorBarControlScript<BuildingControl>
{
    protected override string PrefabName
    {
        get
        {
            return "Building";
        }
    }

    protected override TextAnchor ControlTextAnchor
    {
        get
        {
            return TextAnchor.LowerCenter;
        }
    }

    protected override void UpdateTexture()
    {
        if (!mBarGameObject)
            return;

        string houseType;
        string houseTexture;

        // Only a building type that is specified and equal to the 13-floor value uses the big
        // house. Every other case, including an unspecified type, uses the small house.
        if (Element.BuildingTypeSpecified && Element.BuildingType == BuildingType.BUILDING_13_FLOORS)
        {
            houseType = "BigHouse";
            houseTexture        = Selected || Highlighted ? "medical_house_big" : "medical_house_big_deselect";
        }
        else
        {
            houseType = "SmallHouse";
            houseTexture    = Selected || Highlighted ? "medical_house_select_ALL" : "medical_house_deselect";
        }

        var texture = Resources.Load<Texture>("Textures/" + houseTexture);

        var houseRenderer = mBarGameObject.transform.FindChild(houseType).GetComponent<Renderer>();
        houseRenderer.material.mainTexture = texture;
        // Only selection restores full brightness. A highlighted house that is not selected keeps
        // its lit texture but stays tinted gray.
        houseRenderer.material.color = Selected ? Color.white : Color.gray;

        var textColor = Selected || Highlighted ?  new Color(0, 1, 1) : Color.white;
        var textComponent = mBarGameObject.transform.FindChild("Text").GetComponentInChildren<MeshRenderer>();
        textComponent.material.color = textColor;
    }

    protected override void WriteLog(BuildingControl element)
    {
        Debug.Log("BuildingControl =====");
        Debug.Log("BuildingType: " + element.BuildingType.ToString());
        base.WriteLog(element);
        if (element.BuildingColorBar != null)
            foreach (var item in element.BuildingColorBar)
            {
                Debug.Log("BuildingColorBar.Color: " + item.Color.ToString());
                Debug.Log("BuildingColorBar.Value: " + item.Value.ToString());
            }
    }

    protected override void OnSetupView(BuildingControl element)
    {
        base.OnSetupView(element);
        // For the 13-floor type this hides the SmallHouse child and leaves BigHouse visible. That
        // matches the model UpdateTexture textures.
        var smallHouse = element.BuildingTypeSpecified && element.BuildingType == BuildingType.BUILDING_13_FLOORS;
        var houseType = smallHouse ? "SmallHouse" : "BigHouse";

        mBarGameObject.transform.FindChild(houseType).gameObject.SetActive(false);

        // A title with a literal backslash-n has two lines, so SmallPlate is hidden and BigPlate
        // stays. A single-line title keeps SmallPlate.
        var smallPlate = element.Title.Contains("\\n");
        var plateType = smallPlate ? "SmallPlate" : "BigPlate";

        mBarGameObject.transform.FindChild(plateType).gameObject.SetActive(false);

        transform.localScale = new Vector3(1.5f,1.5f,1.5f);

        // Setting Selected goes through the base setter, which is expected to refresh the textures
        // once the bar object exists.
        Selected = element.Selected;
    }
}
