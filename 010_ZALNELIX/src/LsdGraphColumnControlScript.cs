/*
 * Turns bound chart data into an LSDControl chart, which is either shown live or rendered once
 * into a texture. In the live path, axes and buttons are set and commands received before the
 * chart existed are replayed. The chart is then rewound, and the last command is applied again. In
 * the render-to-texture path, the chart is drawn by its own camera on layer 30 and copied into a
 * Texture2D. That texture is shown on a NineRect, whose click raises the zoom-in events. Command,
 * OnSetupView and ApplyCrop share the chart, the queue and the last command as state.
 */
using UnityEngine;
using evvoLin.Platform.Entity;
using System.Linq;
using System.Collections.Generic;
using Assets.Platform.Scripts.Core;

public class LsdGraphColumnControlScript : ControlElementView<LsdGraphColumnControl>
{
	/// <summary>
	/// Stays null until the first OnSetupView. Command checks it to decide whether to queue or to
	/// apply.
	/// </summary>
	private LSDControl mControl;
	/// <summary>
	/// Created lazily, and holds commands that arrive before the chart exists.
	/// </summary>
	private List<evvoLin.Platform.Entity.Command> mCommands;
	private NineRect mNineRect;
	/// <summary>
	/// Set for every command once the chart exists, including names that match no case. It is
	/// applied again after a live rebuild.
	/// </summary>
	private evvoLin.Platform.Entity.Command mLastCommand;
	private int mRewindCount;
	
	public override Vector3 MinimumSize {
		get { return new Vector3 (256f, 256f, 0f); }
	}
	
	/// <summary>
	/// The property is write-only, and only the live path of OnSetupView reads the stored value.
	/// </summary>
	public int RewindCount
	{
		set
		{
			mRewindCount = value;
		}
	}
	
