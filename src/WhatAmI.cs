using UnityEngine;

public class WhatAmI: MonoBehaviour {

    public Vector3 screenPosition;
    public Camera myCamera;
    public Texture theTargetTexture;
    public Texture targetIsLeft;
    public Texture targetIsRight;
    public Texture targetIsAbove;
    public Texture targetIsBelow;


    public void Update () {
        screenPosition = myCamera.WorldToScreenPoint(transform.position);
        // WorldToScreenPoint counts y from the bottom, but GUI counts from the top.
        screenPosition.y = Screen.height - screenPosition.y;
    }

    public void OnGUI () {
        //http://forum.unity3d.com/threads/clamping-text-to-screen-space.37610/

        // Is the Direction of the target from the camera point  with the camera forward? - If they are pointing in the same direction then the dot value will be 1, 
        // If they are pointing away - dot value will be -1, if they are point at right angle - dot value will be 0.
        // http://en.wikipedia.org/wiki/Dot_product


        Vector3 targetDir = (transform.position - myCamera.transform.position).normalized;

        // A dot product of zero or less means the target is beside or behind the camera, where the
        // screen projection is not usable, so both edge markers are drawn at mid-height.
        if (Vector3.Dot (targetDir, myCamera.transform.forward) <= 0) {
           
            // 44 is the 32 pixel icon plus a 12 pixel margin, mirroring x = 12 on the other edge.
            GUI.Label(new Rect (Screen.width - 44, Screen.height / 2, 32, 32), targetIsLeft);
            GUI.Label(new Rect (12, Screen.height / 2, 32, 32 ), targetIsRight);


        }
        else {

            // Horizontal checks come first, so a target off a corner shows only a side marker.
            if (screenPosition.x > Screen.width) {

                GUI.Label(new Rect (Screen.width - 44, screenPosition.y, 32, 32), targetIsLeft);
            } else if (screenPosition.x < 0) {
                GUI.Label(new Rect (12, screenPosition.y, 32, 32 ), targetIsRight); 
            }
            else if (screenPosition.y > Screen.height) {
                    GUI.Label(new Rect (screenPosition.x, Screen.height - 44, 32, 32), targetIsBelow);

             } else if (screenPosition.y < 0) {
                    GUI.Label(new Rect (screenPosition.x, 0, 32, 32), targetIsAbove);

              } else {


                GUI.Label(new Rect (screenPosition.x, screenPosition.y, 32, 32), theTargetTexture);
                // The label sits 28 px right of the icon; the distance is floored, so 12.7 shows
                // "12m".
                GUI.Label(new Rect (screenPosition.x + 28, screenPosition.y + 9, 100, 30), string.Empty + Mathf.Floor(Vector3.Distance(transform.position, myCamera.transform.position)) + "m");

              }


       }
   }
}
