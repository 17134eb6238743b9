// A* Pathfinding Project (AstarPath, global namespace): plain stand-in. Scan takes in the 2D colliders
// present in the world at that moment, as the graph that later walks would use.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
	/// <summary>The obstacles of the last scan.</summary>
	public List<Collider2D> obstacles = new List<Collider2D>();

	/// <summary>Every enabled 2D collider on an active object, replacing those of the last scan.</summary>
	public void Scan()
	{
		obstacles = FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();
	}
}
