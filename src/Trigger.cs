/*
 * Invokes triggerAction when a collider whose tag equals colliderTag enters this object's trigger;
 * other colliders are ignored.
 */
using UnityEngine;
using UnityEngine.Events;

//Script that goes on the triggering object
public class Trigger : MonoBehaviour
{
    public UnityEvent triggerAction;
    public string colliderTag;

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == colliderTag)
        {
            triggerAction.Invoke();
            Debug.Log("Trigger");
        }
    }
}
