/*
 * Returns the value of the command's first parameter with a matching key, or the default when none
 * matches.
 */
using System.Linq;
using evvoLin.Platform.Entity;

public static class CommandExtention
{
	public static string GetParamValue( this Command cmd, string param, string defaultValue = null )
	{
		var par = cmd.Params.FirstOrDefault( it => it.Key == param );
		return par == null ? defaultValue : par.Value;
	}
}
