/*
 * MonoBehaviour that holds a GUISkin assigned in the inspector, as a control script style.
 */
using UnityEngine;

public class SettingsControlStyleScript : MonoBehaviour, IControlScriptStyle
{
    [SerializeField]
    public GUISkin mSkin;
}
