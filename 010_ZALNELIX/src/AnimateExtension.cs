/*
 * Looks up the first Param whose Key equals the requested name and returns its Value, or the
 * supplied default when none matches.
 */
using evvoLin.Platform.Entity;
using System.Linq;

public static class AnimateExtension
{
    public static string GetParamValue(this Animate anim, string param, string defaultValue = null)
    {
        Param par = anim.Params.FirstOrDefault(it => it.Key == param);
        return par == null ? defaultValue : par.Value;
    }
}
