/*
 * Shows one scroll arrow for a column. Rebuild adds a collider, clones Model once as a child and
 * turns it up or down according to ScrollMode. Start hands the pointer handlers to InputMaster for
 * that collider.
 */
using static InputMaster;
using UnityEngine;

namespace ScrollTable
{
	public class ColumnScroll : MonoBehaviour
	{
		public GameObject Model;
		public enum Mode { up, down };
		public Mode ScrollMode { get; set; }

		public Renderer ArrowRenderer {get; private set;}
		private GameObject arrow { get; set; }

		public event PointUpEventHandler PointerUp {add{onPointerUpDelegate += value;} remove{onPointerUpDelegate -= value;}}
		public event PointDownEventHandler PointerDown {add{onPointerDownDelegate += value;} remove{onPointerDownDelegate -= value;}}

		private PointUpEventHandler onPointerUpDelegate;
		private PointDownEventHandler onPointerDownDelegate;

		public void Rebuild()
		{
            this.gameObject.GetOrSetComponent<BoxCollider>();

			if (!arrow) {
				arrow = (GameObject)Instantiate(Model);
				ArrowRenderer = arrow.GetComponent<Renderer>();
				arrow.transform.parent = this.transform;
			}

			// Cancels this object's stretch so the arrow keeps its proportions. At a world size of
			// 2 by 0.5, x becomes 0.25 × 0.7, giving 0.35 by 0.35 in world units.
			arrow.transform.localScale = new Vector3 (this.transform.lossyScale.y/this.transform.lossyScale.x,1f,1f) * 0.7f;
			var rotation = (ScrollMode == Mode.up) ? new Vector3 (0,0,0) : new Vector3 (0,0,180);
			arrow.transform.localRotation = Quaternion.Euler (rotation);
		}
		#region get&del pointer handlers
		void Start(){
			Collider col = this.gameObject.GetComponent<Collider>();
            // As in the cell area, handlers must be subscribed before Start, or they are never
            // registered.
            InputMaster.Instance.AddPointUpEventHandler(col, onPointerUpDelegate);
            InputMaster.Instance.AddPointDownEventHandler(col, onPointerDownDelegate);
		}

		void OnDestroy(){
            InputMaster.Instance.RemovePointDownHandler(this.gameObject.GetComponent<Collider>());
            InputMaster.Instance.RemovePointUpHandler(this.gameObject.GetComponent<Collider>());
		}
		#endregion
	}
}
