/*
 * Shows a contingent bar using either the special or the normal child of the "Contingent" prefab.
 * Setup hides the child not in use. UpdateTexture gives the child in use a texture chosen by type
 * and by selected or highlighted state, and tints the bar and its text.
 */
using evvoLin.Platform.Entity;
using UnityEngine;
using TextAnchor = UnityEngine.TextAnchor;
using Color = UnityEngine.Color;

public class ContingentControlScript : BaseColorBarControlScript<ContingentControl>
{
    protected override void WriteLog(ContingentControl element)
    {
        Debug.Log("ContingentControl =====");
        Debug.Log("ContingentType: " + element.ContingentType);

        base.WriteLog(element);
    }
    
    protected override string PrefabName
	{
		get { return "Contingent"; }
	}

	protected override TextAnchor ControlTextAnchor
	{
		get { return TextAnchor.UpperCenter; }
	}

    protected override void UpdateTexture()
	{
		if (!mBarGameObject)
            return;

        string sel, desel;
        // The special look is used only when the type is both specified and special; otherwise the
        // normal child and textures are used.
        if (Element.ContingentTypeSpecified && Element.ContingentType == ContingentType.contingentTypeSpecial)
        {
            sel = "SpecialContingent";
			// Highlighted changes only the texture; the tints below depend on Selected alone.
			desel = (Selected || Highlighted) ? "infomat_2_type_ALL" : "infomat_2_type_deselect_ALL";
        }
        else
        {
            sel = "NormalContingent";
            desel = (Selected || Highlighted) ? "infomat_ALL" : "infomat_deselect_ALL";
        }        

		// Textures load from Resources under "Textures/", and sel names the child whose renderer
		// receives the texture.
		var tex = Resources.Load<Texture>("Textures/" + desel);
		var rend = mBarGameObject.transform.FindChild(sel).GetComponent<Renderer>();
		rend.material.mainTexture = tex;
		rend.material.color = Selected ? Color.white : Color.gray;
		// Selected text is cyan (0, 1, 1); otherwise it is white.
		var color = Selected ? new Color(0f / 255f, 255f / 255f, 255f / 255f) : Color.white;
		var textRenderer = mBarGameObject.transform.FindChild("Text").GetComponentInChildren<MeshRenderer>();
		textRenderer.material.color = color;
	}

	protected override void OnSetupView(ContingentControl element)
	{
		base.OnSetupView(element);
		bool isSpecialContingent = element.ContingentTypeSpecified && element.ContingentType == ContingentType.contingentTypeSpecial;
		string hiddenChild = isSpecialContingent ? "NormalContingent" : "SpecialContingent";
		// The child not in use is disabled before Selected is assigned from the element.
		mBarGameObject.transform.FindChild(hiddenChild).gameObject.SetActive(false);
		Selected = element.Selected;
    }
}
