using System;
using Entity = evvoLin.Platform.Entity;

public class VersionControlScript : BaseTextControlScript<Entity.VersionControl>
{
	public VersionControlScript ()
	{
	}

    protected override void OnSetupView(Entity.VersionControl element)
    {
        string version = Entity.DefaultParams.Version;

        // The label shows the version followed by the product code in brackets, and overwrites any
        // text from the data.
        element.Text = string.Format("{0} ({1})", version, SceneScript.Instance.ProductCode);
        base.OnSetupView(element);
    }
}
