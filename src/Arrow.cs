/*
 * Each frame, turns this object to face the object tagged CheckPoint or, when there is none, the
 * one tagged Flag.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    GameObject ChekPoint, Flag;
    void Start()
    {
    }

    void Update()
    {
        ChekPoint = GameObject.FindGameObjectWithTag("CheckPoint");
        Flag = GameObject.FindGameObjectWithTag("Flag");
        if (ChekPoint)
        {
            transform.LookAt(ChekPoint.transform);
        }
        else if (Flag)
        {
            transform.LookAt(Flag.transform);
        }

    }
}
