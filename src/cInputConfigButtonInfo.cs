/*
 * Stores two integer indices, a button and an option, on a GameObject.
 */
using UnityEngine;

public class cInputConfigButtonInfo : MonoBehaviour {
    public int buttonIndex;
    public int optionIndex;
}
