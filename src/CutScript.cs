/*
 * Cycles the scene skybox through four materials, one step per right-hand click press: mat1 to
 * mat2 to mat3 to mat4, then back to mat1.
 */
using UnityEngine;
using Valve.VR;

public class CutScript : MonoBehaviour
{
    public Material mat1;
    public Material mat2;
    public Material mat3;
    public Material mat4;
    public SteamVR_Action_Boolean click;

    private void Update()
    {
        bool startpress = click.GetStateDown(SteamVR_Input_Sources.RightHand);

        if (startpress == true)
        {
            // If the current skybox is none of the four, a press changes nothing.
            if (RenderSettings.skybox == mat1)
            {
                RenderSettings.skybox = mat2;
            }
            else if (RenderSettings.skybox == mat2)
            {
                RenderSettings.skybox = mat3;
            }
            else if (RenderSettings.skybox == mat3)
            {
                RenderSettings.skybox = mat4;
            }
            else if (RenderSettings.skybox == mat4)
            {
                RenderSettings.skybox = mat1;
            }
        }
    }
}
