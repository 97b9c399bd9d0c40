/*
 * A floor button a ball can press: on entry it clicks, animates the press and runs the
 * FunctionButton method chosen by numFunction. It can't fire again until something leaves its
 * trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectButton : MonoBehaviour
{
    public GameObject molino;
    public Animator animObject;
    public int numFunction;
    public float waitTime;

    private string nameFunction;
    private bool onFunction;
    private Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // numFunction 2 builds "FunctionButton2"; the number must match one of the methods in the
        // Buttons region.
        nameFunction = "FunctionButton" + numFunction;
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Ball" && !onFunction)
        {
            ManagerAudio.managerAudio.StartSound("button");
            anim.SetBool("pulse",true);
            Invoke(nameFunction, 0f);      
            onFunction = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Not tag-checked, so any collider leaving the trigger releases the button.
        anim.SetBool("pulse", false);
        onFunction = false;
    }


    #region Buttons
    void FunctionButton1()
    {
        animObject.SetTrigger("button");
        ManagerAudio.managerAudio.StartSound("doorOpen");
    }

    void FunctionButton2()
    {
        animObject.SetTrigger("button");
        StartCoroutine(NextFunctionButton2());       
    }

    IEnumerator NextFunctionButton2()
    {
        // waitTime seconds separate the "button" and "button2" triggers.
        yield return new WaitForSeconds(waitTime);
        animObject.SetTrigger("button2");      
    }

    void FunctionButton3()
    {
        molino.GetComponent<RotateMolino>().girar = true;      
    }
    #endregion
}
