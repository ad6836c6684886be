/*
 * Component whose per-frame Update is empty and which has no other behaviour.
 */
using UnityEngine;

public class windControllerMain : MonoBehaviour
{
    void Update()
    {
        
    }
}
