/*
 * Relays named animation events to one-shot delegate slots, and each slot is cleared right after
 * it fires, so a handler runs at most once per assignment and must be set again to fire again.
 */
using UnityEngine;

public class AnimateEvent : MonoBehaviour {

    public delegate void VoidDelegate();

    [HideInInspector]
    public bool Attacked;

    public VoidDelegate onAttack;
    public VoidDelegate onDead;
    public VoidDelegate onAnimateFinish;
    public VoidDelegate onAnimateSpecial;

    public void Attack(){
        // Attacked is set even when no onAttack handler is assigned, and nothing here resets it to
        // false.
        Attacked = true;

        if (onAttack != null)
        {
            onAttack();
            onAttack = null;
        }
    }

    public void Dead(){
        if (onDead != null)
        {
            onDead();
            onDead = null;
        }

        // Dead also fires and clears onAnimateFinish, so a finish handler still runs once when the
        // death path never calls AnimateFinish.
        if (onAnimateFinish != null)
        {
            onAnimateFinish();
            onAnimateFinish = null;
        }
    }

    public void AnimateFinish()
    {
        if (onAnimateFinish != null)
        {
            onAnimateFinish();
            onAnimateFinish = null;
        }
    }

    public void AnimateSpecial()
    {
        if (onAnimateSpecial != null)
        {
            onAnimateSpecial();
            onAnimateSpecial = null;
        }
    }
}
