/*
 * Holds a transport point's caption and value text elements plus its collider. Any of the text
 * fields may be left unset.
 */
using UnityEngine;

public class TransportPointElement : MonoBehaviour
{

	public TransportTextElement Caption;
	public TransportTextElement LostPercent;
	public TransportTextElement LostAbs;
	public TransportTextElement RedPercent;
	public TransportTextElement RedAbs;
	public TransportTextElement GreenPercent;
	public TransportTextElement GreenAbs;

    public Collider Collider;

}
