/// <summary>
/// Marks the component of a style prefab (Resources/Styles/&lt;ElementType&gt;_&lt;Style&gt;) that
/// ElementView.ApplyStyle looks for on the instantiated style.
/// </summary>
public interface IControlScriptStyle
{
}
