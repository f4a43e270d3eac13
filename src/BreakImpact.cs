/*
 * Breaks this object when it hits something fast enough. Update stores the Rigidbody's speed each
 * frame, and OnCollisionEnter checks that stored value, spawns the broken model and a splash
 * effect at the same pose, then destroys the whole object.
 */
using UnityEngine;

public class BreakImpact : MonoBehaviour
{
    public GameObject broken;
    private bool isFruitWhole = true;
    private Rigidbody unbroken;
    private float speed;
    public ParticleSystem splash;

    private void Awake()
    {
        unbroken = gameObject.GetComponent<Rigidbody>(); //geat rigidbody
    }

    private void Update()
    {
        speed = unbroken.velocity.magnitude; //find speed of coconut
    }

    void OnCollisionEnter(Collision collision) //on contact
    {
        // Uses the speed stored by the last Update, not the post-impact velocity. The flag blocks
        // a second break if more contacts arrive before the deferred Destroy takes effect.
        if (speed > 5 && isFruitWhole == true)
        {
            isFruitWhole = false;
            Instantiate(broken, unbroken.transform.position, unbroken.transform.rotation); //inst broken coconut where coconut was
            ParticleSystem splashed = Instantiate(splash, unbroken.transform.position, unbroken.transform.rotation);
            unbroken.AddExplosionForce(200, new Vector3(0, 0, 0), 10);
            splashed.Play();
            Debug.Log("splash");
            Destroy(gameObject); //destroys coconut
            Debug.Log("broken");
        }
    }
}
