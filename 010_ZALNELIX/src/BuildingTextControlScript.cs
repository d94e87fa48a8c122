/*
 * Shows a building prefab with the element's title as 3D text, and reflects the element's
 * Highlighted and Selected flags in the house texture and colours. Both properties write straight
 * through to the element and then restyle the current instance. Each setup replaces the prefab
 * instance and registers a click handler on every box collider inside it. Any click raises the
 * element's event.
 */
using System;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Presentation;
using UnityEngine;
using Color = UnityEngine.Color;
using TextAlignment = UnityEngine.TextAlignment;
using TextAnchor = UnityEngine.TextAnchor;

public class BuildingTextControlScript : ControlElementView<BuildingTextControl>, IHighlighted, ISelected
{
    private GameObject mBuildingTextGameObject;

    private bool mSelected;
    private bool mHighlighted;

    public bool Highlighted
    {
        get
        {
            return Element.Highlighted;
        }
        set
        {
            Element.Highlighted = value;
            UpdateTexture();
        }
    }

    public bool Selected
    {
        get
        {
            return Element.Selected;
        }
        set
        {
            Element.Selected = value;
            UpdateTexture();
        }
    }

    private void UpdateTexture()
    {
        // There is nothing to restyle before the first setup has created an instance.
        if (!mBuildingTextGameObject)
            return;

        // Selected wins over Highlighted, so a view that is both gets the colour texture.
        var houseTexture = Selected ? "house_colour" : Highlighted ? "house_light" : "house_gray";
        var texture = Resources.Load<Texture>("Textures/" + houseTexture);

        var house = mBuildingTextGameObject.transform.FindChild("HouseCenter").GetComponent<Renderer>();
        house.material.mainTexture = texture;
        house.material.color = Selected ? Color.white : Color.gray;

        // The text turns cyan for either state, while the house is tinted white only when
        // selected.
        var textColor = Selected || Highlighted ?  new Color(0, 1, 1) : Color.white;

        var textComponent = mBuildingTextGameObject.transform.FindChild("Text").GetComponentInChildren<MeshRenderer>();
        textComponent.material.color = textColor;
    }

    protected override void OnSetupView(BuildingTextControl element)
    {
        base.OnSetupView(element);
        // A new instance is created on every setup; the earlier instance is destroyed first and
        // its click handlers are removed.
        if (mBuildingTextGameObject)
        {
            // The old handlers are removed through the OnClick delegate before the instance is
            // destroyed.
            InputMaster.Instance.RemovePointClickHandler(OnClick);
            UnityEngine.Object.Destroy(mBuildingTextGameObject);
        }
        mBuildingTextGameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("BuildingText"));

        var options = new TextOptions3D
        {
            Alignment = TextAlignment.Center,
            Anchor = TextAnchor.LowerCenter,
            Color = Color.white,
            Size = 15,
            ExtrudeDepth = 0.5f,
            LineSpacing = 1
        };

        var text = TextFactory.GetText(element.Title, Vector3.zero, Quaternion.identity, options, false);

        text.SetParent(mBuildingTextGameObject.transform.FindChild("Text"), true);

        // Fits the prefab into the control's full height and 80% of its width and depth, resting
        // on the bottom face.
        mBuildingTextGameObject.AlignToBounds(new Bounds(ActualSize / 2, Vector3.Scale(ActualSize, new Vector3(0.8f, 1, 0.8f))), true, AlignType.Center, AlignType.Bottom, AlignType.Center);

        mBuildingTextGameObject.SetParent(transform, true);

        // Every box collider in the instance gets the same handler, so any part of the building is
        // clickable.
        mBuildingTextGameObject.GetComponentsInChildren<BoxCollider>().ForEach(delegate(BoxCollider boxCollider)
                {
                    InputMaster.Instance.AddPointClickEventHandler(boxCollider, OnClick);
                });
    }

    void OnClick(Collider col, InputMaster.PointerClickArgs args)
    {
        Raise(Element.Event);
    }

}
