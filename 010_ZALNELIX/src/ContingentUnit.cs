/*
 * Column header of the grid. It shows a label and a ColorBar, swaps its texture and text colour by
 * state, and raises Click with its id when clicked.
 */
using UnityEngine;

public class ContingentUnit : MonoBehaviour {

    public GameObject model;

    public Texture normalTexture;
    public Texture highlitedTexture;
    public Texture selectedTexture;

    public TextMesh text;

    public ColorBar colorBar;

    public int id;

    public delegate void ContingentClick(int id);

    public event ContingentClick Click;

    /// <summary>
    /// State 0 is normal with gray text, while 1 (highlighted) and 2 (selected) use cyan text; any
    /// other value only logs. Accessing Renderer.material makes a per-object copy, so the texture
    /// swap affects this header alone.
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
    
    /// <summary>
    /// Forwards to ColorBar.SetData with that method's default depth of -4.
    /// </summary>
    public void SetColorBarValues(ColorBarData data)
    {
        colorBar.SetData(data);
    }

    private void OnMouseUpAsButton()
    {
        // id is the column index assigned when the grid is built.
        if (Click != null)
        {
            Click(id);
        }
    }
}
