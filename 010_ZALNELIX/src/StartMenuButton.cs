/*
 * Shows a two-line caption on a DoubleStateButtonControl: a top line drawn twice (text plus
 * shadow) and a lowercase bottom line. Awake finds the three child TextMesh objects by name. Each
 * title setter starts a coroutine that sets the text at once and, after the frame renders, shrinks
 * the mesh so its width is at most 5.5 units. A click first refreshes the texture, then passes
 * this object's name to StartControlScript.Instance.ButtonClick and turns off InputMaster input.
 */
using System.Collections;
using UnityEngine;

public class StartMenuButton : DoubleStateButtonControl
{
    private TextMesh mTopTitle;
    private TextMesh mTopTitleShadow;
    private TextMesh mBottomTitle;

    void Awake()
    {
        mTopTitle = GetTextMeshInstance("uptitle");
        mTopTitleShadow = GetTextMeshInstance("uptitle-shadow");
        mBottomTitle = GetTextMeshInstance("buttomtitle");
    }

    private void Invalidate()
    {
        mTopTitle.text = TopTitle;
        mTopTitleShadow.text = TopTitle;
    }

    /// <summary>
    /// If the child exists but has no TextMesh, logs an error, disables this component and returns
    /// null.
    /// </summary>
    private TextMesh GetTextMeshInstance(string name)
    {
        var result = transform.FindChild(name).gameObject.GetComponent<TextMesh>();
        if (result) { return result; }
        Debug.LogError("TextMesh " + name + " not found!");
        enabled = false;
        return null;
    }

    public override void OnClick()
    {
        base.OnClick();
        StartControlScript.Instance.ButtonClick(transform.name);
        InputMaster.Instance.InputEnabled = false;
    }

    /// <summary>
    /// Содержимое верхней строки кнопки
    /// </summary>
    public string TopTitle
    {
        get { return mTopTitle.text; }
        set
        {
            // The text is assigned before the coroutine's first yield, so the getter returns the
            // new value right away. Only the rescale is deferred.
            StartCoroutine(SetTitle(mTopTitle, value));
            StartCoroutine(SetTitle(mTopTitleShadow, value));

        }
    }

    /// <summary>
    /// Содержимое нижней строки кнопки
    /// </summary>
    public string BottomTitle
    {
        get { return mBottomTitle.text; }
        set { StartCoroutine(SetTitle(mBottomTitle, value.ToString().ToLower())); }
    }

    public void SetBoldness(bool topBold, bool bottomBold)
    {
        if (topBold)
        {
            mTopTitle.characterSize = 0.099f;
            mTopTitleShadow.characterSize = 0.099f;
        }
        else
        {
            mTopTitle.characterSize = 0.074f;
            mTopTitleShadow.characterSize = 0.074f;
        }
        if (bottomBold) { mBottomTitle.characterSize = 0.099f; }
        else { mBottomTitle.characterSize = 0.074f; }
    }

    private IEnumerator SetTitle(TextMesh tmesh, string title)
    {
        tmesh.text = title;
        yield return new WaitForEndOfFrame();
        var afterBounds = tmesh.GetComponent<Renderer>().bounds;
        // A rendered width of 11 gives a factor of min(1, 0.5) = 0.5, while a width of 4 gives 1
        // and no change. The factor multiplies the mesh's current scale.
        var scale = Mathf.Min(1, 5.5f / afterBounds.size.x);
        tmesh.transform.localScale = tmesh.transform.localScale * scale;
    }

}
