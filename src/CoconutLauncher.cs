/*
 * Runs a two-stage VR challenge. While the basket stage is on, Update waits until all seven
 * targets are active, then swaps the text and replaces the basket with the slingshot. After that,
 * holding the right-hand fire action launches a projectile from pointForInst with forward force
 * and spin. Shots happen only while all seven coconut objects are active, and the fireRate
 * coroutine blocks further shots for rateOfFire seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valve.VR;

public class CoconutLauncher : MonoBehaviour
{
    public GameObject pointForInst; //object point to instantiante a coconut
    public int speed = 10; //power of coconut
    public GameObject projectile;
    public SteamVR_Action_Boolean fire; //action do fire
    public GameObject oldText;
    public GameObject newText;
    public GameObject midText;
    public float rateOfFire;
    private bool wait;
    /// <summary>
    /// Starts true and is only ever set to false, so the switch from basket to slingshot happens
    /// once.
    /// </summary>
    private bool basketOn = true;
    public GameObject basket;
    public GameObject slingshot;
    public GameObject coconut1;
    public GameObject coconut2;
    public GameObject coconut3;
    public GameObject coconut4;
    public GameObject coconut5;
    public GameObject coconut6;
    public GameObject coconut7;
    public GameObject target1;
    public GameObject target2;
    public GameObject target3;
    public GameObject target4;
    public GameObject target5;
    public GameObject target6;
    public GameObject target7;


    private void Update()
    {
        if (basketOn == true)
        {
            if (target1.activeInHierarchy == true && target2.activeInHierarchy == true && target3.activeInHierarchy == true && target4.activeInHierarchy == true && target5.activeInHierarchy == true && target6.activeInHierarchy == true && target7.activeInHierarchy == true)
            {
                oldText.SetActive(false);
                midText.SetActive(true);
                basket.SetActive(false);
                slingshot.SetActive(true);
                basketOn = false;
                Debug.Log("sling active");
            }
        }

        // GetState is true on every frame the trigger is held, so the wait flag is what limits a
        // held trigger to one shot per rateOfFire seconds.
        if (fire.GetState(SteamVR_Input_Sources.RightHand) && basketOn == false && wait == false) //if right controller trigger is pressed
        {
            if (coconut1.activeInHierarchy == true && coconut2.activeInHierarchy == true && coconut3.activeInHierarchy == true && coconut4.activeInHierarchy == true && coconut5.activeInHierarchy == true && coconut6.activeInHierarchy == true && coconut7.activeInHierarchy == true)
            {
                midText.SetActive(false);
                newText.SetActive(true);
                GameObject fireProjectile = Instantiate(projectile, pointForInst.transform.position, pointForInst.transform.rotation); //instantiate a coconut
                // This uses the default ForceMode.Force, so the launch speed that results depends
                // on the projectile's mass and the physics step.
                fireProjectile.GetComponent<Rigidbody>().AddForce(fireProjectile.transform.forward * speed); //add force to instant'd projectile
                fireProjectile.GetComponent<Rigidbody>().AddTorque(fireProjectile.transform.up * 100); //add torqque to instant'd projectile, to rolling action
                StartCoroutine(fireRate());
            }
        }
    }

    public IEnumerator fireRate()
    {
        // Set before yielding, so Update sees it on the very next frame.
        wait = true;
        yield return new WaitForSeconds(rateOfFire);
        wait = false;
    }
}
