/*
 * Builds a clickable legend from a list of TypewriterLegend entries. Each row gets a checkbox
 * frame and checker, one colour sample per part and a text label, laid out leftward from x = 0;
 * rows stack downward. The frame's Collider is the shared key of four dictionaries that tie a row
 * to its legend key, its part keys, its checker and its label. A click toggles the checker, greys
 * or whitens the label and calls OnLegendClick. The Enabled* properties then report the rows whose
 * checker is active. Init creates the dictionaries, so it must run before either property is read
 * or any click arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;
using Transform = UnityEngine.Transform;
using Color = UnityEngine.Color;

public class TypewriterCoolLegend : MonoBehaviour
{
    #region Editor Fields

    public Transform ReferenceObjectsRoot;
    public Vector2 Offset;
    public GameObject CheckerFrame;
    public GameObject Checker;
    public GameObject GlassSample;
    public GameObject SolidSample;
    public GameObject StripedSample;
    public GameObject Text;

    #endregion Editor Fields


    /// <summary>
    /// All four maps are keyed by the same checker-frame Collider, so one row's data is looked up
    /// through whichever collider was clicked.
    /// </summary>
    private Dictionary<Collider, List<string>> mLegendPartKeys;
    private Dictionary<Collider, string> mLegendKeys;
    private Dictionary<Collider, GameObject> mCheckers;
    private Dictionary<Collider, GameObject> mTexts;


    #region Public Properties

    public Action OnLegendClick { get; set; }

    /// <summary>
    /// Reads mLegendKeys without a null check, so reading this before Init throws a
    /// NullReferenceException.
    /// </summary>
    public List<string> EnabledLegendKeys
    {
        get
        {
            var result = new List<string>();

            foreach (var pair in mLegendKeys)
            {
                if (mCheckers[pair.Key].activeSelf)
                    result.Add(pair.Value);
            }

            return result;
        }
    }

    public List<string> EnabledLegendPartKeys
    {
        get
        {
            var result = new List<string>();

            foreach (var pair in mLegendPartKeys)
            {
                if (mCheckers[pair.Key].activeSelf)
                    result.AddRange(pair.Value);
            }

            return result;
        }
    }
    #endregion Public Properties


    #region Public Methods

    public void Init(List<TypewriterLegend> data)
    {
        // Unity's Destroy is deferred to the end of the frame, so the old rows still exist while
        // the new ones are built; only ReferenceObjectsRoot is kept.
        foreach (Transform child in transform)
        {
            if (child != ReferenceObjectsRoot)
                Destroy(child.gameObject);
        }

        mLegendKeys = new Dictionary<Collider, string>();
        mLegendPartKeys = new Dictionary<Collider, List<string>>();
        mCheckers = new Dictionary<Collider, GameObject>();
        mTexts = new Dictionary<Collider, GameObject>();

        var y = 0f;

        foreach (var item in data)
        {
            var x = 0f;

            var checkerFrame = Create(CheckerFrame, new Vector3(x, y, 0));
            var checker = Create(Checker, new Vector3(x, y, 0));

            // Example with Offset.x = 1 and two parts: checker at 0, x goes to -0.5 and then -1.5,
            // samples sit at -1.5 and -2.5, x ends at -3.5 and the text goes at -3.
            x -= Offset.x * 0.5f;

            mLegendKeys.Add(checkerFrame.GetComponent<Collider>(), item.Key);
            mLegendPartKeys.Add(checkerFrame.GetComponent<Collider>(), item.TypewriterLegendPart.Select(arg => arg.Key).ToList());
            mCheckers.Add(checkerFrame.GetComponent<Collider>(), checker);

            InputMaster.Instance.AddPointClickEventHandler(checkerFrame.GetComponent<Collider>(), OnMouseClick);

            x -= Offset.x;

            foreach (var part in item.TypewriterLegendPart)
            {
                // An alpha below 1 selects the glass sample even when the part is also marked
                // Striped.
                var isGlass = part.ColorARGB.ToColor().a < 1f;
                var isStriped = part.Striped;
                var source = isGlass ? GlassSample : (isStriped ? StripedSample : SolidSample);
                var indicator = Create(source, new Vector3(x, y, 0));

                indicator.GetComponent<Renderer>().material.SetColor("_Color", part.ColorARGB.ToColor());
                // The material accessor above has already given this renderer its own copy, so
                // sharedMaterial here is that copy. 2999 is one below Unity's transparent queue of
                // 3000.
                indicator.GetComponent<Renderer>().sharedMaterial.renderQueue = 2999;
                x -= Offset.x;
            }

            var text = Create(Text, new Vector3(x + Offset.x * 0.5f, y, 0));
            text.GetComponent<TextMesh>().text = string.Format(" - {0}", item.Text);
            mTexts.Add(checkerFrame.GetComponent<Collider>(), text);

            // Each row is placed Offset.y below the previous one.
            y -= Offset.y;
        }
    }

    #endregion Public Methods


    #region Private Methods

    /// <summary>
    /// Clones a template, parents it under this legend and activates it even if the template is
    /// inactive, then sets its local position.
    /// </summary>
    private GameObject Create(GameObject source, Vector3 pos)
    {
        var result = (GameObject)Instantiate(source);

        result.SetParent(this.gameObject, true);
        result.SetActive(true);

        result.transform.localPosition = pos;

        return result;
    }

    #endregion Private Methods


    #region Events Handling

    private void OnMouseClick(Collider coll, InputMaster.PointerClickArgs args)
    {
        // Ignores a click that would turn off the last enabled row, so at least one row stays
        // checked. All rows start checked because Create activates every checker.
        if (mCheckers.Count(pair => pair.Value.activeSelf) == 1 && mCheckers[coll].activeSelf)
            return;

        var value = mCheckers[coll].activeSelf;

        mCheckers[coll].SetActive(!value);

        // value is the state before the toggle: a row that was on is now off, so its label turns
        // gray.
        mTexts[coll].GetComponent<TextMesh>().color = value ? Color.gray : Color.white;

        OnLegendClick();
    }

    #endregion Events Handling
}
