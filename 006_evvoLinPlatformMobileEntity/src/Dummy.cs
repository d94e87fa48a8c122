/*
 * Empty class with no members, fields or behavior.
 */
namespace evvoLin.Platform.Mobile.Entity
{
    public class Dummy
    {
    }
}
