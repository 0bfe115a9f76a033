/*
 * Turns the object 1.25 degrees clockwise about Z each frame.
 */
using UnityEngine;

public class AnimationRotation : MonoBehaviour 
{
    void Update ()
    {
            {
                this.transform.localEulerAngles += new Vector3(0,0, -1.25f);
        }
    }
}
