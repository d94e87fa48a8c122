/*
 * Exposes the graphs of the bound DiagramDataControl element to other scripts.
 */
using evvoLin.Platform.Entity;
using System.Collections.Generic;

public class DiagramDataControlScript : ControlElementView<DiagramDataControl>
{
	public List<DiagramGraph> Graphs
	{
		get
		{
			return base.Element.Graphs;
		}
	}
}
