/*
 * Keeps two flags, pressed and selected, and shows the matching texture on the ButtonBackground
 * renderer each time either flag changes. Pressed takes priority over selected, and selected over
 * normal. Start registers pointer click, down and up handlers with InputMaster for this object's
 * collider, so down and up toggle the pressed look. A click calls the virtual OnClick, which
 * subclasses override to add their own behaviour. ButtonBackground must carry a Renderer, and this
 * object needs a Collider for the registration.
 */
using UnityEngine;
public class DoubleStateButtonControl : MonoBehaviour {
    public Texture2D textureNormal;
    public Texture2D textureSelected;
    public Texture2D texturePressed;
    public GameObject ButtonBackground;
    /// <summary>
    /// Элемент выбран
    /// </summary>
    private bool mSelected;
    /// <summary>
    /// Элемент нажат
    /// </summary>
    private bool mPressed;

    /// <summary>
    /// Setting either flag re-applies the texture at once, so callers never have to refresh it
    /// themselves.
    /// </summary>
    public bool Selected
    {
        get { return mSelected; }
        set
        {
            mSelected = value;
            RefreshTextures();
        }
    }

    public bool Pressed
    {
        get { return mPressed; }
        set
        {
            mPressed = value;
            RefreshTextures();
        }
    }
    /// <summary>
    /// The texture is chosen by priority. With Pressed and Selected both true the result is
    /// texturePressed. After release with Selected still true it is textureSelected, and with both
    /// false it is textureNormal.
    /// </summary>
    private void RefreshTextures()
    {
        if (mPressed) { ButtonBackground.transform.GetComponent<Renderer>().material.mainTexture = texturePressed; } 
        else
        {
            if (mSelected) { ButtonBackground.transform.GetComponent<Renderer>().material.mainTexture = textureSelected; } 
            else { ButtonBackground.transform.GetComponent<Renderer>().material.mainTexture = textureNormal; }        
        }
    }
    /// <summary>
    /// Goes through the Selected property rather than the field, so subclasses get the texture
    /// update too.
    /// </summary>
    protected void SetSelected(bool selected)
    {
        Selected = selected;
    }

    /// <summary>
    /// Обработка клика
    /// </summary>
    /// <param name="col"></param>
    /// <param name="args"></param>
    void OnISClick(Collider col, InputMaster.PointerClickArgs args)
    {
        OnClick();
    }

    /// <summary>
    /// Обработка нажатия
    /// </summary>
    /// <param name="col"></param>
    /// <param name="args"></param>
    void OnISDown(Collider col, InputMaster.PointerDownArgs args)
    {
        Pressed = true;
        RefreshTextures();
    }

    /// <summary>
    /// Обработка отжатия
    /// </summary>
    /// <param name="col"></param>
    /// <param name="args"></param>
    void OnISUp(Collider col, InputMaster.PointerUpArgs args)
    {
        Pressed = false;
        RefreshTextures();
    }

    /// <summary>
    /// Метод для дальнейшего переопределения
    /// </summary>
    public virtual void OnClick()
    {
        RefreshTextures();
    }
    /// <summary>
    /// The first refresh makes the initial look match the flags, which start false, so
    /// textureNormal is shown. Handlers are registered only if InputMaster.Instance exists at this
    /// moment, so a button started before it exists never reacts to the pointer.
    /// </summary>
    public void Start()
    {
        RefreshTextures();
        if (InputMaster.Instance != null)
        {
            InputMaster.Instance.AddPointClickEventHandler(gameObject.GetComponent<Collider>(), OnISClick);
            InputMaster.Instance.AddPointDownEventHandler(gameObject.GetComponent<Collider>(), OnISDown);
            InputMaster.Instance.AddPointUpEventHandler(gameObject.GetComponent<Collider>(), OnISUp);
        }
    }
    /// <summary>
    /// Removes this collider's click handler, but only while InputMaster.Instance still exists.
    /// </summary>
    void OnDestroy()
    {
        if (InputMaster.Instance != null)
        {
            InputMaster.Instance.RemovePointClickHandler(gameObject.GetComponent<Collider>());
        }
    }
}
