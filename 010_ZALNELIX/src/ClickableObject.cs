/*
 * Forwards a mouse press on this object's collider to the PressedEvent action, invoking it only
 * when one is assigned.
 */
using UnityEngine;

public class ClickableObject: MonoBehaviour
{
    #region Properties

    public ButtonAction PressedEvent;

    #endregion
    #region Event hadlers

    private void OnStateChanged( )
    {
        if( this.PressedEvent != null )
        {
            this.PressedEvent.Invoke( );
        }
    }

    private void OnMouseDown( )
    {
        this.OnStateChanged( );
    }

    #endregion
}
