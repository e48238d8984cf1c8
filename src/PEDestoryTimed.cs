/*
 * Empty behaviour whose Start and Update methods do nothing.
 */
using UnityEngine;


public class PEDestoryTimed : MonoBehaviour
{
	void Start () 
	{
     
	}

    void Update()
    {
        
    }
  
}
