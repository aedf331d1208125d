/*
 * Draws an editor grid of 100 horizontal and 100 vertical lines, each 200 units long and gridSize
 * apart. On start it also allows bullets to be fired.
 */
using UnityEngine;

public class DrawGrid : MonoBehaviour {

	public float gridSize = 1f; 
	public Color gridColor = new Color(1f, 0,0, 0.5f);
	
	void Start()
	{
		ProjectileManager.canShootBullet = true;
	}
	
	void OnDrawGizmos()
	{
		float x = 100f;
		float y = 100f;
	
		// With gridSize 1, the lines run from 49.5 down to -49.5.
		float curY = ((50f*gridSize)-(gridSize/2f));
	
		Gizmos.color = gridColor;
	
		for( int i=0; i< 100; i++)
		{
			Gizmos.DrawLine(new Vector3(-x, curY, 0f), new Vector3(x, curY, 0f));
			curY -= gridSize;
		}
		
		float curX = (50f*gridSize)-(gridSize/2f); 
		
		for( int i=0; i< 100; i++)
		{
			Gizmos.DrawLine(new Vector3(curX, -y, 0f), new Vector3(curX, y, 0f));
			curX -= gridSize;
		}
	}
}