	protected override void OnSetupView (LsdGraphColumnControl bindingElement)
	{
		// Removes the chart from an earlier setup so that repeated setups do not stack charts.
		if (mControl != null) {
			Destroy (mControl.gameObject);
		}

		var chart = (GameObject)Instantiate (Resources.Load<GameObject> ("LSDControl"));
		chart.SetParent (gameObject, true);
		mControl = chart.GetComponent<LSDControl> ();		
		mControl.Init (this, Raise);
		
		// Both lists are cleared at the start of each row. After the loop they hold only the last
		// row's values, or stay empty when there are no rows.
		var bindings = new List<bool> ();
		var time = new List<string> ();
		
		foreach (var row in bindingElement.LsdRows) {
			var rowCells = new List<LSDCell.Data> ();
			bindings.Clear ();
			time.Clear ();
			foreach (var item in row.LsdRowItem) {

				var columnItem = new LSDCell.Data ();
				// Axises[1] is the axis whose titles go to SetYAxis, so at least two axes must be
				// bound. Only the first Argument and the first LsdColumnItem of each item are
				// read.
				columnItem.MaxValue = bindingElement.Axises [1].ToValue;
				columnItem.Tag = item.Argument [0].Tag;
				columnItem.IsWeekend = item.IsWeekEnd;
				// A cell is highlighted only when that tag is exactly "1".
				columnItem.IsHighlighted = item.LsdColumnItem [0].Tag == "1";					
				columnItem.ClickEvent = item.Event;
				
				var vals = new List<LSDCell.Data.VerticalColumn> ();
				var series = new List<LSDCell.Data.HorizontalColumn> ();
				
				foreach (var parallelPart in item.LsdColumnItem [0].ParallelPart) {
					var val = new LSDCell.Data.VerticalColumn ();
					val.Color = parallelPart.ColorARGB.ToColor ();
					val.FromValue = parallelPart.StartValue;
					val.Value = parallelPart.Value;
					val.Title = parallelPart.Title;						
					vals.Add (val);
				}

				foreach (var seriesPart in item.LsdColumnItem[0].SeriesPart)
				{
					var s = new LSDCell.Data.HorizontalColumn ();
					s.Color = seriesPart.ColorARGB.ToColor ();
					s.Value = seriesPart.Value;
					s.Title = seriesPart.Title;
					series.Add (s);
				}

				columnItem.HorizontalColumns = series;
				columnItem.VerticalColumns = vals;
				
				rowCells.Add (columnItem);
				bindings.Add (columnItem.IsWeekend);
				time.Add (item.Argument [0].Tag);			
			}

			mControl.AddRow (rowCells, row.Title, row.Event);
		}
		
		// Buttons and axes are only set up for the live chart; the texture path skips them.
		if (!bindingElement.RenderToTexture) {

			mControl.SetButtons ();
			mControl.SetXAxis (bindingElement.Axises [0].AxisValue.Select (el => el.Title).ToList (), 
			                   bindingElement.Axises [0].AxisValue.Select (el => Mathf.RoundToInt(el.Value)).ToList (), 
			                   time, 
			                   bindings,
			                   bindingElement.LsdGraphHandleColumnSelected,
							   bindingElement.SecondRaiseParamName);
			
			mControl.SetYAxis (bindingElement.FirstTitle, bindingElement.SecondTitle, bindingElement.Axises [1].AxisValue.Select (el => el.Title).ToList (), 
			                   bindingElement.LsdGraphHandleClick [0], Raise);
		}

		chart.AlignToBounds (new Bounds (ActualSize * 0.5f, ActualSize),
		                    true, AlignType.Center, AlignType.Bottom, AlignType.Center);
		
		mControl.ResetRewindButtons ();
		
		if (bindingElement.RenderToTexture) {
			mControl.Camera.gameObject.SetActive (true);
			var camera = mControl.Camera;		
			camera.aspect = ActualSize.x / ActualSize.y;
			
			var original_layer = gameObject.layer;
			var original_parent = gameObject.transform.parent;
			
			// The view is detached and moved to layer 30, and the camera and light are limited to
			// that layer, so the capture shows only this chart. The layer and parent are restored
			// at the end.
			this.gameObject.transform.parent = null;
			this.gameObject.MoveToLayer (30);
			
			camera.cullingMask = 1 << 30;
			mControl.CameraLight.cullingMask = camera.cullingMask;

			mControl.CameraLight.gameObject.SetActive (true);
			
			ChangeShader ();

			// ReadPixels copies from RenderTexture.active, so that assignment must come before the
			// read. Apply then uploads the pixels to the texture.
			var rt = new RenderTexture ((int)ActualSize.x, (int)ActualSize.y, 24);
			
			camera.targetTexture = rt;
			camera.Render ();
			RenderTexture.active = rt;
			
			var texHeight = (int)ActualSize.y;
			var texWidth = (int)ActualSize.x;

			var tex = new Texture2D (texWidth, texHeight, TextureFormat.ARGB32, false);
			tex.wrapMode = TextureWrapMode.Clamp;
			tex.ReadPixels (new Rect (0.0f, 0.0f, texWidth, texHeight), 0, 0);
			
			tex.Apply ();
			Destroy (rt);
			mControl.CameraLight.gameObject.SetActive (false);
			mControl.gameObject.SetActive (false);
			
			// The live chart is hidden, and the NineRect shows the captured image 50 units above
			// its aligned position.
			mNineRect = CreateNineRect (texWidth, texHeight, tex, this.gameObject);
			mNineRect.AlignToBounds (new Bounds (ActualSize / 2, ActualSize), false, AlignType.Center, AlignType.Bottom, AlignType.Center);
			mNineRect.Position = new Vector3 (mNineRect.Position.x, mNineRect.Position.y + 50);
			
			// A click on the image raises every event in LsdGraphHandleZoomIn, in list order.
			InputMaster.Instance.AddPointClickEventHandler (mNineRect.GetComponent<Collider> (), (col, args) => {
				bindingElement.LsdGraphHandleZoomIn.ForEach (Raise);
			});

			this.gameObject.MoveToLayer (original_layer);
			this.gameObject.transform.parent = original_parent;
			this.gameObject.MoveToLayer (original_parent);
			
		} else {
			// The queue is replayed only in this live path. In the texture path the queued
			// commands stay in the list.
			if (mCommands != null) {
				foreach (var command in mCommands) {
					Command (command);
				}
				mCommands.Clear ();
			}
			
			// The rewind happens after the replay, and then the last command is applied once more
			// on top of it.
			RewindCount = Element.Skip;
			
			mControl.Rewind (mRewindCount, true);
			
			if (mLastCommand != null) {
				Command (mLastCommand);
			}
		}
	}
	
