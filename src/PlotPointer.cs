/*
 * Draws a two-point line from this object to targetTransform each frame, coloured from c1 to c2
 * with an additive particle shader, and destroys the object once the target is gone.
 */
using UnityEngine;

[System.Serializable]
public class PlotPointer : MonoBehaviour
{
	public Color c1 = Color.yellow;
	public Color c2 = Color.red;	
	public int lengthOfLineRenderer = 2;
	public  Transform targetTransform;
	
	public  void Start () 
	{
		LineRenderer lineRenderer = gameObject.AddComponent(typeof(LineRenderer)) as LineRenderer;
      lineRenderer.material = new Material (Shader.Find("Particles/Additive"));
      lineRenderer.SetColors (c1, c2);
      lineRenderer.SetWidth (0.2f, 0.2f);
      lineRenderer.SetVertexCount(2);
		
	}
	
	public  void Update () 
	{
		if (targetTransform) {
			// Fetched every frame rather than cached, so Start must have added it first.
			LineRenderer lineRenderer = GetComponent(typeof(LineRenderer)) as LineRenderer;
			lineRenderer.SetWidth (0.2f, 0.2f);
			lineRenderer.SetPosition(0,transform.position);
			lineRenderer.SetPosition(1, targetTransform.position);
		} else Destroy(gameObject);
	}
}
