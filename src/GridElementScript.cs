/*
 * Shows this grid line's renderer only while the main camera's CameraAnimations sizeMultipler
 * equals 1.
 */
using UnityEngine;

[System.Serializable]
public class GridElementScript : MonoBehaviour
{

    public void Update()
    {
        if ((Camera.main.GetComponent(typeof(CameraAnimations)) as CameraAnimations).sizeMultipler == 1)
            this.renderer.enabled = true;
        else
            this.renderer.enabled = false;
    }
}
