/*
 * A view for ChessBackControl that adds nothing to the behaviour of ControlElementView.
 */
using evvoLin.Platform.Entity;
using UnityEngine;

public class ChessBackControlScript : ControlElementView<ChessBackControl>
{
    public ChessBackControlScript()
    {
    }
}
