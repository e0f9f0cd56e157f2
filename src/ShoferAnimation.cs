/*
 * Starts the Drive animation on wake when an Animator exists. DragFronCar plays PullOutCar and,
 * 0.7 s later, throws this object's Rigidbody with impulses of 400 toward its left and 200
 * backward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShoferAnimation : MonoBehaviour
{
    private Animator anim;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        if (anim)//для паспорта не надо
        {
            anim.SetTrigger("Drive");
        }
    }

    public void DragFronCar()
    {
        anim.SetTrigger("PullOutCar"); //искидываем игрока из машины
        StartCoroutine(flyFromDoor());
    }

    public IEnumerator flyFromDoor()
    {
        yield return new WaitForSeconds(0.7f);

        this.GetComponent<Rigidbody>().AddForce(this.transform.right * -400, ForceMode.Impulse);
        this.GetComponent<Rigidbody>().AddForce(this.transform.forward * -200, ForceMode.Impulse);
        yield return null;
    }
}
