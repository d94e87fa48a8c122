/*
 * Overwrites the element's text with the version and product code as "version (code)" before the
 * base text setup renders it.
 */
using System;
using Entity = evvoLin.Platform.Entity;

public class VersionControlScript : BaseTextControlScript<Entity.VersionControl>
{
	public VersionControlScript ()
	{
	}

    protected override void OnSetupView(Entity.VersionControl element)
    {
        element.Text = string.Format("{0} ({1})", Entity.DefaultParams.Version, SceneScript.Instance.ProductCode);
        base.OnSetupView(element);
    }
}
