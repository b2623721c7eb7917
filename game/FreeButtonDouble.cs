/*
 * Destroys this object at start unless the ad manager's IsOpenWallCheck returns true.
 */
using UnityEngine;

public class FreeButtonDouble : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (!AD_NoahManager.instance.IsOpenWallCheck())
        {
            Destroy(gameObject);
        }

    }
}
