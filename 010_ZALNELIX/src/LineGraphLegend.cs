/*
 * Provides a clickable legend marker, made of a text label and a bar that share one colour.
 * SetHighlighted switches that colour between active and inactive. The collider's clicks are
 * forwarded through the Clicked action to whoever subscribed.
 */
using System;

using UnityEngine;

public class LineGraphLegend : MonoBehaviour
{
    #region Serialized fields

    [SerializeField] 
    private TextMesh TextComponent;

    [SerializeField]
    private Renderer Bar;

    [SerializeField]
    private Color ActiveColour;

    [SerializeField]
    private Color InactiveColour;

    #endregion
    #region Fields

    private Collider mCollider;

    #endregion
    #region Properties

    public int Index;

    public Action<LineGraphLegend> Clicked;

    #endregion
    #region Public properties

    public string Text
    {
        get
        {
            return this.TextComponent.text;
        }
        set
        {
            this.TextComponent.text = value;
        }
    }

    #endregion
    #region Public methods

    public void SetHighlighted(bool active)
    {
        // Reading Bar.material gives this renderer its own material copy, so recolouring one
        // legend leaves others that share the asset unchanged.
        Color highlight = active == true ? ActiveColour : InactiveColour;
        this.TextComponent.color = highlight;
        this.Bar.material.color = highlight;
    }

    #endregion
    #region Unity stuff

    private void Awake( )
    {
        this.mCollider = this.GetComponent<Collider>( );
        // Starting highlighted also gives Bar its own material copy before OnDestroy can run.
        this.SetHighlighted(true);

        InputMaster.Instance.AddPointClickEventHandler(this.mCollider, this.OnClick);
    }

    private void OnDestroy( )
    {
        // Awake already read Bar.material, so sharedMaterial here is this renderer's own copy, and
        // only that copy is destroyed.
        Destroy(this.Bar.sharedMaterial);
        InputMaster.Instance.RemovePointClickHandler(this.mCollider);
    }

    private void OnClick(Collider col, InputMaster.PointerClickArgs args)
    {
        if( this.Clicked != null )
        {
            this.Clicked(this);
        }
    }

    #endregion
}
