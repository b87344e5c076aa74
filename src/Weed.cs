/*
 * Empty MonoBehaviour; Start and Update hold no code.
 */
using UnityEngine;

public class Weed : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
