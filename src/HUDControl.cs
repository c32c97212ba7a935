/*
 * Sizes a GUITexture bar to a fraction of shieldLevelMaxSize, and Update pins that fraction at 1
 * every frame.
 */
using UnityEngine;

[System.Serializable]
public class HUDControl : MonoBehaviour {
  public void setShieldLevel(float percentage) {
    if(shieldLevel) {
      var size = shieldLevelMaxSize * percentage;

      var pixelInset = shieldLevel.pixelInset;
      pixelInset.width = size;
      shieldLevel.pixelInset = pixelInset;

      // At 0.5 with the default 176, the width is 88 and x is -133.
      var x = -shieldLevelMaxSize * percentage + -45;
      pixelInset = shieldLevel.pixelInset;
      pixelInset.x = x;
      shieldLevel.pixelInset = pixelInset;
    }
  }

  public void Update() {
    setShieldLevel(1);
  }

  public GUITexture shieldLevel;
  public float shieldLevelMaxSize = 176;
}
