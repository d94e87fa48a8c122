/*
 * Shows whether a building is selected. The setter shows SelectViewer and tints the caption with a
 * highlight colour, or hides the viewer and restores white. It only acts when the value changes,
 * so Awake applies the unselected look directly to match mSelected.
 */
using UnityEngine;

public class TransportBuildingElement : MonoBehaviour
{
    public TransportTextElement Caption;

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
                Caption.TextColour = mSelected ? new Color(57F / 255, 222F / 255, 246F / 255) : new Color(1, 1, 1);
            }
        }
    }

    void Awake()
    {
        mSelected = false;

        SelectViewer.SetActive(false);
        Caption.TextColour = new Color(1, 1, 1);
    }
}
