/*
 * Groups 3D line graphs that expand or collapse together and links its diagram children to one
 * shared Graph3DSync. OnAfterChildren creates or resets that sync and gives each child the sync,
 * an index, the child count and this container. OnSetupView and the "expand" and "collapse"
 * commands then switch every graph added through AddGraph.
 */
using System.Collections.Generic;
using System.Linq;
using Entity = evvoLin.Platform.Entity;
using UnityEngine;
using System;
using evvoLin.Platform.Mobile.Presentation;
using Graphing;

public class ThreeDLineContainerControlScript : ControlElementView<Entity.ThreeDLineContainerControl>
{	
	private List<Graph3DComposite> mGraphs;
	private Graph3DSync mGraphSync;

	private int mGraphIndex;

	private maxCamera mMaxCamera;
	private Camera mCamera;

	public bool Expand, Collapse;

	/// <summary>
	/// Creates the list on first use, so graphs can be added before any setup has run.
	/// </summary>
	public void AddGraph(Graph3DComposite graph)
	{
		if(mGraphs == null)
		{
			mGraphs = new List<Graph3DComposite>();
		}
		mGraphs.Add(graph);
	}
	
	#region Element management
	
	protected override void OnSetupView(Entity.ThreeDLineContainerControl model)
	{
		if(model.Collapsed)
		{
			Collapse = true;
			foreach(var graph in mGraphs ?? Enumerable.Empty<Graph3DComposite>())
			{
				graph.Collapse();
			}
			
		}
		else
		{
			Expand = true;
			foreach(var graph in mGraphs ?? Enumerable.Empty<Graph3DComposite>())
			{
				graph.Expand ();
			}
		}
		if(mGraphSync != null)
		{
			mGraphSync.ResetVisibile();
		}
	}
	
	protected override void OnAfterChildren()
	{
		if(mGraphs != null)
		{
			// A list that already exists is replaced by an empty one, which drops graphs added
			// earlier; a null list stays null until AddGraph runs.
			mGraphs = new List<Graph3DComposite>();	
		}
        if (mGraphSync == null)
		{
			// Create Graph3D_Sync
			GameObject graphSync = new GameObject("Graph3D_Sync");
			graphSync.transform.parent = this.transform;
			
			ExtensionHelpers.MoveToLayer(graphSync, this.transform);
			
			mGraphSync = graphSync.AddComponent<Graph3DSync>();

		}else
		{
			mGraphSync.Reset();
		}

		mGraphIndex = 0;
		// Indices run in reverse child order: with 3 children, the first gets 2 and the last gets
		// 0.
		foreach(IElementView g in Children)
		{
			(g as ThreeDLineDiagramControlScript).GraphSync = this.mGraphSync;
			(g as ThreeDLineDiagramControlScript).Index     = Element.Children.Count() - 1 - mGraphIndex;
			(g as ThreeDLineDiagramControlScript).GraphCompositeCount = Element.Children.Count();
			
			(g as ThreeDLineDiagramControlScript).Container = this;
			mGraphIndex++;
			
		}
	}
	
	#endregion
	
	
	public override void Command (Entity.Command command)
	{
		base.Command (command);
		
		// Only "expand" and "collapse" are handled here, and each one clears the other flag; any
		// other command name is left to the base call.
		switch (command.Name)
		{
			case "expand":
			{
				Expand = true;
				Collapse = false;
				foreach(var graph in mGraphs ?? Enumerable.Empty<Graph3DComposite>())
				{
					graph.Expand();
				}
				break;
			}
			case "collapse":
			{
				Expand = false;
				Collapse = true;
				foreach(var graph in mGraphs ?? Enumerable.Empty<Graph3DComposite>())
				{
					graph.Collapse();
				}
				break;
			}
		}
	}
}
