/*
 * Base for bar-chart controls. On setup it instantiates a prefab named by the subclass and fits it
 * into the control's bounds, centred and resting on the bottom. It hands the element's ColorBar
 * values to the BarScript on the prefab's "Bar" child and places a 3D title under the "Text"
 * child. Selected and Highlighted store their state on the bound element and call UpdateTexture,
 * which subclasses implement to show that state. Every box collider in the prefab gets a click
 * handler that raises the element's Event.
 */
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using UnityEngine;
using TextAnchor = UnityEngine.TextAnchor;
using TextAlignment = UnityEngine.TextAlignment;
using Color = UnityEngine.Color;

public abstract class BaseColorBarControlScript<T> : ControlElementView<T>, IHighlighted, ISelected where T : BaseColorBarControl
{
    protected GameObject mBarGameObject;

    protected abstract string PrefabName { get; }
    protected abstract TextAnchor ControlTextAnchor { get; }

    /// <summary>
    /// The bar takes 80% of the control's width and depth and its full height.
    /// </summary>
    private Vector3 mBoundsScale = new Vector3(0.8f, 1f, 0.8f);

    #region IHighlighted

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

    #endregion

    protected abstract void UpdateTexture();

    /// <summary>
    /// Logs the title, the event name when there is one, and each bar's colour and value.
    /// </summary>
    protected virtual void WriteLog(T element)
    {
        Debug.Log("Title: " + element.Title);
        if (element.Event != null)
            Debug.Log("Event: " + element.Event.Name);

        if (element.ColorBar != null)
            foreach (var item in element.ColorBar)
            {
                Debug.Log("ColorBar.Color: " + item.Color);
                Debug.Log("ColorBar.Value: " + item.Value);
            }
    }


    protected override void OnSetupView(T element)
    {
        base.OnSetupView(element);

        var bounds = base.ActualSize;
        // Vector3.Scale multiplies component by component: a size of 100, 50, 20 becomes 80, 50,
        // 16.
        bounds.Scale(mBoundsScale);

        mBarGameObject = (GameObject)Instantiate(Resources.Load<GameObject>(PrefabName));
        // The target box is centred on the middle of the control, so only its bottom edge touches
        // the control's bottom.
        mBarGameObject.AlignToBounds(new Bounds(base.ActualSize / 2, bounds), true, AlignType.Center, AlignType.Bottom, AlignType.Center);
        mBarGameObject.SetParent(transform, true);

        // The prefab must have children named "Bar" and "Text"; FindChild returns null otherwise,
        // and the next line would throw.
        var bar = mBarGameObject.transform.FindChild("Bar").gameObject;
        var barScript = bar.GetComponent<BarScript>();
        barScript.BarValues = element.ColorBar;
        TextOptions3D textOptions = new TextOptions3D()
        {
            Alignment = TextAlignment.Center,
            Anchor = ControlTextAnchor,
            Color = Color.white,
            Size = 10,
            ExtrudeDepth = 0.5f,
            LineSpacing = 1
        };
        GameObject textForCurrentControlPrefab = TextFactory.GetText(element.Title, Vector3.zero, Quaternion.identity, textOptions, false);
        textForCurrentControlPrefab.SetParent(mBarGameObject.transform.FindChild("Text"), true);

        // Applies the element's stored Selected and Highlighted state once the prefab exists.
        UpdateTexture();

        // Handlers are added for every box collider found under the prefab, including nested ones,
        // so a click on any part raises the event.
        mBarGameObject.GetComponentsInChildren<BoxCollider>().ForEach(boxCollider =>
                    InputMaster.Instance.AddPointClickEventHandler(boxCollider,
                    new InputMaster.PointClickEventHandler(OnClick)));
    }

    private void OnClick(Collider col, InputMaster.PointerClickArgs args)
    {
        Debug.Log("CLICK!!!!!!!");
        Raise(Element.Event);
    }
}
