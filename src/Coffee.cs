/*
 * Empty MonoBehaviour; its Start and Update hold no code.
 */
using TMPro;
using UnityEngine;

public class Coffee : MonoBehaviour
{
    void Start()
    {
       
    }

    void Update()
    {
       
    }
}
