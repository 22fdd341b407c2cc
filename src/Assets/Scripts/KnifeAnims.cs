/*
 * Drives the knife animator from Fire1. A press starts an attack, which plays the backstab
 * animation if Hitbox has set the backstab-ready bool and the normal animation otherwise. A timer
 * counted in frames then clears all three bools.
 */
using UnityEngine;

public class KnifeAnims : MonoBehaviour
{
    Animator anim;
    Transform spyHand;
    int isIdleBackstab;
    int isBackstab;
    int isNormalAttack;
    bool isAttacking = false;
    float attackingTime = 0;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        spyHand = GetComponent<Transform>();
        isIdleBackstab = Animator.StringToHash("isIdleBackstab");
        isBackstab = Animator.StringToHash("isBackstab");
        isNormalAttack = Animator.StringToHash("isNormalAttack");
    }

    public void StartBackstab()
    {
        anim.SetBool(isIdleBackstab, true);
    }

    public void StopBackstab()
    {
        anim.SetBool(isIdleBackstab, false);
    }

    private void Update()
    {
        if (Input.GetButtonDown("Fire1") && !isAttacking)
        {
            isAttacking = true;
            if (anim.GetBool(isIdleBackstab))
            {
                anim.SetBool(isBackstab, true);
            }
            else
            {
                anim.SetBool(isNormalAttack, true);
            }

        }

        if (isAttacking)
        {
            // The timer grows by a fixed step each frame rather than each second, so an attack
            // lasts about 100 Update calls at any frame rate.
            attackingTime += 0.005f;
        }

        if (isAttacking && attackingTime >= 0.5f)
        {
            isAttacking = false;
            anim.SetBool(isBackstab, false);
            // Because this bool is cleared too, backstab stays off until Hitbox reports a new
            // trigger enter.
            anim.SetBool(isIdleBackstab, false);
            anim.SetBool(isNormalAttack, false);
            attackingTime = 0;
        }
    }
}
