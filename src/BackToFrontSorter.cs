/*
 * Orders GameObjects for an IComparer sort by world-space z position, ascending, so lower z comes
 * first and equal z compares as 0.
 */
using UnityEngine;
using System.Collections;

public class BackToFrontSorter : IComparer
{
    int IComparer.Compare( object goA, object goB )
    {
        float zA = ((GameObject)goA).transform.position.z;
        float zB = ((GameObject)goB).transform.position.z;
        
        if (zA < zB) 
            return -1;
        else if (zA > zB)
            return 1;
        else 
            return 0;
        
    }
}
