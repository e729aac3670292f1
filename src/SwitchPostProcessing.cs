/*
 * Pressing F11 toggles URP post-processing on the UniversalAdditionalCameraData found when the
 * scene starts.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class SwitchPostProcessing : MonoBehaviour
{
    UniversalAdditionalCameraData cameraData;

    void Start()
    {
        // Looked up once, so camera data added later is not picked up.
        cameraData = FindObjectOfType<UniversalAdditionalCameraData>();
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.F11))
            cameraData.renderPostProcessing = !cameraData.renderPostProcessing;
    }
}
