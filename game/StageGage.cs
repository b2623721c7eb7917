/*
 * Fills an Image to show progress through the current stage, updated every 0.1 seconds by a
 * coroutine started in Start. CastNum maps stageID to a floor range from tempNum to storyNum,
 * built from stage lengths of 10, 20, 40 and 340. The fill is where App.floor falls within that
 * range, clamped to 0..1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class StageGage : MonoBehaviour
{
    Image effect;

    public int storyNum;
    public int tempNum;
    public int tempStageNum;

    public float percent;

    // Use this for initialization
    void Start()
    {
        effect = GetComponent<Image>();
        StartCoroutine(IUpdate());
    }

    IEnumerator IUpdate()
    {
        while (true)
        {
            // tempStageNum moves to the new stageID only when the gauge was full and the stage
            // went up by exactly one.
            if(percent >= 1 && tempStageNum + 1 == VelriNex.App.stageID)
            {
                tempStageNum = VelriNex.App.stageID;
            }
            CastNum();
            // Example: stageID 2 gives the range 10 to 30, so floor 20 gives (20-10)/(30-10)=0.5.
            percent = (float)(VelriNex.App.floor - tempNum) / (storyNum - tempNum);
            // Floors past storyNum show a full gauge, and floors below tempNum show an empty one.
            percent = Mathf.Clamp01(percent);
            effect.fillAmount = percent;
            yield return new WaitForSeconds(0.1f);
        }
    }


    void CastNum()
    {
        storyNum = 0;
        // The range ends add up: stage 1 covers 0-10, stage 2 covers 10-30, and stage 3 covers
        // 30-70.
        if (VelriNex.App.stageID >= 1)
        {
        tempNum=0;
        storyNum = 10;
        }
        if (VelriNex.App.stageID>= 2)
        {
            tempNum = storyNum;
            storyNum += 20;
        }
        if (VelriNex.App.stageID >= 3)
        {
            tempNum = storyNum;
            storyNum += 40;
        }
        if (VelriNex.App.stageID >= 4)
        {
            tempNum = storyNum;
            // Stage 4 and every later stage share the range 70 to 410.
            storyNum += 340;
        }
    }
      
}
