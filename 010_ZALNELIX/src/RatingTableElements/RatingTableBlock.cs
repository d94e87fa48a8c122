/*
 * Holds a layout block's Id and the element placed inside it.
 */
using UnityEngine;

namespace RatingTableElements
{
    public class RatingTableBlock : MonoBehaviour
	{
		public string Id { get; set; }
		public RatingTableElement Element { get; set; }
	}
}
