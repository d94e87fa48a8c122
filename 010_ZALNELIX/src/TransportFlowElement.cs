/*
 * Holds a flow's texts, its highlight object and its click collider for the transport diagram.
 * Selected shows or hides SelectViewer only when the value changes, so Awake hides it to match.
 * Visibility switches the whole GameObject on or off.
 */
using UnityEngine;

public class TransportFlowElement : MonoBehaviour 
{

    public TransportTextElement StartText;
    public TransportTextElement EndText;

    public GameObject SelectViewer;

    public Collider Collider;

    bool mSelected;

    public bool Selected
    {
        get
        {
            return mSelected;
        }

        set
        {
            if (mSelected != value)
            {
                mSelected = value;

                SelectViewer.SetActive(mSelected);
            }
        }
    }


    void Awake()
    {
        mSelected = false;

        SelectViewer.SetActive(false);
    }

    public void ChangeVisibleViaSetActiveToGameObject(bool isVisible)
    {
        gameObject.SetActive(isVisible);
    }

}
