/*
 * Cycles the skybox through four materials, one step per right-hand click press. Each step turns
 * off the light object paired with the old skybox and turns on the one paired with the new skybox,
 * so light1 goes with mat1, light2 with mat2, and so on.
 */
using UnityEngine;

public class SkyChange : MonoBehaviour
{
    public Material mat1;
    public Material mat2;
    public Material mat3;
    public Material mat4;
    public GameObject light1;
    public GameObject light2;
    public GameObject light3;
    public GameObject light4;
    public Valve.VR.SteamVR_Action_Boolean click;

    private void Update()
    {
        // GetStateDown is true only on the frame the press begins, so holding the button advances
        // just one step.
        bool startpress = click.GetStateDown(Valve.VR.SteamVR_Input_Sources.RightHand);

        if (startpress == true)
        {
            if (RenderSettings.skybox == mat1)
            {
                RenderSettings.skybox = mat2;
                light1.SetActive(false);
                light2.SetActive(true);
            }
            else if (RenderSettings.skybox == mat2)
            {
                RenderSettings.skybox = mat3;
                light2.SetActive(false);
                light3.SetActive(true);
            }
            else if (RenderSettings.skybox == mat3)
            {
                RenderSettings.skybox = mat4;
                light3.SetActive(false);
                light4.SetActive(true);
            }
            else if (RenderSettings.skybox == mat4)
            {
                RenderSettings.skybox = mat1;
                light4.SetActive(false);
                light1.SetActive(true);
            }
        }
    }
}