	private void ChangeShader ()
	{
		// A component list holds every component, so one GameObject can be visited several times.
		// Setting the same rotation again does not change the result.
		var objects = gameObject.GetComponentsInChildren<Component> (true);
		foreach (var component in objects) {
			if (component.name.Contains ("LSDColumn")) {
				component.transform.localRotation = Quaternion.AngleAxis (90, Vector3.up);
			}
			if (component.name.Contains ("LSDButton")) {
				var buttonObjects = component.GetComponentsInChildren<Component> (true);
				foreach (var buttonObject in buttonObjects) {
					if (buttonObject.name.Contains ("object")) {
						buttonObject.GetComponent<Renderer>().material.shader = Shader.Find ("Diffuse");
					}
				}
			}
		}
	}
	
	public override void Command (evvoLin.Platform.Entity.Command command)
	{
		base.Command (command);
		
		// Until the chart exists, the command is only stored; it is not applied and does not
		// become mLastCommand.
		if (mControl == null) {
			if (mCommands == null) {
				mCommands = new List<evvoLin.Platform.Entity.Command> ();
			}
			mCommands.Add (command);
			return;
		}
		
		var rowId = -1;
		var cellId = -1;
		switch (command.Name) {
		case "toggleitem":
			foreach (var param in command.Params) {
				if (param.Key == "RowId") {
					// RowId is lowered by one, so "3" selects row 2. A missing key leaves -1, but
					// a value that fails to parse makes TryParse write 0, and that 0 is not
					// lowered. CellId is used as given.
					if (int.TryParse (param.Value, out rowId)) {
						rowId--;
					}
				} 
				else if (param.Key == "CellId") {
					int.TryParse (param.Value, out cellId);
				}
			}
			mControl.SelectItem (rowId, cellId);
			break;
		case "togglerow":
			foreach (var param in command.Params) {
				if (param.Key == "RowId" && int.TryParse (param.Value, out rowId)) {
					rowId--;
				}
			}
			mControl.SelectRow (rowId);
			break;
		case "togglecolumn":
			foreach (var param in command.Params) {
				// The LsdDate value is parsed into cellId and passed to SelectDate.
				if (param.Key == "LsdDate") {
					int.TryParse (param.Value, out cellId);
				}
			}
			mControl.SelectDate (cellId);
			break;
		case "deselectall":
			mControl.DeselectAll ();
			break;
		}
		
		mLastCommand = command;
	}
	/// <summary>
	/// Wraps the texture in a NineRect with a single Normal skin state that covers the whole image.
	/// IsNeedMouse is set so the rect can receive the click handler.
	/// </summary>
	NineRect CreateNineRect (int width, int height, Texture text, GameObject parent)
	{
		var map = new Dictionary<SkinState, IntRect> {
			{ SkinState.Normal, new IntRect (0, 0, width, height)	}
		};
		
		var atlasMaterial = new Material (Shader.Find (Skinner.DefaultShader)) {
			mainTexture = text
		};
		
		SkinDescriptor desc = new SkinDescriptor ("darts", new IntSize (width, height), 0, -100, 0, 0, map, atlasMaterial);
		NineRect rect = NineUI.CreateRect (new IntSize (width, height), desc, parent);
		rect.Position = ActualSize / 2;
		rect.IsNeedMouse = true;
		
		return rect;
	}
	
	protected override void ApplyCrop (Bounds? bounds)
	{
		// mNineRect is only created by the render-to-texture path of OnSetupView.
		mNineRect.CropRect = mNineRect.gameObject.BoundsToRect (bounds);
	}
}
