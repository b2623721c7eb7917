/*
 * Sets sprite sorting orders for child characters so that the ones lower on screen draw in front.
 * CharaListInit collects the Chara_N/AnimRoot/Image transforms for N counting up from 0, stopping
 * at the first missing Chara_N. DrawSort sorts that list by height and writes decreasing orders.
 * Start and inspector edits rebuild the list, but Update only re-sorts it, so characters added
 * later are not picked up. CharaListflag holds the result of the last scan and blocks sorting when
 * that scan failed.
 */
using System.Collections.Generic;
using UnityEngine;

public class AutoOrderInLayer : MonoBehaviour
{
    [SerializeField] bool CharaListflag;

    public int sortingOrderBaseNum = 50;

    // チェック対象のリスト
    [SerializeField] private List<Transform> myImageList = new List<Transform>();

    /// <summary>
    /// Mirrors each written sortingOrder by list index, so it can be read in the inspector.
    /// </summary>
    [SerializeField] private List<int> SortOrderNum = new List<int>();

    /// <summary>
    /// Comparison for List.Sort: ascending by world Y, so the lowest character comes first and ties
    /// keep no defined order. Null entries go last.
    /// </summary>
    public int posID(Transform a, Transform b)
        {
        if (a == null || b == null) return (a == null ? 1 : 0) - (b == null ? 1 : 0);
        if (a.transform.position.y > b.transform.position.y) return 1;
        if (a.transform.position.y < b.transform.position.y) return -1;
        return 0;
        }

    public bool CharaListInit()
        {
        myImageList.Clear();
        SortOrderNum.Clear();
        int num = 0;
        bool loopFlag = true;
        while (loopFlag)
            {
            // Chara_0 is added without a check, so the list always has at least one entry. A
            // missing AnimRoot/Image path adds null, which posID sorts to the end.
            myImageList.Add(transform.Find("Chara_" + num + "/AnimRoot/Image"));
            SortOrderNum.Add(0);
            num++;
            //Chara_numが見つからなかったら、ずっと関数を呼ぶので、最大値を設定する
            if (null == transform.Find("Chara_" + num))
                { loopFlag = false; }//終了

            // Hitting 10000 entries empties both lists and returns false, which leaves DrawSort
            // disabled.
            if (10000 <= num)
                {
                myImageList.Clear();//リストもクリアして
                SortOrderNum.Clear();
                return false; //関数も終了
                }
            }
        return true;
        }

    //並び変えて、再起画面表示
    public void DrawSort()
        {
        if (CharaListflag == false)
            { return; }
        myImageList.Sort(posID);
        for (int i = 0; i < myImageList.Count; i++)
            {
            if (myImageList[i] != null)
                {
                SpriteRenderer sp = myImageList[i].GetComponent<SpriteRenderer>();
                if (sp != null)
                    {
                    // With a base of 50, the lowest character (i=0) gets -50 and the third gets
                    // -52, so higher characters draw behind.
                    sp.sortingOrder = -sortingOrderBaseNum - i;
                    // The index matches because CharaListInit fills both lists together.
                    SortOrderNum[i] = sp.sortingOrder;
                    }
                else { Debug.Log("sp = null"); }
                }
            }
        }

    /// <summary>
    /// Rebuilding here makes inspector edits show in the editor without entering play mode.
    /// </summary>
    private void OnValidate()//inspector上で変更したら即反映される関数
        {
        CharaListflag = CharaListInit();
        DrawSort();
        }

    // Use this for initialization
    private void Start()
        {
        CharaListflag = CharaListInit();
        DrawSort();
        }

    // Update is called once per frame
    private void Update()
        {
        DrawSort();
        }
    }
