/*
 * Empty MonoBehaviour style holder implementing IControlScriptStyle with no members.
 */
using UnityEngine;

public class InquisitionControlStyle : MonoBehaviour, IControlScriptStyle
{
}
