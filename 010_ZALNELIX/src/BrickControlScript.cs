/*
 * Shows a 3D brick whose title is drawn as one text object per line, coloured by the element's
 * Active flag. A drop-down part is shown only when selection is allowed. Clicks on the main box
 * raise BrickClick and clicks on the drop-down raise BrickSelect, each only when that event is
 * set. Each setup rescales the content root to the control size and lays the lines out from top to
 * bottom.
 */
using Assets.Platform.Scripts.Core;

using evvoLin.Platform.Entity;

using UnityEngine;
using TextAnchor = UnityEngine.TextAnchor;
using Color = UnityEngine.Color;

public class BrickControlScript : ControlElementView<BrickControl>
{
    private GameObject[] mTextObjects;
    private string[] mLastTexts;

    public Color HighlightColor = Color.yellow;
    public Color DefaultColor = Color.white;

    public float TextSize;
    public Vector3 TextOffset;

    public GameObject MyContentRoot;
    public GameObject MainBox;
    public GameObject DropDownBox;

    private void Start()
    {
        // Handlers are keyed by collider, and OnDestroy removes them through the same colliders.
        InputMaster.Instance.AddPointClickEventHandler(MainBox.GetComponent<Collider>(), OnMainClick);
        InputMaster.Instance.AddPointClickEventHandler(DropDownBox.GetComponent<Collider>(), OnDropDownClick);
    }

    private void OnDestroy()
    {        
        InputMaster.Instance.RemovePointClickHandler(MainBox.GetComponent<Collider>());
        InputMaster.Instance.RemovePointClickHandler(DropDownBox.GetComponent<Collider>());
    }

    private void OnMainClick(Collider col, InputMaster.PointerClickArgs args)
    {
        if (Element.BrickClick != null)
            Raise(Element.BrickClick.Event);
    }

    private void OnDropDownClick(Collider col, InputMaster.PointerClickArgs args)
    {
        if (Element.BrickSelect != null)
            Raise(Element.BrickSelect.Event);
    }

    protected override void OnSetupView(BrickControl bindingElement)
    {
        // Both a literal backslash-n sequence and a real newline split the title into lines.
        var texts = bindingElement.Title.Replace("\\n", "\n").Split('\n');
        var cubeSize = MainBox.GetComponent<BoxCollider>().size;

        // The collider's y and z are swapped when scaling: ActualSize.y is divided by the
        // collider's z size and ActualSize.z by its y size.
        MyContentRoot.transform.localScale = new Vector3(
            ActualSize.x / cubeSize.x,
            ActualSize.y / cubeSize.z,
            ActualSize.z / cubeSize.y
        );

        // Text objects are created on the first setup and whenever the line count changes. Later
        // setups update changed lines by index.
        if (mTextObjects == null || mTextObjects.Length != texts.Length)
        {
            if (mTextObjects != null)
                foreach (var old in mTextObjects)
                    Destroy(old);

            mTextObjects = new GameObject[texts.Length];
            // The split array is kept so later setups can compare each line against it.
            mLastTexts = texts;

            for (int i = 0; i < texts.Length; i++)
            {
                var go = FlyingText.GetObject(texts[i], Vector3.zero, Quaternion.identity, TextSize, TextSize / 7f, TextAnchor.MiddleCenter);

                go.SetParent(gameObject, moveToLayer: true);
                go.layer = gameObject.layer;
                go.GetComponent<Renderer>().material.color = bindingElement.Active ? HighlightColor : DefaultColor;

                mTextObjects[i] = go;
            }
        }
        else
            for (int i = 0; i < texts.Length; i++)
            {
                if (texts[i] != mLastTexts[i])
                {
                    FlyingText.UpdateObject(mTextObjects[i], texts[i]);
                    mLastTexts[i] = texts[i];
                }
                // Colour is refreshed for every line, so a change to Active alone is shown.
                mTextObjects[i].GetComponent<Renderer>().material.color = bindingElement.Active ? HighlightColor : DefaultColor;
            }

        DropDownBox.SetActive(bindingElement.AllowSelect);

        for (int i = 0; i < mTextObjects.Length; i++)
        {
            var dy = mTextObjects.Length == 1 ? ActualSize.y / 2 : ActualSize.y * (mTextObjects.Length - i - 1) / (2 * mTextObjects.Length) - ActualSize.y / 8 + ActualSize.y / 2;
            var scale = MyContentRoot.transform.localScale.y;

            // Each line is centred in x and shifted in z from the drop-down box by the scaled
            // TextSize / 7, the same ratio passed to FlyingText.GetObject.
            mTextObjects[i].transform.localPosition =  new Vector3(ActualSize.x / 2, DropDownBox.transform.localPosition.y + dy, DropDownBox.transform.localPosition.z - scale * TextSize / 7);
            mTextObjects[i].transform.localScale = new Vector3(scale, scale, scale);
        }
    }
}
