/*
 * Destroys this object at start when the ad manager's IsOpenWallCheck returns true.
 */
using UnityEngine;

public class FreeButtonSingle : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

        if (AD_NoahManager.instance.IsOpenWallCheck())
        {
            Destroy(gameObject);
        }
    }
}
