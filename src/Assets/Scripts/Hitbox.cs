/*
 * Passes trigger contacts from colliders tagged "Arm" to KnifeAnims, setting its backstab-ready
 * bool on enter and clearing it on exit. Start falls back to the first KnifeAnims it finds.
 */
using UnityEngine;

public class Hitbox : MonoBehaviour
{
    public KnifeAnims script;

    // Start is called before the first frame update
    void Start()
    {
        if(script == null)
        {
            script = FindObjectOfType<KnifeAnims>();
        }   
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Arm"))
        {
            script.StartBackstab();
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals("Arm"))
        {
            script.StopBackstab();
        }
    }
}
