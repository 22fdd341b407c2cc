/*
 * Deals knife damage to the Saude component on the parent of the last trigger collider touched,
 * and that collider's tag chooses backstab or normal damage. Fire1 starts an attack only while
 * timeScale is exactly 1, so paused or frozen play ignores it. A timer counted in frames blocks
 * new attacks until it ends.
 */
using UnityEngine;

public class KnifeScript : MonoBehaviour
{
    private string TypeOfHitbox;
    Saude target;

    private int BackstabDmg = 900;
    private int StabDmg = 40;
    private bool isAttacking = false;
    private float attackingTime = 0;

    public AudioSource[] StabSounds;
    public AudioSource SwingSound;

    private void OnTriggerEnter(Collider other)
    {
        // A collider with no parent, or with a parent that has no Saude, leaves target null, so
        // the press plays only the swing sound.
        target = other.transform.parent?.transform.GetComponent<Saude>();
        TypeOfHitbox = other.tag;
    }

    private void OnTriggerExit()
    {
        target = null;
        TypeOfHitbox = null;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1") && !isAttacking && Time.timeScale == 1f)
        {
            isAttacking = true;
            if (target != null)
            {
                if (TypeOfHitbox == "BackHitbox")
                {
                    // From the default 100, a 900 backstab reaches -800 and respawns the target in
                    // one hit. A 40 stab needs three hits (100, 60, 20, -20).
                    target.retiraVida(BackstabDmg);
                    if (StabSounds.Length == 0)
                    {
                        return;
                    }
                    StabSounds[Random.Range(0, 2)].Play();
                }
                else
                {
                    target.retiraVida(StabDmg);
                    if (StabSounds.Length == 0)
                    {
                        return;
                    }
                    StabSounds[Random.Range(0, 2)].Play();
                }
            }
            else
            {
                SwingSound.Play();
            }

        }

        if (isAttacking)
        {
            attackingTime += 0.005f;
        }

        if (isAttacking && attackingTime >= 0.5f)
        {
            isAttacking = false;
            attackingTime = 0;
        }
    }
}
