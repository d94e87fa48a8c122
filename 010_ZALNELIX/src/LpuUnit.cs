/*
 * Row header of the grid. It pairs a label with a model whose texture and text colour follow
 * SetState, and it raises Click with its id when clicked.
 */
using UnityEngine;

public class LpuUnit : MonoBehaviour {

    public GameObject model;

    public Texture normalTexture;
    public Texture highlitedTexture;
    public Texture selectedTexture;

    public TextMesh text;

    public int id;
    
    public delegate void LpuClick(int x);

    public event LpuClick Click;

    /// <summary>
    /// State 0 gives the normal texture with gray text, and 1 or 2 give the highlighted or selected
    /// texture with cyan text; other values log and change nothing.
    /// </summary>
    public void SetState(int state)
    {
        switch (state)
        {
            case 0:
                model.GetComponent<Renderer>().material.mainTexture = normalTexture;
                text.color = Color.gray;
                break;
            case 1:
                model.GetComponent<Renderer>().material.mainTexture = highlitedTexture;
                text.color = Color.cyan;
                break;
            case 2:
                model.GetComponent<Renderer>().material.mainTexture = selectedTexture;
                text.color = Color.cyan;
                break;
            default:
                Debug.LogWarning(
                        this.GetType() +
                        ": set undefined state with key: " +
                        state
                    );
                break;
        }
    }

    public void SetText(string _text)
    {
        text.text = _text;
    }

    private void OnMouseUpAsButton()
    {
        // Fires on release over the same collider the press hit; id is the row index set by
        // ModuleLaunchpad.
        if (Click != null)
        {
            Click(id);
        }
    }
}
