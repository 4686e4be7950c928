/*
 * Plain holder for one touch's current, previous, last processed and start positions.
 */
using UnityEngine;

public class TouchParameters {
		
	public Vector2 Position = Vector2.zero;
	public Vector2 PrevPosition = Vector2.zero;
	
	public Vector2 LastProcessedPosition = Vector2.zero;
	public Vector2 StartPosition = Vector2.zero;
}
